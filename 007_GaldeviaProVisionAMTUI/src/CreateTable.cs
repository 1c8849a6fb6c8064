#region Using Directives

using System;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.AMT.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
#endregion

namespace Galdevia.ProVision.AMT.UI
{
    /// <summary>
    /// The Create Table dialog box.
    /// </summary>
    public class CreateTable : ProcessingDialog
    {
        #region Private Member Variables

        /// <summary>
        /// The Container of components.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The Migrated Subscriber Report.
        /// </summary>
        private BaseExcelReport m_SubscriberReport;

        #endregion

        #region Public Constructors

        /// <summary>
        /// The Create Table Dialog Box
        /// </summary>
        /// <param name="targetCMconfigPath">The Target Configuration File name</param>
        /// <param name="sourceCMConfigPath">The Source Configration File name</param>
        /// <param name="data">The AMT dataset.</param>
        public CreateTable(string targetCMconfigPath, string sourceCMConfigPath, AMTDataSet data) :
            base(targetCMconfigPath, sourceCMConfigPath, data)
        {
            //Clears the data on each call
            mData.Log.Clear();
            mData.Summary.Clear();

            InitializeComponent();

            // The buttons come from the base dialog. All report buttons start disabled, and
            // LoadComplete enables the subscriber report only when the run was not canceled.
            m_buttonNext.Text = "&Re-run";
            mButtonSubscribers.Visible = true;
            mButtonSubscribers.Enabled = false;
            mButtonLog.Enabled = false;
            mButtonReport.Enabled = false;
        }

        /// <summary>
        /// Don't use
        /// </summary>
        public CreateTable()
        {
            InitializeComponent();	
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs method to create the PVN Table from the input parameters
        /// </summary>
        protected override void DoWork()
        {
            //Runs method to create the PVN Table from the input parameters
            mData.CreatePvnTable(m_sTargetCMConfig, SourceCMConfig);
            m_bFinalProcessingCall = true;
            mData.CompleteMigrationReport();
        }

        /// <summary>
        /// Code to execute after the Processing is called
        /// </summary>
        protected override void LoadComplete()
        {
            base.LoadComplete();
            // A canceled run keeps the subscriber report button disabled, even if an earlier run
            // had enabled it.
            if (mData.Canceled)
            {
                mButtonSubscribers.Enabled = false;
                return;
            }
            //The Subscribers Report gets activated
            mButtonSubscribers.Enabled = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets up the view of the Subscriber report
        /// </summary>
        /// <param name="sender">The Subscriber Report Button</param>
        /// <param name="e">The Subscriber Reprt Button Event Arguments</param>
        private void mButtonSubscribers_Click(object sender, System.EventArgs e)
        {
            //If the report hasn't been set up it is created and displayed
            if (m_SubscriberReport == null)
            {
                // The report format is chosen by the tool configuration on the first click. The
                // object is then cached, so a later change to the setting does not affect this
                // dialog.
                if (AMTConfig.Instance.UseExcel)
                {
                    m_SubscriberReport = new ExcelReport("Announcements", mData.MigratedAnn, m_sTargetCMConfig);
                }
                else
                {
                    m_SubscriberReport = new AmtCsvReport("Announcements", mData.MigratedAnn, m_sTargetCMConfig);
                }

                try
                {
                    m_SubscriberReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Dropping the failed report makes the next click build and display a new one,
                    // instead of calling DisplayOnly on a report that never opened.
                    m_SubscriberReport = null;
                }
            }
            else
            {
                // Later clicks reuse the report built on the first successful display rather than
                // building it again from the dataset.
                m_SubscriberReport.DisplayOnly();
            }
        }

        /// <summary>
        /// To dispose resources when not in use
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the subscriber click handler, size and icon are set here; the buttons themselves
        /// come from the base dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateTable));
            SuspendLayout();
            mButtonSubscribers.Click += new System.EventHandler(mButtonSubscribers_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(656, 379);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "CreateTable";
            ResumeLayout(false);

        }

        #endregion
    }
}
