/*
 * Merges a form whose entries are spread across several numbered table records, each holding one
 * or more field arrays, into one target form. Every entry is addressed by a single running index
 * that spans all the records. BuildMergeRules sizes that index space and ProcessCoreForm seeds
 * m_usedList with the core switch's entries. ExecutePrevailingRule then reads every other source
 * switch, moves any entry whose index is already taken to the next free index, and rewrites
 * references to moved indices in the other forms of m_updateForms. SaveMergeResult lays every
 * index in m_usedList back out into blank records and saves them to the target switch, so
 * ExecutePrevailingRule depends on the state the first two methods set up.
 */
namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    using System;
    using System.Collections;
    using System.Web.UI;
    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;
    using PVN;


    /// <summary>
    /// This is a step class for dealing with form of the following structure.
    /// This form contains more than one table records, and there are more than 
    /// one filed array group.
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntryInMultiRecord)]
    public class MergeEntryInMultiRecordStep : ResolveKeyConflictStep
    {
        // the following 2 variables are used to compute where to start 
        // to look for valid index
        int m_maxEntries;
        /// <summary>
        /// Number of table records in the form, taken from its MaxKey; SaveMergeResult creates
        /// exactly this many records.
        /// </summary>
        int m_maxRecNum;
        /// <summary>
        /// Field definitions looked up by the name of the second step field; their array sizes give
        /// m_maxEntries and their Fids locate each slot in SaveMergeResult.
        /// </summary>
        ArrayList m_formFields;

        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList stepFields = m_stepParam.StepFields; 
            // Step field 0 is the table-number field that identifies each record, and step field 1
            // names the arrayed field being merged.
            StepField tableNumbField = (StepField)stepFields[0];

            for( int i=0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice device = (BaseDevice)m_sourceSwitches[i];
                
                // The core switch's entries are already in m_usedList from ProcessCoreForm, so
                // reading them again would make each one conflict with itself.
                if( m_coreFormSwitch != null && device.DeviceName == m_coreFormSwitch.DeviceName)
                    continue; // do not process core form switch

                // Keys of the returned list are running index strings and values are entry
                // contents, the same shape ResolveConflicts copies into m_usedList and
                // SaveMergeResult parses.
                SortedList list = device.ReadMultiArrayForm(formName, 
                        tableNumbField, m_formFields);

                if( list == null  || list.Count == 0 )
                {
                    LogEvent("No records are present in form {0} in switch {1}.", 
                            formName, device.DeviceName);
                    continue;
                }
                LogEvent("Processing form {0} of switch {1}.",formName, device.DeviceName);
                
                SortedList newOldList = new SortedList();
                // False means the index space ran out; the step stops here without saving, so
                // switches merged so far exist only in m_usedList.
                if (!ResolveConflicts(list, ((BaseStepField)stepFields[1]).Name,
                            device, newOldList))
                    return false;
                
                // Only entries that were moved need their references rewritten in other forms.
                if( newOldList.Count > 0)
                {
                    ProcessMapping(formName, newOldList, device);
                }
                else
                {
                    LogEvent(Severity.Info, true, "There is no conflict in form {0} of switch {1}",
                            formName, device.DeviceName);					
                }
            }

            // Saved once after all switches, so the target holds the union of the core entries and
            // those of every source switch.
            if (!SaveMergeResult(tableNumbField))
                return false;	

            LogEvent(Severity.Info, true, 
                   "Form {0} is merged and copied to target configuration", 
                    formName);	
            return true;
        }

        protected override bool ProcessMapping(string formName, 
                SortedList oldNewList, BaseDevice aSwitch)
        {
            bool retVal = true;
            for( int i=0; i < m_updateForms.Count; i++)
            {
                Pair formPair = (Pair)m_updateForms[i];
                // The merged form itself is skipped, because its moved entries are already placed
                // under their new index in m_usedList.
                if( formPair.First.ToString() != formName)
                {
                    retVal &= aSwitch.ReplaceOldValues(formPair.First.ToString(),
                            ((StepParameter)formPair.Second).StepFields, null,  oldNewList, false, m_report);
                }
            }

            return retVal;			
        }

        protected override bool ProcessCoreForm(string formName)
        {
            if( m_coreFormSwitch == null)
                return true;

            ArrayList stepFields = m_stepParam.StepFields; 
            m_usedList = m_coreFormSwitch.ReadMultiArrayForm(formName, 
                    (StepField)stepFields[0], m_formFields);
            // A missing core form becomes an empty list so the Contains calls in ResolveConflicts
            // still work; without any core switch m_usedList is left untouched.
            if( m_usedList == null)
                m_usedList = new SortedList();

            return true;
        }

        /// <summary>
        /// To resovle the conflicts by shiting index.
        /// </summary>
        /// <param name="list">contains items having same value in key field.</param>
        /// <param name="fieldName">key field name.</param>
        /// <param name="aSwitch">device.</param>
        /// <param name="newOldList">contains all index changes.</param>
        /// <returns></returns>
        protected virtual bool ResolveConflicts(SortedList list, string fieldName,
                BaseDevice aSwitch, SortedList newOldList)
        {
            // Keys are strings, so they are visited in string order ("10" before "2"), which
            // decides which conflicting entry receives which free index.
            foreach(string key in list.Keys)
            {
                if(m_usedList.Contains(key))
                {
                    // m_index is not reset between calls or switches, so each search resumes from
                    // the last index handed out.
                    if( FindAvailableIndex())
                    {
                        // Example: core holds 1 to 4, this switch holds 2 and 5, m_index is 1; 2
                        // moves to 5, so when key 5 is reached it now conflicts and moves to 6.
                        newOldList.Add(key, m_index.ToString());
                        m_usedList.Add(m_index.ToString(), list[key]);
                        aSwitch.ReportAndLog(key, m_index.ToString(), fieldName, 
                                                m_stepParam.FormName, m_report);
                    }
                    else
                        return false;
                }
                else
                {
                    m_usedList.Add(key, list[key]);
                }
            }
            return true;
        }
        
        protected override bool BuildMergeRules(StepParameter stepParam)
        {
            // At least two fields are needed because index 0 is read as the table-number field and
            // index 1 as the merged field.
            if( stepParam.StepFields.Count < 2)
            {
                LogEvent(Severity.Error, true, 
                    "Form {0} in this step parameter should have at least two fields.", 
                    stepParam.FormName);
                return false;
            }

            Form form = AbstractDataset.Instance.GetForm(stepParam.FormName);
            // Free-index searches start at the form's MinKey; both MinKey and MaxKey must parse as
            // integers or Int32.Parse throws.
            m_index = Int32.Parse(form.MinKey);
            m_maxRecNum = Int32.Parse(form.MaxKey);

            ArrayList stepFields = stepParam.StepFields; 
            ArrayList fieldNames = new ArrayList();

            fieldNames.Add(((BaseStepField)stepFields[1]).Name);
            m_formFields = BaseDevice.GetFormFields(stepParam.FormName, fieldNames);

            for(int i=0; i < m_formFields.Count; i++)
            {
                Field field = (Field)m_formFields[i];
                // Fields without an array size add nothing to the per-record entry count.
                if( !field.IsFieldArraySizeNull())
                    m_maxEntries += field.FieldArraySize;
            }
            // m_max is the highest running index that can be handed out; two fields of 8 entries
            // and 4 records give 16 per record and 64 overall.
            m_max = m_maxEntries * m_maxRecNum;

            return true;
        }

        /// <summary>
        /// If the current index is already used, then to find the next 
        /// available one. Normally, it should return true because we ensure
        /// the list of candidate itmes should not be greater than total 
        /// available entries.
        /// 
        /// </summary>
        /// <returns></returns>
        bool FindAvailableIndex()
        {
            // Stops at the first index not in m_usedList; the caller then claims it, so the next
            // call moves past it.
            while( m_usedList.Contains(m_index.ToString()))
            {
                // Increments only while below m_max, so m_max is the last index that can be tried
                // before failing.
                if( m_index < m_max)
                    m_index++;
                else
                {
                    LogEvent(Severity.Error, true, 
                        "There are not enough resources for merging "
                        + "form {0}", m_stepParam.FormName);

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the whole form from m_usedList instead of editing source records, so the target
        /// holds only the merged entries.
        /// </summary>
        bool SaveMergeResult(StepField tableNumField)
        {
            int numb, entriesInRec, fieldNo, colNo, idx;
            PVN.TableRecord tabRec = null;
            Field field = null;
            TableRecords tabRecs = new TableRecords();
            string path;

            // initial all fields to empty
            for( int  i = 0; i < m_maxRecNum; i++)
            {
                tabRec = new TableRecordClass();
                numb = i + 1;
                // Records are numbered from 1 in the table-number field and flagged as not
                // generated.
                tabRec.Set(Field.GetFid(tableNumField.Fid), numb.ToString());
                BaseDevice.SetGenerated(tabRec, false);

                for( int j = 0; j < m_formFields.Count; j++)
                {
                    field = (Field)m_formFields[j];
                    for( int k=0; k < field.FieldArraySize; k++)
                    {
                        // Slot k of a field array is stored at the field's base Fid plus k.
                        tabRec.Set(Field.GetFid(field.Fid)+k, "");
                    }
                }
                tabRecs.Add(tabRec);
            }

            // copy the values
            foreach(string idxStr in m_usedList.Keys)
            {
                int index = Int32.Parse(idxStr);
                // Indices 1 to m_maxEntries fall in record 0, the next m_maxEntries in record 1,
                // and so on.
                numb = index / m_maxEntries;
                entriesInRec = index % m_maxEntries;
                // A zero remainder is the last slot of the previous record; with 16 entries per
                // record, index 32 goes to tabRecs[1], last field, slot FieldArraySize-1.
                if (entriesInRec == 0)
                {
                    // m_index is a multiple of m_maxEntries
                    tabRec = tabRecs[numb-1];
                    field = (Field)m_formFields[m_formFields.Count-1];
                    fieldNo = Field.GetFid(field.Fid)+field.FieldArraySize-1;
                }
                else
                {
                    // With two fields of 8 entries, index 10 gives record 0, remainder 10, column
                    // ceil(10/8)-1 = 1 (second field) and idx 2, so slot 1 is written; columns are
                    // sized by the first field's array size.
                    tabRec = tabRecs[numb];
                    // colNo is column index of row in form
                    colNo = (int)Math.Ceiling((double)entriesInRec/
                            ((Field)m_formFields[0]).FieldArraySize)-1;
                    field = (Field)m_formFields[colNo];
                    // idx is entry index in field 
                    idx = entriesInRec % field.FieldArraySize;
                    fieldNo = Field.GetFid(field.Fid) + 
                            (idx == 0 ? (field.FieldArraySize-1) : (idx-1));
                }

                string val =(string)m_usedList[idxStr];
                tabRec.Set(fieldNo, val);
            }

            // save form
            path = m_targetSwitch.GetPath(m_stepParam.FormName);
            // The result of saving to the target switch's path is the step's result.
            return BaseDevice.SaveForm(tabRecs, path);
        }
    }
}
