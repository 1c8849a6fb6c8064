using System.IO;
using System.Collections;

using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// This class create new form and copies in the data
	/// from another form to this form.
	/// </summary>
	[StepAction(BaseStep.Actions.CreateAndPopulateForm)]
    public class CreateAndPopulateFormStep : CreateFormStep
	{
		#region private method

		/// <summary>
		/// Copies data from one form to another new form.
		/// </summary>
		/// <param name="parameters">form name to be created</param>
		/// <returns>true if the step is executed successfully.</returns>
		protected override bool CopyData(ArrayList parameters)
		{
			StepParameter srcParam = (StepParameter)parameters[1];
			string srcFormName = srcParam.FormName;
			string srcFormPath = GetFormPath(srcFormName);
			if (!File.Exists(srcFormPath))
			{
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", srcFormPath);
				return false;
			}

			StepParameter targetParam = (StepParameter)parameters[0];
			string targetFormName = targetParam.FormName;
			string targetFormPath = GetFormPath(targetFormName);

			TableRecords targetRecords = BaseDevice.OpenForm(targetFormPath);
			TableRecords srcRecords = BaseDevice.OpenForm(srcFormPath);
			if (targetRecords == null || srcRecords == null)
			{
				return false;
			}

			int index = 1;
			foreach(PVN.TableRecord srcRecord in srcRecords)
			{
				PVN.TableRecord targetRecord = new PVN.TableRecord();
                int index2 = 0;
                int copyFieldCount = srcParam.StepFields.Count; // fields being copied
                bool generated = false;
				foreach (StepField field in targetParam.StepFields)
				{
					string value;
                    // While source fields remain, copy the next one.
                    if (index2 < copyFieldCount)
                    {
                        int srcFid = Field.GetFid((((StepField)srcParam.StepFields[index2])).Fid);
                        value = srcRecord.Get(srcFid);
                        index2++;
                    }
                    else if (!field.IsValueNull())
					{
						value = field.Value;
					}
					else
                    {   // else no more values to copy and none explicitly supplied,
                        // so calculate a sequence number.
                        value = index.ToString();
                    }
					int fid = Field.GetFid(field.Fid);
					targetRecord.SetAppend(fid, value);
                    // Marking happens once, right after the first field is appended.
                    if (!generated)
                    {
                        generated = true;
                        BaseDevice.SetGenerated(targetRecord, false);
                    }
				}
				targetRecords.Add(targetRecord);
				index ++;
			}

			targetRecords.Save(targetFormPath);
			return true;
		}

		#endregion

	} // CreateAndPopulateFormStep
}
