using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data;


namespace Galdevia.ProVision.CART.UI
{
	public partial class CARTUIMainForm : System.Windows.Forms.Form
	{        
        /// <summary>
        /// Builds the layout; layout is suspended until all controls are configured, then resumed
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CARTUIMainForm));
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_mainMenu = new System.Windows.Forms.MenuStrip();
            this.m_mainMenufile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_fileMenuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_fileMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuView = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewSwap = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainViewEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuAudit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuImportRule = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mainAuditRunStep = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditRunAll = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditOverride = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainAuditUncheckStep = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainToolsExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MenuToolsPreviousReports = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuToolsClearEventLog = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainHelpAboutCART = new System.Windows.Forms.ToolStripMenuItem();
            this.m_splitterEventLog = new System.Windows.Forms.Splitter();
            this.m_panelStepsDetails = new System.Windows.Forms.Panel();
            this.m_toolBarSteps = new System.Windows.Forms.ToolBar();
            this.m_toolButtonStepsSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonRunNext = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonRunAll = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonOverride = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonUncheckLast = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator3 = new System.Windows.Forms.ToolBarButton();
            this.m_panelSteps = new System.Windows.Forms.Panel();
            this.m_gridSteps = new System.Windows.Forms.DataGridView();
            this.mColStepState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColStepRun = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColUDS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColStepSteps = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_labelAuditRuleSteps = new System.Windows.Forms.Label();
            this.m_splitterStepDetails = new System.Windows.Forms.Splitter();
            this.m_panelDescription = new System.Windows.Forms.Panel();
            this.m_tabStepDetails = new System.Windows.Forms.TabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.m_textDescription = new System.Windows.Forms.RichTextBox();
            this.m_pageParameters = new System.Windows.Forms.TabPage();
            this.m_panelParameters = new System.Windows.Forms.Panel();
            this.m_labelParam = new System.Windows.Forms.Label();
            this.m_gridParameters = new System.Windows.Forms.DataGridView();
            this.m_FormName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_Fid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_splitterSteps = new System.Windows.Forms.Splitter();
            this.m_panelTopics = new System.Windows.Forms.Panel();
            this.m_labelAuditRule = new System.Windows.Forms.Label();
            this.m_gridTopics = new System.Windows.Forms.DataGridView();
            this.mColState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColUDR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColRules = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_toolBar = new System.Windows.Forms.ToolBar();
            this.m_toolButtonNew = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator4 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonEventLog = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonSwap = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator5 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonRunAllRules = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonCancel = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator6 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonExportToExcel = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonStepsSeparator7 = new System.Windows.Forms.ToolBarButton();
            this.m_toolButtonClearEventLog = new System.Windows.Forms.ToolBarButton();
            this.m_tabControlEventLog = new System.Windows.Forms.TabControl();
            this.tabEventlog = new System.Windows.Forms.TabPage();
            this.m_dataGridViewEventLog = new System.Windows.Forms.DataGridView();
            this.tabPageSummary = new System.Windows.Forms.TabPage();
            this.m_dataGridViewSummary = new System.Windows.Forms.DataGridView();
            this.tabRoutePattern = new System.Windows.Forms.TabPage();
            this.m_dataGridViewRoutePattern = new System.Windows.Forms.DataGridView();
            this.tabTrunkGroup = new System.Windows.Forms.TabPage();
            this.m_dataGridViewTrunkGroup = new System.Windows.Forms.DataGridView();
            this.tabLocations = new System.Windows.Forms.TabPage();
            this.m_dataGridViewLocations = new System.Windows.Forms.DataGridView();
            this.tabDialPlan = new System.Windows.Forms.TabPage();
            this.m_dataGridViewDialPlan = new System.Windows.Forms.DataGridView();
            this.tabIPNetworkRegion = new System.Windows.Forms.TabPage();
            this.m_dataGridViewIPNetworkRegion = new System.Windows.Forms.DataGridView();
            this.tabArsAar = new System.Windows.Forms.TabPage();
            this.m_dataGridViewARSAAR = new System.Windows.Forms.DataGridView();
            this.tabCOSGroup = new System.Windows.Forms.TabPage();
            this.m_dataGridViewCOS = new System.Windows.Forms.DataGridView();
            this.tabCOR = new System.Windows.Forms.TabPage();
            this.m_dataGridViewCOR = new System.Windows.Forms.DataGridView();
            this.tabIPCodecSet = new System.Windows.Forms.TabPage();
            this.m_dataGridViewIPCodecSet = new System.Windows.Forms.DataGridView();
            this.tabSLC = new System.Windows.Forms.TabPage();
            this.m_dataGridViewSLC = new System.Windows.Forms.DataGridView();
            this.tabSignalingGroup = new System.Windows.Forms.TabPage();
            this.m_dataGridViewSignalingGroup = new System.Windows.Forms.DataGridView();
            this.tabSystemParameters = new System.Windows.Forms.TabPage();
            this.m_dataGridViewSystemParameters = new System.Windows.Forms.DataGridView();
            this.tabAnnouncements = new System.Windows.Forms.TabPage();
            this.m_dataGridViewAnnouncements = new System.Windows.Forms.DataGridView();
            this.tabNodeNamesIP = new System.Windows.Forms.TabPage();
            this.m_dataGridViewNodeNamesIP = new System.Windows.Forms.DataGridView();
            this.tabIPserverInterface = new System.Windows.Forms.TabPage();
            this.m_dataGridViewIPserverInterface = new System.Windows.Forms.DataGridView();
            this.tabMeasurements = new System.Windows.Forms.TabPage();
            this.m_dataGridViewMeasurements = new System.Windows.Forms.DataGridView();
            this.tabRemoteAccess = new System.Windows.Forms.TabPage();
            this.m_dataGridViewRemoteAccess = new System.Windows.Forms.DataGridView();
            this.tabPlatformChecks = new System.Windows.Forms.TabPage();
            this.m_dataGridViewPlatformChecks = new System.Windows.Forms.DataGridView();
            this.tabUDR = new System.Windows.Forms.TabPage();
            this.m_dataGridViewUserDefinedRules = new System.Windows.Forms.DataGridView();
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.m_panelStatusText = new System.Windows.Forms.StatusBarPanel();
            this.m_panelProgress = new System.Windows.Forms.StatusBarPanel();
            this.m_pageDescription = new System.Windows.Forms.TabPage();
            this.m_mainAuditSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_gridStyleEventLog = new System.Windows.Forms.DataGridTableStyle();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_mainMenu.SuspendLayout();
            this.m_panelStepsDetails.SuspendLayout();
            this.m_panelSteps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).BeginInit();
            this.m_panelDescription.SuspendLayout();
            this.m_tabStepDetails.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.m_pageParameters.SuspendLayout();
            this.m_panelParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).BeginInit();
            this.m_panelTopics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).BeginInit();
            this.m_tabControlEventLog.SuspendLayout();
            this.tabEventlog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            this.tabPageSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSummary)).BeginInit();
            this.tabRoutePattern.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRoutePattern)).BeginInit();
            this.tabTrunkGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTrunkGroup)).BeginInit();
            this.tabLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLocations)).BeginInit();
            this.tabDialPlan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewDialPlan)).BeginInit();
            this.tabIPNetworkRegion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewIPNetworkRegion)).BeginInit();
            this.tabArsAar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewARSAAR)).BeginInit();
            this.tabCOSGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewCOS)).BeginInit();
            this.tabCOR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewCOR)).BeginInit();
            this.tabIPCodecSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewIPCodecSet)).BeginInit();
            this.tabSLC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSLC)).BeginInit();
            this.tabSignalingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSignalingGroup)).BeginInit();
            this.tabSystemParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSystemParameters)).BeginInit();
            this.tabAnnouncements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewAnnouncements)).BeginInit();
            this.tabNodeNamesIP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewNodeNamesIP)).BeginInit();
            this.tabIPserverInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewIPserverInterface)).BeginInit();
            this.tabMeasurements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewMeasurements)).BeginInit();
            this.tabRemoteAccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRemoteAccess)).BeginInit();
            this.tabPlatformChecks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewPlatformChecks)).BeginInit();
            this.tabUDR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUserDefinedRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "");
            this.m_imageList.Images.SetKeyName(1, "");
            this.m_imageList.Images.SetKeyName(2, "");
            this.m_imageList.Images.SetKeyName(3, "");
            this.m_imageList.Images.SetKeyName(4, "");
            this.m_imageList.Images.SetKeyName(5, "");
            this.m_imageList.Images.SetKeyName(6, "");
            this.m_imageList.Images.SetKeyName(7, "");
            this.m_imageList.Images.SetKeyName(8, "");
            this.m_imageList.Images.SetKeyName(9, "");
            this.m_imageList.Images.SetKeyName(10, "");
            this.m_imageList.Images.SetKeyName(11, "");
            this.m_imageList.Images.SetKeyName(12, "");
            this.m_imageList.Images.SetKeyName(13, "");
            this.m_imageList.Images.SetKeyName(14, "");
            this.m_imageList.Images.SetKeyName(15, "");
            this.m_imageList.Images.SetKeyName(16, "");
            this.m_imageList.Images.SetKeyName(17, "");
            this.m_imageList.Images.SetKeyName(18, "");
            this.m_imageList.Images.SetKeyName(19, "");
            this.m_imageList.Images.SetKeyName(20, "");
            this.m_imageList.Images.SetKeyName(21, "");
            this.m_imageList.Images.SetKeyName(22, "");
            this.m_imageList.Images.SetKeyName(23, "");
            this.m_imageList.Images.SetKeyName(24, "Export2PDF.bmp");
            this.m_imageList.Images.SetKeyName(25, "Export2Word.bmp");
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_mainMenu);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_splitterEventLog);
            this.m_splitContainer.Panel2.Controls.Add(this.m_panelStepsDetails);
            this.m_splitContainer.Panel2.Controls.Add(this.m_tabControlEventLog);
            this.m_splitContainer.Panel2.Controls.Add(this.m_statusBar);
            this.m_splitContainer.Size = new System.Drawing.Size(736, 537);
            this.m_splitContainer.SplitterDistance = 26;
            this.m_splitContainer.SplitterWidth = 1;
            this.m_splitContainer.TabIndex = 0;
            // 
            // m_mainMenu
            // 
            this.m_mainMenu.BackColor = System.Drawing.SystemColors.Control;
            this.m_mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainMenufile,
            this.m_mainMenuView,
            this.m_mainMenuAudit,
            this.m_mainMenuTools,
            this.m_mainMenuHelp});
            this.m_mainMenu.Location = new System.Drawing.Point(0, 0);
            this.m_mainMenu.Name = "m_mainMenu";
            this.m_mainMenu.Size = new System.Drawing.Size(736, 24);
            this.m_mainMenu.TabIndex = 0;
            this.m_mainMenu.Text = "menuStrip1";
            // 
            // m_mainMenufile
            // 
            this.m_mainMenufile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_fileMenuNew,
            this.m_mainFileSeparator1,
            this.m_fileMenuExit});
            this.m_mainMenufile.Name = "m_mainMenufile";
            this.m_mainMenufile.Size = new System.Drawing.Size(37, 20);
            this.m_mainMenufile.Text = "File";
            // 
            // m_fileMenuNew
            // 
            this.m_fileMenuNew.Name = "m_fileMenuNew";
            this.m_fileMenuNew.Size = new System.Drawing.Size(98, 22);
            this.m_fileMenuNew.Text = "New";
            this.m_fileMenuNew.Click += new System.EventHandler(this.m_fileMenuNew_Click);
            // 
            // m_mainFileSeparator1
            // 
            this.m_mainFileSeparator1.Name = "m_mainFileSeparator1";
            this.m_mainFileSeparator1.Size = new System.Drawing.Size(95, 6);
            // 
            // m_fileMenuExit
            // 
            this.m_fileMenuExit.Name = "m_fileMenuExit";
            this.m_fileMenuExit.Size = new System.Drawing.Size(98, 22);
            this.m_fileMenuExit.Text = "Exit";
            this.m_fileMenuExit.Click += new System.EventHandler(this.m_fileMenuExit_Click);
            // 
            // m_mainMenuView
            // 
            this.m_mainMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainViewSwap,
            this.m_mainViewEventLog});
            this.m_mainMenuView.Name = "m_mainMenuView";
            this.m_mainMenuView.Size = new System.Drawing.Size(44, 20);
            this.m_mainMenuView.Text = "View";
            // 
            // m_mainViewSwap
            // 
            this.m_mainViewSwap.Image = ((System.Drawing.Image)(resources.GetObject("m_mainViewSwap.Image")));
            this.m_mainViewSwap.Name = "m_mainViewSwap";
            this.m_mainViewSwap.Size = new System.Drawing.Size(167, 22);
            this.m_mainViewSwap.Text = "&Switch Panes";
            this.m_mainViewSwap.Click += new System.EventHandler(this.m_mainViewSwap_Click);
            // 
            // m_mainViewEventLog
            // 
            this.m_mainViewEventLog.Checked = true;
            this.m_mainViewEventLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_mainViewEventLog.Name = "m_mainViewEventLog";
            this.m_mainViewEventLog.Size = new System.Drawing.Size(167, 22);
            this.m_mainViewEventLog.Text = "Display &Event Log";
            this.m_mainViewEventLog.Click += new System.EventHandler(this.m_mainViewEventLog_Click);
            // 
            // m_mainMenuAudit
            // 
            this.m_mainMenuAudit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuImportRule,
            this.toolStripSeparator1,
            this.m_mainAuditRunStep,
            this.m_mainAuditRunAll,
            this.m_mainAuditOverride,
            this.m_mainAuditUncheckStep});
            this.m_mainMenuAudit.Name = "m_mainMenuAudit";
            this.m_mainMenuAudit.Size = new System.Drawing.Size(48, 20);
            this.m_mainMenuAudit.Text = "Audit";
            // 
            // m_menuImportRule
            // 
            this.m_menuImportRule.Enabled = false;
            this.m_menuImportRule.Name = "m_menuImportRule";
            this.m_menuImportRule.Size = new System.Drawing.Size(146, 22);
            this.m_menuImportRule.Text = "Import Rule";
            this.m_menuImportRule.Click += new System.EventHandler(this.m_menuImportRule_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // m_mainAuditRunStep
            // 
            this.m_mainAuditRunStep.Enabled = false;
            this.m_mainAuditRunStep.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditRunStep.Image")));
            this.m_mainAuditRunStep.Name = "m_mainAuditRunStep";
            this.m_mainAuditRunStep.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditRunStep.Text = "&Run Step";
            this.m_mainAuditRunStep.Click += new System.EventHandler(this.m_mainAuditRunStep_Click);
            // 
            // m_mainAuditRunAll
            // 
            this.m_mainAuditRunAll.Enabled = false;
            this.m_mainAuditRunAll.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditRunAll.Image")));
            this.m_mainAuditRunAll.Name = "m_mainAuditRunAll";
            this.m_mainAuditRunAll.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditRunAll.Text = "Run &All";
            this.m_mainAuditRunAll.Click += new System.EventHandler(this.m_mainAuditRunAll_Click);
            // 
            // m_mainAuditOverride
            // 
            this.m_mainAuditOverride.Enabled = false;
            this.m_mainAuditOverride.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditOverride.Image")));
            this.m_mainAuditOverride.Name = "m_mainAuditOverride";
            this.m_mainAuditOverride.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditOverride.Text = "&Override";
            this.m_mainAuditOverride.Click += new System.EventHandler(this.m_mainAuditOverride_Click);
            // 
            // m_mainAuditUncheckStep
            // 
            this.m_mainAuditUncheckStep.Enabled = false;
            this.m_mainAuditUncheckStep.Image = ((System.Drawing.Image)(resources.GetObject("m_mainAuditUncheckStep.Image")));
            this.m_mainAuditUncheckStep.Name = "m_mainAuditUncheckStep";
            this.m_mainAuditUncheckStep.Size = new System.Drawing.Size(146, 22);
            this.m_mainAuditUncheckStep.Text = "&Uncheck Step";
            this.m_mainAuditUncheckStep.Click += new System.EventHandler(this.m_mainAuditUncheckStep_Click);
            // 
            // m_mainMenuTools
            // 
            this.m_mainMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainToolsExportToExcel,
            this.m_MenuToolsPreviousReports,
            this.m_menuToolsClearEventLog});
            this.m_mainMenuTools.Name = "m_mainMenuTools";
            this.m_mainMenuTools.Size = new System.Drawing.Size(48, 20);
            this.m_mainMenuTools.Text = "Tools";
            // 
            // m_mainToolsExportToExcel
            // 
            this.m_mainToolsExportToExcel.Name = "m_mainToolsExportToExcel";
            this.m_mainToolsExportToExcel.Size = new System.Drawing.Size(244, 22);
            this.m_mainToolsExportToExcel.Text = "Generate Report";
            this.m_mainToolsExportToExcel.Click += new System.EventHandler(this.m_mainToolsExportToExcel_Click);
            // 
            // m_MenuToolsPreviousReports
            // 
            this.m_MenuToolsPreviousReports.Name = "m_MenuToolsPreviousReports";
            this.m_MenuToolsPreviousReports.Size = new System.Drawing.Size(244, 22);
            this.m_MenuToolsPreviousReports.Text = "View Previous Reports";
            this.m_MenuToolsPreviousReports.Click += new System.EventHandler(this.m_MenuToolsPreviousReports_Click);
            // 
            // m_menuToolsClearEventLog
            // 
            this.m_menuToolsClearEventLog.Name = "m_menuToolsClearEventLog";
            this.m_menuToolsClearEventLog.Size = new System.Drawing.Size(244, 22);
            this.m_menuToolsClearEventLog.Text = "Clear Audit Logs and Rule States";
            this.m_menuToolsClearEventLog.Click += new System.EventHandler(this.m_menuToolsClearEventLog_Click);
            // 
            // m_mainMenuHelp
            // 
            this.m_mainMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainHelpContents,
            this.m_mainHelpAboutCART});
            this.m_mainMenuHelp.Name = "m_mainMenuHelp";
            this.m_mainMenuHelp.Size = new System.Drawing.Size(44, 20);
            this.m_mainMenuHelp.Text = "Help";
            // 
            // m_mainHelpContents
            // 
            this.m_mainHelpContents.Name = "m_mainHelpContents";
            this.m_mainHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.m_mainHelpContents.Size = new System.Drawing.Size(321, 22);
            this.m_mainHelpContents.Text = "&Contents...";
            this.m_mainHelpContents.Click += new System.EventHandler(this.m_mainHelpContents_Click);
            // 
            // m_mainHelpAboutCART
            // 
            this.m_mainHelpAboutCART.Name = "m_mainHelpAboutCART";
            this.m_mainHelpAboutCART.Size = new System.Drawing.Size(321, 22);
            this.m_mainHelpAboutCART.Text = "&About Configuration Audit and Reporting Tool";
            this.m_mainHelpAboutCART.Click += new System.EventHandler(this.m_mainHelpAboutCART_Click);
            // 
            // m_splitterEventLog
            // 
            this.m_splitterEventLog.BackColor = System.Drawing.SystemColors.Control;
            this.m_splitterEventLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitterEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_splitterEventLog.Location = new System.Drawing.Point(0, 375);
            this.m_splitterEventLog.MinExtra = 1;
            this.m_splitterEventLog.MinSize = 1;
            this.m_splitterEventLog.Name = "m_splitterEventLog";
            this.m_splitterEventLog.Size = new System.Drawing.Size(736, 3);
            this.m_splitterEventLog.TabIndex = 22;
            this.m_splitterEventLog.TabStop = false;
            // 
            // m_panelStepsDetails
            // 
            this.m_panelStepsDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_panelStepsDetails.Controls.Add(this.m_toolBarSteps);
            this.m_panelStepsDetails.Controls.Add(this.m_panelSteps);
            this.m_panelStepsDetails.Controls.Add(this.m_splitterStepDetails);
            this.m_panelStepsDetails.Controls.Add(this.m_panelDescription);
            this.m_panelStepsDetails.Controls.Add(this.m_splitterSteps);
            this.m_panelStepsDetails.Controls.Add(this.m_panelTopics);
            this.m_panelStepsDetails.Controls.Add(this.m_toolBar);
            this.m_panelStepsDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelStepsDetails.Location = new System.Drawing.Point(0, 0);
            this.m_panelStepsDetails.Name = "m_panelStepsDetails";
            this.m_panelStepsDetails.Size = new System.Drawing.Size(736, 378);
            this.m_panelStepsDetails.TabIndex = 16;
            this.m_panelStepsDetails.Resize += new System.EventHandler(this.m_panelStepsDetails_Resize);
            // 
            // m_toolBarSteps
            // 
            this.m_toolBarSteps.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.m_toolBarSteps.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonStepsSeparator1,
            this.m_toolButtonRunNext,
            this.m_toolButtonRunAll,
            this.m_toolButtonStepsSeparator2,
            this.m_toolButtonOverride,
            this.m_toolButtonUncheckLast,
            this.m_toolButtonStepsSeparator3});
            this.m_toolBarSteps.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_toolBarSteps.DropDownArrows = true;
            this.m_toolBarSteps.ImageList = this.m_imageList;
            this.m_toolBarSteps.Location = new System.Drawing.Point(292, 336);
            this.m_toolBarSteps.Name = "m_toolBarSteps";
            this.m_toolBarSteps.ShowToolTips = true;
            this.m_toolBarSteps.Size = new System.Drawing.Size(444, 42);
            this.m_toolBarSteps.TabIndex = 35;
            this.m_toolBarSteps.Wrappable = false;
            this.m_toolBarSteps.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolBarSteps_ButtonClick);
            // 
            // m_toolButtonStepsSeparator1
            // 
            this.m_toolButtonStepsSeparator1.Name = "m_toolButtonStepsSeparator1";
            this.m_toolButtonStepsSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonRunNext
            // 
            this.m_toolButtonRunNext.ImageIndex = 15;
            this.m_toolButtonRunNext.Name = "m_toolButtonRunNext";
            this.m_toolButtonRunNext.Text = "Run Step";
            this.m_toolButtonRunNext.ToolTipText = "Run current step only";
            // 
            // m_toolButtonRunAll
            // 
            this.m_toolButtonRunAll.ImageIndex = 14;
            this.m_toolButtonRunAll.Name = "m_toolButtonRunAll";
            this.m_toolButtonRunAll.Text = "Run All";
            this.m_toolButtonRunAll.ToolTipText = "Run all steps within the current topic";
            // 
            // m_toolButtonStepsSeparator2
            // 
            this.m_toolButtonStepsSeparator2.Name = "m_toolButtonStepsSeparator2";
            this.m_toolButtonStepsSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonOverride
            // 
            this.m_toolButtonOverride.ImageIndex = 11;
            this.m_toolButtonOverride.Name = "m_toolButtonOverride";
            this.m_toolButtonOverride.Text = "Override";
            this.m_toolButtonOverride.ToolTipText = "Manually override the step state to be completed";
            // 
            // m_toolButtonUncheckLast
            // 
            this.m_toolButtonUncheckLast.ImageIndex = 21;
            this.m_toolButtonUncheckLast.Name = "m_toolButtonUncheckLast";
            this.m_toolButtonUncheckLast.Text = "Uncheck Step";
            this.m_toolButtonUncheckLast.ToolTipText = "Uncheck the execution state of the current step (This is not an \'undo\' process!)" +
                "";
            // 
            // m_toolButtonStepsSeparator3
            // 
            this.m_toolButtonStepsSeparator3.Name = "m_toolButtonStepsSeparator3";
            this.m_toolButtonStepsSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_panelSteps
            // 
            this.m_panelSteps.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelSteps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelSteps.Controls.Add(this.m_gridSteps);
            this.m_panelSteps.Controls.Add(this.m_labelAuditRuleSteps);
            this.m_panelSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelSteps.Location = new System.Drawing.Point(292, 131);
            this.m_panelSteps.Name = "m_panelSteps";
            this.m_panelSteps.Size = new System.Drawing.Size(444, 247);
            this.m_panelSteps.TabIndex = 38;
            // 
            // m_gridSteps
            // 
            this.m_gridSteps.AllowUserToAddRows = false;
            this.m_gridSteps.AllowUserToDeleteRows = false;
            this.m_gridSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridSteps.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridSteps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_gridSteps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColStepState,
            this.mColStepRun,
            this.mColUDS,
            this.mColStepSteps});
            this.m_gridSteps.Location = new System.Drawing.Point(-1, 18);
            this.m_gridSteps.MultiSelect = false;
            this.m_gridSteps.Name = "m_gridSteps";
            this.m_gridSteps.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridSteps.Size = new System.Drawing.Size(444, 187);
            this.m_gridSteps.TabIndex = 36;
            this.m_gridSteps.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridSteps_CellClick);
            this.m_gridSteps.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridSteps_CellContentClick);
            this.m_gridSteps.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gridSteps_KeyDown);
            // 
            // mColStepState
            // 
            this.mColStepState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColStepState.FalseValue = "0";
            this.mColStepState.HeaderText = "State";
            this.mColStepState.IndeterminateValue = "2";
            this.mColStepState.Name = "mColStepState";
            this.mColStepState.ReadOnly = true;
            this.mColStepState.ThreeState = true;
            this.mColStepState.Width = 38;
            // 
            // mColStepRun
            // 
            this.mColStepRun.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColStepRun.FalseValue = "no";
            this.mColStepRun.HeaderText = "Run?";
            this.mColStepRun.IndeterminateValue = "maybe";
            this.mColStepRun.Name = "mColStepRun";
            this.mColStepRun.TrueValue = "yes";
            this.mColStepRun.Width = 39;
            // 
            // mColUDS
            // 
            this.mColUDS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColUDS.HeaderText = "UDS";
            this.mColUDS.Name = "mColUDS";
            this.mColUDS.ReadOnly = true;
            this.mColUDS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mColUDS.Width = 36;
            // 
            // mColStepSteps
            // 
            this.mColStepSteps.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColStepSteps.HeaderText = "Steps";
            this.mColStepSteps.Name = "mColStepSteps";
            this.mColStepSteps.ReadOnly = true;
            this.mColStepSteps.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_labelAuditRuleSteps
            // 
            this.m_labelAuditRuleSteps.AutoSize = true;
            this.m_labelAuditRuleSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelAuditRuleSteps.Location = new System.Drawing.Point(3, 2);
            this.m_labelAuditRuleSteps.Name = "m_labelAuditRuleSteps";
            this.m_labelAuditRuleSteps.Size = new System.Drawing.Size(121, 13);
            this.m_labelAuditRuleSteps.TabIndex = 37;
            this.m_labelAuditRuleSteps.Text = "Steps for Audit Rule";
            // 
            // m_splitterStepDetails
            // 
            this.m_splitterStepDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_splitterStepDetails.Location = new System.Drawing.Point(292, 128);
            this.m_splitterStepDetails.Name = "m_splitterStepDetails";
            this.m_splitterStepDetails.Size = new System.Drawing.Size(444, 3);
            this.m_splitterStepDetails.TabIndex = 34;
            this.m_splitterStepDetails.TabStop = false;
            // 
            // m_panelDescription
            // 
            this.m_panelDescription.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelDescription.Controls.Add(this.m_tabStepDetails);
            this.m_panelDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelDescription.Location = new System.Drawing.Point(292, 28);
            this.m_panelDescription.Name = "m_panelDescription";
            this.m_panelDescription.Size = new System.Drawing.Size(444, 100);
            this.m_panelDescription.TabIndex = 33;
            // 
            // m_tabStepDetails
            // 
            this.m_tabStepDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tabStepDetails.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.m_tabStepDetails.Controls.Add(this.tabPage5);
            this.m_tabStepDetails.Controls.Add(this.m_pageParameters);
            this.m_tabStepDetails.ImageList = this.m_imageList;
            this.m_tabStepDetails.ItemSize = new System.Drawing.Size(87, 22);
            this.m_tabStepDetails.Location = new System.Drawing.Point(0, 0);
            this.m_tabStepDetails.Name = "m_tabStepDetails";
            this.m_tabStepDetails.SelectedIndex = 0;
            this.m_tabStepDetails.ShowToolTips = true;
            this.m_tabStepDetails.Size = new System.Drawing.Size(442, 100);
            this.m_tabStepDetails.TabIndex = 34;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.m_textDescription);
            this.tabPage5.ImageIndex = 13;
            this.tabPage5.Location = new System.Drawing.Point(4, 26);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(434, 70);
            this.tabPage5.TabIndex = 0;
            this.tabPage5.Text = "Description";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // m_textDescription
            // 
            this.m_textDescription.BackColor = System.Drawing.Color.PapayaWhip;
            this.m_textDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textDescription.Location = new System.Drawing.Point(0, 0);
            this.m_textDescription.Name = "m_textDescription";
            this.m_textDescription.ReadOnly = true;
            this.m_textDescription.Size = new System.Drawing.Size(434, 70);
            this.m_textDescription.TabIndex = 0;
            this.m_textDescription.Text = "";
            // 
            // m_pageParameters
            // 
            this.m_pageParameters.Controls.Add(this.m_panelParameters);
            this.m_pageParameters.ImageIndex = 12;
            this.m_pageParameters.Location = new System.Drawing.Point(4, 26);
            this.m_pageParameters.Name = "m_pageParameters";
            this.m_pageParameters.Size = new System.Drawing.Size(434, 70);
            this.m_pageParameters.TabIndex = 1;
            this.m_pageParameters.Text = "Parameters";
            this.m_pageParameters.UseVisualStyleBackColor = true;
            this.m_pageParameters.Visible = false;
            // 
            // m_panelParameters
            // 
            this.m_panelParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelParameters.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelParameters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelParameters.Controls.Add(this.m_labelParam);
            this.m_panelParameters.Controls.Add(this.m_gridParameters);
            this.m_panelParameters.Location = new System.Drawing.Point(0, 0);
            this.m_panelParameters.Name = "m_panelParameters";
            this.m_panelParameters.Size = new System.Drawing.Size(429, 111);
            this.m_panelParameters.TabIndex = 0;
            // 
            // m_labelParam
            // 
            this.m_labelParam.AutoSize = true;
            this.m_labelParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelParam.Location = new System.Drawing.Point(3, 1);
            this.m_labelParam.Name = "m_labelParam";
            this.m_labelParam.Size = new System.Drawing.Size(70, 13);
            this.m_labelParam.TabIndex = 1;
            this.m_labelParam.Text = "Parameters";
            // 
            // m_gridParameters
            // 
            this.m_gridParameters.AllowUserToAddRows = false;
            this.m_gridParameters.AllowUserToDeleteRows = false;
            this.m_gridParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridParameters.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_gridParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_gridParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_FormName,
            this.m_FieldName,
            this.m_Fid});
            this.m_gridParameters.Location = new System.Drawing.Point(0, 17);
            this.m_gridParameters.Name = "m_gridParameters";
            this.m_gridParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridParameters.Size = new System.Drawing.Size(428, 52);
            this.m_gridParameters.TabIndex = 0;
            // 
            // m_FormName
            // 
            this.m_FormName.HeaderText = "Form";
            this.m_FormName.Name = "m_FormName";
            this.m_FormName.ReadOnly = true;
            // 
            // m_FieldName
            // 
            this.m_FieldName.HeaderText = "Field Name";
            this.m_FieldName.Name = "m_FieldName";
            this.m_FieldName.ReadOnly = true;
            // 
            // m_Fid
            // 
            this.m_Fid.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_Fid.HeaderText = "Field Id";
            this.m_Fid.Name = "m_Fid";
            this.m_Fid.ReadOnly = true;
            // 
            // m_splitterSteps
            // 
            this.m_splitterSteps.Location = new System.Drawing.Point(289, 28);
            this.m_splitterSteps.MinExtra = 1;
            this.m_splitterSteps.MinSize = 1;
            this.m_splitterSteps.Name = "m_splitterSteps";
            this.m_splitterSteps.Size = new System.Drawing.Size(3, 350);
            this.m_splitterSteps.TabIndex = 32;
            this.m_splitterSteps.TabStop = false;
            // 
            // m_panelTopics
            // 
            this.m_panelTopics.BackColor = System.Drawing.Color.DarkGray;
            this.m_panelTopics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelTopics.Controls.Add(this.m_labelAuditRule);
            this.m_panelTopics.Controls.Add(this.m_gridTopics);
            this.m_panelTopics.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelTopics.Location = new System.Drawing.Point(0, 28);
            this.m_panelTopics.Name = "m_panelTopics";
            this.m_panelTopics.Size = new System.Drawing.Size(289, 350);
            this.m_panelTopics.TabIndex = 37;
            // 
            // m_labelAuditRule
            // 
            this.m_labelAuditRule.AutoSize = true;
            this.m_labelAuditRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelAuditRule.Location = new System.Drawing.Point(-1, 2);
            this.m_labelAuditRule.Name = "m_labelAuditRule";
            this.m_labelAuditRule.Size = new System.Drawing.Size(66, 13);
            this.m_labelAuditRule.TabIndex = 2;
            this.m_labelAuditRule.Text = "Audit Rule";
            // 
            // m_gridTopics
            // 
            this.m_gridTopics.AllowUserToAddRows = false;
            this.m_gridTopics.AllowUserToDeleteRows = false;
            this.m_gridTopics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridTopics.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridTopics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_gridTopics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColState,
            this.mColUDR,
            this.mColRules});
            this.m_gridTopics.Location = new System.Drawing.Point(0, 15);
            this.m_gridTopics.MultiSelect = false;
            this.m_gridTopics.Name = "m_gridTopics";
            this.m_gridTopics.ReadOnly = true;
            this.m_gridTopics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_gridTopics.Size = new System.Drawing.Size(289, 330);
            this.m_gridTopics.TabIndex = 1;
            this.m_gridTopics.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_gridTopics_CellClick);
            this.m_gridTopics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gridTopics_KeyDown);
            // 
            // mColState
            // 
            this.mColState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColState.FalseValue = "0";
            this.mColState.HeaderText = "State";
            this.mColState.Name = "mColState";
            this.mColState.ReadOnly = true;
            this.mColState.TrueValue = "1";
            this.mColState.Width = 38;
            // 
            // mColUDR
            // 
            this.mColUDR.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.mColUDR.HeaderText = "UDR";
            this.mColUDR.Name = "mColUDR";
            this.mColUDR.ReadOnly = true;
            this.mColUDR.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.mColUDR.Width = 37;
            // 
            // mColRules
            // 
            this.mColRules.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColRules.HeaderText = "Rules";
            this.mColRules.Name = "mColRules";
            this.mColRules.ReadOnly = true;
            this.mColRules.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // m_toolBar
            // 
            this.m_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_toolButtonNew,
            this.m_toolButtonStepsSeparator4,
            this.m_toolButtonEventLog,
            this.m_toolButtonSwap,
            this.m_toolButtonStepsSeparator5,
            this.m_toolButtonRunAllRules,
            this.m_toolButtonCancel,
            this.m_toolButtonStepsSeparator6,
            this.m_toolButtonExportToExcel,
            this.m_toolButtonStepsSeparator7,
            this.m_toolButtonClearEventLog});
            this.m_toolBar.ButtonSize = new System.Drawing.Size(23, 22);
            this.m_toolBar.DropDownArrows = true;
            this.m_toolBar.ImageList = this.m_imageList;
            this.m_toolBar.Location = new System.Drawing.Point(0, 0);
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.ShowToolTips = true;
            this.m_toolBar.Size = new System.Drawing.Size(736, 28);
            this.m_toolBar.TabIndex = 20;
            this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolBar_ButtonClick);
            // 
            // m_toolButtonNew
            // 
            this.m_toolButtonNew.ImageIndex = 8;
            this.m_toolButtonNew.Name = "m_toolButtonNew";
            this.m_toolButtonNew.ToolTipText = "Create a new audit project";
            // 
            // m_toolButtonStepsSeparator4
            // 
            this.m_toolButtonStepsSeparator4.Name = "m_toolButtonStepsSeparator4";
            this.m_toolButtonStepsSeparator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonEventLog
            // 
            this.m_toolButtonEventLog.ImageIndex = 4;
            this.m_toolButtonEventLog.Name = "m_toolButtonEventLog";
            this.m_toolButtonEventLog.Pushed = true;
            this.m_toolButtonEventLog.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.m_toolButtonEventLog.ToolTipText = "Show/hide event log viewer";
            // 
            // m_toolButtonSwap
            // 
            this.m_toolButtonSwap.ImageIndex = 22;
            this.m_toolButtonSwap.Name = "m_toolButtonSwap";
            this.m_toolButtonSwap.ToolTipText = "Swap Topics and Steps panes";
            // 
            // m_toolButtonStepsSeparator5
            // 
            this.m_toolButtonStepsSeparator5.Name = "m_toolButtonStepsSeparator5";
            this.m_toolButtonStepsSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonRunAllRules
            // 
            this.m_toolButtonRunAllRules.ImageIndex = 18;
            this.m_toolButtonRunAllRules.Name = "m_toolButtonRunAllRules";
            this.m_toolButtonRunAllRules.ToolTipText = "Run All steps for all Rules for the selected config";
            // 
            // m_toolButtonCancel
            // 
            this.m_toolButtonCancel.ImageIndex = 19;
            this.m_toolButtonCancel.Name = "m_toolButtonCancel";
            this.m_toolButtonCancel.ToolTipText = "Cancel Run All Rules Execution";
            // 
            // m_toolButtonStepsSeparator6
            // 
            this.m_toolButtonStepsSeparator6.Name = "m_toolButtonStepsSeparator6";
            this.m_toolButtonStepsSeparator6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonExportToExcel
            // 
            this.m_toolButtonExportToExcel.ImageIndex = 3;
            this.m_toolButtonExportToExcel.Name = "m_toolButtonExportToExcel";
            this.m_toolButtonExportToExcel.ToolTipText = "Generate Excel Report";
            // 
            // m_toolButtonStepsSeparator7
            // 
            this.m_toolButtonStepsSeparator7.Name = "m_toolButtonStepsSeparator7";
            this.m_toolButtonStepsSeparator7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // m_toolButtonClearEventLog
            // 
            this.m_toolButtonClearEventLog.ImageIndex = 0;
            this.m_toolButtonClearEventLog.Name = "m_toolButtonClearEventLog";
            this.m_toolButtonClearEventLog.ToolTipText = "Clear Audit logs and Rules State Checkboxes";
            // 
            // m_tabControlEventLog
            // 
            this.m_tabControlEventLog.Controls.Add(this.tabEventlog);
            this.m_tabControlEventLog.Controls.Add(this.tabPageSummary);
            this.m_tabControlEventLog.Controls.Add(this.tabRoutePattern);
            this.m_tabControlEventLog.Controls.Add(this.tabTrunkGroup);
            this.m_tabControlEventLog.Controls.Add(this.tabLocations);
            this.m_tabControlEventLog.Controls.Add(this.tabDialPlan);
            this.m_tabControlEventLog.Controls.Add(this.tabIPNetworkRegion);
            this.m_tabControlEventLog.Controls.Add(this.tabArsAar);
            this.m_tabControlEventLog.Controls.Add(this.tabCOSGroup);
            this.m_tabControlEventLog.Controls.Add(this.tabCOR);
            this.m_tabControlEventLog.Controls.Add(this.tabSLC);
            this.m_tabControlEventLog.Controls.Add(this.tabSignalingGroup);
            this.m_tabControlEventLog.Controls.Add(this.tabSystemParameters);
            this.m_tabControlEventLog.Controls.Add(this.tabAnnouncements);
            this.m_tabControlEventLog.Controls.Add(this.tabNodeNamesIP);
            this.m_tabControlEventLog.Controls.Add(this.tabIPserverInterface);
            this.m_tabControlEventLog.Controls.Add(this.tabIPCodecSet);
            this.m_tabControlEventLog.Controls.Add(this.tabMeasurements);
            this.m_tabControlEventLog.Controls.Add(this.tabRemoteAccess);
            this.m_tabControlEventLog.Controls.Add(this.tabPlatformChecks);
            this.m_tabControlEventLog.Controls.Add(this.tabUDR);
            this.m_tabControlEventLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_tabControlEventLog.Location = new System.Drawing.Point(0, 378);
            this.m_tabControlEventLog.Name = "m_tabControlEventLog";
            this.m_tabControlEventLog.SelectedIndex = 0;
            this.m_tabControlEventLog.Size = new System.Drawing.Size(736, 110);
            this.m_tabControlEventLog.TabIndex = 2;
            this.m_tabControlEventLog.Selected += new System.Windows.Forms.TabControlEventHandler(this.m_tabControlEventLog_Selected);
            // 
            // tabEventlog
            // 
            this.tabEventlog.Controls.Add(this.m_dataGridViewEventLog);
            this.tabEventlog.Location = new System.Drawing.Point(4, 22);
            this.tabEventlog.Name = "tabEventlog";
            this.tabEventlog.Padding = new System.Windows.Forms.Padding(3);
            this.tabEventlog.Size = new System.Drawing.Size(728, 84);
            this.tabEventlog.TabIndex = 0;
            this.tabEventlog.Text = "Event Log";
            this.tabEventlog.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewEventLog
            // 
            this.m_dataGridViewEventLog.AllowUserToAddRows = false;
            this.m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            this.m_dataGridViewEventLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewEventLog.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewEventLog.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewEventLog.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewEventLog.TabIndex = 0;
            this.m_dataGridViewEventLog.VirtualMode = true;
            this.m_dataGridViewEventLog.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewEventLog_DataBindingComplete);
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.Controls.Add(this.m_dataGridViewSummary);
            this.tabPageSummary.Location = new System.Drawing.Point(4, 22);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.Size = new System.Drawing.Size(728, 84);
            this.tabPageSummary.TabIndex = 11;
            this.tabPageSummary.Text = "Summary";
            this.tabPageSummary.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewSummary
            // 
            this.m_dataGridViewSummary.AllowUserToAddRows = false;
            this.m_dataGridViewSummary.AllowUserToDeleteRows = false;
            this.m_dataGridViewSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewSummary.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewSummary.ColumnHeadersVisible = false;
            this.m_dataGridViewSummary.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewSummary.Name = "m_dataGridViewSummary";
            this.m_dataGridViewSummary.Size = new System.Drawing.Size(725, 81);
            this.m_dataGridViewSummary.TabIndex = 0;
            // 
            // tabRoutePattern
            // 
            this.tabRoutePattern.Controls.Add(this.m_dataGridViewRoutePattern);
            this.tabRoutePattern.Location = new System.Drawing.Point(4, 22);
            this.tabRoutePattern.Name = "tabRoutePattern";
            this.tabRoutePattern.Padding = new System.Windows.Forms.Padding(3);
            this.tabRoutePattern.Size = new System.Drawing.Size(728, 84);
            this.tabRoutePattern.TabIndex = 1;
            this.tabRoutePattern.Text = "Route-Pattern";
            this.tabRoutePattern.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewRoutePattern
            // 
            this.m_dataGridViewRoutePattern.AllowUserToAddRows = false;
            this.m_dataGridViewRoutePattern.AllowUserToDeleteRows = false;
            this.m_dataGridViewRoutePattern.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewRoutePattern.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewRoutePattern.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewRoutePattern.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewRoutePattern.Name = "m_dataGridViewRoutePattern";
            this.m_dataGridViewRoutePattern.ReadOnly = true;
            this.m_dataGridViewRoutePattern.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewRoutePattern.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewRoutePattern.TabIndex = 0;
            this.m_dataGridViewRoutePattern.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewRoutePattern_DataBindingComplete);
            // 
            // tabTrunkGroup
            // 
            this.tabTrunkGroup.Controls.Add(this.m_dataGridViewTrunkGroup);
            this.tabTrunkGroup.Location = new System.Drawing.Point(4, 22);
            this.tabTrunkGroup.Name = "tabTrunkGroup";
            this.tabTrunkGroup.Size = new System.Drawing.Size(728, 84);
            this.tabTrunkGroup.TabIndex = 2;
            this.tabTrunkGroup.Text = "Trunk Group";
            this.tabTrunkGroup.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewTrunkGroup
            // 
            this.m_dataGridViewTrunkGroup.AllowUserToAddRows = false;
            this.m_dataGridViewTrunkGroup.AllowUserToDeleteRows = false;
            this.m_dataGridViewTrunkGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewTrunkGroup.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewTrunkGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewTrunkGroup.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewTrunkGroup.Name = "m_dataGridViewTrunkGroup";
            this.m_dataGridViewTrunkGroup.ReadOnly = true;
            this.m_dataGridViewTrunkGroup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewTrunkGroup.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewTrunkGroup.TabIndex = 0;
            this.m_dataGridViewTrunkGroup.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewTrunkGroup_DataBindingComplete);
            // 
            // tabLocations
            // 
            this.tabLocations.Controls.Add(this.m_dataGridViewLocations);
            this.tabLocations.Location = new System.Drawing.Point(4, 22);
            this.tabLocations.Name = "tabLocations";
            this.tabLocations.Size = new System.Drawing.Size(728, 84);
            this.tabLocations.TabIndex = 3;
            this.tabLocations.Text = "Locations";
            this.tabLocations.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewLocations
            // 
            this.m_dataGridViewLocations.AllowUserToAddRows = false;
            this.m_dataGridViewLocations.AllowUserToDeleteRows = false;
            this.m_dataGridViewLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewLocations.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewLocations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewLocations.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewLocations.Name = "m_dataGridViewLocations";
            this.m_dataGridViewLocations.ReadOnly = true;
            this.m_dataGridViewLocations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewLocations.Size = new System.Drawing.Size(728, 84);
            this.m_dataGridViewLocations.TabIndex = 0;
            this.m_dataGridViewLocations.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewLocations_DataBindingComplete);
            // 
            // tabDialPlan
            // 
            this.tabDialPlan.Controls.Add(this.m_dataGridViewDialPlan);
            this.tabDialPlan.Location = new System.Drawing.Point(4, 22);
            this.tabDialPlan.Name = "tabDialPlan";
            this.tabDialPlan.Size = new System.Drawing.Size(728, 84);
            this.tabDialPlan.TabIndex = 6;
            this.tabDialPlan.Text = "DialPlan";
            this.tabDialPlan.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewDialPlan
            // 
            this.m_dataGridViewDialPlan.AllowUserToAddRows = false;
            this.m_dataGridViewDialPlan.AllowUserToDeleteRows = false;
            this.m_dataGridViewDialPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewDialPlan.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewDialPlan.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewDialPlan.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewDialPlan.Name = "m_dataGridViewDialPlan";
            this.m_dataGridViewDialPlan.ReadOnly = true;
            this.m_dataGridViewDialPlan.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewDialPlan.Size = new System.Drawing.Size(728, 82);
            this.m_dataGridViewDialPlan.TabIndex = 0;
            this.m_dataGridViewDialPlan.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewDialPlan_DataBindingComplete);
            // 
            // tabIPNetworkRegion
            // 
            this.tabIPNetworkRegion.Controls.Add(this.m_dataGridViewIPNetworkRegion);
            this.tabIPNetworkRegion.Location = new System.Drawing.Point(4, 22);
            this.tabIPNetworkRegion.Name = "tabIPNetworkRegion";
            this.tabIPNetworkRegion.Size = new System.Drawing.Size(728, 84);
            this.tabIPNetworkRegion.TabIndex = 7;
            this.tabIPNetworkRegion.Text = "IP Network Region";
            this.tabIPNetworkRegion.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewIPNetworkRegion
            // 
            this.m_dataGridViewIPNetworkRegion.AllowUserToAddRows = false;
            this.m_dataGridViewIPNetworkRegion.AllowUserToDeleteRows = false;
            this.m_dataGridViewIPNetworkRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewIPNetworkRegion.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewIPNetworkRegion.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewIPNetworkRegion.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewIPNetworkRegion.Name = "m_dataGridViewIPNetworkRegion";
            this.m_dataGridViewIPNetworkRegion.ReadOnly = true;
            this.m_dataGridViewIPNetworkRegion.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewIPNetworkRegion.Size = new System.Drawing.Size(725, 84);
            this.m_dataGridViewIPNetworkRegion.TabIndex = 0;
            this.m_dataGridViewIPNetworkRegion.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewIPNetworkRegion_DataBindingComplete);
            // 
            // tabArsAar
            // 
            this.tabArsAar.Controls.Add(this.m_dataGridViewARSAAR);
            this.tabArsAar.Location = new System.Drawing.Point(4, 22);
            this.tabArsAar.Name = "tabArsAar";
            this.tabArsAar.Size = new System.Drawing.Size(728, 84);
            this.tabArsAar.TabIndex = 8;
            this.tabArsAar.Text = "ARS-AAR";
            this.tabArsAar.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewARSAAR
            // 
            this.m_dataGridViewARSAAR.AllowUserToAddRows = false;
            this.m_dataGridViewARSAAR.AllowUserToDeleteRows = false;
            this.m_dataGridViewARSAAR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewARSAAR.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewARSAAR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewARSAAR.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewARSAAR.Name = "m_dataGridViewARSAAR";
            this.m_dataGridViewARSAAR.ReadOnly = true;
            this.m_dataGridViewARSAAR.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewARSAAR.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewARSAAR.TabIndex = 0;
            this.m_dataGridViewARSAAR.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewARSAAR_DataBindingComplete);
            // 
            // tabCOSGroup
            // 
            this.tabCOSGroup.Controls.Add(this.m_dataGridViewCOS);
            this.tabCOSGroup.Location = new System.Drawing.Point(4, 22);
            this.tabCOSGroup.Name = "tabCOSGroup";
            this.tabCOSGroup.Size = new System.Drawing.Size(728, 84);
            this.tabCOSGroup.TabIndex = 8;
            this.tabCOSGroup.Text = "COS Group";
            this.tabCOSGroup.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewCOS
            // 
            this.m_dataGridViewCOS.AllowUserToAddRows = false;
            this.m_dataGridViewCOS.AllowUserToDeleteRows = false;
            this.m_dataGridViewCOS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewCOS.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCOS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewCOS.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewCOS.Name = "m_dataGridViewCOS";
            this.m_dataGridViewCOS.ReadOnly = true;
            this.m_dataGridViewCOS.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewCOS.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewCOS.TabIndex = 0;
            this.m_dataGridViewCOS.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewCOS_DataBindingComplete);
            // 
            // tabCOR
            // 
            this.tabCOR.Controls.Add(this.m_dataGridViewCOR);
            this.tabCOR.Location = new System.Drawing.Point(4, 22);
            this.tabCOR.Name = "tabCOR";
            this.tabCOR.Size = new System.Drawing.Size(728, 84);
            this.tabCOR.TabIndex = 8;
            this.tabCOR.Text = "COR";
            this.tabCOR.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewCOR
            // 
            this.m_dataGridViewCOR.AllowUserToAddRows = false;
            this.m_dataGridViewCOR.AllowUserToDeleteRows = false;
            this.m_dataGridViewCOR.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewCOR.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCOR.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewCOR.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewCOR.Name = "m_dataGridViewCOR";
            this.m_dataGridViewCOR.ReadOnly = true;
            this.m_dataGridViewCOR.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewCOR.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewCOR.TabIndex = 0;
            this.m_dataGridViewCOR.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewCOR_DataBindingComplete);
            // 
            // tabIPCodecSet
            // 
            this.tabIPCodecSet.Controls.Add(this.m_dataGridViewIPCodecSet);
            this.tabIPCodecSet.Location = new System.Drawing.Point(4, 22);
            this.tabIPCodecSet.Name = "tabIPCodecSet";
            this.tabIPCodecSet.Padding = new System.Windows.Forms.Padding(3);
            this.tabIPCodecSet.Size = new System.Drawing.Size(728, 84);
            this.tabIPCodecSet.TabIndex = 12;
            this.tabIPCodecSet.Text = "IP Codec Set";
            this.tabIPCodecSet.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewIPCodecSet
            // 
            this.m_dataGridViewIPCodecSet.AllowUserToAddRows = false;
            this.m_dataGridViewIPCodecSet.AllowUserToDeleteRows = false;
            this.m_dataGridViewIPCodecSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewIPCodecSet.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewIPCodecSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewIPCodecSet.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewIPCodecSet.Name = "m_dataGridViewIPCodecSet";
            this.m_dataGridViewIPCodecSet.ReadOnly = true;
            this.m_dataGridViewIPCodecSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewIPCodecSet.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewIPCodecSet.TabIndex = 1;
            this.m_dataGridViewIPCodecSet.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewIPCodecSet_DataBindingComplete);
            // 
            // tabSLC
            // 
            this.tabSLC.Controls.Add(this.m_dataGridViewSLC);
            this.tabSLC.Location = new System.Drawing.Point(4, 22);
            this.tabSLC.Name = "tabSLC";
            this.tabSLC.Padding = new System.Windows.Forms.Padding(3);
            this.tabSLC.Size = new System.Drawing.Size(728, 84);
            this.tabSLC.TabIndex = 12;
            this.tabSLC.Text = "Solution Level Checks";
            this.tabSLC.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewSLC
            // 
            this.m_dataGridViewSLC.AllowUserToAddRows = false;
            this.m_dataGridViewSLC.AllowUserToDeleteRows = false;
            this.m_dataGridViewSLC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewSLC.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewSLC.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewSLC.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewSLC.Name = "m_dataGridViewSLC";
            this.m_dataGridViewSLC.ReadOnly = true;
            this.m_dataGridViewSLC.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewSLC.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewSLC.TabIndex = 1;
            this.m_dataGridViewSLC.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewSLC_DataBindingComplete);
            // 
            // tabSignalingGroup
            // 
            this.tabSignalingGroup.Controls.Add(this.m_dataGridViewSignalingGroup);
            this.tabSignalingGroup.Location = new System.Drawing.Point(4, 22);
            this.tabSignalingGroup.Name = "tabSignalingGroup;";
            this.tabSignalingGroup.Padding = new System.Windows.Forms.Padding(3);
            this.tabSignalingGroup.Size = new System.Drawing.Size(728, 84);
            this.tabSignalingGroup.TabIndex = 12;
            this.tabSignalingGroup.Text = "Signaling Group";
            this.tabSignalingGroup.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewSignalingGroup
            // 
            this.m_dataGridViewSignalingGroup.AllowUserToAddRows = false;
            this.m_dataGridViewSignalingGroup.AllowUserToDeleteRows = false;
            this.m_dataGridViewSignalingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewSignalingGroup.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewSignalingGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewSignalingGroup.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewSignalingGroup.Name = "m_dataGridViewSignalingGroup";
            this.m_dataGridViewSignalingGroup.ReadOnly = true;
            this.m_dataGridViewSignalingGroup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewSignalingGroup.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewSignalingGroup.TabIndex = 1;
            this.m_dataGridViewSignalingGroup.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewSignalingGroup_DataBindingComplete);
            // 
            // tabSystemParameters
            // 
            this.tabSystemParameters.Controls.Add(this.m_dataGridViewSystemParameters);
            this.tabSystemParameters.Location = new System.Drawing.Point(4, 22);
            this.tabSystemParameters.Name = "tabSystemParameters";
            this.tabSystemParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tabSystemParameters.Size = new System.Drawing.Size(728, 84);
            this.tabSystemParameters.TabIndex = 12;
            this.tabSystemParameters.Text = "System Parameters";
            this.tabSystemParameters.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewSystemParameters
            // 
            this.m_dataGridViewSystemParameters.AllowUserToAddRows = false;
            this.m_dataGridViewSystemParameters.AllowUserToDeleteRows = false;
            this.m_dataGridViewSystemParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewSystemParameters.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewSystemParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewSystemParameters.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewSystemParameters.Name = "m_dataGridViewSystemParameters";
            this.m_dataGridViewSystemParameters.ReadOnly = true;
            this.m_dataGridViewSystemParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewSystemParameters.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewSystemParameters.TabIndex = 1;
            this.m_dataGridViewSystemParameters.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewSystemParameters_DataBindingComplete);
            // 
            // tabAnnouncements
            // 
            this.tabAnnouncements.Controls.Add(this.m_dataGridViewAnnouncements);
            this.tabAnnouncements.Location = new System.Drawing.Point(4, 22);
            this.tabAnnouncements.Name = "tabAnnouncements";
            this.tabAnnouncements.Padding = new System.Windows.Forms.Padding(3);
            this.tabAnnouncements.Size = new System.Drawing.Size(728, 84);
            this.tabAnnouncements.TabIndex = 12;
            this.tabAnnouncements.Text = "Announcements";
            this.tabAnnouncements.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewAnnouncements
            // 
            this.m_dataGridViewAnnouncements.AllowUserToAddRows = false;
            this.m_dataGridViewAnnouncements.AllowUserToDeleteRows = false;
            this.m_dataGridViewAnnouncements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewAnnouncements.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewAnnouncements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewAnnouncements.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewAnnouncements.Name = "m_dataGridViewAnnouncements";
            this.m_dataGridViewAnnouncements.ReadOnly = true;
            this.m_dataGridViewAnnouncements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewAnnouncements.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewAnnouncements.TabIndex = 1;
            this.m_dataGridViewAnnouncements.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewAnnouncements_DataBindingComplete);
            // 
            // tabNodeNamesIP
            // 
            this.tabNodeNamesIP.Controls.Add(this.m_dataGridViewNodeNamesIP);
            this.tabNodeNamesIP.Location = new System.Drawing.Point(4, 22);
            this.tabNodeNamesIP.Name = "tabNodeNamesIP";
            this.tabNodeNamesIP.Padding = new System.Windows.Forms.Padding(3);
            this.tabNodeNamesIP.Size = new System.Drawing.Size(728, 84);
            this.tabNodeNamesIP.TabIndex = 12;
            this.tabNodeNamesIP.Text = "Node Names IP";
            this.tabNodeNamesIP.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewNodeNamesIP
            // 
            this.m_dataGridViewNodeNamesIP.AllowUserToAddRows = false;
            this.m_dataGridViewNodeNamesIP.AllowUserToDeleteRows = false;
            this.m_dataGridViewNodeNamesIP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewNodeNamesIP.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewNodeNamesIP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewNodeNamesIP.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewNodeNamesIP.Name = "m_dataGridViewNodeNamesIP";
            this.m_dataGridViewNodeNamesIP.ReadOnly = true;
            this.m_dataGridViewNodeNamesIP.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewNodeNamesIP.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewNodeNamesIP.TabIndex = 1;
            this.m_dataGridViewNodeNamesIP.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewNodeNamesIP_DataBindingComplete);
            // 
            // tabIPserverInterface
            // 
            this.tabIPserverInterface.Controls.Add(this.m_dataGridViewIPserverInterface);
            this.tabIPserverInterface.Location = new System.Drawing.Point(4, 22);
            this.tabIPserverInterface.Name = "tabIPserverInterface";
            this.tabIPserverInterface.Padding = new System.Windows.Forms.Padding(3);
            this.tabIPserverInterface.Size = new System.Drawing.Size(728, 84);
            this.tabIPserverInterface.TabIndex = 12;
            this.tabIPserverInterface.Text = "IPServer Interface";
            this.tabIPserverInterface.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewIPserverInterface
            // 
            this.m_dataGridViewIPserverInterface.AllowUserToAddRows = false;
            this.m_dataGridViewIPserverInterface.AllowUserToDeleteRows = false;
            this.m_dataGridViewIPserverInterface.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewIPserverInterface.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewIPserverInterface.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewIPserverInterface.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewIPserverInterface.Name = "m_dataGridViewIPserverInterface";
            this.m_dataGridViewIPserverInterface.ReadOnly = true;
            this.m_dataGridViewIPserverInterface.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewIPserverInterface.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewIPserverInterface.TabIndex = 1;
            this.m_dataGridViewIPserverInterface.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewIPserverInterface_DataBindingComplete);
            // 
            // tabMeasurements
            // 
            this.tabMeasurements.Controls.Add(this.m_dataGridViewMeasurements);
            this.tabMeasurements.Location = new System.Drawing.Point(4, 22);
            this.tabMeasurements.Name = "tabMeasurements";
            this.tabMeasurements.Padding = new System.Windows.Forms.Padding(3);
            this.tabMeasurements.Size = new System.Drawing.Size(728, 84);
            this.tabMeasurements.TabIndex = 12;
            this.tabMeasurements.Text = "Measurements";
            this.tabMeasurements.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewMeasurements
            // 
            this.m_dataGridViewMeasurements.AllowUserToAddRows = false;
            this.m_dataGridViewMeasurements.AllowUserToDeleteRows = false;
            this.m_dataGridViewMeasurements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewMeasurements.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewMeasurements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewMeasurements.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewMeasurements.Name = "m_dataGridViewMeasurements";
            this.m_dataGridViewMeasurements.ReadOnly = true;
            this.m_dataGridViewMeasurements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewMeasurements.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewMeasurements.TabIndex = 1;
            this.m_dataGridViewMeasurements.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewMeasurements_DataBindingComplete);
            // 
            // tabRemoteAccess
            // 
            this.tabRemoteAccess.Controls.Add(this.m_dataGridViewRemoteAccess);
            this.tabRemoteAccess.Location = new System.Drawing.Point(4, 22);
            this.tabRemoteAccess.Name = "tabRemoteAccess";
            this.tabRemoteAccess.Padding = new System.Windows.Forms.Padding(3);
            this.tabRemoteAccess.Size = new System.Drawing.Size(728, 84);
            this.tabRemoteAccess.TabIndex = 12;
            this.tabRemoteAccess.Text = "Remote Access";
            this.tabRemoteAccess.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewRemoteAccess
            // 
            this.m_dataGridViewRemoteAccess.AllowUserToAddRows = false;
            this.m_dataGridViewRemoteAccess.AllowUserToDeleteRows = false;
            this.m_dataGridViewRemoteAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewRemoteAccess.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewRemoteAccess.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewRemoteAccess.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewRemoteAccess.Name = "m_dataGridViewRemoteAccess";
            this.m_dataGridViewRemoteAccess.ReadOnly = true;
            this.m_dataGridViewRemoteAccess.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewRemoteAccess.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewRemoteAccess.TabIndex = 1;
            this.m_dataGridViewRemoteAccess.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewRemoteAccess_DataBindingComplete);
            // 
            // tabPlatformChecks
            // 
            this.tabPlatformChecks.Controls.Add(this.m_dataGridViewPlatformChecks);
            this.tabPlatformChecks.Location = new System.Drawing.Point(4, 22);
            this.tabPlatformChecks.Name = "tabPlatformChecks";
            this.tabPlatformChecks.Padding = new System.Windows.Forms.Padding(3);
            this.tabPlatformChecks.Size = new System.Drawing.Size(728, 84);
            this.tabPlatformChecks.TabIndex = 12;
            this.tabPlatformChecks.Text = "Platform Checks";
            this.tabPlatformChecks.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewPlatformChecks
            // 
            this.m_dataGridViewPlatformChecks.AllowUserToAddRows = false;
            this.m_dataGridViewPlatformChecks.AllowUserToDeleteRows = false;
            this.m_dataGridViewPlatformChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewPlatformChecks.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewPlatformChecks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewPlatformChecks.Location = new System.Drawing.Point(0, 2);
            this.m_dataGridViewPlatformChecks.Name = "m_dataGridViewPlatformChecks";
            this.m_dataGridViewPlatformChecks.ReadOnly = true;
            this.m_dataGridViewPlatformChecks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewPlatformChecks.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewPlatformChecks.TabIndex = 1;
            this.m_dataGridViewPlatformChecks.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewPlatformChecks_DataBindingComplete);
            // 
            // tabUDR
            // 
            this.tabUDR.Controls.Add(this.m_dataGridViewUserDefinedRules);
            this.tabUDR.Location = new System.Drawing.Point(4, 22);
            this.tabUDR.Name = "tabUDR";
            this.tabUDR.Size = new System.Drawing.Size(728, 84);
            this.tabUDR.TabIndex = 8;
            this.tabUDR.Text = "User Defined Rules";
            this.tabUDR.UseVisualStyleBackColor = true;
            // 
            // m_dataGridViewUserDefinedRules
            // 
            this.m_dataGridViewUserDefinedRules.AllowUserToAddRows = false;
            this.m_dataGridViewUserDefinedRules.AllowUserToDeleteRows = false;
            this.m_dataGridViewUserDefinedRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewUserDefinedRules.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewUserDefinedRules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewUserDefinedRules.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridViewUserDefinedRules.Name = "m_dataGridViewUserDefinedRules";
            this.m_dataGridViewUserDefinedRules.ReadOnly = true;
            this.m_dataGridViewUserDefinedRules.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridViewUserDefinedRules.Size = new System.Drawing.Size(728, 81);
            this.m_dataGridViewUserDefinedRules.TabIndex = 0;
            this.m_dataGridViewUserDefinedRules.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewUserDefinedRules_DataBindingComplete);
            // 
            // m_statusBar
            // 
            this.m_statusBar.Location = new System.Drawing.Point(0, 488);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_panelStatusText,
            this.m_panelProgress});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.Size = new System.Drawing.Size(736, 22);
            this.m_statusBar.TabIndex = 13;
            // 
            // m_panelStatusText
            // 
            this.m_panelStatusText.Name = "m_panelStatusText";
            this.m_panelStatusText.Text = "Ready";
            this.m_panelStatusText.Width = 400;
            // 
            // m_panelProgress
            // 
            this.m_panelProgress.Name = "m_panelProgress";
            this.m_panelProgress.Width = 35;
            // 
            // m_pageDescription
            // 
            this.m_pageDescription.Location = new System.Drawing.Point(0, 0);
            this.m_pageDescription.Name = "m_pageDescription";
            this.m_pageDescription.Size = new System.Drawing.Size(200, 100);
            this.m_pageDescription.TabIndex = 0;
            // 
            // m_mainAuditSeparator1
            // 
            this.m_mainAuditSeparator1.Name = "m_mainAuditSeparator1";
            this.m_mainAuditSeparator1.Size = new System.Drawing.Size(147, 6);
            // 
            // m_gridStyleEventLog
            // 
            this.m_gridStyleEventLog.DataGrid = null;
            this.m_gridStyleEventLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // CARTUIMainForm
            //
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(736, 537);
            this.Controls.Add(this.m_splitContainer);
            this.MainMenuStrip = this.m_mainMenu;
            this.Name = "CARTUIMainForm";
            this.Text = "Configuration Audit and Reporting Tool";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CARTUIMainForm_FormClosed);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_mainMenu.ResumeLayout(false);
            this.m_mainMenu.PerformLayout();
            this.m_panelStepsDetails.ResumeLayout(false);
            this.m_panelStepsDetails.PerformLayout();
            this.m_panelSteps.ResumeLayout(false);
            this.m_panelSteps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSteps)).EndInit();
            this.m_panelDescription.ResumeLayout(false);
            this.m_tabStepDetails.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.m_pageParameters.ResumeLayout(false);
            this.m_panelParameters.ResumeLayout(false);
            this.m_panelParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridParameters)).EndInit();
            this.m_panelTopics.ResumeLayout(false);
            this.m_panelTopics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTopics)).EndInit();
            this.m_tabControlEventLog.ResumeLayout(false);
            this.tabEventlog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            this.tabPageSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSummary)).EndInit();
            this.tabRoutePattern.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRoutePattern)).EndInit();
            this.tabTrunkGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTrunkGroup)).EndInit();
            this.tabLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewLocations)).EndInit();
            this.tabDialPlan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewDialPlan)).EndInit();
            this.tabIPNetworkRegion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewIPNetworkRegion)).EndInit();
            this.tabArsAar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewARSAAR)).EndInit();
            this.tabCOSGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewCOS)).EndInit();
            this.tabCOR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewCOR)).EndInit();
            this.tabIPCodecSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewIPCodecSet)).EndInit();
            this.tabSLC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSLC)).EndInit();
            this.tabSignalingGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSignalingGroup)).EndInit();
            this.tabSystemParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewSystemParameters)).EndInit();
            this.tabAnnouncements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewAnnouncements)).EndInit();
            this.tabNodeNamesIP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewNodeNamesIP)).EndInit();
            this.tabIPserverInterface.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewIPserverInterface)).EndInit();
            this.tabMeasurements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewMeasurements)).EndInit();
            this.tabRemoteAccess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRemoteAccess)).EndInit();
            this.tabPlatformChecks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewPlatformChecks)).EndInit();
            this.tabUDR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewUserDefinedRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelStatusText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelProgress)).EndInit();
            this.ResumeLayout(false);
            
        }
	}
}
