/*
 * Selects records from a form and reports them. OnRun first rebuilds the output tables in the
 * shared AbstractDataset, and the inherited run then drives OnProcessForm. OnFilterRecords tests
 * each record once per array element, and m_index sets which element every field id lookup refers
 * to. A record is kept only when all step fields match. It is then logged, copied as a row into
 * the parameter's output table, and each of its fields is handed to OnProcessField. The form is
 * written back only when ReadOnly is false.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System;
    using System.Collections;
    using System.Data;

    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;
    using PVN;

    [StepAction(BaseStep.Actions.SelectRecords)]
    public class SelectRecordsStep : FormsStep {
        /// <summary>
        /// Index of the array element being examined, from 0 to FieldArraySize - 1. The filtering
        /// loop sets it, and GetFid, RecordToString and OutputRecord read it, so it must not change
        /// during a record pass.
        /// </summary>
        protected int m_index;

        /// <summary>
        /// True here, so the opened form is never saved. A subclass that returns false gets the
        /// records written back with BaseDevice.SaveForm after filtering.
        /// </summary>
        public virtual bool ReadOnly {
            get {
                return true;
            }
        }

        protected override bool OnRun() {
            InitialiseOutput();
            return base.OnRun();
        }

        #region Private methods
        protected override bool OnProcessForm() {
            DataSet dsAbstract = AbstractDataset.Instance.Dataset;
            // A named input table that is missing or has no rows skips the form with a warning,
            // and true is returned so the step still succeeds.
            if (!m_stepParam.IsInputNull()) {
                if (!dsAbstract.Tables.Contains(m_stepParam.Input) || dsAbstract.Tables[m_stepParam.Input].Rows.Count < 1) {
                    Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No {0} data to process for {1} form!", new object[]{m_stepParam.Input, m_stepParam.FormName});
                    return true;
                }
            }

            string path = GetFormPath(m_stepParam.FormName);
            TableRecords tblRecords = BaseDevice.OpenForm(path);
            if (tblRecords == null) {
                return false;
            }

            if (tblRecords.Count < 1) {
                // With the default OnFormEmpty the empty form is logged at Info level and
                // processing goes on over zero records. If a subclass returns false, an Error is
                // logged and the step fails.
                bool result = OnFormEmpty();
                Log.Instance().LogEvent(result ? Severity.Info : Severity.Error, m_stepRow, true, "{0} form is empty!", new object[] {m_stepParam.FormName});
                if (!result) {
                    return false;
                }
            }
              		
            // An exception from filtering, such as the one thrown for an unknown filter mode,
            // stops the form and fails the step. Nothing is saved.
            try {
                Log.Instance().LogEvent(m_stepRow, true, "Processing {0} form...", new object[] {m_stepParam.FormName});
                if (!OnFilterRecords(m_stepParam, tblRecords)) {
                    return false;
                }
            } catch (Exception e) {
                // Something got wrong, we need to stop processing ...
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed while processing records in form '{0}'! {1}", new object[]{m_stepParam.FormName, e.Message});
                return false;
            }

            if (!ReadOnly) {
                if (!BaseDevice.SaveForm(tblRecords, path)) {
                    return false;
                }
            }
            return true;
        }

        protected virtual bool OnFormEmpty() {
            return true;
        }

        /// <summary>
        /// With no step fields every record is skipped. Otherwise each record is tested arraySize
        /// times; FieldArraySize 3 checks base fid 10 at 10, 11 and 12. A failed pass makes the
        /// result false but does not stop the remaining records.
        /// </summary>
        protected virtual bool OnFilterRecords(StepParameter param, TableRecords records) {
            if (param.StepFields.Count < 1) {
                return true;
            }

            int arraySize = !m_stepParam.IsFieldArraySizeNull() ? m_stepParam.FieldArraySize : 1;

            bool result = true;
            foreach (TableRecord record in records) {
                m_index = 0;
                while (m_index < arraySize) {
                    if (!OnFilterRecord(param, record)) {
                        result = false;
                    }
                    m_index++;
                }
            }
            return result;
        }

        /// <summary>
        /// Step fields are combined with AND, and the first field that does not match skips the
        /// record. A skipped record returns true because it is not a failure.
        /// </summary>
        protected virtual bool OnFilterRecord(StepParameter param, TableRecord record) {
            if (param.StepFields == null || param.StepFields.Count < 1) {
                return true;
            }

		    for (int i = 0; i < param.StepFields.Count; i++) {
                StepField stepField = (StepField)param.StepFields[i];
                if (!IsMatching(record, stepField)) {
                    return true;
                }
            }

            return OnProcessRecord(param, record);
        }

        /// <summary>
        /// Every field is processed even after one fails. The result is false when any
        /// OnProcessField call returned false.
        /// </summary>
        protected virtual bool OnProcessRecord(StepParameter param, TableRecord record) {
            bool result = true;
            string stringValue = RecordToString(param, record);
            Log.Instance().LogEvent(m_stepRow, false, "Processing record: {0}", new object[]{stringValue});
            OutputRecord(record);

            for (int j = 0; j < param.StepFields.Count; j++) {
                StepField stepField = (StepField)param.StepFields[j];
                if (!OnProcessField(record, stepField)) {
                    result = false;
                }
            }
            return result;
        }

        protected virtual bool OnProcessField(TableRecord record, StepField fieldParam) {
            return true;
        }

        /// <summary>
        /// FilterMode text is parsed case-insensitively, and an unknown name throws. A field with
        /// no filter matches every record, even one without the field. The exception is NotNumber
        /// mode, which needs no filter and still tests the value.
        /// </summary>
        protected virtual bool IsMatching(TableRecord record, StepField stepField) {
            FilterMode mode = FilterMode.Normal;
            try {
                if (!stepField.IsFilterModeNull()) {
                    mode = (FilterMode)Enum.Parse(typeof(FilterMode), stepField.FilterMode, true);
                }
            } catch {
                throw new ArgumentException("Unknown Filter Mode specified!", mode.ToString());
            }

            int fid = GetFid(stepField.Fid);
            if (stepField.IsFilterNull() && mode != FilterMode.NotNumber) {
                return true;
            }

            // field is not found ...
            if (!record.Has(fid)) {
                return false;
            }

            //  compare the field value with given filter as per the filter mode ...
            string val = record.Get(fid);
            return IsMatched(val, stepField.IsFilterNull() ? null : stepField.Filter, mode);
        }

        protected bool IsMatched(string val, string filter, FilterMode mode) {
            switch (mode) {
                case FilterMode.Equal :
                    return val.Equals(filter);
                case FilterMode.StartsWith :
                    return val.StartsWith(filter);
                case FilterMode.StartsWithList :
                    // The list is split on commas without trimming, so filter "12, 34" tests the
                    // prefixes "12" and " 34".
                    string[] filters = filter.Split(new char[] {','});
                    foreach (string element in filters) {
                        if (val.StartsWith(element)) {
                            return true;
                        }
                    }
                    return false;
                case FilterMode.EndsWith :
                    return val.EndsWith(filter);
                case FilterMode.Contains :
                    return (val.IndexOf(filter) > -1);
                case FilterMode.NotContains :
                    return (val.IndexOf(filter) <= -1);
                case FilterMode.InFilter:
                    // An empty value is rejected because IndexOf of an empty string returns 0 and
                    // would match any filter.
                    if (val == string.Empty) {
                        return false;
                    }

                    // Matches when the value occurs anywhere in the filter text, so filter
                    // "100,200" matches "200" and also "20".
                    return (filter.IndexOf(val) > -1);
                case FilterMode.NotNumber:
                    // True when the value does not parse as an unsigned integer. Overflow or a
                    // null value is not caught here and ends in the form-level catch.
                    bool isNumber;
                    try {
                        uint.Parse(val);
                        isNumber = true;
                    } catch (FormatException) {
                        isNumber = false;
                    }
                    return !isNumber;

                case FilterMode.InLookup:
                    // In this mode the filter names a column of the input table, and the value
                    // matches when some row holds it in that column.
                    return SelectFromInput(filter, val) != null;
                default :
                    return val == filter;
            }
        }

        protected int GetFid(string fid) {
            return Field.GetFid(fid) + m_index;
        }

        protected int GetFidInArray(string fid, int index) {
            return Field.GetFid(fid) + index;
        }

        /// <summary>
        /// Builds "IndexName=n, Name=value" for the log, where n is FieldArrayIndexBase + m_index;
        /// base 1 and index 0 give 1. Fields missing from the record or without a name are left
        /// out.
        /// </summary>
        protected virtual string RecordToString(StepParameter param, TableRecord record) {
            string log = string.Empty;
            if (!param.IsFieldArraySizeNull()) {
                log += string.Format("{0}={1}{2}", param.FieldArrayIndexName, param.FieldArrayIndexBase + m_index, ", ");
            }

            for (int j = 0; j < param.StepFields.Count; j++) {
                StepField stepField = (StepField)param.StepFields[j];
                int fid = GetFid(stepField.Fid);
                if (record.Has(fid) && !stepField.IsNameNull()) {
                    string fieldVal = record.Get(fid);
                    log += string.Format("{0}={1}{2}", stepField.Name, fieldVal, ", ");
                }
            }

            // TrimEnd treats ", " as a set of characters, so every trailing comma and space goes,
            // including any at the end of the last value.
            log = log.TrimEnd(", ".ToCharArray());
            return log;
        }

        protected DataRow SelectFromInput(string field, string val) {
            DataTable dtAbstract = AbstractDataset.Instance.Dataset.Tables[m_stepParam.Input];
            if (field == null || val == null) {
                return dtAbstract.Rows[0];
            }

            if (!dtAbstract.Columns.Contains(field)) {
                throw new ArgumentException(string.Format("Incorrect platform Migration configuration! Field '{0}' does not exist in table '{1}'!", field, m_stepParam.Input));
            }

            // Escapes "]" in the column name and doubles each single quote in the value for the
            // Select expression, so it's becomes 'it''s'. Only the first matching row is returned.
            string select = string.Format("[{0}] = '{1}'", field.Replace("]", "\\]"), val.Replace("'", "''"));
            DataRow[] rows = dtAbstract.Select(select);
            if (rows.Length == 0) {
                return null;
            }

            return rows[0];
        }

        private void InitialiseOutput() {
            ArrayList p = m_stepRow.StepParameters;
            // All old output tables of every parameter are removed before any is rebuilt.
            // Parameters that share an output name then build up one table together, which would
            // lose columns if removal happened inside the build loop.
            DataSet dsAbstract = AbstractDataset.Instance.Dataset;

            // remove all the existing tables ...
            for (int i = 0; i < p.Count; i++) {
                StepParameter param = (StepParameter)p[i];
                if (!param.IsOutputNull()) {
                    if (dsAbstract.Tables.Contains(param.Output)) {
                        dsAbstract.Tables.Remove(param.Output);
                    }	
                }
            }

            // now build new tables ...
            for (int i = 0; i < p.Count; i++) {
                StepParameter param = (StepParameter)p[i];
                if (!param.IsOutputNull()) {
                    // A table created earlier in this pass is reused, and columns are added only
                    // when missing, so a shared table gets the union of the columns. Columns added
                    // by name alone hold strings.
                    DataTable dtAbstract = dsAbstract.Tables.Contains(param.Output) ? dsAbstract.Tables[param.Output] : dsAbstract.Tables.Add(param.Output);

                    if (!param.IsFieldArraySizeNull() && !dtAbstract.Columns.Contains(param.FieldArrayIndexName)) {
                        dtAbstract.Columns.Add(param.FieldArrayIndexName);
                    }

                    for (int j = 0; j < param.StepFields.Count; j++) {
                        StepField sfParam = (StepField)param.StepFields[j];
                        if (!dtAbstract.Columns.Contains(sfParam.Name)) {
                            dtAbstract.Columns.Add(sfParam.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row for the matched record at the current element. A field missing from the
        /// record is written as an empty string. Every StepField.Name must already be a column,
        /// which InitialiseOutput sets up.
        /// </summary>
        private void OutputRecord(TableRecord record) {
            if (m_stepParam.IsOutputNull()) {
                return;
            }
                                                  
            DataTable dt = AbstractDataset.Instance.Dataset.Tables[m_stepParam.Output];
            DataRow row = dt.NewRow();
            if (!m_stepParam.IsFieldArraySizeNull()) {
                int index = m_stepParam.FieldArrayIndexBase + m_index;
                row[m_stepParam.FieldArrayIndexName] = index.ToString();
            }

            for (int j = 0; j < m_stepParam.StepFields.Count; j++) {
                StepField stepField = (StepField)m_stepParam.StepFields[j];
                int fid = GetFid(stepField.Fid);
                string fieldVal = record.Has(fid) ? record.Get(fid) : string.Empty;
                row[stepField.Name] = fieldVal;
            }

            dt.Rows.Add(row);
            dt.AcceptChanges();
        }
        #endregion
    }
}
