namespace Galdevia.ProVision.SuperTool
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.m_groupBoxFile = new System.Windows.Forms.GroupBox();
            this.m_buttonLoad = new System.Windows.Forms.Button();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.m_textBoxFile = new System.Windows.Forms.TextBox();
            this.m_groupBoxTypes = new System.Windows.Forms.GroupBox();
            this.m_buttonRemove = new System.Windows.Forms.Button();
            this.m_dataGridViewTypes = new System.Windows.Forms.DataGridView();
            this.m_ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_bindingSourceTypes = new System.Windows.Forms.BindingSource(this.components);
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_groupBoxTables = new System.Windows.Forms.GroupBox();
            this.m_dataGridViewTables = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_bindingSourceTables = new System.Windows.Forms.BindingSource(this.components);
            this.m_buttonRemoveTableRec = new System.Windows.Forms.Button();
            this.m_groupBoxFile.SuspendLayout();
            this.m_groupBoxTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceTypes)).BeginInit();
            this.m_groupBoxTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceTables)).BeginInit();
            // The item types, so that the grids can show the bound properties before the first item is added (Mono needs them).
            this.m_bindingSourceTypes.DataSource = typeof(Galdevia.ProVision.SuperTool.Model.ProfileType);
            this.m_bindingSourceTables.DataSource = typeof(Galdevia.ProVision.SuperTool.Model.Tables);
            this.SuspendLayout();
            // 
            // m_groupBoxFile
            // 
            this.m_groupBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxFile.Controls.Add(this.m_buttonLoad);
            this.m_groupBoxFile.Controls.Add(this.m_buttonBrowse);
            this.m_groupBoxFile.Controls.Add(this.m_textBoxFile);
            this.m_groupBoxFile.Location = new System.Drawing.Point(10, 11);
            this.m_groupBoxFile.Margin = new System.Windows.Forms.Padding(2);
            this.m_groupBoxFile.Name = "m_groupBoxFile";
            this.m_groupBoxFile.Padding = new System.Windows.Forms.Padding(2);
            this.m_groupBoxFile.Size = new System.Drawing.Size(781, 81);
            this.m_groupBoxFile.TabIndex = 0;
            this.m_groupBoxFile.TabStop = false;
            this.m_groupBoxFile.Text = "Users Export &File";
            // 
            // m_buttonLoad
            // 
            this.m_buttonLoad.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_buttonLoad.Enabled = false;
            this.m_buttonLoad.Location = new System.Drawing.Point(362, 54);
            this.m_buttonLoad.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonLoad.Name = "m_buttonLoad";
            this.m_buttonLoad.Size = new System.Drawing.Size(56, 23);
            this.m_buttonLoad.TabIndex = 2;
            this.m_buttonLoad.Text = "&Load";
            this.m_buttonLoad.UseVisualStyleBackColor = true;
            this.m_buttonLoad.Click += new System.EventHandler(this.m_buttonLoad_Click);
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBrowse.Location = new System.Drawing.Point(721, 22);
            this.m_buttonBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(56, 23);
            this.m_buttonBrowse.TabIndex = 1;
            this.m_buttonBrowse.Text = "&Browse...";
            this.m_buttonBrowse.UseVisualStyleBackColor = true;
            this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
            // 
            // m_textBoxFile
            // 
            this.m_textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFile.Location = new System.Drawing.Point(4, 24);
            this.m_textBoxFile.Margin = new System.Windows.Forms.Padding(2);
            this.m_textBoxFile.Name = "m_textBoxFile";
            this.m_textBoxFile.Size = new System.Drawing.Size(703, 20);
            this.m_textBoxFile.TabIndex = 0;
            this.m_textBoxFile.TextChanged += new System.EventHandler(this.m_textBoxFile_TextChanged);
            // 
            // m_groupBoxTypes
            // 
            this.m_groupBoxTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxTypes.Controls.Add(this.m_buttonRemove);
            this.m_groupBoxTypes.Controls.Add(this.m_dataGridViewTypes);
            this.m_groupBoxTypes.Enabled = false;
            this.m_groupBoxTypes.Location = new System.Drawing.Point(10, 97);
            this.m_groupBoxTypes.Margin = new System.Windows.Forms.Padding(2);
            this.m_groupBoxTypes.Name = "m_groupBoxTypes";
            this.m_groupBoxTypes.Padding = new System.Windows.Forms.Padding(2);
            this.m_groupBoxTypes.Size = new System.Drawing.Size(383, 276);
            this.m_groupBoxTypes.TabIndex = 1;
            this.m_groupBoxTypes.TabStop = false;
            this.m_groupBoxTypes.Text = "&Select Profile Types to Remove";
            // 
            // m_buttonRemove
            // 
            this.m_buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRemove.Enabled = false;
            this.m_buttonRemove.Location = new System.Drawing.Point(322, 248);
            this.m_buttonRemove.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_buttonRemove.Size = new System.Drawing.Size(56, 23);
            this.m_buttonRemove.TabIndex = 9;
            this.m_buttonRemove.Text = "&Remove";
            this.m_buttonRemove.UseVisualStyleBackColor = true;
            this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
            // 
            // m_dataGridViewTypes
            // 
            this.m_dataGridViewTypes.AllowUserToAddRows = false;
            this.m_dataGridViewTypes.AllowUserToDeleteRows = false;
            this.m_dataGridViewTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewTypes.AutoGenerateColumns = false;
            this.m_dataGridViewTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_ColumnSelect,
            this.m_ColumnType});
            this.m_dataGridViewTypes.DataSource = this.m_bindingSourceTypes;
            this.m_dataGridViewTypes.Enabled = false;
            this.m_dataGridViewTypes.Location = new System.Drawing.Point(5, 18);
            this.m_dataGridViewTypes.Margin = new System.Windows.Forms.Padding(2);
            this.m_dataGridViewTypes.Name = "m_dataGridViewTypes";
            this.m_dataGridViewTypes.RowTemplate.Height = 24;
            this.m_dataGridViewTypes.Size = new System.Drawing.Size(373, 226);
            this.m_dataGridViewTypes.TabIndex = 0;
            this.m_dataGridViewTypes.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewTypes_CellValueChanged);
            this.m_dataGridViewTypes.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_dataGridViewTypes_CurrentCellDirtyStateChanged);
            // 
            // m_ColumnSelect
            // 
            this.m_ColumnSelect.DataPropertyName = "Selected";
            this.m_ColumnSelect.HeaderText = "Select";
            this.m_ColumnSelect.Name = "m_ColumnSelect";
            this.m_ColumnSelect.Width = 60;
            // 
            // m_ColumnType
            // 
            this.m_ColumnType.DataPropertyName = "Type";
            this.m_ColumnType.HeaderText = "Type";
            this.m_ColumnType.Name = "m_ColumnType";
            this.m_ColumnType.ReadOnly = true;
            this.m_ColumnType.Width = 400;
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonClose.Location = new System.Drawing.Point(669, 349);
            this.m_buttonClose.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(56, 23);
            this.m_buttonClose.TabIndex = 3;
            this.m_buttonClose.Text = "&Close";
            this.m_buttonClose.UseVisualStyleBackColor = true;
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(730, 350);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(56, 23);
            this.m_buttonHelp.TabIndex = 4;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_groupBoxTables
            // 
            this.m_groupBoxTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxTables.Controls.Add(this.m_dataGridViewTables);
            this.m_groupBoxTables.Enabled = false;
            this.m_groupBoxTables.Location = new System.Drawing.Point(405, 97);
            this.m_groupBoxTables.Margin = new System.Windows.Forms.Padding(2);
            this.m_groupBoxTables.Name = "m_groupBoxTables";
            this.m_groupBoxTables.Padding = new System.Windows.Forms.Padding(2);
            this.m_groupBoxTables.Size = new System.Drawing.Size(386, 249);
            this.m_groupBoxTables.TabIndex = 7;
            this.m_groupBoxTables.TabStop = false;
            this.m_groupBoxTables.Text = "&Select Table to Remove";
            // 
            // m_dataGridViewTables
            // 
            this.m_dataGridViewTables.AllowUserToAddRows = false;
            this.m_dataGridViewTables.AllowUserToDeleteRows = false;
            this.m_dataGridViewTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewTables.AutoGenerateColumns = false;
            this.m_dataGridViewTables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewTables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn1});
            this.m_dataGridViewTables.DataSource = this.m_bindingSourceTables;
            this.m_dataGridViewTables.Enabled = false;
            this.m_dataGridViewTables.Location = new System.Drawing.Point(5, 18);
            this.m_dataGridViewTables.Margin = new System.Windows.Forms.Padding(2);
            this.m_dataGridViewTables.Name = "m_dataGridViewTables";
            this.m_dataGridViewTables.RowTemplate.Height = 24;
            this.m_dataGridViewTables.Size = new System.Drawing.Size(376, 226);
            this.m_dataGridViewTables.TabIndex = 0;
            this.m_dataGridViewTables.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewTables_CellValueChanged);
            this.m_dataGridViewTables.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_dataGridViewTables_CurrentCellDirtyStateChanged);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "Selected";
            this.dataGridViewCheckBoxColumn1.HeaderText = "Select";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 60;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Table";
            this.dataGridViewTextBoxColumn1.HeaderText = "Table";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 400;
            // 
            // m_buttonRemoveTableRec
            // 
            this.m_buttonRemoveTableRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRemoveTableRec.Enabled = false;
            this.m_buttonRemoveTableRec.Location = new System.Drawing.Point(609, 349);
            this.m_buttonRemoveTableRec.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonRemoveTableRec.Name = "m_buttonRemoveTableRec";
            this.m_buttonRemoveTableRec.Size = new System.Drawing.Size(56, 23);
            this.m_buttonRemoveTableRec.TabIndex = 8;
            this.m_buttonRemoveTableRec.Text = "&Remove";
            this.m_buttonRemoveTableRec.UseVisualStyleBackColor = true;
            this.m_buttonRemoveTableRec.Click += new System.EventHandler(this.m_buttonRemoveTableRec_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 379);
            this.Controls.Add(this.m_buttonRemoveTableRec);
            this.Controls.Add(this.m_groupBoxTables);
            this.Controls.Add(this.m_buttonHelp);
            this.Controls.Add(this.m_buttonClose);
            this.Controls.Add(this.m_groupBoxTypes);
            this.Controls.Add(this.m_groupBoxFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(379, 332);
            this.Name = "MainForm";
            this.Text = "Sip User Profile Removal Tool";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.m_groupBoxFile.ResumeLayout(false);
            this.m_groupBoxFile.PerformLayout();
            this.m_groupBoxTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceTypes)).EndInit();
            this.m_groupBoxTables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceTables)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox m_groupBoxFile;
        private System.Windows.Forms.Button m_buttonBrowse;
        private System.Windows.Forms.TextBox m_textBoxFile;
        private System.Windows.Forms.Button m_buttonLoad;
        private System.Windows.Forms.GroupBox m_groupBoxTypes;
        private System.Windows.Forms.DataGridView m_dataGridViewTypes;
        private System.Windows.Forms.BindingSource m_bindingSourceTypes;
        private System.Windows.Forms.DataGridViewCheckBoxColumn m_ColumnSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnType;
        private System.Windows.Forms.Button m_buttonClose;
        private System.Windows.Forms.Button m_buttonHelp;
        private System.Windows.Forms.GroupBox m_groupBoxTables;
        private System.Windows.Forms.DataGridView m_dataGridViewTables;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.BindingSource m_bindingSourceTables;
        private System.Windows.Forms.Button m_buttonRemoveTableRec;
        private System.Windows.Forms.Button m_buttonRemove;
    }
}
