/*
 * Shows the project's forms, filtered by merge option, and the data row of the form picked in the
 * list. The constructor fills the filter combo and selects its first entry. The overridden
 * PopulateFormsListBox rebuilds the list from the project's Forms table for the current filter and
 * selects the first name. That selection triggers m_listBoxShow_SelectedIndexChanged, which binds
 * a single-form DataView to the read-only grid. Help opens on a separate thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Summary description for FormPropertiesForm.
	/// </summary>
	public class FormPropertiesForm : BaseMergeRulesForm
	{
        #region "Private Variables Member"

        /// <summary>
        /// Replaced on each list selection and held as the grid's DataSource, so the grid always
        /// shows the latest filtered view.
        /// </summary>
        DataView dv;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox m_groupBoxFormProp;
        private System.Windows.Forms.DataGrid m_dataGridFormProp;
        
        #endregion

        #region Constructor
        /// <summary>
        /// m_project is assigned before PopulateShowBox because setting the combo's SelectedIndex
        /// there can raise selection handling that reads the project's Forms table.
        /// </summary>
        public FormPropertiesForm(SMTProject proj)
        {            
            InitializeComponent();
			
            m_project = proj;
            PopulateShowBox();
               						        
        }
        #endregion

        #region Methods
        /// <summary>
        /// populate combo box about the filter selection
        /// </summary>
        protected override void PopulateShowBox()
        {
            // These labels also serve as the filter keys in PopulateFormsListBox, which compares
            // them as exact strings. Any edit here must match there, including the en dash in the
            // first item.
            m_comboBoxShow.Items.Add("All – Alphabetical");
            m_comboBoxShow.Items.Add("Default Merge Rule");
            m_comboBoxShow.Items.Add("Core Wins");
            m_comboBoxShow.Items.Add("Candidate_X_Wins");
            m_comboBoxShow.Items.Add("Merge All With Core Prevailing");
            m_comboBoxShow.Items.Add("MergeAllWithCandidate_X_Prevailing");
            m_comboBoxShow.Items.Add("Report Conflict Only");
            m_comboBoxShow.Items.Add("Ignore All");
            
            // Set combo-box selection to the 1st item
            m_comboBoxShow.SelectedIndex = 0;
           
        }

        /// <summary>
        /// Populates the Form List Box
        /// </summary>
        protected override void PopulateFormsListBox()
        {
            m_listBoxShow.Items.Clear();
            char[] delimiter = new char[]{','};

            // Both labels list every row in the table's own order, with no merge-option test and
            // no sorting here.
            if(m_comboBoxShow.SelectedItem.ToString() == "All – Alphabetical" || m_comboBoxShow.SelectedItem.ToString() == "Default Merge Rule" )
            {
                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {
                    m_listBoxShow.Items.Add(row.FormName);
                }
            }
            else if (m_comboBoxShow.SelectedItem.ToString() == "Core Wins" )
            {
                // The key is compared with the first comma-separated field of MergeOptions, after
                // trimming. For example, "A, B, C" split with a limit of 2 gives "A" and " B, C",
                // so s1 is "A". The branches below repeat this pattern with their own label.
                string s = RemoveAllOccurencesChar("Core Wins", ' ');

                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {                    
                    string s1 = row.MergeOptions.Split(delimiter,2)[0].Trim();
                    if( s == s1)
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }

                }
            }
            else if (m_comboBoxShow.SelectedItem.ToString() == "Ignore All" )
            {
                string s = RemoveAllOccurencesChar("Ignore All", ' ');

                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {                    
                    string s1 = row.MergeOptions.Split(delimiter,2)[0].Trim();
                    if( s == s1)
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }

                }
            }
            else if (m_comboBoxShow.SelectedItem.ToString() == "Report Conflict Only" )
            {
                string s = RemoveAllOccurencesChar("Report Conflict Only", ' ');

                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {                    
                    string s1 = row.MergeOptions.Split(delimiter,2)[0].Trim();
                    if( s == s1)
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }

                }
            }
            else if (m_comboBoxShow.SelectedItem.ToString() == "Merge All With Core Prevailing" )
            {
                string s = RemoveAllOccurencesChar("Merge All With Core Prevailing", ' ');

                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {                    
                    string s1 = row.MergeOptions.Split(delimiter,2)[0].Trim();
                    if( s == s1)
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }

                }
            }
            else if (m_comboBoxShow.SelectedItem.ToString() == "Candidate_X_Wins" )
            {
                string s = RemoveAllOccurencesChar("Candidate_X_Wins", ' ');

                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {                    
                    string s1 = row.MergeOptions.Split(delimiter,2)[0].Trim();
                    if( s == s1)
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }

                }
            }
            else if (m_comboBoxShow.SelectedItem.ToString() == "MergeAllWithCandidate_X_Prevailing" )
            {
                string s = RemoveAllOccurencesChar("MergeAllWithCandidate_X_Prevailing", ' ');

                foreach (SMTDataset.FormsRow row in m_project.ProjectDS.Forms)
                {                    
                    string s1 = row.MergeOptions.Split(delimiter,2)[0].Trim();
                    if( s == s1)
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }

                }
            }
           
            // After Clear the selected index is -1, so setting it to 0 raises
            // SelectedIndexChanged, which binds the grid to the first listed form.
            if (m_listBoxShow.Items.Count > 0)
            {
                m_listBoxShow.Enabled = true;            
                m_listBoxShow.SelectedIndex = 0;               
            }
            else
            {
                m_listBoxShow.Enabled = false;
                // When no form matches, the grid is unbound so it does not keep showing a form
                // from the previous filter.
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
                //Navigate back
                m_dataGridFormProp.NavigateBack();
                // The grid has already been sent back to its top level with NavigateBack before
                // rebinding. Single quotes in the name are doubled for the DataView filter syntax,
                // so Cust'Form becomes 'Cust''Form'.
                string filter = "FormName = '" + m_listBoxShow.SelectedItem.ToString().Replace("'", "''") + "'";
                // CurrentRows leaves out deleted rows. An empty sort string keeps the table's
                // order for every row whose FormName equals the selected name.
                dv = new DataView( m_project.ProjectDS.Forms, filter, "", DataViewRowState.CurrentRows);                                                  
              
                //populate data grid                
                m_dataGridFormProp.DataSource = dv;

            }

			// Repaints the list whether or not the grid was rebound.
			m_listBoxShow.Refresh();
        }

        /// <summary>
        /// Handles the Help button Click event. Overridden from BaseMergeRulesForm
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected override void m_buttonHelp_Click(object sender, System.EventArgs e)
        {
            // The click returns at once while DisplayHelp runs on its own thread. The dialog stays
            // responsive while the help file opens.
            System.Threading.Thread dh = new System.Threading.Thread(new System.Threading.ThreadStart( DisplayHelp));
            dh.Start();
        }

        /// <summary>
        /// launches the help topic
        /// </summary>
        private void DisplayHelp()
        {
            // Opens the form-properties topic page from the configured help file. No owner window
            // is passed.
            WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath, HelpNavigator.Topic, HelpIndex.FORM_PROPERTIES_TOPIC, "SMT");
        }
            
			
        #endregion

        #region Overriden methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose. The base class is
			// disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion
        
        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.m_buttonClose.Visible = true;
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(584, 344);
			this.m_buttonHelp.Visible = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_listBoxShow
			// 
			this.m_listBoxShow.Size = new System.Drawing.Size(160, 272);
			this.m_listBoxShow.Visible = true;
			this.m_listBoxShow.SelectedIndexChanged += new System.EventHandler(this.m_listBoxShow_SelectedIndexChanged);
			// 
			// m_comboBoxShow
			// 
			this.m_comboBoxShow.ItemHeight = 13;
			this.m_comboBoxShow.Visible = true;
			// 
			// m_groupBoxFormProp
			// 
			this.m_groupBoxFormProp.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.m_dataGridFormProp});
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
			this.m_dataGridFormProp.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_dataGridFormProp.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.m_dataGridFormProp.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.m_dataGridFormProp.CaptionText = "Form Properties shown below";
			this.m_dataGridFormProp.DataMember = "";
			this.m_dataGridFormProp.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_dataGridFormProp.Location = new System.Drawing.Point(16, 24);
			this.m_dataGridFormProp.Name = "m_dataGridFormProp";
			this.m_dataGridFormProp.ReadOnly = true;
			this.m_dataGridFormProp.Size = new System.Drawing.Size(432, 208);
			this.m_dataGridFormProp.TabIndex = 0;
			// 
			// FormPropertiesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 384);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.m_comboBoxShow,
			this.m_buttonClose,
			this.m_buttonHelp,
			this.m_listBoxShow,
			this.m_groupBoxFormProp});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FormPropertiesForm";
			this.Text = "Form Properties";
			this.m_groupBoxFormProp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridFormProp)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
				
	}
}
