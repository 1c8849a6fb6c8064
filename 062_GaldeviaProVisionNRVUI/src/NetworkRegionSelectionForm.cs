/*
 * Lists the network regions of a NetworkRegionDataTable in a grid for the user to tick. It builds
 * on BaseSelectionForm, which receives the grid, its checkbox column and the item name through the
 * three overridden properties. Each column is bound by DataPropertyName to the table's Selected,
 * Region and Name fields, and only Selected is editable.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.NRV.Data;
using static Galdevia.ProVision.NRV.Data.NRTables;

namespace Galdevia.ProVision.NRV.UI
{
	/// <summary>
	/// Lets the user pick the network regions whose connections are drawn.
	/// </summary>
	public class NetworkRegionSelectionForm : BaseSelectionForm
	{
		private const string ITEM_NAME = "network region";
		
		private System.ComponentModel.Container components = null;
		private DataGridView mGrid;
		private DataGridViewCheckBoxColumn mColumnSelected;
		private DataGridViewTextBoxColumn mColumnRegion;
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

		public NetworkRegionSelectionForm(NetworkRegionDataTable networkRegions) 
            : base(NRVConfig.Instance)
		{
			InitializeComponent();
			// Set before DataSource so the grid shows only the three designer columns instead of
			// adding one for every table field.
			mGrid.AutoGenerateColumns = false;
			mGrid.DataSource = networkRegions;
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkRegionSelectionForm));
            this.mGrid = new System.Windows.Forms.DataGridView();
            this.mColumnSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColumnRegion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPanelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mLabelTitle
            // 
            this.mLabelTitle.Text = "Select the network regions whose connections you wish to draw.";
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
                                                                                       this.mColumnRegion,
                                                                                       this.mColumnName});
            this.mGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGrid.GridColor = System.Drawing.SystemColors.Control;
            this.mGrid.Location = new System.Drawing.Point(5, 0);
            this.mGrid.Name = "mGrid";
            this.mGrid.RowTemplate.Height = 18;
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
            // mColumnRegion
            // 
            this.mColumnRegion.DataPropertyName = "Region";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mColumnRegion.DefaultCellStyle = dataGridViewCellStyle1;
            this.mColumnRegion.HeaderText = "Region";
            this.mColumnRegion.Name = "mColumnRegion";
            this.mColumnRegion.ReadOnly = true;
            this.mColumnRegion.Width = 60;
            // 
            // mColumnName
            // 
            this.mColumnName.DataPropertyName = "Name";
            this.mColumnName.HeaderText = "Name";
            this.mColumnName.Name = "mColumnName";
            this.mColumnName.ReadOnly = true;
            this.mColumnName.Width = 286;
            // 
            // NetworkRegionSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(457, 431);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetworkRegionSelectionForm";
            this.Text = "Select Network Regions";
            this.Controls.SetChildIndex(this.mLabelTitle, 0);
            this.Controls.SetChildIndex(this.mLabelNumSelected, 0);
            this.Controls.SetChildIndex(this.mPanelGrid, 0);
            this.mPanelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGrid)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
