using System;
using System.Data;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;
using Galdevia.ProVision.TMT.Model;

namespace Galdevia.ProVision.TMT.UI
{
	public partial class BaseOldNewMappingForm
        : Form
    {
        #region Properties
        // The project that this form is currently operating on
        protected TMTProject m_project;

        // This table represents the table in m_Project that this form displays
        protected DataTable m_dataTable;

        // This is the object that is used as a DataSource
        protected BindingSource m_bindingSource;
        #endregion
        #region Methods

        /// <summary>
        /// Constructor for the BaseOldNewMappingForm
        /// </summary>
        /// <param name="project">The project to be operated on</param>
        /// <param name="tableName">The table label to display to the user</param>
        public BaseOldNewMappingForm(TMTProject project, String tableName)
        {
            InitializeComponent();

            // The two designer columns are bound by index below, so generated columns must not be
            // added.
            m_dataGridView.AutoGenerateColumns = false;

            // Initialize private values
            this.m_project = project;
            // tableName must name a table in the project dataset, or the column setup below fails.
            this.m_dataTable = this.m_project.ProjectDS.Tables[tableName];

            // Create the binding source
            this.m_bindingSource = new BindingSource();
            m_bindingSource.DataSource = m_dataTable;

            // Specify the column headers for the table and grid
            m_dataGridView.Columns[0].DataPropertyName = m_dataTable.Columns[0].Caption;
            m_dataGridView.Columns[1].DataPropertyName = m_dataTable.Columns[1].Caption;

            // The grid is bound once its columns name their data (Mono's grid reads the cells then)
            m_dataGridView.DataSource = m_bindingSource;

            m_dataGridView.Columns[0].HeaderText = m_dataTable.Columns[0].ColumnName;
            m_dataGridView.Columns[1].HeaderText = m_dataTable.Columns[1].ColumnName;

            // Set the title of this form appropriately
            this.Text = String.Format(this.Text, tableName);

            // Set the uppercase conversion for slot description headers
            if (tableName == "CircuitPackSlots")
            {
                // Only the CircuitPackSlots table gets padding and upper-casing.
                this.m_dataGridView.CellEndEdit += new DataGridViewCellEventHandler(m_dataGridView_CellEndEdit);
            }
        }


        /// <summary>
        /// Handler to the DataTable.ConstraintException event.  Should be used to
        /// specifically handle the case when the new values are no longer unique, and
        /// print a more descriptive error message.
        /// </summary>
        /// <param name="newColName">Name of the column containing new values</param>
        protected virtual void HandleConstraintException(String newColName)
        {
            WindowHelper.DisplayError("Duplicate values are specified in the {0} column!", newColName);
        }

        /// <summary>
        /// Used to validate the contents of the table before the form is closed
        /// </summary>
        /// <returns>True if the validation was successful</returns>
        protected virtual bool ValidateTable()
        {
            // The base accepts any table. Overrides return false to keep the dialog open.
            return true;
        }
        #endregion
        #region Event handlers
		// Turns off constraint checking while the form is being edited
		private void MappingFormLoadEvent(object sender, System.EventArgs e)
		{
            //NMS-178
            this.m_project.ProjectDS.EnforceConstraints = false;
		}


		// Commits or rolls back the changes when the form gets closed
        protected virtual void MappingFormClosingEvent(object sender, FormClosingEventArgs e)
		{
			// ADK-57 - Do not overwrite .prj file on cancel
			// Make sure there are no data set errors from rejecting changes
			foreach (DataRow row in m_dataTable.GetErrors())
			{
				// Row errors are cleared on every close, OK or Cancel, so no error marks stay on
				// the shared table after the dialog is gone.
				row.ClearErrors();
			}
			m_dataGridView.Refresh();

			// Add new rows to the NewValues table
			if (this.DialogResult == DialogResult.OK)
			{
                //NMS-178
                try
                {
                    this.m_project.ProjectDS.EnforceConstraints = true;
                }
                catch (ConstraintException)
                {
                    // Handle constraint exception
                    this.HandleConstraintException(this.m_dataGridView.Columns[1].HeaderText);
					// Setting EnforceConstraints to true throws when new values are duplicated;
					// cancelling keeps the dialog open so the user can correct them without losing
					// edits.
					e.Cancel = true;
					m_dataGridView.Refresh();
					return;
                }

				// Validate the table
				if (!this.ValidateTable())
				{
					// Constraints are already enforced here, so later edits in a reopened form are
					// checked at once until it is closed.
					e.Cancel = true;
					m_dataGridView.Refresh();
					return;
				}

				// Commit changes to the dataset, don't allow un-rolling the data
                this.m_dataTable.AcceptChanges();

                // Marks the project as changed only after a successful OK.
                this.m_project.Saved = false;
			}
			else
			{
				// Rejects changes since the last call to AcceptChanges()
				m_dataTable.RejectChanges();
				this.m_project.ProjectDS.EnforceConstraints = true;
			}
		}



        /// <summary>
        /// Handler for the CellEndEdit event of the dataGridView object.  
        /// Only from CircuitPackSlots dialog form.
        /// </summary>
        /// <param name="sender">The data grid view object containing
        /// new slot descriptions</param>
        /// <param name="args">Event arguments for this event</param>
        private void m_dataGridView_CellEndEdit(Object sender, DataGridViewCellEventArgs args)
        {
            // Example: "12a" becomes "0012A". PadLeft never truncates, so "ABCDEF" stays six
            // characters.
            String cellValue = this.m_dataGridView[args.ColumnIndex, args.RowIndex].Value.ToString();

            // Right justify, pad with '0'
            cellValue = cellValue.PadLeft(5, '0');
            cellValue = cellValue.ToUpper();

            this.m_dataGridView[args.ColumnIndex, args.RowIndex].Value = cellValue;
        }
        #region Button Methods

        private void m_buttonCopy_Click(object sender, EventArgs e)
        {
            WindowHelper.DataGridViewCopy(m_dataGridView);
        }

        private void m_buttonPaste_Click(object sender, EventArgs e)
        {
            // Suspend the binding so that the new values don't
            // overwrite the old ones before the table knows which is which
            this.m_bindingSource.SuspendBinding();

            // Pasting happens while binding is suspended.
            WindowHelper.DataGridViewPaste(m_dataGridView);

            this.m_bindingSource.ResumeBinding();
        }

		/// <summary>
		/// AcceptChanges is called only on OK, so Reset reverts every edit made since the table was
		/// last accepted.
		/// </summary>
		private void m_buttonReset_Click(object sender, EventArgs e)
		{
			// Rejects changes since the last call to AcceptChanges()
			m_dataTable.RejectChanges();
		}
        #endregion
        #endregion

        private void m_dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling this event replaces the grid's default data-error dialog.
            MessageBox.Show(e.Exception.Message, "Data Entry Error");
        }
    }
}
