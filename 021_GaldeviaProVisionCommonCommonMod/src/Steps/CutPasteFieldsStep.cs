/*
 * Moves the listed fields from the first record of the source form into the first record of the
 * target form, and removes each moved field from the source. SaveSourceForm returns true, so the
 * inherited OnRun saves the changed source form as well as the target. Field filters and records
 * after the first are not used here.
 */
using System.Collections;

using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// This class cut the source fields
	/// into the target form
	/// </summary>
	[StepAction(BaseStep.Actions.CutPasteFields)]
	public class CutPasteFieldsStep : CopyRecordsStep
	{
		#region overrides base method

		/// <summary>
		/// Indicates whether to save the source form.
		/// </summary>
		public override bool SaveSourceForm
		{
			// Needed because CopyRecords removes fields from the source record; without saving it,
			// the removals would be lost while the target still gained the values.
			get { return true; }
		}

		#endregion

		#region overrides abstract method

 		/// <summary>
		/// Copies the source records to the target records.
		/// </summary>
		/// <param name="parameters">copying field parameters</param>
		/// <param name="srcRecords">source records</param>
		/// <param name="targetRecords">target records</param>
		protected override void CopyRecords(ArrayList parameters, TableRecords srcRecords, TableRecords targetRecords)
		{
			ArrayList srcFields = ((StepParameter)parameters[0]).StepFields;
			ArrayList targetFields = ((StepParameter)parameters[1]).StepFields;
			if (srcFields == null || srcFields.Count == 0)
			{
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Cannot make copy because no step parameters!");
				return;
			}
			if (srcRecords.Count == 0 || targetRecords.Count == 0)
			{
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Cannot make copy because no record in source or target form!");
				return;
			}
			PVN.TableRecord srcRecord = srcRecords[0];
			PVN.TableRecord targetRecord = targetRecords[0];

			
			bool copy = false;
			for (int i = 0; i < srcFields.Count; i ++)
			{
				int srcFid = GetFid(((StepField)srcFields[i]).Fid);
				// targetFields is indexed in step with srcFields, and the inherited OnRun rejects
				// parameters whose two field lists differ in count.
				int targetFid = GetFid(((StepField)targetFields[i]).Fid);
				if (srcRecord.Has(srcFid))
				{
					string srcValue = srcRecord.Get(srcFid);
					targetRecord.SetAppend(targetFid, srcValue);

					srcRecord.Remove(srcFid);
					Log.Instance().LogEvent(m_stepRow, false, "Copy field {0}", ((StepField)srcFields[i]).Name);
					copy = true;
				}
				else
				{
					Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} does not exist!", ((StepField)srcFields[i]).Name);
				}				
			}
			// The target record is marked only when at least one field moved.
			if (copy)
			{
				BaseDevice.SetGenerated(targetRecord, false);
			}
		}

		#endregion

	} // CutPasteFieldsStep
}
