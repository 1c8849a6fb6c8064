/*
 * Dialog that lists mapping tables from a project dataset and, on Display, opens the matching
 * Old/New mapping editor modally. The public constructor stores the dataset and fills the list at
 * once. Only mappings for which SMTWindowHelper.ValidDataExists is true are listed. Derived forms
 * use the protected constructor, which leaves the dataset null and the list empty. The dialog
 * stays open after each editor closes, so several mappings can be viewed in turn until Exit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.UI;


namespace Galdevia.ProVision.SMT.UI
{
	public class SelectNewOldMappingForm : System.Windows.Forms.Form
	{
		#region member variables
		
		private System.Windows.Forms.GroupBox m_groupBoxSelectForm;
		protected System.Windows.Forms.Label m_labelSelectForm;
		private System.Windows.Forms.Label m_labelForm;
		protected System.Windows.Forms.ListBox m_listBoxForm;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonOK;
        protected SMTProjectDataset m_projectDataset;

		#endregion

        #region constructor

        /// <summary>
        /// Param constructor
        /// </summary>
        /// <param name="ds">SMTProject dataset</param>
        public SelectNewOldMappingForm(SMTProjectDataset ds)
        {
            InitializeComponent();

            m_projectDataset = ds;
            
            // Must follow both InitializeComponent and the dataset assignment, because it reads
            // m_listBoxForm and m_projectDataset.
            PopulateListBox();
            
        }

        /// <summary>
        /// Default constructor for children
        /// </summary>
        protected SelectNewOldMappingForm() 
		{
            // Builds controls only; the derived form is responsible for setting m_projectDataset
            // and filling the list.
            InitializeComponent();
        }

        #endregion

        #region private methods
        
        /// <summary>
        /// Populate list box with mapping names
        /// </summary>
        private void PopulateListBox()
		{
            foreach (SMTDataset.MappingValidationsRow dr in m_projectDataset.MappingValidations)
            {
                // Rows whose mapping has no data are skipped, so the list can be shorter than the
                // MappingValidations table.
                if (SMTWindowHelper.ValidDataExists(dr.MappingName, m_projectDataset))	// attribute mapping has to have actual attribute mapping
                {
                   m_listBoxForm.Items.Add(dr.MappingName);
                }
            }

            // default selected item
            if (m_listBoxForm.Items.Count>0)
            {
                // The list box is sorted, so this selects the alphabetically first name rather
                // than the first table row.
                m_listBoxForm.SelectedIndex = 0;
            }
            else
            {
                // Disabling Display when nothing qualifies keeps the click handler from reading a
                // null SelectedItem.
                MessageBox.Show("No form has a valid set of mapping tables to display", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                m_buttonOK.Enabled = false;
            }

        }

        /// <summary>
        /// Count number of columns from mapping.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        private int CountColumns(char[] target, string str)
        {
            // Split with a count of 3 caps the pieces, so the result is 1 to 3; "a,b,c,d" split on
            // ',' gives "a", "b", "c,d", which is 3.
            string[] temp = str.Split(target, 3); // return no more than 3 strings
            return temp.Length;
        }

        #endregion 

        #region eventhandlers

        protected virtual void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            // get mapping Table selected from list
            string listMappingSelected = m_listBoxForm.SelectedItem.ToString();

            // Every row is scanned without stopping at the first match, so duplicate mapping names
            // would open one editor per matching row.
            foreach (SMTDataset.MappingValidationsRow dr in m_projectDataset.MappingValidations)
            {
                if (dr.MappingName == listMappingSelected)
                {
                    // The name test runs first, so this mapping gets the circuit-pack editor
                    // whatever its ValidationType holds.
                    if (dr.MappingName == "circuit-packs mapping")
                    { // OldNewCircuitPackMappingForm
                        OldNewCircuitPackMappingForm circuitPackForm = new OldNewCircuitPackMappingForm(dr.FormName,dr.MappingName, null, m_projectDataset, true);
                        circuitPackForm.ShowDialog();
                    }
                    else if (dr.ValidationType.IndexOf("NonSkilledMapping")>=0 || dr.ValidationType.IndexOf("SkilledMapping")>=0)
                    { // new old partial mapping form
                        NewOldPartialMappingForm partialMappingForm = new NewOldPartialMappingForm(dr.FormName,listMappingSelected, null, m_projectDataset, false);
                        partialMappingForm.ShowDialog();

                    }
                    else
                    {
                        // Casting null to Step fixes its type for overload resolution of the
                        // NewOldMappingForm constructor.
                        NewOldMappingForm newOldForm = new NewOldMappingForm (dr.FormName, dr.MappingName, (Step)null, m_projectDataset, false);
                        newOldForm.ShowDialog ();
                    }
                }
            }
        }

        #endregion
    
        #region cleanup
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // InitializeComponent never creates this container, so it stays null and the check
                // skips disposal.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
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
	}
}
