/*
 * Lets the user choose saved projects from a list and delete their files, optionally also deleting
 * the ProVision data each one is linked to. Callers must run InitialiseBase after construction so
 * the list is filled and the tool name replaces the {0} placeholders in the title and label. The
 * checkbox sets m_deleteWholeProject, which the OK handler reads to decide whether to resolve and
 * delete the ProVision file first. A project file is deleted only when that step succeeds or is
 * skipped. HasProjectDeleted lets the caller check the outcome afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonUI
{
	public partial class DeleteProjectForm : System.Windows.Forms.Form
    {
		protected const string DELETE_PROJECT_WARNING = "Are you sure you want to delete the selected information?";
		protected const string DELETE_ALL_WARNING = "Are you sure you want to delete the selected information and associated ProVision data?";
		public const string WARNING_MESSAGE = "Cannot delete the associated ProVision data.\nPerhaps it does not exist or is being accessed by ProVision or another application.";
		protected const string CONFIRMATION = "Confirmation";
        protected const string PROVISION_OPEN_WARNING_MESSAGE = "To delete the assocated ProVision project\nyou should close ProVision first.";

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ListView m_listView;
		private System.Windows.Forms.CheckBox m_checkBox;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Button m_okButton;

		protected bool m_deleteWholeProject;
		protected bool m_deleted;

		public DeleteProjectForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Designer text holds {0} placeholders, e.g. "Delete {0} Project" becomes the title with
		/// AbbreviatedToolName substituted.
		/// </summary>
		protected void InitialiseBase()
		{
			PopulateListView();

			this.Text = String.Format(this.Text, AbbreviatedToolName);
			m_label.Text = String.Format(m_label.Text, AbbreviatedToolName);
		}

        [Browsable(false)]
        public bool HasProjectDeleted
        {
            // Set once the OK handler has called DeleteFile on at least one project file.
            get { return m_deleted; }
        }

		private void PopulateListView()
		{
			WindowHelper.PopulateListView(m_listView, ProjectsPath, ProjectExtension);
		}

		protected virtual void m_okButton_Click(object sender, System.EventArgs e)
		{
			// Answering No leaves the form open with the selection unchanged.
			if (MessageBox.Show(
				m_deleteWholeProject ? DELETE_ALL_WARNING : DELETE_PROJECT_WARNING,
                "Translation Migration Tool",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			foreach (int index in m_listView.SelectedIndices)
			{
				string provisionProject = null;

                string name = m_listView.Items[index].Text;
                
                // For example, ProjectsPath "Projects", name "A" and extension ".x" give
                // "Projects\A.x".
                string fullPath = ProjectsPath + "\\" + name + ProjectExtension;

				if (m_deleteWholeProject)
				{
					provisionProject = GetPVProjectPath(fullPath);
				}

				// Stays true when no ProVision path was found, so the project file alone is
				// deleted.
				bool deleted = true;

				if (provisionProject != null && provisionProject.Length > 0)
				{
                    // Checked per item because ProVision may have been opened after the checkbox
                    // was ticked.
                    if (!BaseProject.IsPVNOpened())
                    {
                        if (!BaseConfig.DeleteFile(provisionProject))
                        {
                            MessageBox.Show(WARNING_MESSAGE, "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            deleted = false;
                        }
                    }
                    else
                    {
                        SayMustClosePv();
                        deleted = false;
                    }
				}

				// A failed or blocked ProVision deletion keeps the project file; the loop still
				// continues with the next selected item.
				if (deleted)
				{
					BaseConfig.DeleteFile(fullPath);
					m_deleted = true;
				}
			}

			// Closes after the loop whatever each item's outcome was.
			Close();
		}

		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void m_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Setting Checked back to false raises this event again, and that second pass stores
			// false.
			if (m_checkBox.Checked && BaseProject.IsPVNOpened())
			{
				SayMustClosePv();

				m_checkBox.Checked = false;

			}

			m_deleteWholeProject = m_checkBox.Checked;
		}

		private void m_listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// OK starts disabled in the designer and is enabled only while at least one item is
			// selected.
			m_okButton.Enabled = m_listView.SelectedItems.Count > 0;
		}

		//This method is to display a warning message box.
		protected void SayMustClosePv()
		{
            MessageBox.Show("You must close ProVision before deleting associated ProVision data.", "Warning", 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is released only on explicit disposal; base disposal runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
            this.m_listView = new System.Windows.Forms.ListView();
            this.m_checkBox = new System.Windows.Forms.CheckBox();
            this.m_label = new System.Windows.Forms.Label();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_listView
            // 
            this.m_listView.AllowColumnReorder = true;
            this.m_listView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listView.HideSelection = false;
            this.m_listView.Location = new System.Drawing.Point(20, 49);
            this.m_listView.Name = "m_listView";
            this.m_listView.Size = new System.Drawing.Size(441, 227);
            this.m_listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listView.TabIndex = 1;
            this.m_listView.View = System.Windows.Forms.View.List;
            this.m_listView.SelectedIndexChanged += new System.EventHandler(this.m_listView_SelectedIndexChanged);
            // 
            // m_checkBox
            // 
            this.m_checkBox.Location = new System.Drawing.Point(20, 296);
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.Size = new System.Drawing.Size(441, 40);
            this.m_checkBox.TabIndex = 2;
            this.m_checkBox.Text = "&Also delete associated ProVision data";
            this.m_checkBox.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            // 
            // m_label
            // 
            this.m_label.Location = new System.Drawing.Point(20, 20);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(175, 28);
            this.m_label.TabIndex = 4;
            this.m_label.Text = "Available {0} Projects";
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Location = new System.Drawing.Point(369, 355);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(96, 29);
            this.m_cancelButton.TabIndex = 1;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            this.m_okButton.Enabled = false;
            this.m_okButton.Location = new System.Drawing.Point(256, 355);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(96, 29);
            this.m_okButton.TabIndex = 0;
            this.m_okButton.Text = "OK";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // DeleteProjectForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(481, 402);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_label,
            this.m_listView,
            this.m_okButton,
            this.m_cancelButton,
            this.m_checkBox});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeleteProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Delete {0} Project";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
