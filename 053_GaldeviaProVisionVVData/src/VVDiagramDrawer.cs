using System;
using System.ComponentModel;
using System.IO;

using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.VV.Data.Pages;

namespace Galdevia.ProVision.VV.Data
{
    /// <summary>
    /// This class handles visualization of VP XML output files.
    /// </summary>
    public class VVDiagramDrawer : BaseDiagramDrawer
    {
        #region Constants

        /// <summary>
        /// Batch size for temporary saves: after every 50 vectors the document is written out and
        /// its drawn pages removed.
        /// </summary>
        private const int MAX_TEMP_VECTORS = 50; // about 45 MB per temp file
        private const string PAGES_BEGIN = "<Pages>";
        private const string PAGES_END = "</Pages>";
        private const string PAGE_BEGIN = "<Page ID='";
        private const string PAGE_END = "</Page>";
        private const string VALUE_QUOTE = "'";

        #endregion Constants

        #region Fields

        private VVTables.VectorRow mVector;
        private System.ComponentModel.IContainer components;
        private readonly System.Collections.Specialized.StringCollection mTemporaryFiles = new System.Collections.Specialized.StringCollection();
        /// <summary>
        /// Starts at -1 and is reset to 0 by the header merge, so page IDs in the merged file run
        /// 0, 1, 2 in order across all batches.
        /// </summary>
        private int mNextPageID = -1;

        #endregion Fields

        #region Properties

        internal VVDataset Dataset
        {
            get { return (VVDataset)mDataset; }
        }

        internal VVTables.VectorRow Vector
        {
            get { return mVector; }
        }

        #endregion Properties

        #region Methods

        #region Lifetime methods
        
        /// <summary>
        /// Initializes a new instance of the VVDiagramDrawer and its associated datasource.
        /// </summary>
        public VVDiagramDrawer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the VVDiagramDrawer and its associated drawer.
        /// </summary>
        /// <param name="container">The parent container.</param>
        public VVDiagramDrawer(IContainer container)
            : base(container)
        {
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component container.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion Lifetime methods

        #region BaseDiagramDrawer members

        /// <summary>
        /// Draws the Vector Viewer diagrams.
        /// </summary>
        protected override void OnDraw()
        {
            // get vectors to iterate
            VVTables.VectorDataTable lVectors = Dataset.VVTables.Vector;

            VVTables.VectorRow[] lSelectedVectors;

            if (VVConfig.Instance.DrawAllVectors)
            {
                // Select() with no filter returns every row, in table order.
                lSelectedVectors = lVectors.Select() as VVTables.VectorRow[];
            }
            else
            {
                lSelectedVectors = 
                    BaseDiagramDataset.GetSelectedRows(lVectors, lVectors.SelectedColumn) as VVTables.VectorRow[];
            }

            // check if need to save temp drawings to work around Visio limitations
            bool lSaveTemp = (lSelectedVectors.Length > 65);

            if (lSaveTemp)
            {
                // delete the previously created temporary files
                BaseConfig.DeleteFile(VVConfig.Instance.TemporaryDiagramsPath);
                mTemporaryFiles.Clear();

                // Every master is dropped on page 1 so that each temporary file holds every master
                // and the same master list; later files can then contribute only their pages.
                InsertAllMasters();
            }

            // iterate over each vector
            for (int lIndex = 0; !Cancelled && lIndex < lSelectedVectors.Length; lIndex++)
            {
                // calculate progress
                int lPercentComplete = 100 * lIndex / lSelectedVectors.Length;

                mVector = lSelectedVectors[lIndex];

                // report progress
                ReportProgress(lPercentComplete, "Drawing vector {0}...", mVector.Number);

                // draw pages or vectors
                switch (VVConfig.Instance.Layout)
                {
                    case Layout.SinglePage:
                        SingleVectorFlowchartPage.Draw(this);
                        break;
                    case Layout.MultiLetterPage:
                    case Layout.MultiA4Page:
                        MultiPrintPageFlowchartPage.Draw(this);
                        break;
                }

                // check if need to save temp diagram
                if (lSaveTemp)
                {
                    int lLeftoverVectors;

                    // The remainder is 0 after every 50th vector; the check below also saves the
                    // last, partial batch, for example vectors 101 to 120 of 120.
                    Math.DivRem(lIndex + 1, MAX_TEMP_VECTORS, out lLeftoverVectors);

                    // if MAX_TEMP_VECTORS were drawn
                    if (lLeftoverVectors == 0 || lIndex + 1 == lSelectedVectors.Length)
                    {
                        ReportProgress(lPercentComplete, "Saving temporary document...");

                        SaveXmlDocument();
                    }
                }
            }

            // check if was doing save temp diagrams
            if (lSaveTemp)
            {
                ReportProgress(100, "Temporary documents are saved.");
                // If the user cancels, the drawn pages stay in temporary files and are not merged.
                MergeXmlDocuments();
            }
        }

        #endregion BaseDiagramDrawer members

        #region Private methods

        /// <summary>
        /// Inserts all masters in the temporary document N.
        /// </summary>
        private void InsertAllMasters()
        {
            // Visio collections are 1-based; each master is dropped at a different height so none
            // overlap.
            for (int lCounter = 1; lCounter <= mStencil.Masters.Count; lCounter++)
            {
                mDocument.Pages[1].Drop(mStencil.Masters[lCounter], 0, lCounter);
            }

            mDocument.Pages[1].ResizeToFitContents();
        }

        /// <summary>
        /// Saves a temporary diagram.
        /// </summary>
        private void SaveXmlDocument()
        {
            if (!Cancelled)
            {
                // Page 1 holds only the masters and is kept across batches, so it is made active
                // before saving.
                mVisio.ActiveWindow.Page = mDocument.Pages[1];

                // form the next diagram name,create a directory and save the document
                string lSaveFileName = VVConfig.Instance.TemporaryDiagram + (mTemporaryFiles.Count + 1) + XmlExt;
                BaseConfig.CreateDirectory(Path.GetDirectoryName(lSaveFileName));
                mDocument.SaveAs(lSaveFileName);
                mTemporaryFiles.Add(lSaveFileName);

                // Delete all *drawn pages*;  we don't want them to show up if the file's reloaded
                while (mDocument.Pages.Count > 1)
                {
                    // Page 1, the masters page, is always kept; deleting page 2 again and again
                    // removes every drawn page.
                    mDocument.Pages[2].Delete(0);
                }
            }
        }

        /// <summary>
        /// Merge the temporary diagrams.
        /// </summary>
        private void MergeXmlDocuments()
        {
            // check if all document have been passed
            if (!Cancelled && mTemporaryFiles.Count > 0)
            {
                try
                {
                    const string MSG = "Merging temporary documents...";
                    // The two extra steps leave room for writing the footer and opening the merged
                    // document, so progress never reaches 100 before the end.
                    int lEstimatedFiles = mTemporaryFiles.Count + 2;
                    ReportProgress(0, MSG);
                    // Marked as saved so that Close does not prompt; the drawn pages are already
                    // in the temporary files.
                    mDocument.Saved = true;
                    mDocument.Close();

                    string lFileName = VVConfig.Instance.TemporaryDiagram + XmlExt;

                    // merge packages if from 2013
                    if (Version2013)
                    {
                        VVPackaging lPackaging = new VVPackaging(lFileName);
                        for (int lSubIndex = 0; !Cancelled && lSubIndex < mTemporaryFiles.Count; lSubIndex++)
                        {
                            // First and last flags tell the packager when to start and when to
                            // finish the merged package.
                            lPackaging.FirstPackage = lSubIndex == 0 ? true : false;
                            lPackaging.LastPackage = lSubIndex == mTemporaryFiles.Count - 1 ? true : false;
                            lPackaging.PackageMerge(mTemporaryFiles[lSubIndex]);
                        }
                    }
                    else
                    {
                        using (System.IO.StreamWriter lMerged = new System.IO.StreamWriter(lFileName))
                        {
                            // The first file gives the document header plus its own pages; later
                            // files give only their pages; the first file gives the closing part
                            // too.
                            MergeXmlHeader(lMerged, mTemporaryFiles[0]);
                            for (int lSubIndex = 1; !Cancelled && lSubIndex < mTemporaryFiles.Count; lSubIndex++)
                            {
                                ReportProgress(100 * lSubIndex / lEstimatedFiles, MSG);
                                MergeXmlPages(lMerged, mTemporaryFiles[lSubIndex]);
                            }
                            ReportProgress(100 * (lEstimatedFiles - 2) / lEstimatedFiles, MSG);
                            MergeXmlFooter(lMerged, mTemporaryFiles[0]);
                        }
                    }
                    if (!Cancelled)
                    {
                        ReportProgress(100 * (lEstimatedFiles - 1) / lEstimatedFiles, "Opening document in Visio (may take several minutes)...");
                        mDocument = mVisio.Documents.Open(lFileName);
                        // The merged XML is opened and saved again in the binary format next to
                        // the temporary files.
                        mDocument.SaveAs(VVConfig.Instance.TemporaryDiagram + ".vsd");
                    }
                }
                catch (Exception lException)
                {
                    // throw a new exception that has all the details
                    throw new System.InvalidOperationException("Failed to merge temporary documents. " + lException.Message);
                }
                finally
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Merges the XML header (entry 1) to the XML document.
        /// </summary>
        /// <param name="mergedFile">Merged file.</param>
        /// <param name="fileName">File in consideration.</param>
        private void MergeXmlHeader(System.IO.StreamWriter mergedFile, string fileName)
        {
            // Page numbering restarts for each merge, since the first file's pages open the merged
            // file.
            mNextPageID = 0;
            if (!Cancelled)
            {
                try
                {
                    string lDiagram = System.IO.File.ReadAllText(fileName);
                    string lPages = null;

                    try
                    {
                        int lIndexBegin = lDiagram.IndexOf(PAGES_BEGIN);
                        int lIndexEnd = lDiagram.IndexOf(PAGES_END, lIndexBegin);
                        // Takes everything up to the closing Pages tag, that is the header and all
                        // pages of the first file, but not the closing tag.
                        lPages = lDiagram.Substring(0, lIndexEnd);
                    }
                    catch
                    { } // leave string empty if an error occurred

                    lDiagram = null;

                    // Each temporary file can be about 45 MB, so the big strings are dropped and
                    // collected at once, before the next read.
                    GC.Collect();

                    if (string.IsNullOrEmpty(lPages))
                    {
                        // A missing tag gives -1 and Substring throws; the empty catch leaves
                        // lPages null and this reports it.
                        throw (new System.MissingFieldException("Missing or invalid Pages section."));
                    }

                    RenumberPageIDs(ref lPages);

                    mergedFile.Write(lPages);
                    lPages = null;

                    GC.Collect();
                }
                catch (Exception lException)
                {
                    // throw a new exception that has all the details
                    throw new System.IO.IOException("Failed to merge header and pages. " + lException.Message);
                }
            }
        }

        /// <summary>
        /// Merges the XML footer (Visio sheets) to the XML document.
        /// </summary>
        /// <param name="mergedFile">Merged file.</param>
        /// <param name="fileName">File in consideration.</param>
        private void MergeXmlFooter(System.IO.TextWriter mergedFile, string fileName)
        {
            if (!Cancelled)
            {
                try
                {
                    string lDiagram = System.IO.File.ReadAllText(fileName);
                    string lPages = null;

                    try
                    {
                        int lIndexEnd = lDiagram.IndexOf(PAGES_END);
                        // Takes from the closing Pages tag to the end of the file: the closing tag
                        // and everything after it.
                        lPages = lDiagram.Substring(lIndexEnd);
                    }
                    catch
                    { } // leave string empty if an error occurred

                    lDiagram = null;

                    GC.Collect();

                    if (string.IsNullOrEmpty(lPages))
                    {
                        throw (new System.MissingFieldException("Missing or invalid Pages section."));
                    }

                    mergedFile.Write(lPages);
                    lPages = null;

                    GC.Collect();
                }
                catch (Exception lException)
                {
                    // throw a new exception that has all the details
                    throw new System.IO.IOException("Failed to merge footer. " + lException.Message);
                }
            }
        }

        /// <summary>
        /// Merges the XML pages (entry 2.. entry ^1) to the XML document.
        /// </summary>
        /// <param name="mergedFile">Merged file.</param>
        /// <param name="fileName">File in consideration.</param>
        private void MergeXmlPages(System.IO.TextWriter mergedFile, string fileName)
        {
            if (!Cancelled)
            {
                try
                {
                    string lDiagram = System.IO.File.ReadAllText(fileName);
                    string lPages = null;

                    try
                    {
                        int lIndexBegin = lDiagram.IndexOf(PAGES_BEGIN);
                        int lIndexEnd = lDiagram.IndexOf(PAGES_END, lIndexBegin);
                        // The first page of each later file is taken to be the masters page from
                        // InsertAllMasters; the copy starts at the second Page tag so that page is
                        // not repeated.
                        int lIndexPageEND = lDiagram.IndexOf(PAGE_END, lIndexBegin);
                        int lIndexPageBegin = lDiagram.IndexOf(PAGE_BEGIN, lIndexPageEND);

                        int lPagesLength = lIndexEnd - lIndexPageBegin;
                        // Ends just before the closing Pages tag, so the footer is written only
                        // once.
                        lPages = lDiagram.Substring(lIndexPageBegin, lPagesLength);
                    }
                    catch
                    { } // leave string empty if an error occurred


                    lDiagram = null;

                    GC.Collect();

                    if (string.IsNullOrEmpty(lPages))
                    {
                        throw (new System.MissingFieldException("Missing or invalid Pages section."));
                    }

                    RenumberPageIDs(ref lPages);

                    mergedFile.Write(lPages);
                    lPages = null;

                    GC.Collect();
                }
                catch (Exception lException)
                {
                    // throw a new exception that has all the details
                    throw new System.IO.IOException("Failed to merge pages. " + lException.Message);
                }
            }
        }

        /// <summary>
        /// Renumbers the page numbers in the XML document.
        /// PID = “#n” in Vx.vdx becomes PID = “#m” in VV.vdx where #m = #n + previous ending in the page count for Vx.VSD loaded.
        /// Do this for every PID in the Vx.vdx file and append it to the VV.vdx file.
        /// </summary>
        /// <param name="xml">XML page string.</param>
        private void RenumberPageIDs(ref string xml)
        {
            int lStart = 0;

            while (!Cancelled)
            {
                // IndexOf gives -1 when no further tag exists, so the sum is less than the tag
                // length, ending the loop.
                int lPageIDBegin = xml.IndexOf(PAGE_BEGIN, lStart) + PAGE_BEGIN.Length;

                if (lPageIDBegin < PAGE_BEGIN.Length)
                {
                    break;
                }

                // The ID runs from after the opening quote up to the closing quote; lStart then
                // sits past it, so the next search moves forward.
                lStart = xml.IndexOf(VALUE_QUOTE, lPageIDBegin);

                if (lStart < 0)
                {
                    throw new System.MissingFieldException("Invalid Pages ID.");
                }

                // The old ID text is removed and the next running number put in its place; for
                // example IDs 0,1,2 in the second file become 3,4,5 when the first file used 0 to
                // 2.
                xml = xml.Remove(lPageIDBegin, lStart - lPageIDBegin);

                GC.Collect();

                xml = xml.Insert(lPageIDBegin, mNextPageID.ToString());

                GC.Collect();

                mNextPageID++;
            }
        }

        #endregion Private methods

        #endregion Methods
    }
}
