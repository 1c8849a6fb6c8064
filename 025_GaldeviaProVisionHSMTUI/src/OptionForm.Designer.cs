namespace Galdevia.ProVision.HSMT.UI
{
    partial class OptionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionForm));
            this.m_groupBoxTable = new System.Windows.Forms.GroupBox();
            this.m_radioStation = new System.Windows.Forms.RadioButton();
            this.m_radioStationDetail = new System.Windows.Forms.RadioButton();
            this.m_groupBoxStation = new System.Windows.Forms.GroupBox();
            this.m_checkReplace = new System.Windows.Forms.CheckBox();
            this.m_radioDeleteSome = new System.Windows.Forms.RadioButton();
            this.m_radioDeleteAll = new System.Windows.Forms.RadioButton();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mBasePanel = new System.Windows.Forms.Panel();
            this.groupBoxBtnMap = new System.Windows.Forms.GroupBox();
            this.m_groupBoxTable.SuspendLayout();
            this.m_groupBoxStation.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mBasePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxTable
            // 
            this.m_groupBoxTable.Controls.Add(this.m_radioStation);
            this.m_groupBoxTable.Controls.Add(this.m_radioStationDetail);
            this.m_groupBoxTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxTable.Location = new System.Drawing.Point(4, 4);
            this.m_groupBoxTable.Margin = new System.Windows.Forms.Padding(2);
            this.m_groupBoxTable.Name = "m_groupBoxTable";
            this.m_groupBoxTable.Padding = new System.Windows.Forms.Padding(2);
            this.m_groupBoxTable.Size = new System.Drawing.Size(546, 81);
            this.m_groupBoxTable.TabIndex = 0;
            this.m_groupBoxTable.TabStop = false;
            this.m_groupBoxTable.Text = "Table";
            // 
            // m_radioStation
            // 
            this.m_radioStation.AutoSize = true;
            this.m_radioStation.Location = new System.Drawing.Point(13, 17);
            this.m_radioStation.Margin = new System.Windows.Forms.Padding(2);
            this.m_radioStation.Name = "m_radioStation";
            this.m_radioStation.Size = new System.Drawing.Size(116, 17);
            this.m_radioStation.TabIndex = 1;
            this.m_radioStation.TabStop = true;
            this.m_radioStation.Text = "Create &station table";
            this.m_radioStation.UseVisualStyleBackColor = true;
            // 
            // m_radioStationDetail
            // 
            this.m_radioStationDetail.AutoSize = true;
            this.m_radioStationDetail.Location = new System.Drawing.Point(13, 38);
            this.m_radioStationDetail.Margin = new System.Windows.Forms.Padding(2);
            this.m_radioStationDetail.Name = "m_radioStationDetail";
            this.m_radioStationDetail.Size = new System.Drawing.Size(144, 17);
            this.m_radioStationDetail.TabIndex = 0;
            this.m_radioStationDetail.TabStop = true;
            this.m_radioStationDetail.Text = "Create station-&detail table";
            this.m_radioStationDetail.UseVisualStyleBackColor = true;
            // 
            // m_groupBoxStation
            // 
            this.m_groupBoxStation.Controls.Add(this.m_checkReplace);
            this.m_groupBoxStation.Controls.Add(this.m_radioDeleteSome);
            this.m_groupBoxStation.Controls.Add(this.m_radioDeleteAll);
            this.m_groupBoxStation.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxStation.Location = new System.Drawing.Point(4, 85);
            this.m_groupBoxStation.Margin = new System.Windows.Forms.Padding(2);
            this.m_groupBoxStation.Name = "m_groupBoxStation";
            this.m_groupBoxStation.Padding = new System.Windows.Forms.Padding(2);
            this.m_groupBoxStation.Size = new System.Drawing.Size(546, 107);
            this.m_groupBoxStation.TabIndex = 1;
            this.m_groupBoxStation.TabStop = false;
            this.m_groupBoxStation.Text = "Stations";
            // 
            // m_checkReplace
            // 
            this.m_checkReplace.AutoSize = true;
            this.m_checkReplace.Location = new System.Drawing.Point(32, 75);
            this.m_checkReplace.Margin = new System.Windows.Forms.Padding(2);
            this.m_checkReplace.Name = "m_checkReplace";
            this.m_checkReplace.Size = new System.Drawing.Size(143, 17);
            this.m_checkReplace.TabIndex = 2;
            this.m_checkReplace.Text = "&Replace existing stations";
            this.m_checkReplace.UseVisualStyleBackColor = true;
            // 
            // m_radioDeleteSome
            // 
            this.m_radioDeleteSome.AutoSize = true;
            this.m_radioDeleteSome.Location = new System.Drawing.Point(13, 50);
            this.m_radioDeleteSome.Margin = new System.Windows.Forms.Padding(2);
            this.m_radioDeleteSome.Name = "m_radioDeleteSome";
            this.m_radioDeleteSome.Size = new System.Drawing.Size(182, 17);
            this.m_radioDeleteSome.TabIndex = 1;
            this.m_radioDeleteSome.TabStop = true;
            this.m_radioDeleteSome.Text = "Add &New stations to existing data";
            this.m_radioDeleteSome.UseVisualStyleBackColor = true;
            this.m_radioDeleteSome.CheckedChanged += new System.EventHandler(this.m_radioDeleteSome_CheckedChanged);
            // 
            // m_radioDeleteAll
            // 
            this.m_radioDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.m_radioDeleteAll.AutoSize = true;
            this.m_radioDeleteAll.Location = new System.Drawing.Point(13, 26);
            this.m_radioDeleteAll.Margin = new System.Windows.Forms.Padding(2);
            this.m_radioDeleteAll.Name = "m_radioDeleteAll";
            this.m_radioDeleteAll.Size = new System.Drawing.Size(146, 17);
            this.m_radioDeleteAll.TabIndex = 0;
            this.m_radioDeleteAll.TabStop = true;
            this.m_radioDeleteAll.Text = "Delete &all existing stations";
            this.m_radioDeleteAll.UseVisualStyleBackColor = true;
            this.m_radioDeleteAll.CheckedChanged += new System.EventHandler(this.m_radioDeleteAll_CheckedChanged);
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mOKButton);
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Controls.Add(this.mCancelButton);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mButtonPanel.Location = new System.Drawing.Point(348, 2);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(196, 37);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Location = new System.Drawing.Point(17, 10);
            this.mOKButton.Margin = new System.Windows.Forms.Padding(2);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(56, 21);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(138, 10);
            this.mHelpButton.Margin = new System.Windows.Forms.Padding(2);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(56, 21);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(78, 10);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding(2);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(56, 21);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // mBasePanel
            // 
            this.mBasePanel.Controls.Add(this.mButtonPanel);
            this.mBasePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBasePanel.Location = new System.Drawing.Point(4, 343);
            this.mBasePanel.Margin = new System.Windows.Forms.Padding(2);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Padding = new System.Windows.Forms.Padding(2);
            this.mBasePanel.Size = new System.Drawing.Size(546, 41);
            this.mBasePanel.TabIndex = 3;
            // 
            // groupBoxBtnMap
            // 
            this.groupBoxBtnMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBtnMap.Location = new System.Drawing.Point(4, 192);
            this.groupBoxBtnMap.Name = "groupBoxBtnMap";
            this.groupBoxBtnMap.Size = new System.Drawing.Size(546, 151);
            this.groupBoxBtnMap.TabIndex = 2;
            this.groupBoxBtnMap.TabStop = false;
            this.groupBoxBtnMap.Text = "Features";
            // 
            // OptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 388);
            this.Controls.Add(this.groupBoxBtnMap);
            this.Controls.Add(this.m_groupBoxStation);
            this.Controls.Add(this.mBasePanel);
            this.Controls.Add(this.m_groupBoxTable);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "OptionForm";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "H.323 To SIP Migration Tool";
            this.Load += new System.EventHandler(this.OptionForm_Load);
            this.m_groupBoxTable.ResumeLayout(false);
            this.m_groupBoxTable.PerformLayout();
            this.m_groupBoxStation.ResumeLayout(false);
            this.m_groupBoxStation.PerformLayout();
            this.mButtonPanel.ResumeLayout(false);
            this.mBasePanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.GroupBox m_groupBoxTable;
        private System.Windows.Forms.RadioButton m_radioStation;
        private System.Windows.Forms.RadioButton m_radioStationDetail;
        private System.Windows.Forms.GroupBox m_groupBoxStation;
        private System.Windows.Forms.RadioButton m_radioDeleteSome;
        private System.Windows.Forms.RadioButton m_radioDeleteAll;
        private System.Windows.Forms.CheckBox m_checkReplace;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.Button mOKButton;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.Button mCancelButton;
		private System.Windows.Forms.Panel mBasePanel;
		private System.Windows.Forms.GroupBox groupBoxBtnMap;
    }
}
