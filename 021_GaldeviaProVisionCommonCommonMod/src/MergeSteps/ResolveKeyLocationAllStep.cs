/*
 * Expands a "location all" record of a form into per-location records on one switch.
 * ProcessRecords finds the record HasLocAll flags, removes it from the list, and strikes every
 * other record's location from locList. Each remaining record receives copies of the location-all
 * rows whose row key it lacks, placed in free row slots. Each location still left in locList gets
 * a full copy of the location-all record, and exceeding the form's record or row capacity throws.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;
using Field = Galdevia.ProVision.Common.CommonData.Field;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	[StepAction(BaseStep.Actions.ResolveKeyLocationAll)]
	internal class ResolveKeyLocationAllStep : ResolveLocationAllStep
	{
		/// <summary>
		/// Record and row limits and the row-key field names, filled by GetFormProperties for the
		/// current form before any merging.
		/// </summary>
		private int				m_maxRecordCount;
		private int				m_maxRowCount;
		private ArrayList		m_fieldNames;

		protected override void ProcessRecords(TableRecords records, StringCollection locList, 
			ArrayList stepFields, string formName, BaseDevice aSwitch)
		{
			TableRecord locAllRecord = null;
			ArrayList normalRecords = new ArrayList();

			StepField locField = (StepField)stepFields[0];
			int index = 0;
			for (int i=0; i<records.Count; i++)
			{
				TableRecord record = records[i];

				// If several records qualify, only the last one found is kept and removed from
				// records.
				if (HasLocAll(record, locField, aSwitch))
				{
					locAllRecord = record;
					index = i;
					continue;
				}
				else
				{
					string loc = record.Get(Field.GetFid(locField.Fid));
					// Leading zeros are stripped first, so a record at "007" removes "7" from
					// locList.
					loc = loc.TrimStart(new Char[] {'0'});
					locList.Remove(loc);

					normalRecords.Add(record);
				}
			}
		
			//there is no a 'location all' MO
			if (locAllRecord == null)
			{
				return;
			}
			records.RemoveAt(index);

			GetFormProperties(formName);

			if(normalRecords.Count != 0)
			{
				for (int i=0; i<normalRecords.Count; i++)
				{
					TableRecord record = (TableRecord)normalRecords[i];
					MergeRecord(record, locAllRecord, locField, stepFields, formName, aSwitch);
				}
			}

			foreach(string loc in locList)
			{
				TableRecord record = new TableRecordClass();
				TableRecords.CopyRecord(locAllRecord, record);
				record.Set(Field.GetFid(locField.Fid), loc);
				BaseDevice.SetGenerated(record, false);

				// The count is taken after the location-all record was removed from records.
				if (records.Count < m_maxRecordCount)
				{
					records.Add(record);
					string msg = String.Format("Add a new record with location = {0}.", loc);
					LogEvent(Severity.Info, false, msg);
					m_report.AddMergeReportRow(aSwitch.DeviceName, formName, "", msg);
				}
				else
				{
					string msg = String.Format("The capacity of {0} reocrds in form {1} has been excceded", m_maxRecordCount, formName);
					LogEvent(Severity.Error, msg);
					throw new Exception(msg);
				}
			}
		}


		private bool MergeRecord(TableRecord record, TableRecord locAllRecord, 
			StepField locField, ArrayList stepFields, string formName, BaseDevice aSwitch)
		{
			SortedList rowKeys = this.BuildRowKeys(record, formName, aSwitch);
			SortedList locAllRowKeys = this.BuildRowKeys(locAllRecord, formName, aSwitch);

			ArrayList unusedRowIndexes = new ArrayList();
			// Collects the row indexes of location-all rows whose concatenated key matches no row
			// key of record, so rows the record already has are not copied.
			for (int i=0; i<locAllRowKeys.Count; i++) 
			{
				string key = locAllRowKeys.GetByIndex(i).ToString();

				bool unused = false;
				for (int j=0; j<rowKeys.Count; j++)
				{
					string ekey = rowKeys.GetByIndex(j).ToString();
					if (key == ekey)
					{
						unused = true;
						break;
					}
				}

				if (unused == false)
				{
					unusedRowIndexes.Add(Int32.Parse(locAllRowKeys.GetKey(i).ToString()));
				}
			}
				
			if (unusedRowIndexes.Count == 0)
				return true;

			// startIndex carries the slot handed out last, so each copied row lands in a different
			// slot.
			int startIndex = 0;
			foreach(int index in unusedRowIndexes)
			{
				startIndex = FindUnusedRowIndex(rowKeys, formName, startIndex);
				MergeRow(record, startIndex, locAllRecord, index, stepFields);

				string msg = String.Format("Add a row into the record with location = {0}.", 
					record.Get(Field.GetFid(locField.Fid)));
				LogEvent(Severity.Info, false, msg);
				m_report.AddMergeReportRow(aSwitch.DeviceName, formName, "", msg);
			}

			BaseDevice.SetGenerated(record, false);
			return true;
		}
		

		private int FindUnusedRowIndex(SortedList rowKeys, string formName, int startIndex)
		{
			int index;
			// rowKeys is ordered by row index, so position index holding a larger key means a gap:
			// with rows 0, 1, 3 the first call returns 2 and adds it, the next call finds no gap
			// and returns 4, and the one after takes the else branch and returns 5.
			if (startIndex < rowKeys.Keys.Count)
			{
				//rowKey is from low to high
				for (index = startIndex; index < rowKeys.Keys.Count; index++)
				{
					int key = (int)rowKeys.GetKey(index);
					if (index < key)
					{
						rowKeys.Add(index, null);
						return index;
					}
				}
			}
			else
			{
				index = startIndex = startIndex + 1;
			}
			
			//'index' is a new index greater than rowKeys.Count
			if (index > (m_maxRowCount - 1))
			{
				string msg = String.Format("The capacity of {0} rows in form {1} has been excceded", m_maxRowCount, formName);
				LogEvent(Severity.Error, msg);
				throw new Exception(msg);
			}
			else
			{
				return index;
			}
		}

		private void MergeRow(TableRecord taregtRecord, int unusedRowIndex, TableRecord srcRecord, int index, 
			ArrayList stepFields)
		{
			for (int i=1; i<stepFields.Count; i++)
			{
				StepField sField = (StepField)stepFields[i];
				// Row n of a field is addressed as the field's id plus n; field 0, the location
				// field, is not copied.
				string val = srcRecord.Get(Field.GetFid(sField.Fid) + index);
				taregtRecord.Set(Field.GetFid(sField.Fid) + unusedRowIndex, val);
			}
		}

		private SortedList BuildRowKeys(TableRecord record, string formName, BaseDevice aSwtich)
		{
			ArrayList stepFields = aSwtich.ExtractArrayMultiFields(formName, m_fieldNames, record, true);
			// Each row arrives as the values of m_fieldNames followed by its row index, so a
			// length not divisible by that group size yields null.
			if ((stepFields.Count % (m_fieldNames.Count + 1)) != 0)
				return null;

			SortedList rowKeys = new SortedList();
			for (int i=0; i<stepFields.Count; i++)
			{
				string rowKey = System.String.Empty;
				for (int j=0; j<m_fieldNames.Count; j++)
				{
					// With two key fields and Second values "5", "A", "2", the row index is 2 and
					// its key is "5A"; values are joined with no separator.
					rowKey += ((Pair)stepFields[i++]).Second.ToString();
				}
				rowKeys.Add(Int32.Parse(((Pair)stepFields[i]).Second.ToString()), rowKey);
			}
			return rowKeys;
		}

		private void GetFormProperties(string formName)
		{
			Form form = AbstractDataset.Instance.GetForm(formName);
			m_maxRecordCount = Int32.Parse(form.MaxKey);
			m_fieldNames = BaseDevice.GetFormRowKeyFields(formName);
			foreach(Field field in form.Fields)
			{
				// Only the first RowKey field with an array size sets the row limit; if none has
				// one, m_maxRowCount keeps its earlier value.
				if (field.Type == "RowKey" && !field.IsFieldArraySizeNull())
				{
					this.m_maxRowCount = field.FieldArraySize;
					return;
				}
			}
		}
	}
}
