namespace Galdevia.ProVision.XMLDataImporter
{
    partial class SelectionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionForm));
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.m_buttonNone = new System.Windows.Forms.Button();
            this.m_buttonTables = new System.Windows.Forms.Button();
            this.m_buttonAll = new System.Windows.Forms.Button();
            this.m_checkBoxDelete = new System.Windows.Forms.CheckBox();
            this.m_buttonNext = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_dataGridView = new System.Windows.Forms.DataGridView();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_labelGrid = new System.Windows.Forms.Label();
            this.File = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Command = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Table = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.m_buttonNone);
            this.mButtonPanel.Controls.Add(this.m_buttonTables);
            this.mButtonPanel.Controls.Add(this.m_buttonAll);
            this.mButtonPanel.Controls.Add(this.m_checkBoxDelete);
            this.mButtonPanel.Controls.Add(this.m_buttonNext);
            this.mButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mButtonPanel.Location = new System.Drawing.Point(0, 517);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(1009, 57);
            this.mButtonPanel.TabIndex = 4;
            // 
            // m_buttonNone
            // 
            this.m_buttonNone.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonNone.Location = new System.Drawing.Point(555, 14);
            this.m_buttonNone.Name = "m_buttonNone";
            this.m_buttonNone.Size = new System.Drawing.Size(91, 28);
            this.m_buttonNone.TabIndex = 6;
            this.m_buttonNone.Text = "&None";
            this.m_buttonNone.UseVisualStyleBackColor = true;
            this.m_buttonNone.Click += new System.EventHandler(this.m_buttonNone_Click);
            // 
            // m_buttonTables
            // 
            this.m_buttonTables.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonTables.AutoEllipsis = true;
            this.m_buttonTables.Location = new System.Drawing.Point(459, 14);
            this.m_buttonTables.Name = "m_buttonTables";
            this.m_buttonTables.Size = new System.Drawing.Size(91, 28);
            this.m_buttonTables.TabIndex = 5;
            this.m_buttonTables.Text = "&Tables";
            this.m_buttonTables.UseVisualStyleBackColor = true;
            this.m_buttonTables.Click += new System.EventHandler(this.m_buttonTables_Click);
            // 
            // m_buttonAll
            // 
            this.m_buttonAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonAll.Location = new System.Drawing.Point(363, 14);
            this.m_buttonAll.Name = "m_buttonAll";
            this.m_buttonAll.Size = new System.Drawing.Size(91, 28);
            this.m_buttonAll.TabIndex = 4;
            this.m_buttonAll.Text = "&All";
            this.m_buttonAll.UseVisualStyleBackColor = true;
            this.m_buttonAll.Click += new System.EventHandler(this.m_buttonAll_Click);
            // 
            // m_checkBoxDelete
            // 
            this.m_checkBoxDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_checkBoxDelete.AutoSize = true;
            this.m_checkBoxDelete.Checked = true;
            this.m_checkBoxDelete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxDelete.Location = new System.Drawing.Point(15, 14);
            this.m_checkBoxDelete.Name = "m_checkBoxDelete";
            this.m_checkBoxDelete.Size = new System.Drawing.Size(183, 21);
            this.m_checkBoxDelete.TabIndex = 3;
            this.m_checkBoxDelete.Text = "&Delete Exisiting Records";
            this.m_checkBoxDelete.UseVisualStyleBackColor = true;
            this.m_checkBoxDelete.CheckedChanged += new System.EventHandler(this.m_checkBoxDelete_CheckedChanged);
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonNext.Location = new System.Drawing.Point(717, 14);
            this.m_buttonNext.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new System.Drawing.Size(91, 28);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Ne&xt";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(909, 14);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(91, 28);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(813, 14);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(91, 28);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            // 
            // m_dataGridView
            // 
            this.m_dataGridView.AllowUserToAddRows = false;
            this.m_dataGridView.AllowUserToDeleteRows = false;
            this.m_dataGridView.AllowUserToOrderColumns = true;
            this.m_dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridView.AutoGenerateColumns = false;
            this.m_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.File,
            this.Command,
            this.Table});
            this.m_dataGridView.DataSource = this.m_bindingSource;
            this.m_dataGridView.Location = new System.Drawing.Point(15, 33);
            this.m_dataGridView.Name = "m_dataGridView";
            this.m_dataGridView.RowTemplate.Height = 24;
            this.m_dataGridView.Size = new System.Drawing.Size(984, 479);
            this.m_dataGridView.TabIndex = 5;
            this.m_dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridView_CellValueChanged);
            this.m_dataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_dataGridView_CurrentCellDirtyStateChanged);
            this.m_dataGridView.Sorted += new System.EventHandler(this.m_dataGridView_Sorted);
            // 
            // m_labelGrid
            // 
            this.m_labelGrid.AutoSize = true;
            this.m_labelGrid.Location = new System.Drawing.Point(12, 9);
            this.m_labelGrid.Name = "m_labelGrid";
            this.m_labelGrid.Size = new System.Drawing.Size(152, 17);
            this.m_labelGrid.TabIndex = 6;
            this.m_labelGrid.Text = "&Select tables to import:";
            // 
            // File
            // 
            this.File.DataPropertyName = "File";
            this.File.HeaderText = "File";
            this.File.Name = "File";
            this.File.ReadOnly = true;
            this.File.Width = 220;
            // 
            // Command
            // 
            this.Command.DataPropertyName = "Command";
            this.Command.HeaderText = "Command";
            this.Command.Name = "Command";
            this.Command.ReadOnly = true;
            this.Command.Width = 220;
            // 
            // Table
            // 
            this.Table.DataPropertyName = "Table";
            this.Table.HeaderText = "Table";
            this.Table.Name = "Table";
            this.Table.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Table.Width = 220;
            // 
            // SelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1009, 574);
            this.Controls.Add(this.m_labelGrid);
            this.Controls.Add(this.m_dataGridView);
            this.Controls.Add(this.mButtonPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectionForm";
            this.Text = "XML Data Import";
            this.Load += new System.EventHandler(this.SelectionForm_Load);
            this.mButtonPanel.ResumeLayout(false);
            this.mButtonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel mButtonPanel;
        protected System.Windows.Forms.Button m_buttonNext;
        protected System.Windows.Forms.Button m_buttonHelp;
        protected System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.DataGridView m_dataGridView;
        private System.Windows.Forms.CheckBox m_checkBoxDelete;
        private System.Windows.Forms.Label m_labelGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn File;
        private System.Windows.Forms.DataGridViewTextBoxColumn Command;
        private System.Windows.Forms.DataGridViewComboBoxColumn Table;
        private System.Windows.Forms.BindingSource m_bindingSource;
        private System.Windows.Forms.Button m_buttonNone;
        private System.Windows.Forms.Button m_buttonTables;
        private System.Windows.Forms.Button m_buttonAll;
    }
}
