/*
 * Copies field values from one form into another, pairing records by position. OnRun walks the
 * step parameters two at a time: the first of each pair names the form to update and the second
 * the form to read, and any pair whose form file is missing is skipped. OnProcessForm opens both
 * forms, and OnProcessRecords matches record n of the target with record n of the source.
 * ProcessStepParamPair then fills each target field from a constant or from the next source field.
 * The target form is saved only when every record succeeds.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using PVN;
using System.IO;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.CopyFieldsFromAnotherForm)]
    public class CopyFieldsFromAnotherFormStep : FormsStep
    {
        /// <summary>
        /// Source parameter of the pair being processed; the inherited m_stepParam holds the
        /// target.
        /// </summary>
        private StepParameter m_stepParam2;

        //! Process the step
        protected override bool OnRun()
        {
            bool retVal = true;
            ArrayList stepParams = m_stepRow.StepParameters;

            if (stepParams == null || stepParams.Count == 0)
            {
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "No step parameters defined.");
                return true;
            }

            // Example: five parameters give pairs (0,1) and (2,3), at 20% and 60% progress; the
            // fifth parameter is never read.
            for (int i = 1; i < stepParams.Count; i = i + 2)
            {
                m_stepParam = (StepParameter)stepParams[i - 1];
                m_stepParam2 = (StepParameter)stepParams[i];
                int percent = 100 * i / stepParams.Count;
                //Issue URGENT_DEVICE_ACTIONS-1664, 10/08/2010
                OnProgressEvent(percent, "Processing form {0}...", m_stepParam.FormName);
                if (TestFormExists(m_stepParam) && TestFormExists(m_stepParam2))
                {
                    // A failing pair marks the step failed, but later pairs still run.
                    if (!OnProcessForm()) retVal = false;
                }
            }
            return retVal;
        }
        //! Process a form
        protected override bool OnProcessForm()
        {
            string targetPath = GetFormPath(m_stepParam.FormName);
            string sourcePath = GetFormPath(m_stepParam2.FormName);

            TableRecords targetRecords = BaseDevice.OpenForm(targetPath);
            TableRecords sourceRecords = BaseDevice.OpenForm(sourcePath);

            // An empty form counts as nothing to do, not as an error.
            if (targetRecords == null || sourceRecords == null)
            {
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Cannot copy fields from form {0} to form {1} as form {2} is empty.", m_stepParam2.FormName, m_stepParam.FormName, targetRecords == null ? m_stepParam.FormName : m_stepParam2.FormName);
                return true;
            }
            try
            {
                Log.Instance().LogEvent(m_stepRow, true, "Processing {0} form...", m_stepParam.FormName); // Issue URGENT_DEVICE_ACTIONS-1665
                if (!OnProcessRecords(targetRecords, sourceRecords))
                {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "A Failure occurred whilst copying fields to form '{0}' from form '{1}'.", m_stepParam.FormName, m_stepParam2.FormName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "A Failure occurred whilst copying fields to form '{0}'! {1}", m_stepParam.FormName, ex.Message);
                return false;
            }
            // This is reached only when every record succeeded; a failure or exception returns
            // before saving, so the target file is not written.
            return BaseDevice.SaveForm(targetRecords, targetPath);
        }
        //! Process the records
        protected bool OnProcessRecords(TableRecords targetRecords, TableRecords sourceRecords)
        {
            int index = 0;
            int srcds_cnt = sourceRecords.Count;
            foreach (TableRecord tRecord in targetRecords)
            {
                // Target records past the end of the source are left unchanged, and extra source
                // records are ignored.
                if (index < srcds_cnt)
                {
                    TableRecord sRecord = sourceRecords[index];
                    if (!ProcessStepParamPair(tRecord, sRecord)) return false;
                }
                index++;
            }
            return true;
        }

        // Will do pair checking when needed
        protected bool ProcessStepParamPair(TableRecord tRecord, TableRecord sRecord)
        {
            // Target fields that have a value are written as constants; each field without one
            // takes the next source field in order. Example: target fields A="x", B, C with source
            // fields S1, S2 give A="x", B=S1, C=S2. Target fields beyond the source list are
            // skipped, and a source field absent from the record fails the whole form.
            int pair2count = m_stepParam2.StepFields.Count;
            int pair2index = 0;
            bool bSetGenerated = false;

            foreach (StepField targetField in m_stepParam.StepFields)
            {
                if (!targetField.IsValueNull())
                {
                    tRecord.Set(Field.GetFid(targetField.Fid), targetField.Value);
                }
                else
                {
                    if (pair2index < pair2count)
                    {
                        StepField srcField = (StepField)m_stepParam2.StepFields[pair2index];
                        int srcFid = Field.GetFid(srcField.Fid);

                        if (sRecord.Has(srcFid))
                        {
                            string srcValue = sRecord.Get(srcFid);
                            tRecord.Set(Field.GetFid(targetField.Fid), srcValue);
                            if (!bSetGenerated)
                            {
                                bSetGenerated = true;
                                // The generated mark is cleared once per record, on its first
                                // copied value; records given only constants are not cleared here.
                                BaseDevice.SetGenerated(tRecord, false);
                            }
                            Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Copied value '{0}' to field '{1}' in form {2}", srcValue, targetField.Name, m_stepParam.FormName);
                        }
                        else
                        {
                            Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Field '{0}' could not be found in form {1}", srcField.Name, m_stepParam2.FormName);
                            return false;
                        }
                    }
                    pair2index++;
                }
            }
            return true;
        }
        private bool TestFormExists(StepParameter stepParam)
        {
            if (!File.Exists(GetFormPath(stepParam.FormName)))
            {
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "{0} form not found!", stepParam.FormName);
                return false;
            }
            return true;
        }
    }

}
