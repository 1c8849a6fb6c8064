/*
 * Moves port values to new circuit pack slots. A step field whose Value equals the mapping's
 * new-value column name is treated as a port, and its first five characters are looked up as a
 * slot in CircuitPackSlotMapping. Any other field is handled by UpdateRecordsStep. IsMatching
 * picks records whose slot is valid and not already in its mapped position, and OnProcessField
 * rewrites the slot or marks it "X".
 */
using Galdevia.ProVision.Common.CommonData;
using Second_Layer = Galdevia.ProVision.Common.CommonData.Second_Layer;
using System;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>   
	/// UpdatePorts
	/// </summary>   
	[StepAction(BaseStep.Actions.UpdatePorts)]
	public class UpdatePortsStep : UpdateRecordsStep
	{
		protected override bool IsMatching(TableRecord record, StepField fieldParam)
		{
			if (fieldParam.IsValueNull() || fieldParam.Value != MappingTable.NewValueColumnName)
				return base.IsMatching(record, fieldParam);
			// Only update IGAR and its children if carrier changed
			int fid = GetFid(fieldParam.Fid);
			if (!record.Has(fid))
				return false;
			String recPort = record.Get(fid);
			// Example: port "01A0703" gives slot "01A07"; a value shorter than five characters is
			// used whole.
			String recSlot = (recPort.Length >= 5) ? recPort.Substring(0, 5) : recPort;
			if (!Second_Layer.CarrierPort.IsValid(recSlot)) 
				return false;
			MappingTableRow r = Second_Layer.AbstractDataset.Instance.CircuitPackSlotMapping.FindByOldValue(recSlot); // "01A07"
			// T1 card in new position
			if (r != null && r.NewValue == recSlot)
				return false;
			return true;
		}
		protected override bool OnProcessField(TableRecord record, StepField fieldParam)
		{
			if (fieldParam.IsValueNull() || fieldParam.Value != MappingTable.NewValueColumnName)
				return base.OnProcessField(record, fieldParam);
			int fid = GetFid(fieldParam.Fid);
			String recPort = record.Get(fid);
			String recSlot = recPort.Substring(0, 5);
			MappingTableRow r = Second_Layer.AbstractDataset.Instance.CircuitPackSlotMapping.FindByOldValue(recSlot);
			if (r != null)
			{
				// Replace changes every occurrence of the slot text in the port. Example:
				// "01A0703" with a mapping to "02B03" becomes "02B0303".
				String newPort = recPort.Replace(recSlot, r.NewValue);
				record.Set(fid, newPort);
				Log.Instance().LogEvent(m_stepRow, false, "Slot {0} is updated to {1}", recSlot, r.NewValue);
			}
			else
			{
				// When no mapping row exists for the slot, the whole field is set to "X".
				record.Set(fid, "X");
				Log.Instance().LogEvent(Severity.Warning, m_stepRow, false, "Slot {0} is X-ed out due to removed circuit pack!", recSlot);
			}
			BaseDevice.SetGenerated(record, false);
			return true;
		}
	}
}
