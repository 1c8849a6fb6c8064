/*
 * Shows the given vector table in a grid with three designer columns: a tick box bound to
 * Selected, and read-only Number and Name columns. The base selection form supplies the title
 * label and the panel the grid fills.
 */
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.VV.Data;

namespace Galdevia.ProVision.VV.UI
{
    /// <summary>
    /// Lets the user pick the vectors to draw; a tick sets the vector's Selected column.
    /// </summary>
    public class VectorSelectionForm : BaseSelectionForm
    {
        private const string ITEM_NAME = "vector";

        private System.ComponentModel.Container components = null;
        private DataGridView mGrid;
        private DataGridViewCheckBoxColumn mColumnSelected;
        private DataGridViewTextBoxColumn mColumnNumber;
        private DataGridViewTextBoxColumn mColumnName;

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

        public VectorSelectionForm(VVTables.VectorDataTable vectors)
            : base(VVConfig.Instance)
        {
            InitializeComponent();
            // Set before DataSource, so the grid keeps only the three columns above instead of
            // adding one for every table column. Ticks are written straight back into the caller's
            // table rows.
            mGrid.AutoGenerateColumns = false;
            mGrid.DataSource = vectors;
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
            this.mColumnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPanelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mLabelTitle
            // 
            this.mLabelTitle.Text = "Select the vectors you wish to draw.";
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
            this.mColumnNumber,
            this.mColumnName});
            this.mGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGrid.Name = "mGrid";
            this.mGrid.RowTemplate.Height = 18;
            this.mGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGrid.TabIndex = 1;
            // 
            // mColumnSelected
            // 
            this.mColumnSelected.DataPropertyName = "Selected";
            this.mColumnSelected.HeaderText = "Selected";
            this.mColumnSelected.Name = "mColumnSelected";
            this.mColumnSelected.Width = 60;
            // 
            // mColumnNumber
            // 
            this.mColumnNumber.DataPropertyName = "Number";
            this.mColumnNumber.HeaderText = "Vector";
            this.mColumnNumber.Name = "mColumnNumber";
            this.mColumnNumber.ReadOnly = true;
            this.mColumnNumber.Width = 60;
            // 
            // mColumnName
            // 
            this.mColumnName.DataPropertyName = "Name";
            this.mColumnName.HeaderText = "Name";
            this.mColumnName.Name = "mColumnName";
            this.mColumnName.ReadOnly = true;
            this.mColumnName.Width = 286;
            // 
            // VectorSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(457, 431);
            this.Name = "VectorSelectionForm";
            this.Text = "Select Vectors";
            this.Controls.SetChildIndex(this.mLabelTitle, 0);
            this.Controls.SetChildIndex(this.mLabelNumSelected, 0);
            this.Controls.SetChildIndex(this.mPanelGrid, 0);
            this.mPanelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
