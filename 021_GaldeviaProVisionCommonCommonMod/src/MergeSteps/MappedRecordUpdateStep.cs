/*
 * Removes, from each non-core source switch, the form records whose keys have been mapped to new
 * values. The old/new mappings are applied first, and records are removed only if that succeeds.
 * For each switch the step reads that switch's mapping table. It then deletes every record whose
 * key field equals a mapping row's old value, reports each deletion and saves the form back to the
 * same switch.
 */
using System.Web.UI;
using System.Collections;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - Move records for mapped extensions in MO_VC-FDN table
    /// </summary>
    [StepAction(BaseStep.Actions.MappedRecordUpdate)]
    public class MappedRecordUpdateStep : MergeMappedRecordStep
    {
        public override bool MapOldNewValues(bool exeMapping)
        {
            // The && short-circuits, so records are removed only when DoMapOldNewValues(true)
            // succeeds.
            if (exeMapping)
                return DoMapOldNewValues(true) && RemoveMappedRecords();
            else
            {
                LogEvent(Severity.Info, true, "The old/new mappings have not been applied to forms");
                return true;
            }
        }

        protected override bool Preprocess(ArrayList parameters)
        {
            BuildUpdateForms(parameters);
            return true;
        }

        protected override void BuildUpdateForms(ArrayList parameters)
        {
            // Starts at 1, so the first step parameter is never queued as an update form; each
            // later parameter is stored with its own form name.
            for (int i = 1; i < parameters.Count; i++)
            {
                StepParameter param = (StepParameter)parameters[i];
                m_updateForms.Add(new Pair(param.FormName, param));
            }
        }
        
        protected virtual bool RemoveMappedRecords() 
        {
            // The record key is the first step field of the step parameter, matched by its Fid.
            string formName = m_stepParam.FormName;
            StepField key = (StepField)m_stepParam.StepFields[0];

            foreach(BaseDevice device in m_sourceSwitches)
            {
                // The core form switch is skipped because its records stay in place.
                if (device.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;

                // Each switch has its own mapping table, named from the step name and the device
                // name. A missing or empty table only logs and moves on to the next switch.
                string tableName = GetMappingTableName(StepName, device.DeviceName);
                MappingTable table = AbstractDataset.Instance.GetMappingTable(tableName);
                if (table == null || table.Count == 0)
                {
                    LogEvent(Severity.Info, true,
                        "Mapping table for form {0} does not exist in switch: {1}", formName, device.DeviceName);
                    continue;
                }

                TableRecords tableRecords = BaseDevice.OpenForm(device.GetPath(formName));
                foreach (MappingTableRow row in table.MappingTableRows)
                {
                    int recordIndex;
                    // FindRecord also returns the record's position, which RemoveAt needs. A row
                    // whose old value has no record is logged and skipped.
                    TableRecord record = FindRecord(tableRecords, key.Fid, row.OldValue, out recordIndex);
                    if (record == null)
                    {
                        LogEvent(Severity.Info, true,
                            "Form {0} does not contain record with key {1} in switch: {2}", formName, row.OldValue, device.DeviceName);
                        continue;
                    }

                    // Remove the record
                    tableRecords.RemoveAt(recordIndex);

                    // Log and report
                    LogEvent(Severity.Info, false, "Delete the mapped record with key = {0} in form {1} of switch {2}.",
                        row.OldValue.ToString(), formName, device.DeviceName);
                    string desc = string.Format("Delete the mapped record with key = {0}", row.OldValue.ToString());
                    m_report.AddMergeReportRow(device.DeviceName, formName, key.Name, desc);
                }

                // Save the form
                if (!BaseDevice.SaveForm(tableRecords, device.GetPath(formName)))
                {
                    LogEvent(Severity.Error, true, "Failed to save form {0} in swithc {1}", formName, device.DeviceName);
                    // A failed save ends the whole step at once, so later switches are not
                    // processed, while forms already saved keep their deletions.
                    return false;
                }
                // The empty line separates each switch's rows in the merge report.
                m_report.AddEmptyLine();
            }

            return true;
        }
    }
}
