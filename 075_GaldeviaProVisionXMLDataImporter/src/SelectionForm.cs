/*
 * Lets the user pick a target table for each imported file's command, or a blank entry to skip it,
 * in a grid bound to the data set's Selection view, and choose whether existing records are
 * deleted. The constructor binds the grid. Load fills each row's combo items from Config and sets
 * the Next and Tables buttons. After that, every committed cell edit re-checks both buttons. The
 * checkbox writes the Override flag on the shared data set, and sorting rebuilds the combo items
 * under a flag that holds back those re-checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdevia.ProVision.XMLDataImporter.Data;
using Galdevia.ProVision.XMLDataImporter.Model;
using Galdevia.ProVision.Common.CommonUI;
using System.Threading;

namespace Galdevia.ProVision.XMLDataImporter
{
    public partial class SelectionForm : Form
    {
        private XMLImportDataSet m_data;

        public SelectionForm(XMLImportDataSet data)
        {
            InitializeComponent();
            m_data = data;
            // Bound before the form is shown: Mono binds the grid's columns only to a source that
            // has its data by then.
            m_bindingSource.DataSource = m_data.Selection.DefaultView;
            // Starts true to match the checkbox, which the designer sets to checked; the two stay
            // in step only through the CheckedChanged handler.
            m_data.Override = true;
        }

        // Helper methods
        #region HelperMethods
        // If all files are with no table, disable Next button
        private void EnableNext()
        {
            // Next is enabled as soon as any row has a non-empty table, so a grid with no rows, or
            // with every row blank, leaves it disabled.
            bool bTablePresent = false;

            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                if (!String.IsNullOrEmpty((string)row.Cells["Table"].Value.ToString()))
                {
                    bTablePresent = true;
                    break;
                }
            }

            m_buttonNext.Enabled = bTablePresent;
        }

        // If no changes needed with Tables - disable the action
        private void EnableTables()
        {
            // Tables is enabled only when pressing it would change at least one row.
            bool bChanges = false;

            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                string sCurrentTable = row.Cells["Table"].Value.ToString();
                bool bCurrentNull = String.IsNullOrEmpty(sCurrentTable);
                string sDefaultTable = Config.DefaultTable((string)row.Cells["Command"].Value.ToString(), m_data.Type);
                bool bDefaultNull = String.IsNullOrEmpty(sDefaultTable);
                // Are there any nulls?
                if (bCurrentNull != bDefaultNull)
                {
                    bChanges = true;
                    break;
                }
                // When both are non-empty, they must match exactly; current "X" and default "X"
                // count as no change.
                if (bCurrentNull == false && bDefaultNull == false)
                {
                    if (sDefaultTable != sCurrentTable)
                    {
                        bChanges = true;
                        break;
                    }
                }
            }

            m_buttonTables.Enabled = bChanges;
        }
        #endregion

        // Event handlers
        #region WindowsEventHandlers
        protected virtual void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, Config.HelpPath,
                                         HelpNavigator.Topic, Config.HelpMainSection + "/" + Config.HelpSelectTopic,
                                         Config.ToolName);
        }

        // Form's event handlers
        private void SelectionForm_Load(object sender, System.EventArgs e)
        {
            // Grid rows exist only once the source is bound (in the constructor), so the combo
            // items are filled here.
            // Populate cell's combobox
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["Table"];
                string[] sTables = Config.SupportedTables((string)row.Cells["Command"].Value.ToString(), m_data.Type);
                object[] o = new object[sTables.Length + 1];
                for (int i = 0; i < sTables.Length; i++)
                    o[i] = sTables[i];
                // The appended blank item lets the user choose to skip a row, and it is what the
                // None and sort paths assign.
                o[sTables.Length] = ""; // Empty entry for "Skip" option
                cell.Items.AddRange(o);
            }
            EnableNext();
            EnableTables();
        }

        // Button's event handlers
        private void m_buttonAll_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                // Each row's table cell takes whatever Config.DefaultCommand returns for that
                // row's command and the data set's type.
                row.Cells["Table"].Value = Config.DefaultCommand(row.Cells["Command"].Value.ToString(), m_data.Type);
            }
        }

        private void m_buttonTables_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                // Each row's table cell is reset to Config.DefaultTable for its command, which is
                // the same value EnableTables compares against.
                row.Cells["Table"].Value = Config.DefaultTable(row.Cells["Command"].Value.ToString(), m_data.Type);
            }
        }

        private void m_buttonNone_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                // Clears every row, which leaves Next disabled once the value-changed checks run.
                row.Cells["Table"].Value = null;
            }
        }

        // DataGridView event handlers
        private void m_dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bChangeEnable)
            {
                EnableNext();
                EnableTables();
            }
        }

        private void m_dataGridView_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            // Committing while the cell is still dirty makes a combo pick raise CellValueChanged
            // at once, so the buttons update before the user leaves the cell.
            if (m_dataGridView.IsCurrentCellDirty)
            {
                m_dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void m_checkBoxDelete_CheckedChanged(object sender, System.EventArgs e)
        {
            m_data.Override = m_checkBoxDelete.Checked;
        }

        private void m_buttonHelp_Click(object sender, System.EventArgs e)
        {
            // DisplayHelp runs on its own thread rather than on the form's UI thread.
            Thread thread = new Thread(new ThreadStart(DisplayHelp));
            thread.Start();
        }

        /// <summary>
        /// Cleared while rows are rebuilt after a sort, so the temporary cell values set then do
        /// not re-run the button checks.
        /// </summary>
        private bool m_bChangeEnable = true;
        private void m_dataGridView_Sorted(object sender, System.EventArgs e)
        {
            // Need to rebuild the ComboBoxes
            m_bChangeEnable = false;
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["Table"];
                // The chosen table is saved before the item list is cleared and restored once the
                // list is rebuilt, so each row keeps its selection.
                string sTable = row.Cells["Table"].Value.ToString();
                row.Cells["Table"].Value = "";
                cell.Items.Clear();
                string[] sTables = Config.SupportedTables((string)row.Cells["Command"].Value.ToString(), m_data.Type);
                object[] o = new object[sTables.Length + 1];
                for (int i = 0; i < sTables.Length; i++)
                {
                    o[i] = sTables[i];
                }
                o[sTables.Length] = ""; // Empty entry for "Skip" option
                cell.Items.AddRange(o);
                row.Cells["Table"].Value = sTable;
            }
            m_bChangeEnable = true;
        }
        #endregion
    }
}
