/*
 * Rewrites a form so that each record keeps only the fields named by the step parameters. OnRun
 * opens the first parameter's form and builds a flat fid list from every parameter with GetFids.
 * OnProcessRecords then copies the matching fields into fresh records, which are saved over the
 * original file. A missing file is a warning with success, while a file that fails to open returns
 * false.
 */
using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.ExtractFields)]
    public class ExtractFieldsStep : SelectRecordsStep
    {
        protected override bool OnRun()
        {
            ArrayList parameters = m_stepRow.StepParameters;
            if (parameters == null || parameters.Count < 1)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires at least 1 form parameters!");
                return false;
            }

            // Only the first parameter's form is read and rewritten; later parameters contribute
            // fids only.
            string formName = ((StepParameter)(parameters[0])).FormName;
            string strFilePath = GetFormPath(formName);
            if (!File.Exists(strFilePath))
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", formName);
                return true;
            }
            TableRecords records = BaseDevice.OpenForm(strFilePath);
            if (records == null)
                return false;

            ArrayList fids = GetFids(parameters);
            TableRecords newRecords = OnProcessRecords(fids, records);
            // OnProcessRecords emits one record per source record, even when it keeps no field, so
            // this branch is skipped only when the form has no records at all; the file is then
            // left unchanged.
            if (newRecords != null && newRecords.Count > 0)
                return BaseDevice.SaveForm(newRecords, strFilePath);
            else
                Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "No records to save to form {0}!", strFilePath);

            return true;
        }

        /// <summary>
        /// Walks each record's fields with the Begin/End/Next cursor and appends every field whose
        /// fid is in the list, keeping source order.
        /// </summary>
        protected virtual TableRecords OnProcessRecords(ArrayList fids, TableRecords records)
        {
            TableRecords newRecords = new TableRecords();
            foreach (PVN.TableRecord tr in records)
            {
                PVN.TableRecord newTr = new PVN.TableRecordClass();
                bool bGenerateUds = false;
                tr.Begin();
                while (!tr.End)
                {
                    int fid = tr.fid;
                    if (fids.Contains(fid) && tr.Has(fid))
                    {
                        string val = tr.Get(fid);
                        newTr.SetAppend(fid, val);
                        // Marks the new record as not generated once, on its first copied field; a
                        // record that keeps nothing is not marked.
                        if (!bGenerateUds)
                        {
                            bGenerateUds = true;
                            BaseDevice.SetGenerated(newTr, false);
                        }
                    }
                    tr.Next();
                }
                Log.Instance().LogEvent(m_stepRow, false, "A new record is created");
                newRecords.Add(newTr);
            }
            return newRecords;
        }

        /// <summary>
        /// Each field is added once per array element, so a parameter with FieldArraySize 3 and two
        /// fields adds six fids; without an array size it counts as 1.
        /// </summary>
        protected ArrayList GetFids(ArrayList parameters)
        {
            ArrayList fidList = new ArrayList();
            for (int indPar = 0; indPar < parameters.Count; indPar++)
            {
                StepParameter param = (StepParameter)parameters[indPar];
                int nArraySize = (!param.IsFieldArraySizeNull()) ? param.FieldArraySize : 1;
                ArrayList stepFields = param.StepFields;
                for (int indUI = 0; indUI < stepFields.Count; indUI++)
                {
                    // The loop drives the m_index member rather than a local, so GetFid runs with
                    // m_index set from 0 to nArraySize-1, and m_index is left at nArraySize
                    // afterwards.
                    for (m_index = 0; m_index < nArraySize; m_index++)
                    {
                        StepField uiToken = (StepField)stepFields[indUI];
                        int fid = GetFid(uiToken.Fid);
                        fidList.Add(fid);
                    }
                }
            }
            return fidList;
        }
    }
}
