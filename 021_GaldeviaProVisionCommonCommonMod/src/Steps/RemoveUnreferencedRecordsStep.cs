/*
 * Clears the records of one form whose key value is not used by any of the other listed forms.
 * Parameter 0 names the form to prune, and its first field is the key; parameters 1 onward name
 * the referring forms and fields. OnRun first checks that every existing form can be opened.
 * BuildReferenceList then collects all referenced values into m_referncedKeyValues, and
 * OnProcessForm clears each record of form 0 whose key is not in that list.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using Galdevia.ProVision.Common.CommonData;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.RemoveUnreferencedRecords)]
    public class RemoveUnreferencedRecordsStep : FormsStep
    {
        protected override Boolean OnRun()
        {
            ArrayList stepParams = m_stepRow.StepParameters;
            if ((stepParams == null) || (stepParams.Count == 0))
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No step parameter defined ");
                return true;
            }

            for (int index = 0; index < stepParams.Count; index++)
            {
                StepParameter formParam = (StepParameter)stepParams[index];
                string filePath = GetFormPath(formParam.FormName);

                // exit with an error if file exist and can not be opened for writing
                if (File.Exists(filePath))
                {
                    // The table is opened and closed again only as a check; a form that cannot be
                    // opened throws TableInUseException before anything is changed.
                    PVN.TableClass tableClass = new PVN.TableClass();
                    if (!tableClass.Open(formParam.FormName, filePath))
                    {
                        throw new TableInUseException(formParam.FormName);
                    }

                    tableClass.Close();
                }
            }

            if (!BuildReferenceList(stepParams))
            {
                return false;
            }

            // m_stepParam is set here because OnProcessForm reads it instead of taking a
            // parameter.
            m_stepParam = (StepParameter)stepParams[0];

            return OnProcessForm();
        }

        protected override Boolean OnProcessForm()
        {
            int state = 0;
            ArrayList stepFields = m_stepParam.StepFields;
            if (stepFields.Count == 0)
            {
                LogEvent(Severity.Error, true, "Step parameter {0} does not contains any fields.", m_stepParam.FormName);
                return false;
            }

            // Only the first field of parameter 0 is the key; any further fields are not used.
            int key = Field.GetFid(((StepField)stepFields[0]).Fid);

            string filePath = GetFormPath(m_stepParam.FormName);
            TableRecords records = BaseDevice.OpenForm(filePath);
            if (records == null)
            {
                LogEvent(Severity.Error, true, "Required form {0} does not exist.", filePath);
                return false;
            }

            foreach (PVN.TableRecord record in records)
            {
                // state counts the records already seen, so with 4 records the progress reads 0,
                // 25, 50 and 75 percent.
                int perc = 100 * (state++) / records.Count;
                OnProgressEvent(perc, "Processing form {0}...", m_stepParam.FormName);

                string val = record.Get(key);
                // Matching is exact and case-sensitive on the stored string, so only key values
                // that appear in no referring form lead to clearing.
                if (!m_referncedKeyValues.Contains(val))
                {
                    record.Clear();
                    LogEvent("Removed unreferenced record with key value {0} in form {1}.", val, m_stepParam.FormName);
                }
            }

            records.Save(filePath);

            return true;
        }

        private Boolean BuildReferenceList(ArrayList stepParameters)
        {
            // Starts at 1 because parameter 0 is the form being pruned, not a source of
            // references.
            for (int index = 1; index < stepParameters.Count; index++)
            {
                StepParameter param = (StepParameter)stepParameters[index];
                ArrayList stepFields = param.StepFields;

                if (stepFields.Count == 0)
                {
                    LogEvent(Severity.Error, true, "Step parameter {0} does not contains any fields.", param.FormName);
                    return false;
                }

                TableRecords records = BaseDevice.OpenForm(GetFormPath(param.FormName));
                // A referring form that cannot be opened adds nothing and does not stop the step.
                if (records != null)
                {
                    // A cor form with two or more fields is handled by AddCORRefToList instead of
                    // the generic loop, and continue skips that loop.
                    if (param.FormName == "cor")
                    {
                        if (param.StepFields.Count > 1)
                        {
                            AddCORRefToList(stepFields, records);
                            continue;
                        }
                    }

                    for (int findex = 0; findex < stepFields.Count; findex++)
                    {
                        int key = Field.GetFid(((StepField)stepFields[findex]).Fid);

                        // search in records
                        foreach (PVN.TableRecord record in records)
                        {
                            string val = record.Get(key);
                            // Null and empty values are not recorded, and duplicates are skipped
                            // so the list holds each value once.
                            if ((val != null) && (val != string.Empty))
                            {
                                if (!m_referncedKeyValues.Contains(val))
                                {
                                    m_referncedKeyValues.Add(val);
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        StringCollection m_referncedKeyValues = new StringCollection();

        /// <summary>
        /// Adds the first field's value of each cor record unless it equals the second field's
        /// value in the same record. A record with values 3 and 3 adds nothing, while 3 and 5 adds
        /// 3.
        /// </summary>
        private void AddCORRefToList(ArrayList stepFields, TableRecords records)
        {
            StepField callingPermissions = (StepField)stepFields[0];
            StepField cfwCor = (StepField)stepFields[1];
            int fid1 = Galdevia.ProVision.Common.CommonData.Field.GetFid(callingPermissions.Fid);
            int fid2 = Galdevia.ProVision.Common.CommonData.Field.GetFid(cfwCor.Fid);

            foreach (PVN.TableRecord record in records)
            {
                string val1 = record.Get(fid1);
                string val2 = record.Get(fid2);

                if ((val1 == val2) || (m_referncedKeyValues.Contains(val1)))
                {
                    continue;
                }

                m_referncedKeyValues.Add(val1);
            }
        }
    }
}
