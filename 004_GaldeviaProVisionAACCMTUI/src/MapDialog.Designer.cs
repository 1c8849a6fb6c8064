namespace Galdevia.ProVision.AACCMT.UI
{
    partial class MapDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mDataGridPanel = new System.Windows.Forms.Panel();
            this.GridPanel = new System.Windows.Forms.Panel();
            this.m_dataGridView = new System.Windows.Forms.DataGridView();
            this.mColExtension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColModel = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mColModel2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mComboPanel = new System.Windows.Forms.Panel();
            this.m_buttonAssign = new System.Windows.Forms.Button();
            this.m_loginIDgroupBox = new System.Windows.Forms.GroupBox();
            this.m_loginIDcheckBox2 = new System.Windows.Forms.CheckBox();
            this.m_loginIDcheckBox1 = new System.Windows.Forms.CheckBox();
            this.m_loginIDtextBox = new System.Windows.Forms.TextBox();
            this.m_CMNamegroupBox = new System.Windows.Forms.GroupBox();
            this.m_LFradioButton = new System.Windows.Forms.RadioButton();
            this.m_FLradioButton = new System.Windows.Forms.RadioButton();
            this.m_buttonDeselectAll = new System.Windows.Forms.Button();
            this.m_buttonSelectAll = new System.Windows.Forms.Button();
            this.mComboLabel = new System.Windows.Forms.Label();
            this.m_comboBoxModel = new System.Windows.Forms.ComboBox();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.m_buttonNext = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_labelSelectSP = new System.Windows.Forms.Label();
            this.mDataGridPanel.SuspendLayout();
            this.GridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStationBindingSource)).BeginInit();
            this.mComboPanel.SuspendLayout();
            this.m_loginIDgroupBox.SuspendLayout();
            this.m_CMNamegroupBox.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mDataGridPanel
            // 
            this.mDataGridPanel.Controls.Add(this.GridPanel);
            this.mDataGridPanel.Controls.Add(this.mComboPanel);
            this.mDataGridPanel.Controls.Add(this.mButtonPanel);
            this.mDataGridPanel.Controls.Add(this.m_labelSelectSP);
            this.mDataGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mDataGridPanel.Location = new System.Drawing.Point(0, 0);
            this.mDataGridPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mDataGridPanel.Name = "mDataGridPanel";
            this.mDataGridPanel.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.mDataGridPanel.Size = new System.Drawing.Size(532, 345);
            this.mDataGridPanel.TabIndex = 1;
            // 
            // GridPanel
            // 
            this.GridPanel.Controls.Add(this.m_dataGridView);
            this.GridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridPanel.Location = new System.Drawing.Point(8, 19);
            this.GridPanel.Name = "GridPanel";
            this.GridPanel.Size = new System.Drawing.Size(341, 276);
            this.GridPanel.TabIndex = 3;
            // 
            // m_dataGridView
            // 
            this.m_dataGridView.AllowUserToAddRows = false;
            this.m_dataGridView.AllowUserToDeleteRows = false;
            this.m_dataGridView.AutoGenerateColumns = false;
            // Whole rows are selected, so Select All gives SelectedRows under Mono too.
            this.m_dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColExtension,
            this.mColName,
            this.mColModel,
            this.mColModel2});
            this.m_dataGridView.DataSource = this.mStationBindingSource;
            this.m_dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataGridView.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridView.Name = "m_dataGridView";
            this.m_dataGridView.Size = new System.Drawing.Size(341, 276);
            this.m_dataGridView.TabIndex = 3;
            this.m_dataGridView.SelectionChanged += new System.EventHandler(this.m_dataGridView_SelectionChanged);
            // 
            // mColExtension
            // 
            this.mColExtension.DataPropertyName = "Extension";
            this.mColExtension.HeaderText = "Extension";
            this.mColExtension.Name = "mColExtension";
            this.mColExtension.ReadOnly = true;
            // 
            // mColName
            // 
            this.mColName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColName.DataPropertyName = "Name";
            this.mColName.HeaderText = "Name";
            this.mColName.Name = "mColName";
            // 
            // mColModel
            // 
            this.mColModel.DataPropertyName = "Model";
            this.mColModel.HeaderText = "Model";
            this.mColModel.Name = "mColModel";
            // 
            // mColModel2
            // 
            this.mColModel2.DataPropertyName = "Model";
            this.mColModel2.HeaderText = "Model";
            this.mColModel2.Name = "mColModel2";
            this.mColModel2.Visible = false;
            // 
            // mComboPanel
            // 
            this.mComboPanel.Controls.Add(this.m_buttonAssign);
            this.mComboPanel.Controls.Add(this.m_loginIDgroupBox);
            this.mComboPanel.Controls.Add(this.m_CMNamegroupBox);
            this.mComboPanel.Controls.Add(this.m_buttonDeselectAll);
            this.mComboPanel.Controls.Add(this.m_buttonSelectAll);
            this.mComboPanel.Controls.Add(this.mComboLabel);
            this.mComboPanel.Controls.Add(this.m_comboBoxModel);
            this.mComboPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mComboPanel.Location = new System.Drawing.Point(349, 19);
            this.mComboPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mComboPanel.Name = "mComboPanel";
            this.mComboPanel.Size = new System.Drawing.Size(175, 276);
            this.mComboPanel.TabIndex = 6;
            // 
            // m_buttonAssign
            // 
            this.m_buttonAssign.Location = new System.Drawing.Point(13, 12);
            this.m_buttonAssign.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonAssign.Name = "m_buttonAssign";
            this.m_buttonAssign.Size = new System.Drawing.Size(61, 24);
            this.m_buttonAssign.TabIndex = 2;
            this.m_buttonAssign.Text = "&Assign";
            this.m_buttonAssign.UseVisualStyleBackColor = true;
            this.m_buttonAssign.Click += new System.EventHandler(this.m_buttonAssignClick);
            // 
            // m_loginIDgroupBox
            // 
            this.m_loginIDgroupBox.Controls.Add(this.m_loginIDcheckBox2);
            this.m_loginIDgroupBox.Controls.Add(this.m_loginIDcheckBox1);
            this.m_loginIDgroupBox.Controls.Add(this.m_loginIDtextBox);
            this.m_loginIDgroupBox.Location = new System.Drawing.Point(13, 90);
            this.m_loginIDgroupBox.Name = "m_loginIDgroupBox";
            this.m_loginIDgroupBox.Size = new System.Drawing.Size(155, 86);
            this.m_loginIDgroupBox.TabIndex = 6;
            this.m_loginIDgroupBox.TabStop = false;
            this.m_loginIDgroupBox.Text = "LoginID Options";
            this.m_loginIDgroupBox.Visible = false;
            // 
            // m_loginIDcheckBox2
            // 
            this.m_loginIDcheckBox2.AutoSize = true;
            this.m_loginIDcheckBox2.Location = new System.Drawing.Point(7, 43);
            this.m_loginIDcheckBox2.Name = "m_loginIDcheckBox2";
            this.m_loginIDcheckBox2.Size = new System.Drawing.Size(87, 17);
            this.m_loginIDcheckBox2.TabIndex = 3;
            this.m_loginIDcheckBox2.Text = "Start with ID:";
            this.m_loginIDcheckBox2.UseVisualStyleBackColor = true;
            this.m_loginIDcheckBox2.Visible = false;
            this.m_loginIDcheckBox2.CheckedChanged += new System.EventHandler(this.m_loginIDcheckBox2_CheckedChanged);
            // 
            // m_loginIDcheckBox1
            // 
            this.m_loginIDcheckBox1.AutoSize = true;
            this.m_loginIDcheckBox1.Location = new System.Drawing.Point(7, 20);
            this.m_loginIDcheckBox1.Name = "m_loginIDcheckBox1";
            this.m_loginIDcheckBox1.Size = new System.Drawing.Size(94, 17);
            this.m_loginIDcheckBox1.TabIndex = 2;
            this.m_loginIDcheckBox1.Text = "Use Extension";
            this.m_loginIDcheckBox1.UseVisualStyleBackColor = true;
            this.m_loginIDcheckBox1.Visible = false;
            this.m_loginIDcheckBox1.CheckedChanged += new System.EventHandler(this.m_loginIDcheckBox1_CheckedChanged);
            // 
            // m_loginIDtextBox
            // 
            this.m_loginIDtextBox.Enabled = false;
            this.m_loginIDtextBox.Location = new System.Drawing.Point(44, 60);
            this.m_loginIDtextBox.MaxLength = 16;
            this.m_loginIDtextBox.Name = "m_loginIDtextBox";
            this.m_loginIDtextBox.Size = new System.Drawing.Size(100, 20);
            this.m_loginIDtextBox.TabIndex = 1;
            this.m_loginIDtextBox.Visible = false;
            // 
            // m_CMNamegroupBox
            // 
            this.m_CMNamegroupBox.Controls.Add(this.m_LFradioButton);
            this.m_CMNamegroupBox.Controls.Add(this.m_FLradioButton);
            this.m_CMNamegroupBox.Location = new System.Drawing.Point(13, 13);
            this.m_CMNamegroupBox.Name = "m_CMNamegroupBox";
            this.m_CMNamegroupBox.Size = new System.Drawing.Size(155, 71);
            this.m_CMNamegroupBox.TabIndex = 5;
            this.m_CMNamegroupBox.TabStop = false;
            this.m_CMNamegroupBox.Text = "CM Name Field Format";
            this.m_CMNamegroupBox.Visible = false;
            // 
            // m_LFradioButton
            // 
            this.m_LFradioButton.AutoSize = true;
            this.m_LFradioButton.Location = new System.Drawing.Point(7, 43);
            this.m_LFradioButton.Name = "m_LFradioButton";
            this.m_LFradioButton.Size = new System.Drawing.Size(137, 17);
            this.m_LFradioButton.TabIndex = 1;
            this.m_LFradioButton.Text = "\'Last Name\' \'First Name\'";
            this.m_LFradioButton.UseVisualStyleBackColor = true;
            this.m_LFradioButton.Visible = false;
            this.m_LFradioButton.CheckedChanged += new System.EventHandler(this.m_LFradioButton_CheckedChanged);
            // 
            // m_FLradioButton
            // 
            this.m_FLradioButton.AutoSize = true;
            this.m_FLradioButton.Checked = true;
            this.m_FLradioButton.Location = new System.Drawing.Point(7, 20);
            this.m_FLradioButton.Name = "m_FLradioButton";
            this.m_FLradioButton.Size = new System.Drawing.Size(137, 17);
            this.m_FLradioButton.TabIndex = 0;
            this.m_FLradioButton.TabStop = true;
            this.m_FLradioButton.Text = "\'First Name\' \'Last Name\'";
            this.m_FLradioButton.UseVisualStyleBackColor = true;
            this.m_FLradioButton.Visible = false;
            // 
            // m_buttonDeselectAll
            // 
            this.m_buttonDeselectAll.Location = new System.Drawing.Point(70, 238);
            this.m_buttonDeselectAll.Name = "m_buttonDeselectAll";
            this.m_buttonDeselectAll.Size = new System.Drawing.Size(75, 23);
            this.m_buttonDeselectAll.TabIndex = 4;
            this.m_buttonDeselectAll.Text = "&Deselect All";
            this.m_buttonDeselectAll.UseVisualStyleBackColor = true;
            this.m_buttonDeselectAll.Click += new System.EventHandler(this.m_buttonDeselectAll_Click);
            // 
            // m_buttonSelectAll
            // 
            this.m_buttonSelectAll.Location = new System.Drawing.Point(70, 209);
            this.m_buttonSelectAll.Name = "m_buttonSelectAll";
            this.m_buttonSelectAll.Size = new System.Drawing.Size(75, 23);
            this.m_buttonSelectAll.TabIndex = 3;
            this.m_buttonSelectAll.Text = "&Select All";
            this.m_buttonSelectAll.UseVisualStyleBackColor = true;
            this.m_buttonSelectAll.Click += new System.EventHandler(this.m_buttonSelectAll_Click);
            // 
            // mComboLabel
            // 
            this.mComboLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mComboLabel.Location = new System.Drawing.Point(10, 42);
            this.mComboLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mComboLabel.Name = "mComboLabel";
            this.mComboLabel.Size = new System.Drawing.Size(105, 15);
            this.mComboLabel.TabIndex = 0;
            this.mComboLabel.Text = "&Model:";
            // 
            // m_comboBoxModel
            // 
            this.m_comboBoxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxModel.FormattingEnabled = true;
            this.m_comboBoxModel.Location = new System.Drawing.Point(13, 63);
            this.m_comboBoxModel.Margin = new System.Windows.Forms.Padding(2);
            this.m_comboBoxModel.Name = "m_comboBoxModel";
            this.m_comboBoxModel.Size = new System.Drawing.Size(132, 21);
            this.m_comboBoxModel.TabIndex = 1;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.m_buttonNext);
            this.mButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mButtonPanel.Location = new System.Drawing.Point(8, 295);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(516, 46);
            this.mButtonPanel.TabIndex = 4;
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNext.Location = new System.Drawing.Point(297, 11);
            this.m_buttonNext.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new System.Drawing.Size(68, 23);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Ne&xt";
            this.m_buttonNext.Click += new System.EventHandler(this.m_buttonNext_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(441, 11);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(68, 23);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(369, 11);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(68, 23);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            // 
            // m_labelSelectSP
            // 
            this.m_labelSelectSP.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_labelSelectSP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSelectSP.Location = new System.Drawing.Point(8, 4);
            this.m_labelSelectSP.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_labelSelectSP.Name = "m_labelSelectSP";
            this.m_labelSelectSP.Size = new System.Drawing.Size(516, 15);
            this.m_labelSelectSP.TabIndex = 0;
            this.m_labelSelectSP.Text = "A&ssign ProVision models to Agent\r\n stations";
            // 
            // MapDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 345);
            this.Controls.Add(this.mDataGridPanel);
            this.Name = "MapDialog";
            this.Text = "AACC Migration Tool";
            this.Load += new System.EventHandler(this.MapDialog_Load);
            this.mDataGridPanel.ResumeLayout(false);
            this.GridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStationBindingSource)).EndInit();
            this.mComboPanel.ResumeLayout(false);
            this.m_loginIDgroupBox.ResumeLayout(false);
            this.m_loginIDgroupBox.PerformLayout();
            this.m_CMNamegroupBox.ResumeLayout(false);
            this.m_CMNamegroupBox.PerformLayout();
            this.mButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mDataGridPanel;
        protected System.Windows.Forms.Label m_labelSelectSP;
        private System.Windows.Forms.Panel mComboPanel;
        private System.Windows.Forms.Button m_buttonAssign;
        protected System.Windows.Forms.Label mComboLabel;
        private System.Windows.Forms.ComboBox m_comboBoxModel;
        private System.Windows.Forms.Panel mButtonPanel;
        protected System.Windows.Forms.Button m_buttonNext;
        protected System.Windows.Forms.Button m_buttonHelp;
        protected System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.BindingSource mStationBindingSource;
        private System.Windows.Forms.Button m_buttonSelectAll;
        private System.Windows.Forms.Button m_buttonDeselectAll;
        private System.Windows.Forms.Panel GridPanel;
        private System.Windows.Forms.DataGridView m_dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColExtension;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColName;
        private System.Windows.Forms.DataGridViewComboBoxColumn mColModel;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColModel2;
        private System.Windows.Forms.GroupBox m_CMNamegroupBox;
        private System.Windows.Forms.RadioButton m_LFradioButton;
        private System.Windows.Forms.RadioButton m_FLradioButton;
        private System.Windows.Forms.GroupBox m_loginIDgroupBox;
        private System.Windows.Forms.TextBox m_loginIDtextBox;
        private System.Windows.Forms.CheckBox m_loginIDcheckBox2;
        private System.Windows.Forms.CheckBox m_loginIDcheckBox1;
    }
}
