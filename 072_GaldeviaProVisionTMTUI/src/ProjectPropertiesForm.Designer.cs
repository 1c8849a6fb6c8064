#pragma warning disable 1591

namespace Galdevia.ProVision.TMT.UI
{
	partial class ProjectPropertiesForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectPropertiesForm));
			System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Config", 4, 5);
			System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode27});
			System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode28});
			System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Config", 4, 5);
			System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode30});
			System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode31});
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_labelProjectName = new System.Windows.Forms.Label();
			this.m_labelPlatformMigration = new System.Windows.Forms.Label();
			this.m_lineTM = new System.Windows.Forms.GroupBox();
			this.m_labelTM = new System.Windows.Forms.Label();
			this.m_pictureTMT = new System.Windows.Forms.PictureBox();
			this.m_textPlatformMigration = new System.Windows.Forms.TextBox();
			this.m_textProjectName = new System.Windows.Forms.TextBox();
			this.m_labelSourcePlatform = new System.Windows.Forms.Label();
			this.m_textSourcePlatform = new System.Windows.Forms.TextBox();
			this.m_labelTargetPlatform = new System.Windows.Forms.Label();
			this.m_textTargetPlatform = new System.Windows.Forms.TextBox();
			this.m_treeSource = new System.Windows.Forms.TreeView();
			this.m_labelSource = new System.Windows.Forms.Label();
			this.m_comment = new System.Windows.Forms.Label();
			this.m_picturePV = new System.Windows.Forms.PictureBox();
			this.m_treeTarget = new System.Windows.Forms.TreeView();
			this.m_linePV = new System.Windows.Forms.GroupBox();
			this.m_labelTarget = new System.Windows.Forms.Label();
			this.m_lineBottom = new System.Windows.Forms.GroupBox();
			this.m_labelPV = new System.Windows.Forms.Label();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_textDescription = new System.Windows.Forms.TextBox();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_labelDescription = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_picturePV)).BeginInit();
			this.SuspendLayout();
			// 
			// m_imageList
			// 
			this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
			this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_imageList.Images.SetKeyName(0, "");
			this.m_imageList.Images.SetKeyName(1, "");
			this.m_imageList.Images.SetKeyName(2, "");
			this.m_imageList.Images.SetKeyName(3, "");
			this.m_imageList.Images.SetKeyName(4, "");
			this.m_imageList.Images.SetKeyName(5, "");
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.AutoSize = true;
			this.m_labelProjectName.Location = new System.Drawing.Point(64, 72);
			this.m_labelProjectName.Name = "m_labelProjectName";
			this.m_labelProjectName.Size = new System.Drawing.Size(74, 13);
			this.m_labelProjectName.TabIndex = 5;
			this.m_labelProjectName.Text = "Project Name:";
			// 
			// m_labelPlatformMigration
			// 
			this.m_labelPlatformMigration.AutoSize = true;
			this.m_labelPlatformMigration.Location = new System.Drawing.Point(64, 40);
			this.m_labelPlatformMigration.Name = "m_labelPlatformMigration";
			this.m_labelPlatformMigration.Size = new System.Drawing.Size(94, 13);
			this.m_labelPlatformMigration.TabIndex = 5;
			this.m_labelPlatformMigration.Text = "Platform Migration:";
			// 
			// m_lineTM
			// 
			this.m_lineTM.Location = new System.Drawing.Point(120, 16);
			this.m_lineTM.Name = "m_lineTM";
			this.m_lineTM.Size = new System.Drawing.Size(336, 5);
			this.m_lineTM.TabIndex = 6;
			this.m_lineTM.TabStop = false;
			// 
			// m_labelTM
			// 
			this.m_labelTM.AutoSize = true;
			this.m_labelTM.Location = new System.Drawing.Point(8, 16);
			this.m_labelTM.Name = "m_labelTM";
			this.m_labelTM.Size = new System.Drawing.Size(105, 13);
			this.m_labelTM.TabIndex = 5;
			this.m_labelTM.Text = "Translation Migration";
			// 
			// m_pictureTMT
			// 
			this.m_pictureTMT.Image = global::Galdevia.ProVision.TMT.UI.Properties.Resources.tmt_icon;
			this.m_pictureTMT.Location = new System.Drawing.Point(16, 40);
			this.m_pictureTMT.Name = "m_pictureTMT";
			this.m_pictureTMT.Size = new System.Drawing.Size(32, 32);
			this.m_pictureTMT.TabIndex = 8;
			this.m_pictureTMT.TabStop = false;
			// 
			// m_textPlatformMigration
			// 
			this.m_textPlatformMigration.Location = new System.Drawing.Point(168, 40);
			this.m_textPlatformMigration.Name = "m_textPlatformMigration";
			this.m_textPlatformMigration.ReadOnly = true;
			this.m_textPlatformMigration.Size = new System.Drawing.Size(288, 20);
			this.m_textPlatformMigration.TabIndex = 6;
			// 
			// m_textProjectName
			// 
			this.m_textProjectName.Location = new System.Drawing.Point(168, 72);
			this.m_textProjectName.Name = "m_textProjectName";
			this.m_textProjectName.ReadOnly = true;
			this.m_textProjectName.Size = new System.Drawing.Size(288, 20);
			this.m_textProjectName.TabIndex = 7;
			// 
			// m_labelSourcePlatform
			// 
			this.m_labelSourcePlatform.AutoSize = true;
			this.m_labelSourcePlatform.Location = new System.Drawing.Point(64, 104);
			this.m_labelSourcePlatform.Name = "m_labelSourcePlatform";
			this.m_labelSourcePlatform.Size = new System.Drawing.Size(85, 13);
			this.m_labelSourcePlatform.TabIndex = 5;
			this.m_labelSourcePlatform.Text = "Source Platform:";
			// 
			// m_textSourcePlatform
			// 
			this.m_textSourcePlatform.Location = new System.Drawing.Point(168, 104);
			this.m_textSourcePlatform.Name = "m_textSourcePlatform";
			this.m_textSourcePlatform.ReadOnly = true;
			this.m_textSourcePlatform.Size = new System.Drawing.Size(288, 20);
			this.m_textSourcePlatform.TabIndex = 8;
			// 
			// m_labelTargetPlatform
			// 
			this.m_labelTargetPlatform.Location = new System.Drawing.Point(64, 136);
			this.m_labelTargetPlatform.Name = "m_labelTargetPlatform";
			this.m_labelTargetPlatform.Size = new System.Drawing.Size(88, 24);
			this.m_labelTargetPlatform.TabIndex = 10;
			this.m_labelTargetPlatform.Text = "Target Platform:";
			// 
			// m_textTargetPlatform
			// 
			this.m_textTargetPlatform.Location = new System.Drawing.Point(168, 136);
			this.m_textTargetPlatform.Name = "m_textTargetPlatform";
			this.m_textTargetPlatform.ReadOnly = true;
			this.m_textTargetPlatform.Size = new System.Drawing.Size(288, 20);
			this.m_textTargetPlatform.TabIndex = 12;
			// 
			// m_treeSource
			// 
			this.m_treeSource.HideSelection = false;
			this.m_treeSource.ImageIndex = 0;
			this.m_treeSource.ImageList = this.m_imageList;
			this.m_treeSource.Location = new System.Drawing.Point(64, 264);
			this.m_treeSource.Name = "m_treeSource";
			treeNode27.ImageIndex = 4;
			treeNode27.Name = "";
			treeNode27.SelectedImageIndex = 5;
			treeNode27.Text = "Config";
			treeNode28.ImageIndex = 2;
			treeNode28.Name = "";
			treeNode28.SelectedImageIndex = 3;
			treeNode28.Text = "Switch";
			treeNode29.ImageIndex = 0;
			treeNode29.Name = "";
			treeNode29.SelectedImageIndex = 1;
			treeNode29.Text = "Project";
			this.m_treeSource.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode29});
			this.m_treeSource.SelectedImageIndex = 0;
			this.m_treeSource.Size = new System.Drawing.Size(192, 128);
			this.m_treeSource.Sorted = true;
			this.m_treeSource.TabIndex = 2;
			this.m_treeSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_tree_AfterSelect);
			this.m_treeSource.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_tree_BeforeSelect);
			// 
			// m_labelSource
			// 
			this.m_labelSource.AutoSize = true;
			this.m_labelSource.Location = new System.Drawing.Point(64, 248);
			this.m_labelSource.Name = "m_labelSource";
			this.m_labelSource.Size = new System.Drawing.Size(44, 13);
			this.m_labelSource.TabIndex = 5;
			this.m_labelSource.Text = "Source:";
			// 
			// m_comment
			// 
			this.m_comment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_comment.Location = new System.Drawing.Point(64, 400);
			this.m_comment.Name = "m_comment";
			this.m_comment.Size = new System.Drawing.Size(392, 32);
			this.m_comment.TabIndex = 9;
			this.m_comment.Text = "If the source or target configurations are moved or renamed in ProVision you can " +
    "browse to their new location in this property dialog.";
			// 
			// m_picturePV
			// 
			this.m_picturePV.Image = ((System.Drawing.Image)(resources.GetObject("m_picturePV.Image")));
			this.m_picturePV.Location = new System.Drawing.Point(16, 256);
			this.m_picturePV.Name = "m_picturePV";
			this.m_picturePV.Size = new System.Drawing.Size(32, 32);
			this.m_picturePV.TabIndex = 8;
			this.m_picturePV.TabStop = false;
			// 
			// m_treeTarget
			// 
			this.m_treeTarget.HideSelection = false;
			this.m_treeTarget.ImageIndex = 0;
			this.m_treeTarget.ImageList = this.m_imageList;
			this.m_treeTarget.Location = new System.Drawing.Point(264, 264);
			this.m_treeTarget.Name = "m_treeTarget";
			treeNode30.ImageIndex = 4;
			treeNode30.Name = "";
			treeNode30.SelectedImageIndex = 5;
			treeNode30.Text = "Config";
			treeNode31.ImageIndex = 2;
			treeNode31.Name = "";
			treeNode31.SelectedImageIndex = 3;
			treeNode31.Text = "Switch";
			treeNode32.ImageIndex = 0;
			treeNode32.Name = "";
			treeNode32.SelectedImageIndex = 1;
			treeNode32.Text = "Project";
			this.m_treeTarget.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode32});
			this.m_treeTarget.SelectedImageIndex = 0;
			this.m_treeTarget.Size = new System.Drawing.Size(192, 128);
			this.m_treeTarget.TabIndex = 3;
			this.m_treeTarget.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_tree_AfterSelect);
			this.m_treeTarget.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_tree_BeforeSelect);
			// 
			// m_linePV
			// 
			this.m_linePV.Location = new System.Drawing.Point(64, 232);
			this.m_linePV.Name = "m_linePV";
			this.m_linePV.Size = new System.Drawing.Size(392, 5);
			this.m_linePV.TabIndex = 6;
			this.m_linePV.TabStop = false;
			// 
			// m_labelTarget
			// 
			this.m_labelTarget.AutoSize = true;
			this.m_labelTarget.Location = new System.Drawing.Point(264, 248);
			this.m_labelTarget.Name = "m_labelTarget";
			this.m_labelTarget.Size = new System.Drawing.Size(41, 13);
			this.m_labelTarget.TabIndex = 5;
			this.m_labelTarget.Text = "Target:";
			// 
			// m_lineBottom
			// 
			this.m_lineBottom.Location = new System.Drawing.Point(8, 440);
			this.m_lineBottom.Name = "m_lineBottom";
			this.m_lineBottom.Size = new System.Drawing.Size(448, 5);
			this.m_lineBottom.TabIndex = 6;
			this.m_lineBottom.TabStop = false;
			// 
			// m_labelPV
			// 
			this.m_labelPV.AutoSize = true;
			this.m_labelPV.Location = new System.Drawing.Point(8, 232);
			this.m_labelPV.Name = "m_labelPV";
			this.m_labelPV.Size = new System.Drawing.Size(51, 13);
			this.m_labelPV.TabIndex = 5;
			this.m_labelPV.Text = "ProVision";
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Enabled = false;
			this.m_buttonOK.Location = new System.Drawing.Point(288, 456);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(80, 24);
			this.m_buttonOK.TabIndex = 4;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_textDescription
			// 
			this.m_textDescription.AcceptsReturn = true;
			this.m_textDescription.Location = new System.Drawing.Point(168, 168);
			this.m_textDescription.Multiline = true;
			this.m_textDescription.Name = "m_textDescription";
			this.m_textDescription.Size = new System.Drawing.Size(288, 56);
			this.m_textDescription.TabIndex = 1;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(376, 456);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.m_buttonCancel.TabIndex = 5;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.AutoSize = true;
			this.m_labelDescription.Location = new System.Drawing.Point(64, 168);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(63, 13);
			this.m_labelDescription.TabIndex = 5;
			this.m_labelDescription.Text = "Description:";
			// 
			// ProjectPropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 496);
			this.Controls.Add(this.m_textTargetPlatform);
			this.Controls.Add(this.m_labelTargetPlatform);
			this.Controls.Add(this.m_comment);
			this.Controls.Add(this.m_pictureTMT);
			this.Controls.Add(this.m_textDescription);
			this.Controls.Add(this.m_labelProjectName);
			this.Controls.Add(this.m_labelDescription);
			this.Controls.Add(this.m_labelTM);
			this.Controls.Add(this.m_labelPV);
			this.Controls.Add(this.m_labelSource);
			this.Controls.Add(this.m_labelTarget);
			this.Controls.Add(this.m_labelPlatformMigration);
			this.Controls.Add(this.m_labelSourcePlatform);
			this.Controls.Add(this.m_treeSource);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_lineTM);
			this.Controls.Add(this.m_treeTarget);
			this.Controls.Add(this.m_lineBottom);
			this.Controls.Add(this.m_linePV);
			this.Controls.Add(this.m_picturePV);
			this.Controls.Add(this.m_textPlatformMigration);
			this.Controls.Add(this.m_textProjectName);
			this.Controls.Add(this.m_textSourcePlatform);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectPropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Migration Project Properties";
			((System.ComponentModel.ISupportInitialize)(this.m_pictureTMT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_picturePV)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected enum Images
		{
			ProjectClosed,
			ProjectOpen,
			SwitchClosed,
			SwitchOpen,
			ConfigClosed,
			ConfigOpen
		}
	}
}
