/*
 * Overrides the per-field hook of AddFieldsStep so each targeted field is overwritten with the
 * configured value, the record is marked as not generated and the change is logged.
 */
using PVN;
using Galdevia.ProVision.Common.CommonData;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.SetFields)]
    public class SetFieldsStep : AddFieldsStep
    {
        protected override void ProcessRecordField(int fid, StepField field, TableRecord record)
        {
            record.Set(fid, field.Value);
            BaseDevice.SetGenerated(record, false);
            Log.Instance().LogEvent(m_stepRow, false, "Set field '{0}' to value '{1}'.", field.Name, field.Value);
        }
    }
}
