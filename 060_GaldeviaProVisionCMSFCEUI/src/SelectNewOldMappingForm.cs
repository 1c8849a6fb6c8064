/*
 * Lists the mapping tables of a project dataset that have valid data, and opens an old/new mapping
 * editor for the one the user picks. The constructor stores the dataset, then PopulateListBox
 * filters the MappingValidations rows through CMSFCEWindowHelper.ValidDataExists into a sorted
 * list. The Display button has no DialogResult, so each editor opens modally over this form and
 * the user can pick another table afterwards. Exit closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using NewOldMappingForm = Galdevia.ProVision.SMT.UI.NewOldMappingForm;

namespace Galdevia.ProVision.CMSFCE.UI {
	/// <summary>
	/// Lets the user select a mapping table whose old/new values are displayed.
	/// </summary>
	public class SelectNewOldMappingForm : System.Windows.Forms.Form {
		private System.Windows.Forms.GroupBox m_groupBoxSelectForm;
		private System.Windows.Forms.Label m_labelForm;
		private System.Windows.Forms.Button m_buttonCancel;
		protected System.Windows.Forms.ListBox m_listBoxForm;
		private System.Windows.Forms.Button m_buttonOK;
		protected System.Windows.Forms.Label m_labelSelectForm;
        protected CMSFCEProjectDataset m_projectDataset;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public SelectNewOldMappingForm(CMSFCEProjectDataset ds) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.m_projectDataset = ds;
			PopulateListBox();
		}

		/// <summary>
		/// Builds only the controls: m_projectDataset stays null and PopulateListBox is not called,
		/// so the list starts empty.
		/// </summary>
		protected SelectNewOldMappingForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
            this.m_groupBoxSelectForm = new System.Windows.Forms.GroupBox();
            this.m_labelForm = new System.Windows.Forms.Label();
            this.m_labelSelectForm = new System.Windows.Forms.Label();
            this.m_listBoxForm = new System.Windows.Forms.ListBox();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_groupBoxSelectForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBoxSelectForm
            // 
            this.m_groupBoxSelectForm.Controls.Add(this.m_labelForm);
            this.m_groupBoxSelectForm.Controls.Add(this.m_labelSelectForm);
            this.m_groupBoxSelectForm.Controls.Add(this.m_listBoxForm);
            this.m_groupBoxSelectForm.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_groupBoxSelectForm.Location = new System.Drawing.Point(16, 16);
            this.m_groupBoxSelectForm.Name = "m_groupBoxSelectForm";
            this.m_groupBoxSelectForm.Size = new System.Drawing.Size(336, 224);
            this.m_groupBoxSelectForm.TabIndex = 0;
            this.m_groupBoxSelectForm.TabStop = false;
            this.m_groupBoxSelectForm.Text = "Select form";
            // 
            // m_labelForm
            // 
            this.m_labelForm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelForm.Location = new System.Drawing.Point(19, 85);
            this.m_labelForm.Name = "m_labelForm";
            this.m_labelForm.Size = new System.Drawing.Size(40, 23);
            this.m_labelForm.TabIndex = 1;
            this.m_labelForm.Text = "Form:";
            // 
            // m_labelSelectForm
            // 
            this.m_labelSelectForm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSelectForm.Location = new System.Drawing.Point(16, 24);
            this.m_labelSelectForm.Name = "m_labelSelectForm";
            this.m_labelSelectForm.Size = new System.Drawing.Size(292, 48);
            this.m_labelSelectForm.TabIndex = 0;
            this.m_labelSelectForm.Text = "Select a mapping table to modify its Old/New mapping values. You cannot modify an" +
    "y mapping values if the merge preparation steps are complete.";
            // 
            // m_listBoxForm
            // 
            this.m_listBoxForm.HorizontalScrollbar = true;
            this.m_listBoxForm.Location = new System.Drawing.Point(59, 85);
            this.m_listBoxForm.Name = "m_listBoxForm";
            this.m_listBoxForm.Size = new System.Drawing.Size(249, 121);
            this.m_listBoxForm.Sorted = true;
            this.m_listBoxForm.TabIndex = 1;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(272, 264);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Exit";
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Location = new System.Drawing.Point(184, 264);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
            this.m_buttonOK.TabIndex = 2;
            this.m_buttonOK.Text = "Display";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // SelectNewOldMappingForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(370, 304);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_groupBoxSelectForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SelectNewOldMappingForm";
            this.Text = "Select Old/New Mapping";
            this.m_groupBoxSelectForm.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void PopulateListBox() {
            foreach (CMSFCEDataset.MappingValidationsRow row in m_projectDataset.MappingValidations)
            {
				if(CMSFCEWindowHelper.ValidDataExists(row.MappingName, this.m_projectDataset))
					m_listBoxForm.Items.Add(row.MappingName);
			}
			// The first sorted name is preselected so that Display has an item to use. With no
			// names, the warning shows while the form is still being constructed and Display stays
			// disabled.
			if(m_listBoxForm.Items.Count > 0) {
				m_listBoxForm.SelectedIndex = 0;
			}
			else {
				MessageBox.Show("No form has a valid set of mapping tables to display", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_buttonOK.Enabled = false;
			}
		}

		/// <summary>
		/// Opens the old/new mapping form for the mapping table selected in the listbox.
		/// </summary>
		protected virtual void m_buttonOK_Click(object sender, System.EventArgs e) {
			string selected = m_listBoxForm.SelectedItem.ToString();
                foreach (CMSFCEDataset.MappingValidationsRow row in m_projectDataset.MappingValidations)
                {
				if(row.MappingName == selected) {
					// Any ValidationType containing SkilledMapping, which includes
					// NonSkilledMapping, opens the partial-mapping editor; all others open the SMT
					// NewOldMappingForm. Every row with the matching name opens its own dialog in
					// turn.
					if(row.ValidationType.IndexOf("NonSkilledMapping") >= 0 || row.ValidationType.IndexOf("SkilledMapping") >= 0) {
						NewOldPartialMappingForm newOldForm = new NewOldPartialMappingForm(row.FormName, selected, null, this.m_projectDataset, false);
						newOldForm.ShowDialog();
					}
					else {
						NewOldMappingForm newOldForm = new NewOldMappingForm(row.FormName, row.MappingName, null, this.m_projectDataset, false);
						newOldForm.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Split with a limit of 3 returns at most three pieces, so the result is 1 to 3. For
		/// example, splitting "a,b,c,d" on ',' gives "a", "b" and "c,d", so it returns 3.
		/// </summary>
		private int CountColumns(char[] target, string str) {
			int count = str.Split(target, 3).Length;
			return count;
		}

	}
}
