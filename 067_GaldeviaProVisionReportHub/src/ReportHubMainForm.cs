/*
 * Main window of the report hub: the user picks a report from a combo box, picks either a
 * configuration node in a tree or input files on disk, can edit report details, and then runs the
 * report. Load builds the ReportHubAdapter, which supplies report names, descriptions, capability
 * flags and device types. SetReportDetails then sets the panels, the OK state and the tree
 * contents for the chosen report. All choices are gathered in one DetailsData instance, which is
 * handed to the Details dialogs and to the report runner. OK copies the current inputs into it,
 * gets the matching runner from ReportFactory, and runs it.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ReportHub.Data;
using Galdevia.ProVision.ReportHub.Model;
using System.Collections.Generic;

namespace Galdevia.ProVision.ReportHub
{
    public class ReportHubMainForm : System.Windows.Forms.Form
    {
        #region Member Variables
        /// <summary>
        /// Holds every choice made on this form; the properties below, the Details dialogs and each
        /// report runner all read or write this same instance.
        /// </summary>
        private DetailsData m_detailsData = new DetailsData();
        private Config mConfig = new Config();
        /// <summary>
        /// Stays null until ReportHubMainForm_Load runs, so SetReportDetails and
        /// GetReportDeviceTypes must not run for a non-multi-grid report before Load.
        /// </summary>
        private ReportHubAdapter m_xmlAdapter = null;
        /// <summary>
        /// Subkey names passed to ReportHubBase.SetSubKeyValue and GetSubKeyValue, so that the last
        /// chosen CSV, SIP phone and mapping paths are refilled the next time an IPO report is
        /// selected.
        /// </summary>
        public string RegKeyCsvFile = "Csv_File_Location";
        public string RegKeySipPhoneFile = "SipPhone_File_Location";
        public string RegKeyMappingFile = "Mapping_File_Location";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mPanelReport;
        private System.Windows.Forms.Label mLabelReportDesc;
        private System.Windows.Forms.ComboBox mComboBoxReport;
        private System.Windows.Forms.Panel mPanelButtons;
        private System.Windows.Forms.Button mButtonOK;
        private System.Windows.Forms.Button mButtonCancel;
        private System.Windows.Forms.Button mButtonHelp;
        private System.Windows.Forms.Button mButtonDetails;
        private System.Windows.Forms.Panel mPanelConfig;
        private System.Windows.Forms.TreeView m_treeViewConfigs;
        private System.Windows.Forms.Label mLabelConfig;
        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.GroupBox m_groupBoxReport;
        #endregion
        private System.Windows.Forms.GroupBox mPanelBrowse;
        private System.Windows.Forms.Button m_buttonBrowse;
        private System.Windows.Forms.TextBox m_textBoxFile;
        private System.Windows.Forms.Button m_buttonBrowsePhoneFile;
        private System.Windows.Forms.Label label_SIPPhoneRegistrationFile;
        private System.Windows.Forms.Label label_IPOConfigFile;
        private System.Windows.Forms.GroupBox mPanelMapping;
        private System.Windows.Forms.Label label_mappingFile;
        private System.Windows.Forms.Button m_buttonBrowseMappingFile;
        private System.Windows.Forms.TextBox m_textBoxMappingFile;
        private System.Windows.Forms.GroupBox mPanelPhone;
        private System.Windows.Forms.TextBox m_textBoxPhoneFile;

        #region Properties

        /// <summary>
        /// Each property below only forwards to the same member of m_detailsData and stores nothing
        /// on the form.
        /// </summary>
        public bool CoverPage
        {
            get { return m_detailsData.CoverPage; }
            set { m_detailsData.CoverPage = value; }
        }

        public Dictionary<string, string> Attributes
        {
            get { return m_detailsData.Attributes; }
            set { m_detailsData.Attributes = value; }
        }

        public bool CoverPageLast
        {
            get { return m_detailsData.CoverPageLast; }
            set { m_detailsData.CoverPageLast = value; }
        }

        public string ReportName
        {
            get { return m_detailsData.ReportName; }
            set { m_detailsData.ReportName = value; }
        }

        public string ReportType
        {
            get { return m_detailsData.ReportType; }
            set { m_detailsData.ReportType = value; }
        }

        public string CustomerName
        {
            get { return m_detailsData.CustomerName; }
            set { m_detailsData.CustomerName = value; }
        }

        public string Note
        {
            get { return m_detailsData.Note; }
            set { m_detailsData.Note = value; }
        }
        private System.Windows.Forms.GroupBox mPanelIpoConfig;

        #endregion

        public ReportHubMainForm()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// The adapter reads report definitions under Config.DataPath\ReportHub, and the licence
        /// check result is passed into it. Any parsing errors it collects are shown once, but the
        /// form still loads with whatever reports it returned.
        /// </summary>
        private void ReportHubMainForm_Load(object sender, System.EventArgs e)
        {
            string path = System.IO.Path.Combine(Config.DataPath, "ReportHub");
            PVNValidation.ILicense license = new PVNValidation.LicenseClass();
            bool licensed = license.IsLicensed("ACO Migration Tool");
            m_xmlAdapter = new ReportHubAdapter(path, licensed);

            List<string> reports = m_xmlAdapter.Reports();
            string parsingErrors = m_xmlAdapter.GetParsingErrors();
            if (!string.IsNullOrEmpty(parsingErrors))
            {
                System.Windows.Forms.MessageBox.Show(parsingErrors, "Parsing Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            //put the multi grid report first
            mComboBoxReport.Items.Add(DetailsData.MULTI_GRID_REPORT);

            foreach (string report in reports)
            {
                mComboBoxReport.Items.Add(report);
            }

            // Index 0 is always the multi-grid entry, because it is added before the adapter's
            // reports, so the form opens with that report selected.
            mComboBoxReport.SelectedIndex = 0;
            SetReportDetails(DetailsData.MULTI_GRID_REPORT);
        }

        /// <summary>
        /// The ACOMT user helper report has its own dialog. When it is confirmed, the cover page is
        /// turned off and customer name and note are cleared, and only the report name and
        /// attributes come from that dialog. CoverPageLast is left as it was. Any other report
        /// copies all five cover and text fields from DetailsForm. Cancelling either dialog leaves
        /// the details unchanged.
        /// </summary>
        private void mButtonDetails_Click(object sender, System.EventArgs e)
        {
            if (ReportType == DetailsData.ACOMT_USER_HELPER_REPORT)
            {
                AcomtDetailsForm dialog = new AcomtDetailsForm(m_detailsData, mConfig);
                dialog.ShowDialog();
                if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    CoverPage = false;
                    ReportName = dialog.ReportName;
                    CustomerName = "";
                    Note = "";
                    Attributes = dialog.Attributes;
                }
            }
            else
            {
                DetailsForm dialog = new DetailsForm(m_detailsData, mConfig);
                dialog.ShowDialog();
                if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    CoverPage = dialog.CoverPage;
                    CoverPageLast = dialog.CoverPageLast;
                    ReportName = dialog.ReportName;
                    CustomerName = dialog.CustomerName;
                    Note = dialog.Note;
                }
            }
        }


        #endregion

        /// <summary>
        /// The selected path is written to the registry key whether or not the dialog was
        /// confirmed. On cancel, the current text box value is stored again. Setting the text
        /// raises TextChanged, which re-checks the OK button.
        /// </summary>
        private void mBrowseButton_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog csvOpenDialog = new System.Windows.Forms.OpenFileDialog();
            csvOpenDialog.Title = "Open IPO Config CSV file";
            csvOpenDialog.Filter = "CSV files (*.csv)|*.csv";

            if (csvOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_textBoxFile.Text = csvOpenDialog.FileName;
            }
            ReportHubBase.SetSubKeyValue(RegKeyCsvFile, m_textBoxFile.Text);
        }


        private void mBrowseButtonPhone_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog txtOpenDialog = new System.Windows.Forms.OpenFileDialog();
            txtOpenDialog.Title = "Open SIP Phone Registration file";
            txtOpenDialog.Filter = "Text files (*.txt)|*.txt";

            if (txtOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_textBoxPhoneFile.Text = txtOpenDialog.FileName;
            }

            ReportHubBase.SetSubKeyValue(RegKeySipPhoneFile, m_textBoxPhoneFile.Text);

        }

        private void mBrowseButtonMapping_Click(object sender, System.EventArgs e)
        {

            System.Windows.Forms.OpenFileDialog txtOpenDialog = new System.Windows.Forms.OpenFileDialog();
            txtOpenDialog.Title = "Open Mapping file";
            txtOpenDialog.Filter = "Text files (*.txt)|*.txt";

            if (txtOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_textBoxMappingFile.Text = txtOpenDialog.FileName;
            }
            ReportHubBase.SetSubKeyValue(RegKeyMappingFile, m_textBoxMappingFile.Text);
        }
        /// <summary>
        /// mButtonCancel also has DialogResult set to Cancel, so it closes the form both through
        /// this handler and when the form is shown modally.
        /// </summary>
        private void mButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Cancelling here blocks the selection of every node except the one kind of node the
        /// current report accepts. Folders and other node types cannot be picked.
        /// </summary>
        private void m_treeViewConfigs_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            if (ReportType == DetailsData.MIMETO_REPORT)
            {
                // Only nodes with image index 26 ("notes.ico" in m_imageList) can be selected for
                // the MIMETO report. Selecting any other node is cancelled, so AfterSelect never
                // fires for it and OK stays disabled.
                e.Cancel = (e.Node.ImageIndex != WindowHelper.MIMETO_DEVICE_IMAGE);
            }
            else
            {
                // All reports other than MIMETO accept only nodes that show
                // WindowHelper.CONFIG_IMAGE.
                e.Cancel = (e.Node.ImageIndex != WindowHelper.CONFIG_IMAGE);
            }
        }

        /// <summary>
        /// Only runs for nodes that BeforeSelect allowed, so any selection that gets this far
        /// enables OK. Nothing here disables OK again.
        /// </summary>
        private void m_treeViewConfigs_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            mButtonOK.Enabled = true;
        }

        /// <summary>
        /// Shared TextChanged handler for the CSV, SIP phone and mapping text boxes. The CSV file
        /// must always exist, and each of the two optional files must also exist only when its box
        /// is not empty. Example: CSV exists, phone box holds "a.txt" which does not exist, mapping
        /// box is empty: the second branch runs and OK becomes disabled. The check reads the boxes
        /// even when their panels are hidden.
        /// </summary>
        private void m_textBoxFile_TextChanged(object sender, System.EventArgs e)
        {
            // if both empty
            if (m_textBoxPhoneFile.Text == "" && m_textBoxMappingFile.Text == "")
            {
                mButtonOK.Enabled = System.IO.File.Exists(m_textBoxFile.Text);
            }
            // if either one empty
            else if (m_textBoxPhoneFile.Text != "" && m_textBoxMappingFile.Text == "")
            {
                mButtonOK.Enabled = System.IO.File.Exists(m_textBoxFile.Text) && System.IO.File.Exists(m_textBoxPhoneFile.Text);
            }
            else if (m_textBoxPhoneFile.Text == "" && m_textBoxMappingFile.Text != "")
            {
                mButtonOK.Enabled = System.IO.File.Exists(m_textBoxFile.Text) && System.IO.File.Exists(m_textBoxMappingFile.Text);
            }
            // if both non empty
            else
            {
                mButtonOK.Enabled = System.IO.File.Exists(m_textBoxFile.Text) && System.IO.File.Exists(m_textBoxPhoneFile.Text) && System.IO.File.Exists(m_textBoxMappingFile.Text);
            }

        }

        /// <summary>
        /// For the five IPO reports the input paths come from the text boxes. The mapping path is
        /// copied only for the four IPO reports that show the mapping panel. The plain IPO report's
        /// MappingFile keeps whatever value it had before.
        /// </summary>
        private void mButtonOK_Click(object sender, System.EventArgs e)
        {
            if (ReportType == DetailsData.IPO_Config_REPORT ||
                ReportType == DetailsData.IPO_CONFIG_REPORT_AURA_ATHENA ||
                ReportType == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION ||
                ReportType == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER ||
                ReportType == DetailsData.IPO_CONFIG_REPORT_AEC_PL)
            {
                m_detailsData.CsvFile = m_textBoxFile.Text;
                m_detailsData.TextFile = m_textBoxPhoneFile.Text;
                if (ReportType == DetailsData.IPO_CONFIG_REPORT_AURA_ATHENA ||
                    ReportType == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION ||
                    ReportType == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER ||
                    ReportType == DetailsData.IPO_CONFIG_REPORT_AEC_PL)
                {
                    m_detailsData.MappingFile = m_textBoxMappingFile.Text;
                }
            }
            // The config is read from the tree for every report, including IPO reports whose tree
            // panel is hidden. The MIMETO report reads the node text, matching its own tree
            // population.
            if (ReportType == DetailsData.MIMETO_REPORT)
            {
                m_detailsData.Config = WindowHelper.GetText(m_treeViewConfigs);
            }
            else
            {
                m_detailsData.Config = WindowHelper.GetConfigAny(m_treeViewConfigs);
            }
            // If building the runner throws, the full exception text is shown and nothing runs.
            ReportRunner reportRunner = null;
            try
            {
                reportRunner = ReportFactory();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString(), "Parsing Errors", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // When the runner reports that it cannot run, MakeItRun gets one chance to prepare it.
            // A false result stops here without calling RunReport.
            if (!reportRunner.CanRun())
            {
                if (!reportRunner.MakeItRun())
                    return;
            }
            reportRunner.RunReport();
        }

        /// <summary>
        /// The item text is also the report type, so the value passed here drives every per-report
        /// branch in SetReportDetails, ReportFactory and the OK handler.
        /// </summary>
        private void mComboBoxReport_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetReportDetails(mComboBoxReport.SelectedItem.ToString());
        }

        /// <summary>
        /// DisplayHelp runs on a new thread, so the handler returns at once instead of waiting on
        /// the help call.
        /// </summary>
        private void mButtonHelp_Click(object sender, System.EventArgs e)
        {
            new Thread(new ThreadStart(DisplayHelp)).Start();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Returning true marks F1 as handled so it goes no further. Every other key takes the
            // normal WinForms path through the base class.
            if (keyData == System.Windows.Forms.Keys.F1)
            {
                new Thread(new ThreadStart(DisplayHelp)).Start();
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// The multi-grid report is the only one with a fixed list of twelve file extensions. Every
        /// other report gets its device types from the adapter, which needs Load to have run first.
        /// </summary>
        private string[] GetReportDeviceTypes(string sReport)
        {
            string[] argParameterTypes = null;
            if (sReport == DetailsData.MULTI_GRID_REPORT)
            {
                argParameterTypes = new string[] {".smi", ".swi", ".vai", ".fai", ".cai", ".sai", ".sgi", ".csi", ".wfi", ".oli", ".aci", ".ami"};
            }
            else
            {
                argParameterTypes = m_xmlAdapter.GetDeviceTypes(sReport);
            }
            return argParameterTypes;
        }

        /// <summary>
        /// Exact name matches are checked first, in this order. The CS1K prefix test comes after
        /// them, so any ReportType that starts with CS1K_PREFIX and does not equal an earlier
        /// constant gets CS1KReportRunner. A name that matches nothing gets the base ReportRunner.
        /// Each runner is built from the same DetailsData, Config and adapter.
        /// </summary>
        private ReportRunner ReportFactory()
        {
            if (ReportType == DetailsData.MULTI_GRID_REPORT)
            {
                return (new MultiGridReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.BUTTONS_REPORT)
            {
                return (new ButtonsReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.AGENT_SKILL_REPORT)
            {
                return (new AgentSkillReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.VECTOR_SCANNING_REPORT)
            {
                return (new VectorScanningReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.VDN_USAGE_BY_VECTOR_REPORT)
            {
                return (new VDNByVectorReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.ANNOUNCEMENTS_IN_VECTORS_REPORT)
            {
                return (new AnnouncementsInVectorsReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.VARIABLES_IN_VECTORS_REPORT)
            {
                return (new VariablesInVectorsReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.BUTTON_PARAMETER_PLACEHOLDER_REPORT)
            {
                return (new ButtonParameterPlaceholderReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.EXTENSION_USAGE_REPORT)
            {
                return (new ExtensionUsageReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType.StartsWith(DetailsData.CS1K_PREFIX))
            {
                return (new CS1KReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.ACOMT_USER_HELPER_REPORT)
            {
                return (new AcomtUsersReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.MIMETO_REPORT)
            {
                return (new MIMETOReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.IPO_Config_REPORT)
            {
                return (new IPOConfigReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.IPO_CONFIG_REPORT_AURA_ATHENA)
            {
                return (new IPOConfigAuraAthenaReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION)
            {
                return (new IPOConfigHuntGroupCreationReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER)
            {
                return (new IPOConfigHuntGroupCreateMemberReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
            else if (ReportType == DetailsData.IPO_CONFIG_REPORT_AEC_PL)
            {
                return (new IPOConfigAECPL(m_detailsData, mConfig, m_xmlAdapter));
            }
            else
            {
                return (new ReportRunner(m_detailsData, mConfig, m_xmlAdapter));
            }
        }

        /// <summary>
        /// Name and type are both set to the combo text, so a new report selection overwrites any
        /// report name entered in the Details dialog. The panels start in their default layout,
        /// with the tree shown, the file panels hidden and OK disabled. The IPO branch below
        /// changes that layout.
        /// </summary>
        private void SetReportDetails(string sReport)
        {
            ReportName = sReport;
            ReportType = sReport;
            mPanelMapping.Hide();
            mPanelBrowse.Hide();
            mPanelConfig.Show();
            mButtonOK.Enabled = false;
            // The multi-grid report has no adapter entry, so its description is fixed here and
            // both the note and customer name fields are allowed. Every other report takes these
            // values from the adapter.
            if (sReport != DetailsData.MULTI_GRID_REPORT)
            {
                mLabelReportDesc.Text = m_xmlAdapter.GetDescription(sReport);
                m_detailsData.CanNote = m_xmlAdapter.CanNote(ReportType);
                m_detailsData.CanCustomerName = m_xmlAdapter.CanCustomerName(ReportType);
            }
            else
            {
                string sDescMultiGrid = "Select multiple ProVision grids and put them into an Excel file. Please note that not all grids are available for this report.";
                mLabelReportDesc.Text = sDescMultiGrid;
                m_detailsData.CanNote = true;
                m_detailsData.CanCustomerName = true;
            }
            if (sReport == DetailsData.IPO_Config_REPORT ||
                sReport == DetailsData.IPO_CONFIG_REPORT_AURA_ATHENA ||
                sReport == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION ||
                sReport == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER ||
                sReport == DetailsData.IPO_CONFIG_REPORT_AEC_PL
                )
            {
                // The IPO reports replace the tree with file inputs. Clearing the three boxes and
                // then loading the stored paths raises TextChanged each time the text changes, so
                // OK can be enabled at once when the stored files still exist.
                mPanelConfig.Hide();
                mPanelBrowse.Show();
                mPanelPhone.Show();
                m_textBoxMappingFile.Text = "";
                m_textBoxPhoneFile.Text = "";
                m_textBoxFile.Text = "";
                // Four of the five IPO reports also take a mapping file. The two hunt group
                // reports hide the phone panel, but the phone box is still filled from the
                // registry below.
                if (sReport == DetailsData.IPO_CONFIG_REPORT_AURA_ATHENA ||
                    sReport == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION ||
                    sReport == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER ||
                    sReport == DetailsData.IPO_CONFIG_REPORT_AEC_PL)
                {
                    mPanelMapping.Show();
                }
                if (sReport == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATION ||
                    sReport == DetailsData.IPO_CONFIG_REPORT_HUNTGROUP_CREATE_MEMBER)
                {
                    mPanelPhone.Hide();
                }
                m_textBoxFile.Text = ReportHubBase.GetSubKeyValue(RegKeyCsvFile);
                m_textBoxPhoneFile.Text = ReportHubBase.GetSubKeyValue(RegKeySipPhoneFile);
                m_textBoxMappingFile.Text = ReportHubBase.GetSubKeyValue(RegKeyMappingFile);
            }
            // The tree is rebuilt for every report, IPO ones included, and the device types it
            // uses come from GetReportDeviceTypes.
            if (sReport == DetailsData.MIMETO_REPORT)
            {
                // The MIMETO report uses its own tree population. This pairs with the image index 26
                // rule in BeforeSelect and with GetText in the OK handler.
                WindowHelper.PopulateMIMETOTreeView(m_treeViewConfigs, GetReportDeviceTypes(ReportType));
            }
            else
            {
                WindowHelper.PopulateTreeView(m_treeViewConfigs, GetReportDeviceTypes(ReportType));
            }
        }

        /// <summary>
        /// The help topic path is formed as main section, a slash, then main topic, all read from
        /// mConfig. This method runs on the thread started by the Help button or F1.
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, System.Windows.Forms.HelpNavigator.Topic,
                                         mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic,
                                         mConfig.ToolName);
        }

        private void label_RegularExpression_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer's component container, which owns the image list, before the base
        /// form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportHubMainForm));
            this.mPanelReport = new System.Windows.Forms.Panel();
            this.mLabelReportDesc = new System.Windows.Forms.Label();
            this.mComboBoxReport = new System.Windows.Forms.ComboBox();
            this.m_groupBoxReport = new System.Windows.Forms.GroupBox();
            this.mPanelButtons = new System.Windows.Forms.Panel();
            this.mButtonOK = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mButtonHelp = new System.Windows.Forms.Button();
            this.mButtonDetails = new System.Windows.Forms.Button();
            this.mPanelConfig = new System.Windows.Forms.Panel();
            this.mLabelConfig = new System.Windows.Forms.Label();
            this.m_treeViewConfigs = new System.Windows.Forms.TreeView();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.mPanelBrowse = new System.Windows.Forms.GroupBox();
            this.mPanelIpoConfig = new System.Windows.Forms.GroupBox();
            this.m_textBoxFile = new System.Windows.Forms.TextBox();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.label_IPOConfigFile = new System.Windows.Forms.Label();
            this.mPanelPhone = new System.Windows.Forms.GroupBox();
            this.m_textBoxPhoneFile = new System.Windows.Forms.TextBox();
            this.m_buttonBrowsePhoneFile = new System.Windows.Forms.Button();
            this.label_SIPPhoneRegistrationFile = new System.Windows.Forms.Label();
            this.mPanelMapping = new System.Windows.Forms.GroupBox();
            this.label_mappingFile = new System.Windows.Forms.Label();
            this.m_buttonBrowseMappingFile = new System.Windows.Forms.Button();
            this.m_textBoxMappingFile = new System.Windows.Forms.TextBox();
            this.mPanelReport.SuspendLayout();
            this.mPanelButtons.SuspendLayout();
            this.mPanelConfig.SuspendLayout();
            this.mPanelBrowse.SuspendLayout();
            this.mPanelIpoConfig.SuspendLayout();
            this.mPanelPhone.SuspendLayout();
            this.mPanelMapping.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanelReport
            // 
            this.mPanelReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelReport.Controls.Add(this.mLabelReportDesc);
            this.mPanelReport.Controls.Add(this.mComboBoxReport);
            this.mPanelReport.Controls.Add(this.m_groupBoxReport);
            this.mPanelReport.Location = new System.Drawing.Point(0, 1);
            this.mPanelReport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mPanelReport.Name = "mPanelReport";
            this.mPanelReport.Size = new System.Drawing.Size(639, 174);
            this.mPanelReport.TabIndex = 0;
            // 
            // mLabelReportDesc
            // 
            this.mLabelReportDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabelReportDesc.Location = new System.Drawing.Point(45, 74);
            this.mLabelReportDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mLabelReportDesc.Name = "mLabelReportDesc";
            this.mLabelReportDesc.Size = new System.Drawing.Size(550, 74);
            this.mLabelReportDesc.TabIndex = 2;
            this.mLabelReportDesc.Text = "Report Description goes here....";
            // 
            // mComboBoxReport
            // 
            this.mComboBoxReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mComboBoxReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboBoxReport.FormattingEnabled = true;
            this.mComboBoxReport.Location = new System.Drawing.Point(45, 38);
            this.mComboBoxReport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mComboBoxReport.Name = "mComboBoxReport";
            this.mComboBoxReport.Size = new System.Drawing.Size(548, 28);
            this.mComboBoxReport.TabIndex = 1;
            this.mComboBoxReport.SelectedIndexChanged += new System.EventHandler(this.mComboBoxReport_SelectedIndexChanged);
            // 
            // m_groupBoxReport
            // 
            this.m_groupBoxReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBoxReport.Location = new System.Drawing.Point(18, 11);
            this.m_groupBoxReport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_groupBoxReport.Name = "m_groupBoxReport";
            this.m_groupBoxReport.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_groupBoxReport.Size = new System.Drawing.Size(603, 159);
            this.m_groupBoxReport.TabIndex = 0;
            this.m_groupBoxReport.TabStop = false;
            this.m_groupBoxReport.Text = "&Report";
            // 
            // mPanelButtons
            // 
            this.mPanelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelButtons.Controls.Add(this.mButtonOK);
            this.mPanelButtons.Controls.Add(this.mButtonCancel);
            this.mPanelButtons.Controls.Add(this.mButtonHelp);
            this.mPanelButtons.Location = new System.Drawing.Point(228, 632);
            this.mPanelButtons.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mPanelButtons.Name = "mPanelButtons";
            this.mPanelButtons.Size = new System.Drawing.Size(411, 88);
            this.mPanelButtons.TabIndex = 3;
            // 
            // mButtonOK
            // 
            this.mButtonOK.Enabled = false;
            this.mButtonOK.Location = new System.Drawing.Point(37, 34);
            this.mButtonOK.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.Size = new System.Drawing.Size(112, 35);
            this.mButtonOK.TabIndex = 0;
            this.mButtonOK.Text = "OK";
            this.mButtonOK.UseVisualStyleBackColor = true;
            this.mButtonOK.Click += new System.EventHandler(this.mButtonOK_Click);
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(159, 34);
            this.mButtonCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(112, 35);
            this.mButtonCancel.TabIndex = 1;
            this.mButtonCancel.Text = "C&lose";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.mButtonCancel_Click);
            // 
            // mButtonHelp
            // 
            this.mButtonHelp.Location = new System.Drawing.Point(280, 34);
            this.mButtonHelp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mButtonHelp.Name = "mButtonHelp";
            this.mButtonHelp.Size = new System.Drawing.Size(112, 35);
            this.mButtonHelp.TabIndex = 2;
            this.mButtonHelp.Text = "Help";
            this.mButtonHelp.UseVisualStyleBackColor = true;
            this.mButtonHelp.Click += new System.EventHandler(this.mButtonHelp_Click);
            // 
            // mButtonDetails
            // 
            this.mButtonDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mButtonDetails.Location = new System.Drawing.Point(24, 666);
            this.mButtonDetails.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mButtonDetails.Name = "mButtonDetails";
            this.mButtonDetails.Size = new System.Drawing.Size(112, 35);
            this.mButtonDetails.TabIndex = 2;
            this.mButtonDetails.Text = "&Details";
            this.mButtonDetails.UseVisualStyleBackColor = true;
            this.mButtonDetails.Click += new System.EventHandler(this.mButtonDetails_Click);
            // 
            // mPanelConfig
            // 
            this.mPanelConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelConfig.Controls.Add(this.mLabelConfig);
            this.mPanelConfig.Controls.Add(this.m_treeViewConfigs);
            this.mPanelConfig.Location = new System.Drawing.Point(0, 154);
            this.mPanelConfig.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mPanelConfig.Name = "mPanelConfig";
            this.mPanelConfig.Size = new System.Drawing.Size(639, 483);
            this.mPanelConfig.TabIndex = 1;
            // 
            // mLabelConfig
            // 
            this.mLabelConfig.AutoSize = true;
            this.mLabelConfig.Location = new System.Drawing.Point(19, 5);
            this.mLabelConfig.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mLabelConfig.Name = "mLabelConfig";
            this.mLabelConfig.Size = new System.Drawing.Size(59, 20);
            this.mLabelConfig.TabIndex = 0;
            this.mLabelConfig.Text = "&Config:";
            // 
            // m_treeViewConfigs
            // 
            this.m_treeViewConfigs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_treeViewConfigs.HideSelection = false;
            this.m_treeViewConfigs.ImageIndex = 0;
            this.m_treeViewConfigs.ImageList = this.m_imageList;
            this.m_treeViewConfigs.Location = new System.Drawing.Point(24, 29);
            this.m_treeViewConfigs.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_treeViewConfigs.Name = "m_treeViewConfigs";
            this.m_treeViewConfigs.SelectedImageIndex = 0;
            this.m_treeViewConfigs.Size = new System.Drawing.Size(595, 453);
            this.m_treeViewConfigs.TabIndex = 1;
            this.m_treeViewConfigs.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewConfigs_BeforeSelect);
            this.m_treeViewConfigs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewConfigs_AfterSelect);
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "ProjectFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(1, "ProjectFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(2, "SwitchFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(3, "SwitchFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(4, "ConfigFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(5, "ConfigFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(6, "FormAudixFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(7, "FormAudixFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(8, "MmsFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(9, "MmsFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(10, "ASM_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(11, "ASM_OPEN.ico");
            this.m_imageList.Images.SetKeyName(12, "CCS_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(13, "CCS_OPEN.ico");
            this.m_imageList.Images.SetKeyName(14, "CMS_ CLOSED.ico");
            this.m_imageList.Images.SetKeyName(15, "CMS_OPENED.ico");
            this.m_imageList.Images.SetKeyName(16, "SlsGateway_Closed.ico");
            this.m_imageList.Images.SetKeyName(17, "SlsGateway_Opened.ico");
            this.m_imageList.Images.SetKeyName(18, "Cs1kFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(19, "Cs1kFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(20, "LinuxShellFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(21, "LinuxShellFolderOpened.ico");
            this.m_imageList.Images.SetKeyName(22, "CustomerClosed.ico");
            this.m_imageList.Images.SetKeyName(23, "CustomerOpen.ico");
            this.m_imageList.Images.SetKeyName(24, "OLCLOSED.ico");
            this.m_imageList.Images.SetKeyName(25, "OLOPEN.ico");
            this.m_imageList.Images.SetKeyName(26, "notes.ico");
            // 
            // mPanelBrowse
            // 
            this.mPanelBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelBrowse.Controls.Add(this.mPanelIpoConfig);
            this.mPanelBrowse.Controls.Add(this.mPanelPhone);
            this.mPanelBrowse.Controls.Add(this.mPanelMapping);
            this.mPanelBrowse.Location = new System.Drawing.Point(18, 184);
            this.mPanelBrowse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelBrowse.Name = "mPanelBrowse";
            this.mPanelBrowse.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelBrowse.Size = new System.Drawing.Size(603, 473);
            this.mPanelBrowse.TabIndex = 4;
            this.mPanelBrowse.TabStop = false;
            this.mPanelBrowse.Text = "Input Files";
            // 
            // mPanelIpoConfig
            // 
            this.mPanelIpoConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelIpoConfig.Controls.Add(this.m_textBoxFile);
            this.mPanelIpoConfig.Controls.Add(this.m_buttonBrowse);
            this.mPanelIpoConfig.Controls.Add(this.label_IPOConfigFile);
            this.mPanelIpoConfig.Location = new System.Drawing.Point(10, 60);
            this.mPanelIpoConfig.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelIpoConfig.Name = "mPanelIpoConfig";
            this.mPanelIpoConfig.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelIpoConfig.Size = new System.Drawing.Size(587, 94);
            this.mPanelIpoConfig.TabIndex = 7;
            this.mPanelIpoConfig.TabStop = false;
            // 
            // m_textBoxFile
            // 
            this.m_textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxFile.Location = new System.Drawing.Point(13, 44);
            this.m_textBoxFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_textBoxFile.Name = "m_textBoxFile";
            this.m_textBoxFile.Size = new System.Drawing.Size(465, 26);
            this.m_textBoxFile.TabIndex = 0;
            this.m_textBoxFile.TextChanged += new System.EventHandler(this.m_textBoxFile_TextChanged);
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBrowse.Location = new System.Drawing.Point(496, 40);
            this.m_buttonBrowse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(84, 35);
            this.m_buttonBrowse.TabIndex = 1;
            this.m_buttonBrowse.Text = "&Browse...";
            this.m_buttonBrowse.UseVisualStyleBackColor = true;
            this.m_buttonBrowse.Click += new System.EventHandler(this.mBrowseButton_Click);
            // 
            // label_IPOConfigFile
            // 
            this.label_IPOConfigFile.AutoSize = true;
            this.label_IPOConfigFile.Location = new System.Drawing.Point(9, 20);
            this.label_IPOConfigFile.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label_IPOConfigFile.Name = "label_IPOConfigFile";
            this.label_IPOConfigFile.Size = new System.Drawing.Size(118, 20);
            this.label_IPOConfigFile.TabIndex = 4;
            this.label_IPOConfigFile.Text = "IPO Config file :";
            this.label_IPOConfigFile.Click += new System.EventHandler(this.label_RegularExpression_Click);
            // 
            // mPanelPhone
            // 
            this.mPanelPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelPhone.Controls.Add(this.m_textBoxPhoneFile);
            this.mPanelPhone.Controls.Add(this.m_buttonBrowsePhoneFile);
            this.mPanelPhone.Controls.Add(this.label_SIPPhoneRegistrationFile);
            this.mPanelPhone.Location = new System.Drawing.Point(8, 169);
            this.mPanelPhone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelPhone.Name = "mPanelPhone";
            this.mPanelPhone.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelPhone.Size = new System.Drawing.Size(587, 94);
            this.mPanelPhone.TabIndex = 6;
            this.mPanelPhone.TabStop = false;
            // 
            // m_textBoxPhoneFile
            // 
            this.m_textBoxPhoneFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxPhoneFile.Location = new System.Drawing.Point(13, 47);
            this.m_textBoxPhoneFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_textBoxPhoneFile.Name = "m_textBoxPhoneFile";
            this.m_textBoxPhoneFile.Size = new System.Drawing.Size(467, 26);
            this.m_textBoxPhoneFile.TabIndex = 2;
            this.m_textBoxPhoneFile.TextChanged += new System.EventHandler(this.m_textBoxFile_TextChanged);
            // 
            // m_buttonBrowsePhoneFile
            // 
            this.m_buttonBrowsePhoneFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBrowsePhoneFile.Location = new System.Drawing.Point(496, 43);
            this.m_buttonBrowsePhoneFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_buttonBrowsePhoneFile.Name = "m_buttonBrowsePhoneFile";
            this.m_buttonBrowsePhoneFile.Size = new System.Drawing.Size(84, 35);
            this.m_buttonBrowsePhoneFile.TabIndex = 3;
            this.m_buttonBrowsePhoneFile.Text = "&Browse...";
            this.m_buttonBrowsePhoneFile.UseVisualStyleBackColor = true;
            this.m_buttonBrowsePhoneFile.Click += new System.EventHandler(this.mBrowseButtonPhone_Click);
            // 
            // label_SIPPhoneRegistrationFile
            // 
            this.label_SIPPhoneRegistrationFile.AutoSize = true;
            this.label_SIPPhoneRegistrationFile.Location = new System.Drawing.Point(9, 23);
            this.label_SIPPhoneRegistrationFile.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label_SIPPhoneRegistrationFile.Name = "label_SIPPhoneRegistrationFile";
            this.label_SIPPhoneRegistrationFile.Size = new System.Drawing.Size(277, 20);
            this.label_SIPPhoneRegistrationFile.TabIndex = 5;
            this.label_SIPPhoneRegistrationFile.Text = "SIP Phone Registration file (optional) :";
            this.label_SIPPhoneRegistrationFile.UseWaitCursor = true;
            // 
            // mPanelMapping
            // 
            this.mPanelMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanelMapping.Controls.Add(this.label_mappingFile);
            this.mPanelMapping.Controls.Add(this.m_buttonBrowseMappingFile);
            this.mPanelMapping.Controls.Add(this.m_textBoxMappingFile);
            this.mPanelMapping.Location = new System.Drawing.Point(10, 271);
            this.mPanelMapping.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelMapping.Name = "mPanelMapping";
            this.mPanelMapping.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mPanelMapping.Size = new System.Drawing.Size(587, 100);
            this.mPanelMapping.TabIndex = 5;
            this.mPanelMapping.TabStop = false;
            // 
            // label_mappingFile
            // 
            this.label_mappingFile.AutoSize = true;
            this.label_mappingFile.Location = new System.Drawing.Point(9, 23);
            this.label_mappingFile.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label_mappingFile.Name = "label_mappingFile";
            this.label_mappingFile.Size = new System.Drawing.Size(172, 20);
            this.label_mappingFile.TabIndex = 4;
            this.label_mappingFile.Text = "Mapping file (optional) :";
            // 
            // m_buttonBrowseMappingFile
            // 
            this.m_buttonBrowseMappingFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBrowseMappingFile.Location = new System.Drawing.Point(497, 43);
            this.m_buttonBrowseMappingFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_buttonBrowseMappingFile.Name = "m_buttonBrowseMappingFile";
            this.m_buttonBrowseMappingFile.Size = new System.Drawing.Size(84, 35);
            this.m_buttonBrowseMappingFile.TabIndex = 1;
            this.m_buttonBrowseMappingFile.Text = "&Browse...";
            this.m_buttonBrowseMappingFile.UseVisualStyleBackColor = true;
            this.m_buttonBrowseMappingFile.Click += new System.EventHandler(this.mBrowseButtonMapping_Click);
            // 
            // m_textBoxMappingFile
            // 
            this.m_textBoxMappingFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxMappingFile.Location = new System.Drawing.Point(11, 47);
            this.m_textBoxMappingFile.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_textBoxMappingFile.Name = "m_textBoxMappingFile";
            this.m_textBoxMappingFile.Size = new System.Drawing.Size(467, 26);
            this.m_textBoxMappingFile.TabIndex = 0;
            this.m_textBoxMappingFile.TextChanged += new System.EventHandler(this.m_textBoxFile_TextChanged);
            // 
            // ReportHubMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 720);
            this.Controls.Add(this.mPanelBrowse);
            this.Controls.Add(this.mPanelConfig);
            this.Controls.Add(this.mButtonDetails);
            this.Controls.Add(this.mPanelButtons);
            this.Controls.Add(this.mPanelReport);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(653, 751);
            this.Name = "ReportHubMainForm";
            this.Text = "Report Hub";
            this.Load += new System.EventHandler(this.ReportHubMainForm_Load);
            this.mPanelReport.ResumeLayout(false);
            this.mPanelButtons.ResumeLayout(false);
            this.mPanelConfig.ResumeLayout(false);
            this.mPanelConfig.PerformLayout();
            this.mPanelBrowse.ResumeLayout(false);
            this.mPanelIpoConfig.ResumeLayout(false);
            this.mPanelIpoConfig.PerformLayout();
            this.mPanelPhone.ResumeLayout(false);
            this.mPanelPhone.PerformLayout();
            this.mPanelMapping.ResumeLayout(false);
            this.mPanelMapping.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
