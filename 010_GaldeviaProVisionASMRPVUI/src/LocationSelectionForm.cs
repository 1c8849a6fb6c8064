/*
 * Fills a two-column in-memory table, a Selected flag and a location name for each given location,
 * and binds the grid to it; the grid, its tick column and the item name are handed to
 * BaseSelectionForm through the overrides. When the form closes with OK, the ticked names are read
 * back from that table and passed to the additional data dialog together with the config's SIP
 * entities.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.ASM_RPV.Data;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    /// <summary>
    /// Lets the user tick the locations whose SIP entities are drawn; every location starts ticked,
    /// and entities without a location are listed as RPVTables.NO_LOCATION. OK goes on to the
    /// additional data of the config's entities in the ticked locations (EnterAdditionalDataForm);
    /// when that is left without saving, the result is Retry, so the locations are asked again.
    /// </summary>
    public class LocationSelectionForm : BaseSelectionForm
    {
        private const string ITEM_NAME = "location";

        private readonly string mConfigPath;
        /// <summary>
        /// The grid is bound to this table, so OnFormClosing reads the ticks from its rows rather
        /// than from grid cells.
        /// </summary>
        private readonly DataTable mLocations = new DataTable("Locations");
        private System.ComponentModel.Container components = null;
        private DataGridView mGrid;
        private DataGridViewCheckBoxColumn mColumnSelected;
        private DataGridViewTextBoxColumn mColumnLocation;

        protected override DataGridView DataGrid
        {
            get { return mGrid; }
        }

        protected override DataGridViewColumn SelectionColumn
        {
            get { return mColumnSelected; }
        }

        protected override string ItemName
        {
            get { return ITEM_NAME; }
        }

        public LocationSelectionForm(List<string> locations, string configPath)
            : base(RPVConfig.Instance)
        {
            mConfigPath = configPath;
            mLocations.Columns.Add("Selected", typeof(bool));
            mLocations.Columns.Add("Location", typeof(string));
            foreach (string location in locations)
            {
                // A null or empty location is stored as RPVTables.NO_LOCATION, so locations {"",
                // "East"} give the rows (true, NO_LOCATION) and (true, "East"), and a ticked empty
                // location reaches EnterAdditionalDataForm as that constant.
                mLocations.Rows.Add(true, string.IsNullOrEmpty(location) ? RPVTables.NO_LOCATION : location);
            }
            InitializeComponent();
            // Binding comes after InitializeComponent because mGrid is null until then; with
            // automatic columns off, only the two designer columns show, matched to the table by
            // DataPropertyName.
            mGrid.AutoGenerateColumns = false;
            mGrid.DataSource = mLocations;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                RPVTables tables = new RPVTables();
                // The config file is read again each time OK is pressed.
                tables.Load(mConfigPath);
                // DataTable.Select filters the ticked rows, then LINQ takes their names; with
                // nothing ticked an empty array is passed on.
                string[] selected = mLocations.Select("Selected = true").Select(r => (string)r["Location"]).ToArray();
                if (new EnterAdditionalDataForm(tables.SipEntity, selected, mConfigPath).ShowDialog() != DialogResult.OK)
                {
                    // The close is not cancelled; only the result that ShowDialog returns to the
                    // caller changes from OK to Retry.
                    DialogResult = DialogResult.Retry;
                }
            }
            // The base handling runs last, once DialogResult holds its final value.
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mGrid = new System.Windows.Forms.DataGridView();
            this.mColumnSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColumnLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPanelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mLabelTitle
            // 
            this.mLabelTitle.Text = "Select the locations whose SIP entities you wish to draw.";
            // 
            // mPanelGrid
            // 
            this.mPanelGrid.Controls.Add(this.mGrid);
            // 
            // mGrid
            // 
            this.mGrid.AllowUserToAddRows = false;
            this.mGrid.AllowUserToDeleteRows = false;
            this.mGrid.AllowUserToResizeRows = false;
            this.mGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColumnSelected,
            this.mColumnLocation});
            this.mGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGrid.GridColor = System.Drawing.SystemColors.Control;
            this.mGrid.Location = new System.Drawing.Point(5, 0);
            this.mGrid.Name = "mGrid";
            this.mGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGrid.Size = new System.Drawing.Size(447, 258);
            this.mGrid.TabIndex = 1;
            // 
            // mColumnSelected
            // 
            this.mColumnSelected.DataPropertyName = "Selected";
            this.mColumnSelected.HeaderText = "Selected";
            this.mColumnSelected.Name = "mColumnSelected";
            this.mColumnSelected.Width = 60;
            // 
            // mColumnLocation
            // 
            this.mColumnLocation.DataPropertyName = "Location";
            this.mColumnLocation.HeaderText = "Location";
            this.mColumnLocation.Name = "mColumnLocation";
            this.mColumnLocation.ReadOnly = true;
            this.mColumnLocation.Width = 346;
            // 
            // LocationSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(457, 431);
            this.Name = "LocationSelectionForm";
            this.Text = "Select Locations";
            this.mPanelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
