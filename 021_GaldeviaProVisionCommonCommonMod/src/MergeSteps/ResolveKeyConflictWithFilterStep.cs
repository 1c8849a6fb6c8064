using System.Collections;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Summary description for ResolveKeyConflictWithFilterStep.
	/// </summary>
	[StepAction(BaseStep.Actions.ResolveKeyConflictWithFilter)]
	public class ResolveKeyConflictWithFilterStep :	ResolveKeyConflictStep
	{
		/// <summary>
		/// We want to distinguish those forms which will be updated based on main
		/// mapping from those forms which will be updated based on forms mapping.
		/// We use filter in all forms which will be updated because of main form's mapping.
		/// </summary>
		protected override bool ProcessMapping(string formName, SortedList oldNewList, BaseDevice aSwitch)
		{
			bool bStatus = true;

			//updater the forms
			for (int k=0; k < m_updateForms.Count; k++)
			{
				Pair pair = (Pair)m_updateForms[k];

				//the form's mapping step parameter
				if (pair.First.ToString() == formName)
				{
					bStatus &= aSwitch.ReplaceOldValues(formName, 
						((StepParameter)pair.Second).StepFields, 
						(ArrayList)null, oldNewList, false, m_report);
				}
				//we treat those forms which are updated because of main form's mapping
				//as strictly without filter
				else 
				{
					// A failure in a dependent form stops the loop at once, while a failure in the
					// key form is only recorded in bStatus.
					if (ReplaceOldValuesWithFilter(pair, oldNewList, aSwitch) == false)
						return false;
				}
			}

			return bStatus;
		}		   
	}
}
