namespace Galdevia.ProVision.HSMT.UI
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
            this.mColFirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColLastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColModel = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mColDomain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mStationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mComboPanel = new System.Windows.Forms.Panel();
            this.m_buttonAssign = new System.Windows.Forms.Button();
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
            this.m_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColExtension,
            this.mColFirstName,
            this.mColLastName,
            this.mColModel,
            this.mColDomain});
            this.m_dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataGridView.Location = new System.Drawing.Point(0, 0);
            this.m_dataGridView.Name = "m_dataGridView";
            this.m_dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridView.Size = new System.Drawing.Size(341, 276);
            this.m_dataGridView.TabIndex = 3;
            // 
            // mColExtension
            // 
            this.mColExtension.DataPropertyName = "Extension";
            this.mColExtension.HeaderText = "Extension";
            this.mColExtension.Name = "mColExtension";
            this.mColExtension.ReadOnly = true;
            // 
            // mColFirstName
            // 
            this.mColFirstName.DataPropertyName = "FirstName";
            this.mColFirstName.HeaderText = "First Name";
            this.mColFirstName.Name = "mColFirstName";
            // 
            // mColLastName
            // 
            this.mColLastName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mColLastName.DataPropertyName = "LastName";
            this.mColLastName.HeaderText = "Last Name";
            this.mColLastName.Name = "mColLastName";
            // 
            // mColModel
            // 
            this.mColModel.DataPropertyName = "Model";
            this.mColModel.HeaderText = "Model";
            this.mColModel.Name = "mColModel";
            // 
            // mColDomain
            // 
            this.mColDomain.DataPropertyName = "Domain";
            this.mColDomain.HeaderText = "Domain";
            this.mColDomain.Name = "mColDomain";
            // 
            // mComboPanel
            // 
            this.mComboPanel.Controls.Add(this.m_buttonAssign);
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
            this.m_labelSelectSP.Text = "A&ssign SIP models to the H.323 stations";
            // 
            // MapDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 345);
            this.Controls.Add(this.mDataGridPanel);
            this.Name = "MapDialog";
            this.Text = "H.323 To SIP Migration Tool";
            this.Load += new System.EventHandler(this.MapDialog_Load);
            this.mDataGridPanel.ResumeLayout(false);
            this.GridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStationBindingSource)).EndInit();
            this.mComboPanel.ResumeLayout(false);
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
        private System.Windows.Forms.DataGridViewTextBoxColumn mColFirstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColLastName;
        private System.Windows.Forms.DataGridViewComboBoxColumn mColModel;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColDomain;
    }
}
