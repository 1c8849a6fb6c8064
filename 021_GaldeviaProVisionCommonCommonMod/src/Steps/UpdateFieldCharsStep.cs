/*
 * Replaces characters in field values. A record matches when the field contains any character
 * listed in the step field's Filter, and each such character is then replaced by the Value text.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System;

    using Galdevia.ProVision.Common.CommonData;
    using PVN;

    [StepAction(BaseStep.Actions.UpdateFieldChars)]
    public class UpdateFieldCharsStep : UpdateRecordsStep {
        protected override bool IsMatching(TableRecord record, StepField fieldParam) {
            if (fieldParam.IsFilterNull()) {
                return false;
            }
            int fid = GetFid(fieldParam.Fid);
            if (!record.Has(fid)) {
                return false;
            }

            string val = record.Get(fid); 
            char[] separator = fieldParam.Filter.ToCharArray(); 
            // Filter is a set of single characters, not a substring, so "-." matches any value
            // with a dash or a dot.
            return val.IndexOfAny(separator) > -1;
        }

        protected override bool OnProcessField(TableRecord record, StepField fieldParam) {
            if (fieldParam.IsValueNull()) {
                return true;
            }

            int fieldID = GetFid(fieldParam.Fid);
            string oldValue = record.Get(fieldID);
            string newValue = oldValue;
            char[] fids = fieldParam.Filter.ToCharArray();
            // Each character is replaced in turn on the running result, so with Filter "-." and
            // Value "" the value "12-3.4" becomes "1234".
            foreach (char fid in fids) {
                string occurrence = fid.ToString();
                newValue = newValue.Replace(occurrence, fieldParam.Value);
            }

            record.Set(fieldID, newValue);
            BaseDevice.SetGenerated(record, false);
            Log.Instance().LogEvent(m_stepRow, false, "{0} is changed from '{1}' to '{2}'", new object[]{fieldParam.Name, oldValue, newValue});

            return true;
        }
    }
}
