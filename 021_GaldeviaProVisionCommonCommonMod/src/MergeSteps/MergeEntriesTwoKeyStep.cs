/*
 * Merges array entries that are identified by a pair of key fields, and reuses the one-key step's
 * slot loop and capacity check. A slot is used only when both keys are non-empty, and its Pair of
 * keys is stored in m_usedList. A source entry is dropped as a duplicate only when both keys match
 * an existing pair exactly, with case counted, unlike the one-key step, which ignores case. New
 * entries go to the lowest free slot and are reported with both keys through ReportAndLog.
 */
using System.Web.UI;
using System.Collections;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - Merges two keys - for example, the key for ABBD form is VDN + Shortened_number. There is no check on either key in the prevailing rule.
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntriesTwoKeys)]
    public class MergeEntriesTwoKeyStep : MergeEntriesOneKeyStep
    {
        protected override int MinParamCount
        {
            get
            {
                // The first two step fields are the keys. The three-key step raises this to 3.
                return 2;
            }
        }

        protected override void InitUsedList(TableRecord mergeRecord, string[] keyFid, int arrayBase, int arraySize)
        {
            for (int index = arrayBase; index < arraySize; index++)
            {
                string key1 = mergeRecord.Get(Field.GetFid(keyFid[0]) + index);
                string key2 = mergeRecord.Get(Field.GetFid(keyFid[1]) + index);

                // A slot is registered only when both keys are non-empty, so a half-filled slot
                // stays free.
                if (key1 != null && key1 != string.Empty && key2 != null && key2 != string.Empty)
                    m_usedList.Add(index, new Pair(key1, key2));
            }
        }

        protected override bool CanAdd(string[] key, int max, string formName, string switchName)
        {
            // An entry with either key empty is skipped and not reported.
            if (key[0] == null || key[0] == string.Empty ||  key[1] == null || key[1] == string.Empty)
                return false;

            foreach (Pair pair in m_usedList.Values)
            {
                // Ordinal comparison, so "100" and "A" differ from "100" and "a".
                if ((string)pair.First == key[0] && (string)pair.Second == key[1])
                {
                    string desc = "Entry in form {0} of switch {1} is dropped due to duplication. The key is {2} {3}";
                    ReportAndLog(Severity.Info, false, formName, switchName, desc, key[0], key[1]);
                    return false;
                }
            }
            return true;
        }

        protected override void MergeEntry(TableRecord mergeRecord, TableRecord record,
            ArrayList fields, int index, string formName, string switchName)
        {
            //find available index
            int newIndex = m_stepParam.FieldArrayIndexBase;
            // Ascending keys give the lowest free slot. For example, with base 1 and slots 1 and 2
            // used, the entry gets slot 3.
            foreach (int defIndex in m_usedList.Keys)
            {
                if (defIndex != newIndex)
                    break;

                newIndex++;
            }

            // get the key values - there are 2 keys for this case
            int fid = Field.GetFid(((Field)fields[0]).Fid) + index;
            // Keys come from the first two fields at the source slot, so those fields must be the
            // key fields.
            string key1 = record.Get(fid);

            fid = Field.GetFid(((Field)fields[1]).Fid) + index;
            string key2 = record.Get(fid);

            // map new index and old index
            m_usedList.Add(newIndex, new Pair(key1, key2));
            string desc = "Add entry of form {0} in switch {1} to prevailing form. The key = {2} {3}";
            ReportAndLog(Severity.Info, false, formName, switchName, desc, key1, key2);

            bool modified = false;

            // loop each field
            for (int i = 0; i < fields.Count; i++)
            {
                // obtain the index field
                fid = Field.GetFid(((Field)fields[i]).Fid) + index;
                string val = record.Get(fid);

                // add extension
                int i_fid = Field.GetFid(((Field)fields[i]).Fid) + newIndex;
                // Each field is written at newIndex in the core record, whatever slot it came from
                // in the source record.
                mergeRecord.Set(i_fid, val);

                if (!modified)
                {
                    modified = true;
                    BaseDevice.SetGenerated(mergeRecord, false);
                }
            }
        }
    }
}
