namespace Galdevia.ProVision.AS5300MT.UI
{
    partial class MainForm
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList mImageList;
        #region WINDOWS FORMS DESIGNER CODE

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><code>true</code> if managed resources
        /// should be disposed otherwise <code>false</code>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Session Manager", 2, 11, new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode2});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode4});
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode5});
            this.mGroupOptions = new System.Windows.Forms.GroupBox();
            this.mDescriptionText = new System.Windows.Forms.TextBox();
            this.mDescriptionLabel = new System.Windows.Forms.Label();
            this.mCustomerNameText = new System.Windows.Forms.TextBox();
            this.mCustomerNameLabel = new System.Windows.Forms.Label();
            this.mWebServieGroup = new System.Windows.Forms.GroupBox();
            this.mDomainLabel = new System.Windows.Forms.Label();
            this.mConfirmPasswordText = new System.Windows.Forms.TextBox();
            this.mConfirmPassLabel = new System.Windows.Forms.Label();
            this.mDomainText = new System.Windows.Forms.TextBox();
            this.mPortText = new System.Windows.Forms.TextBox();
            this.mPortLabel = new System.Windows.Forms.Label();
            this.mPasswordText = new System.Windows.Forms.TextBox();
            this.mPasswordLabel = new System.Windows.Forms.Label();
            this.mUsernameText = new System.Windows.Forms.TextBox();
            this.mUsernameLabel = new System.Windows.Forms.Label();
            this.mHostNameText = new System.Windows.Forms.TextBox();
            this.mHostNameLabel = new System.Windows.Forms.Label();
            this.mTargetASMConfigGroup = new System.Windows.Forms.GroupBox();
            this.mASMProjectTree = new System.Windows.Forms.TreeView();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mBasePanel = new System.Windows.Forms.Panel();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mTargetCMConfigGroup = new System.Windows.Forms.GroupBox();
            this.mCMProjectTree = new System.Windows.Forms.TreeView();
            this.mGroupOptions.SuspendLayout();
            this.mWebServieGroup.SuspendLayout();
            this.mTargetASMConfigGroup.SuspendLayout();
            this.mBasePanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mTargetCMConfigGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add(this.mDescriptionText);
            this.mGroupOptions.Controls.Add(this.mDescriptionLabel);
            this.mGroupOptions.Controls.Add(this.mCustomerNameText);
            this.mGroupOptions.Controls.Add(this.mCustomerNameLabel);
            this.mGroupOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupOptions.Location = new System.Drawing.Point(10, 7);
            this.mGroupOptions.Margin = new System.Windows.Forms.Padding(4);
            this.mGroupOptions.Name = "mGroupOptions";
            this.mGroupOptions.Padding = new System.Windows.Forms.Padding(10, 6, 10, 6);
            this.mGroupOptions.Size = new System.Drawing.Size(471, 147);
            this.mGroupOptions.TabIndex = 0;
            this.mGroupOptions.TabStop = false;
            this.mGroupOptions.Text = "Project Details";
            // 
            // mDescriptionText
            // 
            this.mDescriptionText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mDescriptionText.Location = new System.Drawing.Point(10, 85);
            this.mDescriptionText.Margin = new System.Windows.Forms.Padding(2);
            this.mDescriptionText.MaxLength = 1000;
            this.mDescriptionText.Multiline = true;
            this.mDescriptionText.Name = "mDescriptionText";
            this.mDescriptionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mDescriptionText.Size = new System.Drawing.Size(451, 50);
            this.mDescriptionText.TabIndex = 1;
            // 
            // mDescriptionLabel
            // 
            this.mDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mDescriptionLabel.Location = new System.Drawing.Point(10, 62);
            this.mDescriptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mDescriptionLabel.Name = "mDescriptionLabel";
            this.mDescriptionLabel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.mDescriptionLabel.Size = new System.Drawing.Size(451, 23);
            this.mDescriptionLabel.TabIndex = 2;
            this.mDescriptionLabel.Text = "&Description:";
            // 
            // mCustomerNameText
            // 
            this.mCustomerNameText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameText.Location = new System.Drawing.Point(10, 42);
            this.mCustomerNameText.Margin = new System.Windows.Forms.Padding(2);
            this.mCustomerNameText.MaxLength = 100;
            this.mCustomerNameText.Name = "mCustomerNameText";
            this.mCustomerNameText.Size = new System.Drawing.Size(451, 20);
            this.mCustomerNameText.TabIndex = 0;
            // 
            // mCustomerNameLabel
            // 
            this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameLabel.Location = new System.Drawing.Point(10, 19);
            this.mCustomerNameLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mCustomerNameLabel.Name = "mCustomerNameLabel";
            this.mCustomerNameLabel.Size = new System.Drawing.Size(451, 23);
            this.mCustomerNameLabel.TabIndex = 0;
            this.mCustomerNameLabel.Text = "Customer &Name:";
            // 
            // mWebServieGroup
            // 
            this.mWebServieGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mWebServieGroup.Controls.Add(this.mDomainLabel);
            this.mWebServieGroup.Controls.Add(this.mConfirmPasswordText);
            this.mWebServieGroup.Controls.Add(this.mConfirmPassLabel);
            this.mWebServieGroup.Controls.Add(this.mDomainText);
            this.mWebServieGroup.Controls.Add(this.mPortText);
            this.mWebServieGroup.Controls.Add(this.mPortLabel);
            this.mWebServieGroup.Controls.Add(this.mPasswordText);
            this.mWebServieGroup.Controls.Add(this.mPasswordLabel);
            this.mWebServieGroup.Controls.Add(this.mUsernameText);
            this.mWebServieGroup.Controls.Add(this.mUsernameLabel);
            this.mWebServieGroup.Controls.Add(this.mHostNameText);
            this.mWebServieGroup.Controls.Add(this.mHostNameLabel);
            this.mWebServieGroup.Location = new System.Drawing.Point(10, 154);
            this.mWebServieGroup.Margin = new System.Windows.Forms.Padding(2);
            this.mWebServieGroup.Name = "mWebServieGroup";
            this.mWebServieGroup.Padding = new System.Windows.Forms.Padding(3, 10, 3, 6);
            this.mWebServieGroup.Size = new System.Drawing.Size(471, 158);
            this.mWebServieGroup.TabIndex = 2;
            this.mWebServieGroup.TabStop = false;
            this.mWebServieGroup.Text = "S&ource AS5300 Webservice  Details";
            // 
            // mDomainLabel
            // 
            this.mDomainLabel.AutoSize = true;
            this.mDomainLabel.Location = new System.Drawing.Point(6, 124);
            this.mDomainLabel.Name = "mDomainLabel";
            this.mDomainLabel.Size = new System.Drawing.Size(77, 13);
            this.mDomainLabel.TabIndex = 9;
            this.mDomainLabel.Text = "Domain Name:";
            // 
            // mConfirmPasswordText
            // 
            this.mConfirmPasswordText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mConfirmPasswordText.Location = new System.Drawing.Point(95, 98);
            this.mConfirmPasswordText.Name = "mConfirmPasswordText";
            this.mConfirmPasswordText.PasswordChar = '*';
            this.mConfirmPasswordText.Size = new System.Drawing.Size(366, 20);
            this.mConfirmPasswordText.TabIndex = 4;
            this.mConfirmPasswordText.TextChanged += new System.EventHandler(this.ConfirmPasswordText_TextChanged);
            // 
            // mConfirmPassLabel
            // 
            this.mConfirmPassLabel.AutoSize = true;
            this.mConfirmPassLabel.Location = new System.Drawing.Point(3, 101);
            this.mConfirmPassLabel.Name = "mConfirmPassLabel";
            this.mConfirmPassLabel.Size = new System.Drawing.Size(94, 13);
            this.mConfirmPassLabel.TabIndex = 8;
            this.mConfirmPassLabel.Text = "Confirm Password:";
            // 
            // mDomainText
            // 
            this.mDomainText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDomainText.Location = new System.Drawing.Point(95, 122);
            this.mDomainText.Name = "mDomainText";
            this.mDomainText.Size = new System.Drawing.Size(366, 20);
            this.mDomainText.TabIndex = 5;
            this.mDomainText.TextChanged += new System.EventHandler(this.DomainText_TextChanged);
            // 
            // mPortText
            // 
            this.mPortText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPortText.Location = new System.Drawing.Point(365, 23);
            this.mPortText.Name = "mPortText";
            this.mPortText.Size = new System.Drawing.Size(96, 20);
            this.mPortText.TabIndex = 1;
            this.mPortText.TextChanged += new System.EventHandler(this.PortText_TextChanged);
            // 
            // mPortLabel
            // 
            this.mPortLabel.AutoSize = true;
            this.mPortLabel.Location = new System.Drawing.Point(330, 26);
            this.mPortLabel.Name = "mPortLabel";
            this.mPortLabel.Size = new System.Drawing.Size(29, 13);
            this.mPortLabel.TabIndex = 5;
            this.mPortLabel.Text = "Port:";
            // 
            // mPasswordText
            // 
            this.mPasswordText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPasswordText.Location = new System.Drawing.Point(95, 74);
            this.mPasswordText.Name = "mPasswordText";
            this.mPasswordText.PasswordChar = '*';
            this.mPasswordText.Size = new System.Drawing.Size(366, 20);
            this.mPasswordText.TabIndex = 3;
            this.mPasswordText.TextChanged += new System.EventHandler(this.PasswordText_TextChanged);
            // 
            // mPasswordLabel
            // 
            this.mPasswordLabel.AutoSize = true;
            this.mPasswordLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPasswordLabel.Location = new System.Drawing.Point(3, 69);
            this.mPasswordLabel.Name = "mPasswordLabel";
            this.mPasswordLabel.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.mPasswordLabel.Size = new System.Drawing.Size(56, 19);
            this.mPasswordLabel.TabIndex = 4;
            this.mPasswordLabel.Text = "Password:";
            // 
            // mUsernameText
            // 
            this.mUsernameText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mUsernameText.Location = new System.Drawing.Point(95, 49);
            this.mUsernameText.Name = "mUsernameText";
            this.mUsernameText.Size = new System.Drawing.Size(366, 20);
            this.mUsernameText.TabIndex = 2;
            this.mUsernameText.TextChanged += new System.EventHandler(this.UsernameText_TextChanged);
            // 
            // mUsernameLabel
            // 
            this.mUsernameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mUsernameLabel.Location = new System.Drawing.Point(3, 46);
            this.mUsernameLabel.Name = "mUsernameLabel";
            this.mUsernameLabel.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.mUsernameLabel.Size = new System.Drawing.Size(465, 23);
            this.mUsernameLabel.TabIndex = 2;
            this.mUsernameLabel.Text = "Username:";
            // 
            // mHostNameText
            // 
            this.mHostNameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mHostNameText.Location = new System.Drawing.Point(95, 23);
            this.mHostNameText.MaxLength = 100;
            this.mHostNameText.Name = "mHostNameText";
            this.mHostNameText.Size = new System.Drawing.Size(229, 20);
            this.mHostNameText.TabIndex = 0;
            this.mHostNameText.TextChanged += new System.EventHandler(this.HostName_TextChanged);
            // 
            // mHostNameLabel
            // 
            this.mHostNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mHostNameLabel.Location = new System.Drawing.Point(3, 23);
            this.mHostNameLabel.Name = "mHostNameLabel";
            this.mHostNameLabel.Size = new System.Drawing.Size(465, 23);
            this.mHostNameLabel.TabIndex = 0;
            this.mHostNameLabel.Text = "Host name:";
            // 
            // mTargetASMConfigGroup
            // 
            this.mTargetASMConfigGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTargetASMConfigGroup.Controls.Add(this.mASMProjectTree);
            this.mTargetASMConfigGroup.Location = new System.Drawing.Point(246, 317);
            this.mTargetASMConfigGroup.Name = "mTargetASMConfigGroup";
            this.mTargetASMConfigGroup.Padding = new System.Windows.Forms.Padding(6);
            this.mTargetASMConfigGroup.Size = new System.Drawing.Size(235, 227);
            this.mTargetASMConfigGroup.TabIndex = 4;
            this.mTargetASMConfigGroup.TabStop = false;
            this.mTargetASMConfigGroup.Text = "Target ASM Configuration";
            // 
            // mASMProjectTree
            // 
            this.mASMProjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mASMProjectTree.HideSelection = false;
            this.mASMProjectTree.ImageIndex = 0;
            this.mASMProjectTree.ImageList = this.mImageList;
            this.mASMProjectTree.Location = new System.Drawing.Point(6, 19);
            this.mASMProjectTree.Name = "mASMProjectTree";
            treeNode1.ImageIndex = 4;
            treeNode1.Name = "";
            treeNode1.SelectedImageIndex = 5;
            treeNode1.Text = "Config";
            treeNode2.ImageIndex = 2;
            treeNode2.Name = "";
            treeNode2.SelectedImageIndex = 11;
            treeNode2.Text = "Session Manager";
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "";
            treeNode3.SelectedImageIndex = 1;
            treeNode3.Text = "Project";
            this.mASMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3});
            this.mASMProjectTree.SelectedImageIndex = 0;
            this.mASMProjectTree.Size = new System.Drawing.Size(223, 202);
            this.mASMProjectTree.TabIndex = 7;
            this.mASMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ASMProjectTree_AfterSelect);
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "ProjectFolderClosed.ico");
            this.mImageList.Images.SetKeyName(1, "ProjectFolderOpen.ico");
            this.mImageList.Images.SetKeyName(2, "ASMFolderClosed.ico");
            this.mImageList.Images.SetKeyName(3, "ASMFolderOpen.ico");
            this.mImageList.Images.SetKeyName(4, "ConfigFolderClosed.ico");
            this.mImageList.Images.SetKeyName(5, "ConfigFolderOpen.ico");
            this.mImageList.Images.SetKeyName(6, "ASMFolderClosed.ico");
            this.mImageList.Images.SetKeyName(7, "ASMFolderOpen.ico");
            this.mImageList.Images.SetKeyName(8, "ASMFolderClosed.ico");
            this.mImageList.Images.SetKeyName(9, "ASMFolderOpen.ico");
            this.mImageList.Images.SetKeyName(10, "ASMFolderClosed.ico");
            this.mImageList.Images.SetKeyName(11, "ASMFolderOpen.ico");
            // 
            // mBasePanel
            // 
            this.mBasePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mBasePanel.Controls.Add(this.mButtonPanel);
            this.mBasePanel.Location = new System.Drawing.Point(10, 550);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Size = new System.Drawing.Size(471, 40);
            this.mBasePanel.TabIndex = 5;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Controls.Add(this.mCancelButton);
            this.mButtonPanel.Controls.Add(this.mOKButton);
            this.mButtonPanel.Location = new System.Drawing.Point(212, 3);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(256, 34);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(181, 8);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(75, 23);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mCancelButton.Location = new System.Drawing.Point(97, 8);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // mOKButton
            // 
            this.mOKButton.Enabled = false;
            this.mOKButton.Location = new System.Drawing.Point(16, 8);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(75, 23);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // mTargetCMConfigGroup
            // 
            this.mTargetCMConfigGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mTargetCMConfigGroup.Controls.Add(this.mCMProjectTree);
            this.mTargetCMConfigGroup.Location = new System.Drawing.Point(10, 318);
            this.mTargetCMConfigGroup.Name = "mTargetCMConfigGroup";
            this.mTargetCMConfigGroup.Padding = new System.Windows.Forms.Padding(6);
            this.mTargetCMConfigGroup.Size = new System.Drawing.Size(230, 226);
            this.mTargetCMConfigGroup.TabIndex = 3;
            this.mTargetCMConfigGroup.TabStop = false;
            this.mTargetCMConfigGroup.Text = "Target CM Configuration";
            // 
            // mCMProjectTree
            // 
            this.mCMProjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCMProjectTree.HideSelection = false;
            this.mCMProjectTree.ImageIndex = 0;
            this.mCMProjectTree.ImageList = this.mImageList;
            this.mCMProjectTree.Location = new System.Drawing.Point(6, 19);
            this.mCMProjectTree.Margin = new System.Windows.Forms.Padding(2);
            this.mCMProjectTree.Name = "mCMProjectTree";
            treeNode4.ImageIndex = 4;
            treeNode4.Name = "";
            treeNode4.SelectedImageIndex = 5;
            treeNode4.Text = "Config";
            treeNode5.ImageIndex = 2;
            treeNode5.Name = "";
            treeNode5.SelectedImageIndex = 3;
            treeNode5.Text = "Switch";
            treeNode6.ImageIndex = 0;
            treeNode6.Name = "";
            treeNode6.SelectedImageIndex = 1;
            treeNode6.Text = "Project";

            this.mCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
            this.mCMProjectTree.SelectedImageIndex = 0;
            this.mCMProjectTree.Size = new System.Drawing.Size(218, 201);
            this.mCMProjectTree.Sorted = true;
            this.mCMProjectTree.TabIndex = 0;
            this.mCMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.CMProjectTree_AfterSelect);
            // 
            // MainForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(491, 597);
            this.Controls.Add(this.mTargetCMConfigGroup);
            this.Controls.Add(this.mBasePanel);
            this.Controls.Add(this.mTargetASMConfigGroup);
            this.Controls.Add(this.mWebServieGroup);
            this.Controls.Add(this.mGroupOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 500);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(10, 7, 10, 7);
            this.Text = "Application Server 5300 Migration Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.mWebServieGroup.ResumeLayout(false);
            this.mWebServieGroup.PerformLayout();
            this.mTargetASMConfigGroup.ResumeLayout(false);
            this.mBasePanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mTargetCMConfigGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        protected System.Windows.Forms.GroupBox mGroupOptions;
        private System.Windows.Forms.Label mCustomerNameLabel;
        private System.Windows.Forms.TextBox mCustomerNameText;
        private System.Windows.Forms.Label mDescriptionLabel;

        private System.Windows.Forms.TextBox mDescriptionText;
        private System.Windows.Forms.GroupBox mWebServieGroup;

        private System.Windows.Forms.Label mHostNameLabel;
        private System.Windows.Forms.TextBox mHostNameText;

        private System.Windows.Forms.Label mPasswordLabel;
        private System.Windows.Forms.TextBox mUsernameText;
        private System.Windows.Forms.Label mUsernameLabel;
        private System.Windows.Forms.TextBox mPasswordText;
        private System.Windows.Forms.GroupBox mTargetASMConfigGroup;
        private System.Windows.Forms.TreeView mASMProjectTree;
        private System.Windows.Forms.Panel mBasePanel;
        private System.Windows.Forms.Panel mButtonPanel;
        private System.Windows.Forms.Button mHelpButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Button mOKButton;
        private System.Windows.Forms.TextBox mDomainText;
        private System.Windows.Forms.TextBox mPortText;
        private System.Windows.Forms.Label mPortLabel;
        private System.Windows.Forms.TextBox mConfirmPasswordText;
        private System.Windows.Forms.Label mConfirmPassLabel;
        private System.Windows.Forms.Label mDomainLabel;
        private System.Windows.Forms.GroupBox mTargetCMConfigGroup;
        private System.Windows.Forms.TreeView mCMProjectTree;

    }
}
