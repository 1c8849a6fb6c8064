/*
 * Handles merge conflicts on a non-key field by keeping each distinct non-empty value once.
 * Capacity comes from the target switch's feature limit and is never enforced, because CheckMax
 * always passes.
 */
using System;
using System.Collections;
using System.Web.UI;   // Pair
using Galdevia.ProVision.Common.CommonData;

using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction(BaseStep.Actions.ResolveNonKeyConflict)]
	public class ResolveNonKeyConflictStep : ResolveKeyConflictStep
	{
		public ResolveNonKeyConflictStep()
		{
		}

		#region Overriden methods

        protected override string FieldName
        {
            get{return "value";}
        }

		protected override SortedList RetrieveSingleField(string formName, StepField sField, BaseDevice aSwitch)
		{
			ArrayList normalFields = new ArrayList();
			normalFields.Add(sField);

			ArrayList sFields = aSwitch.ExtractFields(formName, normalFields);
			if(sFields == null)
			{
				return null;
			}

			SortedList sList = new SortedList();
			// For nonkey conflict, we just want the unique values of this field
			for(int i = 0; i < sFields.Count; i++)
			{
				Pair p = (Pair)sFields[i];
				string val = p.Second.ToString();
				// Empty values are skipped; a value found on several records keeps only the first,
				// which maps to the device name.
				if((val!=null)&&(val!=string.Empty))
				{
					if(!sList.Contains(val))
					{
						sList.Add(p.Second, aSwitch.DeviceName);
					}
				}
			}

			return sList;
		}

		protected override bool BuildMergeRules(StepParameter stepParam)
		{
			StepField sField = (StepField)stepParam.StepFields[0];
			// The feature capacity is looked up by the first step field's name, and the index
			// restarts at 0.
			m_max = m_targetSwitch.GetFeatureCapacity(sField.Name);
			m_index = 0;
			return true;
		}

		protected override bool CheckMax(int numAdd)
		{
			return true;
		}

		#endregion
	}
}
