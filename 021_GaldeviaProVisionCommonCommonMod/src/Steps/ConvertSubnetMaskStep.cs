/*
 * Replaces the four subnet-mask octet fields of each source record with a single prefix length.
 * The length is written either into that record or into its matching target record. The base class
 * supplies m_srcRecords, the target lookup and the save; this class only converts the values and
 * strips the octet fields from the source record.
 */
using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.ConvertSubnetMask)]
    public class ConvertSubnetMaskStep : CatIpAddressStep
    {
        /// <summary>
        /// Each record's mask length goes into that record, or into its target record when the
        /// target is another form. Saving is left to the base step.
        /// </summary>
        protected override void ProcessRecords(StepParameter srcParam, StepParameter targetParam)
        {
            ConvertSubnetMask(srcParam, targetParam);
        }

        private void ConvertSubnetMask(StepParameter srcParam, StepParameter targetParam)
        {
            int maskFieldCount = 4;
            // count and convert subnet mask
            int targetFid = Field.GetFid(((StepField)targetParam.StepFields[0]).Fid);
            int[] maskFidArray = GetFidArray(srcParam, maskFieldCount);

            int recordIndex = 0;
            foreach (TableRecord record in m_srcRecords)
            {
                // This must run before the octet fields are removed below.
                int maskBitLen = GetSubnetMaskBitLen(record, maskFidArray);
                TableRecord targetRecord = GetTargetRecord(record, recordIndex++);
                targetRecord.Set(targetFid, maskBitLen.ToString());
                Log.Instance().LogEvent(m_stepRow, false, "Convert subnet mask into subent mask bit length {0}", maskBitLen.ToString());
                RemoveSubnetMaskfields(record, maskFidArray);
                BaseDevice.SetGenerated(record, false);
                BaseDevice.SetGenerated(targetRecord, false);
            }
        }

        private int GetSubnetMaskBitLen(TableRecord record, int[] maskFids)
        {
            int bitLen = 0;
            bool isLock = false;
            foreach (int fid in maskFids)
            {
                int maskNumber = int.Parse(record.Get(fid));
                int bitCount = 0; 
                while (maskNumber != 0)
                {
                    if ((maskNumber & 1) == 1)
                        bitCount++;
                    else
                    {
                        bitCount = 0;
                        isLock = true;
                    }
                    maskNumber = maskNumber >> 1;
                }
                bitLen += bitCount;
                // lock already
                if (isLock) break;
            }
            return bitLen;
        }

        private void RemoveSubnetMaskfields(TableRecord record, int[] maskFids)
        {
            foreach (int fid in maskFids)
            {
                record.Remove(fid);
            }
            Log.Instance().LogEvent(m_stepRow, false, "Old subnet mask fields have been removed.");
        }
    }
}
