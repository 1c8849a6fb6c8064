/*
 * Describes a set of field ids read from text: hex base ids, a per-id instance count, and flags
 * for key and empty checks. AllFids expands the pairs into every concrete id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class FidData
    {
        private List<int> m_listFIDs = new List<int>();
        private List<int> m_listInstances = new List<int>();
        private bool m_bIsKey = false;
        private bool m_bCheckForEmpty = true;

        public bool IsKey { get { return m_bIsKey; } set { m_bIsKey = value; } }
        public bool CheckForEmpty { get { return m_bCheckForEmpty; } set { m_bCheckForEmpty = value; } }

        /// <summary>
        /// Splits on commas and parses each part as hex with no 0x prefix or spaces; ids are
        /// appended, so a second call adds to the first.
        /// </summary>
        public void SetFIDs(string sAllFIDs)
        {
            // Add the fid(s)
            string[] asFids = sAllFIDs.ToString().Split(',');
            for (int iFid = 0; iFid < asFids.Length; iFid++)
            {
                // Get the fid from hex text
                m_listFIDs.Add(int.Parse(asFids[iFid], System.Globalization.NumberStyles.AllowHexSpecifier));
            }
        }

        public List<int> FIDs { get { return m_listFIDs; } }

        /// <summary>
        /// Decimal counts parsed as short, each paired by position with an id; also appended, not
        /// replaced.
        /// </summary>
        public void SetInstances(string sAllInstances)
        {
            // Add the Instances
            string[] asInstances = sAllInstances.ToString().Split(',');
            for (int iInstance = 0; iInstance < asInstances.Length; iInstance++)
            {
                // Add the instances
                m_listInstances.Add(short.Parse(asInstances[iInstance]));
            }
        }

        public List<int> Instances { get { return m_listInstances; } }

        /// <summary>
        /// For id i, adds Instances[i] consecutive ids from the base: FIDs 100,200 with instances
        /// 2,1 give 0x100, 0x101, 0x200. A zero or negative count adds nothing, and Instances needs
        /// at least as many entries as FIDs.
        /// </summary>
        public List<int> AllFids()
        {
            List<int> liResults = new List<int>();
            for (int iFid = 0; iFid < m_listFIDs.Count(); iFid++)
            {
                for (int iInstance = 0; iInstance < m_listInstances[iFid]; iInstance++)
                {
                    liResults.Add(m_listFIDs[iFid] + iInstance);
                }
            }
            return liResults;
        }

        /// <summary>
        /// Sum of all counts; it matches the length of AllFids when the lists pair up and no count
        /// is negative.
        /// </summary>
        public int TotalInstances()
        {
            int iInstances = 0;
            foreach (int iInstance in m_listInstances)
            {
                iInstances += iInstance;
            }
            return iInstances;
        }
    }
}
