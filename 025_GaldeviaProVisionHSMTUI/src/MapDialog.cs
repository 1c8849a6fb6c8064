using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.HSMT.Data;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.HSMT.UI
{
    /// <summary>
    /// Assigns the SIP models of the target CM to the H.323 stations (and the SIP users' domain);
    /// Next asks where and how the stations are written (OptionForm).
    /// </summary>
    public partial class MapDialog : Form
    {
        #region private members

        private const string MODEL_NAME_COL = "Name";
        private HSMTDataSet mData;
        private readonly HSMTConfig mConfig;

        #endregion

        public MapDialog()
        {
            InitializeComponent();
        }

        public MapDialog(HSMTDataSet data)
        {
            InitializeComponent();
            mData = data;
            mConfig = HSMTConfig.Instance;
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

            //load the data; the grid is bound once its source has the data (Mono binds no column before)
            mStationBindingSource.DataSource = mData.Station;
            m_dataGridView.DataSource = mStationBindingSource;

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
        /// At least one station needs a model; then the table options are asked for.
        /// </summary>
        private void m_buttonNext_Click(object sender, EventArgs e)
        {
            m_dataGridView.EndEdit();
            bool bcheck = false;
            foreach (DataRow row in mData.Station.Rows)
            {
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

            using (OptionForm options = new OptionForm())
            {
                if (options.ShowDialog(this) == DialogResult.OK)
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpSelectionTopic, mConfig.ToolName);
        }

        #endregion
    }
}
