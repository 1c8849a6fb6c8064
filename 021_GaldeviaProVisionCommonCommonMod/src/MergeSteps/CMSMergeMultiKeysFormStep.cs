/*
 * Merges a keyed CMS form from several source switches into one record set, which is saved to the
 * target switch under the prevailing rule. ProcessCoreForm first fills two pieces of shared state
 * from the core-form switch: m_accumlist, the keys already present, and m_mergedRecords, the
 * records to save. Every record of each other source switch then goes through MergeRecord, which
 * picks single-key, two-key or three-key handling from the number of step fields. It drops
 * duplicates, records from ACDs outside the merge and values missing from the mapping Excel;
 * otherwise it appends both the record and its key, and for multi-key forms it first rewrites the
 * ACD key to the target number. For 'cms acd access', the core records instead get their
 * permission flags raised from matching source records.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Web.UI;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CMSMergeMultiKeysForm)]

    public class CMSMergeMultiKeysFormStep : MergeRecordsStep
    {
        #region Fields
        
        /// <summary>
        /// Holds the keys already merged, in the shape RearrangeLists builds: a string for one key
        /// field, a Pair (ACD, key) for two, a Triplet (ACD, key1, key2) for three. MergeRecord and
        /// CanAdd cast the entries to that shape, so the list must match the step's field count.
        /// </summary>
        protected ArrayList m_accumlist;
        /// <summary>
        /// The records saved to the target at the end of ExecutePrevailingRule. They start from the
        /// core form, or for 'cms acd access' from UpdateACDAccess.
        /// </summary>
        protected TableRecords m_mergedRecords;
        /// <summary>
        /// Set when a 'cms feature access' record had a blank (w) tenant value filled in. Together
        /// with bAlreadyLogged, it limits the tenant warning to once per step instance, since
        /// neither flag is ever reset.
        /// </summary>
        bool bLogTenant = false;
        bool bAlreadyLogged = false;
        /// <summary>
        /// These counters are reset only at the start of ExecutePrevailingRule, not per source
        /// switch. The counts logged after each switch therefore include the records of earlier
        /// switches.
        /// </summary>
        int iMergedRcds = 0;
        int iDuplicateRcds = 0;
        int iDroppedRcds = 0;
        /// <summary>
        /// Field ids of the two tenant values that are filled with "n" when blank in 'cms feature
        /// access'.
        /// </summary>
        const int CMS_TENANT_R_FID = 2162432;
        const int CMS_TENANT_W_FID = 2227968;

        #endregion

        #region Methods

        /// <summary>
        /// Runs the merge: fills the state from the core form, loads the mapping Excel once, merges
        /// the records of each non-core source switch and saves m_mergedRecords to the target. A
        /// false from any record stops the merge at once, and nothing is saved.
        /// </summary>
        protected override bool ExecutePrevailingRule(string formName)
        {
            iMergedRcds = 0;
            iDuplicateRcds = 0;
            iDroppedRcds = 0;

            
            ArrayList stepFields = m_stepParam.StepFields;
            ArrayList fieldNames = BuildStepFieldNames(stepFields);
            Form form = AbstractDataset.Instance.GetForm(formName);

            // This must come before the record loop, because it fills m_accumlist and
            // m_mergedRecords, which MergeRecord reads and appends to.
            ProcessCoreForm(formName, fieldNames, stepFields);

            ArrayList fields = BaseDevice.GetFormFields(formName, fieldNames);
            // The Excel is read only while MappingExcelData is empty, so later runs reuse it.
            // agentGrp is taken from its 'Agent Groups' entry and is what the agent group checks
            // look up.
            if (MappingExcelData.Count == 0)
            {
                var objLoadMappingExcel = new LoadMappingExcel(m_CMSMappingExcelFile);
                MappingExcelData = objLoadMappingExcel.GetExcel();
                MappingExcelData.TryGetValue("Agent Groups", out agentGrp);
            }

            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[i];
                if (aSwitch.DeviceName != m_coreFormSwitch.DeviceName)
                {
                    TableRecords targetRecords = BaseDevice.OpenForm(aSwitch.GetPath(formName));
                    // Switches whose form is missing or empty add no records and log no count
                    // lines.
                    if (targetRecords != null && targetRecords.Count != 0)
                    {
                        foreach (TableRecord record in targetRecords)
                        {
                            // Each source record goes through the ProcessRecord hook, so a
                            // subclass can filter or reshape records before they are merged.
                            if (!ProcessRecord(record, fields, form, aSwitch))
                            {
                                return false;
                            }
                        }
                        
                        ReportAndLog(Severity.Info, false, "", formName, aSwitch.DeviceName, "Number of records merged: {0}", iMergedRcds.ToString(), "", "");
                        ReportAndLog(Severity.Info, false, "", formName, aSwitch.DeviceName, "Number of records dropped (due to duplication): {0}", iDuplicateRcds.ToString(), "", "");
                        ReportAndLog(Severity.Info, false, "", formName, aSwitch.DeviceName, "Number of records dropped (due to value not found in mapping excel or not selected ACD): {0}", iDroppedRcds.ToString(), "", "");
                        m_report.AddEmptyLine();
                    }
                }
            }
            // The form is saved even when no source added anything; the target then gets only the
            // core-form records.
            return BaseDevice.SaveForm(m_mergedRecords, m_targetSwitch.GetPath(formName));
        }

        protected virtual void ProcessCoreForm(string formName, ArrayList fieldNames, ArrayList stepFields)
        {
            // The result is read by RearrangeLists as consecutive Pair.Second values, one per step
            // field of each record, and regrouped into one key entry per record.
            m_accumlist = m_coreFormSwitch.ExtractFields(formName, stepFields);
            if (m_accumlist == null || m_accumlist.Count == 0)
            {
                // An empty core form is not fatal; merging goes on with no known keys.
                LogEvent(Severity.Warning, true, "Prevailing form '{0}' does not exist or is empty", m_coreFormSwitch.GetRelativePath(formName));
                m_accumlist = new ArrayList();
            }
            else
            {
                m_accumlist = RearrangeLists(m_accumlist, fieldNames);
            }
            // For 'cms acd access', the output set is built by UpdateACDAccess from the core
            // records with their flags raised, instead of being opened directly.
            if (!formName.Equals("cms acd access"))
            {
                m_mergedRecords = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
                if (m_mergedRecords == null)
                {
                    m_mergedRecords = new TableRecords();
                }
            }
            else
            {
                ArrayList targetFields = BaseDevice.GetFormFields(formName, fieldNames);
                UpdateACDAccess(targetFields, formName);
            }
        }

        /// <summary>
        /// Hook for subclasses; here it passes the record to MergeRecord with the form's name.
        /// </summary>
        protected virtual bool ProcessRecord(TableRecord record, ArrayList fields, Form form, BaseDevice aSwitch)
        {
            return MergeRecord(record, fields, form.Name, aSwitch);
        }
        /// <summary>
        /// Returns false only when the step field count is not 1, 2 or 3. Dropped and duplicate
        /// records still return true. For multi-key forms, fields[0] is treated as the ACD key.
        /// </summary>
        protected virtual bool MergeRecord(TableRecord record, ArrayList fields, string formName, BaseDevice aSwitch)
        {
            BaseDevice.SetGenerated(record, false);
            bool duplicate = false;
            bool addStatus = true;
            //This checks if there is single key for a form, e.g: cms acd forecast rule groups, cms agent groups, cms aux reason codes
            
            if (fields.Count == 1)
            {
                // Single-key forms keep the record's own values: no ACD check, no Excel check and
                // no ACD rewrite. Only blank and duplicate keys are turned away, by CanAdd.
                if (CanAdd(record.Get(Field.GetFid(((Field)fields[0]).Fid)), formName, aSwitch.DeviceName))
                {
                    BaseDevice.SetGenerated(record, false);
                    if (formName.Equals("cms feature access"))
                    {
                        // Blank tenant values are filled with "n". Only a blank (w) value arms the
                        // one-time tenant warning.
                        if (record.Get(CMS_TENANT_R_FID) == "")
                        {
                            record.Set(CMS_TENANT_R_FID, "n");
                        }
                        if (record.Get(CMS_TENANT_W_FID) == "")
                        {
                            record.Set(CMS_TENANT_W_FID, "n");
                            bLogTenant = true;
                        }
                    }
                    m_mergedRecords.Add(record);
                    iMergedRcds++;
                    // Adding the key here lets CanAdd reject the same key in later records and
                    // switches.
                    m_accumlist.Add(record.Get(Field.GetFid(((Field)fields[0]).Fid)));
                    ReportAndLog(Severity.Info, true, ((Field)fields[0]).Name, formName, aSwitch.DeviceName, "Record with key: {0} in form '{3}' of  {4} is merged", record.Get(Field.GetFid(((Field)fields[0]).Fid)), "", "");
                    // The warning fires at most once, and only on a record whose End is set after
                    // a blank (w) value has been seen.
                    if (record.End && bLogTenant && !bAlreadyLogged)
                    {
                        ReportAndLog(Severity.Warning, false, "Tenant", formName, aSwitch.DeviceName, "Tenant (r) and (w) is set to 'n' for record with key: {0} in form '{3}' of {4}. If needed, change it by editing ‘cms feature access’ table before sending.", record.Get(Field.GetFid(((Field)fields[0]).Fid)), "", "");
                        bAlreadyLogged = true;
                    }

                }
            }
            else
            {
                string acdNum = record.Get(Field.GetFid(((Field)fields[0]).Fid));
                // m_targetACDNumber is the value written into merged records. For the duplicate
                // test, either the target number or the target name counts as a match.
                string targetACDnumber = m_targetACDNumber;
                    if (fields.Count == 3)
                    {
                        //This checks if there are two multiple keys along with ACD Name, e.g: cms agent group members, cms hunt group members
                        //It also handles merging other multiple keys forms along with acd name, eg: cms agent trace, cms split-skill call profiles/exceptions etc
                        string key1Val, key2Val;
                        // Keys 1 and 2 are the second and third step fields; fields[0] holds the
                        // ACD.
                        key1Val = record.Get(Field.GetFid(((Field)fields[1]).Fid));
                        key2Val = record.Get(Field.GetFid(((Field)fields[2]).Fid));
                        //Specific check for cms agent group members
                        if (formName.Equals("cms agent group members"))
                        {
                            // An agent group members record must name a group that is a key of
                            // agentGrp and an agent ID that CheckValueInExcel finds under 'Login
                            // IDs'. Otherwise it is dropped before the ACD check.
                            if (!agentGrp.ContainsKey(key1Val) || !(CheckValueInExcel(key2Val, formName, aSwitch.DeviceName)))
                            {
                                addStatus = false;
                                iDroppedRcds++;
                                ReportAndLog(Severity.Info, true, ((Field)fields[1]).Name + ", " + ((Field)fields[2]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form '{3}' of {4} is dropped as either Agent Group Name {1} or  Agent ID {2} not found in selected mapping excel", acdNum, key1Val, key2Val);
                            }
                        }

                        //For rest of the forms with multiple keys along with ACD name
                        if (addStatus)
                        {
                            // Only records from the source ACD, matched by number or by name, are
                            // merged.
                            if (acdNum == m_sourceACDNumber || acdNum == m_sourceACDName)
                            {
                                for (int i = 0; i < m_accumlist.Count; i++)
                                {
                                    Triplet trip = (Triplet)m_accumlist[i];
                                    // A duplicate is an accumulated Triplet on the target ACD with
                                    // both keys equal. Example: with target number "1" and Triplet
                                    // ("1","G1","100") already present, a source record with keys
                                    // "G1","100" is dropped.
                                    if ((trip.First.ToString() == targetACDnumber) || (trip.First.ToString() == m_targetACDName))
                                    {
                                        if (trip.Second.ToString() == key1Val && trip.Third.ToString() == key2Val)
                                        {
                                            duplicate = true;
                                            iDuplicateRcds++;
                                            ReportAndLog(Severity.Warning, true, ((Field)fields[1]).Name + ", " + ((Field)fields[2]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form '{3}' of  {4} is dropped due to duplication", acdNum, key1Val, key2Val);
                                            break;
                                        }
                                    }
                                }
                                if (!duplicate)
                                {
                                    BaseDevice.SetGenerated(record, false);
                                    // The ACD key is rewritten to the target number before the
                                    // record is added. The new Triplet uses the same value, so a
                                    // later record with equal keys counts as a duplicate.
                                    record.Set(Field.GetFid(((Field)fields[0]).Fid), targetACDnumber); //Replace the ACD value here
                                    m_mergedRecords.Add(record);
                                    iMergedRcds++;
                                    m_accumlist.Add(new Triplet(targetACDnumber, key1Val, key2Val));
                                    ReportAndLog(Severity.Info, true, ((Field)fields[1]).Name + ", " + ((Field)fields[2]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form '{3}' of  {4} is merged", acdNum, key1Val, key2Val);
                                }
                            }
                            else if (addStatus)
                            {
                                // Reached only when the ACD is not the source one; such records
                                // are counted as dropped, not as duplicates.
                                iDroppedRcds++;
                                ReportAndLog(Severity.Info, false, ((Field)fields[1]).Name + ", " + ((Field)fields[2]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} {2} in form '{3}' of {4} is dropped as ACD " + acdNum + " is not part of merge process", acdNum, key1Val, key2Val);
                            }
                        }
                    }
                    else if (fields.Count == 2)
                    {   // This checks for two keys one of which is ACD
                        // e.g: cms hunt groups, cms trunk groups, cms skills, cms login ids, cms agent group, cms split-skill threshold tables, cms vector data.
                        // It also handles other two keys forms along with acd name(Not explicitly checking if the key is having ACD, but it can be any other key), eg: cms agent trace, cms split-skill call profiles/exceptions etc

                        string key1Val = record.Get(Field.GetFid(((Field)fields[1]).Fid));
                        // 'cms users' skips both the ACD and the Excel checks. Its duplicate test
                        // below ignores the ACD, so each user key is merged only once across all
                        // ACDs.
                        if (formName.Equals("cms users"))
                        {
                            addStatus = true; //no need to check the ACD number in cms users
                        }
                        else if ((acdNum == m_sourceACDNumber) || (acdNum == m_sourceACDName))
                        {
                            // Records from the source ACD must also have key1 found in the mapping
                            // Excel. CheckValueInExcel picks the table from the form name.
                            addStatus = CheckValueInExcel(key1Val, formName, aSwitch.DeviceName);
                            if (!addStatus)
                            {
                                iDroppedRcds++;
                                ReportAndLog(Severity.Info, true, ((Field)fields[1]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} in form '{3}' of {4} is dropped as old/new value not found in selected mapping excel file.", acdNum, key1Val, "");
                            }
                        }
                        else
                        {
                            iDroppedRcds++;
                            addStatus = false;
                            ReportAndLog(Severity.Info, false, ((Field)fields[1]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} in form '{3}' of {4} is dropped as ACD " + acdNum + " is not part of merge process", acdNum, key1Val, "");
                        }

                        if (addStatus)
                        {
                            for (int i = 0; i < m_accumlist.Count; i++)
                            {
                                Pair pair = (Pair)m_accumlist[i];
                                // Matches on the target ACD (number or name) plus key1, or on key1
                                // alone for 'cms users'. Example: with target "1", source "2" and
                                // Pair ("1","500") present, the record ("2","500") is a duplicate.
                                if (((((pair.First.ToString() == targetACDnumber) || (pair.First.ToString() == m_targetACDName))) && (pair.Second.ToString() == key1Val)) || (formName.Equals("cms users") && (pair.Second.ToString() == key1Val)))
                                {
                                    duplicate = true;
                                    iDuplicateRcds++;
                                    ReportAndLog(Severity.Warning, true, ((Field)fields[1]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} in form '{3}' of {4} is dropped due to duplication", acdNum, key1Val, "");
                                    break;
                                }

                            }
                            if (!duplicate)
                            {
                                // The key is rewritten to the target ACD number, and the Pair is
                                // recorded with that value, so later records with the same key are
                                // caught.
                                record.Set(Field.GetFid(((Field)fields[0]).Fid), targetACDnumber); //Replace the ACD value here
                                BaseDevice.SetGenerated(record, false);
                                m_mergedRecords.Add(record);
                                iMergedRcds++;
                                m_accumlist.Add(new Pair(targetACDnumber, key1Val));
                                ReportAndLog(Severity.Info, true, ((Field)fields[1]).Name, formName, aSwitch.DeviceName, "Record with key: {0} {1} in form '{3}' of {4} is merged", acdNum, key1Val, "");
                            }
                        }
                    }
                    else
                    {
                        // Any other field count fails the record, which stops
                        // ExecutePrevailingRule without saving.
                        LogEvent(Severity.Error, true, "Number of step fields are incorrect");
                        return false;
                    }
            }
            return true;
        }


        //This method will not add a record in case of duplicate key found. 
        protected virtual bool CanAdd(string key, string formName, string switchName)
        {
            // Blank keys are refused without being counted or logged.
            if (key == null || key == string.Empty)
            {
                return false;
            }
            // Compares only against string entries; the list holds strings when there is one key
            // field.
            foreach (string existingKey in m_accumlist)
            {
                if (existingKey == key)
                {
                    iDuplicateRcds++;
                    string desc = string.Format("Record with key: {0} in form '{1}' of {2} not added due to duplicate key.", key, formName, switchName);
                    LogEvent(Severity.Warning, true, desc);
                    // The report row uses the first step field's name as its field name.
                    m_report.AddMergeReportRow(switchName, formName, ((StepField)m_stepParam.StepFields[0]).Name, desc);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks a key against the values of the mapping Excel table that fits the form, and
        /// returns true on the first value equal to the key.
        /// </summary>
        protected virtual bool CheckValueInExcel(string key, string formName, string switchName)
        {
            if (key == null || key == string.Empty)
            {
                return false;
            }
            // These two forms are never filtered by the Excel.
            if (formName.Equals("cms users") || formName.Equals("cms acd access"))
            {
                return true;
            }

            // Agent groups match on agentGrp keys first. If none match, the generic table checks
            // below still run.
            if (formName.Equals("cms agent groups"))
            {
                foreach (var kvp in agentGrp)
                {
                    if (kvp.Key == key)
                    {
                        return true;
                    }
                }
            }
            foreach (var kvp in MappingExcelData)
            {
                string table = kvp.Key;
                // The fixed form-to-table pairs below cover forms whose names do not contain their
                // table's name.
                if ( ((table.Equals("Login IDs") && formName.Equals("cms agent trace")) || (table.Equals("Login IDs") &&formName.Equals("cms agent group members") ) ))
                {
                    foreach (var table_kvp in kvp.Value)
                    {
                        //First check if key is the Old Value, in which case return true.
                        if (table_kvp.Value == key )
                        {
                            return true;
                        }
                    }
                }
                if (table.Equals("Splits") && (formName.Equals("cms split-skill call profiles") || formName.Equals("cms split-skill exceptions") || formName.Equals("cms agent exceptions")))
                {
                    foreach (var table_kvp in kvp.Value)
                    {
                        //First check if key is the Old Value, in which case return true.
                        if (table_kvp.Value == key)
                        {
                            return true;
                        }
                    }
                }
                if (table.Equals("Trunk Groups") && formName.Equals("cms trunk group exceptions"))
                {
                    foreach (var table_kvp in kvp.Value)
                    {
                        //First check if key is the Old Value, in which case return true.
                        if (table_kvp.Value == key)
                        {
                            return true;
                        }
                    }
                }
                if (table.Equals("Vectors") && formName.Equals("cms vector exceptions"))
                {
                    foreach (var table_kvp in kvp.Value)
                    {
                        //First check if key is the Old Value, in which case return true.
                        if (table_kvp.Value == key)
                        {
                            return true;
                        }
                    }
                }
                if ((table.Equals("VDNs") && (formName.Equals("cms vdn call profiles") || formName.Equals("cms vdn exceptions"))))
                {
                    foreach (var table_kvp in kvp.Value)
                    {
                        //First check if key is the Old Value, in which case return true.
                        if (table_kvp.Value == key)
                        {
                            return true;
                        }
                    }
                }
                // Generic rule: the form name contains the lowercased table name. Example: 'Trunk
                // Groups' becomes 'trunk groups', which is found in 'cms trunk groups' but not in
                // 'cms trunk group exceptions', hence that form's own case above. 'Aux Codes'
                // likewise needs its explicit case.
                if (formName.Contains(table.ToLower()) || (formName.Equals("cms aux reason codes") && table.Equals("Aux Codes")))
                {
                    foreach (var table_kvp in kvp.Value)
                    {
                        //First check if key is the Old Value, in which case return true.
                        if (table_kvp.Value == key)
                        {
                            return true;
                        }
                    }
                }
            }
            // Reached when no table fits the form or no value equals the key.
            return false;
        }
        /// <summary>
        /// Builds m_mergedRecords from the core switch's records. A flag goes from "n" to "y" when
        /// a source record with the same key1 has it as "y", so each record ends with the union of
        /// granted flags. The core switch must be one of m_sourceSwitches, since the core records
        /// are read only inside this loop.
        /// </summary>
        protected virtual bool UpdateACDAccess(ArrayList fields, string formName)
        {
            TableRecords coreRecords = null;
            TableRecords aRecords = null;
            ArrayList sourceRecordSets = new ArrayList();
            bool sameKey = false;
            bool updated = false;
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[i];
                if (aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    coreRecords = BaseDevice.OpenForm(aSwitch.GetPath(formName));
                    // Reset here so that the output holds only the core records added after the
                    // loop.
                    m_mergedRecords = new TableRecords();
                    if (coreRecords == null || coreRecords.Count == 0)
                    {
                        // An empty core form ends the update early, leaving the merged
                        // records empty.
                        return true;
                    }
                }
                else
                {
                    // Each non-core switch with a non-empty form is compared; empty ones are skipped.
                    aRecords = BaseDevice.OpenForm(aSwitch.GetPath(formName));
                    if (aRecords == null || aRecords.Count == 0)
                    {
                        continue;
                    }
                    sourceRecordSets.Add(aRecords);
                }
            }
            foreach (TableRecord coreRecord in coreRecords)
            {
                // fields[0] is the ACD and fields[1] the key, as in MergeRecord's two-key case.
                string acdSourceValue = coreRecord.Get(Field.GetFid(((Field)fields[0]).Fid));
                string key1sourceVal = coreRecord.Get(Field.GetFid(((Field)fields[1]).Fid));

                // Reset for each core record but kept across source sets, so one record can be
                // raised by several sources.
                updated = false;
                foreach (TableRecords sourceRecords in sourceRecordSets)
                {
                sameKey = false;
                foreach (TableRecord aRecord in sourceRecords)
                {
                    string targetVal = m_targetACDNumber;                    
                    string key1TargetVal = aRecord.Get(Field.GetFid(((Field)fields[1]).Fid));

                    // Only core records on the target ACD (number or name) are updated. The source
                    // record's own ACD field is not compared.
                    if (acdSourceValue == targetVal || acdSourceValue == m_targetACDName)
                    {
                        if (key1TargetVal == key1sourceVal)
                        {
                            sameKey = true;
                            // The three flags are read by fixed field ids and are only ever raised
                            // from "n" to "y". Example: core n,y,n and source y,n,n give y,y,n.
                            string coreYFid = coreRecord.Get(Field.GetFid("0x0003ff00"));
                            string coreDFid = coreRecord.Get(Field.GetFid("0x0004ff00"));
                            string coreFFid = coreRecord.Get(Field.GetFid("0x0005ff00"));

                            string aRecordYFiD = aRecord.Get(Field.GetFid("0x0003ff00"));
                            string aRecordDFid = aRecord.Get(Field.GetFid("0x0004ff00"));
                            string aRecordFFid = aRecord.Get(Field.GetFid("0x0005ff00"));

                            if (coreYFid == "n" && aRecordYFiD == "y")
                            {
                                coreRecord.Set(Field.GetFid("0x0003ff00"), "y");
                                updated = true;
                            }
                            if (coreDFid == "n" && aRecordDFid == "y")
                            {
                                coreRecord.Set(Field.GetFid("0x0004ff00"), "y");
                                updated = true;
                            }
                            if (coreFFid == "n" && aRecordFFid == "y")
                            {
                                coreRecord.Set(Field.GetFid("0x0005ff00"), "y");    //update for cms_acd_access
                                updated = true;
                            }
                        }
                    }
                    // Only the first source record with the same key in each set is used.
                    if (sameKey)    //after finding the duplicate record in target switch
                    {
                        break;
                    }
                }
                }
                if (updated)
                {
                    BaseDevice.SetGenerated(coreRecord, false);
                    string desc = string.Format("Record with key: {0} {1} in form '{2}' of {3} is updated for permissions as per duplicate record from source CMS.", acdSourceValue, key1sourceVal, formName, m_coreFormSwitch.DeviceName);
                    LogEvent(Severity.Info, true, desc);
                    m_report.AddMergeReportRow(m_coreFormSwitch.DeviceName, formName, ((StepField)m_stepParam.StepFields[1]).Name, desc);
                }
                // Every core record is kept, whether it changed or not.
                m_mergedRecords.Add(coreRecord);
            }
           // Reflects only the last core record, and ProcessCoreForm ignores it.
           return updated;
        }

        /// <summary>
        /// Formats desc with {0}-{2} as the three values, {3} as the form and {4} as the switch. It
        /// then replaces newlines with spaces, logs the text and adds it as a report row under
        /// fieldName. Example: 'key {0} of {4}' with val0 "500" and switch S gives 'key 500 of S'.
        /// </summary>
        protected virtual void ReportAndLog(Severity severity, bool summary, string fieldName, string formName, string switchName, string desc, string val0, string val1, string val2)
        {
            string eventDesc = string.Format(desc, val0, val1, val2, formName, switchName).Replace('\n',' ');
            LogEvent(severity, summary, eventDesc);
            m_report.AddMergeReportRow(switchName, formName, fieldName, eventDesc);
        }

        /// <summary>
        /// Loops through multiple keys and create Triplet
        /// </summary>
        protected ArrayList RearrangeLists(ArrayList list, ArrayList fieldNames)
        {
           ArrayList returnList = new ArrayList();
            // Groups consecutive Pair.Second values by field count, advancing i inside the body
            // for each extra value it consumes. Example: two fields and the values
            // "1","500","1","501" give the Pairs ("1","500") and ("1","501").
            for (int i = 0; i < list.Count; i++)
            {
                if(fieldNames.Count == 3)
                {
                   if(i+2 <= list.Count)
                    {
                        Triplet trip = new Triplet(((Pair)list[i++]).Second, ((Pair)list[i++]).Second, ((Pair)list[i]).Second);
                        returnList.Add(trip);
                    }
                }
                else if (fieldNames.Count == 2)
                {
                    if (i + 1 <= list.Count)
                    {
                       Pair pair = new Pair(((Pair)list[i++]).Second, ((Pair)list[i]).Second);
                       returnList.Add(pair);
                    }
                }
                else if (fieldNames.Count == 1)
                {
                    if (i <= list.Count)
                    {
                        // With one field, each Pair's Second becomes a plain string key, the shape
                        // CanAdd expects.
                        string key = ((Pair)list[i]).Second.ToString();
                        returnList.Add(key);
                    }
                }
                else
                {
                    // For any other count, an error is logged once per element, and the returned
                    // list stays empty.
                    LogEvent(Severity.Error, true, "Number of step fields are incorrect");
                }
                
            }
            return returnList;
        }
        #endregion
    }
}
