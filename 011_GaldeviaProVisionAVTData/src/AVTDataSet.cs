/*
 * Wraps the AVT table set and answers lookups over it for the diagram pages. The tables are
 * created in the constructors and filled from an XML path in OnLoad, and every query then scans
 * their rows in table order. Nodes are matched either by their own IPAddress or by a
 * pipe-terminated NicIPs string, searched for "ip|". Session managers link to system managers
 * through PrimarySMGR, and LHNR rows link to their node through ParentNodeIP.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.AVT.Data
{
    public class AVTDataSet : BaseAVTDataSet
    {
        /// <summary>
        /// The single table set shared by all queries; it is created once per instance, so every
        /// call reads the rows that the last load produced.
        /// </summary>
        private readonly AVTDataTables mAVTables;
        private List<string> selectedSMGRs;

        public override BaseDiagramConfig Config
        {
            get { return AVTConfig.Instance;}
        }

        public override bool HasRelevantData
        {
            // Reports false whenever the Nodes table is empty, regardless of what the other tables
            // hold.
            get { return mAVTables.Nodes.Count > 0; }
        }

        //overriding as this property need to return a DataSet type
        public override DataSet ExtendedTables
        {
            get { return mAVTables; }
        }


        public AVTDataTables AVTables
        {
            get { return mAVTables; }
        }

        public List<string> SelectedSMGRs { get => selectedSMGRs; set => selectedSMGRs = value; }

        public AVTDataSet()
        {
            mAVTables = new AVTDataTables(this);
        }

        public AVTDataSet(string id ="", string path = "")
        {
            mAVTables = new AVTDataTables(this);
        }

        protected override void OnLoad(string mXmlPath)
        {
            // Loading is delegated entirely to the table set, so the queries only ever see rows
            // that this load placed in the tables.
            AVTables.Load(mXmlPath);
        }

        /// <summary>
        /// Returns the IP addresses of all System Managers
        /// </summary>
        /// <returns></returns>
        public List<string> GetSMGRs()
        {
            // Keeps table order and any duplicate addresses, because no filtering is applied.
            List<string> smgrList = new List<string>();
            foreach (AVTDataTables.SystemManagerRow row in AVTables.SystemManager.Rows)
            {
                smgrList.Add(row.IPAddress);
            }
            return smgrList;
        }

        /// <summary>
        /// Get Entitylink list
        /// </summary>
        /// <returns></returns>
        public List<string> GetEntityLinks()
        {
            List<string> entLnkList = new List<string>();
            foreach (AVTDataTables.EntityLinkRow row in AVTables.EntityLink.Rows)
            {
                entLnkList.Add(row.IPAddress);
            }
            return entLnkList;
        }

        /// <summary>
        /// Get session manager based upon the the passed System maanger
        /// </summary>
        /// <param name="smgr"></param>
        /// <returns></returns>
        public List<string> GetSessionManagers(string smgr)
        {
            List<string> smList = new List<string>();
            foreach (AVTDataTables.SessionManagerRow row in AVTables.SessionManager.Rows)
            {
                // Equals is an exact, case-sensitive match against the given address; NIC
                // addresses are not considered here, unlike in GetSessionManagerrows.
                if (row.PrimarySMGR.Equals(smgr))
                {
                    smList.Add(row.IPAddress);
                }
            }
            return smList;
        }

        /// <summary>
        ///Gets all secondary SMGrs
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllSecondarySystemManagers()
        {
            // Asks GetSecondarySystemManager once per system manager row and merges the answers.
            List<string> secondarySmList = new List<string>();

            foreach (AVTDataTables.SystemManagerRow row in AVTables.SystemManager.Rows)
            {
                string ipAddress = GetSecondarySystemManager(row.IPAddress);
                // Drops empty answers (standalone or unmatched) and repeats; if two system
                // managers both report secondary X, X is listed once.
                if (!String.IsNullOrEmpty(ipAddress) && !secondarySmList.Contains(ipAddress))
                {
                    secondarySmList.Add(ipAddress);
                }
            }

            return secondarySmList;
        }

        /// <summary>
        /// Get the Secondary session manager for the passed primary SMGR
        /// </summary>
        /// <param name="smgr"></param>
        /// <returns></returns>
        public string GetSecondarySystemManager(string smgr)
        {
            // Stays empty when no row matches, which callers treat as having no secondary.
            string secondarysmgr = string.Empty;
            foreach (AVTDataTables.SessionManagerRow row in AVTables.SessionManager.Rows)
            {
                if (row.PrimarySMGR.Equals(smgr))
                {
                    // Rows typed "standalone" in any letter case are skipped, and the first other
                    // matching row wins, even if its SecondarySMGR is itself blank.
                    if(String.Compare(row.SMGRType,"standalone", true) != 0)
                    {
                        return row.SecondarySMGR;
                    }
                }
            }
            return secondarysmgr;
        }

        /// <summary>
        /// Get sesssion manager rows for the given root node node
        /// </summary>
        /// <param name="smgr"></param>
        /// <returns></returns>
        public List<AVTDataTables.SessionManagerRow> GetSessionManagerrows(string smgr)
        {
            List<AVTDataTables.SessionManagerRow> smList = new List<AVTDataTables.SessionManagerRow>();
            // The node is looked up once so that session managers registered under any of its NIC
            // addresses can also be matched.
            AVTDataTables.NodesRow node = AVTables.Nodes.FindByIPAddress(smgr);
            foreach (AVTDataTables.SessionManagerRow row in AVTables.SessionManager.Rows)
            {
                if (row.PrimarySMGR.Equals(smgr))
                {
                    smList.Add(row);
                }
                else if (node != null && node.NicIPs.Contains(row.PrimarySMGR + "|"))
                {
                    smList.Add(row);
                }
            }
            return smList;
        }

        /// <summary>
        /// Get LHNR rows for the given ASM
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        public Dictionary<string,int> GetLHNRrows(string asm)
        {
            Dictionary<string,int> lhnrList = new Dictionary<string,int>();
            // Numbers distinct FQDNs in first-seen order; a repeated FQDN does not consume a
            // number.
            int key = 0;
            foreach (AVTDataTables.LHNRRow row in AVTables.LHNR.Rows)
            {
                if (row.ParentNodeIP == asm)
                {
                    if (!lhnrList.ContainsKey(row.FQDN))
                    {
                        // Rows with FQDNs a, b, a, c under this ASM yield a=0, b=1, c=2.
                        lhnrList.Add(row.FQDN, key);
                        key++;
                    }

                }
            }
            return lhnrList;
        }

        /// <summary>
        /// Get Notes row for the given passed IP address
        /// </summary>
        /// <param name="ipAdd"></param>
        /// <returns></returns>
        public AVTDataTables.NodesRow GetNodeforIP(string ipAdd)
        {
            AVTDataTables. NodesRow node = null;
            // The exact address match is tried first; the NIC scan runs only when it fails.
            node = AVTables.Nodes.FindByIPAddress(ipAdd);

            if (node == null)
            {
                foreach (AVTDataTables.NodesRow row in AVTables.Nodes.Rows)
                {
                    // The first node whose pipe-terminated NIC list contains the address wins; the
                    // result is null when none does.
                    if (row.NicIPs.Contains(ipAdd + "|"))
                    {
                        node = row;
                        break;
                    }
                }
            }

            return node;
        }

        
        /// <summary>
        /// validates for the LHNR existence for the given FQDN
        /// </summary>
        /// <param name="fqdn"></param>
        /// <returns></returns>
        public Boolean LHNRExists(string fqdn)
        {
            Boolean isexist = false;
            foreach (Object row in AVTables.LHNR.Rows)
            {
                // The FQDN match ignores letter case and does not consider the parent node.
                if (String.Compare(((AVTDataTables.LHNRRow)row).FQDN,fqdn,true)==0)
                {
                    isexist = true;
                    break;
                }
                
            }
            return isexist;
        }


        public List<String> FindRedirectingIPs(String parentIPAdd, String fqdn)
        {
            List<String> redIPlist = new List<String>();
            foreach (AVTDataTables.LHNRRow row in AVTables.LHNR.Rows)
            {
                // All three must hold: the FQDN matches ignoring case, the parent address matches
                // exactly, and the redirect address is not blank; repeated redirect addresses are
                // kept.
                if (String.Compare(row.FQDN, fqdn, true) == 0 && parentIPAdd.Equals(row.ParentNodeIP) && !String.IsNullOrWhiteSpace(row.RedirectedIP))
                {
                    redIPlist.Add(row.RedirectedIP);
                }
            }
            return redIPlist;
        }
    }
}
