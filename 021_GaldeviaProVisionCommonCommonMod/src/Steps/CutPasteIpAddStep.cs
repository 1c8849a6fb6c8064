/*
 * Copies IP addresses out of source records into new target records named Gateway001, Gateway002
 * and so on, and writes each generated name back into its source record so the two stay linked.
 * ConvertIpAddress overrides the base step's conversion hook. For every record in m_srcRecords it
 * asks GetNewName for the lowest Gateway name not yet held by a record in m_targetRecords. Only
 * when GetIpAddress returns a non-empty address does it add the target record and update the
 * source record.
 */
using System;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // Step to convert IP address into IP interface and node names
    [StepAction(BaseStep.Actions.CutPasteIpAdd)]
    public class CutPasteIpAddStep : CatIpAddressStep
    {
        /// <summary>
        /// Prefix of every generated name; the numeric suffix follows it directly.
        /// </summary>
        private const string GATEWAY_NAME = "Gateway";
        /// <summary>
        /// Minimum suffix width: index 7 gives "Gateway007", while 1000 gives "Gateway1000" because
        /// PadLeft never truncates.
        /// </summary>
        private const int SUFFIX_LEN = 3;
        /// <summary>
        /// Highest suffix GetNewName may use before it gives up with an exception.
        /// </summary>
        private const int NODE_NAMES_IP_CAPACITY = 1000;

        protected override void ConvertIpAddress(StepParameter srcParam, StepParameter targetParam)
        {
            // "Node Names" & "IP Interface" forms
            int fldIpAddr = Field.GetFid(((StepField)(targetParam.StepFields[0])).Fid);
            // The target form's first step field receives the IP address and the second receives
            // the generated name.
            int fldNames = Field.GetFid(((StepField)(targetParam.StepFields[1])).Fid);
            string targetFormName = targetParam.FormName;

            // "Customer Options" form
            int[] arrayFids = GetFidArray(srcParam, 4); // 4 is the index of array field

            // "Customer Options" form
            StepField siteDataName = (StepField)srcParam.StepFields[4];
            // Field at index 4 of the source parameter that receives the generated name.
            int fldSiteDataName = Field.GetFid(siteDataName.Fid);

            // Convert IpAddress Fields to IpMedia Module form
            foreach (TableRecord srcRecord in m_srcRecords)
            {
                // A name is taken only once a record holding it is in m_targetRecords, so a name
                // computed for a record without an address is offered again to the next record.
                string newName = GetNewName(fldNames, targetFormName);
                string ipAddress = GetIpAddress(arrayFids, srcRecord);
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    // Add entry to IP Media Module form
                    TableRecord tr = new PVN.TableRecordClass();
                    tr.Set(fldNames, newName);
                    tr.Set(fldIpAddr, ipAddress);
                    BaseDevice.SetGenerated(tr, false);
                    m_targetRecords.Add(tr);
                    Log.Instance().LogEvent(m_stepRow, false, "Add a record into {0} form with name '{1}'", targetFormName, newName);

                    // Add Node Name to Customer Options form
                    srcRecord.Set(fldSiteDataName, newName);
                    BaseDevice.SetGenerated(srcRecord, false);
                    Log.Instance().LogEvent(m_stepRow, false, "Set value {0} in {1} field of {2} form", newName, siteDataName.Name, srcParam.FormName);

                }
            }
        }

        /// <summary>
        /// Scans m_targetRecords from suffix 1 upward and returns the first name no record holds,
        /// so freed gaps are reused; each attempt rescans the whole list.
        /// </summary>
        private string GetNewName(int nameFid, string targetFormName)
        {
            string newName = string.Empty;
            bool bDuplicate = true;
            int index = 0;
            while (bDuplicate)
            {
                // Pre-increment means the first name tried is index 1, and the exception fires on
                // the attempt at 1001.
                if (++index > NODE_NAMES_IP_CAPACITY)
                    throw new Exception(string.Format("Cannot convert IP address form {0} exceeds its capacity", targetFormName));
                bDuplicate = false;
                newName = GATEWAY_NAME + index.ToString().PadLeft(SUFFIX_LEN, '0');
                foreach (TableRecord tr in m_targetRecords) 
                {
                    if (tr.Get(nameFid) == newName)
                    {
                        bDuplicate = true;
                        break;
                    }
                }
            }
            return newName;
        }
    }
}
