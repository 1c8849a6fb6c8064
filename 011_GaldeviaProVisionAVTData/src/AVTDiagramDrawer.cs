using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDataComponents.AcronymExpander;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.DocStencil;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using Galdevia.ProVision.Visio;
using Document = Galdevia.ProVision.Visio.Document;

namespace Galdevia.ProVision.AVT.Data
{
    /// <summary>
    /// Drives one Visio session: opens Visio, creates the document from the template, docks the
    /// stencil, draws every page, then shows Visio or quits it.
    /// </summary>
    public class AVTDiagramDrawer : Component
    {
        private const int VISIO_VERSION_MIN = 11; //version 2003
        private const int VISIO_VERSION_2013 = 15;
        private const string VISIO_VERSION_DISPLAY_MIN = "2003";


        private BaseAVTDataSet mDataset;
        /// <summary>
        /// Serialises Draw calls so two drawings never share the Visio instance, root node or
        /// dataset at once.
        /// </summary>
        private object mDrawLock = new Object();

        protected InvisibleApp mVisio;
        protected Document mDocument;
        protected Document mStencil;
        private bool mCancelled;
        private AVTDataTables.NodesRow mRootNode;
        private string mXmlExt = ".vdx";

        /// <summary>
        /// we set this value when we check for the visio version while load on `OpenVisio method
        /// </summary>
        private bool mVersion15 = false;

        private List<string> mUnknownIpList = null;

        public bool Cancelled
        {
            get { return mCancelled; }
        }

        public Masters Masters
        {
            get { return (mStencil == null) ? null : mStencil.Masters; }
        }

        public List<string> UnknownIpList { get => mUnknownIpList; set => mUnknownIpList = value; }

        internal Pages Pages
        {
            get { return (mDocument == null) ? null : mDocument.Pages; }
        }

        internal AVTDataSet AVTDataset
        {
            get { return (AVTDataSet) mDataset; }
        }

        internal AVTDataTables.NodesRow RootNode
        {
            get { return mRootNode; }
        }

        public bool Version2013
        {
            get { return mVersion15; }
        }

        /// <summary>
        /// Getter for the Xml extention of the visio file
        /// </summary>
        /// <returns></returns>
        public string XmlExt
        {
            get { return this.mXmlExt; }
        }

        public AVTDiagramDrawer()
        {
            InitializeComponent();
        }

        public AVTDiagramDrawer(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// this method is initiating function
        /// </summary>
        /// <param name="dataset"></param>
        public void Draw(BaseAVTDataSet dataset)
        {
            lock (mDrawLock)
            {
                // Reset on every run, so a Cancel from an earlier drawing does not stop this one.
                mCancelled = false;
                mDataset = dataset;
                try
                {
                    DrawVisioDiagram();
                }
                catch (Exception e)
                {
                    // Drawing errors are logged instead of thrown; the final status then comes
                    // from the dataset's process errors, so an exception reports "failed" only if
                    // logging records it there.
                    LogEvent(Severity.Error, "An error occurred whilst drawing the diagram: {0}", e.Message.Trim());
                }
                finally
                {
                    // Runs even after an exception, so a hidden Visio process is never left
                    // running when drawing stops part way.
                    ShowOrQuitVisio();
                }
                string drawResult = mCancelled ? "cancelled" : (AVTDataset.HasProcessErrors ? "failed" : "complete");
                ReportProgress(100, "Visio diagram {0}", drawResult);

            }
        }

        public void Cancel()
        {
            mCancelled = true;
        }

        public void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                try
                {
                    // Errors thrown by a subscriber are logged and swallowed so that a faulty
                    // progress handler cannot stop the drawing.
                    ProgressChanged(this, new ProgressChangedEventArgs(progressValue, String.Format(progressInfo, args)));
                }
                catch (Exception e)
                {
                    LogEvent(Severity.Error, "Error occurred when updating progress. {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Actually invokes the draw method One can customize case by case the diagrams to be drawn.
        /// For eg: if we want SRV alone object to be drawn we would call SRV page draw else
        /// </summary>
        protected void OnDraw()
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


        /// <summary>
        /// Invoke the draw method
        /// </summary>
        private void DrawVisioDiagram()
        {
            // The step order matters: the document and stencil both need the Visio instance, and
            // every step is skipped once Cancelled is set.
            OpenVisio(0);
            CreateVisioDocument(10);
            OpenVisioStencilDocument(25);

            ReportProgress(100, "Visio document created");

            OnDraw(); //Do the actual drawing based on the customized pages we want draw

            // After a cancel the pages may be incomplete, so the first page is left in place and
            // the window is not switched.
            if (!mCancelled)
            {
                // Removes the first page of the new document, which exists before any drawing, and
                // then shows the page that now comes first.
                mDocument.Pages[1].Delete(1);
                mVisio.ActiveWindow.Page = mDocument.Pages[1];
            }
        }

        /// <summary>
        /// OpenVisio method takes care of opening the visio apllication and checks its version
        /// </summary>
        /// <param name="progress"></param>
        private void OpenVisio(int progress)
        {
            if (!mCancelled)
            {
                ReportProgress(progress, "Opening Visio...");
                try
                {
                    mVisio = new InvisibleApp();
                }
                catch
                {
                    // Any failure to start the COM application is reported as Visio not being
                    // installed; the original exception is dropped.
                    throw new InvalidOperationException("Failed to open Visio. Please make sure that Visio is installed.");
                }
                // The Visio version string parses as a .NET Version, so "15.0" gives Major 15 and
                // so the newer format.
                Version visioVer = new Version(mVisio.Version);
                // Majors below 11 are rejected; 15 and up switch the file extension from .vdx to
                // .vsdx.
                if (visioVer.Major < VISIO_VERSION_MIN)
                {
                    throw new NotSupportedException(String.Format("Visio {0} or a later version is required to be installed.", VISIO_VERSION_DISPLAY_MIN));
                }
                else if (visioVer.Major >= VISIO_VERSION_2013)
                {
                    this.mVersion15 = true;
                    mXmlExt = ".vsdx";
                }
            }
        }

        /// <summary>
        /// Opens the visio stencil object which would give access to fetch the shapes by name
        /// </summary>
        /// <param name="progress"></param>
        private void OpenVisioStencilDocument(int progress)
        {
            if (!mCancelled)
            {
                ReportProgress(progress, "Opening Visio stencil document...");
                try
                {
                    // Docked opening makes the stencil masters available to the pages through the
                    // Masters property.
                    mStencil = mVisio.Documents.OpenEx(
                        AVTDataset.Config.DefaultVisioStencil,
                        VisOpenSaveArgs.visOpenDocked
                    );
                }
                catch (Exception e)
                {
                    throw new FileLoadException(String.Format("Failed to load the specified Visio Stencil document: {0}. {1}", Path.GetFileName(AVTDataset.Config.DefaultVisioStencil), e.Message.Trim()));
                }
            }
        }

        /// <summary>
        /// Creates the document from the configured Visio template
        /// </summary>
        /// <param name="progress"></param>
        private void CreateVisioDocument(int progress)
        {
            if (!mCancelled)
            {
                ReportProgress(progress, "Creating Visio document...");
                try
                {
                    mDocument = mVisio.Documents.Add(AVTDataset.Config.DefaultVisioTemplate);
                }
                catch (Exception e)
                {
                    throw new FileLoadException(String.Format("Failed to create a Visio document using the specified template: {0}. {1}", Path.GetFileName(AVTDataset.Config.DefaultVisioTemplate), e.Message.Trim()));
                }
            }
        }

        /// <summary>
        /// Actives the visio document, closes the visio if any error occurred
        /// </summary>
        private void ShowOrQuitVisio()
        {
            if (mVisio != null)
            {
                bool quitVisio = true;
                // Visio becomes visible only after a clean, uncancelled run; in every other case,
                // including failing to show it, the instance is quit.
                if (!mCancelled && !AVTDataset.HasProcessErrors)
                {
                    try
                    {
                        mVisio.Visible = true;
                        quitVisio = false;
                    }
                    catch (Exception e)
                    {
                        LogEvent(Severity.Error, "Failed to show Visio. {0}", e.Message);
                    }
                }

                if (quitVisio)
                {
                    try
                    {
                        // Marking the document as saved lets Quit close without asking the user to
                        // save an unwanted diagram.
                        if (mDocument != null)
                            mDocument.Saved = true; // Prevents the save document dialog from appearing
                        mVisio.Quit();
                    }
                    catch (Exception e)
                    {
                        LogEvent(Severity.Error, "Failed to quit Visio. {0}", e.Message);
                    }
                    // Cleared even when Quit fails, so a later call never reuses this instance.
                    mVisio = null;
                }
            }
        }

        protected virtual void LogEvent(Severity severity, string message, params object[] args)
        {
            // Log entries are written to the dataset, which is also where HasProcessErrors is read
            // to set the final status.
            AVTDataset.Log(severity, message, args);
        }

        /// <summary>
        /// Components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
