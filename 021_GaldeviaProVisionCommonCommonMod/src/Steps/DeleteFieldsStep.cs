/*
 * Removes a configured field from each record this step is applied to. It warns when a record does
 * not have that field.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // Step to delete fields of the same name for all records in a form
    [StepAction(BaseStep.Actions.DeleteFields)]
    public class DeleteFieldsStep : UpdateRecordsStep
    {
        /// <summary>
        /// Always returns true, so a missing field is only a warning. The record is marked not
        /// generated only when a field was actually removed.
        /// </summary>
        protected override bool OnProcessField(PVN.TableRecord record, StepField fieldParam)
        {
            int fid = GetFid(fieldParam.Fid);
            if (record.Has(fid))
            {
                record.Remove(fid);                
                BaseDevice.SetGenerated(record, false);
                Log.Instance().LogEvent(m_stepRow, false, "Delete field {0}", fieldParam.Name);
            }
            else
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Field {0} not found!", fieldParam.Name);
            }
            return true;
        }
    }
}
