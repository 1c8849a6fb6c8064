using System;
using System.Collections;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction( BaseStep.Actions.DetectFieldCollision )]
	public class DetectFieldCollisionStep : DetectExtConsistencyStep
	{
		private SortedList m_displayFields = new SortedList();

		public DetectFieldCollisionStep()
		{
		}

		/// <summary>
		/// Unlike the base, every source switch gets every form here.
		/// </summary>
		protected override void ProcessStepParams( ArrayList parameters )
		{
			m_displayFields.Clear();
			for( int i = 0; i < parameters.Count; i++ )
			{
				StepParameter stepParam = (StepParameter)parameters[i];

				//Get the index of display field
				int displayFieldPos = FindDisplayField(stepParam);
				for( int j = 0; j < m_sourceSwitches.Count; j++ )
				{
					BaseSwitch sw = (BaseSwitch)m_sourceSwitches[j];

					//Average cost to retrieve the display field values is OK in compare to the most time spending.
					//it improves the code readability.
					//Build the stepField list to get display fields and the key fields.
					if( displayFieldPos >= 0 )
					{
						BuildDisplayFields( stepParam, sw, displayFieldPos );
					}

					BuildFormSwitchList( stepParam.FormName, stepParam.StepFields, sw );
				}
				//KeepTheDisplayFieldOut not the key field
				if(displayFieldPos >= 0 )
				{
					// The display field is removed only after every switch has been handled,
					// because BuildDisplayFields uses its index. This changes the StepParameter
					// itself.
					stepParam.StepFields.RemoveAt(displayFieldPos);
				}
			}
		}

		protected override void ProcessDuplicates( ArrayList duplicates )
		{
			string[] duplicateString = new string[m_sourceSwitches.Count];
			for( int i = 0; i < m_sourceSwitches.Count; i++ )
			{
				string name = ((BaseDevice)m_sourceSwitches[i]).DeviceName;
				duplicateString[i] = "";
				for( int j = 0; j < duplicates.Count; j++ )
				{
					DictionaryEntry de = (DictionaryEntry)duplicates[j];
					if( ((Pair)de.Value).First.ToString() == name )
					{
						string fieldName = ((Pair)de.Value).Second.ToString();
						string reserver1 = de.Key.ToString();
						// This lookup key must match sKey in BuildDisplayFields, which is the
						// device name plus the form name.
						string index = name + fieldName;
						if(m_displayFields.Contains(index))
						{
							// Gives null when the key value has no display entry, which leaves a
							// gap in the output.
							string reserver2 = (string)((SortedList)m_displayFields[index])[reserver1];
							duplicateString[i] = string.Format( "{0} {1} {2}", fieldName, reserver2, reserver1 );
						}
						else
						{
							duplicateString[i] = string.Format( "{0} {1}", fieldName, reserver1 );
						}
					}
				}
			}
			m_report.AddRow( duplicateString );
		}

		private int FindDisplayField( StepParameter stepParam )
		{
			//If the user defined displayField fields, consider it.
			for( int i = 0; i < stepParam.StepFields.Count; i++ )
			{
				StepField sField = (StepField)stepParam.StepFields[i];
				// The first field marked DISPLAY, in any case, is taken. The result is -1 when
				// there is none.
				if(!sField.IsValueNull())
				{
					if( sField.Value.ToUpper() == "DISPLAY" )
					{
						return i;
					}
				}
			}
			return -1;
		}
		private void BuildDisplayFields( StepParameter stepParam, BaseSwitch aSwitch, int dispPos )
		{
			string formName = stepParam.FormName;
			string sKey = aSwitch.DeviceName + stepParam.FormName;
			//Build the stepField list to get display fields and the key fields.
			ArrayList fieldList = new ArrayList();
			// The first step field is taken as the key.
			fieldList.Add( stepParam.StepFields[0] );
			fieldList.Add( stepParam.StepFields[dispPos] );

			//Get the lists by the field list
			ArrayList formDisplayList = aSwitch.ExtractFields( stepParam.FormName, fieldList );

			//Get the sorted display list from aSwitch
			SortedList formDisplayKey = null;
			if( m_displayFields.Contains( sKey ) )
			{
				formDisplayKey = (SortedList)m_displayFields[sKey];
			}
			else
			{
				formDisplayKey = new SortedList();
				m_displayFields.Add( sKey, formDisplayKey );
			}

			for( int j = 0; j < formDisplayList.Count; j++ )
			{
				// Entries alternate key and display pairs, so j is advanced twice per pass.
				Pair keyPair = (Pair)formDisplayList[j++];
				Pair dispPair = (Pair)formDisplayList[j];
				try
				{
					formDisplayKey.Add( keyPair.Second.ToString(), dispPair.First.ToString() + " " + dispPair.Second.ToString() );
				}
				catch
				{
					// A key repeated within one switch's form cannot be given a single display
					// value, so the step throws.
					throw new Exception( String.Format("Duplicated value {0} in form {1} of switch {2}.", keyPair.Second.ToString(), formName, aSwitch.DeviceName) );
				}
			}
		}
	}
}
