/*
 * Shows six read-only grids bound to the result dataset's RPVTables, plus the base form's event
 * log grid, and on request builds an Excel report from all seven. The constructor binds the grids
 * and collects them into one array in a fixed order. That array is handed to ExcelReport on the
 * first report click. The report object is kept so later clicks only reopen the saved file.
 */
using System;
using System.Windows.Forms;


using Galdevia.ProVision.Common.CommonDiagramUI;

using Galdevia.ProVision.Common.CommonDiagramData;

using Galdevia.ProVision.ASM_RPV.Data;

using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    public partial class ConfigResultsForm : BaseConfigResultsForm
    {
        private string mConfigpath;
        private ExcelReport m_LogReport = null;
        System.Windows.Forms.DataGrid[] nDataGrid;

        public ConfigResultsForm(RPVDataset dataset, string configpath)
            : base(dataset)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // ExcelReport.SettingData reads grids by position and uses the same position to pick a
            // table from a grid's DataSet. Reordering this array therefore changes which table
            // each report section shows.
            nDataGrid = new DataGrid[] { mGridSipEntity, mGridSipEntityLink
                                ,dataGridAdapConversion
                                ,dataGridDialPattern
                                ,dataGridRoutingPolicy
                                ,dataGridCMRange
                                ,mGridLog};
            mConfigpath = configpath;

            // All six table grids share one DataSource. The table each one shows comes from its
            // DataMember, set in InitializeComponent (for example "SipEntity").
            mGridSipEntity.DataSource = dataset.RPVTables;
            mGridSipEntityLink.DataSource = dataset.RPVTables;
            dataGridAdapConversion.DataSource = dataset.RPVTables;
            dataGridDialPattern.DataSource = dataset.RPVTables;
            dataGridRoutingPolicy.DataSource = dataset.RPVTables;
            dataGridCMRange.DataSource = dataset.RPVTables;
            
            // The log grid is bound to a DataTable, not a DataSet. SettingData casts the
            // DataSource of an "Event Log" section straight to DataTable.
            mGridLog.DataSource = dataset.EventLog;
            // The log's own tab (Mono orders the tabs by the designer's SetChildIndex calls, so it is not TabPages[0] there).
            mGridLog.Parent.Text = "Event Log & Analysis";
        }

        protected override void mViewReportFileButton_Click(object sender, EventArgs e)
        {
            // The first click builds, saves and opens the report.
            if (m_LogReport == null)
            {
                m_LogReport = new ExcelReport("Report", nDataGrid, mConfigpath);
                try
                {
                    m_LogReport.DisplayReport();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not display the Log Report: "
                                    + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Resetting to null makes the next click try a full build again rather than
                    // calling DisplayOnly on a report that may have no saved path.
                    m_LogReport = null;
                }
            }
            else
            {
                // Later clicks reopen the file already saved instead of rebuilding it, so data
                // changed since then does not appear.
                m_LogReport.DisplayOnly();
            }
        }
    }
}
