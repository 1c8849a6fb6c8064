/*
 * Merges the records of a second form file into the first form file, saves the first and deletes
 * the second. OnRun checks the two form parameters, opens both forms and hands them to MergeForms,
 * which pairs records either by position (first record only) or by a key value. FindMatchRecord
 * locates the source record for a key and removes the matching field from it. MergeRecords then
 * appends every remaining field of the source to the target and clears the target's generated
 * flag.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using PVN;
 
namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for MergeFormsStep.
	/// </summary>
	[StepAction(BaseStep.Actions.MergeForms)]
	public class MergeFormsStep : SelectRecordsStep
	{	
		protected override bool OnRun()
		{
			ArrayList parameters = m_stepRow.StepParameters;
			// Exactly two parameters are required: index 0 is the target form and index 1 is the
			// source form that gets deleted.
			if ((parameters == null) || (parameters.Count != 2))
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"This step requires 2 form parameters!");

				return false;
			}

			StepParameter firstParam = (StepParameter)parameters[0];
			StepParameter secondParam = (StepParameter)parameters[1];
			ArrayList firstFields = firstParam.StepFields;
			ArrayList secondFields = secondParam.StepFields;
			// Merging is allowed only when both field lists exist with equal counts, or both are
			// null. A null list paired with a non-null one is rejected, even if that list is
			// empty.
			bool okToMerge = false;
			if (firstFields != null && secondFields != null)
			{
				if (firstFields.Count == secondFields.Count)
				{
					okToMerge = true;
				}
			}
			else if (firstFields == null && secondFields == null)
			{
					okToMerge = true;
			} 
			
			if (!okToMerge)
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"Field length should be the same in parameters!");

				return false;
			}

			string firstFormName = ((BaseStepParam) parameters[0]).FormName;
			string secondFormName = ((BaseStepParam) parameters[1]).FormName;
			string firstFormPath = GetFormPath(firstFormName);
			string secondFormPath = GetFormPath(secondFormName);

			if (!System.IO.File.Exists(firstFormPath))
			{
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"{0} form not found!", 
					firstFormName);

				// A missing first form is only a warning and the step still succeeds; the second
				// form is left untouched.
				return true;
			}

			TableRecords firstRecords = BaseDevice.OpenForm(firstFormPath);
			if (firstRecords == null)
			{
				return false;
			}

			if (!System.IO.File.Exists(secondFormPath))
			{
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"{0} form not found!", 
					secondFormName);

				// A missing second form also returns success, and the first form is not saved.
				return true;
			}

			TableRecords secondRecords = BaseDevice.OpenForm(secondFormPath);
			if (secondRecords == null)
			{
				return false;
			}

			if (!MergeForms(firstRecords, secondRecords, firstFields, secondFields))
			{
				return false;
			}
			// The merged target is saved before the source file is deleted, so the source data
			// exists on disk until the target has been written.
			firstRecords.Save(firstFormPath);
			System.IO.File.Delete(secondFormPath);
			
			return true;
		}
		
		/// <summary>
		/// With no key fields, only the first record of each form is merged. Otherwise each target
		/// record is looked up in the source by its first key field's value. Target records without
		/// a match are left as they are, and the method returns true even when nothing matched.
		/// </summary>
		protected bool MergeForms(TableRecords firstRecords, TableRecords seconfRrecords, ArrayList firstFields, ArrayList secondFields)
		{
			StepField firstField = null;
			if ((firstFields == null) || (firstFields.Count == 0))
			{		
				TableRecord firstRecord = firstRecords.Count > 0 ? (TableRecord) firstRecords[0] : null;
				TableRecord secondRecord = seconfRrecords.Count > 0 ? (TableRecord) seconfRrecords[0] : null;

				if (firstRecord != null && secondRecord != null)
				{
					MergeRecords(firstRecord, secondRecord);
					Log.Instance().LogEvent(Severity.Info, m_stepRow, false, "Records are merged");
					return true;
				}

				Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "No records to merge!");
				return false;
			}
			
			// Only the first key field is used for matching.
			firstField = (StepField) firstFields[0];

			foreach(TableRecord firstRecord in firstRecords)
			{
				TableRecord srcRecord = null;
				string keyValue = null;
				if (firstField != null)
				{
					int firstFid = GetFid(firstField.Fid);
					keyValue = firstRecord.Get(firstFid);
					srcRecord = FindMatchRecord(seconfRrecords, keyValue);
				}

				if (srcRecord != null)
				{
					MergeRecords(firstRecord, srcRecord);
					Log.Instance().LogEvent(
						Severity.Info,
						m_stepRow,
						false,
						"Records with key {0} are merged",
						keyValue);
				}
			}
			return true;
		}

		/// <summary>
		/// Walks the source record's field cursor and appends each present field to the target. The
		/// generated flag is cleared at most once, and only if at least one field was copied: two
		/// copied fields give two SetAppend calls but a single SetGenerated.
		/// </summary>
		private void MergeRecords(TableRecord TargetRecord, TableRecord srcRecord)
		{
			bool generatedChanged = false;

			for(srcRecord.Begin(); !srcRecord.End; srcRecord.Next())
			{
				int fid = srcRecord.fid;
				if (srcRecord.Has(fid))
				{
					TargetRecord.SetAppend(fid, srcRecord.Get(fid));
					if (!generatedChanged)
					{
						generatedChanged = true;
						BaseDevice.SetGenerated(TargetRecord, false);
					}
				}
			}			
		}

		/// <summary>
		/// Compares the key against every field of each source record, not just the key field, and
		/// returns the first record holding an equal string. That field is removed first, so
		/// MergeRecords does not append the key again to the target. Returns null when nothing
		/// matches.
		/// </summary>
		private TableRecord FindMatchRecord(TableRecords records, string keyValue)
		{
			foreach(TableRecord tableRecord in records)
			{
				tableRecord.Begin();
				while(!tableRecord.End)
				{
					int fid = tableRecord.fid;
					if (tableRecord.Has(fid))
					{
						if (tableRecord.Get(fid) == keyValue)
						{
							tableRecord.Remove(fid);
							return tableRecord;
						}
					}

					tableRecord.Next();
				}
			}

			return null;
		}
	}
}
