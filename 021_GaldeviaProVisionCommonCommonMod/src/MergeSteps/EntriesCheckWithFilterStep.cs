/*
 * For each source switch and each step field, counts the form's entries that pass that field's
 * filter. The counts go to the inherited capacity check as one list of (field value, count) pairs
 * per switch, in source order; the report is created before any counting.
 */
using Galdevia.ProVision.Common.CommonData;
using System.Collections;
using Pair = System.Web.UI.Pair;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Summary description for EntrCountCheck1.
	/// </summary>
	[StepAction( BaseStep.Actions.EntriesCheckWithFilter )]
	public class EntriesCheckWithFilterStep : CapacityChecksStep
	{
		protected override bool OnProcess()
		{
			CreateReport( m_stepParam.StepName, null );

			ArrayList stepFields = m_stepParam.StepFields;

			ArrayList valuesList = new ArrayList();

			for( int i = 0; i < m_sourceSwitches.Count; i++ )
			{
				ArrayList aSwitchValue = new ArrayList();

				BaseDevice switch1 = (BaseDevice)m_sourceSwitches[i];
				for( int j = 0; j < stepFields.Count; j++ )
				{
					StepField stepField = ((StepField)stepFields[j]);
					string fieldName = stepField.Name;
					ArrayList fieldValues = switch1.GetRecordEntries(m_stepParam.FormName, fieldName);
					int num = 0;
					// A null or empty entry list leaves the count at zero for that field.
					if( fieldValues!=null && fieldValues.Count>0)
						num = FindEntriyNumber(fieldValues,stepField);

                    aSwitchValue.Add(new Pair(stepField.Value, num));
				}
				valuesList.Add(aSwitchValue);
			}
			return CheckCapacities(valuesList);
		}
		private int FindEntriyNumber(ArrayList lists, StepField stepField)
		{
			int countEntry = 0;
			for (int i = 0; i < lists.Count; i++)
			{
				ArrayList entries = (ArrayList)lists[i];
				for (int k = 0; k < entries.Count; k++)
				{
					// An entry is counted only when FilterValue returns false for its value;
					// matches are summed across all inner lists.
					if(!BaseDevice.FilterValue(((Pair)entries[k]).Second.ToString(), stepField))
						countEntry++;
				}
			}
			return countEntry;
		}
	}
}
