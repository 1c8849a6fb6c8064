/*
 * Extends the two-key merge to entries identified by three key fields. Used slots store a Triplet
 * of the keys. An entry is dropped as a duplicate only when all three keys match exactly, with
 * case counted, and it is skipped when any key is empty. Apart from composite keys, the base slot
 * loop, capacity check and target save are unchanged. Unlike the two-key step, both the added and
 * the dropped messages are formatted here and go straight to the log and report.
 */
using System.Web.UI;
using System.Collections;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - This step has 3 keys
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntriesThreeKeys)]
    public class MergeEntriesThreeKeyStep : MergeEntriesTwoKeyStep
    {
        protected override int MinParamCount
        {
            get
            {
                // The first three step fields are the keys for this form.
                return 3;
            }
        }

        protected override void InitUsedList(TableRecord mergeRecord, string[] keyFid, int arrayBase, int arraySize)
        {
            for (int index = arrayBase; index < arraySize; index++)
            {
                string key1 = mergeRecord.Get(Field.GetFid(keyFid[0]) + index);
                string key2 = mergeRecord.Get(Field.GetFid(keyFid[1]) + index);
                string key3 = mergeRecord.Get(Field.GetFid(keyFid[2]) + index);

                // A slot counts as used only when all three keys are non-empty. For example, keys
                // "1", "", "3" leave the slot free.
                if (key1 != null && key1 != string.Empty && key2 != null && key2 != string.Empty && key3 != null && key3 != string.Empty)
                    m_usedList.Add(index, new Triplet(key1, key2, key3));
            }
        }

        protected override bool CanAdd(string[] key, int max, string formName, string switchName)
        {
            // Entries with any empty key are skipped without a report.
            if (key[0] == null || key[0] == string.Empty || key[1] == null || key[1] == string.Empty ||
                key[2] == null || key[2] == string.Empty)
                return false;

            foreach (Triplet pair in m_usedList.Values)
            {
                // Compares by ordinal string equality, so "a" and "A" are different keys here.
                if ((string)pair.First == key[0] && (string)pair.Second == key[1] && (string)pair.Third == key[2])
                {
                    string desc = string.Format(
                        "Entry in form {0} of switch {1} is dropped due to duplication. The key is {2} {3} {4}",
                        formName, switchName, key[0], key[1], key[2]);
                    LogEvent(Severity.Info, false, desc);
                    m_report.AddMergeReportRow(switchName, formName, "", desc);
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
            // SortedList keys come in ascending order, so this picks the lowest free slot from the
            // index base.
            foreach (int defIndex in m_usedList.Keys)
            {
                if (defIndex != newIndex)
                    break;

                newIndex++;
            }

            // get the key values - there are 3 keys for this case
            int fid = Field.GetFid(((Field)fields[0]).Fid) + index;
            string key1 = record.Get(fid);

            fid = Field.GetFid(((Field)fields[1]).Fid) + index;
            string key2 = record.Get(fid);

            fid = Field.GetFid(((Field)fields[2]).Fid) + index;
            string key3 = record.Get(fid);

            // map new index and old index
            m_usedList.Add(newIndex, new Triplet(key1, key2, key3));
            string desc = string.Format(
                "Add entry of form {0} in switch {1} to prevailing form. The key is {2} {3} {4}",
                formName, switchName, key1, key2, key3);
            LogEvent(Severity.Info, false, desc);
            m_report.AddMergeReportRow(switchName, formName, "", desc);

            bool modified = false;

            // loop each field
            for (int i = 0; i < fields.Count; i++)
            {
                // obtain the index field
                fid = Field.GetFid(((Field)fields[i]).Fid);
                int tabFid = fid + index;
                string val = record.Get(tabFid);

                // add extension
                int i_fid = fid + newIndex;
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
