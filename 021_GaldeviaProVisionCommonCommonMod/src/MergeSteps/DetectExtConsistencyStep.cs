using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;
using System;
using System.Collections;
using System.Web.UI;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Checks that key values from several forms, each read from the switch holding its core form,
	/// do not clash with one another.
	/// </summary>
	[StepAction( BaseStep.Actions.DetectExtConsistency )]
	public class DetectExtConsistencyStep : DetectExtCollisionStep
	{
		public DetectExtConsistencyStep()
		{
		}

		protected override bool OnRun()
		{
			ArrayList stepParams = m_stepRow.StepParameters;
			if( stepParams == null || stepParams.Count < 1 )
			{
				LogEvent( Severity.Error, true, "This step requires at least 1 form parameter!");
				return false;
			}
			CheckFormsInUse(stepParams);

			//ensure single formName in the step parameters
			m_stepParam = (StepParameter)stepParams[0];
			// Fills m_formSwitchList with each switch and the forms and fields to read from it.
			ProcessStepParams( stepParams );

			OnProgressEvent( 0, "Detect extension consistency" );
			return OnProcess();
		}

		protected override bool OnProcess()
		{
			ArrayList formsKeys = new ArrayList();

			for( int i = 0; i < m_formSwitchList.Count; i++ )
			{
				BaseDevice sw = (BaseDevice)((Pair)m_formSwitchList[i]).First;
				ArrayList formSteps = (ArrayList)((Pair)m_formSwitchList[i]).Second;

				SortedList aKeyList = new SortedList();
				for( int j = 0; j < formSteps.Count; j++ )
				{
					Pair formSteppair =(Pair)formSteps[j];
					SortedList fKeyList = null;
					try
					{
						ArrayList sfArray = (ArrayList)formSteppair.Second;
						// With one field, the field is read as either a scalar or an array. With
						// more fields, the first field is taken as a start value and the second as
						// a count.
						if( sfArray.Count == 1 )
						{
							ArrayList sfFields = new ArrayList();
							sfFields.Add(((StepField)sfArray[0]).Name);
							Field f = (Field)BaseDevice.GetFormFields(formSteppair.First.ToString(), sfFields)[0];
							if( f.IsFieldArraySizeNull() )
								fKeyList = sw.ExtractSingleField( formSteppair.First.ToString(), ((StepField)sfArray[0]).Fid );
							else
								fKeyList = ExtractArrayField( formSteppair.First.ToString(),((StepField)sfArray[0]).Name, sw );

						}
						else {
						    fKeyList = GetExtensionWithRange(sw, formSteppair.First.ToString(), (ArrayList) formSteppair.Second);
						}
					}
					
					catch
					{
						throw;
					}

					if( fKeyList != null && fKeyList.Count > 0 )
					{
						// Stops at the first value seen twice within the same switch.
						if( !RearrangeList( ((Pair)formSteps[j]).First.ToString(), fKeyList, aKeyList ) )
							return false;
					}
				}
				// Each switch adds one combined list, so collisions are checked only across
				// switches.
				formsKeys.Add( aKeyList );
			}
			CreateReport( m_stepParam.StepName, null );
			return CheckCollision(formsKeys);
		}

		/// <summary>
		/// Build SortedList for collision check.  The SortedList.key is the retrieved fields values,
		/// while SortedList.value is the string that indicates which switch the fields comes from.
		/// </summary>
		/// <param name="lists"></param>
		/// <param name="combinedList"></param>
		/// <returns></returns>
		private bool RearrangeList( string formName, SortedList list, SortedList combinedList )
		{

			IDictionaryEnumerator dictEnum = list.GetEnumerator();
			while( dictEnum.MoveNext() )
			{
				string switchName = (string)dictEnum.Value;
				Pair p = new Pair( switchName, formName);
				try
				{
					// Add throws on a key already present, and the catch reports which form
					// already holds the value.
					combinedList.Add( dictEnum.Key, p ); 
				}
				catch( Exception ex )
				{
					Pair p2 = (Pair)combinedList[dictEnum.Key];
					LogEvent( Severity.Error, true, "Form {0} in Switch {1} has field value {2} used by the form {3} in switch {4}",
						formName, switchName, dictEnum.Key, p2.Second.ToString(), p2.First.ToString(), ex.Message );
					return false;
				}
			}
			return true;

		}

		//WARNING: if extensionName is not the first field in the parameter, this might give wrong result !!!!!
		private SortedList GetExtensionWithRange( BaseDevice sw, string formName, ArrayList stepFieldList )
		{
			SortedList resSortList = new SortedList();
			SortedList extName = new SortedList();
			ArrayList numOfrecords = new ArrayList();

			extName = sw.ExtractSingleField( formName, ((StepField)stepFieldList[0]).Fid );

			// One pair per step field for each record, so each start value stays with its own count.
			numOfrecords = sw.ExtractFields( formName, stepFieldList );

			if(numOfrecords!=null && numOfrecords.Count >0 )
			{
				// Each record's range is added. A start of 200 and a count of 3 gives 200, 201
				// and 202; the generated values are strings, like the start values.
				string swName = sw.DeviceName;
				for( int r = 0; r < numOfrecords.Count; r += stepFieldList.Count )
				{
					string startValue = (string)((Pair)numOfrecords[r]).Second;
					string countValue = (string)((Pair)numOfrecords[r + 1]).Second;
					if( string.IsNullOrEmpty( startValue ) || string.IsNullOrEmpty( countValue ) )
						continue;
					int numOfr = Convert.ToInt32( countValue );
					int initExtName = Convert.ToInt32( startValue );
					for(int i=1; i< numOfr; i++)
					{

						string curExtName = Convert.ToString( initExtName + i );
							// A generated value that is already present makes Add throw.
							extName.Add( curExtName, swName );
					}
				}
			}
			return extName;
		}

		private SortedList ExtractArrayField( string formName, string fieldName, BaseDevice aSwitch )
		{
			//Filed field list
			ArrayList allExt = aSwitch.ExtractSingleArrayFields( formName, fieldName, true );
			if( allExt == null )
				return null;

			SortedList aList = new SortedList();
			foreach( ArrayList ext in allExt )
			{
				foreach( Pair pair in ext )
				{
					// A value repeated in the array makes Add throw.
					aList.Add( pair.Second, aSwitch.DeviceName );
				}
			}
			return aList;
		}

		/// <summary>
		/// Build an list that stores the form name and its related fields to be extracted from the given switch.
		/// Note in this case, one common extension field may shared by different form, hence, each column is filled
		/// with pair <form name, field to be extracted>
		/// </summary>
		/// <param name="formName">Form's name</param>
		/// <param name="stepFieldName">Corresponding step field name</param>
		/// <param name="aSwitch">The source switch the form should be extracted from.</param>
		protected void BuildFormSwitchList(string formName, ArrayList stepFields, BaseDevice aSwitch )
		{
			// Groups forms under their switch by device name, so each switch has one entry holding
			// all its forms.
			if(m_formSwitchList.Count>0)
			{
				for( int i = 0; i < m_formSwitchList.Count; i++ )
				{
					Pair pair = (Pair)m_formSwitchList[i];
					BaseDevice sw = (BaseDevice)pair.First;
					if( aSwitch.DeviceName == sw.DeviceName )
					{
						Pair fsPair = new Pair( formName, stepFields );
						((ArrayList)pair.Second).Add( fsPair );
						return;
					}
				}
			}
			//Not found
			ArrayList formStepList = new ArrayList();
			Pair formStepPair = new Pair( formName, stepFields );
			formStepList.Add( formStepPair );
			m_formSwitchList.Add( new Pair( aSwitch, formStepList ) );
		}

		/// <summary>
		/// Process a step's parameter.
		/// </summary>
		/// <param name="parameters">The parameters to be processed.</param>
		protected virtual void ProcessStepParams(ArrayList parameters)
		{
			//For extension/key field, each parameter on only has a single form
			for( int i = 0; i < parameters.Count; i++ )
			{
				StepParameter param = (StepParameter)parameters[i];
				MergeRule mRule = AbstractDataset.Instance.GetMergeRule( param.FormName );
				// Forms whose core form is on no switch are left out without notice.
				BaseDevice sw = FindSwitchWithCoreForm( mRule );
				if( sw != null )
				{
					BuildFormSwitchList( param.FormName, param.StepFields, sw );
				}
			}
		}

		private ArrayList m_formSwitchList = new ArrayList();
	}
}
