/*
 * Maps fields like MapFieldsStep but copies a slice of each old value into the new field instead
 * of moving the whole value, so the old field stays in the record.
 */
using System;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.MapFieldsWithValuesAltered)]
    public class MapFieldsWithValuesAlteredStep : MapFieldsStep
    {
        public override string LogMessage
        {
            get
            {
                return "Create field {0}";
            }
        }

        protected override bool ProcessField(StepField oldFieldRow, StepField newFieldRow, TableRecord record)
        {
            int oldFid = GetFidInArray(oldFieldRow.Fid, m_oldIndex);

            if (record.Has(oldFid))
            {
                string fieldValue = record.Get(oldFid);

                // The slice bounds come from the new field's Value, not from the old field.
                fieldValue = ProcessValue(fieldValue, newFieldRow);

                int newFid = GetFidInArray(newFieldRow.Fid, m_newIndex);
                record.SetAppend(newFid, fieldValue);

                BaseDevice.SetGenerated(record, false);
                
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Value must read start,end as two integers, and both are clamped to val's length. With
        /// "2,5", "abcdef" gives "cde", "abc" gives "c" and "a" gives an empty string. A parse or
        /// range failure inside the try is logged and also yields an empty string.
        /// </summary>
        protected string ProcessValue(string val, StepField field)
        {
            string fieldValue = field.Value;

            string splitChar = ",";
            int splitPoint = fieldValue.IndexOf(splitChar);

            string startValue = fieldValue.Substring(0, splitPoint);
            string endValue = fieldValue.Substring(splitPoint + 1, (fieldValue.Length - splitPoint)-1);

            try
            {
                int start = Convert.ToInt32(startValue);
                int end = Convert.ToInt32(endValue);

                if (val.Length < start)
                {
                    start = val.Length;
                    end = val.Length;
                }
                else if (val.Length < end)
                {
                    end = val.Length;
                }

                return val.Substring(start, end - start);

            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Invalid param config value {0}. Must be two numbers seperated by a comma! {1}", val, e.Message);
            }

            return string.Empty;
        }
    }
}
