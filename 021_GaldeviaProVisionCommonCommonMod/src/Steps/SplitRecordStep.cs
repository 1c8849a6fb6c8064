/*
 * Splits the first record of a form into new records, one per array element whose key field is
 * non-empty. The first parameter's fields at that element are copied into a new record under the
 * second parameter's field ids. OnRun does not call the base OnRun, so no output tables are built
 * and no filters apply; only m_index and GetFid are reused. When records were added, the first
 * record is cleared and the form is saved.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System;
    using System.Collections;

    using Galdevia.ProVision.Common.CommonData;
    using PVN;

    [StepAction(BaseStep.Actions.SplitRecord)]
    public class SplitRecordStep : SelectRecordsStep {        
        protected override bool OnRun() {
            ArrayList splitParams = m_stepRow.StepParameters;
            // The first parameter names the form and the source fields, and the second gives the
            // target ids, paired by position.
            if (splitParams == null || splitParams.Count != 2) {
                Log.Instance().LogEvent(Severity.Error, true, "This step requires 2 form parameters!");
                return false;
            }

            StepParameter firstParam = (StepParameter)splitParams[0];
            StepParameter secondParam = (StepParameter)splitParams[1];

            ArrayList firstFields = firstParam.StepFields;
            ArrayList secondFields = secondParam.StepFields;

            string fileName = firstParam.FormName;
            int arraySize = !firstParam.IsFieldArraySizeNull() ? firstParam.FieldArraySize : 1;

            // Both field lists must be null or have equal counts, since field i of one is copied
            // to field i of the other.
            bool isValid = false;
            if (firstFields != null && secondFields != null) {
                if (firstFields.Count == secondFields.Count) {
                    isValid = true;
                }
            } else {
                if (firstFields == null && secondFields == null) {
                    isValid = true;
                }
            }

            if (!isValid) {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Field length should be the same in parameters!");
                return false;
            }

            string path = GetFormPath(fileName);
            if (!System.IO.File.Exists(path)) {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", new object[]{fileName});
                return true;
            }

            TableRecords records = BaseDevice.OpenForm(path);
            if (records == null) {
                return false;
            }

            if (SplitRecord(records, firstFields, secondFields, arraySize)) {
                records.Save(path);
            }

            return true;
        }

        private bool SplitRecord(TableRecords records, ArrayList firstFields, ArrayList secondFields, int arraySize) {
            // Only the first record is split. If the form has no records, or the first parameter
            // has an empty field list, this throws.
            if (firstFields == null) {
                return false;
            }
            // The first step field serves as the key: an element whose key is absent or empty
            // produces no record.
            TableRecord recordFirst = records[0];
            int recordCount = records.Count;
            StepField firstField = (StepField)firstFields[0];
            m_index = 0;
            while (m_index < arraySize) {
                int fieldIdFirst = GetFid(firstField.Fid);
                if (recordFirst.Has(fieldIdFirst) && recordFirst.Get(fieldIdFirst) != string.Empty) {
                    TableRecord recordSecond = new TableRecordClass();
                    for (int i = 0; i < secondFields.Count; i++) {
                        StepField firstStepField = (StepField)firstFields[i];
                        StepField secondStepField = (StepField)secondFields[i];
                        int fieldIdSource = GetFid(firstStepField.Fid);
                        string fieldValue = recordFirst.Get(fieldIdSource);

                        // The target id has no array offset. With FieldArraySize 2 and a source
                        // key at fids 10 and 11, both new records hold their value at the same
                        // target base id.
                        int fieldIdNew =  Field.GetFid(secondStepField.Fid);
                        recordSecond.SetAppend(fieldIdNew, fieldValue);

                        BaseDevice.SetGenerated(recordSecond, false);
                    }
                    records.Add(recordSecond);
                    Log.Instance().LogEvent(Severity.Info, m_stepRow, false, "Create new record with key {0}", new object[] {recordFirst.Get(fieldIdFirst)});
                }
                m_index++;
            }

            // The first record is cleared only after the loop, so its values stay readable for
            // every element. With no new records the form is not saved.
            if (records.Count > recordCount) {
                recordFirst.Clear();
                return true;
            }

            return false;
        }
    }
}
