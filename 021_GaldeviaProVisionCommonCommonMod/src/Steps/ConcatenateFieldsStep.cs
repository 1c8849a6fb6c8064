/*
 * Joins, in each selected record, the values of every configured field after the first into the
 * field given by the first, removing the source fields as it goes. Array fields are handled per
 * offset from the configured base, and each field's Value is used as the separator placed before
 * its part. A missing source field is logged and makes the record report failure, yet the partial
 * result is still written.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonData.Second_Layer;

	/// <summary>
	/// Joins the values of several fields into the first configured field.
	/// </summary>
	[StepAction(BaseStep.Actions.ConcatenateFields)]
	public class ConcatenateFieldsStep : SelectRecordsStep
	{
		protected override bool OnProcessRecord(StepParameter param, PVN.TableRecord record)
		{
			bool bProcessed = true;

			string recInfo = RecordToString(param, record);
			Log.Instance().LogEvent(m_stepRow, false, "Processing record: {0}", recInfo);
			
			int fidDipAddress = CommonData.Field.GetFid(((StepField)param.StepFields[0]).Fid);
			string sResults = string.Empty;
			// Without an array size there is one pass at offset 0; with base 1 and size 2 the
			// offsets are 1 and 2, writing to target fid+1 and fid+2.
			int maxCount = 1;
			int baseCount = 0;
			if (!param.IsFieldArraySizeNull())
			{
				baseCount = param.FieldArrayIndexBase;
				maxCount = param.FieldArraySize + baseCount;
			}

			bool taggedRecord = false;
			for(int offset=baseCount; offset < maxCount; offset++)
			{
				sResults = string.Empty;
				for(int i=1; i < param.StepFields.Count; i++)
				{
					StepField field = (StepField)param.StepFields[i];	
					// A missing field does not stop the loop; the parts found are still joined and
					// the record reports false.
					if (!ProcessSourceField(field, offset, record, ref sResults))
						bProcessed = false;
				}				
				
				// set ip address in result to the target field
				record.Set(fidDipAddress+offset, sResults);
				// Marks the record once, however many offsets are written.
				if (!taggedRecord)
				{
					taggedRecord = true;
					BaseDevice.SetGenerated(record, false);
				}
			}

			return bProcessed;
		}

		protected virtual bool ProcessSourceField(StepField field, int index, PVN.TableRecord record, ref string res)
		{
			int fid = CommonData.Field.GetFid(field.Fid) + index;
			if (record.Has(fid))
			{
				string ipAddressValue = record.Get(fid); 

				// remove the field
				record.Remove(fid);

				// The separator goes before a part only when something is already collected: parts
				// "10" and "1" with Value "." give "10.1".
				if (res.Length != 0 && !field.IsValueNull())
					res = res + field.Value;
				
				res = res + ipAddressValue;
				return true;
			}

			// field not found
			Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Could not find field {0}", field.Name);
			return false;		
		}

		public override bool ReadOnly
		{
			get {return false;} // so it doesn't try to update the fids after running this step
		}

	}
}
