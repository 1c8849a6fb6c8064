/*
 * Lets the user pick a mapping table by name and view it in an ORT old/new mapping dialog. The OK
 * handler takes the name chosen in m_listBoxForm and scans m_projectDataset's mapping-validation
 * rows. It opens a modal dialog for each row whose mapping name matches.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.SMT.UI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.ORT.ORTModel;

namespace Galdevia.ProVision.ORT.ORTUI
{
    public class ORTSelectNewOldMappingForm : SelectNewOldMappingForm
    {

        #region Instance variables

        private System.ComponentModel.IContainer components;

        #endregion
        
        #region Constructors
        
        public ORTSelectNewOldMappingForm(SMTProjectDataset projectDataset)
			: base(projectDataset)
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers
        
        protected override void m_buttonOK_Click(object sender, System.EventArgs e)
        {
            // The selected item's text is the name matched below. It is also passed to the dialog
            // as its second argument.
            String formName  = m_listBoxForm.SelectedItem.ToString();

			// Every row is checked. A name found in several rows opens one dialog after another,
			// and a name found in no row opens nothing.
			foreach (SMTDataset.MappingValidationsRow rowMapping in m_projectDataset.MappingValidations)
			{
				if (rowMapping.MappingName== formName)
				{
					// The dialog gets the row's FormName, the selected name, a null third argument
					// and the dataset. The last flag is true only for the exact, case-sensitive
					// name "circuit-packs".
					ORTOldNewMappingForm oldNewMappingForm = new ORTOldNewMappingForm(rowMapping.FormName, formName, null, m_projectDataset, formName == "circuit-packs");
					// ShowDialog blocks, so the scan resumes only after each dialog closes.
					oldNewMappingForm.ShowDialog();
				}
			}
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // 
            // ORTSelectNewOldMappingForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Select Old/New Mapping";
            this.m_labelSelectForm.Text="Select a mapping table to view. You cannot modify any mapping table here.";
        }
        #endregion

    }
}
