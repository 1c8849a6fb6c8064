using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.OMT.UI.Properties;

namespace Galdevia.ProVision.OMT.UI
{
    public partial class ProcessingDialog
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
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            this.mLabelState = new System.Windows.Forms.Label();
            this.m_dataGridViewEventLog = new System.Windows.Forms.DataGridView();
            this.m_colSeverity = new DataGridViewImageColumn();
            this.m_colDescription = new DataGridViewTextBoxColumn();
            this.OctelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonReport = new System.Windows.Forms.Button();
            this.mLoadThread = new System.ComponentModel.BackgroundWorker();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mProgressPanel = new System.Windows.Forms.Panel();
            this.mAnimationPanel = new System.Windows.Forms.Panel();
            this.m_animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mStandardButtonPanel = new System.Windows.Forms.Panel();
            this.mSpecialButtonPanel = new System.Windows.Forms.Panel();
            this.mLogPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OctelBindingSource)).BeginInit();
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
            this.mLabelState.Location = new System.Drawing.Point(0, 0);
            this.mLabelState.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.mLabelState.Name = "mLabelState";
            this.mLabelState.Size = new System.Drawing.Size(610, 15);
            this.mLabelState.TabIndex = 1;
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
            this.m_dataGridViewEventLog.DataSource = this.OctelBindingSource;
            this.m_dataGridViewEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataGridViewEventLog.Location = new System.Drawing.Point(8, 4);
            this.m_dataGridViewEventLog.Margin = new System.Windows.Forms.Padding(2);
            this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
            this.m_dataGridViewEventLog.ReadOnly = true;
            this.m_dataGridViewEventLog.RowTemplate.Height = 24;
            this.m_dataGridViewEventLog.Size = new System.Drawing.Size(594, 186);
            this.m_dataGridViewEventLog.TabIndex = 0;
            this.m_dataGridViewEventLog.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_dataGridViewEventLog_CellFormatting);
            // 
            // m_colSeverity
            // 
            this.m_colSeverity.DataPropertyName = "Severity";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.NullValue = "System.Drawing.Icon";
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_colSeverity.DefaultCellStyle = dataGridViewCellStyle6;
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
            // m_buttonReport
            // 
            this.m_buttonReport.Enabled = false;
            this.m_buttonReport.Location = new System.Drawing.Point(1, 6);
            this.m_buttonReport.Margin = new System.Windows.Forms.Padding(2);
            this.m_buttonReport.Name = "m_buttonReport";
            this.m_buttonReport.Size = new System.Drawing.Size(68, 23);
            this.m_buttonReport.TabIndex = 0;
            this.m_buttonReport.Text = "&Report";
            this.m_buttonReport.Click += new System.EventHandler(this.m_buttonReport_Click);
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
            this.mProgressBar.Size = new System.Drawing.Size(594, 19);
            this.mProgressBar.TabIndex = 3;
            // 
            // mProgressPanel
            // 
            this.mProgressPanel.Controls.Add(this.mProgressBar);
            this.mProgressPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mProgressPanel.Location = new System.Drawing.Point(0, 80);
            this.mProgressPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mProgressPanel.Name = "mProgressPanel";
            this.mProgressPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.mProgressPanel.Size = new System.Drawing.Size(610, 26);
            this.mProgressPanel.TabIndex = 10;
            // 
            // mAnimationPanel
            // 
            this.mAnimationPanel.Controls.Add(this.m_animationControl);
            this.mAnimationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mAnimationPanel.Location = new System.Drawing.Point(0, 15);
            this.mAnimationPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mAnimationPanel.Name = "mAnimationPanel";
            this.mAnimationPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mAnimationPanel.Size = new System.Drawing.Size(610, 65);
            this.mAnimationPanel.TabIndex = 1;
            // 
            // m_animationControl
            // 
            this.m_animationControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_animationControl.Bitmap = Resources.Cogs;
            this.m_animationControl.FramesCount = 6;
            this.m_animationControl.Location = new System.Drawing.Point(257, 6);
            this.m_animationControl.Name = "m_animationControl";
            this.m_animationControl.Size = new System.Drawing.Size(97, 54);
            this.m_animationControl.TabIndex = 0;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.mStandardButtonPanel);
            this.mButtonPanel.Controls.Add(this.mSpecialButtonPanel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mButtonPanel.Location = new System.Drawing.Point(0, 106);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.mButtonPanel.Size = new System.Drawing.Size(610, 46);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mStandardButtonPanel
            // 
            this.mStandardButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mStandardButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mStandardButtonPanel.Location = new System.Drawing.Point(384, 2);
            this.mStandardButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mStandardButtonPanel.Name = "mStandardButtonPanel";
            this.mStandardButtonPanel.Size = new System.Drawing.Size(218, 42);
            this.mStandardButtonPanel.TabIndex = 9;
            // 
            // mSpecialButtonPanel
            // 
            this.mSpecialButtonPanel.Controls.Add(this.m_buttonReport);
            this.mSpecialButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.mSpecialButtonPanel.Location = new System.Drawing.Point(8, 2);
            this.mSpecialButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mSpecialButtonPanel.Name = "mSpecialButtonPanel";
            this.mSpecialButtonPanel.Size = new System.Drawing.Size(74, 42);
            this.mSpecialButtonPanel.TabIndex = 8;
            // 
            // mLogPanel
            // 
            this.mLogPanel.Controls.Add(this.m_dataGridViewEventLog);
            this.mLogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLogPanel.Location = new System.Drawing.Point(0, 152);
            this.mLogPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mLogPanel.Name = "mLogPanel";
            this.mLogPanel.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.mLogPanel.Size = new System.Drawing.Size(610, 194);
            this.mLogPanel.TabIndex = 1;
            // 
            // ProcessingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(610, 346);
            this.Controls.Add(this.mLogPanel);
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mProgressPanel);
            this.Controls.Add(this.mAnimationPanel);
            this.Controls.Add(this.mLabelState);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(602, 331);
            this.Name = "ProcessingDialog";
            this.Text = "Octel Migration Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcessingDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProcessingDialog_FormClosed);
            this.Load += new System.EventHandler(this.ProcessingDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewEventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OctelBindingSource)).EndInit();
            this.mProgressPanel.ResumeLayout(false);
            this.mAnimationPanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mStandardButtonPanel.ResumeLayout(false);
            this.mSpecialButtonPanel.ResumeLayout(false);
            this.mLogPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        protected Label mLabelState;
        private DataGridView m_dataGridViewEventLog;
        private DataGridViewImageColumn m_colSeverity;
        private DataGridViewTextBoxColumn m_colDescription;
        protected Button m_buttonCancel;
        private BackgroundWorker mLoadThread;
        private ProgressBar mProgressBar;
        private BindingSource OctelBindingSource;
        protected Button m_buttonHelp;
        private AnimationControl m_animationControl;
        protected Button m_buttonReport;
        private Panel mProgressPanel;
        private Panel mAnimationPanel;
        private Panel mButtonPanel;
        private Panel mStandardButtonPanel;
        private Panel mSpecialButtonPanel;
        private Panel mLogPanel;

        private delegate void LogAddedCallback(String SLvl, String sDecs);
        private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);
        private delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);
    }
}
