namespace Galdevia.ProVision.SuperTool
{
  partial class TableSelectionForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableSelectionForm));
      this.m_groupBoxSelect = new System.Windows.Forms.GroupBox();
      this.m_dataGridViewTable = new System.Windows.Forms.DataGridView();
      this.m_bindingSourceTables = new System.Windows.Forms.BindingSource(this.components);
      this.m_buttonHelp = new System.Windows.Forms.Button();
      this.m_buttonClose = new System.Windows.Forms.Button();
      this.m_buttonUncheckAll = new System.Windows.Forms.Button();
      this.m_buttonUncheckSelected = new System.Windows.Forms.Button();
      this.m_buttonCheckSelected = new System.Windows.Forms.Button();
      this.m_buttonCheckAll = new System.Windows.Forms.Button();
      this.m_buttonRemove = new System.Windows.Forms.Button();
      this.m_groupBoxSelect.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceTables)).BeginInit();
      this.SuspendLayout();
      // 
      // m_groupBoxSelect
      // 
      this.m_groupBoxSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_groupBoxSelect.Controls.Add(this.m_dataGridViewTable);
      this.m_groupBoxSelect.Location = new System.Drawing.Point(10, 8);
      this.m_groupBoxSelect.Margin = new System.Windows.Forms.Padding(2);
      this.m_groupBoxSelect.Name = "m_groupBoxSelect";
      this.m_groupBoxSelect.Padding = new System.Windows.Forms.Padding(2);
      this.m_groupBoxSelect.Size = new System.Drawing.Size(853, 265);
      this.m_groupBoxSelect.TabIndex = 11;
      this.m_groupBoxSelect.TabStop = false;
      this.m_groupBoxSelect.Text = "&Select Tables to Remove";
      // 
      // m_dataGridViewTable
      // 
      this.m_dataGridViewTable.AllowUserToAddRows = false;
      this.m_dataGridViewTable.AllowUserToDeleteRows = false;
      this.m_dataGridViewTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_dataGridViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_dataGridViewTable.Location = new System.Drawing.Point(5, 18);
      this.m_dataGridViewTable.Margin = new System.Windows.Forms.Padding(2);
      this.m_dataGridViewTable.Name = "m_dataGridViewTable";
      this.m_dataGridViewTable.RowTemplate.Height = 24;
      this.m_dataGridViewTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.m_dataGridViewTable.Size = new System.Drawing.Size(843, 242);
      this.m_dataGridViewTable.TabIndex = 0;
      this.m_dataGridViewTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewTables_CellValueChanged);
      this.m_dataGridViewTable.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_dataGridViewTables_CurrentCellDirtyStateChanged);
      this.m_dataGridViewTable.SelectionChanged += new System.EventHandler(this.m_dataGridViewTables_SelectionChanged);
      // 
      // m_buttonHelp
      // 
      this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonHelp.Location = new System.Drawing.Point(802, 285);
      this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonHelp.Name = "m_buttonHelp";
      this.m_buttonHelp.Size = new System.Drawing.Size(56, 23);
      this.m_buttonHelp.TabIndex = 10;
      this.m_buttonHelp.Text = "&Help";
      this.m_buttonHelp.UseVisualStyleBackColor = true;
      this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
      // 
      // m_buttonClose
      // 
      this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonClose.Location = new System.Drawing.Point(741, 285);
      this.m_buttonClose.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonClose.Name = "m_buttonClose";
      this.m_buttonClose.Size = new System.Drawing.Size(56, 23);
      this.m_buttonClose.TabIndex = 9;
      this.m_buttonClose.Text = "&Close";
      this.m_buttonClose.UseVisualStyleBackColor = true;
      this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
      // 
      // m_buttonUncheckAll
      // 
      this.m_buttonUncheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_buttonUncheckAll.Location = new System.Drawing.Point(404, 285);
      this.m_buttonUncheckAll.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonUncheckAll.Name = "m_buttonUncheckAll";
      this.m_buttonUncheckAll.Size = new System.Drawing.Size(125, 23);
      this.m_buttonUncheckAll.TabIndex = 15;
      this.m_buttonUncheckAll.Text = "&Uncheck All";
      this.m_buttonUncheckAll.UseVisualStyleBackColor = true;
      this.m_buttonUncheckAll.Click += new System.EventHandler(this.m_buttonUncheckAll_Click);
      // 
      // m_buttonUncheckSelected
      // 
      this.m_buttonUncheckSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_buttonUncheckSelected.Location = new System.Drawing.Point(274, 285);
      this.m_buttonUncheckSelected.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonUncheckSelected.Name = "m_buttonUncheckSelected";
      this.m_buttonUncheckSelected.Size = new System.Drawing.Size(125, 23);
      this.m_buttonUncheckSelected.TabIndex = 14;
      this.m_buttonUncheckSelected.Text = "U&ncheck Selected";
      this.m_buttonUncheckSelected.UseVisualStyleBackColor = true;
      this.m_buttonUncheckSelected.Click += new System.EventHandler(this.m_buttonUncheckSelected_Click);
      // 
      // m_buttonCheckSelected
      // 
      this.m_buttonCheckSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_buttonCheckSelected.Location = new System.Drawing.Point(145, 285);
      this.m_buttonCheckSelected.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonCheckSelected.Name = "m_buttonCheckSelected";
      this.m_buttonCheckSelected.Size = new System.Drawing.Size(125, 23);
      this.m_buttonCheckSelected.TabIndex = 13;
      this.m_buttonCheckSelected.Text = "Check S&elected";
      this.m_buttonCheckSelected.UseVisualStyleBackColor = true;
      this.m_buttonCheckSelected.Click += new System.EventHandler(this.m_buttonCheckSelected_Click);
      // 
      // m_buttonCheckAll
      // 
      this.m_buttonCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.m_buttonCheckAll.Location = new System.Drawing.Point(15, 285);
      this.m_buttonCheckAll.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonCheckAll.Name = "m_buttonCheckAll";
      this.m_buttonCheckAll.Size = new System.Drawing.Size(125, 23);
      this.m_buttonCheckAll.TabIndex = 12;
      this.m_buttonCheckAll.Text = "Check &All";
      this.m_buttonCheckAll.UseVisualStyleBackColor = true;
      this.m_buttonCheckAll.Click += new System.EventHandler(this.m_buttonCheckAll_Click);
      // 
      // m_buttonRemove
      // 
      this.m_buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonRemove.Location = new System.Drawing.Point(680, 285);
      this.m_buttonRemove.Margin = new System.Windows.Forms.Padding(2);
      this.m_buttonRemove.Name = "m_buttonRemove";
      this.m_buttonRemove.Size = new System.Drawing.Size(56, 23);
      this.m_buttonRemove.TabIndex = 8;
      this.m_buttonRemove.Text = "&Remove";
      this.m_buttonRemove.UseVisualStyleBackColor = true;
      this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
      // 
      // TableSelectionForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(872, 317);
      this.Controls.Add(this.m_groupBoxSelect);
      this.Controls.Add(this.m_buttonHelp);
      this.Controls.Add(this.m_buttonClose);
      this.Controls.Add(this.m_buttonUncheckAll);
      this.Controls.Add(this.m_buttonUncheckSelected);
      this.Controls.Add(this.m_buttonCheckSelected);
      this.Controls.Add(this.m_buttonCheckAll);
      this.Controls.Add(this.m_buttonRemove);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "TableSelectionForm";
      this.Text = "Table Selection";
      this.Load += new System.EventHandler(this.TableSelectionForm_Load);
      this.m_groupBoxSelect.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceTables)).EndInit();
      this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox m_groupBoxSelect;
		private System.Windows.Forms.DataGridView m_dataGridViewTable;
		private System.Windows.Forms.Button m_buttonHelp;
    private System.Windows.Forms.Button m_buttonClose;
		private System.Windows.Forms.Button m_buttonUncheckAll;
    private System.Windows.Forms.Button m_buttonUncheckSelected;
    private System.Windows.Forms.Button m_buttonCheckSelected;
    private System.Windows.Forms.Button m_buttonCheckAll;
    private System.Windows.Forms.Button m_buttonRemove;
    private System.Windows.Forms.BindingSource m_bindingSourceTables;
  }
}
