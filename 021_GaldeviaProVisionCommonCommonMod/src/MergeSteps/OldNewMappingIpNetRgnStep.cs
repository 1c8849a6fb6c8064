using System;
using System.Collections;
using System.Web.UI;

using PVN;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.OldNewMappingIpNetRgn)]
    public class OldNewMappingIpNetRgnStep : OldNewMappingStep
    {
        /// <summary>
        /// Regions 1 to 250 are core regions; mapping one above this value is allowed only when the
        /// source region is a stub.
        /// </summary>
        private readonly int MAX_CORE_RGN = 250;
        private readonly int IS_STUB_FID = 0x7E00FF00;
        private const string NET_RGN_FID = "0x6802ff00";

        /// <summary>
        /// Merge experts must be push region >2000 to the top. Regions 251 to 2000 cannot be core regions
        /// otherwise we will get a lot of AV Errors regarding core region not valid 
        /// </summary>
        /// <param name="listFrom"></param>
        /// <param name="listTo"></param>
        /// <param name="sConfigPath"></param>
        public override void Check(ArrayList listFrom, ArrayList listTo, string sConfigPath)
        {           
            TableRecords records = null;
            foreach (BaseDevice device in this.m_sourceSwitches)
            {
                if (device.ConfigPath.Contains(sConfigPath))
                {
                    records = BaseDevice.OpenForm(device.GetPath("ip-network-region"));
                    break;
                }
            }

            // With no source device whose config path contains sConfigPath there is nothing to
            // check, and every mapping is accepted.
            if (records == null) return;
            for (int index = 0; index < listFrom.Count; index++)
            {
                // The != on boxed ints compares references, so two equal values in different boxes
                // still count as mapped; the region checks below keep such pairs out in practice.
                if (listFrom[index] != listTo[index] // if regions have been mapped
                    && (int)listFrom[index] <= MAX_CORE_RGN // check if from core region
                    && (int)listTo[index] > MAX_CORE_RGN) // check if to region is not core region
                {
                    int i;
                    TableRecord rec = this.FindRecord(records, NET_RGN_FID, listFrom[index].ToString(), out i);
                    if (rec != null) // Check if network region from core table does exist
                    {
                        // if merging core network region is stub then it could be merged to big region
                        string isStub = rec.Get(IS_STUB_FID);
                        // A missing stub flag is treated as "n", so the region is taken as
                        // non-stub and the mapping is rejected.
                        if (string.IsNullOrEmpty(isStub))
                        {
                            isStub = "n";
                        }
                        if (isStub[0] != 'y' && isStub[0] != 'Y')
                        {
                            // Throwing aborts the mapping for the user; the first offending region
                            // stops the check.
                            throw new Exception("Core region " + listFrom[index].ToString() + " cannot be mapped to region " + listTo[index].ToString() + ".\nRegions 251 to 2000 cannot be core regions.");
                        }
                    }
                }
            }
        }
    }
}
