using System;
using System.Collections;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using PVN;                    //For Table(smi)

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // Step to delete unused tenant records of a form
    [StepAction(BaseStep.Actions.DeleteUnusedTenantRecord)]
    public class DeleteUnusedTenantRecordStep : FormsStep
    {
        protected override bool OnRun()
        {
            ArrayList parameters = m_stepRow.StepParameters;
            if (parameters == null || parameters.Count == 0)
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No step parameter defined ");
                return true;
            }

            // Determine the form the target switch.
            for (int i = 0; i < parameters.Count; i++)
            {
                StepParameter param = (StepParameter)parameters[i];
                String strFilePath = GetFormPath(param.FormName);
                if (File.Exists(strFilePath))
                {
                    Table table = new TableClass();
                    if (!table.Open(param.FormName, strFilePath))
                    {
                        throw new TableInUseException(param.FormName);
                    }
                    table.Close();
                }
            }

            // Parameter 0 names the form to clean and its key field; parameters 1 and up give the
            // conditions a record must meet to be deleted.
            m_stepParam = (StepParameter)parameters[0];
            return ExecuteAction(parameters);
        }

        private bool ExecuteAction(ArrayList parameters)
        {
            // Determine the form the target switch.
            string strFilePath = GetFormPath(m_stepParam.FormName);
            TableRecords table = BaseDevice.OpenForm(strFilePath);
            if (table == null)
            {
                LogEvent(Severity.Error, true, "Form " + strFilePath + " is missing.");
                return false;
            }
            int count = 0;
            foreach (TableRecord tr in table)
            {
                // With an empty table the loop body never runs, so there is no division by zero
                // here.
                int nPercentDone = 100 * (count++) / table.Count;
                OnProgressEvent(nPercentDone, "Processing form {0}...", m_stepParam.FormName);

                string strKey;
                if (ShouldDeleteRecord(parameters, tr, out strKey))
                {
                    tr.Clear();
                    LogEvent("Removed unused record with key value {0} in form {1}.", strKey, m_stepParam.FormName); 
                }
            }
            table.Save(strFilePath);
            return true;
        }
        
        /// <summary>
        /// Returns true only when every field of every condition parameter matches; the first field
        /// that does not match keeps the record.
        /// </summary>
        private bool ShouldDeleteRecord(ArrayList parameters, TableRecord tr, out String strKey)
        {
            ArrayList stepFields = m_stepParam.StepFields;

            // Get the 1st record field to be used as key
            StepField uiToken = (StepField)stepFields[0];
            int fldKey = Field.GetFid(uiToken.Fid);
            strKey = tr.Get(fldKey);
            // The key must parse as an integer; a record with an empty or non-numeric key
            // is kept.
            int nKey;
            if (!Int32.TryParse(strKey, out nKey))
                return false;

            // Iterate all the remaining delete paramenter
            for (int i = 1; i < parameters.Count; i++)
            {
                StepParameter paramDelete = (StepParameter)parameters[i];
                stepFields = paramDelete.StepFields;
                // With no array size set, the field is a single value at offset 0; otherwise
                // offsets base to size - 1 from the field id are read.
                int nArraySize = 1, nArrayIndexBase = 0;
                if (!paramDelete.IsFieldArraySizeNull())
                {
                    nArraySize = paramDelete.FieldArraySize;
                    nArrayIndexBase = paramDelete.FieldArrayIndexBase;
                }
                // Iterate all the fields of the same delete param

                for (int iField = 0; iField < stepFields.Count; iField++)
                {
                    uiToken = (StepField)stepFields[iField];
                    fldKey = Field.GetFid(uiToken.Fid);
                    for (int iArray = nArrayIndexBase; iArray < nArraySize; iArray++)
                    {
                        String strVal = tr.Get(fldKey + iArray);
                        if (uiToken.Name == "COS Group")
                        {
                            // special treatment of "COS Group" = N the COS group number number of the records of
                            // "Subscriber COS Names" form.  See FT 184459.
                            if (strVal != strKey)
                                return false;
                        }
                        else if (nArraySize > 1 && nKey == 1)
                        {
                            // For feature cover key 1. See Part#10 of FT229478
                            if (strVal != "y")
                                return false;
                        }
                        else if (nArraySize > 1 && iArray == 1)
                        {
                            // For diss.see Part#8 FT229478
                            if (strVal != "y")
                                return false;
                        }

                        else if (uiToken.IsValueNull())
                        {
                            // A condition with no value matches only an empty or missing field.
                            if (strVal != null && strVal != String.Empty)
                                return false;
                        }
                        else if (strVal == null || strVal.ToUpper() != uiToken.Value.ToUpper())
                        {
                            // FT 225035 Tenant Disused data being imported into COS group entries when Tenants are identical
                            if (!(nArraySize > 1 && nKey == iArray && strVal != null && strVal.Contains("y")))
                                return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
