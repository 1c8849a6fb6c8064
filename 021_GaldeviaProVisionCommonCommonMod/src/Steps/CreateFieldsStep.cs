using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// This class creates the new fields in a record.
	/// </summary>
	[StepAction(BaseStep.Actions.CreateFields)]
	public class CreateFieldsStep : SelectRecordsStep
	{
		#region public property

		/// <summary>
		/// Overrides the state property
		/// </summary>
		public override bool ReadOnly
		{
			// Lets the base class write the records that this step changes.
			get { return false; }
		}

		#endregion

	
		#region abstract method

		/// <summary>
		/// Determines if the record data contains the field data
		/// </summary>
		/// <param name="record">Record to be checked</param>
		/// <param name="fieldParam">Step field</param>
		/// <returns>True if the data exists</returns>
		protected override bool IsMatching(PVN.TableRecord record, StepField fieldParam)
		{
			if (fieldParam.IsFilterNull())
			{
				return true;
			}
			return base.IsMatching (record, fieldParam);
		}

		/// <summary>
		/// Process a specific field of a record
		/// </summary>
		/// <param name="record">record to be changed</param>
		/// <param name="fieldParam">filed parameter</param>,
		/// <returns> returns true to go to next field and false to stop looping</returns>
		protected override bool OnProcessField(PVN.TableRecord record, StepField fieldParam)
		{ 
			if (!fieldParam.IsFilterNull())
			{
				return true;
			}
			if (fieldParam.IsValueNull())
			{
				return true;
			}

			int fid = GetFid(fieldParam.Fid);
			string value = fieldParam.Value;
			
			record.SetAppend(fid, value);

			BaseDevice.SetGenerated(record, false);

			Log.Instance().LogEvent(m_stepRow, false, "Create a new field {0}", value);

            return true;
		}
		#endregion

	} // CreateFieldsStep
}
