/*
 * Lets the user choose which switch locations are drawn. The constructor wraps each location row
 * from the dataset in a LocationData marked as selected and binds that list to the grid. Because
 * the check column is bound to Selected, ticking a box updates the list item itself. Every edit
 * path ends in SelectionChanged, which recounts the ticked rows, updates the count label and
 * enables OK only when at least one row is ticked. OK writes the ticked location numbers to the
 * dataset; Cancel leaves the dataset untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.HV.Data;

namespace Galdevia.ProVision.HV.UI
{
    public class LocationSelectionForm : Form
    {
        /// <summary>
        /// Row object for the grid binding; only Selected has a setter, so the check column can
        /// write back while Number and Name stay fixed.
        /// </summary>
        protected class LocationData
        {
            private bool selected;
            private int number;
            private string name;

            public LocationData(bool selected, int num, string name)
            {
                this.selected = selected;
                this.number = num;
                this.name = name;
            }

            public bool Selected
            {
                get { return this.selected; }
                set { this.selected = value; }
            }

            public int Number
            {
                get { return this.number; }
            }

            public string Name
            {
                get { return this.name; }
            }
        }

        HVDiagramDataset mhvdataset;
        private List<LocationData> locations;

        /// <summary>
        /// With 3 rows ticked this shows "3 location(s) selected."
        /// </summary>
        private const string NUM_SELECTED_FORMAT = "{0} location(s) selected.";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl mTabCtrlDataNLocations;
        private System.Windows.Forms.TabPage mTabLocationPage;
        private System.Windows.Forms.Label mLabelSelectLocations;
        private System.Windows.Forms.Panel mPanelGrid;
        private System.Windows.Forms.Panel panelOKCancel;
        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.Button mButtonOK;
        private System.Windows.Forms.DataGridView mDataGridViewLocations;
        private System.Windows.Forms.Button mButtondeSelAll;
        private System.Windows.Forms.Button mButtonSelAll;
        private System.Windows.Forms.Button mButtonDeSelHighlighted;
        private System.Windows.Forms.Button mButtonSelHighlighted;
        private System.Windows.Forms.Label mLabelNumSelected;
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColumnSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnLocationNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnLocationName;
        private System.Windows.Forms.Panel panelBottom;

        public LocationSelectionForm(HVDiagramDataset hvDiagramDataset)
        {
            this.mhvdataset = hvDiagramDataset;

            List<Common.CommonDiagramData.CMTables.LocationsRow> locationRows = hvDiagramDataset.GetSwitchLocationsData();
            locations = new List<LocationData>();
            foreach (Common.CommonDiagramData.CMTables.LocationsRow locationRow in locationRows)
            {
                LocationData locationData = new LocationData(true, locationRow.Number, locationRow.Name);
                locations.Add(locationData);
            }

            // The grid is created by InitializeComponent, so binding has to come after it; with
            // column generation off, only the three designer columns appear, each matched by
            // DataPropertyName.
            InitializeComponent();


            mDataGridViewLocations.AutoGenerateColumns = false;
            mDataGridViewLocations.DataSource = locations;
        }

        private void EnterAdditionalDataForm_Load(object sender, EventArgs e)
        {
            // Replaces the label's placeholder text with the real count at load time. Since every
            // location starts ticked, OK is enabled unless the list is empty.
            if (this.DesignMode == false)
            {
                SelectionChanged();
            }
        }

        private void mButtonSelectUnselectHighlighted_Click(object sender, EventArgs e)
        {
            // One handler serves both buttons; the sender decides whether rows are ticked or
            // unticked.
            bool select = (sender == mButtonSelHighlighted);
            // SelectedRows are the highlighted rows (full-row selection mode), not the ticked
            // ones.
            foreach (DataGridViewRow row in mDataGridViewLocations.SelectedRows)
            {
                row.Cells[mColumnSelect.Name].Value = select;
            }
            SelectionChanged();
        }

        private void mButtonSelectUnselectAll_Click(object sender, EventArgs e)
        {
            bool select = (sender == mButtonSelAll);
            foreach (DataGridViewRow row in mDataGridViewLocations.Rows)
            {
                row.Cells[mColumnSelect.Name].Value = select;
            }
            SelectionChanged();
        }

        private void mDataGridViewLocations_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox toggle only marks the cell dirty; EndEdit commits it at once so Selected
            // and the count update without leaving the cell.
            if (mDataGridViewLocations.IsCurrentCellDirty)
            {
                mDataGridViewLocations.EndEdit();
            }
            SelectionChanged();
        }

        /// <summary>
        /// Reads the bound list, not the grid, so it depends on edits having been committed. The
        /// button's DialogResult closes the form with OK after this runs. When nothing is ticked,
        /// SelectedLocations keeps its previous value.
        /// </summary>
        private void mButtonOK_Click(object sender, EventArgs e)
        {
            List<int> selectedLocs = new List<int>();
            foreach (LocationData location in locations)
            {
                if (location.Selected)
                {
                    selectedLocs.Add(location.Number);
                }
            }
            if (selectedLocs != null && selectedLocs.Count() > 0)
            {
                this.mhvdataset.SelectedLocations = selectedLocs;
            }
        }

        private void SelectionChanged()
        {
            int numSelected = 0;
            if (mColumnSelect != null)
            {
                foreach (DataGridViewRow row in mDataGridViewLocations.Rows)
                {
                    // EditedFormattedValue includes a value the user has not committed yet, so the
                    // count matches what is shown on screen.
                    if ((bool)row.Cells[mColumnSelect.Name].EditedFormattedValue == true)
                    {
                        numSelected++;
                    }
                }
            }
            mButtonOK.Enabled = (numSelected > 0);
            mLabelNumSelected.Text = string.Format(NUM_SELECTED_FORMAT, numSelected);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mTabCtrlDataNLocations = new System.Windows.Forms.TabControl();
            this.mTabLocationPage = new System.Windows.Forms.TabPage();
            this.mLabelNumSelected = new System.Windows.Forms.Label();
            this.mButtondeSelAll = new System.Windows.Forms.Button();
            this.mButtonSelAll = new System.Windows.Forms.Button();
            this.mButtonDeSelHighlighted = new System.Windows.Forms.Button();
            this.mButtonSelHighlighted = new System.Windows.Forms.Button();
            this.mPanelGrid = new System.Windows.Forms.Panel();
            this.mDataGridViewLocations = new System.Windows.Forms.DataGridView();
            this.mColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColumnLocationNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnLocationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mLabelSelectLocations = new System.Windows.Forms.Label();
            this.panelOKCancel = new System.Windows.Forms.Panel();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mButtonOK = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.mTabCtrlDataNLocations.SuspendLayout();
            this.mTabLocationPage.SuspendLayout();
            this.mPanelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDataGridViewLocations)).BeginInit();
            this.panelOKCancel.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTabCtrlDataNLocations
            // 
            this.mTabCtrlDataNLocations.Controls.Add(this.mTabLocationPage);
            this.mTabCtrlDataNLocations.Location = new System.Drawing.Point(4, 0);
            this.mTabCtrlDataNLocations.Name = "mTabCtrlDataNLocations";
            this.mTabCtrlDataNLocations.SelectedIndex = 0;
            this.mTabCtrlDataNLocations.Size = new System.Drawing.Size(443, 416);
            this.mTabCtrlDataNLocations.TabIndex = 0;
            this.mTabCtrlDataNLocations.Tag = "";
            // 
            // mTabLocationPage
            // 
            this.mTabLocationPage.Controls.Add(this.mLabelNumSelected);
            this.mTabLocationPage.Controls.Add(this.mButtondeSelAll);
            this.mTabLocationPage.Controls.Add(this.mButtonSelAll);
            this.mTabLocationPage.Controls.Add(this.mButtonDeSelHighlighted);
            this.mTabLocationPage.Controls.Add(this.mButtonSelHighlighted);
            this.mTabLocationPage.Controls.Add(this.mPanelGrid);
            this.mTabLocationPage.Controls.Add(this.mLabelSelectLocations);
            this.mTabLocationPage.Location = new System.Drawing.Point(4, 22);
            this.mTabLocationPage.Name = "mTabLocationPage";
            this.mTabLocationPage.Padding = new System.Windows.Forms.Padding(3);
            this.mTabLocationPage.Size = new System.Drawing.Size(435, 390);
            this.mTabLocationPage.TabIndex = 1;
            this.mTabLocationPage.Text = "Locations";
            this.mTabLocationPage.UseVisualStyleBackColor = true;
            // 
            // mLabelNumSelected
            // 
            this.mLabelNumSelected.AutoSize = true;
            this.mLabelNumSelected.Location = new System.Drawing.Point(10, 338);
            this.mLabelNumSelected.Name = "mLabelNumSelected";
            this.mLabelNumSelected.Size = new System.Drawing.Size(190, 13);
            this.mLabelNumSelected.TabIndex = 6;
            this.mLabelNumSelected.Text = "<display number of selected item here>";
            // 
            // mButtondeSelAll
            // 
            this.mButtondeSelAll.Location = new System.Drawing.Point(340, 359);
            this.mButtondeSelAll.Name = "mButtondeSelAll";
            this.mButtondeSelAll.Size = new System.Drawing.Size(75, 23);
            this.mButtondeSelAll.TabIndex = 5;
            this.mButtondeSelAll.Text = "Deselect All";
            this.mButtondeSelAll.UseVisualStyleBackColor = true;
            this.mButtondeSelAll.Click += new System.EventHandler(this.mButtonSelectUnselectAll_Click);
            // 
            // mButtonSelAll
            // 
            this.mButtonSelAll.Location = new System.Drawing.Point(259, 359);
            this.mButtonSelAll.Name = "mButtonSelAll";
            this.mButtonSelAll.Size = new System.Drawing.Size(75, 23);
            this.mButtonSelAll.TabIndex = 4;
            this.mButtonSelAll.Text = "Select All";
            this.mButtonSelAll.UseVisualStyleBackColor = true;
            this.mButtonSelAll.Click += new System.EventHandler(this.mButtonSelectUnselectAll_Click);
            // 
            // mButtonDeSelHighlighted
            // 
            this.mButtonDeSelHighlighted.Location = new System.Drawing.Point(128, 359);
            this.mButtonDeSelHighlighted.Name = "mButtonDeSelHighlighted";
            this.mButtonDeSelHighlighted.Size = new System.Drawing.Size(125, 23);
            this.mButtonDeSelHighlighted.TabIndex = 3;
            this.mButtonDeSelHighlighted.Text = "Deselect Highlighted";
            this.mButtonDeSelHighlighted.UseVisualStyleBackColor = true;
            this.mButtonDeSelHighlighted.Click += new System.EventHandler(this.mButtonSelectUnselectHighlighted_Click);
            // 
            // mButtonSelHighlighted
            // 
            this.mButtonSelHighlighted.Location = new System.Drawing.Point(10, 359);
            this.mButtonSelHighlighted.Name = "mButtonSelHighlighted";
            this.mButtonSelHighlighted.Size = new System.Drawing.Size(112, 23);
            this.mButtonSelHighlighted.TabIndex = 2;
            this.mButtonSelHighlighted.Text = "Select Highlighted";
            this.mButtonSelHighlighted.UseVisualStyleBackColor = true;
            this.mButtonSelHighlighted.Click += new System.EventHandler(this.mButtonSelectUnselectHighlighted_Click);
            // 
            // mPanelGrid
            // 
            this.mPanelGrid.Controls.Add(this.mDataGridViewLocations);
            this.mPanelGrid.Location = new System.Drawing.Point(6, 29);
            this.mPanelGrid.Name = "mPanelGrid";
            this.mPanelGrid.Size = new System.Drawing.Size(423, 306);
            this.mPanelGrid.TabIndex = 1;
            // 
            // mDataGridViewLocations
            // 
            this.mDataGridViewLocations.AllowUserToAddRows = false;
            this.mDataGridViewLocations.AllowUserToDeleteRows = false;
            this.mDataGridViewLocations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDataGridViewLocations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColumnSelect,
            this.mColumnLocationNum,
            this.mColumnLocationName});
            this.mDataGridViewLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mDataGridViewLocations.Location = new System.Drawing.Point(0, 0);
            this.mDataGridViewLocations.Name = "mDataGridViewLocations";
            this.mDataGridViewLocations.RowTemplate.Height = 18;
            this.mDataGridViewLocations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mDataGridViewLocations.Size = new System.Drawing.Size(423, 306);
            this.mDataGridViewLocations.TabIndex = 0;
            this.mDataGridViewLocations.CurrentCellDirtyStateChanged += new System.EventHandler(this.mDataGridViewLocations_CurrentCellDirtyStateChanged);
            // 
            // mColumnSelect
            // 
            this.mColumnSelect.DataPropertyName = "Selected";
            this.mColumnSelect.HeaderText = "Select";
            this.mColumnSelect.Name = "mColumnSelect";
            this.mColumnSelect.Width = 60;
            // 
            // mColumnLocationNum
            // 
            this.mColumnLocationNum.DataPropertyName = "Number";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mColumnLocationNum.DefaultCellStyle = dataGridViewCellStyle1;
            this.mColumnLocationNum.HeaderText = "Number";
            this.mColumnLocationNum.Name = "mColumnLocationNum";
            this.mColumnLocationNum.Width = 70;
            // 
            // mColumnLocationName
            // 
            this.mColumnLocationName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColumnLocationName.DataPropertyName = "Name";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mColumnLocationName.DefaultCellStyle = dataGridViewCellStyle2;
            this.mColumnLocationName.HeaderText = "Name";
            this.mColumnLocationName.Name = "mColumnLocationName";
            this.mColumnLocationName.ReadOnly = true;
            // 
            // mLabelSelectLocations
            // 
            this.mLabelSelectLocations.AutoSize = true;
            this.mLabelSelectLocations.Location = new System.Drawing.Point(10, 12);
            this.mLabelSelectLocations.Name = "mLabelSelectLocations";
            this.mLabelSelectLocations.Size = new System.Drawing.Size(124, 13);
            this.mLabelSelectLocations.TabIndex = 0;
            this.mLabelSelectLocations.Text = "Select Locations to draw";
            // 
            // panelOKCancel
            // 
            this.panelOKCancel.Controls.Add(this.mButtonCancel);
            this.panelOKCancel.Controls.Add(this.mButtonOK);
            this.panelOKCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelOKCancel.Location = new System.Drawing.Point(217, 0);
            this.panelOKCancel.Name = "panelOKCancel";
            this.panelOKCancel.Size = new System.Drawing.Size(233, 43);
            this.panelOKCancel.TabIndex = 2;
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(146, 8);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.mButtonCancel.TabIndex = 1;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // mButtonOK
            // 
            this.mButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOK.Location = new System.Drawing.Point(65, 8);
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.Size = new System.Drawing.Size(75, 23);
            this.mButtonOK.TabIndex = 0;
            this.mButtonOK.Text = "OK";
            this.mButtonOK.UseVisualStyleBackColor = true;
            this.mButtonOK.Click += new System.EventHandler(this.mButtonOK_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panelOKCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 422);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(450, 43);
            this.panelBottom.TabIndex = 3;
            // 
            // LocationSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 465);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.mTabCtrlDataNLocations);
            this.MaximumSize = new System.Drawing.Size(458, 499);
            this.MinimumSize = new System.Drawing.Size(458, 499);
            this.Name = "LocationSelectionForm";
            this.Text = "Location Selection Form";
            this.Load += new System.EventHandler(this.EnterAdditionalDataForm_Load);
            this.mTabCtrlDataNLocations.ResumeLayout(false);
            this.mTabLocationPage.ResumeLayout(false);
            this.mTabLocationPage.PerformLayout();
            this.mPanelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mDataGridViewLocations)).EndInit();
            this.panelOKCancel.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
