/*
 * Runs the table-creation step of a migration inside a processing dialog, then lets the user open
 * a subscriber report. The main constructor clears the shared data set's log and leaves only
 * Cancel usable. DoWork builds the table from the two config paths and completes the migration
 * report. LoadComplete then enables the subscriber button unless the run was canceled. The report
 * is built on the first click and kept in a field for later clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.AS5300MT.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.AS5300MT.UI
{
    public class CreateTable : ProcessingDialog
    {
        private BaseExcelReport m_SubscriberReport;
        private IContainer components;

        #region Constructor/Destructor
        public CreateTable(string mHostName, string mPort, string mUsername, string mPassword, string mDomain, string sCMConfig, string sAsmConfig, AS5300DataSet data)
            : base(mHostName, mPort, mUsername, mPassword, mDomain, sCMConfig, sAsmConfig, data)
        {
            // Clears rows already in the shared data set's log so the log holds only this run's
            // rows.
            this.mData.Log.Clear();
            this.InitializeComponent();
            this.m_buttonNext.Text = "&Re-run";
            this.mButtonLog.Enabled = false;
            this.mButtonReport.Enabled = false;
            this.m_buttonCancel.Enabled = true;
            this.mButtonSubscribers.Visible = true;
            // Shown but disabled until LoadComplete checks whether the run was canceled.
            this.mButtonSubscribers.Enabled = false;
        }		
		
        public CreateTable()
        {
            // Does only the designer setup, without the log clearing and button states set by the
            // other constructor.
            this.InitializeComponent();
        }
        #endregion

        #region Overloaded Methods

        protected override void DoWork()
        {
            try
            {
                mData.CreatePvnTable(m_sCMConfig, m_sAsmConfig);
                // Set only after table creation returns without throwing, so a failure there
                // leaves the flag unset.
                m_bFinalProcessingCall = true;
                mData.CompleteMigrationReport();
            }
            catch (Exception)
            {
                // An exception from either call is caught here and recorded as one generic log
                // row; its message is not kept.
                mData.Log.AddLogRow("Error", "Migration Failed!");
            }
        }

        protected override void LoadComplete()
        {
            base.LoadComplete();
            if (mData.Canceled)
            {
                mButtonSubscribers.Enabled = false;
                return;
            }
            mButtonSubscribers.Enabled = true;
        }
        #endregion

        #region Event Processing

		private void mButtonSubscribers_Click(object sender, System.EventArgs e)
        {
            // Builds the report once, choosing Excel or CSV output from the UseExcel setting;
            // later clicks reuse it through DisplayOnly.
            if (m_SubscriberReport == null)
            {
                if (AS5300MTConfig.Instance.UseExcel)
                {
                    m_SubscriberReport = new ExcelReport("Subscribers", mData.Subscribers, m_sCMConfig);
                }
                else
                {
                    m_SubscriberReport = new As5300CsvReport("Subscribers", mData.Subscribers, m_sCMConfig);
                }

                try
                {
                    m_SubscriberReport.DisplayReport();
                }
                catch (Exception exception)
                {
                    MessageBox.Show("Could not display the Log Report: " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Resetting to null makes the next click rebuild the report instead of reusing
                    // one that failed to display.
                    m_SubscriberReport = null;
                }
            }
            else
            {
                m_SubscriberReport.DisplayOnly();
            }
        }

		#endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateTable));
            this.SuspendLayout();
            // 
            // mButtonSubscribers
            // 
            this.mButtonSubscribers.Click += new System.EventHandler(this.mButtonSubscribers_Click);
            // 
            // CreateTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(656, 379);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateTable";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
