namespace Galdevia.ProVision.ASM_RPV.UI
{
    partial class UserDataForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Button mOKButton;
        protected System.Windows.Forms.Button mButtonDeselectAll;
        protected System.Windows.Forms.Button mButtonSelectAll;
        protected System.Windows.Forms.Panel mPanelGrid;
        private System.Windows.Forms.GroupBox mSeparator;
        protected System.Windows.Forms.Button mButtonDeselectHighlighted;
        protected System.Windows.Forms.Button mButtonSelectHighlighted;
        private System.Windows.Forms.Panel mPanelSelectionBase;
        private System.Windows.Forms.Panel mPanelSelectButtons;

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
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mPanelSelectionBase = new System.Windows.Forms.Panel();
            this.mPanelSelectButtons = new System.Windows.Forms.Panel();
            this.mButtonDeselectHighlighted = new System.Windows.Forms.Button();
            this.mButtonSelectHighlighted = new System.Windows.Forms.Button();
            this.mButtonDeselectAll = new System.Windows.Forms.Button();
            this.mButtonSelectAll = new System.Windows.Forms.Button();
            this.mPanelGrid = new System.Windows.Forms.Panel();
            this.mSeparator = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Panel mPanelBase = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel mPanelOKButton = new System.Windows.Forms.Panel();
            mPanelBase.SuspendLayout();
            mPanelOKButton.SuspendLayout();
            this.mPanelSelectionBase.SuspendLayout();
            this.mPanelSelectButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanelBase
            // 
            mPanelBase.Controls.Add(mPanelOKButton);
            mPanelBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            mPanelBase.Location = new System.Drawing.Point(0, 381);
            mPanelBase.Name = "mPanelBase";
            mPanelBase.Size = new System.Drawing.Size(593, 50);
            mPanelBase.TabIndex = 4;
            // 
            // mPanelOKButton
            // 
            mPanelOKButton.Controls.Add(this.mHelpButton);
            mPanelOKButton.Controls.Add(this.mCancelButton);
            mPanelOKButton.Controls.Add(this.mOKButton);
            mPanelOKButton.Dock = System.Windows.Forms.DockStyle.Right;
            mPanelOKButton.Location = new System.Drawing.Point(265, 0);
            mPanelOKButton.Name = "mPanelOKButton";
            mPanelOKButton.Size = new System.Drawing.Size(328, 50);
            mPanelOKButton.TabIndex = 0;
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(243, 15);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(74, 23);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(163, 15);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(74, 23);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOKButton.Location = new System.Drawing.Point(17, 15);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(140, 23);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "&Continue...";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mPanelSelectionBase
            // 
            this.mPanelSelectionBase.Controls.Add(this.mPanelSelectButtons);
            this.mPanelSelectionBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mPanelSelectionBase.Location = new System.Drawing.Point(0, 326);
            this.mPanelSelectionBase.Name = "mPanelSelectionBase";
            this.mPanelSelectionBase.Size = new System.Drawing.Size(593, 45);
            this.mPanelSelectionBase.TabIndex = 2;
            // 
            // mPanelSelectButtons
            // 
            this.mPanelSelectButtons.Controls.Add(this.mButtonDeselectHighlighted);
            this.mPanelSelectButtons.Controls.Add(this.mButtonSelectHighlighted);
            this.mPanelSelectButtons.Controls.Add(this.mButtonDeselectAll);
            this.mPanelSelectButtons.Controls.Add(this.mButtonSelectAll);
            this.mPanelSelectButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.mPanelSelectButtons.Location = new System.Drawing.Point(168, 0);
            this.mPanelSelectButtons.Name = "mPanelSelectButtons";
            this.mPanelSelectButtons.Size = new System.Drawing.Size(425, 45);
            this.mPanelSelectButtons.TabIndex = 0;
            // 
            // mButtonDeselectHighlighted
            // 
            this.mButtonDeselectHighlighted.Location = new System.Drawing.Point(132, 12);
            this.mButtonDeselectHighlighted.Name = "mButtonDeselectHighlighted";
            this.mButtonDeselectHighlighted.Size = new System.Drawing.Size(122, 23);
            this.mButtonDeselectHighlighted.TabIndex = 1;
            this.mButtonDeselectHighlighted.Text = "&Deselect Highlighted";
            this.mButtonDeselectHighlighted.UseVisualStyleBackColor = true;
            this.mButtonDeselectHighlighted.Visible = false;
            // 
            // mButtonSelectHighlighted
            // 
            this.mButtonSelectHighlighted.Location = new System.Drawing.Point(4, 12);
            this.mButtonSelectHighlighted.Name = "mButtonSelectHighlighted";
            this.mButtonSelectHighlighted.Size = new System.Drawing.Size(122, 23);
            this.mButtonSelectHighlighted.TabIndex = 0;
            this.mButtonSelectHighlighted.Text = "&Select Highlighted";
            this.mButtonSelectHighlighted.UseVisualStyleBackColor = true;
            this.mButtonSelectHighlighted.Visible = false;
            // 
            // mButtonDeselectAll
            // 
            this.mButtonDeselectAll.Location = new System.Drawing.Point(340, 12);
            this.mButtonDeselectAll.Name = "mButtonDeselectAll";
            this.mButtonDeselectAll.Size = new System.Drawing.Size(74, 23);
            this.mButtonDeselectAll.TabIndex = 3;
            this.mButtonDeselectAll.Text = "D&eselect All";
            this.mButtonDeselectAll.UseVisualStyleBackColor = true;
            this.mButtonDeselectAll.Click += new System.EventHandler(this.mButtonDeselectAll_Click);
            // 
            // mButtonSelectAll
            // 
            this.mButtonSelectAll.Location = new System.Drawing.Point(260, 12);
            this.mButtonSelectAll.Name = "mButtonSelectAll";
            this.mButtonSelectAll.Size = new System.Drawing.Size(74, 23);
            this.mButtonSelectAll.TabIndex = 2;
            this.mButtonSelectAll.Text = "Select &All";
            this.mButtonSelectAll.UseVisualStyleBackColor = true;
            this.mButtonSelectAll.Click += new System.EventHandler(this.mButtonSelectAll_Click);
            // 
            // mPanelGrid
            // 
            this.mPanelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mPanelGrid.Location = new System.Drawing.Point(0, 0);
            this.mPanelGrid.Name = "mPanelGrid";
            this.mPanelGrid.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mPanelGrid.Size = new System.Drawing.Size(593, 326);
            this.mPanelGrid.TabIndex = 1;
            // 
            // mSeparator
            // 
            this.mSeparator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mSeparator.Location = new System.Drawing.Point(0, 371);
            this.mSeparator.Name = "mSeparator";
            this.mSeparator.Size = new System.Drawing.Size(593, 10);
            this.mSeparator.TabIndex = 3;
            this.mSeparator.TabStop = false;
            // 
            // UserDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 431);
            this.Controls.Add(this.mPanelGrid);
            this.Controls.Add(this.mPanelSelectionBase);
            this.Controls.Add(this.mSeparator);
            this.Controls.Add(mPanelBase);
            this.MinimumSize = new System.Drawing.Size(465, 360);
            this.Name = "UserDataForm";
            this.Text = "<add title here>";
            this.Load += new System.EventHandler(this.UserDataForm_Load);
            mPanelBase.ResumeLayout(false);
            mPanelOKButton.ResumeLayout(false);
            this.mPanelSelectionBase.ResumeLayout(false);
            this.mPanelSelectButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
