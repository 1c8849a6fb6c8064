/*
 * Runs one Visio drawing of a diagram dataset under mDrawLock. Draw records the dataset and calls
 * DrawVisioDiagram, which opens an invisible Visio, checks its version, creates the document and
 * opens the stencil before handing over to the derived OnDraw. Each setup step first checks the
 * cancel flag. An exception from any step, OnDraw included, is logged into the dataset's event log
 * rather than thrown. ShowOrQuitVisio runs in a finally block, so after every run it uses that
 * flag and the logged errors to choose between showing Visio and closing it.
 */
using System;
using System.ComponentModel;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Visio;
using Document = Galdevia.ProVision.Visio.Document;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// Drives one Visio session: opens Visio, creates the document from the config's template,
    /// docks its stencil, lets the derived drawer draw its pages (OnDraw), then shows Visio or
    /// quits it.
    /// </summary>
    public abstract class BaseDiagramDrawer : Component
    {
        /// <summary>
        /// Compared with the major part of Visio's version string: below 11 OpenVisio throws, and
        /// from 15 up it switches to the newer XML extension.
        /// </summary>
        private const int VISIO_VERSION_MIN = 11; //version 2003
        private const int VISIO_VERSION_2013 = 15;
        private const string VISIO_VERSION_DISPLAY_MIN = "2003";

        /// <summary>
        /// Set by each Draw and used by every step and by LogEvent.
        /// </summary>
        protected BaseDiagramDataset mDataset;
        /// <summary>
        /// Serialises Draw calls so two drawings never share the Visio instance or dataset at once.
        /// </summary>
        private object mDrawLock = new Object();

        /// <summary>
        /// Set by OpenVisio; ShowOrQuitVisio clears it only when it quits Visio, so after a shown
        /// drawing it still points at the visible instance.
        /// </summary>
        protected InvisibleApp mVisio;
        protected Document mDocument;
        protected Document mStencil;
        /// <summary>
        /// Reset at the start of each Draw and set by Cancel, which takes no lock and so can be
        /// called while Draw holds mDrawLock; each setup step checks it before starting.
        /// </summary>
        private bool mCancelled;
        /// <summary>
        /// These start as .vdx and false; OpenVisio changes them only for version 15 or later and
        /// nothing sets them back, so the drawer keeps the newer values for later Draws.
        /// </summary>
        private string mXmlExt = ".vdx";
        private bool mVersion15 = false;

        public bool Cancelled
        {
            get { return mCancelled; }
        }

        public Masters Masters
        {
            get { return (mStencil == null) ? null : mStencil.Masters; }
        }

        internal Galdevia.ProVision.Visio.Pages Pages
        {
            get { return (mDocument == null) ? null : mDocument.Pages; }
        }

        internal BaseDiagramDataset Dataset
        {
            get { return mDataset; }
        }

        public bool Version2013
        {
            get { return mVersion15; }
        }

        /// <summary>
        /// The extension of Visio's XML format: .vdx, or .vsdx from Visio 2013 on.
        /// </summary>
        public string XmlExt
        {
            get { return this.mXmlExt; }
        }

        protected BaseDiagramDrawer()
        {
            InitializeComponent();
        }

        protected BaseDiagramDrawer(IContainer container)
        {
            // Adding the drawer to the container means that disposing the container also disposes
            // this drawer.
            container.Add(this);
            InitializeComponent();
        }

        public event ProgressChangedEventHandler ProgressChanged;

        public void Draw(BaseDiagramDataset dataset)
        {
            // Held for the whole drawing, including showing or quitting Visio and the final
            // progress report.
            lock (mDrawLock)
            {
                mCancelled = false;
                mDataset = dataset;
                try
                {
                    DrawVisioDiagram();
                }
                catch (Exception e)
                {
                    // Logged as an Error, which with the default HasProcessErrors makes
                    // ShowOrQuitVisio quit Visio instead of showing it; this catch runs before the
                    // finally.
                    LogEvent(Severity.Error, "An error occurred whilst drawing the diagram: {0}", e.Message.Trim());
                }
                finally
                {
                    ShowOrQuitVisio();
                }
                // Cancelled outranks failure: a cancelled run that also logged errors reports
                // "cancelled".
                string drawResult = mCancelled ? "cancelled" : (mDataset.HasProcessErrors ? "failed" : "complete");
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
                // A throwing handler is logged as an error instead of breaking the drawing, but
                // that error then makes the run count as failed.
                try
                {
                    ProgressChanged(this, new ProgressChangedEventArgs(progressValue, String.Format(progressInfo, args)));
                }
                catch (Exception e)
                {
                    LogEvent(Severity.Error, "Error occurred when updating progress. {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Draws the tool's pages into mDocument.
        /// </summary>
        protected abstract void OnDraw();

        private void DrawVisioDiagram()
        {
            // Progress values are 0, 10 and 25. Each step is skipped once cancelled, and a failure
            // throws to Draw, so later steps do not run.
            OpenVisio(0);
            CreateVisioDocument(10);
            OpenVisioStencilDocument(25);

            ReportProgress(100, "Visio document created");

            OnDraw();

            if (!mCancelled)
            {
                // Guarded by the cancel check because a cancel before CreateVisioDocument leaves
                // mDocument null; it removes the page at index 1, then shows the page now at that
                // index.
                mDocument.Pages[1].Delete(1);
                mVisio.ActiveWindow.Page = mDocument.Pages[1];
            }
        }

        private void OpenVisio(int progress)
        {
            if (!mCancelled)
            {
                ReportProgress(progress, "Opening Visio...");
                try
                {
                    // Any failure to create the application becomes one InvalidOperationException;
                    // the original exception is not kept.
                    mVisio = new InvisibleApp();
                }
                catch
                {
                    throw new InvalidOperationException("Failed to open Visio. Please make sure that Visio is installed.");
                }
                // Version needs at least major and minor parts, so a string without a dot throws
                // here and Draw logs it; "14.0" gives Major 14 and keeps .vdx, while "15.0" turns
                // on .vsdx.
                Version visioVer = new Version(mVisio.Version);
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

        private void OpenVisioStencilDocument(int progress)
        {
            if (!mCancelled)
            {
                ReportProgress(progress, "Opening Visio stencil document...");
                try
                {
                    // The stencil opens after the document, so a missing stencil file fails when
                    // Visio and the document already exist; ShowOrQuitVisio then quits without
                    // saving.
                    mStencil = mVisio.Documents.OpenEx(
                        mDataset.Config.DefaultVisioStencil,
                        VisOpenSaveArgs.visOpenDocked
                    );
                }
                catch (Exception e)
                {
                    throw new FileLoadException(String.Format("Failed to load the specified Visio Stencil document: {0}. {1}", Path.GetFileName(mDataset.Config.DefaultVisioStencil), e.Message.Trim()));
                }
            }
        }

        private void CreateVisioDocument(int progress)
        {
            if (!mCancelled)
            {
                ReportProgress(progress, "Creating Visio document...");
                try
                {
                    mDocument = mVisio.Documents.Add(mDataset.Config.DefaultVisioTemplate);
                }
                catch (Exception e)
                {
                    throw new FileLoadException(String.Format("Failed to create a Visio document using the specified template: {0}. {1}", Path.GetFileName(mDataset.Config.DefaultVisioTemplate), e.Message.Trim()));
                }
            }
        }

        /// <summary>
        /// Shows Visio after a clean, uncancelled run; otherwise quits it without saving.
        /// </summary>
        private void ShowOrQuitVisio()
        {
            if (mVisio != null)
            {
                bool quitVisio = true;
                // Warnings alone still let Visio be shown; a cancel or HasProcessErrors makes it
                // quit.
                if (!mCancelled && !mDataset.HasProcessErrors)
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
                        if (mDocument != null)
                            mDocument.Saved = true; // Prevents the save document dialog from appearing
                        mVisio.Quit();
                    }
                    catch (Exception e)
                    {
                        LogEvent(Severity.Error, "Failed to quit Visio. {0}", e.Message);
                    }
                    // Cleared even if Quit failed; mDocument and mStencil are not cleared.
                    mVisio = null;
                }
            }
        }

        protected virtual void LogEvent(Severity severity, string message, params object[] args)
        {
            // Logs go to the dataset of the current or last Draw.
            mDataset.Log(severity, message, args);
        }

        private System.ComponentModel.IContainer components;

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
