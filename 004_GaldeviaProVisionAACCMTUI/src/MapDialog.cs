using System;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.AACCMT.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.AACCMT.UI
{
    public partial class MapDialog : Form
    {
        #region private members

        private const string MODEL_NAME_COL = "Name";
        private const int MODEL_COL = 2;
        private const int EXT_COL = 0;
        private const string NAME_COL_SKIP = "SkipMe";
        private AACCDataSet mData;
        private readonly AACCMTConfig mConfig;
        private bool m_SIPloading;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MapDialog"/> class.
        /// </summary>
        public MapDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MapDialog"/> class.
        /// </summary>
        /// <param name="data">The _data.</param>
        public MapDialog(AACCDataSet data)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            mData = data;
            mConfig = AACCMTConfig.Instance;

            // In these two tasks the model picker is hidden and Next stays off until a row is
            // selected by Select All or a selection change.
            if (mConfig.Task == AACCMTConfig.TASK.Check ||
                mConfig.Task == AACCMTConfig.TASK.Load)
            {
                mColModel.Visible = false;
                mComboLabel.Visible = false;
                m_comboBoxModel.Visible = false;
                m_buttonAssign.Visible = false;
                m_buttonNext.Enabled = false;
                if (mConfig.Task == AACCMTConfig.TASK.Load)
                    m_SIPloading = true;
            }
        }

        /// <summary>
        /// Map_s the dialog_ load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void MapDialog_Load(object sender, EventArgs e)
        {
            // DisplayMember and ValueMember are both Name, so SelectedValue is the model name
            // string.
            m_comboBoxModel.DataSource = mData.Model;
            m_comboBoxModel.DisplayMember = MODEL_NAME_COL;
            m_comboBoxModel.ValueMember = MODEL_NAME_COL;
            //cell template data for the model column
            mColModel.DataSource = mData.Model;
            mColModel.DisplayMember = MODEL_NAME_COL;
            mColModel.ValueMember = MODEL_NAME_COL;

            //load the data
            mStationBindingSource.DataSource = mData.Station;
            // Mono fills and writes the cells of a grid already shown only when the grid is bound again.
            m_dataGridView.DataSource = null;
            m_dataGridView.DataSource = mStationBindingSource;

            // With no models there is nothing to assign, so Assign is turned off.
            if (mData.Model.Count == 0)
            {
                m_buttonAssign.Enabled = false;
            }

            // The SIP options are hidden in the designer and shown only here; the name flag starts from
            // the button checked there. The grid is made read-only so row selection is the only input.
            if (m_SIPloading)
            {
                mData.SIPnameArrange = m_FLradioButton.Checked;
                m_FLradioButton.Visible = true;
                m_LFradioButton.Visible = true;
                m_CMNamegroupBox.Visible = true;
                m_loginIDgroupBox.Visible = true;
                m_loginIDcheckBox1.Visible = true;
                m_loginIDcheckBox2.Visible = true;
                m_loginIDtextBox.Visible = true;
                mColExtension.ReadOnly = true;
                mColName.ReadOnly = true;
                mColModel.ReadOnly = true;
            }
        }

        #region event functions

        /// <summary>
        /// m_buttonAssign Click Handler
        /// Assign the selected model to all selected rows
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_buttonAssignClick(object sender, EventArgs e)
        {
            var modelName = m_comboBoxModel.SelectedValue.ToString();

            //do not proceed if the Model is blank
            if (string.IsNullOrEmpty(modelName))
            {
                WindowHelper.DisplayError("Model is blank");
                return;
            }

            //get the collection of selected rows
            DataGridViewSelectedRowCollection selectedRowCollection = m_dataGridView.SelectedRows;
            //if nothing is selected then show error message and return
            //otherwise process selected rows
            if (selectedRowCollection.Count == 0)
            {
                MessageBox.Show(@"Cannot Assign." + "\n" + @"No rows selected.", @"Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
            else
            {
                foreach (DataGridViewRow row in selectedRowCollection)
                {
                    // MODEL_COL is the index of mColModel in the designer's column order.
                    // Reordering the columns breaks this write.
                    row.Cells[MODEL_COL].Value = modelName;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the m_buttonSelectAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_buttonSelectAll_Click(object sender, EventArgs e)
        {
            m_dataGridView.SelectAll();
            if (mConfig.Task == AACCMTConfig.TASK.Check ||
                mConfig.Task == AACCMTConfig.TASK.Load)
            {
                m_buttonNext.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the m_buttonDeselectAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_buttonDeselectAll_Click(object sender, EventArgs e)
        {
            m_dataGridView.ClearSelection();
            //disable next on deselect
            if (mConfig.Task == AACCMTConfig.TASK.Check ||
                mConfig.Task == AACCMTConfig.TASK.Load)
            {
                m_buttonNext.Enabled = false;
            }
        }

        private void m_LFradioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Runs when the last-first button is checked or unchecked, so the flag follows the pair.
            mData.SIPnameArrange = !m_LFradioButton.Checked;
        }

        /// <summary>
        /// Boxes 1 and 2 behave as a pair where checking one unchecks the other. Both may be left
        /// unchecked.
        /// </summary>
        private void m_loginIDcheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loginIDcheckBox1.Checked)
            {
                m_loginIDtextBox.Enabled = false;
                mData.SIPloginID = "";
                // Unchecking box 2 runs its handler, whose else branch also disables the text box
                // and clears SIPloginID.
                m_loginIDcheckBox2.Checked = false;
            }
        }

        private void m_loginIDcheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loginIDcheckBox2.Checked)
            {
                m_loginIDtextBox.Enabled = true;
                // Unchecking box 1 runs its handler, which does nothing when unchecked.
                m_loginIDcheckBox1.Checked = false;

            }
            else
            {
                m_loginIDtextBox.Enabled = false;
                mData.SIPloginID = "";
            }
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on its own thread, not the UI thread, so this handler returns at
            // once.
            var thread = new Thread(DisplayHelp);
            thread.Start();
        }

        private void m_buttonNext_Click(object sender, EventArgs e)
        {
            // For MERGE and CONVERT, at least one row in the whole Station table must have a
            // model, whatever is selected. An empty table always blocks Next.
            if (mConfig.Task == AACCMTConfig.TASK.Create ||
                mConfig.Task == AACCMTConfig.TASK.Modify)
            {
                bool bcheck = false;
                foreach (DataRow row in mData.Station.Rows)
                {
                    // A DBNull model gives an empty string here, so it counts as unassigned.
                    if (!string.IsNullOrEmpty(row["Model"].ToString()))
                    {
                        bcheck = true;
                        break;
                    }
                }

                if (!bcheck)
                {
                    MessageBox.Show(@"Cannot continue." + "\n" + @"No model has been assigned.", @"Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            if (mConfig.Task == AACCMTConfig.TASK.Check ||
                mConfig.Task == AACCMTConfig.TASK.Load)
            {
                //get the collection of selected rows
                DataGridViewSelectedRowCollection selectedRowCollection = m_dataGridView.SelectedRows;
                switch (mConfig.Task)
                {
                    case AACCMTConfig.TASK.Load:
                        //Set a 'LoadMe' value in Model col for all selected rows;  Works without displaying ModelCol
                        foreach (DataGridViewRow row in selectedRowCollection)
                        {
                            // mColModel is hidden in this task, but the cell still writes through
                            // to the bound Model field of the row.
                            row.Cells[MODEL_COL].Value = "Load_Me";
                        }

                        // If neither box is checked, no login setting is stored and the dialog
                        // still closes with OK.
                        if (m_loginIDcheckBox1.Checked)
                        { //set flag indicating ExtensionNumber will be used
                            mData.SIPappendExt = true;
                        }
                        else if (m_loginIDcheckBox2.Checked)
                        { //check for valid entry
                            if (m_loginIDtextBox.TextLength == 0)
                            {
                                MessageBox.Show(@"Cannot continue." + "\n A LoginID is required.", @"Error",
                                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                // The return leaves SIPloginID unset.
                                DialogResult = DialogResult.None;
                                return;
                            }
                            // The text box caps this at 16 characters.
                            mData.SIPloginID = m_loginIDtextBox.Text;
                        }
                        break;
                    case AACCMTConfig.TASK.Check:
                        foreach (DataGridViewRow row in selectedRowCollection)
                        {
                            // Check_Me marks the selected rows for ASSIGNMODEL in place of a real
                            // model name.
                            row.Cells[MODEL_COL].Value = "Check_Me";
                        }
                        break;
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the m_dataGridView control.
        /// For Check_me, collect only selected user information.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (mConfig.Task == AACCMTConfig.TASK.Check ||
                mConfig.Task == AACCMTConfig.TASK.Load)
            {
                // A selection change only ever enables Next. Deselect All is what disables it.
                if (m_dataGridView.SelectedRows.Count > 0)
                {
                    m_buttonNext.Enabled = true;
                }
            }
        }

        private void DisplayHelp()
        {
            // The help topic is HelpMainSection and HelpbyRadio joined by a slash, opened with no
            // parent control.
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpbyRadio, mConfig.ToolName);
        }

        #endregion
    }
}
