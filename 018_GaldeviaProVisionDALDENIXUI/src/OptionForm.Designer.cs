namespace Galdevia.ProVision.DALDENIX.UI
{
	partial class OptionForm
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox m_groupBoxOption;
		private System.Windows.Forms.RadioButton m_radioDeleteSome;
		private System.Windows.Forms.RadioButton m_radioDeleteAll;
		private System.Windows.Forms.CheckBox m_checkReplace;
		private System.Windows.Forms.Panel mButtonPanel;
		private System.Windows.Forms.Button mOKButton;
		private System.Windows.Forms.Button mHelpButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.Windows.Forms.Panel mBasePanel;
		private System.Windows.Forms.Label label1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionForm));
			this.m_groupBoxOption = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_checkReplace = new System.Windows.Forms.CheckBox();
			this.m_radioDeleteSome = new System.Windows.Forms.RadioButton();
			this.m_radioDeleteAll = new System.Windows.Forms.RadioButton();
			this.mButtonPanel = new System.Windows.Forms.Panel();
			this.mOKButton = new System.Windows.Forms.Button();
			this.mHelpButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mBasePanel = new System.Windows.Forms.Panel();
			this.m_groupBoxOption.SuspendLayout();
			this.mButtonPanel.SuspendLayout();
			this.mBasePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxOption
			// 
			this.m_groupBoxOption.Controls.Add(this.label1);
			this.m_groupBoxOption.Controls.Add(this.m_checkReplace);
			this.m_groupBoxOption.Controls.Add(this.m_radioDeleteSome);
			this.m_groupBoxOption.Controls.Add(this.m_radioDeleteAll);
			this.m_groupBoxOption.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxOption.Location = new System.Drawing.Point(4, 4);
			this.m_groupBoxOption.Margin = new System.Windows.Forms.Padding(2);
			this.m_groupBoxOption.Name = "m_groupBoxOption";
			this.m_groupBoxOption.Padding = new System.Windows.Forms.Padding(2);
			this.m_groupBoxOption.Size = new System.Drawing.Size(436, 150);
			this.m_groupBoxOption.TabIndex = 1;
			this.m_groupBoxOption.TabStop = false;
			this.m_groupBoxOption.Text = "Options";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(411, 55);
			this.label1.TabIndex = 3;
			this.label1.Text = "Please choose an option and click \'Next\'. Depending on option chosen tool will delete or keep the records from the target configuration.";
			// 
			// m_checkReplace
			// 
			this.m_checkReplace.AutoSize = true;
			this.m_checkReplace.Location = new System.Drawing.Point(32, 125);
			this.m_checkReplace.Margin = new System.Windows.Forms.Padding(2);
			this.m_checkReplace.Name = "m_checkReplace";
			this.m_checkReplace.Size = new System.Drawing.Size(332, 17);
			this.m_checkReplace.TabIndex = 2;
			this.m_checkReplace.Text = "&Replace existing records (records with same key will be replaced)";
			this.m_checkReplace.UseVisualStyleBackColor = true;
			// 
			// m_radioDeleteSome
			// 
			this.m_radioDeleteSome.AutoSize = true;
			this.m_radioDeleteSome.Location = new System.Drawing.Point(13, 100);
			this.m_radioDeleteSome.Margin = new System.Windows.Forms.Padding(2);
			this.m_radioDeleteSome.Name = "m_radioDeleteSome";
			this.m_radioDeleteSome.Size = new System.Drawing.Size(424, 17);
			this.m_radioDeleteSome.TabIndex = 1;
			this.m_radioDeleteSome.TabStop = true;
			this.m_radioDeleteSome.Text = "Add &New records to existing data (migration of records with same key will be sk" +
    "ipped)";
			this.m_radioDeleteSome.UseVisualStyleBackColor = true;
			this.m_radioDeleteSome.CheckedChanged += new System.EventHandler(this.m_radioDeleteSome_CheckedChanged);
			// 
			// m_radioDeleteAll
			// 
			this.m_radioDeleteAll.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.m_radioDeleteAll.AutoSize = true;
			this.m_radioDeleteAll.Location = new System.Drawing.Point(13, 76);
			this.m_radioDeleteAll.Margin = new System.Windows.Forms.Padding(2);
			this.m_radioDeleteAll.Name = "m_radioDeleteAll";
			this.m_radioDeleteAll.Size = new System.Drawing.Size(268, 17);
			this.m_radioDeleteAll.TabIndex = 0;
			this.m_radioDeleteAll.TabStop = true;
			this.m_radioDeleteAll.Text = "Delete &all existing records (from target configuration)";
			this.m_radioDeleteAll.UseVisualStyleBackColor = true;
			this.m_radioDeleteAll.CheckedChanged += new System.EventHandler(this.m_radioDeleteAll_CheckedChanged);
			// 
			// mButtonPanel
			// 
			this.mButtonPanel.Controls.Add(this.mOKButton);
			this.mButtonPanel.Controls.Add(this.mHelpButton);
			this.mButtonPanel.Controls.Add(this.mCancelButton);
			this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.mButtonPanel.Location = new System.Drawing.Point(238, 2);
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
			this.mBasePanel.Location = new System.Drawing.Point(4, 158);
			this.mBasePanel.Margin = new System.Windows.Forms.Padding(2);
			this.mBasePanel.Name = "mBasePanel";
			this.mBasePanel.Padding = new System.Windows.Forms.Padding(2);
			this.mBasePanel.Size = new System.Drawing.Size(436, 41);
			this.mBasePanel.TabIndex = 3;
			// 
			// OptionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(444, 203);
			this.Controls.Add(this.m_groupBoxOption);
			this.Controls.Add(this.mBasePanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "OptionForm";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Text = "Communication Manager Tenant Parser";
			this.Load += new System.EventHandler(this.OptionForm_Load);
			this.m_groupBoxOption.ResumeLayout(false);
			this.m_groupBoxOption.PerformLayout();
			this.mButtonPanel.ResumeLayout(false);
			this.mBasePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
