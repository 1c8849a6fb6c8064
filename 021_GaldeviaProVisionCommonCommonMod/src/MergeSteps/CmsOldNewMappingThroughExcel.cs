using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;
using System.Collections.Generic;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    #region Step Classes

    /// <summary>
    /// Maps CMS values of the source switches to new values taken from a mapping spreadsheet. The
    /// switch holding the core form is read against the target ACD, and the others are read against
    /// the source ACD and the spreadsheet data.
    /// </summary>
    [StepAction(BaseStep.Actions.CMSOldNewMappingThroughExcel)]
    public class CMSOldNewMappingThroughExcel : ResolveKeyConflictStep
    {
        #region Public Events
        #endregion

        #region Public Methods
        protected override bool OnProcess()
        {
            // The "old/new mapping" step maps identical user-defined values in old/new switches. For example, the FAC
            // used by some features on the old switch can be different from the FAC of the new switch. Therefor, the
            // entry in the forms that match these features must be changed to reflect the new FAC.

            // The form defines the user-defined value that we need to check.
            // It is defined in the first parameter in of the step (m_stepParam)
            string formName = m_stepParam.FormName;

            // The stepFields defines the location of the value that we need to compare, and optional values that must
            // be True for the user-defined value to be mapped. (Read the step description).
            ArrayList stepFields = m_stepParam.StepFields;

            // stepFields[0]: location of the user-defined field,
            StepField stepFieldACD = (StepField)stepFields[0];
            // stepFields[1]: Optional field to check before the user-defined values is changed.
            StepField stepField = (StepField)stepFields[1];

            // FindSwitchWithCoreForm may return null when no switch holds the core form, and the
            // form is then skipped.
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
            m_coreFormSwitch = FindSwitchWithCoreForm(mergeRule);
            if (m_coreFormSwitch == null)
            {
                return true;
            }
            int iRecords = 0;

            foreach (BaseDevice aSwitch in m_sourceSwitches)
            {
                bool prevailing = false;
                if (aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    prevailing = true;
                }

                // Returns -1 when extraction throws, which aborts the whole step. Otherwise it
                // returns the number of mapped entries, which is zero when nothing was extracted.
                int iRes = ProcessForm(formName, aSwitch, stepFieldACD, stepField, prevailing);

                if (iRes == -1)
                {
                    return false;
                }

                // Records from the "cos" form are left out of the count. The count is only
                // accumulated and not read afterwards in this method.
                if (formName != "cos")
                {
                    iRecords += iRes;
                }
            }

            try
            {
                // Hands the form to the user-input handler. Any exception it throws turns into a
                // failed step rather than propagating.
                this.OnUserInputEvent(formName, this);
            }
            catch
            {
                return false;
            }

            return true;
            
        }




        /// <summary>
        /// When exeMapping is false, nothing is changed and the step still succeeds, with only a
        /// warning logged.
        /// </summary>
        public override bool MapOldNewValues(bool exeMapping)
        {
            if (exeMapping)
            {
                return DoMapOldNewValues(false);
            }
            else
            {
                LogEvent(Severity.Warning, true,
                    "The old/new mappings have not been applied to forms");
                return true;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Does the map old new values.
        /// </summary>
        /// <param name="skipCoreForm">if set to <c>true</c> [skip core form].</param>
        /// <returns></returns>
        protected virtual bool DoMapOldNewValues(bool skipCoreForm)
        {
            // Every source switch has its own mapping table, named from this step and the device
            // name.
            string formName = m_stepParam.FormName;

            // Old/New mapping for feature prevailing form will be handled by another step.
            SortedList mappedValues = new SortedList();

            foreach (BaseDevice aSwitch in m_sourceSwitches)
            {
                string mappingName = GetMappingTableName(this.StepName, aSwitch.DeviceName);
                MappingTable mappingTable = AbstractDataset.Instance.GetMappingTable(mappingName);

                // A missing or empty table is skipped. The warning is logged only when
                // skipCoreForm is true, and this class always passes false.
                if (mappingTable == null || mappingTable.Count == 0)
                {
                    //for non-CoreForms skip display if specificall asked to
                    if (skipCoreForm)
                    {
                        LogEvent(Severity.Warning, true,
                            "Mapping table for form '{0}' does not exist in switch: {1}",
                            formName, aSwitch.DeviceName);
                    }
                    continue;
                }

                // The list is reused between switches, so it must be cleared here or the previous
                // switch's pairs would be applied again.
                mappedValues.Clear();
                
                foreach (MappingTableRow row in mappingTable.MappingTableRows)
                {
                    // Since old-new list could have been changed in the GUI, we need to filter old = new
                    if (row.OldValue != row.NewValue)
                    {
                        // SortedList.Add throws on a duplicate old value. Two rows with the same
                        // old value and different new values would therefore throw here.
                        mappedValues.Add(row.OldValue, row.NewValue);
                    }
                }

                // If there is no mapping defined for this form, no need to continue.
                if (mappedValues.Count == 0)
                {
                    continue;
                }

                for (int j = 0; j < m_updateForms.Count; j++)
                {
                    Pair pair = (Pair)m_updateForms[j];

                    // The first form that fails to update stops the mapping for all remaining
                    // switches and forms.
                    if (!UpdateForm(pair, mappedValues, aSwitch))
                    {
                        return false;
                    }
                }

                m_report.AddEmptyLine();
            }

            return true;
        }

        protected override bool Preprocess(ArrayList parameters)
        {
			BuildUpdateForms(parameters);
            return true;
        }

        /// <summary>
        /// Turns a list of Pair into a SortedList keyed by First. A duplicate First throws.
        /// </summary>
        protected virtual SortedList RearrangeList(ArrayList list)
        {
            SortedList tmp = new SortedList();
            for (int j = 0; j < list.Count; j++)
            {
                Pair value = (Pair)list[j];
                tmp.Add(value.First, value.Second);
            }

            return tmp;
        }

        protected virtual int ProcessForm(string formName, BaseDevice aSwitch,
            StepField stepFieldACD, StepField stepField, bool prevailing)
        {
            SortedList oldNewList = new SortedList();

            // If the form is prevailing the "old/new mapping" step will be executed with option SourceSwitches set
            // to 0. ie. the switch with the selected core-form is the only one considered for old/new mapping.
            bool prevailingF = false;
            try
            {
                if (prevailing)
                {
                    MergeStep.m_targetACDToMerge = FindTargetACDToMerge();

                    // The ACD strings are expected to look like "number - name", so "123 - Sales"
                    // gives "123". If " - " is missing, IndexOf returns -1 and Substring throws,
                    // which the catch turns into -1.
                    int delimiterIndex = MergeStep.m_targetACDToMerge.IndexOf(" - ");
                    MergeStep.m_targetACDNumber = MergeStep.m_targetACDToMerge.Substring(0, delimiterIndex);

                    prevailingF = false;
                    oldNewList = aSwitch.ExtractSingleFieldCMS(formName, aSwitch, stepFieldACD.Fid, MergeStep.m_targetACDNumber, stepField.Fid);
                }
                else
                {
                    // Identify the other (target) extension of the switch that has been selected for merge.
                    MergeStep.m_sourceACDToMerge = FindSourceACDToMerge();

                    int delimiterIndex = MergeStep.m_sourceACDToMerge.IndexOf(" - ");
                    MergeStep.m_sourceACDNumber = MergeStep.m_sourceACDToMerge.Substring(0, delimiterIndex);

                    // The prevailingF flag is the reverse of prevailing and goes to
                    // PopulateMappingTable as the inversion flag.
                    prevailingF = true;

                    // The spreadsheet is read again for "cms login ids" or when nothing has been
                    // loaded yet. Other forms reuse the data already cached on MergeStep.
                    if (formName.Equals("cms login ids") || MergeStep.MappingExcelData.Count == 0)
                    {
                        MergeStep.m_CMSMappingExcelFile = FindMappingExcelFile();
                        LoadMappingExcel Mapping = new LoadMappingExcel(MergeStep.m_CMSMappingExcelFile);
                        MergeStep.MappingExcelData = Mapping.GetExcel();
                        MergeStep.MappingExcelData.TryGetValue("Agent Groups", out MergeStep.agentGrp);
                    }
                    oldNewList = aSwitch.ExtractSingleFieldMappedList(formName, aSwitch, stepFieldACD.Fid, stepField.Fid, MergeStep.m_sourceACDNumber, MergeStep.MappingExcelData);
                }
            }
            catch
            {
                return -1;
            }

            // A null list means nothing to map for this switch. This is not an error, and it
            // counts as zero records.
            if (oldNewList == null)
            {
                return 0;
            }

            aSwitch.PopulateMappingTable(this.StepName, oldNewList, prevailingF, prevailing);
            return oldNewList.Count;
        }

        protected virtual bool UpdateForm(Pair pair, SortedList list, BaseDevice aSwitch)
        {
            if (!ReplaceOldValuesWithFilter(pair, list, aSwitch))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Linear search for the first record whose field fid equals val, using string equality.
        /// When none matches it returns null and index is -1.
        /// </summary>
        protected TableRecord FindRecord(TableRecords records, string fid, string val, out int index)
        {
            index = -1;

            for (int i = 0; i < records.Count; i++)
            {
                TableRecord record = records[i];

                if (record.Get(Field.GetFid(fid)) == val)
                {
                    index = i;
                    return record;
                }
            }

            return null;
        }
        /// <summary>
        /// Same search as above, over a list of NetTableRecord.
        /// </summary>
        protected NetTableRecord FindRecord(List<NetTableRecord> records, string fid, string val, out int index)
        {
            index = -1;

            for (int i = 0; i < records.Count; i++)
            {
                NetTableRecord record = records[i];

                if (record.Get(Field.GetFid(fid)) == val)
                {
                    index = i;
                    return record;
                }
            }

            return null;
        }

        #endregion
        #region Public Properties

        #endregion

        #region Private Methods

        #endregion

        #region Private Properties

        #endregion

        #region Private Member Variables
        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Gets the name of the mapping table for this mapping step.
        /// </summary>
        /// <param name="mappingName">The mapping name (unique for the step)</param>
        /// <param name="deviceName">The target/old switch used for mapping</param>
        /// <returns>The mapping table name</returns>
        protected virtual string GetMappingTableName(string mappingName, string deviceName)
        {
            return MappingTable.GetMappingTableName(mappingName, deviceName);
        }

        #endregion
    }
    #endregion
}
