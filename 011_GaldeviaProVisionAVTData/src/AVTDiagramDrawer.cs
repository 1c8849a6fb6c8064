using System;
using System.ComponentModel;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.AVT.Data
{
    /// <summary>
    /// Draws the ASCI pages: the network, its sub-networks, a page per session or communication
    /// manager (with its LHNR page) and the acronyms. BaseDiagramDrawer drives the Visio session
    /// around them.
    /// </summary>
    public class AVTDiagramDrawer : BaseDiagramDrawer
    {
        private AVTDataTables.NodesRow mRootNode;

        private List<string> mUnknownIpList = null;

        public List<string> UnknownIpList { get => mUnknownIpList; set => mUnknownIpList = value; }

        internal AVTDataSet AVTDataset
        {
            get { return (AVTDataSet) mDataset; }
        }

        internal AVTDataTables.NodesRow RootNode
        {
            get { return mRootNode; }
        }

        public AVTDiagramDrawer()
        {
        }

        public AVTDiagramDrawer(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Actually invokes the draw method One can customize case by case the diagrams to be drawn.
        /// For eg: if we want SRV alone object to be drawn we would call SRV page draw else
        /// </summary>
        protected override void OnDraw()
        {
            //Collects the IPs which are not available in the extracted configuration inputs
            mUnknownIpList = new List<string>();
            AVTDiagramPages.ASCIDiagramPage.Draw(this);
            AVTDiagramPages.SubNetworkDiagramPage.Draw(this);

            ReportProgress(35, "Drawing ASCI diagram...,");

            // Each session manager and communication manager found among the nodes gets its own
            // server page; mRootNode must be set first because the page reads it through RootNode.
            foreach (AVTDataTables.SessionManagerRow row in AVTDataset.AVTables.SessionManager.Rows)
            {
                AVTDataTables.NodesRow node = null;
                node = AVTDataset.AVTables.Nodes.FindByIPAddress(row.IPAddress);
                if (node != null)
                {
                    mRootNode = node;
                    AVTDiagramPages.ASMDiagramPage.Draw(this);
                    //draw page for LHNR page
                    Dictionary<string, int> lhnrRow = new Dictionary<string, int>();
                    lhnrRow = AVTDataset.GetLHNRrows(row.IPAddress);
                    // The name-resolution page is drawn only when this server has at least one
                    // LHNR entry, and it also uses the root node set just above.
                    if (lhnrRow != null && lhnrRow.Count > 0)
                    {
                        AVTDiagramPages.LHNRDiagramPage.Draw(this);
                    }
                }
            }


            foreach (AVTDataTables.CommunicationManagerRow row in AVTDataset.AVTables.CommunicationManager.Rows)
            {
                AVTDataTables.NodesRow node = null;
                node = AVTDataset.AVTables.Nodes.FindByIPAddress(row.IPAddress);
                if (node != null)
                {
                    mRootNode = node;
                    AVTDiagramPages.ASMDiagramPage.Draw(this);
                    //draw page for LHNR page
                    Dictionary<string, int> lhnrRow = new Dictionary<string, int>();
                    lhnrRow = AVTDataset.GetLHNRrows(row.IPAddress);
                    if (lhnrRow != null && lhnrRow.Count > 0)
                    {
                        AVTDiagramPages.LHNRDiagramPage.Draw(this);
                    }
                }
            }


            AVTDiagramPages.AcronymsTablePage.Draw(this);
        }
    }
}
