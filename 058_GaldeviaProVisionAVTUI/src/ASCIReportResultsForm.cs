/*
 * Shows the results of loading a configuration in a dialog: an event log tab plus five tabs, each
 * showing one table of the dataset's AVTables. The dataset constructor first builds the controls,
 * then binds every grid and shows either the success label with OK, or the error label without OK.
 * The View Report button builds an Excel report once from the grid array and keeps it for later
 * clicks. The severity column colours each log row, and Help opens on its own thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.AVT;
using Galdevia.ProVision.AVT.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

using DataTable = System.Data.DataTable;
using Form = System.Windows.Forms.Form;
using System.Data;

namespace Galdevia.ProVision.AVT.UI
{
    public class ASCIReportResultsForm : Form
    {
        #region Private Members

        private System.ComponentModel.IContainer components;
        private Label mLabelSuccess;
        private Button mOKButton;
        protected System.Windows.Forms.DataGrid mGridLog;
        private Label mLabelError;
        private TabPage mTabPageLog;
        private readonly AVTConfig mConfig;
        private ColourTextBoxColumn mColumnSeverity;
        private Button mHelpButton;
        private Button mCancelButton;
        private readonly BaseAVTDataSet mDataset;
        private Button mViewReportButton;
        protected TabControl mTabControl;
        private Label mLabelLoadedFromReport;
        protected ImageList mImageList;
        private DataGridTableStyle styleLog;
        private DataGridTextBoxColumn columnMessage;
        private Panel panelBase;
        private Panel panelOKButton;
        private Panel panelMain;
        private TabPage mTabPageSM;
        private TabPage mTabPageSMGR;
        private TabPage mTabLHNR;
        private TabPage mTabEntityLink;
        private DataGridView mGridSM;
        private DataGridView mGridSMGR;
        private DataGridView mGridLHNR;
        private DataGridView mGridEntityLinks;
        private TabPage mTabAllNodes;
        private DataGridView mGridAllNodes;
        /// <summary>
        /// Holds the report after it is first shown; it is reset to null when showing it fails.
        /// </summary>
        private ExcelReport m_LogReport;

        /// <summary>
        /// Grids in tab order, as the report receives them: 0 log, 1 all nodes, 2 system manager, 3
        /// session manager, 4 entity links, 5 LHNR.
        /// </summary>
        private object[] nDataGrid;

        #endregion

        #region Public Methods
        /// <summary>
        /// Chains to the parameterless constructor first, so the grids exist before they are stored
        /// in the array and bound.
        /// </summary>
        public ASCIReportResultsForm(AVTDataSet dataset)
            : this()
        {
            if (dataset == null)
            {
                throw new ArgumentNullException("Dataset must not be null.");
            }
            nDataGrid = new object[6];
            nDataGrid.SetValue(mGridAllNodes, 1);
            nDataGrid.SetValue(mGridSMGR, 2);
            nDataGrid.SetValue(mGridSM, 3);
            nDataGrid.SetValue(mGridEntityLinks, 4);
            nDataGrid.SetValue(mGridLHNR, 5);
            nDataGrid.SetValue(mGridLog, 0);
            mDataset = dataset;
            mConfig = (AVTConfig)mDataset.Config;
            // The log grid is bound to the table itself, with no member, as the report reads the
            // table back from its DataSource.
            mGridLog.SetDataBinding(mDataset.EventLog, string.Empty);
            // With process errors the OK button is hidden and only Cancel closes the dialog; the
            // success label and the error label are never shown together.
            mOKButton.Visible = !mDataset.HasProcessErrors;
            mLabelSuccess.Visible = !mDataset.HasProcessErrors;
            mLabelError.Visible = mDataset.HasProcessErrors;
            // All five grids share one data source; the DataMember set in InitializeComponent
            // picks each grid's table, such as "Nodes" or "LHNR".
            mGridSMGR.DataSource = dataset.AVTables;
            mGridSM.DataSource = dataset.AVTables;
            mGridEntityLinks.DataSource = dataset.AVTables;
            mGridLHNR.DataSource = dataset.AVTables;
            mGridAllNodes.DataSource = dataset.AVTables;
        }

        /// <summary>
        /// Leaves mDataset and mConfig unset; only the dataset constructor assigns them, and help
        /// and the report both read mConfig.
        /// </summary>
        public ASCIReportResultsForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Protected/Private Methods

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath,
                                         HelpNavigator.Topic,
                                         mConfig.HelpMainSection +
                                         @"/" + mConfig.HelpReportTopic, mConfig.ToolName);
        }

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
        /// DisplayHelp runs on a new thread, so this handler returns without waiting for the help
        /// file to open.
        /// </summary>
        private void mHelpButton_Click(object sender, EventArgs e)
        {
            Thread toolWindowHelpThread = new Thread(new ThreadStart(DisplayHelp));
            toolWindowHelpThread.Start();
        }

        /// <summary>
        /// The first click builds and shows the report. Later clicks reshow the cached report
        /// through DisplayOnly. After a failure the cache is cleared, so the next click builds the
        /// report again.
        /// </summary>
        protected virtual void mViewReportFileButton_Click(object sender, EventArgs e)
        {
            // Generate the excel report.
            if (m_LogReport == null)
            {// If the m_LogReport has nothing saved in it.

                String fH = mConfig.FileName;
                // The report goes to the folder of the inventory XML, so "C:\cfg\a.xml" gives "C:\cfg".
                String folderH = Path.GetDirectoryName(fH);
                m_LogReport = new ExcelReport("Report", nDataGrid, folderH);
                try
                {
                    m_LogReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Log Report: " + ex.Message,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Clearing the cache here means a failed report is never reused by
                    // DisplayOnly.
                    m_LogReport = null;
                }
            }
            else
            {// Display the contents of m_LogReport.
                m_LogReport.DisplayOnly();
            }
        }

        /// <summary>
        /// Compares the row's Severity text with the enum names: "Error" gives white on red and
        /// "Warning" black on yellow. Any other text, including an unknown value, gives black on
        /// white.
        /// </summary>
        private void mColumnSeverity_PaintCell(object sender, PaintCellEventArgs e)
        {
            BaseAVTDataSet.EventLogRow dataRow = (BaseAVTDataSet.EventLogRow)e.Row;

            if (dataRow.Severity == Severity.Error.ToString())
            {
                e.ForeBrush = Brushes.White;
                e.BackBrush = Brushes.Red;
            }
            else if (dataRow.Severity == Severity.Warning.ToString())
            {
                e.ForeBrush = Brushes.Black;
                e.BackBrush = Brushes.Yellow;
            }
            else
            {
                e.ForeBrush = Brushes.Black;
                e.BackBrush = Brushes.White;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The tab order set here matches the grid array's indexes. The log grid's table style maps
        /// "EventLog", so only its Severity and Message columns are shown. Cancel and OK close the
        /// dialog with their DialogResult, and OK is also the accept button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.styleLog = new System.Windows.Forms.DataGridTableStyle();
            this.mGridLog = new System.Windows.Forms.DataGrid();
            this.mColumnSeverity = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
            this.columnMessage = new System.Windows.Forms.DataGridTextBoxColumn();
            this.panelBase = new System.Windows.Forms.Panel();
            this.mViewReportButton = new System.Windows.Forms.Button();
            this.panelOKButton = new System.Windows.Forms.Panel();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mOKButton = new System.Windows.Forms.Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.mTabControl = new System.Windows.Forms.TabControl();
            this.mTabPageLog = new System.Windows.Forms.TabPage();
            this.mTabAllNodes = new System.Windows.Forms.TabPage();
            this.mGridAllNodes = new System.Windows.Forms.DataGridView();
            this.mTabPageSMGR = new System.Windows.Forms.TabPage();
            this.mGridSMGR = new System.Windows.Forms.DataGridView();
            this.mTabPageSM = new System.Windows.Forms.TabPage();
            this.mGridSM = new System.Windows.Forms.DataGridView();
            this.mTabEntityLink = new System.Windows.Forms.TabPage();
            this.mGridEntityLinks = new System.Windows.Forms.DataGridView();
            this.mTabLHNR = new System.Windows.Forms.TabPage();
            this.mGridLHNR = new System.Windows.Forms.DataGridView();
            this.mLabelLoadedFromReport = new System.Windows.Forms.Label();
            this.mLabelError = new System.Windows.Forms.Label();
            this.mLabelSuccess = new System.Windows.Forms.Label();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).BeginInit();
            this.panelBase.SuspendLayout();
            this.panelOKButton.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.mTabControl.SuspendLayout();
            this.mTabPageLog.SuspendLayout();
            this.mTabAllNodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridAllNodes)).BeginInit();
            this.mTabPageSMGR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridSMGR)).BeginInit();
            this.mTabPageSM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridSM)).BeginInit();
            this.mTabEntityLink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridEntityLinks)).BeginInit();
            this.mTabLHNR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridLHNR)).BeginInit();
            this.SuspendLayout();
            // 
            // styleLog
            // 
            this.styleLog.DataGrid = this.mGridLog;
            this.styleLog.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.mColumnSeverity,
            this.columnMessage});
            this.styleLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleLog.MappingName = "EventLog";
            // 
            // mGridLog
            // 
            this.mGridLog.AllowNavigation = false;
            this.mGridLog.CaptionVisible = false;
            this.mGridLog.DataMember = "EventLog";
            this.mGridLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridLog.Location = new System.Drawing.Point(4, 4);
            this.mGridLog.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mGridLog.Name = "mGridLog";
            this.mGridLog.ReadOnly = true;
            this.mGridLog.Size = new System.Drawing.Size(706, 260);
            this.mGridLog.TabIndex = 0;
            this.mGridLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleLog});
            // 
            // mColumnSeverity
            // 
            this.mColumnSeverity.Format = "";
            this.mColumnSeverity.FormatInfo = null;
            this.mColumnSeverity.HeaderText = "Severity";
            this.mColumnSeverity.MappingName = "Severity";
            this.mColumnSeverity.NullText = "";
            this.mColumnSeverity.Width = 75;
            this.mColumnSeverity.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.mColumnSeverity_PaintCell);
            // 
            // columnMessage
            // 
            this.columnMessage.Format = "";
            this.columnMessage.FormatInfo = null;
            this.columnMessage.HeaderText = "Message";
            this.columnMessage.MappingName = "Message";
            this.columnMessage.NullText = "";
            this.columnMessage.Width = 1000;
            // 
            // panelBase
            // 
            this.panelBase.Controls.Add(this.mViewReportButton);
            this.panelBase.Controls.Add(this.panelOKButton);
            this.panelBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBase.Location = new System.Drawing.Point(0, 450);
            this.panelBase.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelBase.Name = "panelBase";
            this.panelBase.Size = new System.Drawing.Size(736, 62);
            this.panelBase.TabIndex = 1;
            // 
            // mViewReportButton
            // 
            this.mViewReportButton.Location = new System.Drawing.Point(16, 18);
            this.mViewReportButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mViewReportButton.Name = "mViewReportButton";
            this.mViewReportButton.Size = new System.Drawing.Size(140, 28);
            this.mViewReportButton.TabIndex = 1;
            this.mViewReportButton.Text = "&View Report File";
            this.mViewReportButton.UseVisualStyleBackColor = true;
            this.mViewReportButton.Click += new System.EventHandler(this.mViewReportFileButton_Click);
            // 
            // panelOKButton
            // 
            this.panelOKButton.Controls.Add(this.mHelpButton);
            this.panelOKButton.Controls.Add(this.mCancelButton);
            this.panelOKButton.Controls.Add(this.mOKButton);
            this.panelOKButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelOKButton.Location = new System.Drawing.Point(387, 0);
            this.panelOKButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelOKButton.Name = "panelOKButton";
            this.panelOKButton.Size = new System.Drawing.Size(349, 62);
            this.panelOKButton.TabIndex = 0;
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(236, 18);
            this.mHelpButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(99, 28);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(129, 18);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(99, 28);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Location = new System.Drawing.Point(23, 18);
            this.mOKButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(99, 28);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "&OK";
            this.mOKButton.UseVisualStyleBackColor = true;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.mTabControl);
            this.panelMain.Controls.Add(this.mLabelLoadedFromReport);
            this.panelMain.Controls.Add(this.mLabelError);
            this.panelMain.Controls.Add(this.mLabelSuccess);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(7, 6, 7, 0);
            this.panelMain.Size = new System.Drawing.Size(736, 450);
            this.panelMain.TabIndex = 0;
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(this.mTabPageLog);
            this.mTabControl.Controls.Add(this.mTabAllNodes);
            this.mTabControl.Controls.Add(this.mTabPageSMGR);
            this.mTabControl.Controls.Add(this.mTabPageSM);
            this.mTabControl.Controls.Add(this.mTabEntityLink);
            this.mTabControl.Controls.Add(this.mTabLHNR);
            this.mTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTabControl.Location = new System.Drawing.Point(7, 153);
            this.mTabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabControl.Name = "mTabControl";
            this.mTabControl.SelectedIndex = 0;
            this.mTabControl.Size = new System.Drawing.Size(722, 297);
            this.mTabControl.TabIndex = 2;
            // 
            // mTabPageLog
            // 
            this.mTabPageLog.Controls.Add(this.mGridLog);
            this.mTabPageLog.Location = new System.Drawing.Point(4, 25);
            this.mTabPageLog.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabPageLog.Name = "mTabPageLog";
            this.mTabPageLog.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabPageLog.Size = new System.Drawing.Size(714, 268);
            this.mTabPageLog.TabIndex = 0;
            this.mTabPageLog.Text = "Event Log";
            this.mTabPageLog.UseVisualStyleBackColor = true;
            // 
            // mTabAllNodes
            // 
            this.mTabAllNodes.Controls.Add(this.mGridAllNodes);
            this.mTabAllNodes.Location = new System.Drawing.Point(4, 25);
            this.mTabAllNodes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabAllNodes.Name = "mTabAllNodes";
            this.mTabAllNodes.Size = new System.Drawing.Size(714, 268);
            this.mTabAllNodes.TabIndex = 5;
            this.mTabAllNodes.Text = "All Nodes";
            this.mTabAllNodes.UseVisualStyleBackColor = true;
            // 
            // mGridAllNodes
            // 
            this.mGridAllNodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridAllNodes.DataMember = "Nodes";
            this.mGridAllNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridAllNodes.Location = new System.Drawing.Point(0, 0);
            this.mGridAllNodes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mGridAllNodes.Name = "mGridAllNodes";
            this.mGridAllNodes.Size = new System.Drawing.Size(714, 268);
            this.mGridAllNodes.TabIndex = 0;
            // 
            // mTabPageSMGR
            // 
            this.mTabPageSMGR.Controls.Add(this.mGridSMGR);
            this.mTabPageSMGR.Location = new System.Drawing.Point(4, 25);
            this.mTabPageSMGR.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabPageSMGR.Name = "mTabPageSMGR";
            this.mTabPageSMGR.Size = new System.Drawing.Size(715, 268);
            this.mTabPageSMGR.TabIndex = 2;
            this.mTabPageSMGR.Text = "System Manager";
            this.mTabPageSMGR.UseVisualStyleBackColor = true;
            // 
            // mGridSMGR
            // 
            this.mGridSMGR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridSMGR.DataMember = "SystemManager";
            this.mGridSMGR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridSMGR.Location = new System.Drawing.Point(0, 0);
            this.mGridSMGR.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mGridSMGR.Name = "mGridSMGR";
            this.mGridSMGR.Size = new System.Drawing.Size(715, 268);
            this.mGridSMGR.TabIndex = 0;
            // 
            // mTabPageSM
            // 
            this.mTabPageSM.Controls.Add(this.mGridSM);
            this.mTabPageSM.Location = new System.Drawing.Point(4, 25);
            this.mTabPageSM.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabPageSM.Name = "mTabPageSM";
            this.mTabPageSM.Size = new System.Drawing.Size(715, 268);
            this.mTabPageSM.TabIndex = 1;
            this.mTabPageSM.Text = "Session Manager";
            this.mTabPageSM.UseVisualStyleBackColor = true;
            // 
            // mGridSM
            // 
            this.mGridSM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridSM.DataMember = "SessionManager";
            this.mGridSM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridSM.Location = new System.Drawing.Point(0, 0);
            this.mGridSM.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mGridSM.Name = "mGridSM";
            this.mGridSM.Size = new System.Drawing.Size(715, 268);
            this.mGridSM.TabIndex = 0;
            // 
            // mTabEntityLink
            // 
            this.mTabEntityLink.Controls.Add(this.mGridEntityLinks);
            this.mTabEntityLink.Location = new System.Drawing.Point(4, 25);
            this.mTabEntityLink.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabEntityLink.Name = "mTabEntityLink";
            this.mTabEntityLink.Size = new System.Drawing.Size(715, 268);
            this.mTabEntityLink.TabIndex = 4;
            this.mTabEntityLink.Text = "Entity Links";
            this.mTabEntityLink.UseVisualStyleBackColor = true;
            // 
            // mGridEntityLinks
            // 
            this.mGridEntityLinks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridEntityLinks.DataMember = "EntityLink";
            this.mGridEntityLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridEntityLinks.Location = new System.Drawing.Point(0, 0);
            this.mGridEntityLinks.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mGridEntityLinks.Name = "mGridEntityLinks";
            this.mGridEntityLinks.Size = new System.Drawing.Size(715, 268);
            this.mGridEntityLinks.TabIndex = 0;
            // 
            // mTabLHNR
            // 
            this.mTabLHNR.Controls.Add(this.mGridLHNR);
            this.mTabLHNR.Location = new System.Drawing.Point(4, 25);
            this.mTabLHNR.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mTabLHNR.Name = "mTabLHNR";
            this.mTabLHNR.Size = new System.Drawing.Size(715, 268);
            this.mTabLHNR.TabIndex = 3;
            this.mTabLHNR.Text = "LHNR";
            this.mTabLHNR.UseVisualStyleBackColor = true;
            // 
            // mGridLHNR
            // 
            this.mGridLHNR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridLHNR.DataMember = "LHNR";
            this.mGridLHNR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridLHNR.Location = new System.Drawing.Point(0, 0);
            this.mGridLHNR.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mGridLHNR.Name = "mGridLHNR";
            this.mGridLHNR.Size = new System.Drawing.Size(715, 268);
            this.mGridLHNR.TabIndex = 0;
            // 
            // mLabelLoadedFromReport
            // 
            this.mLabelLoadedFromReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLabelLoadedFromReport.Location = new System.Drawing.Point(7, 104);
            this.mLabelLoadedFromReport.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mLabelLoadedFromReport.Name = "mLabelLoadedFromReport";
            this.mLabelLoadedFromReport.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.mLabelLoadedFromReport.Size = new System.Drawing.Size(722, 49);
            this.mLabelLoadedFromReport.TabIndex = 3;
            this.mLabelLoadedFromReport.Text = "Report is based on the most recent data extracted from ProVision.";
            this.mLabelLoadedFromReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLabelLoadedFromReport.Visible = false;
            // 
            // mLabelError
            // 
            this.mLabelError.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLabelError.Location = new System.Drawing.Point(7, 55);
            this.mLabelError.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mLabelError.Name = "mLabelError";
            this.mLabelError.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.mLabelError.Size = new System.Drawing.Size(722, 49);
            this.mLabelError.TabIndex = 1;
            this.mLabelError.Text = "One or more errors or inconsistencies were found when loading the selected configuration:";
            this.mLabelError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLabelError.Visible = false;
            // 
            // mLabelSuccess
            // 
            this.mLabelSuccess.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLabelSuccess.Location = new System.Drawing.Point(7, 6);
            this.mLabelSuccess.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mLabelSuccess.Name = "mLabelSuccess";
            this.mLabelSuccess.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.mLabelSuccess.Size = new System.Drawing.Size(722, 49);
            this.mLabelSuccess.TabIndex = 0;
            this.mLabelSuccess.Text = "The configuration was loaded successfully. Click OK to continue.";
            this.mLabelSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLabelSuccess.Visible = false;
            // 
            // mImageList
            // 
            this.mImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.mImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ASCIReportResultsForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(736, 512);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelBase);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(527, 297);
            this.Name = "ASCIReportResultsForm";
            this.Text = "Configuration Validation Results";
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).EndInit();
            this.panelBase.ResumeLayout(false);
            this.panelOKButton.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.mTabControl.ResumeLayout(false);
            this.mTabPageLog.ResumeLayout(false);
            this.mTabAllNodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridAllNodes)).EndInit();
            this.mTabPageSMGR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridSMGR)).EndInit();
            this.mTabPageSM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridSM)).EndInit();
            this.mTabEntityLink.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridEntityLinks)).EndInit();
            this.mTabLHNR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridLHNR)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
