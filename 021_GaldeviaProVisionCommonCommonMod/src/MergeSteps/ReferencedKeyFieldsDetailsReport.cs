using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Reference validation step. This step is used to find recursively references of keys to other forms
    /// and report them in human friendly format.
    /// In case we have two forms with key fields named PSA (3 digits) and COR (2 digits) we could use
    /// the folowing parameters:
    /// PSA,COR,natpsa,tenants,tenant-nonedited-fields,psa,crvprompt-tables,natpsa
    /// Three fields are specified in the step because there are occurrences of references where the field names are different.
    /// </summary>
    [StepAction(BaseStep.Actions.ReferencedKeyFieldsDetailsReport)]
    public class ReferencedKeyFieldsDetailsReportStep : UnreferencedKeyFieldReportStep
    {
        protected override void ExecuteStepAction(ArrayList parameters)
        {
            int i = 0;
            // Parameter 0 only supplies the report's first column heading. The forms to scan start
            // at index 1, so each switch has Count - 1 of them to process.
            int paramStart = parameters.Count - 1;
            // If only one parameter is passed, paramStart is 0 and total is 0. The progress
            // division below would then throw.
            int total = m_sourceSwitches.Count * paramStart;
            // The header is built from parameter 1's form definition. The report therefore has to
            // be created before the loop, and parameter 1 must name a form known to the dataset
            // even if no switch contains it.
            CreateReport(parameters);
            foreach (BaseSwitch sourceSwitch in m_sourceSwitches)
            {
                // References are collected per switch and sorted only within that switch. The
                // output is grouped by device, and the order is never mixed across switches.
                List<string[]> referenceList = new List<string[]>();
                for (int j = 1; j < parameters.Count; j++)
                {
                    StepParameter currentParameter = (StepParameter)parameters[j];
                    // Progress is a percentage of switch-by-parameter units, counting parameters
                    // from index 1. With 2 switches and 3 report parameters, total is 6, and the
                    // second parameter of the second switch reports 100 * (1 + 3) / 6 = 66.
                    int progress = 100 * ((j - 1) + (i * paramStart)) / total;
                    OnProgressEvent(progress, "Processing form {0} in switch {1}...",
                        currentParameter.FormName, sourceSwitch.DeviceName);
                    if (!sourceSwitch.FormExists(currentParameter.FormName))
                    {
                        LogEvent("Form {0} doesn't exist in the config specified for device {1}.", currentParameter.FormName, sourceSwitch.DeviceName);
                        continue;
                    }
                    StepField keyField = (StepField)currentParameter.StepFields[0];
                    StepField referencedKeyField = (StepField)currentParameter.StepFields[1];
                    // The third step field is optional. When it is absent, null is passed on to
                    // ReadSingleArrayFields.
                    StepField referencedFieldValue = currentParameter.StepFields.Count > 2 ? (StepField)currentParameter.StepFields[2] : null;

                    TableRecords records = BaseDevice.OpenForm(sourceSwitch.GetPath(currentParameter.FormName));

                    foreach (PVN.TableRecord record in records)
                    {
                        ArrayList keyReferences = sourceSwitch.ReadSingleArrayFields(referencedKeyField, referencedFieldValue,
                            currentParameter.FormName, record);
                        // Each row is (device, referencing key, this record's own key, form).
                        // KeyReportSorter parses columns 1 and 2 as integers, so both must be
                        // numeric.
                        string key = record.Get(Field.GetFid(keyField.Fid));
                        for (int j2 = 0; j2 < keyReferences.Count; j2++)
                        {
                            string[] info = new string[4] { sourceSwitch.DeviceName, (string)keyReferences[j2], key, currentParameter.FormName };
                            referenceList.Add(info);
                        }
                    }
                }
                //Sorting before outputing.
                referenceList.Sort(new KeyReportSorter());
                //Add to report.
                foreach (string[] info in referenceList)
                {
                    m_report.AddRow(info);
                }
                i++;
                //Adding empty lines for seperating the lists for different switches.
                if (referenceList.Count > 0 && i < m_sourceSwitches.Count)
                {
                    m_report.AddEmptyLine();
                    m_report.AddEmptyLine();
                }
            }
        }

        /// <summary>
        /// Creates the report
        /// </summary>
        /// <param name="parameters">all parameters in the step</param>
        private void CreateReport(ArrayList parameters)
        {
            // The first column heading comes from parameter 0's first field. The third heading is
            // the type of the field named by parameter 1's first field, not that field's name.
            StepField referencedUnitsInFields = (StepField)m_stepParam.StepFields[0];
            StepParameter SetUpdateParam = (StepParameter)parameters[1];
            StepField referencedUnitsOutFields = (StepField)SetUpdateParam.StepFields[0];
            // FindField is dereferenced directly. A field name missing from the form definition
            // makes this throw, and OnRun reports that as a step failure.
            Field referencedUnitsOutFieldGroup = AbstractDataset.Instance.GetForm(SetUpdateParam.FormName).FindField(referencedUnitsOutFields.Name);
            base.CreateReport(m_stepRow.Step, new string[] { "Source Device", referencedUnitsInFields.Name, referencedUnitsOutFieldGroup.Type, "Form" });
        }
    }
    /// <summary>
    /// Sort the information that will be used to create the report of the ReferencedKeyFieldsDetailsReport step.
    /// </summary>
    public class KeyReportSorter : IComparer<string[]>
    {
        /// <summary>
        /// Integer based comparison instead of string.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(string[] x, string[] y)
        {
            // Null rows sort before non-null rows. Two nulls compare equal.
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }
            else
            {
                // int.Parse throws on a non-numeric or empty value, and the exception aborts the
                // whole sort. For example, "010" and "10" compare equal here and fall through to
                // the next column.
                var xNum = int.Parse(x[1]);
                var yNum = int.Parse(y[1]);
                // Ordering is numeric on column 1, then numeric on column 2, then ordinal-culture
                // string order on the form name. For example, "9" sorts before "10", which plain
                // string order would reverse.
                if (xNum == yNum)
                {
                    // If the numbers yeald the same digit, secondary sort by key value.
                    var xIntLen = int.Parse(x[2]);
                    var yIntLen = int.Parse(y[2]);
                    if (xIntLen == yIntLen)
                    {
                        // If the numbers yeald the same digit, secondary sort by form name.
                        return x[3].CompareTo(y[3]);
                    }
                    else if (xIntLen < yIntLen)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (xNum < yNum)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }
    }
    /// <summary>
    /// Generates a report based on the parameters.
    /// </summary>
    [StepAction(BaseStep.Actions.UnreferencedKeyFieldReport)]
    public class UnreferencedKeyFieldReportStep : CommonMergeStep
    {
        /// <summary>
        /// These are set from parameter 0 for each switch. RemoveReferencedKey relies on them when
        /// it follows the chain of references to the next level.
        /// </summary>
        private StepField m_keyField = null;
        private StepField m_nextKeyField = null;

        /// <summary>
        /// Execute the orchestrated parameters.
        /// </summary>
        /// <param name="parameters"></param>
        protected virtual void ExecuteStepAction(ArrayList parameters)
        {
            int i = 0;
            // There is one report column per source switch. A switch whose first form is missing
            // keeps a null cell.
            var columnData = new string[m_sourceSwitches.Count];
            int total = m_sourceSwitches.Count * parameters.Count;
            int skippedSwitchCount = 0;

            foreach (BaseSwitch sourceSwitch in m_sourceSwitches)
            {
                SortedList keyValueList = null;

                //We can have multiple parameters - if two forms references the same keys.
                for (int j = 0; j < parameters.Count; j++)
                {
                    StepParameter currentParameter = (StepParameter)parameters[j];
                    // Here every parameter counts toward progress, including index 0. That differs
                    // from the derived step, which skips parameter 0.
                    int progress = 100 * ((j + (i * parameters.Count))) / total;
                    OnProgressEvent(progress, "Processing form {0} in switch {1}...",
                        currentParameter.FormName, sourceSwitch.DeviceName);
                    StepField stepField = (StepField)currentParameter.StepFields[0];

                    // Parameter 0 names the form that owns the keys. Every key starts out as
                    // "unreferenced", and later parameters remove any key they reference.
                    if (j == 0)//The first reference found, build the initial collection.
                    {
                        if (!sourceSwitch.FormExists(currentParameter.FormName))
                        {
                            LogEvent(Severity.Warning, "Form {0} doesn't exist in the config specified for device {1}.", currentParameter.FormName, sourceSwitch.DeviceName);
                            skippedSwitchCount++;
                            // If the key form is missing, the rest of this switch's parameters are
                            // skipped. A missing referencing form only skips that one parameter.
                            break;
                        }
                        m_keyField = stepField;
                        m_nextKeyField = currentParameter.StepFields.Count > 1 ? (StepField)currentParameter.StepFields[1] : null;
                        keyValueList = sourceSwitch.ExtractSingleField(currentParameter.FormName, stepField.Fid);
                    }
                    else//Go through the rest of the parameters.
                    {
                        if (!sourceSwitch.FormExists(currentParameter.FormName))
                        {
                            LogEvent("Form {0} doesn't exist in the config specified for device {1}.", currentParameter.FormName, sourceSwitch.DeviceName);
                            continue;
                        }
                        ProcessReferenceParameter(sourceSwitch, keyValueList, stepField, currentParameter);
                    }
                    // The cell is rewritten after every parameter. It ends up holding the keys
                    // left once all references for this switch have been removed.
                    if (keyValueList != null)
                    {
                        columnData[i] = ConvertSortedListToString(keyValueList);
                    }
                }
                i++;
            }
            //Sending the report
            if (skippedSwitchCount < m_sourceSwitches.Count)
            {
                CreateReport(m_stepRow.Step, null);
                m_report.AddRow(columnData);
            }
        }
        protected override bool OnRun()
        {
            ArrayList parameters = m_stepRow.StepParameters;

            //Verify the number of forms. Must be 2 at least
            if (parameters == null || parameters.Count < 2)
            {
                LogEvent(Severity.Error, true, "This step requires at least 2 step parameters!");
                return false;
            }

            // m_stepParam is assigned after CheckFormsInUse and before ExecuteStepAction. Both
            // step variants read it during execution.
            CheckFormsInUse(parameters);

            m_stepParam = (StepParameter)parameters[0];

            try
            {
                ExecuteStepAction(parameters);
            }
            catch (Exception e)
            {
                LogEvent(Severity.Error, true, "The step failed due to the following error: {0}", e.Message);
                return false;
            }
            if (m_report != null)
                OnReportEvent(m_report, false);

            return true;
        }

        private string ConvertSortedListToString(SortedList keyValueList)
        {
            List<int> keys = new List<int>();
            string retVal = string.Empty;
            // Keys are parsed as integers so the list comes out in numeric order; SortedList's own
            // order is string order. A non-numeric key throws here.
            foreach (string key in keyValueList.Keys)
                keys.Add(int.Parse(key));
            keys.Sort();

            foreach (int key in keys)
            {
                if (retVal != string.Empty)
                    retVal += ", ";
                retVal += key.ToString();
            }
            return retVal;
        }
        private void ProcessReferenceParameter(BaseSwitch sourceSwitch, SortedList keyValueList, StepField stepField, StepParameter currentParameter)
        {
            StepField secondField = (currentParameter.StepFields.Count > 1 ? (StepField)currentParameter.StepFields[1] : null);

            TableRecords records = BaseDevice.OpenForm(sourceSwitch.GetPath(currentParameter.FormName));
            foreach (PVN.TableRecord record in records)
            {
                // One record can reference several keys, for example through array fields. Each
                // referenced key is removed separately.
                ArrayList arrActualKeys = sourceSwitch.ReadSingleArrayFields(stepField, secondField, currentParameter.FormName, record);
                for (int j = 0; j < (arrActualKeys.Count); j++)
                {
                    string actualKey = (string)arrActualKeys[j];
                    RemoveReferencedKey(sourceSwitch, keyValueList, actualKey);
                }
            }
        }
        private void RemoveReferencedKey(BaseSwitch sourceSwitch, SortedList keyValueList, string refKey)
        {
            //Remove from list.
            if (keyValueList.Contains(refKey))
                keyValueList.Remove(refKey);
            else
                return; //Was already handled. Break the cycle. we need to be nestless

            //Checking if more levels, in order to remove references.
            if (m_nextKeyField == null)
                return;
            //Getting the nested reference "key" - If 100's refers 10 and 10's refrers 1.
            TableRecords records = BaseDevice.OpenForm(sourceSwitch.GetPath(m_stepParam.FormName));
            // The referenced key's own record in the key form points to a further key, and that
            // key is marked referenced too. For example, if 100 is referenced and 100's record
            // points to 10, then 10 is removed as well.
            PVN.TableRecord currentRec = BaseDevice.FindRecordWithKey(records, Field.GetFid(m_keyField.Fid), refKey);
            // This assumes a record with refKey exists in the key form. If FindRecordWithKey finds
            // none, currentRec is dereferenced regardless.
            string referencedKey = currentRec.Get(Field.GetFid(m_nextKeyField.Fid));

            //Recursion.
            RemoveReferencedKey(sourceSwitch, keyValueList, referencedKey);
        }
    }


    /// <summary>
    /// Reference update step.
    /// This step is used to extract all the fields values from a given form of all
    /// the switches and update the mapping of the core form with them.
    /// </summary>
    [StepAction(BaseStep.Actions.ReferenceUpdate)]
    public class ReferenceUpdateStep : OldNewMappingStep
    {
        /// <summary>
        /// Run the step.
        /// </summary>
        /// <returns>true is the step ran and complete successfuly</returns>
        protected override bool OnProcess()
        {
            SortedList keyValueList;
            string formName = m_stepParam.FormName;
            StepField stepField = (StepField)m_stepParam.StepFields[0];
            MergeRule mr = AbstractDataset.Instance.GetMergeRule(formName);
            // The core-form switch is chosen from the form's merge rule. PopulateMappingTable is
            // told which device holds it.
            m_coreFormSwitch = FindSwitchWithCoreForm(mr);

            foreach (BaseDevice sourceDevice in m_sourceSwitches)
            {
                bool isCoreForm = false;
                if (sourceDevice.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    isCoreForm = true;
                }
                try
                {
                    keyValueList = sourceDevice.ExtractSingleField(formName, stepField.Fid);
                }
                catch
                {
                    return false;
                }
                // A null list leaves this device's mapping table unpopulated and the loop
                // continues.
                if (keyValueList != null)
                {
                    sourceDevice.PopulateMappingTable(StepName, keyValueList, false, isCoreForm);
                }
            }

            try
            {
                // Update references on all update forms.
                OnUserInputEvent(formName, this);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create the forms that should be updated
        /// </summary>
        /// <param name="parameters">step parameters</param>
        protected override void BuildUpdateForms(ArrayList parameters)
        {
            m_stepParam = (StepParameter)parameters[0];
            // Parameter 0 is the form whose keys are mapped. Each later parameter is a form whose
            // references get updated, keyed by form name.
            for (int i = 1; i < parameters.Count; ++i)
            {
                StepParameter param = (StepParameter)parameters[i];
                m_updateForms.Add(new Pair(param.FormName, param));
            }
        }

    }

    [StepAction(BaseStep.Actions.OldNewSetMapping)]
    public class OldNewSetMappingStep : OldNewMappingStep
    {
        private ArrayList m_mapParams = new System.Collections.ArrayList();

        /// <summary>
        /// Run the step.
        /// </summary>
        /// <returns>true is the step ran and complete successfuly</returns>
        protected override bool OnRun()
        {
            ArrayList parameters = m_stepRow.StepParameters;

            if (parameters.Count < 2)
            {
                LogEvent(Severity.Error, true, "This step requires at least 2 form parameters!");
                return false;
            }

            CheckFormsInUse(parameters);

            //Check first fields of all form sets.
            for (int i = 0; i < 2; i++)
            {
                m_stepParam = (StepParameter)parameters[i];
                StepField stepField = (StepField)m_stepParam.StepFields[0];
                if (stepField == null)
                {
                    // i is logged as the parameter index, not as a form name.
                    Log.Instance().LogEvent(true, "The first field in form {0} is not specified.", i);
                    return false;
                }
            }
            // Get mapping rule of the first form and core form
            m_stepParam = (StepParameter)parameters[0];
            {
                string formName = m_stepParam.FormName;
                MergeRule mr = AbstractDataset.Instance.GetMergeRule(formName);
                m_coreFormSwitch = FindSwitchWithCoreForm(mr);
            }

            // generate merge order report.
            AddMergeReport();

            // Initialize devices, user modification, etc.
            if (!Preprocess(parameters))
            {
                return false;
            }
            //the second form is handeled combined with the first.
            OnProgressEvent(0, "Processing form {0}...", m_stepParam.FormName);
            return OnProcess();
        }

        /// <summary>
        /// Run the step.
        /// </summary>
        /// <returns>true is the step ran and complete successfuly</returns>
        protected override bool OnProcess()
        {
            int mappingKeyCount = 0;
            ArrayList parameters = m_stepRow.StepParameters;
            foreach (BaseDevice sourceDevice in m_sourceSwitches)
            {
                bool isCoreForm = false;
                SortedList keyValueList = null;
                SortedList oneKeyList;
                if (sourceDevice.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    isCoreForm = true;
                }
                // Keys from the second form are merged into the first form's list for each device.
                // A key present in both forms is counted once, and the value from the first form
                // wins.
                for (int i = 0; i < 2; i++)
                {
                    StepParameter stepParam = (StepParameter)parameters[i];
                    string formName = stepParam.FormName;
                    StepField stepField = (StepField)stepParam.StepFields[0];
                    try
                    {
                        oneKeyList = sourceDevice.ExtractSingleField(formName, stepField.Fid);
                    }
                    catch
                    {
                        return false;
                    }

                    if (i == 0 || keyValueList == null)
                    {
                        keyValueList = oneKeyList;
                    }
                    else if (oneKeyList != null)
                    {
                        IDictionaryEnumerator ide = oneKeyList.GetEnumerator();
                        while (ide.MoveNext())
                        {
                            string key = ide.Entry.Key.ToString();
                            if (!keyValueList.Contains(key))
                                keyValueList.Add(key, ide.Entry.Value);
                        }
                    }
                }
                if (keyValueList == null)
                    continue;
                // The capacity check sums key counts across all devices. It is not a count of
                // distinct keys over all devices.
                mappingKeyCount += keyValueList.Count;

                sourceDevice.PopulateMappingTable(StepName, keyValueList, false, isCoreForm);
            }

            // Mapping tables are already populated at this point. Exceeding capacity fails the
            // step only after that work has been done.
            int formCapacity = m_targetSwitch.GetFormCapacity(m_stepParam.FormName);
            if (mappingKeyCount > formCapacity)
            {
                LogEvent(Severity.Error, true, "The max capacity has been exeeded! The max key value is {0}.", formCapacity);
                return false;
            }

            try
            {
                // Update references on all forms
                OnUserInputEvent(m_stepParam.FormName, this);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }

    [StepAction(BaseStep.Actions.RecordsCheck)]
    public class RecordsCheckStep : CapacityChecksStep
    {
        /// <summary>
        /// Run the step.
        /// </summary>
        /// <returns>true is the step ran and complete successfuly</returns>
        protected override bool OnProcess()
        {
            string name = ((StepField)m_stepParam.StepFields[0]).Name;
            ArrayList capacityList = new ArrayList();

            // One count per source device is added to the capacity list. The check compares each
            // count against GetCapacity of the field name.
            int num = 0;
            foreach (BaseDevice sourceDevice in m_sourceSwitches)
            {
                num = sourceDevice.GetRecordNumbers(m_stepParam.FormName);
                AddIntoLists(name, num, capacityList);
            }

            CreateReport(m_stepParam.StepName, null);
            return CheckCapacities(capacityList);
        }

        /// <summary>
        /// Get the capacity allowed for the target form.
        /// </summary>
        /// <param name="name">field name</param>
        /// <returns>the form capacity.</returns>
        protected override int GetCapacity(string name)
        {
            // The capacity depends on the form, whatever field name is passed in.
            return m_targetSwitch.GetFormCapacity(m_stepParam.FormName);
        }
    }

    [StepAction(BaseStep.Actions.RecordsCheckWithLocation)]
    public class RecordsCheckWithLocationStep : RecordsCheckStep
    {
        /// <summary>
        /// Run the step.
        /// </summary>
        /// <returns>true is the step ran and complete successfuly</returns>
        protected override bool OnProcess()
        {
            string formName = m_stepParam.FormName;
            StepField locField = (StepField)m_stepParam.StepFields[0];
            string name = locField.Name;
            ArrayList capacityList = new ArrayList();
            
            foreach(BaseDevice sourceSwitch in m_sourceSwitches )
            {
                int num = 0;
                TableRecords records = BaseDevice.OpenForm(sourceSwitch.GetPath(formName));
                // A missing or empty form still adds a zero entry. This keeps one entry per
                // device.
                if (records == null || records.Count == 0)
                    AddIntoLists(name, 0, capacityList);
                else
                {
                    // If any record carries the step field's value in the location field, the
                    // count is taken from the number of location entries. Otherwise it is the
                    // number of records.
                    if (HasLocAll(records, locField, sourceSwitch))
                    {
                        ArrayList conns = sourceSwitch.GetRecordEntries("locations", "Location");
                        if (conns != null)
                        {
                            foreach (ArrayList farray in conns)
                            {
                                if (farray != null)
                                    num += farray.Count;
                            }
                        }
                    }

                    // This fallback also applies when the location entries sum to zero.
                    if (num == 0)
                        num = records.Count;

                    AddIntoLists(name, num, capacityList);
                }
            }

            CreateReport(m_stepParam.StepName, null);
            return CheckCapacities(capacityList);
        }

        private bool HasLocAll(TableRecords records, StepField locField, BaseDevice aSwitch)
        {
            for (int i = 0; i < records.Count; i++)
            {
                // The comparison is exact, using string equality: case-sensitive and with no
                // trimming.
                if (records[i].Get(Field.GetFid(locField.Fid)) == locField.Value)
                    return true;
            }
            return false;
        }
    }
    [StepAction(BaseStep.Actions.RemoveCharsInField)]
    public class RemoveCharsInFieldStep : UpdateSourceFieldsStep
    {
        /// <summary>
        /// Derived classes must implement this method in order to do the requested field modification.
        /// </summary>
        /// <param name="ext">the external string to modify.</param>
        /// <param name="stepField">the step associated with the field.</param>
        /// <returns>true is the exted string was modified, otherwise false.</returns>
        protected override bool OnProcessField(ref string ext, StepField stepField)
        {
            int length = ext.Length;
            bool rv = false;
            // With no filter set, ext is returned untouched and false is reported.
            if (!stepField.IsFilterNull())
            {
                // Use the filter to determine if we should remove the charcater.
                string filter = stepField.Filter;
                // After a character is removed, i and length are stepped back. The character that
                // moved into slot i is then tested too, so adjacent filtered characters are all
                // removed. For example, with a filter of "-", "1--2" becomes "12".
                for (int i = 0; i < length; i++)
                {
                    char test = ext[i];
                    if (filter.IndexOf(test) != -1)
                    {
                        // Character in filter - remove it.
                        ext = ext.Remove(i, 1);
                        length--;
                        i--;
                        rv = true;
                    }
                }
            }
            return rv;
        }
    }

    /// <summary>
    /// Remove the record if it is empty.
    /// </summary>
    [StepAction(BaseStep.Actions.RemoveEmptyRecord)]
    public class RemoveEmptyRecordStep : CommonMergeStep
    {
        /// <summary>
        /// Run the step.
        /// </summary>
        /// <returns>true is the step ran and complete successfuly</returns>
        protected override bool OnProcess()
        {
            string name = m_stepParam.FormName;
            ArrayList fieldList = m_stepParam.StepFields;
            StepField keyField = (StepField)fieldList[0];

            foreach (BaseDevice aSwitch in m_sourceSwitches)
            {
                if (SkipSwitch(aSwitch.DeviceName))
                {
                    continue;
                }
                string path = aSwitch.GetPath(name);
                Form form = AbstractDataset.Instance.GetForm(name);
                // The form is loaded once per switch and saved back with only the retained
                // records. Order is preserved.
                List<NetTableRecord> records = BaseDevice.LoadForm(path);
                if (records == null || records.Count == 0)
                {
                    continue;
                }
                List<NetTableRecord> retainList = new List<NetTableRecord>();
                foreach (NetTableRecord record in records)
                {
                    if (RetainRecord(record, fieldList, form, aSwitch))
                    {
                        retainList.Add(record);
                    }
                    else
                    {
                        string key = record.Get(Field.GetFid(keyField.Fid));
                        LogEvent(Severity.Info, false, "Remove record with key {0} from form {1} in  switch {2}"
                            , key, name, aSwitch.DeviceName);
                    }
                }
                BaseDevice.SaveForm(retainList, path);
                // A modal message box shows for every processed switch, so the step blocks until
                // the user closes it.
                System.Windows.Forms.MessageBox.Show(string.Format("Total: {0}\nRetained: {1}", records.Count, retainList.Count));
            }

            return true;
        }
        /// <summary>
        /// Working on tables.
        /// </summary>
        protected virtual bool RetainRecord(PVN.TableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            return !IsRecordEmpty(record, stepFields, form, aSwitch);
        }


        /// <summary>
        /// Working on lists.
        /// </summary>
        protected virtual bool RetainRecord(NetTableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            return !IsRecordEmpty(record, stepFields, form, aSwitch);
        }

        /// <summary>
        /// Is this record identified a empty. The first field is the key field.
        /// </summary>
        /// <param name="record">record to check</param>
        /// <param name="stepFields">extra fields with value</param>
        /// <param name="form">form of the record</param>
        /// <param name="aSwitch">source switch of the record</param>
        /// <returns></returns>
        protected virtual bool IsRecordEmpty(PVN.TableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            // Index 0 is the key field and is never tested. A record counts as empty only if every
            // later field, across every array element, matches its expected value.
            for (int i = 1; i < stepFields.Count; i++)
            {
                StepField sField = (StepField)stepFields[i];
                Field field = form.FindField(sField.Name);

                int numberOfFields = 1;
                int fid = Field.GetFid(sField.Fid);
                // Array fields occupy consecutive field ids starting at the base fid. Each element
                // is checked in turn.
                if (!field.IsFieldArraySizeNull())
                {
                    //Multiple (Actually multiline) fields in the record.
                    numberOfFields = field.FieldArraySize;
                }

                for (int j = 0; j < numberOfFields; j++)
                {
                    string currentFieldValue = record.Get(fid);
                    fid++;

                    // With no expected value, the field must be null or empty. With an expected
                    // value, the comparison ignores upper/lower case.
                    if (sField.IsValueNull())
                    {
                        if (currentFieldValue != null && currentFieldValue != string.Empty)
                            return false;
                    }
                    else //The value is not null.
                    {
                        // A null field value here throws when the step field has an expected
                        // value.
                        if (currentFieldValue.ToUpper() != sField.Value.ToUpper())
                            return false;
                    }
                }

            }//end of step fields
            return true;
        }

        /// <summary>
        /// Is this record identified a empty. The first field is the key field.
        /// </summary>
        /// <param name="record">record to check</param>
        /// <param name="stepFields">extra fields with value</param>
        /// <param name="form">form of the record</param>
        /// <param name="aSwitch">source switch of the record</param>
        /// <returns></returns>
        protected virtual bool IsRecordEmpty(NetTableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            for (int i = 1; i < stepFields.Count; i++)
            {
                StepField sField = (StepField)stepFields[i];
                Field field = form.FindField(sField.Name);

                int numberOfFields = 1;
                int fid = Field.GetFid(sField.Fid);
                if (!field.IsFieldArraySizeNull())
                {
                    //Multiple (Actually multiline) fields in the record.
                    numberOfFields = field.FieldArraySize;
                }

                for (int j = 0; j < numberOfFields; j++)
                {
                    string currentFieldValue = record.Get(fid);
                    fid++;

                    if (sField.IsValueNull())
                    {
                        if (currentFieldValue != null && currentFieldValue != string.Empty)
                            return false;
                    }
                    else //The value is not null.
                    {
                        if (currentFieldValue.ToUpper() != sField.Value.ToUpper())
                            return false;
                    }
                }

            }//end of step fields
            return true;
        }


        /// <summary>
        /// Derived classes can override this method to skip a switch from this step.
        /// use for example in tenants, call only on 5.1+ switches.
        /// </summary>
        /// <param name="switchName">switch device name to check.</param>
        /// <returns>true if should skip, otherwise false.</returns>
        protected virtual bool SkipSwitch(string switchName)
        {
            return false;
        }

    }

    [StepAction(BaseStep.Actions.RemoveEmptyTenantRecord)]
    public class RemoveEmptyTenantRecordStep : RemoveEmptyRecordStep
    {
        SortedList m_flagList = new SortedList();
        /// <summary>
        /// Get system settings of switch
        /// </summary>
        protected override bool OnProcess()
        {
            foreach (BaseDevice sourceSwitch in m_sourceSwitches)
            {
                bool isFlagOn = false;
                // Versions are compared as strings. For example, "10.0" sorts before "5.1", so
                // only versions that compare correctly as text fall inside this range.
                if (sourceSwitch.DeviceVersion.CompareTo("5.1") >= 0 && sourceSwitch.DeviceVersion.CompareTo("6.3.6") < 0)
                {
                    isFlagOn = sourceSwitch.IsFlagOn("system-parameters special-applications", 2002059008);
                    // The flag is stored only for devices in the version range. Later lookups in
                    // IsRecordEmpty happen only for that same range.
                    m_flagList.Add(sourceSwitch.DeviceName, isFlagOn);
                }
            }

            return base.OnProcess();
        }

        /// <summary>
        /// Remove empty tenant if 6 record fields are all empty
        /// </summary>
        /// <param name="record">record to check</param>
        /// <param name="stepFields">extra fields with value</param>
        /// <param name="form">form of the record</param>
        /// <param name="aSwitch">source switch of the record</param>
        /// <returns></returns>
        protected override bool IsRecordEmpty(PVN.TableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            StepField sField = (StepField)stepFields[0];
            Field field = form.FindField(sField.Name);

            int fid = Field.GetFid(sField.Fid);
            string tenantNumStr = record.Get(fid);
            // The key field must hold an integer tenant number, or parsing throws.
            int tenantNum = int.Parse(tenantNumStr);

            for (int i = 1; i < stepFields.Count; i++)
            {
                sField = (StepField)stepFields[i];
                field = form.FindField(sField.Name);

                fid = Field.GetFid(sField.Fid);
                int numberOfFields = 1;
                int firstElem = 0;
                if (!field.IsFieldArraySizeNull())
                {
                    //Multiple (Actually multiline) fields in the record.
                    firstElem = field.FieldArrayIndexBase;
                    if (aSwitch.DeviceVersion.CompareTo("5.1") >= 0 && aSwitch.DeviceVersion.CompareTo("6.3.6") < 0)
                    {
                        // In this version range, the full array size is used only when the flag is
                        // on. Otherwise a fixed 100 elements are checked.
                        numberOfFields = (bool)m_flagList[aSwitch.DeviceName] ? field.FieldArraySize : 100;
                        
                    }
                    else
                        numberOfFields = field.FieldArraySize;
                }
                // j starts at the array index base, and the element is read at fid + j. An index
                // base of 1 therefore reads from the base fid plus 1.
                for (int j = firstElem; j < firstElem + numberOfFields; j++)
                {
                    string currentFieldValue = record.Get(fid + j);

                    // The "COS Group" field counts as empty when it equals the tenant number, not
                    // when it is blank.
                    if (sField.Name == "COS Group")
                    {
                        //Tenant with cos group, COS Group always equal to tenant number
                        //RP holding.xls for 'COS Group' as exception
                        if (currentFieldValue != tenantNumStr)
                            return false;
                    }
                    else if (numberOfFields > 1 && tenantNum == 1)
                    {
                        //Tenant #1 123 template has predficed and only mpdified
                        if (currentFieldValue != "y")
                            return false;
                    }
                    else if (numberOfFields > 1 && j == 1)
                    {
                        //from 9.6, even tenant 2-100 has contiguous y, predicted and only modified by tool
                        if (currentFieldValue != "y")
                            return false;
                    }
                    else if (sField.IsValueNull())
                    {
                        if (currentFieldValue != null && currentFieldValue != string.Empty)
                            return false;
                    }
                    else //The value is not null.
                    {
                        if (currentFieldValue.ToUpper() != sField.Value.ToUpper())
                        {
                            // An element whose index equals the tenant number may contain "y" and
                            // still count as empty.
                            if (numberOfFields > 1 && tenantNum == j && currentFieldValue.Contains("y"))
                                continue;
                            else
                                return false;
                        }
                    }

                }
            }//end of step fields
            return true;
        }

        /// <summary>
        /// Remove empty tenant if 6 record fields are all empty
        /// </summary>
        /// <param name="record">record to check</param>
        /// <param name="stepFields">extra fields with value</param>
        /// <param name="form">form of the record</param>
        /// <param name="aSwitch">source switch of the record</param>
        /// <returns></returns>
        protected override bool IsRecordEmpty(NetTableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            StepField sField = (StepField)stepFields[0];
            Field field = form.FindField(sField.Name);

            int fid = Field.GetFid(sField.Fid);
            string tenantNumStr = record.Get(fid);
            int tenantNum = int.Parse(tenantNumStr);

            for (int i = 1; i < stepFields.Count; i++)
            {
                sField = (StepField)stepFields[i];
                field = form.FindField(sField.Name);

                fid = Field.GetFid(sField.Fid);
                int numberOfFields = 1;
                int firstElem = 0;
                if (!field.IsFieldArraySizeNull())
                {
                    //Multiple (Actually multiline) fields in the record.
                    firstElem = field.FieldArrayIndexBase;
                    // This is the same version range and flag rule as the table-record overload.
                    // The two overloads must be kept in step.
                    if (aSwitch.DeviceVersion.CompareTo("5.1") >= 0 && aSwitch.DeviceVersion.CompareTo("6.3.6") < 0)
                    {
                        numberOfFields = (bool)m_flagList[aSwitch.DeviceName] ? field.FieldArraySize : 100;

                    }
                    else
                        numberOfFields = field.FieldArraySize;
                }
                for (int j = firstElem; j < firstElem + numberOfFields; j++)
                {
                    string currentFieldValue = record.Get(fid + j);

                    if (sField.Name == "COS Group")
                    {
                        //Tenant with cos group, COS Group always equal to tenant number
                        //RP holding.xls for 'COS Group' as exception
                        if (currentFieldValue != tenantNumStr)
                            return false;
                    }
                    else if (numberOfFields > 1 && tenantNum == 1)
                    {
                        //Tenant #1 123 template has predficed and only mpdified
                        if (currentFieldValue != "y")
                            return false;
                    }
                    else if (numberOfFields > 1 && j == 1)
                    {
                        //from 9.6, even tenant 2-100 has contiguous y, predicted and only modified by tool
                        if (currentFieldValue != "y")
                            return false;
                    }
                    else if (sField.IsValueNull())
                    {
                        if (currentFieldValue != null && currentFieldValue != string.Empty)
                            return false;
                    }
                    else //The value is not null.
                    {
                        if (currentFieldValue.ToUpper() != sField.Value.ToUpper())
                        {
                            if (numberOfFields > 1 && tenantNum == j && currentFieldValue.Contains("y"))
                                continue;
                            else
                                return false;
                        }
                    }

                }
            }//end of step fields
            return true;
        }
    }
}
