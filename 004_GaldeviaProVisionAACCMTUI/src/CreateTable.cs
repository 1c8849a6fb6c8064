/*
 * Runs the selected AACCMT task inside a processing dialog. DoWork reads
 * AACCMTConfig.Instance.Task and does one of three things: it builds the table, checks the
 * configuration, or, for Load, copies the selected stations into the SIP config workbook through
 * ExcelSIPConfig. Progress and log lines go through the shared mData data set, whose log is
 * cleared when the dialog is built.
 */
using System;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.AACCMT.Data;

namespace Galdevia.ProVision.AACCMT.UI
{
    public partial class CreateTable : ProcessingDialog
    {
        /// SIP Users
        private const String SIP_USERS_TAB = "Users";
        /// <summary>
        /// Read only in the final progress message of PopulateUsers.
        /// </summary>
        private String m_sipResult = "completed";

        /// <summary>
        /// Next is hidden and the log button is disabled for every task; for Load the cancel button
        /// is also disabled and relabelled Close.
        /// </summary>
        public CreateTable(string configPath, AACCDataSet data) : base(configPath, data)
        {
            InitializeComponent();

            mData.Log.Clear();

            this.m_buttonNext.Visible = false;      // hide next button

            this.mButtonLog.Enabled = false;

            //Update close button name when associate is clicked
            if (AACCMTConfig.Instance.Task == AACCMTConfig.TASK.Load)
            {
                m_buttonCancel.Enabled = false;// button name: cancel
                m_buttonCancel.Text = "&Close";// button name: cancel
            }
        }

        protected override void DoWork()
        {
            // Task values not listed here fall through the switch and do nothing.
            switch (AACCMTConfig.Instance.Task)
            {
                case AACCMTConfig.TASK.Create:
                case AACCMTConfig.TASK.Modify:
                    mData.CreatePvnTable(configPath);
                break;

                case AACCMTConfig.TASK.Load:
                    PopulateUsers();
                break;

                case AACCMTConfig.TASK.Check:
                    mData.Check(configPath);
                break;
            }
        }

        // user population
        private void PopulateUsers()
        {
            mData.ReportExternalProgress(0, "Adding selected station data to SIP Config Tool.");
            mData.DoLog("Info", "Starting Excel - SIP Config Tool");

            ExcelSIPConfig excelDoc = new ExcelSIPConfig(SIPconfig, mData, SIPdomain, SIP_USERS_TAB);
            mData.DoLog("Info", "Opened selected workbook: " + SIPconfig);

            // A failure in Populate is shown in a message box instead of propagating, and the
            // finally block logs Done and reports 100% whether or not it threw.
            try
            {
                excelDoc.Populate();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Could not load users : " + exc.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                excelDoc = null;
            }
            finally  
            {
                mData.DoLog("Info", "Done");
                mData.ReportExternalProgress(100, string.Format("Station data transfer to SIP Config Tool {0}!", m_sipResult));
            }
        }  
    }
}
