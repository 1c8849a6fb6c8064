namespace Galdevia.ProVision.AACCMT.UI
{
    partial class OptionsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_radioCreate = new System.Windows.Forms.RadioButton();
            this.m_radioModify = new System.Windows.Forms.RadioButton();
            this.m_txtExtensionRange = new System.Windows.Forms.TextBox();
            this.m_radioExtRange = new System.Windows.Forms.RadioButton();
            this.m_radioRangeFile = new System.Windows.Forms.RadioButton();
            this.m_txtRangeFilename = new System.Windows.Forms.TextBox();
            this.m_btnBrowseRangeFile = new System.Windows.Forms.Button();
            this.m_radioLoad = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_radioCheck = new System.Windows.Forms.RadioButton();
            this.m_RangePanel = new System.Windows.Forms.GroupBox();
            this.mBasePanel = new System.Windows.Forms.Panel();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.m_workbookPanel = new System.Windows.Forms.GroupBox();
            this.m_txtDomain = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_BtnBrowseWorkBook = new System.Windows.Forms.Button();
            this.m_txtWorkBook = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.m_RangePanel.SuspendLayout();
            this.mBasePanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.m_workbookPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_radioCreate
            // 
            this.m_radioCreate.AutoSize = true;
            this.m_radioCreate.Location = new System.Drawing.Point(8, 19);
            this.m_radioCreate.Name = "m_radioCreate";
            this.m_radioCreate.Size = new System.Drawing.Size(128, 17);
            this.m_radioCreate.TabIndex = 0;
            this.m_radioCreate.TabStop = true;
            this.m_radioCreate.Text = "&Create Agent Stations";
            this.m_radioCreate.UseVisualStyleBackColor = true;
            this.m_radioCreate.CheckedChanged += new System.EventHandler(this.m_radioCreate_CheckedChanged);
            // 
            // m_radioModify
            // 
            this.m_radioModify.AutoSize = true;
            this.m_radioModify.Location = new System.Drawing.Point(8, 42);
            this.m_radioModify.Name = "m_radioModify";
            this.m_radioModify.Size = new System.Drawing.Size(128, 17);
            this.m_radioModify.TabIndex = 1;
            this.m_radioModify.TabStop = true;
            this.m_radioModify.Text = "&Modify Agent Stations";
            this.m_radioModify.UseVisualStyleBackColor = true;
            this.m_radioModify.CheckedChanged += new System.EventHandler(this.m_radioModify_CheckedChanged);
            // 
            // m_txtExtensionRange
            // 
            this.m_txtExtensionRange.Location = new System.Drawing.Point(85, 19);
            this.m_txtExtensionRange.Name = "m_txtExtensionRange";
            this.m_txtExtensionRange.Size = new System.Drawing.Size(254, 20);
            this.m_txtExtensionRange.TabIndex = 1;
            // 
            // m_radioExtRange
            // 
            this.m_radioExtRange.AutoSize = true;
            this.m_radioExtRange.Location = new System.Drawing.Point(6, 19);
            this.m_radioExtRange.Name = "m_radioExtRange";
            this.m_radioExtRange.Size = new System.Drawing.Size(76, 17);
            this.m_radioExtRange.TabIndex = 0;
            this.m_radioExtRange.TabStop = true;
            this.m_radioExtRange.Text = "Extensions";
            this.m_radioExtRange.UseVisualStyleBackColor = true;
            this.m_radioExtRange.CheckedChanged += new System.EventHandler(this.m_radioExt_CheckedChanged);
            // 
            // m_radioRangeFile
            // 
            this.m_radioRangeFile.AutoSize = true;
            this.m_radioRangeFile.Location = new System.Drawing.Point(6, 56);
            this.m_radioRangeFile.Name = "m_radioRangeFile";
            this.m_radioRangeFile.Size = new System.Drawing.Size(72, 17);
            this.m_radioRangeFile.TabIndex = 2;
            this.m_radioRangeFile.TabStop = true;
            this.m_radioRangeFile.Text = "File Name";
            this.m_radioRangeFile.UseVisualStyleBackColor = true;
            // 
            // m_txtRangeFilename
            // 
            this.m_txtRangeFilename.Location = new System.Drawing.Point(85, 53);
            this.m_txtRangeFilename.Name = "m_txtRangeFilename";
            this.m_txtRangeFilename.Size = new System.Drawing.Size(254, 20);
            this.m_txtRangeFilename.TabIndex = 3;
            // 
            // m_btnBrowseRangeFile
            // 
            this.m_btnBrowseRangeFile.Location = new System.Drawing.Point(362, 50);
            this.m_btnBrowseRangeFile.Name = "m_btnBrowseRangeFile";
            this.m_btnBrowseRangeFile.Size = new System.Drawing.Size(75, 23);
            this.m_btnBrowseRangeFile.TabIndex = 4;
            this.m_btnBrowseRangeFile.Text = "Browse";
            this.m_btnBrowseRangeFile.UseVisualStyleBackColor = true;
            this.m_btnBrowseRangeFile.Click += new System.EventHandler(this.m_btnBrowseRangeFile_Click);
            // 
            // m_radioLoad
            // 
            this.m_radioLoad.AutoSize = true;
            this.m_radioLoad.Location = new System.Drawing.Point(8, 88);
            this.m_radioLoad.Name = "m_radioLoad";
            this.m_radioLoad.Size = new System.Drawing.Size(278, 17);
            this.m_radioLoad.TabIndex = 2;
            this.m_radioLoad.TabStop = true;
            this.m_radioLoad.Text = "&Load Agent Stations onto the Configuration workbook";
            this.m_radioLoad.UseVisualStyleBackColor = true;
            this.m_radioLoad.CheckedChanged += new System.EventHandler(this.m_radioLoad_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_radioCheck);
            this.groupBox1.Controls.Add(this.m_radioCreate);
            this.groupBox1.Controls.Add(this.m_radioModify);
            this.groupBox1.Controls.Add(this.m_radioLoad);
            this.groupBox1.Location = new System.Drawing.Point(20, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(447, 119);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Action";
            // 
            // m_radioCheck
            // 
            this.m_radioCheck.AutoSize = true;
            this.m_radioCheck.Location = new System.Drawing.Point(8, 65);
            this.m_radioCheck.Name = "m_radioCheck";
            this.m_radioCheck.Size = new System.Drawing.Size(199, 17);
            this.m_radioCheck.TabIndex = 3;
            this.m_radioCheck.TabStop = true;
            this.m_radioCheck.Text = "C&heck Agent Stations  Configuration ";
            this.m_radioCheck.UseVisualStyleBackColor = true;
            this.m_radioCheck.CheckedChanged += new System.EventHandler(this.m_radioCheck_CheckedChanged);
            // 
            // m_RangePanel
            // 
            this.m_RangePanel.Controls.Add(this.m_radioRangeFile);
            this.m_RangePanel.Controls.Add(this.m_txtRangeFilename);
            this.m_RangePanel.Controls.Add(this.m_txtExtensionRange);
            this.m_RangePanel.Controls.Add(this.m_btnBrowseRangeFile);
            this.m_RangePanel.Controls.Add(this.m_radioExtRange);
            this.m_RangePanel.Location = new System.Drawing.Point(20, 138);
            this.m_RangePanel.Name = "m_RangePanel";
            this.m_RangePanel.Size = new System.Drawing.Size(447, 79);
            this.m_RangePanel.TabIndex = 1;
            this.m_RangePanel.TabStop = false;
            this.m_RangePanel.Text = "Range";
            // 
            // mBasePanel
            // 
            this.mBasePanel.Controls.Add(this.mButtonPanel);
            this.mBasePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBasePanel.Location = new System.Drawing.Point(0, 315);
            this.mBasePanel.Margin = new System.Windows.Forms.Padding(2);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Padding = new System.Windows.Forms.Padding(2);
            this.mBasePanel.Size = new System.Drawing.Size(499, 41);
            this.mBasePanel.TabIndex = 3;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mOKButton);
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Controls.Add(this.mCancelButton);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mButtonPanel.Location = new System.Drawing.Point(301, 2);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(196, 37);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mOKButton
            // 
            this.mOKButton.Location = new System.Drawing.Point(17, 10);
            this.mOKButton.Margin = new System.Windows.Forms.Padding(2);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(56, 21);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.m_nextBtn_Click);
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
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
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
            // m_workbookPanel
            // 
            this.m_workbookPanel.Controls.Add(this.m_txtDomain);
            this.m_workbookPanel.Controls.Add(this.label1);
            this.m_workbookPanel.Controls.Add(this.m_BtnBrowseWorkBook);
            this.m_workbookPanel.Controls.Add(this.m_txtWorkBook);
            this.m_workbookPanel.Controls.Add(this.label2);
            this.m_workbookPanel.Location = new System.Drawing.Point(20, 223);
            this.m_workbookPanel.Name = "m_workbookPanel";
            this.m_workbookPanel.Size = new System.Drawing.Size(447, 89);
            this.m_workbookPanel.TabIndex = 2;
            this.m_workbookPanel.TabStop = false;
            this.m_workbookPanel.Text = "Workbook";
            // 
            // m_txtDomain
            // 
            this.m_txtDomain.Location = new System.Drawing.Point(95, 54);
            this.m_txtDomain.MaxLength = 100;
            this.m_txtDomain.Name = "m_txtDomain";
            this.m_txtDomain.Size = new System.Drawing.Size(244, 20);
            this.m_txtDomain.TabIndex = 4;
            this.m_txtDomain.MouseHover += new System.EventHandler(this.m_txtdomain_hover);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Domain URI";
            // 
            // m_BtnBrowseWorkBook
            // 
            this.m_BtnBrowseWorkBook.Location = new System.Drawing.Point(362, 22);
            this.m_BtnBrowseWorkBook.Name = "m_BtnBrowseWorkBook";
            this.m_BtnBrowseWorkBook.Size = new System.Drawing.Size(75, 23);
            this.m_BtnBrowseWorkBook.TabIndex = 2;
            this.m_BtnBrowseWorkBook.Text = "Browse";
            this.m_BtnBrowseWorkBook.UseVisualStyleBackColor = true;
            this.m_BtnBrowseWorkBook.Click += new System.EventHandler(this.m_btnBrowseWorkBook_Click);
            // 
            // m_txtWorkBook
            // 
            this.m_txtWorkBook.Location = new System.Drawing.Point(95, 22);
            this.m_txtWorkBook.Name = "m_txtWorkBook";
            this.m_txtWorkBook.Size = new System.Drawing.Size(244, 20);
            this.m_txtWorkBook.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "File Name";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 356);
            this.Controls.Add(this.mBasePanel);
            this.Controls.Add(this.m_RangePanel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_workbookPanel);
            this.Name = "OptionsForm";
            this.Text = "AACC Migration Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionForm_FormClosing);
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_RangePanel.ResumeLayout(false);
            this.m_RangePanel.PerformLayout();
            this.mBasePanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.m_workbookPanel.ResumeLayout(false);
            this.m_workbookPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton m_radioCreate;
        private System.Windows.Forms.RadioButton m_radioModify;
        private System.Windows.Forms.TextBox m_txtExtensionRange;
        private System.Windows.Forms.RadioButton m_radioExtRange;
        private System.Windows.Forms.RadioButton m_radioRangeFile;
        private System.Windows.Forms.TextBox m_txtRangeFilename;
        private System.Windows.Forms.Button m_btnBrowseRangeFile;
        private System.Windows.Forms.RadioButton m_radioLoad;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox m_RangePanel;
        private System.Windows.Forms.Panel mBasePanel;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.Button mOKButton;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.GroupBox m_workbookPanel;
        private System.Windows.Forms.TextBox m_txtWorkBook;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button m_BtnBrowseWorkBook;
        private System.Windows.Forms.TextBox m_txtDomain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton m_radioCheck;
    }
}
