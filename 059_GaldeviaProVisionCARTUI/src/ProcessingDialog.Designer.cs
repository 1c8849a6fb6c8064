namespace Galdevia.ProVision.CART.UI
{
    partial class ProcessingDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessingDialog));
            this.mLabelState = new System.Windows.Forms.Label();
            this.mAnimationPanel = new System.Windows.Forms.Panel();
            this.m_animationControl = new Common.CommonUI.AnimationControl();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mProgressPanel = new System.Windows.Forms.Panel();
            this.mRunThread = new System.ComponentModel.BackgroundWorker();
            this.mAnimationPanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mProgressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mLabelState
            // 
            this.mLabelState.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLabelState.ForeColor = System.Drawing.SystemColors.WindowText;
            this.mLabelState.Location = new System.Drawing.Point(0, 0);
            this.mLabelState.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.mLabelState.Name = "mLabelState";
            this.mLabelState.Size = new System.Drawing.Size(535, 15);
            this.mLabelState.TabIndex = 0;
            this.mLabelState.Text = "Running Step<placeholder> ...";
            this.mLabelState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // mAnimationPanel
            // 
            this.mAnimationPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mAnimationPanel.Controls.Add(this.m_animationControl);
            this.mAnimationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mAnimationPanel.Location = new System.Drawing.Point(0, 15);
            this.mAnimationPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mAnimationPanel.Name = "mAnimationPanel";
            this.mAnimationPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.mAnimationPanel.Size = new System.Drawing.Size(535, 152);
            this.mAnimationPanel.TabIndex = 1;
            // 
            // m_animationControl
            // 
            this.m_animationControl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_animationControl.Bitmap = ((System.Drawing.Bitmap)(resources.GetObject("m_animationControl.Bitmap")));
            this.m_animationControl.FramesCount = 6;
            this.m_animationControl.Location = new System.Drawing.Point(219, 12);
            this.m_animationControl.Name = "m_animationControl";
            this.m_animationControl.Size = new System.Drawing.Size(97, 61);
            this.m_animationControl.TabIndex = 0;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mButtonPanel.Location = new System.Drawing.Point(0, 124);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(535, 43);
            this.mButtonPanel.TabIndex = 3;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonCancel.Location = new System.Drawing.Point(230, 10);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "&Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // mProgressBar
            // 
            this.mProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.mProgressBar.Location = new System.Drawing.Point(8, 2);
            this.mProgressBar.Margin = new System.Windows.Forms.Padding(2);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(519, 19);
            this.mProgressBar.TabIndex = 0;
            // 
            // mProgressPanel
            // 
            this.mProgressPanel.Controls.Add(this.mProgressBar);
            this.mProgressPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mProgressPanel.Location = new System.Drawing.Point(0, 98);
            this.mProgressPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mProgressPanel.Name = "mProgressPanel";
            this.mProgressPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.mProgressPanel.Size = new System.Drawing.Size(535, 26);
            this.mProgressPanel.TabIndex = 2;
            // 
            // mRunThread
            // 
            this.mRunThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mRunThread_DoWork);
            this.mRunThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mRunThread_RunWorkerCompleted);
            // 
            // ProcessingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 167);
            this.Controls.Add(this.mProgressPanel);
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mAnimationPanel);
            this.Controls.Add(this.mLabelState);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(543, 194);
            this.Name = "ProcessingDialog";
            this.Text = "Configuration Auditing & Reporting Tool - Running All Steps for <placeholder>";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcessingDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProcessingDialog_FormClosed);
            this.Load += new System.EventHandler(this.ProcessingDialog_Load);
            this.mAnimationPanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mProgressPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label mLabelState;
        private System.Windows.Forms.Panel mAnimationPanel;
        private Common.CommonUI.AnimationControl m_animationControl;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.ProgressBar mProgressBar;
        private System.Windows.Forms.Panel mProgressPanel;
        private System.ComponentModel.BackgroundWorker mRunThread;
    }
}
