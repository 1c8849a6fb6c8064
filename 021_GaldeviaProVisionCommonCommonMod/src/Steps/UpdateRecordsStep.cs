/*
 * Base update step that writes each configured step field into a selected record and marks the
 * record with SetGenerated(false). The written value is the field's literal Value, a column of a
 * matching row in the step's input table (LookupMap), or that Value multiplied by the record's
 * current number (NumberMultiply). Fields without a Value are skipped.
 */
using Galdevia.ProVision.Common.CommonData;
using Second_Layer = Galdevia.ProVision.Common.CommonData.Second_Layer;
using System;
using System.Data;
using PVN;
using System.Linq;
using static Galdevia.ProVision.Common.CommonData.MappingTable;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// UpdateRecords
	/// </summary>   
	[StepAction(BaseStep.Actions.UpdateRecords)]
	public class UpdateRecordsStep : SelectRecordsStep
	{
		public override bool ReadOnly
		{
			get
			{
				return false;
			}
		}

        protected override bool OnProcessField(TableRecord record, StepField fieldParam)
        {
            // A field with no Value is left untouched, and true is returned so the other fields
            // are still processed.
            if (fieldParam.IsValueNull())
                return true;
            int fid = GetFid(fieldParam.Fid);

            string newValue = fieldParam.Value;

            if (!fieldParam.IsValueModeNull() && fieldParam.ValueMode == ValueMode.LookupMap.ToString())
            {
                string lookupFilter = fieldParam.IsFilterNull() ? null : fieldParam.Filter;

                string recordFieldValue = record.Has(fid) ? record.Get(fid) : String.Empty;

                // For LookupMap, the record's current value (empty if the field is absent) and the
                // optional filter select a row, and Value names the column to copy. A column that
                // does not exist throws instead of writing a value.
                DataRow dataRow = SelectFromInput(lookupFilter, recordFieldValue);

                if (! dataRow.Table.Columns.Contains(fieldParam.Value))
                    throw new ArgumentException(String.Format("Incorrect platform Migration configuration! Field '{0}' does not exist in table '{1}'!",
                                                          fieldParam.Value, m_stepParam.Input));

                string foreignCellValue = dataRow[fieldParam.Value].ToString();

                newValue = foreignCellValue;
            }
            else if (!fieldParam.IsValueModeNull() && fieldParam.ValueMode == ValueMode.NumberMultiply.ToString())
            {
                try
                {
                    // For NumberMultiply, Value is the multiplier. Example: Value "3" and a record
                    // value "40" give "120". A parse failure is rethrown with both operands in the
                    // message.
                    int multiplier = int.Parse(newValue);
                    int multiplicand = int.Parse(record.Get(fid).ToString());

                    int multiplicationResult = multiplier * multiplicand;

                    newValue = String.Format("{0}", multiplicationResult);
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("Cannot multiply '{0}' with '{1}' !\n{2}", newValue, record.Get(fid).ToString(), ex.Message));
                }
            }
            
            record.SetAppend(fid, newValue);
            BaseDevice.SetGenerated(record, false);
            Log.Instance().LogEvent(m_stepRow, false, "Set {0} to {1}", fieldParam.Name, newValue == String.Empty ? "blank" : newValue);
            return true;
        }
	}
}
