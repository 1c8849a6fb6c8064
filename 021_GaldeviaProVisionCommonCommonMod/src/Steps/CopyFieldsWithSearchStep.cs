/*
 * Copies chosen fields from source-form records into the target-form records whose key field
 * matches the source record's key. OnRun checks that the source parameter lists exactly one more
 * field than the target, opens both forms, runs CopyFields and saves the target. Any exception
 * inside CopyFields, including an unknown filter mode, is logged and returns false without saving.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.CopyFieldsWithSearch)]
    public class CopyFieldsWithSearchStep : SelectRecordsStep
    {
        protected override bool OnRun()
        {
            ArrayList stepParams = m_stepRow.StepParameters;

            if (stepParams == null || stepParams.Count != 2)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires 2 form parameters!");
                return false;
            }

            StepParameter srcParam = (StepParameter)stepParams[0];
            StepParameter targetParam = (StepParameter)stepParams[1];
            ArrayList srcFields = srcParam.StepFields;
            ArrayList targetFields = targetParam.StepFields;

            // Source fields are a filter, the search key and the fields to copy; target fields are
            // the search key and the destinations. Example: source [filter, port, a, b] against
            // target [slot, x, y] passes, copying a to x and b to y.
            if (srcFields.Count != targetFields.Count + 1)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Step parameters are incorrect!");
                return false;
            }

            string srcPath = GetFormPath(srcParam.FormName);
            string targetPath = GetFormPath(targetParam.FormName);

            TableRecords srcRecords = BaseDevice.OpenForm(srcPath);
            TableRecords targetRecords = BaseDevice.OpenForm(targetPath);

            // A null result from either open fails the step without a log entry.
            if (srcRecords == null || targetRecords == null)
                return false;

            try
            {
                CopyFields(srcParam, targetParam, srcRecords, targetRecords);
            }
            catch (Exception ex)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to copy fields from {0} to {1}! \n{2}", srcParam.FormName, targetParam.FormName, ex.Message);
                return false;
            }

            return BaseDevice.SaveForm(targetRecords, targetPath);
        }

        private void CopyFields(StepParameter srcParam, StepParameter targetParam, TableRecords srcRecords, TableRecords targetRecords)
        {
            ArrayList srcFields = srcParam.StepFields;
            ArrayList targetFields = targetParam.StepFields;
            StepField srcFilter = (StepField)srcFields[0];
            //remove filter
            srcFields.RemoveAt(0);
            // With the filter removed from srcFields, index 0 is the search key and index i lines
            // up with targetFields[i].
            StepField srcSearchField = (StepField)srcFields[0];
            int srcFid = Field.GetFid(srcSearchField.Fid);
            StepField targetSearchField = (StepField)targetFields[0];
            int targetFid = Field.GetFid(targetSearchField.Fid);
            FilterMode mode = FilterMode.Normal;
            try
            {
                // The target key field's filter mode decides how keys match and is parsed ignoring
                // case; when none is set, Normal is used.
                if (!targetSearchField.IsFilterModeNull())
                    mode = (FilterMode)Enum.Parse(typeof(FilterMode), targetSearchField.FilterMode,true);
            }
            catch
            {
                throw new ArgumentException("Unknown Filter Mode specified!", mode.ToString());
            }

            foreach (TableRecord record in srcRecords)
            {
                if (IsMatching(record, srcFilter))
                {
                    string port = record.Get(srcFid);
                    if (!string.IsNullOrEmpty(port))
                    {
                        bool IsSlotMatched = false;
                        foreach (TableRecord targetRecord in targetRecords)
                        {
                            string slot = targetRecord.Get(targetFid);
                            // Both keys are upper-cased first, so letter case does not affect the
                            // match.
                            if (slot != null && IsMatched(port.ToUpper(), slot.ToUpper(), mode))
                            {
                                // Starts at 1 to skip the key field itself.
                                for (int i = 1; i < srcFields.Count; ++i)
                                {
                                    StepField targetField = targetFields[i] as StepField;
                                    StepField srcField = srcFields[i] as StepField;
                                    string value = record.Get(Field.GetFid(srcField.Fid));
                                    targetRecord.Set(Field.GetFid(targetField.Fid), value);
                                }
                                BaseDevice.SetGenerated(targetRecord, false);
                                Log.Instance().LogEvent(m_stepRow, false, "Copy fields in a record with search field {0} and value {1}", srcSearchField.Name,port);
                                IsSlotMatched = true;
                                // Only the first matching target record is updated. Several source
                                // records with the same key all write to that record, and the last
                                // one wins.
                                break;
                            }
                        }
                        // An unmatched key is only logged and does not fail the step.
                        if (!IsSlotMatched)
                        {
                            Log.Instance().LogEvent(Severity.Info, m_stepRow, false, "Cannot find matching slot for port '{0}' in form {1}", port, targetParam.FormName);
                        }
                    }
                }
            }
        }
    }
}
