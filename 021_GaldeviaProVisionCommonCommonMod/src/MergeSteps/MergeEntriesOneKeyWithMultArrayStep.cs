/*
 * Runs the one-key merge and then, from the second call on, combines its output with what the
 * target form held before that call. Values already present in that earlier copy win, and its
 * empty fields are filled from the freshly merged record. The combined record is saved back to the
 * target path.
 */
using System.Web.UI;
using System.Collections;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.IO;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - This special step is used for ISDN-T10 because ISDN-T10 has two array fields.
    /// </summary>
    [StepAction(BaseStep.Actions.MergeEntriesOneKeyWithMultArray)]
    public class MergeEntriesOneKeyWithMultArrayStep : MergeEntriesOneKeyStep
    {
        /// <summary>
        /// On the first call this flag keeps the earlier target form from being read, so m_records
        /// stays null and only the base merge runs.
        /// </summary>
        private bool m_start = true;
        private TableRecords m_records;
        
        protected override bool MergeEntries(string formName, ArrayList stepFields)
        {
            string filePath = m_targetSwitch.GetPath(formName);
            // m_records captures the target form before the base merge overwrites the file.
            if (m_start)
                m_start = false;
            else if (File.Exists(filePath))
                m_records = BaseDevice.OpenForm(filePath);

            bool stat = base.MergeEntries(formName, stepFields);

            if (!stat || m_records == null || m_records.Count == 0)
                return stat;

            TableRecord trSrc = m_records[0];
            // Re-opens the file the base merge has just written, to get the merged record.
            TableRecord trMerge = BaseDevice.OpenForm(filePath)[0];
            trMerge.Begin();

            bool modified = false;
            // Walks every field of the merged record using the record's Begin, End and Next
            // cursor.
            while (!trMerge.End)
            {
                int fid = trMerge.fid;
                // Only fields that are empty strings in the earlier copy are filled, so its
                // existing values are kept.
                if (trMerge.Has(fid) && trSrc.Get(fid)==string.Empty)
                {
                    trSrc.Set(fid, trMerge.Get(fid));
                    if(!modified)
                    {
                        modified = true;
                        BaseDevice.SetGenerated(trSrc, false);
                    }
                }
                trMerge.Next();
            }
           
            BaseDevice.SaveForm(m_records, filePath);
            // Cleared so that a later call reads the target form again.
            m_records = null;
            return true;
        }
    }
}
