/*
 * Rewrites selected fields of one form. OnProcessForm opens the form named by m_stepParam, and
 * ProcessRecords passes each configured field's value to OnProcessField by reference. The form is
 * saved only after every record was processed without an exception.
 */
using System;
using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.UpdateField)]
    public partial class UpdateFieldStep : FormsStep
    {
        protected override bool OnProcessForm()
        {
            string filePath = GetFormPath(m_stepParam.FormName);
            TableRecords records = BaseDevice.OpenForm(filePath);

            if (records == null)
            {
                return false;
            }

            // An empty form is only noted at info severity and returns true without saving.
            if (records.Count < 1)
            {
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "{0} form is empty!", m_stepParam.FormName);
                return true;
            }

            try
            {
                Log.Instance().LogEvent(m_stepRow, true, "Processing {0} form...", m_stepParam.FormName);

                ProcessRecords(records);
            }
            catch (Exception Ex)
            {
                // An exception in any record ends the step before SaveForm, so no change from this
                // run is written.
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed while processing records in form '{0}'! {1}", m_stepParam.FormName, Ex.Message);
                return false;
            }

            if (!BaseDevice.SaveForm(records, filePath))
            {
                return false;
            }

            return true;
        }

        protected virtual void ProcessRecords(TableRecords records)
        {
            // Field ids are resolved again for each record. A field missing from a record is
            // logged as a warning, and the remaining fields still run.
            int fieldCount = m_stepParam.StepFields.Count;

            foreach (TableRecord record in records)
            {
                bool recordUpdated = false;

                for (int field = 0; field < fieldCount; field++)
                {                    
                    StepField stepField = (StepField)m_stepParam.StepFields[field];
                    int fid = Galdevia.ProVision.Common.CommonData.Field.GetFid(stepField.Fid);

                    if (record.Has(fid))
                    {
                        string fieldValue = record.Get(fid);

                        // The field is written back only when OnProcessField returns true.
                        if (OnProcessField(ref fieldValue))
                        {
                            record.Set(fid, fieldValue);

                            // recordUpdated makes SetGenerated run once per record, even when
                            // several fields change.
                            if (!recordUpdated)
                            {
                                recordUpdated = true;
                                BaseDevice.SetGenerated(record, false);
                            }

                            Log.Instance().LogEvent(m_stepRow, false, "Updated field {0}", stepField.Name);
                        }
                    }
                    else
                    {
                        Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Field {0} not found!", stepField.Name);
                    }
                }
            }
        }
    }
}
