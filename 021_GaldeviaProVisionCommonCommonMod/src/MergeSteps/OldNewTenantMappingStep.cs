/*
 * Rewrites tenant-related forms of one switch after old tenant values have been mapped to new
 * ones. UpdateForm sends the music-sources form, when its first step field is Type, through the
 * base index update, and every other form through the base filter replacement. After that
 * replacement the tenant form also has each record's calling-permission array rebuilt from the
 * record's tenant code. The rebuilt tenant form is then saved.
 */
using System.Collections;
using System.Web.UI;   // Pair
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction(BaseStep.Actions.OldNewTenantMapping)]
	public class OldNewTenantMappingStep : OldNewMappingStep
	{
		private const int SpecialApplicationsFlag = 2002059008;

		#region Overriden methods

		protected override bool UpdateForm(Pair pair, SortedList list, BaseDevice aSwitch)
		{
			// A false from either base update ends the step with false, before any permission
			// rewrite.
			if(UpdateIndex(pair, aSwitch))
			{
				if(!UpdateIndexForm(pair, list, aSwitch))
				{
					return false;
				}
			}
			else
			{
				if(!ReplaceOldValuesWithFilter(pair, list, aSwitch))
				{
					return false;
				}

				StepParameter stepParam = (StepParameter)pair.Second;
				if(stepParam.FormName == "tenant")
				{
					SetPermissionFields(stepParam, aSwitch);
				}
			}
			return true;
		}

		protected override bool UpdateIndex(Pair pair, BaseDevice aSwitch)
		{
			bool toUpdate = false;
			if(pair.First.ToString() == "music-sources")
			{
				StepParameter stepParam = (StepParameter)pair.Second;
				StepField field = (StepField)stepParam.StepFields[0];
				if(field.Name == "Type")
				{
					toUpdate = true;
				}
			}
			return toUpdate;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Expects the first step field to hold the tenant code and the second to name the
		/// permission array field; if the form cannot be opened nothing is written.
		/// </summary>
		private void SetPermissionFields(StepParameter stepParam, BaseDevice aSwitch)
		{
			// Load the tenant form
			TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath(stepParam.FormName));
			if(records == null)
			{
				return;
			}

			ArrayList fields = stepParam.StepFields;
			StepField sField = (StepField)fields[0];
			StepField calledParty = (StepField)fields[1];

			Form form = AbstractDataset.Instance.GetForm(stepParam.FormName);
			Field field = form.FindField(calledParty.Name);
			int max = 0;
			// Versions are compared as strings; from "5.1" up to but not including "6.3.6" the
			// loop stops at 100 unless the special-applications flag is on.
			if(aSwitch.DeviceVersion.CompareTo("5.1") >= 0 && aSwitch.DeviceVersion.CompareTo("6.3.6") < 0)
			{
				max = aSwitch.IsFlagOn("system-parameters special-applications", SpecialApplicationsFlag) ? field.FieldArraySize : 100;
			}
			else
			{
				max = field.FieldArraySize;
			}
            
			int start = field.FieldArrayIndexBase;
			int fid = Field.GetFid(calledParty.Fid);

			foreach(TableRecord record in records)
			{
				// int.Parse throws when a record's tenant code is empty or not numeric.
				int tCode = int.Parse(record.Get(Field.GetFid(sField.Fid)));
                             
				for(int i = start; i < max; i++)
				{
					int tmpFid = fid + i;
					//For 6.3 Track#1 feature customer tenant-permission, all the traditional permission of tenant next calling 2, we still have to friendly to old release. It is a compromise 				
					if(tCode == 1 || tCode == i || i == 1)
					{
						record.Set(tmpFid, "y");
					}
					else
					{
						record.Set(tmpFid, "n");
					}
				}
				
				string s = string.Format("Set calling permissions in record {0} of form: {1}, switch: {2}", 
					tCode, stepParam.FormName, aSwitch.DeviceName);
				aSwitch.ReportAndLog(s, calledParty.Name, stepParam.FormName, m_report);
			}
			BaseDevice.SaveForm(records, aSwitch.GetPath(stepParam.FormName));
		}
		#endregion
	}
}
