/*
 * Generates a fixed-size class-of-service form from one sample record of a source form, then
 * deletes the source. OnRun checks for exactly two step parameters. It returns success without
 * changes when the tenanting customer option is off. Otherwise it picks a record count from the
 * device version or a special-application flag and hands it to ConvertForm. ConvertForm clones the
 * first source record once per number, stamps each clone with its number and a name, saves the
 * result as the target form, and removes the source only after that save succeeds.
 */
using System;
using System.Collections;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.ConvertCos)]
    public class ConvertCosStep:SelectRecordsStep
    {
        /// <summary>
        /// Record counts produced by ConvertForm: 250 when the larger table applies, 100 otherwise.
        /// </summary>
        private const int MAX_RECORDS_SA8993 = 250;
        private const int MAX_RECORDS_NORMAL = 100;
        protected override bool OnRun()
        {
            ArrayList stepParams = m_stepRow.StepParameters;

            if (stepParams == null || stepParams.Count != 2)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires 2 form parameters!");
                return false;
            }
            if (m_targetSwitch.IsFlagOn("system-parameters customer-options", (int)TCFlags.TENANTING) == false)
            {
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Skip this step because the Tenant Partitioning feature in system-parameters customer-options form is not active.");
                return true;
            }
            // Test SA8993 is on to determine the number of COS records to support
            int maxRecords;
            // Versions that compare at or above "6.3.6" always get 250, and the
            // special-application flag is not consulted for them.
            if (m_targetSwitch.DeviceVersion.CompareTo("6.3.6") >= 0)
            {
                maxRecords = MAX_RECORDS_SA8993;
            }
            else
            {
                maxRecords = m_targetSwitch.IsFlagOn("system-parameters special-applications", (int)SWSAI.SA8993_INCREASED_SIZE_OF_AAR_ARS_COS_USER_RULE_TABLE) ? MAX_RECORDS_SA8993 : MAX_RECORDS_NORMAL;
            }
            return ConvertForm(maxRecords);
        }

        private bool ConvertForm(int max)
        {
            // Both field descriptors come from the second parameter; the first parameter supplies
            // only the source form name.
            StepParameter srcParam = (StepParameter)m_stepRow.StepParameters[0];
            StepParameter targetParam = (StepParameter)m_stepRow.StepParameters[1];
            StepField srcCosField = (StepField)targetParam.StepFields[0];
            StepField srcNameField = (StepField)targetParam.StepFields[1];

            string srcPath = GetFormPath(srcParam.FormName);
            string targetPath = GetFormPath(targetParam.FormName);
            if (!File.Exists(srcPath))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "{0} form is not found or in use.", srcParam.FormName);
                return false;
            }
            TableRecords srcRecords = BaseDevice.OpenForm(srcPath);
            if (srcRecords == null)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "{0} form has no record!", srcParam.FormName);
                return false;
            }
            // Only the first source record is used, as a template. Example: max 100 and a COS
            // field named "COS" give records numbered 1 to 100, named "COS 1" through "COS 100",
            // with every other field copied from the template.
            TableRecord sampleRecord = srcRecords[0];
            TableRecords targetRecords = new TableRecords();
            for (int i = 1; i <= max; i++)
            {
                TableRecord record = new TableRecordClass();
                TableRecords.CopyRecord(sampleRecord, record);
                record.Set(Field.GetFid(srcCosField.Fid), i.ToString());
                record.Set(Field.GetFid(srcNameField.Fid), string.Format("{0} {1}", srcCosField.Name, i));
                targetRecords.Add(record);
            }
            try
            {
                // The save comes before the delete, so a failed save leaves the source form in
                // place; an exception from either call is logged and turned into false.
                if (BaseDevice.SaveForm(targetRecords, targetPath) == false)
                    return false;
                // delete the source form
                if (File.Exists(srcPath))
                    File.Delete(srcPath);
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "{0} form has been converted to {1} form", srcParam.FormName, targetParam.FormName);
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to convert {0} to {1}! {2}", srcParam.FormName, targetParam.FormName, ex.Message);
                return false;
            }
        }
    }
}
