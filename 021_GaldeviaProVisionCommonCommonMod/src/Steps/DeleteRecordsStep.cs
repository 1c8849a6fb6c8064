/*
 * Empties each record passed to OnProcessRecord.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // Step to delete certain records
    [StepAction(BaseStep.Actions.DeleteRecords)]
    public class DeleteRecordsStep : UpdateRecordsStep
    {
        protected override bool OnProcessRecord(StepParameter param, PVN.TableRecord record)
        {
            // Logged before Clear so the entry still shows the record's values.
            Log.Instance().LogEvent(m_stepRow, false, "Deleted record: {0}", RecordToString(param, record));
            record.Clear();
            return true;
        }
    }
}
