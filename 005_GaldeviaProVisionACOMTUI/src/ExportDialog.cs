using Galdevia.ProVision.ACOMT.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galdevia.ProVision.ACOMT.UI
{   
    /// <summary>
    /// This dialog is used to export a PCM file
    /// </summary>
    public class ExportDialog : ProcessingDialog
    {
        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">the path where the PCM file should be exported</param>
        /// <param name="configPath">the path where the part files are</param>
        /// <param name="data">the ACOMT data set to export</param>
        public ExportDialog(string filePath, string configPath, ACOMTDataSet data)
            : base(filePath, configPath, data)
        {
            // Entries from an earlier run are cleared before the dialog is built, so the log and
            // summary only describe this export.
            mData.Log.Clear();
            mData.Summary.Clear();

            this.InitializeComponent();

            // Hide or disable the commands : "Next", "Subscribers", "Log" and "Report"
            m_buttonNext.Enabled = false;
            // Export is a single step, so "Next" is hidden as well as disabled, and "Subscribers"
            // is hidden too.
            m_buttonNext.Visible = false;
            this.mButtonSubscribers.Visible = false;
            this.mButtonSubscribers.Enabled = false;
            this.mButtonLog.Enabled = false;
            this.mButtonReport.Enabled = false;
            
        }

        /// <summary>
        /// Dummy Constructor
        /// </summary>
        public ExportDialog()
        {
            // Only the designer layout is set up here; mData is not touched.
            InitializeComponent();
        }

        /// <summary>
        /// Exports the data to the file path
        /// </summary>
        protected override void DoWork()
        {
            // This is set before the export so the base dialog treats this run as the last
            // processing step.
            m_bFinalProcessingCall = true;
            mData.Export(m_sFilePath);
        }

        /// <summary>
        /// Function called after the worker thread finished
        /// The subscribers command stays disabled if the export was canceled
        /// </summary>
        protected override void LoadComplete()
        {
            base.LoadComplete();
            if (this.mData.Canceled)
            {
                // Runs after base.LoadComplete, so it overrides whatever state the base gives the
                // subscribers button and keeps it off when the export was cancelled.
                this.mButtonSubscribers.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(656, 379);
            this.Name = "ExportDialog";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
