/*
 * For each field entry without a filter, appends its source field's value onto a target field of
 * the same record and marks the record as not generated. The entry's Value names the target and
 * its Fid the source. A missing source field is only logged, and no entry makes the update fail.
 */
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.CopyFields)]
    public class CopyFieldsStep : UpdateRecordsStep
    {
        protected override bool OnProcessField(TableRecord record, StepField fieldParam)
        {
            if (!fieldParam.IsFilterNull())
                return true;
            int targetFid = GetFid(fieldParam.Value);
            int srcFid = GetFid(fieldParam.Fid);
            if (record.Has(srcFid))
            {
                record.SetAppend(targetFid, record.Get(srcFid));
                BaseDevice.SetGenerated(record, false);
                Log.Instance().LogEvent(m_stepRow, false, "Copying field {0}", fieldParam.Name);
                return true;
            }
            Log.Instance().LogEvent(Severity.Info, m_stepRow, true, "Field {0} not found!", fieldParam.Name);
            return true;
        }
    }
}
