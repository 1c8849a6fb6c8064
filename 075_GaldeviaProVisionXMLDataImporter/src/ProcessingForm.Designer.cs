namespace Galdevia.ProVision.XMLDataImporter
{
    partial class ProcessingForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessingForm));
            this.mLoadThread = new System.ComponentModel.BackgroundWorker();
            this.mLogPanel = new System.Windows.Forms.Panel();
            this.m_dataGridViewEventLog = new System.Windows.Forms.DataGridView();
            this.m_colSeverity = new System.Windows.Forms.DataGridViewImageColumn();
            this.m_colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mStandardButtonPanel = new System.Windows.Forms.Panel();
            this.m_buttonNext = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.mSpecialButtonPanel = new System.Windows.Forms.Panel();
            this.mButtonLog = new System.Windows.Forms.Button();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mProgressPanel = new System.Windows.Forms.Panel();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mAnimationPanel = new System.Windows.Forms.Panel();
            this.m_animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
            this.mLabelState = new System.Windows.Forms.Label();
            this.mLogPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDataSetBindingSource)).BeginInit();
            this.mStandardButtonPanel.SuspendLayout();
            this.mSpecialButtonPanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mProgressPanel.SuspendLayout();
            this.mAnimationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mLoadThread
            // 
            this.mLoadThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mLoadThread_DoWork);
            // 
            // mLogPanel
            // 
            this.mLogPanel.Controls.Add(this.m_dataGridViewEventLog);
            this.mLogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLogPanel.Location = new System.Drawing.Point(0, 187);
            this.mLogPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mLogPanel.Name = "mLogPanel";
            this.mLogPanel.Padding = new System.Windows.Forms.Padding(11, 5, 11, 5);
            this.mLogPanel.Size = new System.Drawing.Size(875, 279);
            this.mLogPanel.TabIndex = 17;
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
            this.m_dataGridViewEventLog.DataSource = this.mDataSetBindingSource;
            this.m_dataGridViewEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataGridViewEventLog.Location = new System.Drawing.Point(11, 5);
            this.m_dataGridViewEventLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.RowTemplate.Height = 24;
            this.m_dataGridViewEventLog.Size = new System.Drawing.Size(853, 269);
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
            // mStandardButtonPanel
            // 
            this.mStandardButtonPanel.Controls.Add(this.m_buttonNext);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mStandardButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mStandardButtonPanel.Location = new System.Drawing.Point(573, 2);
            this.mStandardButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mStandardButtonPanel.Name = "mStandardButtonPanel";
            this.mStandardButtonPanel.Size = new System.Drawing.Size(291, 53);
            this.mStandardButtonPanel.TabIndex = 9;
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonNext.Enabled = false;
            this.m_buttonNext.Location = new System.Drawing.Point(8, 7);
            this.m_buttonNext.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new System.Drawing.Size(91, 28);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Ne&xt";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.Location = new System.Drawing.Point(104, 7);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(91, 28);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(200, 7);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(91, 28);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // mSpecialButtonPanel
            // 
            this.mSpecialButtonPanel.Controls.Add(this.mButtonLog);
            this.mSpecialButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.mSpecialButtonPanel.Location = new System.Drawing.Point(11, 2);
            this.mSpecialButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mSpecialButtonPanel.Name = "mSpecialButtonPanel";
            this.mSpecialButtonPanel.Size = new System.Drawing.Size(297, 53);
            this.mSpecialButtonPanel.TabIndex = 8;
            // 
            // mButtonLog
            // 
            this.mButtonLog.Enabled = false;
            this.mButtonLog.Location = new System.Drawing.Point(1, 7);
            this.mButtonLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mButtonLog.Name = "mButtonLog";
            this.mButtonLog.Size = new System.Drawing.Size(91, 28);
            this.mButtonLog.TabIndex = 0;
            this.mButtonLog.Text = "&Log";
            this.mButtonLog.Click += new System.EventHandler(this.mButtonLog_Click);
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mStandardButtonPanel);
            this.mButtonPanel.Controls.Add(this.mSpecialButtonPanel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mButtonPanel.Location = new System.Drawing.Point(0, 130);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Padding = new System.Windows.Forms.Padding(11, 2, 11, 2);
            this.mButtonPanel.Size = new System.Drawing.Size(875, 57);
            this.mButtonPanel.TabIndex = 16;
            // 
            // mProgressPanel
            // 
            this.mProgressPanel.Controls.Add(this.mProgressBar);
            this.mProgressPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mProgressPanel.Location = new System.Drawing.Point(0, 98);
            this.mProgressPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mProgressPanel.Name = "mProgressPanel";
            this.mProgressPanel.Padding = new System.Windows.Forms.Padding(11, 2, 11, 2);
            this.mProgressPanel.Size = new System.Drawing.Size(875, 32);
            this.mProgressPanel.TabIndex = 15;
            // 
            // mProgressBar
            // 
            this.mProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.mProgressBar.Location = new System.Drawing.Point(11, 2);
            this.mProgressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(853, 23);
            this.mProgressBar.TabIndex = 0;
            // 
            // mAnimationPanel
            // 
            this.mAnimationPanel.Controls.Add(this.m_animationControl);
            this.mAnimationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mAnimationPanel.Location = new System.Drawing.Point(0, 18);
            this.mAnimationPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mAnimationPanel.Name = "mAnimationPanel";
            this.mAnimationPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mAnimationPanel.Size = new System.Drawing.Size(875, 80);
            this.mAnimationPanel.TabIndex = 14;
            // 
            // m_animationControl
            // 
            this.m_animationControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_animationControl.Bitmap = ((System.Drawing.Bitmap)(resources.GetObject("m_animationControl.Bitmap")));
            this.m_animationControl.FramesCount = 6;
            this.m_animationControl.Location = new System.Drawing.Point(373, 7);
            this.m_animationControl.Margin = new System.Windows.Forms.Padding(5);
            this.m_animationControl.Name = "m_animationControl";
            this.m_animationControl.Size = new System.Drawing.Size(129, 66);
            this.m_animationControl.TabIndex = 0;
            // 
            // mLabelState
            // 
            this.mLabelState.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLabelState.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mLabelState.Location = new System.Drawing.Point(0, 0);
            this.mLabelState.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.mLabelState.Name = "mLabelState";
            this.mLabelState.Size = new System.Drawing.Size(875, 18);
            this.mLabelState.TabIndex = 13;
            this.mLabelState.Text = "Loading...";
            this.mLabelState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ProcessingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(875, 466);
            this.Controls.Add(this.mLogPanel);
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mProgressPanel);
            this.Controls.Add(this.mAnimationPanel);
            this.Controls.Add(this.mLabelState);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProcessingForm";
            this.Text = "XML Data Import";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcessingForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProcessingForm_FormClosed);
            this.Load += new System.EventHandler(this.ProcessingForm_Load);
            this.mLogPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDataSetBindingSource)).EndInit();
            this.mStandardButtonPanel.ResumeLayout(false);
            this.mSpecialButtonPanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mProgressPanel.ResumeLayout(false);
            this.mAnimationPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker mLoadThread;
        private System.Windows.Forms.Panel mLogPanel;
        private System.Windows.Forms.DataGridView m_dataGridViewEventLog;
        private System.Windows.Forms.DataGridViewImageColumn m_colSeverity;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_colDescription;
        private System.Windows.Forms.BindingSource mDataSetBindingSource;
        private System.Windows.Forms.Panel mStandardButtonPanel;
        protected System.Windows.Forms.Button m_buttonNext;
        protected System.Windows.Forms.Button m_buttonCancel;
        protected System.Windows.Forms.Button m_buttonHelp;
        private System.Windows.Forms.Panel mSpecialButtonPanel;
        protected System.Windows.Forms.Button mButtonLog;
        private System.Windows.Forms.Panel mButtonPanel;
        private Common.CommonUI.AnimationControl m_animationControl;
        private System.Windows.Forms.Panel mProgressPanel;
        private System.Windows.Forms.ProgressBar mProgressBar;
        private System.Windows.Forms.Panel mAnimationPanel;
        protected System.Windows.Forms.Label mLabelState;

    }
}
