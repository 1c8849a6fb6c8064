/*
 * Field mapping step whose destination form is chosen from the source and target switch platforms
 * instead of from each pair. It expects exactly four parameters, and the first pair's old form is
 * moved to the chosen form. The index argument is ignored, so the same form name is returned for
 * every pair.
 */
using System;
using System.Collections;
using System.IO;
using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.MapSyncFields)]
    public class MapSyncFieldsStep : Galdevia.ProVision.Common.CommonModel.Steps.MapFieldsStep
    {
        /// <summary>
        /// Parameters 1, 2 and 3 are read as adminRecordParams, security1RecordParams and
        /// security2RecordParams, while parameter 0 stays the source form used by the base step. A
        /// null return makes the base OnRun log an error and return false.
        /// </summary>
        protected override string GetNewForm(ArrayList parameters, int index)
        {
            if ((parameters == null) || (parameters.Count != 4))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires 4 form parameters!");
                return null;                
            }

            StepParameter adminRecordParams = (StepParameter)parameters[1];
            StepParameter security1RecordParams = (StepParameter)parameters[2];
            StepParameter security2RecordParams = (StepParameter)parameters[3];

            // These three source platform types map to the parameter 3 form whatever the target
            // is.
            if ((m_sourceSwitch.DevicePlatformType == PlatformType.Cmg5)
                || (m_sourceSwitch.DevicePlatformType == PlatformType.Octel200)
                || (m_sourceSwitch.DevicePlatformType == PlatformType.Octel250))
            {
              return security2RecordParams.FormName;
            }
            else if (m_sourceSwitch.DevicePlatformType == PlatformType.Csi)
            {
                // From a Csi source the target type decides; a target outside the listed types
                // falls through to the error below.
                if ((m_targetSwitch.DevicePlatformType == PlatformType.Cmg7) ||
                    (m_targetSwitch.DevicePlatformType == PlatformType.CmgAlteon))
                {
                    return security2RecordParams.FormName;
                }
                else if (m_targetSwitch.DevicePlatformType == PlatformType.SipServer)
                {
                    return adminRecordParams.FormName;
                }
                else if ((m_targetSwitch.DevicePlatformType == PlatformType.Auth)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.Denali)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.DefinityR9OrLater)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.DefinityR95OrLater)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.DefinityR10OrLater)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.DefinityR11OrLater)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.DefinityR12OrLater)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.DefinityR13OrLater)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.IPSoftswitch)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.IPSoftswitch1)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.SI842or844R1)
                         || (m_targetSwitch.DevicePlatformType == PlatformType.SI842or844R2))
                {
                    // For this list of target types the choice depends on the target's customer
                    // options, so that table must exist in the target configuration.
                    if (IsATMTransferMode())
                    {
                        return security1RecordParams.FormName;
                    }
                    else
                    {
                        return adminRecordParams.FormName;
                    }
                }
            }

            Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "source or target platform is configured incorrectly");
            return null;
        }

        /// <summary>
        /// Loads the target's system-parameters customer-options table and compares the field with
        /// the fixed id below in its first record against "y". A failure reading that record, such
        /// as an empty table, becomes a MissingFieldException that is not caught in this class.
        /// </summary>
        private bool IsATMTransferMode()
        {
            int fid = 1610678016;
            TableRecords records = new TableRecords();
            records.Load(Path.Combine(m_targetSwitch.ConfigPath, "system-parameters customer-options.tbl"));
           
            try
            {
                return (records[0].Get(fid) == "y");
            }
            catch
            {
                throw new MissingFieldException(string.Format("Missing or invalid platform field in {0}!", "system-parameters customer-options"));
            }
        }
    }
}
