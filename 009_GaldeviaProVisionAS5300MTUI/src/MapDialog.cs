using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.AS5300MT.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.AS5300MT.UI
{
    /// <summary>
    /// Assigns the SIP models of the CM config to the AS5300 users of the domain.
    /// </summary>
    public partial class MapDialog : Form
    {
        #region private members

        private const string MODEL_NAME_COL = "Name";
        private AS5300DataSet mData;
        private readonly AS5300MTConfig mConfig;

        #endregion

        public MapDialog()
        {
            InitializeComponent();
        }

        public MapDialog(AS5300DataSet data, string domain)
        {
            InitializeComponent();
            mData = data;
            mConfig = AS5300MTConfig.Instance;
            m_labelSelectSP.Text = "A&ssign SIP models to the users of domain " + domain;
        }

        private void MapDialog_Load(object sender, EventArgs e)
        {
            // DisplayMember and ValueMember are both Name, so SelectedValue is the model name.
            m_comboBoxModel.DataSource = mData.Model;
            m_comboBoxModel.DisplayMember = MODEL_NAME_COL;
            m_comboBoxModel.ValueMember = MODEL_NAME_COL;
            //cell template data for the model column
            mColModel.DataSource = mData.Model;
            mColModel.DisplayMember = MODEL_NAME_COL;
            mColModel.ValueMember = MODEL_NAME_COL;

            //load the data
            mStationBindingSource.DataSource = mData.Station;

            // With no models there is nothing to assign.
            if (mData.Model.Count == 0)
            {
                m_buttonAssign.Enabled = false;
            }
        }

        #region event functions

        /// <summary>
        /// Assigns the selected model to all selected rows.
        /// </summary>
        private void m_buttonAssignClick(object sender, EventArgs e)
        {
            var modelName = m_comboBoxModel.SelectedValue.ToString();

            //do not proceed if the Model is blank
            if (string.IsNullOrEmpty(modelName))
            {
                WindowHelper.DisplayError("Model is blank");
                return;
            }

            DataGridViewSelectedRowCollection selectedRowCollection = m_dataGridView.SelectedRows;
            if (selectedRowCollection.Count == 0)
            {
                MessageBox.Show(@"Cannot Assign." + "\n" + @"No rows selected.", @"Error", MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
            else
            {
                foreach (DataGridViewRow row in selectedRowCollection)
                {
                    // The bound station row takes the model; a cell's value is not written back.
                    DataRowView station = (DataRowView)row.DataBoundItem;
                    station["Model"] = modelName;
                    station.EndEdit();
                }
            }
        }

        private void m_buttonSelectAll_Click(object sender, EventArgs e)
        {
            m_dataGridView.SelectAll();
        }

        private void m_buttonDeselectAll_Click(object sender, EventArgs e)
        {
            m_dataGridView.ClearSelection();
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            var thread = new Thread(DisplayHelp);
            thread.Start();
        }

        /// <summary>
        /// At least one user needs a model.
        /// </summary>
        private void m_buttonNext_Click(object sender, EventArgs e)
        {
            m_dataGridView.EndEdit();
            foreach (DataRow row in mData.Station.Rows)
            {
                if (!string.IsNullOrEmpty(row["Model"].ToString()))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
            }

            MessageBox.Show(@"Cannot continue." + "\n" + @"No model has been assigned.", @"Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
            DialogResult = DialogResult.None;
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpSelectionTopic, mConfig.ToolName);
        }

        #endregion
    }
}
