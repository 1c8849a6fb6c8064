/*
 * Writes the target device's numeric platform ID, as a decimal string, into each configured field
 * of the selected records, replacing UpdateRecordsStep's value handling. It fails when the target
 * platform type has no text.
 */
using Galdevia.ProVision.Common.CommonData;
using Second_Layer = Galdevia.ProVision.Common.CommonData.Second_Layer;

using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// UpdateTargetPlatform
	/// </summary>   
	[StepAction(BaseStep.Actions.UpdateTargetPlatform)]
	public class UpdateTargetPlatfromStep : UpdateRecordsStep
	{
		public override bool ReadOnly
		{
			get
			{
				return false;
			}
		}

		protected override bool OnProcessField(TableRecord record, StepField fieldParam)
		{
			int fid = GetFid(fieldParam.Fid);
            if (m_targetSwitch.DevicePlatformType.ToString() == null || m_targetSwitch.DevicePlatformType.ToString().Length == 0)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Target Platform is not configured!");
                return false;
            }
			// GetActualPlatformID turns the platform type into a number, which is then written as
			// a decimal string.
			int newPlatformId = (int) BaseDevice.GetActualPlatformID(m_targetSwitch.DevicePlatformType);
			record.SetAppend(fid, newPlatformId.ToString());
			BaseDevice.SetGenerated(record, false);
			Log.Instance().LogEvent(m_stepRow, false, "Update {0} to {1}", fieldParam.Name, newPlatformId.ToString());
			return true;
		}
	}
}
