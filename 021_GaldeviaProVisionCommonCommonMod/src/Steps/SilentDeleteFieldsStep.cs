/*
 * Removes the configured field ids from every record of the form and marks each changed record as
 * not generated. The fids list arrives from the inherited flow.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System;
    using System.Collections;

    using Galdevia.ProVision.Common.CommonData;
    using PVN;

    [StepAction(BaseStep.Actions.SilentDeleteFields)]
    public class SilentDeleteFieldsStep : ExtractFieldsStep {
        protected override TableRecords OnProcessRecords(ArrayList fids, TableRecords records) {
            int count = 0;
            foreach (TableRecord record in records) {
                count++;
                // Ids are gathered during the Begin/Next walk and removed afterwards, so the
                // record is not changed while its cursor moves over it.
                ArrayList fieldList = new ArrayList();
                record.Begin();
                while (!record.End) {
                    int fid = record.fid;
                    if (fids.Contains(fid) && record.Has(fid)) {
                        fieldList.Add(fid);
                    }
                    record.Next();
                }

                if (fieldList.Count > 0) {
                    foreach (int removedField in fieldList) {
                        record.Remove(removedField);
                    }
                    BaseDevice.SetGenerated(record, false);
                    // count is the 1-based position of the record in the form and is used only in
                    // the log.
                    Log.Instance().LogEvent(Severity.Info, m_stepRow, false, "Fields specified in parameters are removed from record {0}", new object[]{count});
                } else {
                    Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Fields specified in parameters are not found in record {0}", new object[]{count});
                }
            }
            return records;
        }
    }
}
