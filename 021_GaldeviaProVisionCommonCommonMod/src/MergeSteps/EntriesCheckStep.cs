/*
 * Counts the entries of the form's first step field on each source switch and passes the
 * per-switch counts to the inherited capacity check. The capacity for any feature name is the
 * target switch's capacity for the current form.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System;
using System.Collections;
using Pair = System.Web.UI.Pair;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Summary description for EntryCheck.
	/// </summary>
	[StepAction( BaseStep.Actions.EntriesCheck )]
	public class EntriesCheckStep : CapacityChecksStep
	{
		protected override bool OnProcess()
		{
			string fieldName = ((BaseStepField)((StepField)m_stepParam.StepFields[0])).Name;

			ArrayList valueLists = new ArrayList();

			foreach( BaseDevice device in m_sourceSwitches )
			{
				ArrayList result = new ArrayList();
				try
				{
					result = device.GetRecordEntries( m_stepParam.FormName, fieldName );
				}
				catch( TableInUseException )
				{
					// A table in use on any switch ends the step with failure instead of letting
					// the exception propagate.
					return false;
				}
				// A null result counts as zero entries for that switch, while an empty list is
				// treated as an error.
				if( result == null )
				{
					AddIntoLists( fieldName, 0, valueLists );
					continue;
				}
				if(result.Count == 0)
				{
					String message = String.Format("The table \"{0}\" of the switch \"{1}\" is empty.\n", m_stepParam.FormName, device.DeviceName);
					this.LogEvent( Severity.Error, true, message );
					return false;
				}

				ProcessEntries( fieldName, result, valueLists );
			}
			CreateReport( m_stepParam.StepName, null );
			return CheckCapacities( valueLists );
		}

		protected virtual void ProcessEntries(string fieldName, ArrayList lists, ArrayList valueLists)
		{
			// Only the size of the first inner list is counted; it always exists because OnProcess
			// rejects empty results before calling here.
			AddIntoLists( fieldName, ((ArrayList)lists[0]).Count, valueLists );
		}
		protected override int GetCapacity(string featureName)
		{
			// The featureName argument is ignored.
			return m_targetSwitch.GetFormCapacity(m_stepParam.FormName);
		}
	}
}
