/*
 * Reads the target configuration's station table to collect the TNs already in use and a single
 * system id, then writes a colon-separated file mapping each replaced TN to its new TN. The
 * constructor fixes the system type from mData.SystemType, and that type controls both the TN
 * format built by GetStationData and whether StoreReplacedTNsAsCSV runs at all.
 * StoreReplacedTNsAsCSV writes nothing unless TNsReplaced and both node-id setters have been
 * filled first. It cross-checks each mapping against the rows of mData.Set and mData.Model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.NMT.Data
{
	public class CS1kTNReplacement
	{
		/// <summary>
		/// Keys passed to NetTableRecord.Get to read a station record's loop and shelf fields;
		/// SYSTEM_ID below reads the record's system id the same way.
		/// </summary>
		private const int TN_LOOP = -1609629952;
		private const int TN_SHELF = -1609564416;

        private const int SYSTEM_ID = 537591552;

        
        public enum eSystemTypes
        {
            CS1KE,
            CS1KM,
            UNKNOWN
        }

        private CS1kTNReplacement.eSystemTypes mSystemType;
        private string mCMconfig;
        /// <summary>
        /// Stays "" when no record carries a system id, and is reset to "" when two records carry
        /// different ids.
        /// </summary>
        private string mReplacementSystemId;
        private string mOrigNodeId;
        private string mReplacedNodeId;
        /// <summary>
        /// Unique TN strings, kept in the order they are first met.
        /// </summary>
        private List<string> mTNsInUse;

        /// <summary>
        /// Maps an original TN to its new TN, both in space-separated form such as "12 1".
        /// </summary>
        private Dictionary<string, string> m_dTNsReplaced;

        protected NMTDataSet mData;

        public CS1kTNReplacement.eSystemTypes SystemType
        {
            get
            {
                return mSystemType;
            }
        }

        public string ReplacedSystemId
        {
            get
            {
                return mReplacementSystemId;
            }
        }

        public string OriginalNodeId
        {
            set
            {
                mOrigNodeId = value;
            }
        }

        public string ReplacedNodeId
        {
            set
            {
                mReplacedNodeId = value;
            }
        }

        public List<string> TNsInUse
        {
            get
            {
                return mTNsInUse;
            }
        }

        /// <summary>
        /// The setter swaps in the caller's dictionary by reference rather than copying its
        /// entries.
        /// </summary>
        public Dictionary<string, string> TNsReplaced
        {
            get
            {
                return m_dTNsReplaced;
            }

            set
            {
                m_dTNsReplaced = value;
            }
        }

        public CS1kTNReplacement(NMTDataSet data, string CMconfig)
        {
            mData = data;
            mCMconfig = CMconfig;
            mSystemType = eSystemTypes.UNKNOWN;
            mReplacementSystemId = "";
            m_dTNsReplaced = new Dictionary<string, string>();
            mTNsInUse = new List<string>();
            // Must run after mData is assigned, because it reads mData.SystemType.
            SetCs1kSysType();
        }

        private void SetCs1kSysType()
        {
            // Substring match checked in order, so a type string containing both markers maps to
            // CS1KE.
            if (mData.SystemType.Contains("1000E"))
                mSystemType = eSystemTypes.CS1KE;
            else if (mData.SystemType.Contains("1000M"))
                mSystemType = eSystemTypes.CS1KM;
            else
                mSystemType = eSystemTypes.UNKNOWN;
        }

        /// <summary>
        /// Works from the eType argument rather than mSystemType, so the caller chooses the TN
        /// format; results accumulate in mTNsInUse and mReplacementSystemId across calls.
        /// </summary>
        public void GetStationData(eSystemTypes eType)
        {
            string sTableName = NMTConfig.Instance.Target == NMTConfig.TARGET.StationDetail ? "station-detail" : "station";
            string sStationTableFile = Path.Combine(mCMconfig, sTableName + ".tbl");

            // A null or empty record list returns at once, leaving the TN list and the system id
            // as they were.
            List<NetTableRecord> lintStationRecs = mData.GetTblRecs(sStationTableFile);

            if (lintStationRecs == null || lintStationRecs.Count == 0)
                return;

            foreach (NetTableRecord rec in lintStationRecs)
            {
                string sLoop = rec.Get(TN_LOOP);
                string sShelf = rec.Get(TN_SHELF);
                
                // Get unique CS1k TN (loop) or CS1k slots (loop and shelf)
                if (!string.IsNullOrEmpty(sLoop) && !string.IsNullOrEmpty(sShelf))
                {
                    string sTN;

                    // With loop "12" and shelf "1", CS1KE yields "12 1" and CS1KM yields "12".
                    switch (eType)
                    {
                        case eSystemTypes.CS1KE:
                            sTN = string.Format("{0} {1}", sLoop, sShelf);
                            break;
                        case eSystemTypes.CS1KM:
                            sTN = string.Format("{0}", sLoop);
                            break;
                        default:
                            // For UNKNOWN this skips the rest of the loop body, including the
                            // system-id check, for every record that has both fields.
                            continue;
                    }

                    if (!mTNsInUse.Contains(sTN))
                        mTNsInUse.Add(sTN);
                }

                // Get CS1k System Id
                string sSysID = rec.Get(SYSTEM_ID);
                if (!string.IsNullOrEmpty(sSysID))
                {
                    if (string.IsNullOrEmpty(mReplacementSystemId))
                        mReplacementSystemId = sSysID;
                    else
                    {
                        if (mReplacementSystemId != sSysID) // Error if more than one
                        {
                            mReplacementSystemId = "";
                            mData.DoLog("Warning", "Found more than one CS1K System Id in station table of target CM config. \n\n This may cause issues when collapsing multiple CS1Ks.");
                            // Returning here ends the scan, so records after the conflict add no
                            // TNs.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one line per confirmed mapping and writes them to
        /// &lt;mCMconfig&gt;\&lt;mData.SystemId&gt;.csv.
        /// </summary>
        public void StoreReplacedTNsAsCSV()
        {   
            if (mSystemType != eSystemTypes.CS1KE)
                return;

            List<string> lstrCSVContent = new List<string>();

            // Needs at least one mapping and both node ids, otherwise nothing is written.
            if (m_dTNsReplaced.Count == 0 || string.IsNullOrEmpty(mOrigNodeId) || string.IsNullOrEmpty(mReplacedNodeId))
                return;

            foreach (KeyValuePair<string, string> dTN in m_dTNsReplaced)
            {
                // A TN mapped to itself was kept, so it is not written.
                if (dTN.Value == dTN.Key)
                 continue;

                // Confirms the mapping against the data rows; every matching row adds its own
                // line, so two rows with the same TN and NewTN give two identical lines.
                foreach (DataRow sourceDataRow in mData.Set.Rows)
                {
                    // Find indexes of all DataRows which has "NewTN" populated, but also new TN is not same as original,
                    // Otherwise it means that original TN was preserved

                    if (string.IsNullOrEmpty(sourceDataRow["NewTN"].ToString()))
                        continue;

                    if (sourceDataRow["TN"].ToString() != dTN.Key)
                        continue;

                    if (sourceDataRow["NewTN"].ToString() != dTN.Value)
                       continue;

                    // Skip the source record if it is not a stand-alone set
                    string sModel = sourceDataRow["Model"].ToString();

                    // Only the first model row whose Name matches decides: any type other than
                    // "CS1k-IP" drops the row.
                    foreach (DataRow sourceDataRow1 in mData.Model.Rows)
                    {
                        if (sourceDataRow1["Name"].ToString() != sModel)
                            continue;

                        if (!sourceDataRow1["Type"].ToString().Equals("CS1k-IP"))
                            break;

                        // "12 1" becomes "12.1"; with original node "5", replaced node "7" and new
                        // TN "14 0", the line reads "5:12.1:7:14.0".
                        string sTN = dTN.Key.Replace(' ', '.');
                        string sNewTN = dTN.Value.Replace(' ', '.');

                        // csv content is in form: <orig_node_num>:<orig_tn>:<new_node_num>:<new_tn>
                        string sCSVContent = string.Format("{0}:{1}:{2}:{3}", mOrigNodeId, sTN, mReplacedNodeId, sNewTN);
                        lstrCSVContent.Add(sCSVContent);
                        break;
                    }
                }
            }

            // Create csv file that is named same as source cm sys. Id, and store it in target cm folder
            string sTargetCMfolder = string.Format("{0}", mCMconfig);

            // A missing target folder or an empty result skips writing.
            if (lstrCSVContent.Count > 0 && Directory.Exists(sTargetCMfolder))
            {
                string sfileToStoreCSV = string.Format("{0}\\{1}.csv", mCMconfig, mData.SystemId);

                // Opening with append false overwrites any earlier file of the same name.
                using (StreamWriter stwCSVFile = new StreamWriter(sfileToStoreCSV, false))
                {
                    foreach (string csvLine in lstrCSVContent)
                        stwCSVFile.WriteLine(csvLine);
                }

                mData.DoLog("Info", string.Format("Replacement TN file ({0}.csv) saved to target CM config folder.", mData.SystemId));
            }
        }
    }
}
