/*
 * Serves hardware-view diagram data. OnLoad builds a CMTablesAdapter from the configured path and
 * loads the companion HVDataSet from it. The public Get methods then scan the adapter's typed
 * tables to answer per-location questions about cabinets, media gateways, survivable processors,
 * platform options and board ports. Every query reads m_cmTables, which only OnLoad assigns, so
 * queries must run after loading. Callers store the selection state (selected locations, server,
 * main site) here, and HVDiagramDrawer reads the locations and main site back. GetPNPortInfo
 * combines the cabinet and media gateway queries with the ListConfigurationAll table to group and
 * sort board rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonData;
using DS = Galdevia.ProVision.Common.CommonDiagramData.CMTables;

namespace Galdevia.ProVision.HV.Data
{
    public class HVDiagramDataset : BaseDiagramDataset
    {
        #region fields
        /// <summary>
        /// Assigned only in OnLoad; until then every table query below dereferences null.
        /// </summary>
        private CMTablesAdapter m_cmTables;
        private HVDataSet hds;
        /// <summary>
        /// Holds -1 until a caller sets MainSiteLocation, so the drawer's main-site comparison
        /// fails for every real location number.
        /// </summary>
        private int mainSite = -1;
        List<int> selectedLocations;
        private string m_selectedServer;
        #endregion

        #region constructors
        public HVDiagramDataset() : base()
        {
            // The HVDataSet is created at construction, bound to this dataset, so ExtendedTables
            // and HVDataSet are non-null before OnLoad runs.
            hds = new HVDataSet(this);
        }

        /// <summary>
        /// With both constructors present, a call with no arguments binds to the parameterless one,
        /// because C# prefers an overload that needs no default arguments.
        /// </summary>
        public HVDiagramDataset(string id = "", string path = "") : base()
        {
            hds = new HVDataSet(this);
        }

        #endregion constructors
        #region properties

        public override BaseDiagramConfig Config
        {
            get { return HVConfig.Instance; }
        }

        public override bool HasRelevantData
        {
            get { return true; }
        }
        public List<int> SelectedLocations
        {
            get { return selectedLocations; }
            set { selectedLocations = value; }
        }

        public string SelectedServer
        {
            get { return m_selectedServer; }
            set { m_selectedServer = value; }
        }
        public int MainSiteLocation
        {
            get { return mainSite; }
            set { mainSite = value; }
        }

        public override DataSet ExtendedTables
        {
            get { return hds; }
        }
        public HVDataSet HVDataSet
        {
            get { return hds; }
        }
        #endregion

        public List<int> GetESSLocations()
        {
            List<int> essLocations = new List<int>();
            // A processor whose Type contains "ess" in any letter case counts. One whose network
            // region has no IPNetworkRegion row is skipped. Processors sharing a location add that
            // location once each, so the list can hold duplicates.
            foreach (DS.SurvivableProcessorRow row in m_cmTables.SurvivableProcessor)
            {
                if (row.Type.ToLower().Contains("ess"))
                {
                    DS.ipNetworkRegionRow ipNetworkRegionRow = m_cmTables.IPNetworkRegion.FindByRegion(row.NetworkRegion);
                    if (ipNetworkRegionRow != null)
                    {
                        essLocations.Add(ipNetworkRegionRow.Location);
                    }
                }
            }

            return essLocations;
        }

        public List<int> GetLSPLocations()
        {
            List<int> lspLocations = new List<int>();
            // Same scan as GetESSLocations but matching "lsp" case-insensitively; duplicates and
            // unmatched regions are handled the same way.
            foreach (DS.SurvivableProcessorRow row in m_cmTables.SurvivableProcessor)
            {
                if (row.Type.ToLower().Contains("lsp"))
                {
                    DS.ipNetworkRegionRow ipNetworkRegionRow = m_cmTables.IPNetworkRegion.FindByRegion(row.NetworkRegion);
                    if (ipNetworkRegionRow != null)
                    {
                        lspLocations.Add(ipNetworkRegionRow.Location);
                    }
                }
            }

            return lspLocations;
        }

        public List<DS.CircuitPacksSlotRow> GetCabinetCircuitPacks(int cabinetNumber, string carrier)
        {
            List<DS.CircuitPacksSlotRow> circuitPacksList = new List<DS.CircuitPacksSlotRow>();
            // Returns an empty list when the cabinet is absent or no carrier row has exactly this
            // carrier string, since == is case-sensitive. Otherwise it returns a new list holding
            // all slot rows of the first matching carrier.
            DS.CircuitPacksRow cp = m_cmTables.CircuitPacks.FindByCabinetNumber(cabinetNumber);
            if (cp == null)
            {
                return circuitPacksList;
            }

            DS.CircuitPacksCarrierRow[] cpCarrierRows = cp.GetCircuitPacksCarrierRows();
            DS.CircuitPacksCarrierRow cpCarrierRow = null;
            foreach (DS.CircuitPacksCarrierRow row in cpCarrierRows)
            {
                if (row.Carrier == carrier)
                {
                    cpCarrierRow = row;
                    break;
                }
            }
            if (cpCarrierRow != null)
            {
                circuitPacksList = new List<DS.CircuitPacksSlotRow>(cpCarrierRow.GetCircuitPacksSlotRows());
            }

            return circuitPacksList;
        }
        public List<DS.SystemParametersCustomerOptionsRow> GetLocationPlatform(int location)
        {
            List<DS.SystemParametersCustomerOptionsRow> plist = new List<DS.SystemParametersCustomerOptionsRow>();
            foreach (DS.SystemParametersCustomerOptionsRow row in m_cmTables.SystemParametersCustomerOptions)
            {
                if (row.Location == location)
                {
                    plist.Add(row);
                }
            }

            return plist;
        }

        public DS.SystemParametersCustomerOptionsRow GetSystemPlatform()
        {
            // Returns the first customer-options row in table order, or null when the table is
            // empty; the two IsXRequired methods rely on that null.
            DS.SystemParametersCustomerOptionsRow row = null;
            foreach (DS.SystemParametersCustomerOptionsRow r in m_cmTables.SystemParametersCustomerOptions)
            {
                row = r;
                break;
            }

            return row;
        }

        public DS.DisplayCapacityRow GetDisplayCapacity()
        {
            // First DisplayCapacity row, or null for an empty table.
            DS.DisplayCapacityRow row = null;
            foreach (DS.DisplayCapacityRow r in m_cmTables.DisplayCapacity)
            {
                row = r;
                break;
            }

            return row;
        }

        public List<DS.CabinetRow> GetLocationCabinets(int location)
        {
            List<DS.CabinetRow> cabs = new List<DS.CabinetRow>();
            foreach (DS.CabinetRow row in m_cmTables.Cabinet)
            {
                if (row.Location == location)
                {
                    cabs.Add(row);
                }
            }

            return cabs;
        }

        public List<DS.MediaGatewayRow> GetLocationMediaGateways(int location)
        {
            List<DS.MediaGatewayRow> mediaGateways = new List<DS.MediaGatewayRow>();
            foreach (DS.MediaGatewayRow row in m_cmTables.MediaGateway)
            {
                if (row.Location == location)
                {
                    mediaGateways.Add(row);
                }
            }

            return mediaGateways;
        }
        public List<DS.LocationsRow> GetSwitchLocationsData()
        {
            List<DS.LocationsRow> locs = new List<DS.LocationsRow>();
            foreach (DS.LocationsRow row in m_cmTables.Locations)
            {
                locs.Add(row);
            }

            return locs;
        }
        public List<int> GetSwitchLocations()
        {
            List<int> switchLocationList = new List<int>();
            foreach (DS.LocationsRow row in this.m_cmTables.Locations)
            {
                switchLocationList.Add(row.Number);
            }

            return switchLocationList;
        }

        public string GetLocationName(int location)
        {
            // A matching location with an empty name yields "X". A location number with no row
            // yields string.Empty, so callers can tell "unnamed" from "unknown".
            foreach (DS.LocationsRow row in m_cmTables.Locations)
            {
                if (row.Number == location)
                {
                    if (row.Name != string.Empty)
                    {
                        return row.Name;
                    }
                    else
                    {
                        return "X";
                    }
                }
            }

            return string.Empty;
        }
        public System.Collections.ArrayList GetPNPortInfo(int location)
        {
            System.Collections.ArrayList portInfoArray = new System.Collections.ArrayList();
            List<DS.CabinetRow> cabinets = GetLocationCabinets(location);
            System.Collections.ArrayList cabinetPNs = new System.Collections.ArrayList();
            // The PN strings from all cabinets go into one list. Only a carrier equal to the
            // carrier just before it is dropped, so duplicates across cabinets or across
            // non-adjacent carriers remain.
            foreach (DS.CabinetRow cabinetRow in cabinets)
            {
                // The PN columns are read only when at least one carrier PN is non-null, and a
                // null carrier PN is treated as empty; reading a null typed column would throw.
                if (!cabinetRow.IsCarrierA_PNNull() | !cabinetRow.IsCarrierB_PNNull() | !cabinetRow.IsCarrierC_PNNull() | !cabinetRow.IsCarrierD_PNNull() | !cabinetRow.IsCarrierE_PNNull())
                {
                    string pnA = cabinetRow.IsCarrierA_PNNull() ? string.Empty : cabinetRow.CarrierA_PN;
                    string pnB = cabinetRow.IsCarrierB_PNNull() ? string.Empty : cabinetRow.CarrierB_PN;
                    string pnC = cabinetRow.IsCarrierC_PNNull() ? string.Empty : cabinetRow.CarrierC_PN;
                    string pnD = cabinetRow.IsCarrierD_PNNull() ? string.Empty : cabinetRow.CarrierD_PN;
                    string pnE = cabinetRow.IsCarrierE_PNNull() ? string.Empty : cabinetRow.CarrierE_PN;
                    if (pnA != string.Empty)
                        cabinetPNs.Add(pnA);
                    // Worked example: A="P1", B="P1", C="P2" adds P1 then P2. But A="P1", B="",
                    // C="P1" adds P1 twice, because C is compared only with the empty B.
                    if (pnB != string.Empty && pnA != pnB)
                        cabinetPNs.Add(pnB);
                    if (pnC != string.Empty && pnB != pnC)
                        cabinetPNs.Add(pnC);
                    if (pnD != string.Empty && pnC != pnD)
                        cabinetPNs.Add(pnD);
                    if (pnE != string.Empty && pnD != pnE)
                        cabinetPNs.Add(pnE);
                }

            }
            System.Collections.Generic.List<DS.MediaGatewayRow> mgs = GetLocationMediaGateways(location);
            System.Collections.ArrayList mediaGateways = new System.Collections.ArrayList();
            foreach (DS.MediaGatewayRow mgRow in mgs)
            {
                // Gateway numbers are stored as strings and turned back into integers when the
                // boards are matched below.
                mediaGateways.Add(mgRow.Number.ToString());
            }
            System.Collections.IEnumerator cabEnum, mgEnum;
            cabEnum = cabinetPNs.GetEnumerator();
            mgEnum = mediaGateways.GetEnumerator();
            char[] delimiter = { 'V' };
            string[] boardInfo;
            int mg;
            List<DS.ListConfigurationAllRow> cabinetBoards = new List<DS.ListConfigurationAllRow>();
            List<DS.ListConfigurationAllRow> mediaGatewayBoards = new List<DS.ListConfigurationAllRow>();
            // Each configuration row that is not "no board" is sorted by its board number. Numbers
            // without a V are tested against cabinet PNs, numbers with a V against media gateway
            // numbers, and a row that matches nothing is dropped.
            foreach (DS.ListConfigurationAllRow r in m_cmTables.ListConfigurationAll)
            {
                if ((r.Vintage != "no board") && !(r.BoardNumber.Contains("V")))
                {
                    string cloc;
                    // Reset rewinds the shared enumerator, so every configuration row is tested
                    // against the full PN list and joins at most one group because of the break.
                    cabEnum.Reset();
                    while (cabEnum.MoveNext())
                    {
                        cloc = (string)cabEnum.Current;
                        // The board number must begin with the PN minus its first two characters.
                        if (r.BoardNumber.StartsWith(cloc.Substring(2)))
                        {
                            cabinetBoards.Add(r);
                            break;
                        }
                    }
                }
                else if (r.BoardNumber.Contains("V") && r.Vintage != "no board")
                {
                    // Example: board number "3V2" splits into "3" and "2", and the row is kept
                    // when a gateway at this location has number 3. A part before the first V that
                    // is not an integer makes Convert.ToInt32 throw.
                    boardInfo = r.BoardNumber.Split(delimiter);
                    mgEnum.Reset();
                    while (mgEnum.MoveNext())
                    {
                        mg = Convert.ToInt32(mgEnum.Current);
                        if (mg == Convert.ToInt32(boardInfo[0]))
                        {
                            mediaGatewayBoards.Add(r);
                            break;
                        }
                    }
                }


            }
            cabinetBoards.Sort(ComparebyPort);
            mediaGatewayBoards.Sort(ComparebyPort);
            // The result always has two elements: index 0 is the sorted cabinet board list and
            // index 1 the sorted media gateway board list, either possibly empty.
            portInfoArray.Add(cabinetBoards);
            portInfoArray.Add(mediaGatewayBoards);
            return portInfoArray;

        }
        public bool IsMediaServerSelectionRequired()
        {
            bool result = false;
            DS.SystemParametersCustomerOptionsRow row = GetSystemPlatform();
            if (row != null)
            {
                // Only these platform codes need a media server choice. With no customer-options
                // row the answer is false.
                switch (row.Platform)
                {
                    case 4:
                    case 5:
                    case 6:
                    case 8:
                    case 12:
                    case 25:
                    case 28:
                        result = true;
                        break;
                    default:
                        break;
                }
            }

            return result;

        }
        public bool IsMainSiteLocationSelectionRequired()
        {
            bool result = false;
            DS.SystemParametersCustomerOptionsRow row = GetSystemPlatform();
            if (row != null)
            {
                // Only a value equal to "y" after lower-casing counts: "Y" gives true, "yes" gives
                // false.
                if(row.MultiLocation.ToLower().Equals("y"))
                result = true;
            }

            return result;
        }
        #region privates

        /// <summary>
        /// Sort order for board rows: empty board numbers come first, the rest use
        /// string.CompareTo, so "10" sorts before "2".
        /// </summary>
        private static int ComparebyPort(DS.ListConfigurationAllRow x, DS.ListConfigurationAllRow y)
        {
            if (x.BoardNumber == String.Empty)
            {
                if (y.BoardNumber == String.Empty)
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (y.BoardNumber == string.Empty)
                    return 1;
                else
                {
                    return x.BoardNumber.CompareTo(y.BoardNumber);
                }

            }
        }

        protected override void OnLoad()
        {
            // The adapter must exist and the config path must be set on hds before hds.Load, which
            // receives the adapter.
            m_cmTables = new CMTablesAdapter(mConfigPath);
            hds.m_configPath = mConfigPath;            
            hds.Load(HVConfig.Instance.CapacityConfig, m_cmTables);
        }

        #endregion
    }
}
