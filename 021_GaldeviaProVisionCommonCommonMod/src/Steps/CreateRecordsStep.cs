/*
 * Rebuilds a target form from scratch out of a source form's records. The first step parameter
 * describes the target, and each later one describes a source mapping. The target file is deleted
 * before anything is built. For each source record, each mapping and each array slot, CreateRecord
 * checks the mapping's filters; if all match, it builds one new record by copying the non-filter
 * source fields, in order, into the target fields. A missing source field fails the step.
 */
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using PVN;
using System.IO;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.CreateRecords)]
    class CreateRecordsStep : UpdateRecordsStep
    {
        protected override bool OnRun()
        {
            ArrayList stepParams = m_stepRow.StepParameters;
            if (stepParams == null || stepParams.Count < 2)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step should have at least 2 step parameters!");
                return false;
            }
            StepParameter targetParam = (StepParameter)stepParams[0];
            StepParameter srcParam = (StepParameter)stepParams[1];
            // private-numbering is built only when the UDP customer option is on; otherwise the
            // step succeeds without touching any form.
            if ((targetParam.FormName == "private-numbering") && (m_targetSwitch.IsFlagOn("system-parameters customer-options", (int)TCFlags.UDP) == false))
            {   //Issue URGENT_DEVICE_ACTIONS-005, 08/02/2010
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Skip this step because the Private Networking feature in system-parameters customer-options form is not active.");
                return true;
            }
            // check source form exist or not
            string srcPath = GetFormPath(srcParam.FormName);
            if (!File.Exists(srcPath))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "{0} form not found!", srcParam.FormName);
                return false;
            }
            // The old target form is deleted before records are built, so a failed build leaves no
            // target form at all.
            string targetPath = GetFormPath(targetParam.FormName);
            // delete target form
            if (File.Exists(targetPath))
                File.Delete(targetPath);
            // read source form
            TableRecords srcRecords = BaseDevice.OpenForm(srcPath);
            TableRecords targetRecords = new TableRecords();
            if (!CreateRecords(stepParams, srcRecords, targetParam, targetRecords))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Fail to create form {0}", targetParam.FormName);
                return false;
            }
            BaseDevice.SaveForm(targetRecords, targetPath);
            return true;
        }
        private bool CreateRecords(ArrayList parameters, TableRecords srcRecords, StepParameter targetParam, TableRecords targetRecords)
        {
            foreach (TableRecord record in srcRecords)
            {
                for (int iParam = 1; iParam < parameters.Count; ++iParam)
                {
                    StepParameter sParam = (StepParameter)parameters[iParam];
                    // A mapping without an array size runs once. m_index, a member rather than a
                    // local, holds the current slot from 0 to arrayCount-1 while CreateRecord
                    // runs. Example: mappings with sizes 3 and none give up to four new records
                    // per source record.
                    int arrayCount = sParam.IsFieldArraySizeNull() ? 1 : sParam.FieldArraySize;
                    m_index = 0;
                    while (m_index < arrayCount)
                    {
                        // One failure stops the whole build, and nothing is saved.
                        if (!CreateRecord(sParam, targetParam, record, targetRecords))
                            return false;
                        ++m_index;
                    }
                }
            }
            return true;
        }
        private bool CreateRecord(StepParameter srcParam, StepParameter targetParam, TableRecord srcRecord, TableRecords targetRecords)
        {
            // A record that fails any filter is skipped and still counts as success.
            if (SkipFields(srcParam, srcRecord))
                return true;    //NO_MATCH
            TableRecord newRecord = new TableRecordClass();
            int targetFieldIndex = 0;
            // Filter fields are passed over and do not use up a target field. Example: source
            // fields [filter, A, B] and target fields [X, Y] set X from A and Y from B.
            for (int i = 0; i < srcParam.StepFields.Count; ++i)
            {
                StepField srcField = (StepField)srcParam.StepFields[i];
                // not a filter
                if (srcField.IsFilterNull())
                {
                    int srcFid = GetFid(srcField.Fid);
                    if (!srcRecord.Has(srcFid))
                    {
                        Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Field {0} not found!", srcField.Name);
                        return false;
                    }
                    string value = srcRecord.Get(srcFid);
                    int targetFID = Field.GetFid(((StepField)targetParam.StepFields[targetFieldIndex++]).Fid);
                    newRecord.Set(targetFID, value);
                }
            }
            BaseDevice.SetGenerated(newRecord, false);
            targetRecords.Add(newRecord);
            Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Create a new record in form {0}!", targetParam.FormName);
            return true;
        }

        /// <summary>
        /// Returns true as soon as any filter field fails to match, so every filter must match for
        /// a record to be created; with no filters, no record is skipped.
        /// </summary>
        private bool SkipFields(StepParameter srcParam, TableRecord srcRecord)
        {
            for (int i = 0; i < srcParam.StepFields.Count; ++i)
            {   // test filter
                StepField field = (StepField)srcParam.StepFields[i];
                if (!field.IsFilterNull())
                {
                    if (!IsMatching(srcRecord, field))
                        return true;
                }
            }
            return false;
        }
    }
}
