/*
 * Shows the tables of one HV dataset as read-only grids on extra tabs of a BaseConfigResultsForm.
 * The constructor stores the dataset's compatibility-data flag before building the layout, because
 * the layout uses that flag to pick the compatibility columns and to show or hide the report
 * button. After the layout is built, all nine grids are bound to the same dataset, and each grid's
 * DataMember picks its table. The Severity column is coloured row by row in a paint handler. The
 * compatibility tab's buttons open dialogs, or an external report built from the dataset and a
 * data folder.
 */
#region Using namespaces

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.HV.Data;
using Galdevia.ProVision.HV.UI;
using Microsoft.Win32;
using Path = System.IO.Path;

#endregion

namespace Galdevia.ProVision.HV.UI
{
    public class HVReportForm : BaseConfigResultsForm
    {
        /// <summary>
        /// Kept so the View Compatibility Report button can pass the whole dataset to the report.
        /// </summary>
        private DataSet mDataSet;

        private System.ComponentModel.IContainer components;

        private TabPage tabPacks;
        private DataGrid dataGridPacks;
        private DataGridTableStyle stylePacks;

        private TabPage tabMarkedPorts;
        private DataGrid dataGridMarkedPorts;
        private DataGridTableStyle styleMarkedPorts;

        private TabPage tabVacantSlots;
        private DataGrid dataGridVacantSlots;

        private TabPage tabDS1;
        private DataGrid dataGridDS1;

        private TabPage tabAlarms;
        private DataGrid dataGridAlarms;
        private DataGridTableStyle styleAlarms;

        private TabPage tabErrors;
        private DataGrid dataGridErrors;
        private DataGridTableStyle styleErrors;

        private TabPage tabRTU;
        private DataGrid dataGridRTU;
        private DataGridTableStyle styleRTU;

        private TabPage tabVP;
        private DataGridTableStyle styleVP;
        private DataGrid dataGridVP;

        private TabPage tabCompatibility;
        private Panel panelComp;
        private DataGrid dataGridComp;
        private DataGridTableStyle styleComp;
        /// <summary>
        /// Its PaintCell event is wired to mSeverityColumn_PaintCell, which colours each cell by
        /// the row's Severity text.
        /// </summary>
        private ColourTextBoxColumn mSeverityColumn;
        private Button mDownloadCompButton;        
        private Button mShowCompData;
        private Panel panelCompGrid;
        private DataGridTextBoxColumn Component;
        private DataGridTextBoxColumn Code;
        private DataGridTextBoxColumn Port;
        private DataGridTextBoxColumn CurrVersion;
        private DataGridTextBoxColumn Message;
        private Button mViewCompReport;
        private DataGridTextBoxColumn currLocation;
        private Panel panelDownload;
        /// <summary>
        /// The field starts as true, but the constructor overwrites it before InitializeComponent
        /// reads it.
        /// </summary>
        private bool mCompDataAvailable = true;

        public HVReportForm(HVDiagramDataset hvDiagramDataset)
            : base(hvDiagramDataset)
        {
            mDataSet = hvDiagramDataset.HVDataSet;
            // This must be read before InitializeComponent runs. Otherwise the layout would always
            // see the default true and show all seven compatibility columns.
            mCompDataAvailable = hvDiagramDataset.HVDataSet.CompDataAvailable;

            InitializeComponent();

            // The grids exist only after InitializeComponent, so they are bound here. The
            // DataMember set in the layout then selects the table, such as "Packs" or "Alarms".
            dataGridComp.DataSource = hvDiagramDataset.HVDataSet;
            dataGridPacks.DataSource = hvDiagramDataset.HVDataSet;
            dataGridMarkedPorts.DataSource = hvDiagramDataset.HVDataSet;
            dataGridVacantSlots.DataSource = hvDiagramDataset.HVDataSet;
            dataGridDS1.DataSource = hvDiagramDataset.HVDataSet;
            dataGridAlarms.DataSource = hvDiagramDataset.HVDataSet;
            dataGridErrors.DataSource = hvDiagramDataset.HVDataSet;
            dataGridVP.DataSource = hvDiagramDataset.HVDataSet;
            dataGridRTU.DataSource = hvDiagramDataset.HVDataSet;
        }

        private string SourcePath
        {
            get
            {
                // Goes up two folder levels from the executing assembly's file. For example,
                // C:\App\bin\X.dll gives C:\App, and the path becomes C:\App\Data\Hardware Viewer.
                return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), @"Data\Hardware Viewer");
            }
        }

        private void mShowCompData_Click(object sender, EventArgs e)
        {
            HVCompData hvCompData = new HVCompData();
            hvCompData.ShowDialog();
        }

        private void mDownloadCompButton_Click(object sender, EventArgs e)
        {
            HVCompDownloadOptions hVCompDownloadOptions = new HVCompDownloadOptions();
            hVCompDownloadOptions.ShowDialog();
        }

        /// <summary>
        /// The cast assumes the row comes from the CompatibilityData table, which is the only table
        /// styleComp maps. Error rows get white on red and Warning rows get black on yellow. Any
        /// other Severity text, including none, gets black on white.
        /// </summary>
        private void mSeverityColumn_PaintCell(object sender, PaintCellEventArgs e)
        {
            HVDataSet.CompatibilityDataRow row = (HVDataSet.CompatibilityDataRow)e.Row;

            if (row.Severity == Severity.Error.ToString())
            {
                e.ForeBrush = Brushes.White;
                e.BackBrush = Brushes.Red;
            }
            else
                if (row.Severity == Severity.Warning.ToString())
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

        private void mViewCompReport_Click(object sender, EventArgs e)
        {
            // The table name passed here must match the dataset table that the compatibility grid
            // shows.
            DisplayCompExcelReport displayReport = new DisplayCompExcelReport("CompatibilityData", (HVDataSet)mDataSet, SourcePath);
            displayReport.DisplayReport();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The header and the mapping name are both set to name, so name must match the DataTable
        /// column name exactly. Null values show as blank, and the width is fixed at 70.
        /// </summary>
        protected DataGridTextBoxColumn GetColumn(string name)
        {
            DataGridTextBoxColumn column = new DataGridTextBoxColumn();
            column.Format = "";
            column.FormatInfo = null;
            column.HeaderText = name;
            column.MappingName = name;
            column.NullText = "";
            column.Width = 70;

            return column;
        }

        /// <summary>
        /// This is the same as the one-argument overload, except that the caller sets the width.
        /// </summary>
        protected DataGridTextBoxColumn GetColumn(string name, int width)
        {
            DataGridTextBoxColumn column = new DataGridTextBoxColumn();
            column.Format = "";
            column.FormatInfo = null;
            column.HeaderText = name;
            column.MappingName = name;
            column.NullText = "";
            column.Width = width;

            return column;
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) call moves a page to the front, so the last one called,
        /// Compatibility, comes first, followed by RTU and Packs. The Vacant Slots and DS1 grids
        /// have no table style, so they show the table's own columns. The Show Compatibility Data
        /// button is always hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HVReportForm));
            this.tabCompatibility = new System.Windows.Forms.TabPage();
            this.panelCompGrid = new System.Windows.Forms.Panel();
            this.dataGridComp = new System.Windows.Forms.DataGrid();
            this.styleComp = new System.Windows.Forms.DataGridTableStyle();
            this.panelComp = new System.Windows.Forms.Panel();
            this.panelDownload = new System.Windows.Forms.Panel();
            this.mDownloadCompButton = new System.Windows.Forms.Button();
            this.mViewCompReport = new System.Windows.Forms.Button();
            this.mShowCompData = new System.Windows.Forms.Button();
            this.mSeverityColumn = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
            this.currLocation = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Component = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Port = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Code = new System.Windows.Forms.DataGridTextBoxColumn();
            this.CurrVersion = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Message = new System.Windows.Forms.DataGridTextBoxColumn();
            this.tabPacks = new System.Windows.Forms.TabPage();
            this.dataGridPacks = new System.Windows.Forms.DataGrid();
            this.stylePacks = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridMarkedPorts = new System.Windows.Forms.DataGrid();
            this.styleMarkedPorts = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridVacantSlots = new System.Windows.Forms.DataGrid();
            this.dataGridDS1 = new System.Windows.Forms.DataGrid();
            this.styleAlarms = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridAlarms = new System.Windows.Forms.DataGrid();
            this.styleRTU = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridRTU = new System.Windows.Forms.DataGrid();
            this.styleErrors = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridErrors = new System.Windows.Forms.DataGrid();
            this.tabMarkedPorts = new System.Windows.Forms.TabPage();
            this.tabVacantSlots = new System.Windows.Forms.TabPage();
            this.tabDS1 = new System.Windows.Forms.TabPage();
            this.tabAlarms = new System.Windows.Forms.TabPage();
            this.tabErrors = new System.Windows.Forms.TabPage();
            this.tabVP = new System.Windows.Forms.TabPage();
            this.dataGridVP = new System.Windows.Forms.DataGrid();
            this.styleVP = new System.Windows.Forms.DataGridTableStyle();
            this.tabRTU = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).BeginInit();
            this.mTabControl.SuspendLayout();
            this.tabCompatibility.SuspendLayout();
            this.panelCompGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridComp)).BeginInit();
            this.panelComp.SuspendLayout();
            this.panelDownload.SuspendLayout();
            this.tabPacks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPacks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMarkedPorts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridVacantSlots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDS1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridRTU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridErrors)).BeginInit();
            this.tabMarkedPorts.SuspendLayout();
            this.tabVacantSlots.SuspendLayout();
            this.tabDS1.SuspendLayout();
            this.tabAlarms.SuspendLayout();
            this.tabErrors.SuspendLayout();
            this.tabVP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridVP)).BeginInit();
            this.tabRTU.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGridLog
            // 
            this.mGridLog.Size = new System.Drawing.Size(528, 208);
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(this.tabCompatibility);
            this.mTabControl.Controls.Add(this.tabPacks);
            this.mTabControl.Controls.Add(this.tabMarkedPorts);
            this.mTabControl.Controls.Add(this.tabVacantSlots);
            this.mTabControl.Controls.Add(this.tabDS1);
            this.mTabControl.Controls.Add(this.tabAlarms);
            this.mTabControl.Controls.Add(this.tabErrors);
            this.mTabControl.Controls.Add(this.tabRTU);
            this.mTabControl.Controls.Add(this.tabVP);
            this.mTabControl.ImageList = this.mImageList;
            this.mTabControl.Location = new System.Drawing.Point(5, 125);
            this.mTabControl.Size = new System.Drawing.Size(542, 241);
            this.mTabControl.Controls.SetChildIndex(this.tabVP, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabAlarms, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabErrors, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabDS1, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabVacantSlots, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabMarkedPorts, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabPacks, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabRTU, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabCompatibility, 0);
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.Images.SetKeyName(0, "Error.ico");
            // 
            // tabCompatibility
            // 
            this.tabCompatibility.Controls.Add(this.panelCompGrid);
            this.tabCompatibility.Controls.Add(this.panelComp);
            this.tabCompatibility.Location = new System.Drawing.Point(4, 23);
            this.tabCompatibility.Name = "tabCompatibility";
            this.tabCompatibility.Padding = new System.Windows.Forms.Padding(3);
            this.tabCompatibility.Size = new System.Drawing.Size(534, 214);
            this.tabCompatibility.TabIndex = 1;
            this.tabCompatibility.Text = "Compatibility Data";
            this.tabCompatibility.UseVisualStyleBackColor = true;
            // 
            // panelCompGrid
            // 
            this.panelCompGrid.Controls.Add(this.dataGridComp);
            this.panelCompGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCompGrid.Location = new System.Drawing.Point(3, 3);
            this.panelCompGrid.Name = "panelCompGrid";
            this.panelCompGrid.Size = new System.Drawing.Size(528, 167);
            this.panelCompGrid.TabIndex = 2;
            // 
            // dataGridComp
            // 
            this.dataGridComp.AllowNavigation = false;
            this.dataGridComp.CaptionVisible = false;
            this.dataGridComp.DataMember = "CompatibilityData";
            this.dataGridComp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridComp.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridComp.Location = new System.Drawing.Point(0, 0);
            this.dataGridComp.Name = "dataGridComp";
            this.dataGridComp.ReadOnly = true;
            this.dataGridComp.Size = new System.Drawing.Size(528, 167);
            this.dataGridComp.TabIndex = 0;
            this.dataGridComp.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleComp});
            // 
            // styleComp
            // 
            this.styleComp.DataGrid = this.dataGridComp;
            if (mCompDataAvailable)
                this.styleComp.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                this.mSeverityColumn,
                this.currLocation,
                this.Component,
                this.Port,
                this.Code,
                this.CurrVersion,
                this.Message});
            else
                this.styleComp.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                this.mSeverityColumn,
                this.Message});
            this.styleComp.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleComp.MappingName = "CompatibilityData";
            // 
            // panelComp
            // 
            this.panelComp.BackColor = System.Drawing.SystemColors.Control;
            this.panelComp.Controls.Add(this.panelDownload);
            this.panelComp.Controls.Add(this.mViewCompReport);
            this.panelComp.Controls.Add(this.mShowCompData);
            this.panelComp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelComp.Location = new System.Drawing.Point(3, 170);
            this.panelComp.Name = "panelComp";
            this.panelComp.Size = new System.Drawing.Size(528, 41);
            this.panelComp.TabIndex = 1;
            // 
            // panelDownload
            // 
            this.panelDownload.Controls.Add(this.mDownloadCompButton);
            this.panelDownload.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDownload.Location = new System.Drawing.Point(328, 0);
            this.panelDownload.Name = "panelDownload";
            this.panelDownload.Size = new System.Drawing.Size(200, 41);
            this.panelDownload.TabIndex = 3;
            // 
            // mDownloadCompButton
            // 
            this.mDownloadCompButton.AutoSize = true;
            this.mDownloadCompButton.Location = new System.Drawing.Point(30, 8);
            this.mDownloadCompButton.Name = "mDownloadCompButton";
            this.mDownloadCompButton.Size = new System.Drawing.Size(152, 24);
            this.mDownloadCompButton.TabIndex = 1;
            this.mDownloadCompButton.Text = "Download Compatibility Data";
            this.mDownloadCompButton.UseVisualStyleBackColor = true;
            this.mDownloadCompButton.Click += new System.EventHandler(this.mDownloadCompButton_Click);
            // 
            // mViewCompReport
            // 
            this.mViewCompReport.AutoSize = true;
            this.mViewCompReport.Location = new System.Drawing.Point(9, 8);
            this.mViewCompReport.Name = "mViewCompReport";
            this.mViewCompReport.Size = new System.Drawing.Size(136, 24);
            this.mViewCompReport.TabIndex = 2;
            this.mViewCompReport.Text = "View Compatibility Report";
            this.mViewCompReport.UseVisualStyleBackColor = true;
            this.mViewCompReport.Visible = mCompDataAvailable;
            this.mViewCompReport.Click += new System.EventHandler(this.mViewCompReport_Click);
            // 
            // mShowCompData
            // 
            this.mShowCompData.AutoSize = true;
            this.mShowCompData.Location = new System.Drawing.Point(161, 8);
            this.mShowCompData.Name = "mShowCompData";
            this.mShowCompData.Size = new System.Drawing.Size(131, 24);
            this.mShowCompData.TabIndex = 0;
            this.mShowCompData.Text = "Show Compatibility Data";
            this.mShowCompData.UseVisualStyleBackColor = true;
            this.mShowCompData.Visible = false;
            this.mShowCompData.Click += new System.EventHandler(this.mShowCompData_Click);
            // 
            // mSeverityColumn
            // 
            this.mSeverityColumn.Format = "";
            this.mSeverityColumn.FormatInfo = null;
            this.mSeverityColumn.HeaderText = "Severity";
            this.mSeverityColumn.MappingName = "Severity";
            this.mSeverityColumn.NullText = "";
            this.mSeverityColumn.Width = 75;
            this.mSeverityColumn.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.mSeverityColumn_PaintCell);
            // 
            // currLocation
            // 
            this.currLocation.Format = "";
            this.currLocation.FormatInfo = null;
            this.currLocation.HeaderText = "Location";
            this.currLocation.MappingName = "Location";
            this.currLocation.ReadOnly = true;
            this.currLocation.Width = 50;
            // 
            // Component
            // 
            this.Component.Format = "";
            this.Component.FormatInfo = null;
            this.Component.HeaderText = "Component";
            this.Component.MappingName = "Component";
            this.Component.ReadOnly = true;
            this.Component.Width = 150;
            // 
            // Port
            // 
            this.Port.Format = "";
            this.Port.FormatInfo = null;
            this.Port.HeaderText = "Port";
            this.Port.MappingName = "Port";
            this.Port.ReadOnly = true;
            this.Port.Width = 60;
            // 
            // Code
            // 
            this.Code.Format = "";
            this.Code.FormatInfo = null;
            this.Code.HeaderText = "Code";
            this.Code.MappingName = "Code";
            this.Code.Width = 75;
            // 
            // CurrVersion
            // 
            this.CurrVersion.Format = "";
            this.CurrVersion.FormatInfo = null;
            this.CurrVersion.HeaderText = "Current Version";
            this.CurrVersion.MappingName = "CurrVersion";
            this.CurrVersion.Width = 85;
            // 
            // Message
            // 
            this.Message.Format = "";
            this.Message.FormatInfo = null;
            this.Message.HeaderText = "Message";
            this.Message.MappingName = "Message";
            this.Message.Width = 1000;
            // 
            // tabPacks
            // 
            this.tabPacks.Controls.Add(this.dataGridPacks);
            this.tabPacks.Location = new System.Drawing.Point(4, 22);
            this.tabPacks.Name = "tabPacks";
            this.tabPacks.Padding = new System.Windows.Forms.Padding(3);
            this.tabPacks.Size = new System.Drawing.Size(534, 215);
            this.tabPacks.TabIndex = 1;
            this.tabPacks.Text = "Software Only";
            this.tabPacks.UseVisualStyleBackColor = true;
            // 
            // dataGridPacks
            // 
            this.dataGridPacks.AllowNavigation = false;
            this.dataGridPacks.CaptionVisible = false;
            this.dataGridPacks.DataMember = "Packs";
            this.dataGridPacks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridPacks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridPacks.Location = new System.Drawing.Point(3, 3);
            this.dataGridPacks.Name = "dataGridPacks";
            this.dataGridPacks.ReadOnly = true;
            this.dataGridPacks.Size = new System.Drawing.Size(528, 209);
            this.dataGridPacks.TabIndex = 1;
            this.dataGridPacks.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.stylePacks});
            // 
            // stylePacks
            // 
            this.stylePacks.DataGrid = this.dataGridMarkedPorts;
            this.stylePacks.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            GetColumn("Slot"),
            GetColumn("Board Type", 130)});
            this.stylePacks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.stylePacks.MappingName = "Packs";
            // 
            // dataGridMarkedPorts
            // 
            this.dataGridMarkedPorts.AllowNavigation = false;
            this.dataGridMarkedPorts.CaptionVisible = false;
            this.dataGridMarkedPorts.DataMember = "MarkedPorts";
            this.dataGridMarkedPorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridMarkedPorts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridMarkedPorts.Location = new System.Drawing.Point(3, 3);
            this.dataGridMarkedPorts.Name = "dataGridMarkedPorts";
            this.dataGridMarkedPorts.ReadOnly = true;
            this.dataGridMarkedPorts.Size = new System.Drawing.Size(528, 209);
            this.dataGridMarkedPorts.TabIndex = 2;
            this.dataGridMarkedPorts.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleMarkedPorts});
            // 
            // styleMarkedPorts
            // 
            this.styleMarkedPorts.DataGrid = this.dataGridMarkedPorts;
            this.styleMarkedPorts.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            GetColumn("Port"),
            GetColumn("Board Type", 130)});
            this.styleMarkedPorts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleMarkedPorts.MappingName = "MarkedPorts";
            // 
            // tabMarkedPorts
            // 
            this.tabMarkedPorts.Controls.Add(this.dataGridMarkedPorts);
            this.tabMarkedPorts.Location = new System.Drawing.Point(4, 22);
            this.tabMarkedPorts.Name = "tabMarkedPorts";
            this.tabMarkedPorts.Padding = new System.Windows.Forms.Padding(3);
            this.tabMarkedPorts.Size = new System.Drawing.Size(534, 215);
            this.tabMarkedPorts.TabIndex = 2;
            this.tabMarkedPorts.Text = "Marked Ports";
            this.tabMarkedPorts.UseVisualStyleBackColor = true;
            // 
            // dataGridVacantSlots
            // 
            this.dataGridVacantSlots.AllowNavigation = false;
            this.dataGridVacantSlots.CaptionVisible = false;
            this.dataGridVacantSlots.DataMember = "VacantSlots";
            this.dataGridVacantSlots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridVacantSlots.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridVacantSlots.Location = new System.Drawing.Point(3, 3);
            this.dataGridVacantSlots.Name = "dataGridVacantSlots";
            this.dataGridVacantSlots.ReadOnly = true;
            this.dataGridVacantSlots.Size = new System.Drawing.Size(528, 209);
            this.dataGridVacantSlots.TabIndex = 3;
            // 
            // tabVacantSlots
            // 
            this.tabVacantSlots.Controls.Add(this.dataGridVacantSlots);
            this.tabVacantSlots.Location = new System.Drawing.Point(4, 22);
            this.tabVacantSlots.Name = "tabVacantSlots";
            this.tabVacantSlots.Padding = new System.Windows.Forms.Padding(3);
            this.tabVacantSlots.Size = new System.Drawing.Size(534, 215);
            this.tabVacantSlots.TabIndex = 3;
            this.tabVacantSlots.Text = "Vacant Slots";
            this.tabVacantSlots.UseVisualStyleBackColor = true;
            // 
            // dataGridDS1
            // 
            this.dataGridDS1.AllowNavigation = false;
            this.dataGridDS1.CaptionVisible = false;
            this.dataGridDS1.DataMember = "ListConfigurationDs1";
            this.dataGridDS1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridDS1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridDS1.Location = new System.Drawing.Point(3, 3);
            this.dataGridDS1.Name = "dataGridDS1";
            this.dataGridDS1.ReadOnly = true;
            this.dataGridDS1.Size = new System.Drawing.Size(528, 209);
            this.dataGridDS1.TabIndex = 3;
            // 
            // tabDS1
            // 
            this.tabDS1.Controls.Add(this.dataGridDS1);
            this.tabDS1.Location = new System.Drawing.Point(4, 22);
            this.tabDS1.Name = "tabDS1";
            this.tabDS1.Padding = new System.Windows.Forms.Padding(3);
            this.tabDS1.Size = new System.Drawing.Size(534, 215);
            this.tabDS1.TabIndex = 4;
            this.tabDS1.Text = "DS1";
            this.tabDS1.UseVisualStyleBackColor = true;
            // 
            // styleAlarms
            // 
            this.styleAlarms.DataGrid = this.dataGridAlarms;
            this.styleAlarms.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            GetColumn("Port"),
            GetColumn("Mtce Name"),
            GetColumn("On Brd?"),
            GetColumn("Alt Name"),
            GetColumn("Alarm Type"),
            GetColumn("Svc State"),
            GetColumn("Ack 1"),
            GetColumn("Ack 2"),
            GetColumn("Date Alarmed", 90),
            GetColumn("Date Resolved", 100)});
            this.styleAlarms.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleAlarms.MappingName = "Alarms";
            // 
            // tabAlarms
            // 
            this.tabAlarms.Controls.Add(this.dataGridAlarms);
            this.tabAlarms.Location = new System.Drawing.Point(4, 22);
            this.tabAlarms.Name = "tabAlarms";
            this.tabAlarms.Padding = new System.Windows.Forms.Padding(3);
            this.tabAlarms.Size = new System.Drawing.Size(534, 215);
            this.tabAlarms.TabIndex = 5;
            this.tabAlarms.Text = "Alarms";
            this.tabAlarms.UseVisualStyleBackColor = true;
            // 
            // dataGridAlarms
            // 
            this.dataGridAlarms.AllowNavigation = false;
            this.dataGridAlarms.CaptionVisible = false;
            this.dataGridAlarms.DataMember = "Alarms";
            this.dataGridAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridAlarms.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridAlarms.Location = new System.Drawing.Point(3, 3);
            this.dataGridAlarms.Name = "dataGridAlarms";
            this.dataGridAlarms.ReadOnly = true;
            this.dataGridAlarms.Size = new System.Drawing.Size(528, 209);
            this.dataGridAlarms.TabIndex = 5;
            this.dataGridAlarms.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleAlarms});
            // 
            // styleErrors
            // 
            this.styleErrors.DataGrid = this.dataGridErrors;
            this.styleErrors.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            GetColumn("Port"),
            GetColumn("Mtce Name"),
            GetColumn("Alt Name"),
            GetColumn("Err Type"),
            GetColumn("Aux Data"),
            GetColumn("First Occurence", 105),
            GetColumn("Last Occurence", 100),
            GetColumn("Err Cnt"),
            GetColumn("Err Rt"),
            GetColumn("Rt/Hr"),
            GetColumn("Al/St"),
            GetColumn("Ac")});
            this.styleErrors.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleErrors.MappingName = "Errors";
            // 
            // tabErrors
            // 
            this.tabErrors.Controls.Add(this.dataGridErrors);
            this.tabErrors.Location = new System.Drawing.Point(4, 22);
            this.tabErrors.Name = "tabErrors";
            this.tabErrors.Padding = new System.Windows.Forms.Padding(3);
            this.tabErrors.Size = new System.Drawing.Size(534, 215);
            this.tabErrors.TabIndex = 5;
            this.tabErrors.Text = "Errors";
            this.tabErrors.UseVisualStyleBackColor = true;
            // 
            // dataGridErrors
            // 
            this.dataGridErrors.AllowNavigation = false;
            this.dataGridErrors.CaptionVisible = false;
            this.dataGridErrors.DataMember = "Errors";
            this.dataGridErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridErrors.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridErrors.Location = new System.Drawing.Point(3, 3);
            this.dataGridErrors.Name = "dataGridErrors";
            this.dataGridErrors.ReadOnly = true;
            this.dataGridErrors.Size = new System.Drawing.Size(528, 209);
            this.dataGridErrors.TabIndex = 5;
            this.dataGridErrors.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleErrors});
            // 
            // styleRTU
            // 
            this.styleRTU.DataGrid = this.dataGridRTU;
            this.styleRTU.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            GetColumn("Group", 170),
            GetColumn("Description", 240),
            GetColumn("Used"),
            GetColumn("Available"),
            GetColumn("Limit"),
            GetColumn("%Used")});
            this.styleRTU.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleRTU.MappingName = "RTU";
            // 
            // tabRTU
            // 
            this.tabRTU.Controls.Add(this.dataGridRTU);
            this.tabRTU.Location = new System.Drawing.Point(4, 22);
            this.tabRTU.Name = "tabRTU";
            this.tabRTU.Padding = new System.Windows.Forms.Padding(3);
            this.tabRTU.Size = new System.Drawing.Size(534, 215);
            this.tabRTU.TabIndex = 5;
            this.tabRTU.Text = "Display Capacity";
            this.tabRTU.UseVisualStyleBackColor = true;
            // 
            // dataGridRTU
            // 
            this.dataGridRTU.AllowNavigation = false;
            this.dataGridRTU.CaptionVisible = false;
            this.dataGridRTU.DataMember = "RTU";
            this.dataGridRTU.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridRTU.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridRTU.Location = new System.Drawing.Point(3, 3);
            this.dataGridRTU.Name = "dataGridRTU";
            this.dataGridRTU.ReadOnly = true;
            this.dataGridRTU.Size = new System.Drawing.Size(528, 209);
            this.dataGridRTU.TabIndex = 9;
            this.dataGridRTU.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleRTU});
            // 
            // tabVP
            // 
            this.tabVP.Controls.Add(this.dataGridVP);
            this.tabVP.Location = new System.Drawing.Point(4, 22);
            this.tabVP.Name = "tabVP";
            this.tabVP.Padding = new System.Windows.Forms.Padding(3);
            this.tabVP.Size = new System.Drawing.Size(534, 215);
            this.tabVP.TabIndex = 7;
            this.tabVP.Text = "Usage";
            this.tabVP.UseVisualStyleBackColor = true;
            // 
            // dataGridVP
            // 
            this.dataGridVP.AllowNavigation = false;
            this.dataGridVP.CaptionVisible = false;
            this.dataGridVP.DataMember = "VacantPorts";
            this.dataGridVP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridVP.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridVP.Location = new System.Drawing.Point(3, 3);
            this.dataGridVP.Name = "dataGridVP";
            this.dataGridVP.ReadOnly = true;
            this.dataGridVP.Size = new System.Drawing.Size(528, 209);
            this.dataGridVP.TabIndex = 8;
            this.dataGridVP.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleVP});
            // 
            // styleVP
            // 
            this.styleVP.DataGrid = this.dataGridVP;
            this.styleVP.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            GetColumn("Slot"),
            GetColumn("Board Type", 130),
            GetColumn("Suffix"),
            GetColumn("Code"),
            GetColumn("Vintage"),
            GetColumn("Usage"),
            GetColumn("Free Ports", 440)});
            this.styleVP.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleVP.MappingName = "VacantPorts";
            // 
            // HVReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(552, 416);
            this.Name = "HVReportForm";
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).EndInit();
            this.mTabControl.ResumeLayout(false);
            this.tabCompatibility.ResumeLayout(false);
            this.panelCompGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridComp)).EndInit();
            this.panelComp.ResumeLayout(false);
            this.panelComp.PerformLayout();
            this.panelDownload.ResumeLayout(false);
            this.panelDownload.PerformLayout();
            this.tabPacks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPacks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMarkedPorts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridVacantSlots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDS1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridRTU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridErrors)).EndInit();
            this.tabMarkedPorts.ResumeLayout(false);
            this.tabVacantSlots.ResumeLayout(false);
            this.tabDS1.ResumeLayout(false);
            this.tabAlarms.ResumeLayout(false);
            this.tabErrors.ResumeLayout(false);
            this.tabVP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridVP)).EndInit();
            this.tabRTU.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
