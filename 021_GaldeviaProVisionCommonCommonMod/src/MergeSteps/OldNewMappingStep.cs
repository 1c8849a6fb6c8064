/*
 * Renumbers a form's key values across the switches being merged, using per-switch old/new mapping
 * tables. OnProcess extracts each source switch's current values, fills the mapping table and
 * checks that the combined record count fits the target's capacity. It then raises a user-input
 * event so the mappings can be edited. MapOldNewValues applies the mappings, or only logs a
 * warning when told not to. Applying a mapping rewrites every dependent update form of each
 * switch, either renumbering index fields or replacing old values with new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;

using PVN;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.OldNewMapping)]
    public class OldNewMappingStep : ResolveKeyConflictStep
    {
        /// <summary>
        /// Step name compared with the running step in RearrangeList to reverse the pairs for the
        /// node-names audix form.
        /// </summary>
        public const string NODE_NAMES_AUDIX_RENAMING_OLD_NEW = "Node Names Audix Renaming Old/New";
        /// <summary>
        /// The core switch's table is filled as prevailing. Each switch's extracted record count is
        /// added to a running total, except for cos, and the step fails as soon as the total passes
        /// the target capacity. With capacity 250 and sources of 150 and 120 records, it stops
        /// after the second switch.
        /// </summary>
        protected override bool OnProcess()
        {
            string formName = m_stepParam.FormName;
            StepField stepField = (StepField)m_stepParam.StepFields[0];
           

            // get merge rule
            MergeRule merRule = AbstractDataset.Instance.GetMergeRule(formName);

            m_coreFormSwitch = FindSwitchWithCoreForm(merRule);

            int maxCapacity = GetMaxCapacity(formName);
            int totalCapacity = 0;
            
            foreach(BaseDevice deviceToMerge in m_sourceSwitches)
            {
                bool prevailing = false;
                if (deviceToMerge.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    prevailing = true;
                }
                int processSeq = ProcessForm(formName, deviceToMerge, stepField, prevailing);
                
                if (processSeq == -1)
                {
                    return false;
                }

                if (formName != "cos") 
                {
                    totalCapacity += processSeq;
                }
            
                if (maxCapacity != -1 && totalCapacity > maxCapacity)
                {
                    LogEvent(Severity.Error, true, "Cannot renumber Form {0} as the maximum record capacity ({1}) would be exceeded.", formName, maxCapacity.ToString());
                    return false;
                }

            }

            try
            {
                // The event goes out only after every switch's mapping table has been filled; any
                // exception from a handler fails the step.
                OnUserInputEvent(formName, this);
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the result of applying the mappings when exeMapping is true; otherwise it logs a
        /// warning and returns true without changing any form.
        /// </summary>
        public override bool MapOldNewValues(bool exeMapping)
        {
            if (exeMapping)
            {
                return DoMapOldNewValues(false);
            }
            else
            {
                LogEvent(Severity.Warning, true, "The old/new mappings have not been applied to forms");
            }

            return true;
        }


        /// <summary>
        /// For each source switch with a non-empty mapping table, the rows whose value changes are
        /// collected, and each update form is rewritten with them; one failing UpdateForm stops the
        /// process with false. skipCoreForm only decides whether a missing table is logged.
        /// </summary>
        protected virtual bool DoMapOldNewValues(bool skipCoreForm)
        {
            string formName = m_stepParam.FormName;
            SortedList oldNewList = new SortedList();

            

            foreach(BaseDevice switchToValidate in m_sourceSwitches)
            {                
                string mappingTableName = GetMappingTableName(base.StepName, switchToValidate.DeviceName);
                MappingTable mappTable = AbstractDataset.Instance.GetMappingTable(mappingTableName);

                if (mappTable == null || mappTable.Count == 0) 
                {
                    if(skipCoreForm)
                    {
                        LogEvent(Severity.Warning, true, "Mapping table for form {0} does not exist in switch: {1}", formName, switchToValidate.DeviceName);
                    }
                    continue;
                }

                // The list is reused per switch, so it is cleared to keep one switch's mappings
                // from being applied to the next.
                oldNewList.Clear();

                 foreach (MappingTableRow mappRow in mappTable.MappingTableRows)
                {
                    if (mappRow.OldValue != mappRow.NewValue)
                    {
                        // Keyed by old value, so two rows with the same old value make
                        // SortedList.Add throw.
                        oldNewList.Add(mappRow.OldValue, mappRow.NewValue);
                    }
                }

                 if (oldNewList.Count == 0)
                     continue;

                  for (int i = 0; i < m_updateForms.Count; i++)
                {
                     if (((Pair)m_updateForms[i]).First.ToString().Equals("signaling-group"))// skip the incoming location routing field if the inc-location is not enabled
                     {
                         if (!switchToValidate.IsFlagOn("system-parameters special-applications", 0x750AFF00))
                         {
                             // Only the update parameter whose first field is "Location Routing
                             // Inc Calls" is skipped; other signaling-group parameters are still
                             // updated.
                             if (((StepField)((StepParameter)((Pair)m_updateForms[i]).Second).StepFields[0]).Name.Equals("Location Routing Inc Calls")) continue;
                         }
                     }     
                     Pair updtForms = (Pair)m_updateForms[i];
                     if (!UpdateForm(updtForms, oldNewList, switchToValidate)) return false;                    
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
        /// Builds the old-to-new list from extracted pairs. For music-sources, pairs whose Second
        /// is "none" are dropped. In the node-names audix renaming step, Second becomes the key and
        /// First the value. Any duplicate key makes SortedList.Add throw.
        /// </summary>
        protected virtual SortedList RearrangeList(ArrayList list)
        {
            SortedList sortedList = new SortedList();

            for (int i = 0; i < list.Count; i++)
            {
                Pair p = (Pair)list[i];
                if ((m_stepParam.FormName == "music-sources") && (p.Second.ToString() == "none"))
                {
                    continue;
                }
                else if (m_stepParam.StepName == NODE_NAMES_AUDIX_RENAMING_OLD_NEW && m_stepParam.FormName == "node-names audix")
                {
                    sortedList.Add(p.Second, p.First);              
                    continue;
                }

                sortedList.Add(p.First, p.Second);
            }

            return sortedList;
        }

        /// <summary>
        /// Returns -1, meaning no limit, when the form defines no MaxKey; otherwise it takes the
        /// target's capacity and adds one when keys start at 0, so keys 0 to 250 allow 251 records.
        /// </summary>
        protected virtual int GetMaxCapacity(string formName)
        {
            Galdevia.ProVision.Common.CommonData.Form form = AbstractDataset.Instance.GetForm(formName);
            int maxCapacity = -1;

            if (form.MaxKey != null && form.MaxKey != string.Empty)
            {
                maxCapacity = m_targetSwitch.GetFormCapacity(formName);

                if (form.MinKey == "0")
                {
                    maxCapacity++;
                }
            }

            return maxCapacity;
        }


        /// <summary>
        /// Renumbers index fields in the paired form through ReplaceOldIndices; a parameter with no
        /// step fields is logged as an error and returns false.
        /// </summary>
        protected virtual bool UpdateIndexForm(Pair pair, SortedList oldNewList, BaseDevice aSwitch)
        {
            ArrayList fields = ((StepParameter)pair.Second).StepFields;

            if (fields == null || fields.Count == 0)
            {
                LogEvent(Severity.Error, true, "Mapping field name is undefined for form {0}", pair.First.ToString());
                return false; ;
            }

            return aSwitch.ReplaceOldIndices(pair.First.ToString(), fields, oldNewList, m_report);
        }

        /// <summary>
        /// Fills this switch's mapping table for the form and returns the number of extracted
        /// values. It returns 0 when nothing could be extracted and -1 when single-field extraction
        /// throws. The count feeds the capacity check in OnProcess.
        /// </summary>
        protected virtual int ProcessForm(string formName, BaseDevice aSwitch, StepField stepField, bool prevailing)
        {
            SortedList sortedList = new SortedList();


            if (formName == "cos")
            {
                // Class of service always maps the fixed values 0 to 15, sixteen entries with no
                // new values, whatever the switch holds.
                for (int i = 0, maxCapacity = 15; i <= maxCapacity; i++)
                {
                    sortedList.Add(i, null);
                }      

                aSwitch.PopulateMappingTable(StepName, sortedList, false, prevailing);
            }
            else if ((formName == "locations" && aSwitch.DeviceVersion.CompareTo("6.3") < 0)
                     || formName == "music-sources" || formName == "node-names audix")
            {
                ArrayList list = aSwitch.ExtractSingleArrayFields(formName, stepField.Name, true);

                if (list == null)
                {
                    return 0;
                }
                else
                {
                    // Only the first array returned by ExtractSingleArrayFields is used.
                    sortedList = this.RearrangeList((ArrayList)list[0]);
                    aSwitch.PopulateMappingTable(StepName, sortedList, false, prevailing);
                }
            }
            else
            {
                try
                {
                    sortedList = aSwitch.ExtractSingleField(formName, stepField.Fid);
                }
                catch
                {
                    return -1;
                }

                if (sortedList == null)
                {
                    return 0;
                }
                else
                {
                    aSwitch.PopulateMappingTable(StepName, sortedList, false, prevailing);
                }
            }

            return sortedList.Count;
        }


        /// <summary>
        /// Index-type forms, as chosen by UpdateIndex, are renumbered; every other form gets its
        /// old values replaced with new ones through a filter.
        /// </summary>
        protected virtual bool UpdateForm(Pair pair, SortedList list, BaseDevice aSwitch)
        {
            if (UpdateIndex(pair, aSwitch))
            {
                if (!UpdateIndexForm(pair, list, aSwitch)) return false;
            }
            else
            {
                if (!ReplaceOldValuesWithFilter(pair, list, aSwitch)) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true for locations on versions before "6.3", for ip-network-region when its
        /// first step field is "Codec Set", and for music-sources whose first two fields are "Type"
        /// and "Source Type"; every other form returns false.
        /// </summary>
        protected virtual bool UpdateIndex(Pair pair, BaseDevice aSwitch)
        {
            bool hasIndexField = false;
            if (pair.First.ToString() == "locations"
                  && aSwitch.DeviceVersion.CompareTo("6.3") < 0)
            {
                hasIndexField = true;
            }
            else if (pair.First.ToString() == "ip-network-region")
            {
                if (((StepField)((StepParameter)pair.Second).StepFields[0]).Name == "Codec Set") hasIndexField = true;
            }
            else if (pair.First.ToString() == "music-sources")
            {
                ArrayList tmpList = ((StepParameter)pair.Second).StepFields;
                if (tmpList.Count > 1)
                {
                    StepField fieldFirst = (StepField)tmpList[0];
                    StepField fieldSecond = (StepField)tmpList[1];

                    if (fieldFirst.Name == "Type" && fieldSecond.Name == "Source Type")
                    {
                        hasIndexField = true;
                    }
                }
            }

            return hasIndexField;
        }

        /// <summary>
        /// Linear search for the first record whose fid field equals val, giving its position in
        /// index; with no match it returns null and index stays -1.
        /// </summary>
        protected PVN.TableRecord FindRecord(TableRecords records, string fid, string val, out int index)
        {
            index = -1;
            for (int i = 0; i < records.Count; i++)
            {
                TableRecord r = records[i];
                if (r.Get(Field.GetFid(fid)) == val)
                {
                    index = i;
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// Same first-match search over a list of network records, with index -1 and null when
        /// nothing matches.
        /// </summary>
        protected NetTableRecord FindRecord(List<NetTableRecord> records, string fid, string val, out int index)
        {
            index = -1;
            for (int i = 0; i < records.Count; i++)
            {
                NetTableRecord r = records[i];
                if (r.Get(Field.GetFid(fid)) == val)
                {
                    index = i;
                    return r;
                }
            }

            return null;
        }

        /// <summary>
        /// Virtual, so a subclass can change how mapping tables are named per step and device; by
        /// default it uses MappingTable's static naming.
        /// </summary>
        protected virtual string GetMappingTableName(string mappingName, string deviceName)
        {
            return MappingTable.GetMappingTableName(mappingName, deviceName);
        }

    }
}
