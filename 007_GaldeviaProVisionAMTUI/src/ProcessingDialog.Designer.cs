namespace Galdevia.ProVision.AMT.UI
{
    partial class ProcessingDialog
    {
        protected System.Windows.Forms.Label mLabelState;
        private System.Windows.Forms.DataGridView m_dataGridViewEventLog;
        protected System.Windows.Forms.Button m_buttonNext;
        protected System.Windows.Forms.Button m_buttonCancel;
        protected System.Windows.Forms.Button m_buttonHelp;
        protected System.Windows.Forms.Button mButtonLog;
        protected System.Windows.Forms.Button mButtonReport;
        private System.ComponentModel.BackgroundWorker mLoadThread;
        private System.Windows.Forms.ProgressBar mProgressBar;
        private System.Windows.Forms.BindingSource AMTDataSetBindingSource;
        private System.Windows.Forms.DataGridViewImageColumn m_colSeverity;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDescription;
        private System.Windows.Forms.Panel mProgressPanel;
        private System.Windows.Forms.Panel mAnimationPanel;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.Panel mStandardButtonPanel;
        private System.Windows.Forms.Panel mSpecialButtonPanel;
        private System.Windows.Forms.Panel mLogPanel;
        protected System.Windows.Forms.Button mButtonSubscribers;
        private Common.CommonUI.AnimationControl m_animationControl;
        private System.Windows.Forms.CheckBox mExcelReportCheckBox;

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
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessingDialog));
            this.mLabelState = new System.Windows.Forms.Label();
            this.m_dataGridViewEventLog = new System.Windows.Forms.DataGridView();
            this.m_colSeverity = new System.Windows.Forms.DataGridViewImageColumn();
            this.m_colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AMTDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_buttonNext = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.mButtonLog = new System.Windows.Forms.Button();
            this.mButtonReport = new System.Windows.Forms.Button();
            this.mLoadThread = new System.ComponentModel.BackgroundWorker();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mProgressPanel = new System.Windows.Forms.Panel();
            this.mAnimationPanel = new System.Windows.Forms.Panel();
            this.m_animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mStandardButtonPanel = new System.Windows.Forms.Panel();
            this.mSpecialButtonPanel = new System.Windows.Forms.Panel();
            this.mExcelReportCheckBox = new System.Windows.Forms.CheckBox();
            this.mButtonSubscribers = new System.Windows.Forms.Button();
            this.mLogPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AMTDataSetBindingSource)).BeginInit();
            this.mProgressPanel.SuspendLayout();
            this.mAnimationPanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mStandardButtonPanel.SuspendLayout();
            this.mSpecialButtonPanel.SuspendLayout();
            this.mLogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mLabelState
            // 
            this.mLabelState.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLabelState.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mLabelState.Location = new System.Drawing.Point(0, 4);
            this.mLabelState.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.mLabelState.Name = "mLabelState";
            this.mLabelState.Size = new System.Drawing.Size(656, 15);
            this.mLabelState.TabIndex = 0;
            this.mLabelState.Text = "Loading...";
            this.mLabelState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // m_dataGridViewEventLog
            // 
            this.m_dataGridViewEventLog.AllowUserToAddRows = false;
            this.m_dataGridViewEventLog.AllowUserToDeleteRows = false;
            this.m_dataGridViewEventLog.AutoGenerateColumns = false;
            this.m_dataGridViewEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewEventLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colSeverity,
            this.m_colDescription});
            this.m_dataGridViewEventLog.DataSource = this.AMTDataSetBindingSource;
            this.m_dataGridViewEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataGridViewEventLog.Location = new System.Drawing.Point(8, 4);
            this.m_dataGridViewEventLog.Margin = new System.Windows.Forms.Padding(2);
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.RowTemplate.Height = 24;
            this.m_dataGridViewEventLog.Size = new System.Drawing.Size(640, 210);
            this.m_dataGridViewEventLog.TabIndex = 0;
            this.m_dataGridViewEventLog.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_dataGridViewEventLog_CellFormatting);
            // 
            // m_colSeverity
            // 
            this.m_colSeverity.DataPropertyName = "Severity";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "System.Drawing.Icon";
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_colSeverity.DefaultCellStyle = dataGridViewCellStyle1;
            this.m_colSeverity.HeaderText = "Severity";
            this.m_colSeverity.Name = "m_colSeverity";
            this.m_colSeverity.ReadOnly = true;
            this.m_colSeverity.Width = 50;
            // 
            // m_colDescription
            // 
            this.m_colDescription.DataPropertyName = "Description";
            this.m_colDescription.HeaderText = "Description";
            this.m_colDescription.Name = "m_colDescription";
            this.m_colDescription.ReadOnly = true;
            this.m_colDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.m_colDescription.Width = 800;
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonNext.Enabled = false;
            this.m_buttonNext.Location = new System.Drawing.Point(6, 6);
            this.m_buttonNext.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new System.Drawing.Size(68, 23);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Ne&xt";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.Location = new System.Drawing.Point(78, 6);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(68, 23);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(150, 6);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(68, 23);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // mButtonLog
            // 
            this.mButtonLog.Enabled = false;
            this.mButtonLog.Location = new System.Drawing.Point(1, 6);
            this.mButtonLog.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonLog.Name = "mButtonLog";
            this.mButtonLog.Size = new System.Drawing.Size(68, 23);
            this.mButtonLog.TabIndex = 0;
            this.mButtonLog.Text = "&Log";
            this.mButtonLog.Click += new System.EventHandler(this.mButtonLog_Click);
            // 
            // mButtonReport
            // 
            this.mButtonReport.Enabled = false;
            this.mButtonReport.Location = new System.Drawing.Point(73, 6);
            this.mButtonReport.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonReport.Name = "mButtonReport";
            this.mButtonReport.Size = new System.Drawing.Size(68, 23);
            this.mButtonReport.TabIndex = 1;
            this.mButtonReport.Text = "&Report";
            this.mButtonReport.Click += new System.EventHandler(this.mButtonReport_Click);
            // 
            // mLoadThread
            // 
            this.mLoadThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mLoadThread_DoWork);
            // 
            // mProgressBar
            // 
            this.mProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.mProgressBar.Location = new System.Drawing.Point(8, 2);
            this.mProgressBar.Margin = new System.Windows.Forms.Padding(2);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(640, 19);
            this.mProgressBar.TabIndex = 0;
            // 
            // mProgressPanel
            // 
            this.mProgressPanel.Controls.Add(this.mProgressBar);
            this.mProgressPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mProgressPanel.Location = new System.Drawing.Point(0, 84);
            this.mProgressPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mProgressPanel.Name = "mProgressPanel";
            this.mProgressPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.mProgressPanel.Size = new System.Drawing.Size(656, 26);
            this.mProgressPanel.TabIndex = 10;
            // 
            // mAnimationPanel
            // 
            this.mAnimationPanel.Controls.Add(this.m_animationControl);
            this.mAnimationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mAnimationPanel.Location = new System.Drawing.Point(0, 19);
            this.mAnimationPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mAnimationPanel.Name = "mAnimationPanel";
            this.mAnimationPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mAnimationPanel.Size = new System.Drawing.Size(656, 65);
            this.mAnimationPanel.TabIndex = 1;
            // 
            // m_animationControl
            // 
            this.m_animationControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_animationControl.Bitmap = ((System.Drawing.Bitmap)(resources.GetObject("m_animationControl.Bitmap")));
            this.m_animationControl.FramesCount = 6;
            this.m_animationControl.Location = new System.Drawing.Point(280, 6);
            this.m_animationControl.Margin = new System.Windows.Forms.Padding(4);
            this.m_animationControl.Name = "m_animationControl";
            this.m_animationControl.Size = new System.Drawing.Size(97, 54);
            this.m_animationControl.TabIndex = 0;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mStandardButtonPanel);
            this.mButtonPanel.Controls.Add(this.mSpecialButtonPanel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mButtonPanel.Location = new System.Drawing.Point(0, 110);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.mButtonPanel.Size = new System.Drawing.Size(656, 71);
            this.mButtonPanel.TabIndex = 11;
            // 
            // mStandardButtonPanel
            // 
            this.mStandardButtonPanel.Controls.Add(this.m_buttonNext);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mStandardButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mStandardButtonPanel.Location = new System.Drawing.Point(430, 2);
            this.mStandardButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mStandardButtonPanel.Name = "mStandardButtonPanel";
            this.mStandardButtonPanel.Size = new System.Drawing.Size(218, 67);
            this.mStandardButtonPanel.TabIndex = 9;
            // 
            // mSpecialButtonPanel
            // 
            this.mSpecialButtonPanel.Controls.Add(this.mExcelReportCheckBox);
            this.mSpecialButtonPanel.Controls.Add(this.mButtonSubscribers);
            this.mSpecialButtonPanel.Controls.Add(this.mButtonReport);
            this.mSpecialButtonPanel.Controls.Add(this.mButtonLog);
            this.mSpecialButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.mSpecialButtonPanel.Location = new System.Drawing.Point(8, 2);
            this.mSpecialButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mSpecialButtonPanel.Name = "mSpecialButtonPanel";
            this.mSpecialButtonPanel.Size = new System.Drawing.Size(245, 67);
            this.mSpecialButtonPanel.TabIndex = 8;
            // 
            // mExcelReportCheckBox
            // 
            this.mExcelReportCheckBox.AutoSize = true;
            this.mExcelReportCheckBox.Location = new System.Drawing.Point(0, 32);
            this.mExcelReportCheckBox.Margin = new System.Windows.Forms.Padding(2);
            this.mExcelReportCheckBox.Name = "mExcelReportCheckBox";
            this.mExcelReportCheckBox.Size = new System.Drawing.Size(129, 17);
            this.mExcelReportCheckBox.TabIndex = 13;
            this.mExcelReportCheckBox.Text = "Use E&xcel for Reports";
            this.mExcelReportCheckBox.UseVisualStyleBackColor = true;
            this.mExcelReportCheckBox.CheckedChanged += new System.EventHandler(this.mExcelReportCheckBox_CheckedChanged);
            // 
            // mButtonSubscribers
            // 
            this.mButtonSubscribers.Enabled = false;
            this.mButtonSubscribers.Location = new System.Drawing.Point(146, 6);
            this.mButtonSubscribers.Name = "mButtonSubscribers";
            this.mButtonSubscribers.Size = new System.Drawing.Size(96, 23);
            this.mButtonSubscribers.TabIndex = 2;
            this.mButtonSubscribers.Text = "&Announcements";
            this.mButtonSubscribers.UseVisualStyleBackColor = true;
            this.mButtonSubscribers.Visible = false;
            // 
            // mLogPanel
            // 
            this.mLogPanel.Controls.Add(this.m_dataGridViewEventLog);
            this.mLogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLogPanel.Location = new System.Drawing.Point(0, 181);
            this.mLogPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mLogPanel.Name = "mLogPanel";
            this.mLogPanel.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.mLogPanel.Size = new System.Drawing.Size(656, 218);
            this.mLogPanel.TabIndex = 12;
            // 
            // ProcessingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 403);
            this.Controls.Add(this.mLogPanel);
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mProgressPanel);
            this.Controls.Add(this.mAnimationPanel);
            this.Controls.Add(this.mLabelState);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(602, 330);
            this.Name = "ProcessingDialog";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.Text = "Announcement Migration Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcessingDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProcessingDialog_FormClosed);
            this.Load += new System.EventHandler(this.ProcessingDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AMTDataSetBindingSource)).EndInit();
            this.mProgressPanel.ResumeLayout(false);
            this.mAnimationPanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mStandardButtonPanel.ResumeLayout(false);
            this.mSpecialButtonPanel.ResumeLayout(false);
            this.mSpecialButtonPanel.PerformLayout();
            this.mLogPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
