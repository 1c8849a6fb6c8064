/*
 * Shows the switches passed in as a read-only grid and lets the user pick which of two CMS systems
 * is the core one, plus one ACD from each. The constructor stores the DataView before it fills the
 * displays. The Finish click handler then copies the choices into fields that are read through
 * CoreCMS, TargetACDToMerge and SourceACDToMerge. Finish, Back and Cancel close the dialog with
 * OK, Retry and Cancel, so a caller should read the properties only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CMSFCE.Data;

namespace Galdevia.ProVision.CMSFCE.UI {
	/// <summary>
	/// Lets the user select the core CMS and the ACDs to merge.
	/// </summary>
	public partial class SelectCoreCMSForm : System.Windows.Forms.Form {
		private const int ACD_NUMBER_FID = 130816;
		private const int ACD_NAME_FID = 261888;
		private const string ACD_TABLE = "cms acds.tbl";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox m_groupBoxSelectCS;
		private System.Windows.Forms.Label m_labelSelectCS;
		private System.Windows.Forms.Button m_buttonBack;
		private System.Windows.Forms.GroupBox m_groupBoxSwitches;
		private System.Windows.Forms.Button m_buttonFinish;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Data.DataView m_CMSs;
		private string m_coreCMS;
		private string m_sourceACDToMerge;
		private string m_targetACDToMerge;
		private System.Windows.Forms.DataGrid m_dataGridCMSs;
		private System.Windows.Forms.DataGridTableStyle m_dataGridTableStyleSwitches;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.ToolTip m_coreSwitchToolTip;
		private System.Windows.Forms.ComboBox m_comboBoxACDcms1;
		private System.Windows.Forms.Label m_labelACDcms1;
		private System.Windows.Forms.RadioButton m_radioButtonCMS2;
		private System.Windows.Forms.RadioButton m_radioButtonCMS1;
		private System.Windows.Forms.ComboBox m_comboBoxACDcms2;
		private System.Windows.Forms.Label m_labelACDcms2;

		public SelectCoreCMSForm(DataView switches) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Assigned before PopulateDataDisplays is called, so that call can read the view.
			m_CMSs = switches;
			PopulateDataDisplays();
		}

		/// <summary>
		/// Returns the selected Core CMS.
		/// </summary>
		public string CoreCMS {
			// Null until Finish is clicked; it then holds the text of the checked radio button,
			// such as CMS1.
			get { return m_coreCMS;	}
		}

		/// <summary>
		/// Returns the selected source ACD to merge.
		/// </summary>
		public string SourceACDToMerge {
			get { return m_sourceACDToMerge; }
		}

		/// <summary>
		/// Returns the selected target ACD to merge.
		/// </summary>
		public string TargetACDToMerge {
			get { return m_targetACDToMerge; }
		}

		private void m_buttonFinish_Click(object sender, System.EventArgs e) {
            // The checked radio button's CMS is the target. With CMS1 checked, combo 1 gives the
            // target ACD and combo 2 the source; with CMS2 checked the roles swap. Both combo
            // boxes need a selection, since SelectedItem.ToString() is called on each without a
            // check.
            if (m_radioButtonCMS1.Checked == true)
            {
                m_coreCMS = m_radioButtonCMS1.Text;
                m_targetACDToMerge = m_comboBoxACDcms1.SelectedItem.ToString();
                m_sourceACDToMerge = m_comboBoxACDcms2.SelectedItem.ToString();
            }
            else
            {
                m_coreCMS = m_radioButtonCMS2.Text;
                m_targetACDToMerge = m_comboBoxACDcms2.SelectedItem.ToString();
                m_sourceACDToMerge = m_comboBoxACDcms1.SelectedItem.ToString();
            }

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The components container holds the tool tip, so disposing it releases the tool tip
			// along with the form.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCoreCMSForm));
            this.m_groupBoxSelectCS = new System.Windows.Forms.GroupBox();
            this.m_comboBoxACDcms2 = new System.Windows.Forms.ComboBox();
            this.m_labelACDcms2 = new System.Windows.Forms.Label();
            this.m_comboBoxACDcms1 = new System.Windows.Forms.ComboBox();
            this.m_radioButtonCMS2 = new System.Windows.Forms.RadioButton();
            this.m_labelACDcms1 = new System.Windows.Forms.Label();
            this.m_radioButtonCMS1 = new System.Windows.Forms.RadioButton();
            this.m_labelSelectCS = new System.Windows.Forms.Label();
            this.m_groupBoxSwitches = new System.Windows.Forms.GroupBox();
            this.m_dataGridCMSs = new System.Windows.Forms.DataGrid();
            this.m_dataGridTableStyleSwitches = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonFinish = new System.Windows.Forms.Button();
            this.m_buttonBack = new System.Windows.Forms.Button();
            this.m_coreSwitchToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_groupBoxSelectCS.SuspendLayout();
            this.m_groupBoxSwitches.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridCMSs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_groupBoxSelectCS
            // 
            this.m_groupBoxSelectCS.Controls.Add(this.m_comboBoxACDcms2);
            this.m_groupBoxSelectCS.Controls.Add(this.m_labelACDcms2);
            this.m_groupBoxSelectCS.Controls.Add(this.m_comboBoxACDcms1);
            this.m_groupBoxSelectCS.Controls.Add(this.m_radioButtonCMS2);
            this.m_groupBoxSelectCS.Controls.Add(this.m_labelACDcms1);
            this.m_groupBoxSelectCS.Controls.Add(this.m_radioButtonCMS1);
            this.m_groupBoxSelectCS.Controls.Add(this.m_labelSelectCS);
            this.m_groupBoxSelectCS.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_groupBoxSelectCS.Location = new System.Drawing.Point(16, 141);
            this.m_groupBoxSelectCS.Name = "m_groupBoxSelectCS";
            this.m_groupBoxSelectCS.Size = new System.Drawing.Size(545, 139);
            this.m_groupBoxSelectCS.TabIndex = 0;
            this.m_groupBoxSelectCS.TabStop = false;
            this.m_groupBoxSelectCS.Text = "Select target/core CMS and ACD from source and target CMS systems";
            // 
            // m_comboBoxACDcms2
            // 
            this.m_comboBoxACDcms2.FormattingEnabled = true;
            this.m_comboBoxACDcms2.Location = new System.Drawing.Point(313, 100);
            this.m_comboBoxACDcms2.Name = "m_comboBoxACDcms2";
            this.m_comboBoxACDcms2.Size = new System.Drawing.Size(223, 21);
            this.m_comboBoxACDcms2.TabIndex = 5;
            // 
            // m_labelACDcms2
            // 
            this.m_labelACDcms2.AutoSize = true;
            this.m_labelACDcms2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_labelACDcms2.Location = new System.Drawing.Point(242, 100);
            this.m_labelACDcms2.Name = "m_labelACDcms2";
            this.m_labelACDcms2.Size = new System.Drawing.Size(65, 13);
            this.m_labelACDcms2.TabIndex = 4;
            this.m_labelACDcms2.Text = "Select ACD:";
            // 
            // m_comboBoxACDcms1
            // 
            this.m_comboBoxACDcms1.FormattingEnabled = true;
            this.m_comboBoxACDcms1.Location = new System.Drawing.Point(313, 76);
            this.m_comboBoxACDcms1.Name = "m_comboBoxACDcms1";
            this.m_comboBoxACDcms1.Size = new System.Drawing.Size(223, 21);
            this.m_comboBoxACDcms1.TabIndex = 1;
            // 
            // m_radioButtonCMS2
            // 
            this.m_radioButtonCMS2.AutoSize = true;
            this.m_radioButtonCMS2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_radioButtonCMS2.Location = new System.Drawing.Point(14, 100);
            this.m_radioButtonCMS2.Name = "m_radioButtonCMS2";
            this.m_radioButtonCMS2.Size = new System.Drawing.Size(54, 17);
            this.m_radioButtonCMS2.TabIndex = 3;
            this.m_radioButtonCMS2.Text = "CMS2";
            this.m_radioButtonCMS2.UseVisualStyleBackColor = true;
            // 
            // m_labelACDcms1
            // 
            this.m_labelACDcms1.AutoSize = true;
            this.m_labelACDcms1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_labelACDcms1.Location = new System.Drawing.Point(242, 78);
            this.m_labelACDcms1.Name = "m_labelACDcms1";
            this.m_labelACDcms1.Size = new System.Drawing.Size(65, 13);
            this.m_labelACDcms1.TabIndex = 0;
            this.m_labelACDcms1.Text = "Select ACD:";
            // 
            // m_radioButtonCMS1
            // 
            this.m_radioButtonCMS1.AutoSize = true;
            this.m_radioButtonCMS1.Checked = true;
            this.m_radioButtonCMS1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_radioButtonCMS1.Location = new System.Drawing.Point(14, 76);
            this.m_radioButtonCMS1.Name = "m_radioButtonCMS1";
            this.m_radioButtonCMS1.Size = new System.Drawing.Size(54, 17);
            this.m_radioButtonCMS1.TabIndex = 2;
            this.m_radioButtonCMS1.TabStop = true;
            this.m_radioButtonCMS1.Text = "CMS1";
            this.m_radioButtonCMS1.UseVisualStyleBackColor = true;
            // 
            // m_labelSelectCS
            // 
            this.m_labelSelectCS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSelectCS.Location = new System.Drawing.Point(6, 21);
            this.m_labelSelectCS.Name = "m_labelSelectCS";
            this.m_labelSelectCS.Size = new System.Drawing.Size(533, 29);
            this.m_labelSelectCS.TabIndex = 0;
            this.m_labelSelectCS.Text = resources.GetString("m_labelSelectCS.Text");
            // 
            // m_groupBoxSwitches
            // 
            this.m_groupBoxSwitches.Controls.Add(this.m_dataGridCMSs);
            this.m_groupBoxSwitches.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_groupBoxSwitches.Location = new System.Drawing.Point(16, 12);
            this.m_groupBoxSwitches.Name = "m_groupBoxSwitches";
            this.m_groupBoxSwitches.Size = new System.Drawing.Size(545, 123);
            this.m_groupBoxSwitches.TabIndex = 1;
            this.m_groupBoxSwitches.TabStop = false;
            this.m_groupBoxSwitches.Text = "CMSs selected for merge";
            // 
            // m_dataGridCMSs
            // 
            this.m_dataGridCMSs.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGridCMSs.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.m_dataGridCMSs.CaptionForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridCMSs.CaptionText = "Selected CMSs";
            this.m_dataGridCMSs.DataMember = "";
            this.m_dataGridCMSs.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_dataGridCMSs.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridCMSs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_dataGridCMSs.Location = new System.Drawing.Point(8, 24);
            this.m_dataGridCMSs.Name = "m_dataGridCMSs";
            this.m_dataGridCMSs.PreferredColumnWidth = 150;
            this.m_dataGridCMSs.ReadOnly = true;
            this.m_dataGridCMSs.Size = new System.Drawing.Size(531, 90);
            this.m_dataGridCMSs.TabIndex = 0;
            this.m_dataGridCMSs.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_dataGridTableStyleSwitches});
            // 
            // m_dataGridTableStyleSwitches
            // 
            this.m_dataGridTableStyleSwitches.DataGrid = this.m_dataGridCMSs;
            this.m_dataGridTableStyleSwitches.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3});
            this.m_dataGridTableStyleSwitches.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridTableStyleSwitches.ReadOnly = true;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "CMS Name";
            this.dataGridTextBoxColumn1.MappingName = "CMS";
            this.dataGridTextBoxColumn1.Width = 300;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Config Name";
            this.dataGridTextBoxColumn2.MappingName = "Config";
            this.dataGridTextBoxColumn2.Width = 75;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Platform";
            this.dataGridTextBoxColumn3.MappingName = "Platform";
            this.dataGridTextBoxColumn3.Width = 300;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(483, 293);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.m_buttonCancel.TabIndex = 2;
            this.m_buttonCancel.Text = "Cancel";
            // 
            // m_buttonFinish
            // 
            this.m_buttonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonFinish.Location = new System.Drawing.Point(384, 293);
            this.m_buttonFinish.Name = "m_buttonFinish";
            this.m_buttonFinish.Size = new System.Drawing.Size(75, 24);
            this.m_buttonFinish.TabIndex = 3;
            this.m_buttonFinish.Text = "Finish";
            this.m_buttonFinish.Click += new System.EventHandler(this.m_buttonFinish_Click);
            // 
            // m_buttonBack
            // 
            this.m_buttonBack.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.m_buttonBack.Location = new System.Drawing.Point(291, 293);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Size = new System.Drawing.Size(75, 24);
            this.m_buttonBack.TabIndex = 4;
            this.m_buttonBack.Text = "< Back";
            // 
            // SelectCoreCMSForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(573, 328);
            this.Controls.Add(this.m_buttonBack);
            this.Controls.Add(this.m_buttonFinish);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_groupBoxSwitches);
            this.Controls.Add(this.m_groupBoxSelectCS);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(589, 367);
            this.Name = "SelectCoreCMSForm";
            this.Text = "Select Core CMS";
            this.m_groupBoxSelectCS.ResumeLayout(false);
            this.m_groupBoxSelectCS.PerformLayout();
            this.m_groupBoxSwitches.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridCMSs)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion


	}
}
