/*
 * Adds a second DataSet of TV tables to the base diagram dataset and answers device queries from
 * both. TVDataset owns the TVTables instance and keeps the two in step. Clearing, change tracking,
 * loading and saving each act on both, and AcceptChanges runs on both after a load or save, so
 * HasChanges stays false until the next edit. Loading goes through TVProjectFile, which splits one
 * file into the base XML read here and the text handed to TVTables. The query methods walk the
 * Switch table or the per-device CMTables adapters and return arrays or per-device maps of numbers
 * and strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;


namespace Galdevia.ProVision.TV.Data
{
    public class TVDataset : BaseDiagramDataset
    {
        public TVDataset()
        {
            // The TVTables set is created once, here, and receives this dataset. The readonly
            // field means every later call works on the same instance.
            m_TVTables = new TVTables(this);
        }

        public override BaseDiagramConfig Config
        {
            get { return TVConfig.Instance; }
        }

        public override DataSet ExtendedTables
        {
            get { return m_TVTables; }
        }

        public override bool HasProcessErrors
        {
            get
            {
                // HasErrors is the standard DataSet flag for row errors in any of its tables. It
                // is combined with the log, so errors logged while processing count even when
                // every row is valid.
                return HasErrors || Data.Log.Instance.HasProcessedErrors;
            }
        }

        public TVTables TVTables
        {
            get { return m_TVTables; }
        }

        public void ChangeDataset(string projectName, string[] pvnConfigList)
        {
            // Needs a title row to exist already, as InitialiseDataset or LoadFromFile provide.
            // The project name goes into the column that InitialiseDataset filled with
            // projectName.
            Title[0].CustomerName = projectName;
            m_TVTables.ChangeDataset(pvnConfigList);
        }
        
        public void ClearDataset()
        {
            // TV tables are cleared first, then the base tables through ClearTVDataset, which may
            // switch to the bound form's thread to do so.
            m_TVTables.ClearDataset();
            ClearTVDataset();
        }

        public bool HasChanges()
        {
            // Pending edits in either DataSet count as changes.
            return m_TVTables.HasChanges() || base.HasChanges();
        }

        public void InitialiseDataset(string projectName, string[] pvnConfigList)
        {
            // Stamps the title row with the current local time and the project name, with an empty
            // third value.
            Title.AddTitleRow(DateTime.Now, projectName, String.Empty);
            m_TVTables.AddConfigsToDataset(pvnConfigList);
        }

        public string[] GetDeviceList()
        {
            // The array is sized to the Switch row count and filled in table order, so a project
            // with no switches gives an empty array.
            string[] arrDevices = new string[m_TVTables.Switch.Count];
            int nCount = 0;

            foreach (TVTables.SwitchRow switchRow in m_TVTables.Switch)
            {
                arrDevices[nCount++] = switchRow.Name;
            }

            return arrDevices;
        }
        
        public bool IsServerSelectionRequired()
        {
            foreach (TVTables.SwitchRow switchRow in this.TVTables.Switch)
            {
                // Returns on the first switch whose Platform begins with either prefix. With no
                // switches, or none matching, the result is false.
                if (switchRow.Platform.StartsWith("$") ||
                    switchRow.Platform.StartsWith("#"))
                {
                    return true;
                }
            }
            return false;
        }
        
        public void UpdateSwitchPlatforms(Dictionary<string, string> switchPlatformsMap)
        {
            m_TVTables.UpdateSwitchPlatforms(switchPlatformsMap);
        }

        public object[] GetDeviceTrunkGroups(string device)
        {
            // Find looks the device up by the Switch table's primary key. An unknown device
            // returns null rather than an empty array, so callers have to tell the two apart.
            TVTables.SwitchRow switchRow = (TVTables.SwitchRow)m_TVTables.Switch.Rows.Find(device);

            if (switchRow == null)
            {
                return null;
            }

            // Child rows come through the FK_Switch_TrunkGroup relation, and every one of them is
            // returned here, with no filtering.
            TVTables.TrunkGroupRow[] tgRows = (TVTables.TrunkGroupRow[])switchRow.GetChildRows("FK_Switch_TrunkGroup");
            object[] tgs = new object[tgRows.GetLength(0)];
            int count = 0;

            foreach (TVTables.TrunkGroupRow row in tgRows)
            {
                tgs[count++] = row.GroupNumber;
            }

            return tgs;
        }

        public object[] GetDeviceTrunkGroups(string device, string displayType)
        {
            TVTables.SwitchRow switchRow = (TVTables.SwitchRow)m_TVTables.Switch.Rows.Find(device);

            if (switchRow == null)
            {
                return null;
            }

            TVTables.TrunkGroupRow[] tgRows = (TVTables.TrunkGroupRow[])switchRow.GetChildRows("FK_Switch_TrunkGroup");
            object[] tgs = new object[tgRows.GetLength(0)];
            int count = 0;

            foreach (TVTables.TrunkGroupRow row in tgRows)
            {
                // The match is a plain string equality, so it is case-sensitive. Rows that don't
                // match leave unused slots at the end of tgs.
                if (row.TGDisplayType == displayType)
                {
                    tgs[count++] = row.GroupNumber;
                }
            }

            // The filled part of tgs is copied into an array of exact size. For example, 5 trunk
            // groups of which 2 match the display type give tgs 5 slots and a returned array of 2.
            object[] tgList = new object[count];
            for (int i = 0; i < count; i++)
            {
                tgList[i] = tgs[i];
            }

            return tgList;
        }

        public Dictionary<string, List<string>> GetExtensionMap()
        {
            Dictionary<string, List<string>> extensionMap = new Dictionary<string, List<string>>();
            foreach (string device in m_TVTables.CMTables.Keys)
            {
                CMTablesAdapter CMTablesAdapter;
                if (m_TVTables.CMTables.TryGetValue(device, out CMTablesAdapter))
                {
                    List<string> extensionList = new List<string>();
                    // Each device is added before its rows are read, so a device with no extension
                    // rows still appears, with an empty list.
                    extensionMap.Add(device, extensionList);

                    foreach (CMTables.ListExtensionTypeRow extensionRow in CMTablesAdapter.ListExtensionType)
                    {
                        extensionList.Add(extensionRow.Extension);
                    }
                }
            }
            return extensionMap;
        }

        public Dictionary<string, List<int>> GetProjectTrunkGroups()
        {
            Dictionary<string, List<int>> trunkGroupMap = new Dictionary<string, List<int>>();
            foreach (string device in m_TVTables.CMTables.Keys)
            {
                CMTablesAdapter CMTablesAdapter;
                if (m_TVTables.CMTables.TryGetValue(device, out CMTablesAdapter))
                {
                    List<int> tgList = new List<int>();
                    // Group numbers are listed in table order, and any duplicates are kept as they
                    // are.
                    trunkGroupMap.Add(device, tgList);

                    foreach (CMTables.TrunkGroupRow tgRow in CMTablesAdapter.TrunkGroup.Rows)
                    {
                        tgList.Add(tgRow.GroupNumber);
                    }
                }
            }
            return trunkGroupMap;
        }

        public Dictionary<string, List<int>> GetProjectRoutePatterns()
        {
            Dictionary<string, List<int>> routePatternMap = new Dictionary<string, List<int>>();
            foreach (string device in m_TVTables.CMTables.Keys)
            {
                CMTablesAdapter CMTablesAdapter;
                if (m_TVTables.CMTables.TryGetValue(device, out CMTablesAdapter))
                {
                    List<int> rpList = new List<int>();
                    routePatternMap.Add(device, rpList);

                    foreach (CMTables.RoutePatternRow rpRow in CMTablesAdapter.RoutePattern.Rows)
                    {
                        rpList.Add(rpRow.Route);
                    }
                }
            }
            return routePatternMap;
        }

        public Dictionary<string, List<int>> GetReferencedTrunkGroups()
        {
            Dictionary<string, List<int>> referencedTrunkGroupMap = new Dictionary<string, List<int>>();
            foreach (string device in m_TVTables.CMTables.Keys)
            {
                CMTablesAdapter CMTablesAdapter;
                if (m_TVTables.CMTables.TryGetValue(device, out CMTablesAdapter))
                {
                    List<int> referencedTGs = new List<int>();
                    referencedTrunkGroupMap.Add(device, referencedTGs);

                    // Route pattern array rows are reached through each route pattern's child
                    // rows. Each TGNumber is kept once, in the order first seen. For example, rows
                    // naming 4, 7, 4 give [4, 7].
                    foreach (CMTables.RoutePatternRow rpRow in CMTablesAdapter.RoutePattern.Rows)
                    {
                        foreach (CMTables.RoutePatternArrayDataRow rpaRow in rpRow.GetRoutePatternArrayDataRows())
                        {
                            if (!referencedTGs.Contains(rpaRow.TGNumber))
                            {
                                referencedTGs.Add(rpaRow.TGNumber);
                            }
                        }
                    }
                }
            }
            return referencedTrunkGroupMap;
        }

        public Dictionary<string, List<int>> GetReferencedRoutePatterns()
        {
            Dictionary<string, List<int>> referencedRPMap = new Dictionary<string, List<int>>();
            foreach (string device in m_TVTables.CMTables.Keys)
            {
                CMTablesAdapter CMTablesAdapter;
                if (m_TVTables.CMTables.TryGetValue(device, out CMTablesAdapter))
                {
                    List<int> referencedRPs = new List<int>();
                    // Route pattern numbers are gathered from the AAR and ARS analysis tables and
                    // from the 32 PGN columns of the partition table, all into one list per
                    // device.
                    referencedRPMap.Add(device, referencedRPs);

                    //from the AAR and ARS Analysis tables
                    foreach (CMTables.AarAnalysisRow aaRow in CMTablesAdapter.AarAnalysis)
                    {
                        int routePatternNumber = 0;
                        // Values that don't parse as an int, such as blank or text, are skipped,
                        // and repeats are dropped. For example, "12", "12" and "x" give [12].
                        if (int.TryParse(aaRow.RoutePattern, out routePatternNumber))
                            if (!referencedRPs.Contains(routePatternNumber))
                            {
                                referencedRPs.Add(routePatternNumber);
                            }
                    }

                    foreach (CMTables.ArsAnalysisRow arsRow in CMTablesAdapter.ArsAnalysis)
                    {
                        int routePatternNumber = 0;
                        if (int.TryParse(arsRow.RoutePattern, out routePatternNumber))
                            if (!referencedRPs.Contains(routePatternNumber))
                            {
                                referencedRPs.Add(routePatternNumber);
                            }
                    }

                    //from the Partition Table
                    foreach (CMTables.PartitionRouteTableRow pgRow in CMTablesAdapter.PartitionRouteTable)
                    {
                        // Each PGN column goes through the same parse-and-dedupe rule as the
                        // analysis tables, via ProcessPartitionTableField.
                        ProcessPartitionTableField(pgRow.PGN1, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN2, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN3, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN4, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN5, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN6, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN7, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN8, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN9, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN10, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN11, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN12, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN13, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN14, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN15, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN16, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN17, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN18, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN19, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN20, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN21, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN22, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN23, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN24, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN25, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN26, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN27, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN28, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN29, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN30, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN31, referencedRPs);
                        ProcessPartitionTableField(pgRow.PGN32, referencedRPs);
                    }
                }
            }
            return referencedRPMap;
        }

        private void ProcessPartitionTableField(string sValue, List<int> routePatternList)
        {
            int routePatternNumber = 0;
            // int.TryParse returns false for null or non-numeric text, so such fields add nothing.
            // Contains is a linear scan, and it keeps the list free of repeats.
            if (int.TryParse(sValue, out routePatternNumber))
                if (!routePatternList.Contains(routePatternNumber))
                {
                    routePatternList.Add(routePatternNumber);
                }
        }

        public Dictionary<string, List<DialplanAnalaysisTriplet>> GetDialplanAnalysisRows()
        {
            Dictionary<string, List<DialplanAnalaysisTriplet>> dialplanAnalysisMap = new Dictionary<string, List<DialplanAnalaysisTriplet>>();
            foreach (string device in m_TVTables.CMTables.Keys)
            {
                CMTablesAdapter CMTablesAdapter;
                if (m_TVTables.CMTables.TryGetValue(device, out CMTablesAdapter))
                {
                    List<DialplanAnalaysisTriplet> dpaList = new List<DialplanAnalaysisTriplet>();

                    //from the Dialplan Analysis Table
                    foreach (CMTables.DialplanAnalysisRow dpaRow in CMTablesAdapter.DialplanAnalysis)
                    {
                        // Each dial plan row's array rows come through the named relation and
                        // become one triplet each. The order is parent row first, then child row.
                        DataRow[] dpaArrayRows = dpaRow.GetChildRows("DialPlanAnalysis_DialPlanAnalysisArrayData_FK");
                        foreach (DataRow dpaArrayRow in dpaArrayRows)
                        {
                            CMTables.DialplanAnalysisArrayDataRow dpaArrayData = (CMTables.DialplanAnalysisArrayDataRow) dpaArrayRow;
                            dpaList.Add(new DialplanAnalaysisTriplet(dpaArrayData.DialedString, dpaArrayData.TotalLength, dpaArrayData.CallType));
                        }
                    }
                    // Unlike the other map builders, the list is added only after it is filled. A
                    // device with no dial plan rows still gets an empty list.
                    dialplanAnalysisMap.Add(device, dpaList);
                }
            }
            return dialplanAnalysisMap;
        }


        public void LoadFromFile(string filePath)
        {
            // The current contents of both DataSets are dropped before reading, so nothing from a
            // previous project survives into the loaded one.
            ClearDataset();
            string baseText;
            string tvText;
            TVProjectFile.ReadFile(filePath, out baseText, out tvText);
            // Constraints are off while both parts load, so rows can arrive before the rows they
            // refer to. Turning them back on checks the finished data and throws if it is
            // inconsistent.
            EnforceConstraints = false;
            XmlTextReader xr = new XmlTextReader(new StringReader(baseText));
            // A null XmlResolver stops the reader from resolving external resources that the
            // file's XML refers to.
            xr.XmlResolver = null;
            ReadXml(xr);
            m_TVTables.LoadFromText(tvText);
            EnforceConstraints = true;
            // Accepting changes on both sets makes the loaded state the baseline, so HasChanges is
            // false right after a load.
            AcceptChanges();
            m_TVTables.AcceptChanges();
        }

        public void SaveToFile(string filePath)
        {
            // Marks everything unchanged only once written, so a failed write leaves HasChanges true.
            TVProjectFile.WriteFile(filePath, this);
            AcceptChanges();
            m_TVTables.AcceptChanges();
        }
        
        public void SyncDatasetWithPVN()
        {
            m_TVTables.SyncDatasetWithPVN();
            // Only the TV tables are accepted here. Pending edits in the base tables still count
            // toward HasChanges.
            m_TVTables.AcceptChanges();
        }
        
        private void ClearTVDataset()
        {
            if (BoundForm != null)
            {
                // When the bound form belongs to another thread, Invoke runs this same method on
                // the form's thread and waits for it. On that second pass InvokeRequired is false,
                // so Clear runs there. With no bound form, Clear runs on the calling thread.
                if (BoundForm.InvokeRequired)
                {
                    ClearTVDatasetCallback cb = new ClearTVDatasetCallback(ClearTVDataset);
                    BoundForm.Invoke(cb, new object[] { });
                    return;
                }
            }
            Clear();
        }
        
        private readonly TVTables m_TVTables;

        /// <summary>
        /// Clear the TV dataset's tables - thread-safe where the dataset is bound to a WinForm.
        /// </summary>
        private delegate void ClearTVDatasetCallback();
    }

    /// <summary>
    /// Holds one dial plan array row, as built in GetDialplanAnalysisRows. All three values are
    /// fixed by the constructor and exposed read-only.
    /// </summary>
    public class DialplanAnalaysisTriplet
    {
        public string CallType
        {
            get { return m_callType; }
        }
        public string DialedString
        {
            get { return m_dialedString; }
        }
        public int TotalLength
        {
            get { return m_totalLength; }
        }

        /// <summary>
        /// The parameter order is dialed string, total length, then call type. This differs from
        /// the order of the properties.
        /// </summary>
        public DialplanAnalaysisTriplet(string dialedString, int totalLength, string callType)
        {
            m_dialedString = dialedString;
            m_totalLength = totalLength;
            m_callType = callType;
        }

        private string m_callType;
        private string m_dialedString;
        private int m_totalLength;
    }
}
