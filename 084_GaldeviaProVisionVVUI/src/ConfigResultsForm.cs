/*
 * Builds a read-only results window by adding three tabs, each docking a grid on one table of the
 * dataset's extended tables, to the tab control the base form provides. The grids and tabs are
 * built first and bound to their data afterwards.
 */
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.VV.Data;

namespace Galdevia.ProVision.VV.UI
{
    /// <summary>
    /// The load results: the log, and a tab each for the vectors, their steps and the VDNs.
    /// </summary>
    public class ConfigResultsForm : BaseConfigResultsForm
    {
        private System.ComponentModel.IContainer components;
        private DataGrid mGridVectors;
        private DataGrid mGridSteps;
        private DataGrid mGridVDNs;

        public ConfigResultsForm(VVDataset dataset) : base(dataset)
        {
            // Creates the grids and sets their DataMember, so it must run before the DataSource
            // assignments below or the fields would still be null.
            InitializeComponent();
            // Each grid shows one table of the same data source through its DataMember.
            mGridVectors.DataSource = dataset.ExtendedTables;
            mGridSteps.DataSource = dataset.ExtendedTables;
            mGridVDNs.DataSource = dataset.ExtendedTables;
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
            this.mGridVectors = new System.Windows.Forms.DataGrid();
            this.mGridSteps = new System.Windows.Forms.DataGrid();
            this.mGridVDNs = new System.Windows.Forms.DataGrid();
            this.mTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(NewTabPage("Vectors", this.mGridVectors, "Vector"));
            this.mTabControl.Controls.Add(NewTabPage("Steps", this.mGridSteps, "Step"));
            this.mTabControl.Controls.Add(NewTabPage("VDNs", this.mGridVDNs, "VDN"));
            // 
            // ConfigResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(736, 500);
            this.Name = "ConfigResultsForm";
            this.Text = "Vector Viewer - Configuration Results";
            this.mTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// For text "Steps" the grid becomes mGridSteps and the page tabPageSteps.
        /// </summary>
        private static TabPage NewTabPage(string text, DataGrid grid, string table)
        {
            TabPage page = new TabPage(text);
            // Stops the grid from following relations into child tables, so it stays on its one
            // table.
            grid.AllowNavigation = false;
            grid.CaptionVisible = false;
            grid.DataMember = table;
            grid.Dock = System.Windows.Forms.DockStyle.Fill;
            grid.Name = "mGrid" + text;
            grid.ReadOnly = true;
            page.Controls.Add(grid);
            page.Name = "tabPage" + text;
            page.Padding = new System.Windows.Forms.Padding(4);
            return page;
        }
    }
}
