/*
 * Resolves key conflicts in one form across switches, and carries each old-to-new key change into
 * every dependent form. Preprocess runs first and sets the shared state: the update forms, the
 * list of field names, the key range m_index to m_max, and the seeded m_usedList. It then resolves
 * the core switch's own form. ExecutePrevailingRule afterwards runs the same rearrange-and-resolve
 * sequence on every other switch. Each resulting old-to-new list goes through ProcessMapping,
 * which deletes entries that map to null and updates the referencing fields.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;
using System.Web.UI;


namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Concrete implementation for step ResolveEntriesConflict
    /// </summary>
    [StepAction(BaseStep.Actions.ResolveEntriesConflict)]
    public class ResolveEntriesConflictStep : ResolveStringKeysConflictStep
    {
        /// <summary>
        /// Holds the step field names that Preprocess builds. Both the core pass and the later
        /// switch passes extract exactly these fields.
        /// </summary>
        ArrayList m_fieldNames = new ArrayList();

        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList fields = m_stepParam.StepFields;

            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice sourceSwitch = (BaseDevice)m_sourceSwitches[i];
                // The core switch was already resolved during Preprocess, so it is skipped here
                // rather than processed twice.
                if (sourceSwitch.DeviceName != this.m_coreFormSwitch.DeviceName)
                {
                    ArrayList results = sourceSwitch.ExtractArrayMultiFields(formName, this.m_fieldNames, null, false);
                    if (results == null || results.Count == 0)
                    {
                        this.LogEvent("No records are present in form {0} in switch {1}.", formName, sourceSwitch.DeviceName);
                        continue;
                    }
                    else
                    {
                        this.LogEvent("Processing form {0} of switch {1}.", formName, sourceSwitch.DeviceName);
                    }
                    SortedList list = this.RearrangeList(results, fields, formName, sourceSwitch.DeviceName);
                    SortedList oldNewList = new SortedList();
                    // A conflict failure on any switch aborts the whole step. Mappings already
                    // applied to earlier switches stay saved.
                    if (!this.ResolveConflicts(list, oldNewList, formName, sourceSwitch.DeviceName, true))
                    {
                        return false;
                    }

                    if (oldNewList.Count > 0)
                    {
                        this.ProcessMapping(formName, oldNewList, sourceSwitch);
                    }
                    else
                    {
                        this.LogEvent(Severity.Info, true, "There is no conflict in form {0} of switch {1}", formName, sourceSwitch.DeviceName);
                    }
                }                
            }           
            return true;
        }

        protected override bool ProcessMapping(string formName, SortedList oldNewList, BaseDevice aSwitch)
        {
            // Each update form is a Pair of a form name and the StepParameter whose first field
            // holds the key to rewrite.
            for (int i_form = 0; i_form < this.m_updateForms.Count; i_form++)
            {
                Pair pair = (Pair)this.m_updateForms[i_form];
                string updateFormName = pair.First.ToString();
                StepField sField = (StepField)((StepParameter)pair.Second).StepFields[0];

                TableRecords updateRecords = BaseDevice.OpenForm(aSwitch.GetPath(updateFormName));
                // An update form that does not open in this switch is skipped without an error.
                if (updateRecords != null)
                {
                    // Only the conflicting form itself has entries deleted, and that happens
                    // before UpdateFields so that removed keys are not remapped.
                    if (formName == updateFormName)
                    {
                        this.DeleteDupEntries(oldNewList, sField, formName, aSwitch, updateRecords);
                    }
                    Form form = AbstractDataset.Instance.GetForm(updateFormName);
                    Field field = form.FindField(sField.Name);
                    this.UpdateFields(form, field, oldNewList, aSwitch, updateRecords);

                    BaseDevice.SaveForm(updateRecords, aSwitch.GetPath(updateFormName));
                }
            }
            return true;
        }

        /// <summary>
        /// Preprocess stepParameters
        /// </summary>
        /// <param name="parameters">ArrayList of StepParameter</param>
        /// <returns>true success</returns>
        protected override bool Preprocess(ArrayList parameters)
        {
            //Do specific preprocess first
            this.BuildUpdateForms(parameters);
            this.m_fieldNames = this.BuildStepFieldNames(this.m_stepParam.StepFields);
            
            String formName = this.m_stepParam.FormName;
            Form form = AbstractDataset.Instance.GetForm(formName);
            // Int32.Parse throws if the form's MinKey or MaxKey is not numeric, so both must be
            // plain integers.
            m_index = Int32.Parse(form.MinKey);
            m_max = Int32.Parse(form.MaxKey);
            // get OldNewMappingTable from parameter.input
            if (!m_stepParam.IsInputNull())
            {
                MappingTable mappingTable = AbstractDataset.Instance.GetMappingTable(this.m_stepParam.Input);
                if (mappingTable != null)
                {
                    if (mappingTable.Count > 0)
                    {
                        foreach (MappingTableRow row in mappingTable.MappingTableRows)
                        {
                            this.m_usedList.Add(row.OldValue, row.NewValue);
                        }
                    }
                }
            }

            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);            
            this.m_coreFormSwitch = this.FindSwitchWithCoreForm(mergeRule);

            // The core form is resolved during preprocessing, so its remapped keys are already
            // recorded before the other switches are handled.
            if (!this.ProcessCoreForm(formName, this.m_stepParam.StepFields))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Concrete Implementation for Step Action
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="stepFields"></param>
        /// <returns></returns>
        protected override bool ProcessCoreForm(string formName, ArrayList stepFields)
        {
            // Without a core switch there is nothing to resolve against, and preprocessing fails.
            if (this.m_coreFormSwitch == null)
            {
                this.LogEvent(Severity.Warning, "Core switch is not specified.");
                return false;
            }
            ArrayList results = this.m_coreFormSwitch.ExtractArrayMultiFields(formName, this.m_fieldNames, null, false);
            // A null extraction counts as a failure. An empty form counts as success with nothing
            // to do.
            if (results == null)
            {
                return false;
            }
            if (results.Count == 0)
            {
                this.LogEvent(Severity.Warning, "No records are present in form {0} in switch {1}.", formName, this.m_coreFormSwitch.DeviceName);
                return true;
            }
            SortedList list = this.RearrangeList(results, stepFields, formName, this.m_coreFormSwitch.DeviceName);
            if (list == null)
            {
                return false;
            }
            SortedList oldNewList = new SortedList();
            if (!this.ResolveConflicts(list, oldNewList, formName, this.m_coreFormSwitch.DeviceName, true))
            {
                return false;
            }
            // An empty mapping means no key changed, so no form is opened or saved.
            if (oldNewList.Count == 0)
            {
                return true;
            }
            return this.ProcessMapping(formName, oldNewList, this.m_coreFormSwitch);
        }

        private void DeleteDupEntries(SortedList oldNewList, StepField stepField, string formName, BaseDevice aSwitch, TableRecords records)
        {
            // Only the first record is read, because its entries are stored as array positions
            // within that one record.
            TableRecord record = records[0];
            Form form = AbstractDataset.Instance.GetForm(formName);
            Field field = form.FindField(stepField.Name);
            int indexBase = field.FieldArrayIndexBase;
            int upper = field.FieldArraySize;
            int fid = Field.GetFid(stepField.Fid);
            ArrayList fields = form.Fields;
            bool bChanged = false;
            // Each array position is checked against the mapping keys. A key mapped to null marks
            // its entry for deletion.
            for (int index = indexBase; index < upper; index++)
            {
                string keyVal = record.Get(fid + index);
                foreach (object obj2 in oldNewList.Keys)
                {
                    if (keyVal == (string)obj2)
                    {
                        if (oldNewList[obj2] == null)
                        {
                            foreach (Field field1 in fields)
                            {
                                // Every field of the form is removed at the matching position,
                                // which clears the whole entry. Example: key "7" at index 3
                                // removes each field's fid+3.
                                record.Remove(Field.GetFid(field1.Fid) + index);
                                // The generated flag is cleared once per record, the first time
                                // any field is removed.
                                if (!bChanged)
                                {
                                    bChanged = true;
                                    BaseDevice.SetGenerated(record, false);
                                }
                            }
                            string info = string.Format("entry with key {0} in form {1} of switch {2} is deleted due to duplication.", obj2, formName, aSwitch.DeviceName);
                            this.ReportAndLog("", formName, aSwitch.DeviceName, info);                           
                            // The break leaves the key scan after a deletion, because one position
                            // can match only one key.
                            break;
                        }
                    }
                }
            }
        }
    }
}
