namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    using System;
    using System.Collections;
    using System.Web.UI;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;
    using PVN;

    /// <summary>
    /// This step class is used to merge form which contains arrays of fields.
    /// An example is SPE-SELECTION form, which contains SPE-O-EXIT-MSGS field 8 times.
    /// The current configuration is located in Target directory, and it contains
    /// 8 'wing-AAR-ALSH-BARRED-GROUP-NAME'. Because the 'wing-AAR-ALSH-BARRED-GROUP-NAME'
    /// may not be synchronized with 'SPE-O-EXIT-MSGS' in another switch unit, for example
    /// SPE-OUTWARD-MSG-TYPE may be used by port in slot 1A, and '73000' is the 4th VALUE and
    /// is used by 'wing-AAR-ALSH-BARRED-GROUP-NAME' field 2 times, that would cause the
    /// ALSH barred group not syncronized.
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntryWithMappingTable)]
    public class MergeEntryWithMappingTableStep : MergeStep
    {
        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList stepFields = m_stepParam.StepFields;
            if( stepFields == null || stepFields.Count < 1)
            {
                LogEvent(Severity.Error, true, "Form {0} should contain "
                        +"at least {1} step field", 
                        formName, 1);
                return false;
            }

            // no need to execute if there is no array
            if (this.m_stepParam.IsFieldArraySizeNull())
            {
                LogEvent(Severity.Warning, true, "Form {0} has no array fields", formName);
                return false;
            }
            return MergeEntryWithMappingTable(formName, stepFields);		
        }

        protected virtual bool MergeEntryWithMappingTable(string formName, 
                ArrayList stepFields)
        {
            // When the core form has no records, a single empty record is created. Mapped values
            // are then written into it, and it is saved as the target form.
            TableRecords coreRecs = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
            TableRecord coreRec = null;
            if (coreRecs == null || coreRecs.Count == 0)
            {
                coreRecs = new TableRecords();
                coreRec = new TableRecordClass();
                coreRecs.Add(coreRec);
            }
            else if (coreRecs.Count > 0)
                coreRec = coreRecs[0];
            bool coreModified = false;

            for( int i=0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice device = (BaseDevice)m_sourceSwitches[i];
                if( device.DeviceName == m_coreFormSwitch.DeviceName)
                    continue; // do not process core form switch

                TableRecords srcRecs = BaseDevice.OpenForm(
                        device.GetPath(formName));

                if (srcRecs == null || srcRecs.Count == 0)
                    continue;
                TableRecord srcRec = srcRecs[0];

                SortedList mappingTable = GetMappingList(formName, device.DeviceName);
                if (mappingTable == null)
                    return false;

                // Keys and values are array offsets added to each step field's Fid. The value at
                // the old offset in the source switch's first record is copied to the new offset
                // in the core record.
                foreach(string val1 in mappingTable.Keys)
                {
                    int oldIndex = Int32.Parse(val1);

                    string val = (string)mappingTable[val1];
                    int newIndex = Int32.Parse(val);

                    for(int j=0; j < stepFields.Count; j++)
                    {
                        StepField stepf = (StepField)stepFields[j];
                        int fidSrc = Field.GetFid(stepf.Fid) + oldIndex;	
                        string srcVal = srcRec.Get(fidSrc);

                        int fidTar = Field.GetFid(stepf.Fid)+newIndex;
                        coreRec.Set(fidTar, srcVal);
                        // The generated flag is cleared once, on the first write, and only when at
                        // least one mapped value is copied.
                        if (!coreModified)
                        {
                            coreModified = true;
                            BaseDevice.SetGenerated(coreRec, false);
                        }
                    }
                    ReportAndLog(formName, device.DeviceName, val1, val);
                }
                m_report.AddEmptyLine();
            }
            // The method returns false when writing the target form fails.
            if (!BaseDevice.SaveForm(coreRecs, m_targetSwitch.GetPath(formName)))
            {
                LogEvent(Severity.Error, true, "Form {0} could not be saved", formName);
                return false;
            }
            return true;
        }

        private SortedList GetMappingList(string formName, string switchName)
        {
            string mappingName = MappingTable.GetMappingTableName(StepName,
                            switchName);
            MappingTable mappingTab = AbstractDataset.Instance.GetMappingTable(mappingName);

            // An empty table is logged as an error but still used. The caller then copies nothing
            // from that switch and carries on.
            if (mappingTab == null || mappingTab.Count == 0)
                LogEvent(Severity.Error, "Mapping table for form {0}"
                    +" and switch {1} is not found", formName, switchName);
            if (mappingTab == null)
                return null;
            SortedList list = new SortedList();
            foreach(MappingTableRow row in mappingTab.MappingTableRows)
            {
                // Duplicate OldValue rows make SortedList.Add throw.
                list.Add(row.OldValue, row.NewValue);
            }

            return list;
        }

        private void ReportAndLog(string formName, string switchName, string val1, 
                        string val2)
        {
            string desc = String.Format("Map old index {0} to new index {1}"
                        + " in form {2} and switch {3}", val1, val2, 
                        formName, switchName);
            LogEvent(Severity.Info, false, desc);
            m_report.AddMergeReportRow(switchName, formName, "", desc);
        }
    }
}
