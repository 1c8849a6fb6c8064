using System;
using System.Data;
using System.Windows.Forms;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// Shows the forms of the CMS merge, all of them or those whose default merge rule (the first
	/// of their merge options) is the one chosen, and the properties of the form selected.
	/// </summary>
	public class FormPropertiesForm : BaseMergeRulesForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox m_groupBoxFormProp;
		private System.Windows.Forms.DataGrid m_dataGridFormProp;

		/// <summary>
		/// The project is set before the show box is filled, because selecting its first entry
		/// fills the forms list from the project.
		/// </summary>
		public FormPropertiesForm(CMSFCEProject proj)
		{
			InitializeComponent();

			m_project = proj;
			PopulateShowBox();
		}

		/// <summary>
		/// populate combo box about the filter selection
		/// </summary>
		private void PopulateShowBox()
		{
			m_comboBoxShow.Items.AddRange(new object[] { CMSFCEConstants.SHOW_All, CMSFCEConstants.SHOW_DMR, CMSFCEConstants.SHOW_CW,
				CMSFCEConstants.SHOW_CXW, CMSFCEConstants.SHOW_MACP, CMSFCEConstants.SHOW_MACXW, CMSFCEConstants.SHOW_RCO, CMSFCEConstants.SHOW_IA });
			m_comboBoxShow.SelectedIndex = 0;
		}

		/// <summary>
		/// Lists every form for "All" and "Default Merge Rule"; for a rule, the forms whose first merge
		/// option is that rule (its name without spaces, "Core Wins" as "CoreWins").
		/// </summary>
		protected override void PopulateFormsListBox()
		{
			m_listBoxShow.Items.Clear();
			string show = m_comboBoxShow.SelectedItem.ToString();
			bool all = (show == CMSFCEConstants.SHOW_All || show == CMSFCEConstants.SHOW_DMR);
			string rule = RemoveAllOccurencesChar(show, ' ');

			foreach (CMSFCEDataset.FormsRow row in m_project.ProjectDS.Forms)
			{
				if (all || rule == row.MergeOptions.Split(new char[] { ',' }, 2)[0].Trim())
				{
					m_listBoxShow.Items.Add(row.FormName);
				}
			}

			// Selecting the first form shows its properties; with none listed, the grid is emptied.
			if (m_listBoxShow.Items.Count > 0)
			{
				m_listBoxShow.Enabled = true;
				m_listBoxShow.SelectedIndex = 0;
			}
			else
			{
				m_listBoxShow.Enabled = false;
				m_dataGridFormProp.DataSource = null;
			}
		}

		/// <summary>
		/// Redisplay the Form Properties table
		/// </summary>
		private void m_listBoxShow_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_listBoxShow.Items.Count > 0)
			{
				m_dataGridFormProp.NavigateBack();
				string filter = "FormName = '" + m_listBoxShow.SelectedItem.ToString().Replace("'", "''") + "'";
				m_dataGridFormProp.DataSource = new DataView(m_project.ProjectDS.Forms, filter, "", DataViewRowState.CurrentRows);
			}
			m_listBoxShow.Refresh();
		}

		protected override void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp));
			thread.Start();
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, CMSFCEConfig.CMSFCEHelpPath, HelpNavigator.Topic, "Form_Properties.htm", "CMS-FCE");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_groupBoxFormProp = new System.Windows.Forms.GroupBox();
			this.m_dataGridFormProp = new System.Windows.Forms.DataGrid();
			this.m_groupBoxFormProp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridFormProp)).BeginInit();
			this.SuspendLayout();
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.Location = new System.Drawing.Point(504, 344);
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(584, 344);
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_listBoxShow
			// 
			this.m_listBoxShow.Size = new System.Drawing.Size(160, 272);
			this.m_listBoxShow.SelectedIndexChanged += new System.EventHandler(this.m_listBoxShow_SelectedIndexChanged);
			// 
			// m_groupBoxFormProp
			// 
			this.m_groupBoxFormProp.Controls.Add(this.m_dataGridFormProp);
			this.m_groupBoxFormProp.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxFormProp.Location = new System.Drawing.Point(200, 72);
			this.m_groupBoxFormProp.Name = "m_groupBoxFormProp";
			this.m_groupBoxFormProp.Size = new System.Drawing.Size(464, 248);
			this.m_groupBoxFormProp.TabIndex = 4;
			this.m_groupBoxFormProp.TabStop = false;
			this.m_groupBoxFormProp.Text = "Form Properties";
			// 
			// m_dataGridFormProp
			// 
			this.m_dataGridFormProp.CaptionText = "Form Properties shown below";
			this.m_dataGridFormProp.DataMember = "";
			this.m_dataGridFormProp.Location = new System.Drawing.Point(16, 24);
			this.m_dataGridFormProp.Name = "m_dataGridFormProp";
			this.m_dataGridFormProp.ReadOnly = true;
			this.m_dataGridFormProp.Size = new System.Drawing.Size(432, 208);
			this.m_dataGridFormProp.TabIndex = 0;
			// 
			// FormPropertiesForm
			// 
			this.ClientSize = new System.Drawing.Size(680, 384);
			this.Controls.Add(this.m_groupBoxFormProp);
			this.Name = "FormPropertiesForm";
			this.Text = "Form Properties";
			this.m_groupBoxFormProp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridFormProp)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
