using System;
using System.Web.UI;
using System.Collections;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - Move entries from satellites form to default form. Standard format is: StepName,Input,Params(FormName,Fid,FieldName,FieldType, Filter, Value)
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntries)]
    public class MergeEntriesStep : MergeStep
    {
        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList parameters = m_stepParam.StepFields;
            // There must be at least MinParamCount step fields, which is one key here and two or
            // three in the subclasses.
            if (parameters == null || parameters.Count < MinParamCount)
            {
                LogEvent(Severity.Error, true,
                    "Form {0} should contain at least {1} step field", formName, MinParamCount);
                return false;
            }

            // For this step, the step param needs Array value
            if (m_stepParam.IsFieldArraySizeNull())
            {
                LogEvent(Severity.Info, true, "Form {0} has no array fields", formName);
                return false;
            }

            return MergeEntries(formName, parameters);
        }

        protected virtual bool MergeEntries(string formName, ArrayList stepFields) 
        {
            // create the keys for this form
            string[] fid = new string[stepFields.Count];
            for (int i = 0; i < stepFields.Count; i++)
            {
                StepField stepField = (StepField)stepFields[i];
                fid[i] = stepField.Fid;
            }

            // obtain the array fields
            int size = m_stepParam.FieldArraySize;
            int arrayBase = m_stepParam.FieldArrayIndexBase;
            
            // open the core form switch
            TableRecords tableRecords = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
            TableRecord mergeRecord = null;
            // With no core form, the merge starts from an empty single record.
            if (tableRecords == null || tableRecords.Count == 0)
            {
                tableRecords = new TableRecords();
                mergeRecord = new TableRecord();
                tableRecords.Add(mergeRecord);
            }
            else
            {
                mergeRecord = tableRecords[0]; // only one record
            }

            bool modified = false;

            // loop each switch for processing
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[i];
                // The core switch already makes up the base record, so it is skipped here.
                if (aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;

                TableRecords tr = BaseDevice.OpenForm(aSwitch.GetPath(formName));
                if (tr == null || tr.Count == 0)
                    continue;

                // only one record is available
                TableRecord record = tr[0];
                int index = 0;
                string val = null;
                // Each source slot is copied into the same slot number. A later switch overwrites
                // an earlier one, and this step never checks for duplicates or capacity.
                for (int k = arrayBase; k < size; k++)
                {
                    for (int j = 0; j < fid.Length; j++)
                    {
                        index = Field.GetFid(fid[j]) + k;
                        val = record.Get(index);
                        // An empty key skips only the key field, so the other fields in that slot
                        // are still copied.
                        if (val == null || val == string.Empty)
                            continue;

                        // the subsequent fields only apply if the filter on key field passes. 
                        // normally the key is the extension on some form. The key in the MO_ARS_AAR_DTAC form is
                        // ALTERNATE_REROUTE_ATTEMPTS_ARS_CONTROL_DISPLAY_ADMinsTERED. So, this means ignore record if the filter on the filter 
                        // field is not fulfilled.
                        if (j == 0 && FilterRow(val))
                            break;
                        
                        mergeRecord.Set(index, val);

                        if (!modified)
                        {
                            modified = true;
                            BaseDevice.SetGenerated(mergeRecord, false);
                        }
                    }
                }
            }

            // The save result is not checked.
            BaseDevice.SaveForm(tableRecords, m_targetSwitch.GetPath(formName));
            return true;
        }

        private bool FilterRow(string val)
        {
            // StepField is also a Field - but extended to have filter values
            StepField filterInfo = (StepField)m_stepParam.StepFields[0];
            // With no filter mode, every value passes.
            if (filterInfo.IsFilterModeNull())
                return false;

            if(!BaseDevice.FilterValue(val, filterInfo))
                return true;

            return false;
        }

        /// <summary>
        /// Subclasses override this to add key fields. MergeEntries and its subclasses use it as
        /// the number of leading step fields that act as keys.
        /// </summary>
        protected virtual int MinParamCount
        {
            get
            {
                return 1; // only key field
            }
        }
    }
}
