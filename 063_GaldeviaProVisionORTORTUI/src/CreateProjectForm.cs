/*
 * Builds a renumbering project from a chosen template, a configuration from the project tree, a
 * name, a description, a platform and the ticked steps. Choosing a template loads its definition
 * into m_definition, which fills the platform list and the step list. An existing project, given
 * as the first argument on load or picked with Open, goes to the notify delegate, and the dialog
 * ends with Cancel. OK validates the input and closes the current project. It then fills
 * ProjectDS, creates the project, records the ticked step positions in a table, saves, notifies
 * and ends with OK. A message with m_msgId brings the dialog forward.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ORT.ORTModel;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.UI;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.ORT.ORTUI
{
    /// <summary>
    /// Creates a renumbering project: a renumbering template, the ProVision configuration it
    /// renumbers, the project name and description, and the template steps to keep. An existing
    /// project (the first argument, or one chosen with Open) is handed to the main form instead.
    /// </summary>
    public class CreateProjectForm : Form
    {
        /// <summary>
        /// Opens an existing project file in the main form.
        /// </summary>
        public delegate void NotifyOpenProject(string fileName);

        #region Instance variables

        /// <summary>
        /// Command-line arguments; only the first is used, on load.
        /// </summary>
        private string[] m_arguments;
        /// <summary>
        /// The shared project: its ProjectDS is filled on OK, and it is created, saved or closed
        /// there.
        /// </summary>
        private ORTProject m_project;
        /// <summary>
        /// Id of the registered message that DefWndProc answers.
        /// </summary>
        private uint m_msgId;
        /// <summary>
        /// Called with a project path, both for an existing project and for one just created.
        /// </summary>
        private NotifyOpenProject m_notifyOpenProject;
        // The definition of the chosen template, whose steps are listed
        private SMTDataset m_definition;

        private System.ComponentModel.IContainer components = null;
        private GroupBox m_groupBoxProjectDetails;
        private Label m_labelTemplate;
        private ComboBox m_comboBoxTemplate;
        private Label m_labelProjectName;
        private TextBox m_textBoxProjectName;
        private Label m_labelPlatform;
        private ComboBox m_comboBoxPlatform;
        private Label m_labelDescription;
        private TextBox m_textBoxDescription;
        private GroupBox m_groupBoxSelectConfig;
        private TreeView m_treeViewProjects;
        private GroupBox m_groupBoxSteps;
        private CheckedListBox m_checkedListBoxSteps;
        private Button m_buttonOpen;
        private Button m_buttonOK;
        private Button m_buttonCancel;
        private Button m_buttonHelp;

        #endregion

        #region Constructors

        public CreateProjectForm(string[] args, BaseProject project, uint msgId, NotifyOpenProject notifyOpenProject)
        {
            InitializeComponent();

            m_arguments = args;
            // The cast throws if the caller passes any other BaseProject type.
            m_project = (ORTProject)project;
            m_msgId = msgId;
            m_notifyOpenProject = notifyOpenProject;

            // Selecting a template lists its platforms and steps.
            WindowHelper.PopulateComboBox(m_comboBoxTemplate, ORTConfig.ORTRenumberingPath, ORTConfig.ORT_RENUMBERING_EXT);
            // m_project must be assigned before this point, because setting SelectedIndex raises
            // SelectedIndexChanged, which loads the first template through m_project.
            if (m_comboBoxTemplate.Items.Count > 0)
            {
                m_comboBoxTemplate.SelectedIndex = 0;
            }

            WindowHelper.PopulateTreeView(m_treeViewProjects);
        }

        #endregion

        /// <summary>
        /// A message with the id registered for the program comes from a second instance: this
        /// dialog, which stands for the hidden main form, comes to the front.
        /// </summary>
        protected override void DefWndProc(ref Message msg)
        {
            if (msg.Msg == m_msgId)
            {
                WindowHelper.ActivateWind(this);
            }
            else
            {
                base.DefWndProc(ref msg);
            }
        }

        #region Event handlers

        /// <summary>
        /// A project given as the first argument is opened at once.
        /// </summary>
        private void CreateProjectForm_Load(object sender, EventArgs e)
        {
            // The extension test uses a case-sensitive ==, so the argument's extension must match
            // ORT_PROJECT_EXT exactly. Load runs after the constructor, so the lists are already
            // filled even when the dialog then closes.
            if (m_arguments != null && m_arguments.Length > 0 && Path.GetExtension(m_arguments[0]) == ORTConfig.ORT_PROJECT_EXT)
            {
                OpenExistingProject(m_arguments[0]);
            }
        }

        private void m_comboBoxTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both lists are cleared first, so a template that fails to load leaves them empty.
            m_comboBoxPlatform.Items.Clear();
            m_checkedListBoxSteps.Items.Clear();
            try
            {
                // A new dataset is made for each choice, so steps of an earlier template never mix
                // in.
                m_definition = new SMTDataset();
                m_project.LoadDefinition(m_comboBoxTemplate.SelectedItem.ToString(), m_definition);
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                return;
            }

            foreach (SMTDataset.SourcePlatformsRow platform in m_definition.SourcePlatforms)
            {
                m_comboBoxPlatform.Items.Add(platform.Platform);
            }
            if (m_comboBoxPlatform.Items.Count > 0)
            {
                // The first source platform is the default.
                m_comboBoxPlatform.SelectedIndex = 0;
            }

            // Every step is kept unless it is unticked.
            foreach (SMTDataset.StepsRow step in m_definition.Steps)
            {
                // Each item is added ticked. Its position in the list equals the step's row
                // position in m_definition.Steps, which is what OK stores.
                m_checkedListBoxSteps.Items.Add(string.Format("{0}: {1}", step.Topic, step.Step), true);
            }
        }

        /// <summary>
        /// Only configurations can be chosen.
        /// </summary>
        private void m_treeViewProjects_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Only configuration nodes can be selected. OK relies on this when it reads the switch
            // from node.Parent and the project from node.Parent.Parent.
            e.Cancel = (e.Node.ImageIndex != (int)TreeImage.Configuration);
        }

        private void m_buttonOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = ORTConfig.ORTProjectsPath;
            dialog.Filter = string.Format("ORT Project Files (*{0})|*{0}", ORTConfig.ORT_PROJECT_EXT);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                OpenExistingProject(dialog.FileName);
            }
        }

        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            // The name is trimmed before it is validated and used in the file path.
            string name = m_textBoxProjectName.Text.Trim();
            TreeNode node = m_treeViewProjects.SelectedNode;

            if (!WindowHelper.ValidateProjectName(name))
            {
                return;
            }
            if (m_comboBoxTemplate.SelectedItem == null || node == null || m_checkedListBoxSteps.CheckedIndices.Count == 0)
            {
                WindowHelper.DisplayError("Please select a renumbering definition, a ProVision configuration and at least one step.");
                return;
            }

            string template = m_comboBoxTemplate.SelectedItem.ToString();
            string projectPath = Path.Combine(ORTConfig.ORTProjectsPath, name + ORTConfig.ORT_PROJECT_EXT);
            // Both calls short-circuit. Unless CanProcessProject answers Yes, the current project
            // is not closed. If Close returns false, nothing is created.
            if (SMTWindowHelper.CanProcessProject(projectPath) != DialogResult.Yes || !m_project.Close())
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The project: the template, the one switch config it renumbers, from the tree's
                // project, switch and configuration nodes.
                SMTProjectDataset ds = m_project.ProjectDS;
                // The properties row is added before the switch row, because the switch row links
                // to ProjectProperties[0]. That index is this row only when the table was empty.
                // Enum.Format with "g" writes the member name, for example "DeviceRenumber".
                ds.ProjectProperties.AddProjectPropertiesRow(template, name,
                    Enum.Format(typeof(ProjectType), ProjectType.DeviceRenumber, "g"),
                    m_textBoxDescription.Text, (int)UpgradePaths.UpgradePaths_IN_PLACE, null);
                // Convert.ToString turns a null platform selection into an empty string instead of
                // throwing.
                ds.Switches.AddSwitchesRow(node.Parent.Text, node.Text,
                    SMTConfig.GetConfigPath(node.Parent.Parent.Text, node.Parent.Text, node.Text),
                    Convert.ToString(m_comboBoxPlatform.SelectedItem),
                    Enum.Format(typeof(SwitchType), SwitchType.SwitchType_SE_M_1, "g"),
                    node.Parent.Parent.Text,
                    SMTWindowHelper.GetSwtichCMVersion(node.Parent.Parent.Text, node.Parent.Text),
                    ds.ProjectProperties[0]);

                // Create runs only after both rows are in ProjectDS.
                m_project.Create(template, projectPath);

                // The chosen steps, by their number in the template, are kept with the project;
                // the main form opens it with those steps and their topics only.
                DataTable selectedSteps = ds.Tables[ORTConfig.SELECTED_STEP_TABLE];
                if (selectedSteps == null)
                {
                    // The table is added with its one int column only when the dataset lacks it;
                    // otherwise rows are appended to the existing table.
                    selectedSteps = ds.Tables.Add(ORTConfig.SELECTED_STEP_TABLE);
                    selectedSteps.Columns.Add(ORTConfig.STEP_NO_COL, typeof(int));
                }
                // CheckedIndices holds list positions. For example, ticking the first and third
                // steps stores 0 and 2.
                foreach (int step in m_checkedListBoxSteps.CheckedIndices)
                {
                    selectedSteps.Rows.Add(step);
                }
                // The project is saved before the delegate is called, so the main form opens the
                // saved file.
                m_project.Save(true);
                m_notifyOpenProject(projectPath);

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure the project is closed with false and the dialog stays open for
                // another try. The cursor is reset on both paths below.
                m_project.Close(false);
                WindowHelper.DisplayError(ex.Message);
            }
            Cursor.Current = Cursors.Default;
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Help opens from a new thread, so the click handler returns without waiting for it.
            Thread helpThread = new Thread(new ThreadStart(DisplayHelp));
            helpThread.Start();
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, ORTConfig.ORTHelpPath, HelpNavigator.Topic, ORTConfig.CREATE_PROJECT_HELP, "ORT");
        }

        #endregion

        private void OpenExistingProject(string fileName)
        {
            m_notifyOpenProject(fileName);
            // Cancel rather than OK closes the dialog after an existing project is handed on.
            DialogResult = DialogResult.Cancel;
        }

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
            this.m_labelTemplate = new System.Windows.Forms.Label();
            this.m_comboBoxTemplate = new System.Windows.Forms.ComboBox();
            this.m_labelProjectName = new System.Windows.Forms.Label();
            this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
            this.m_labelPlatform = new System.Windows.Forms.Label();
            this.m_comboBoxPlatform = new System.Windows.Forms.ComboBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_groupBoxSelectConfig = new System.Windows.Forms.GroupBox();
            this.m_treeViewProjects = new System.Windows.Forms.TreeView();
            this.m_groupBoxSteps = new System.Windows.Forms.GroupBox();
            this.m_checkedListBoxSteps = new System.Windows.Forms.CheckedListBox();
            this.m_buttonOpen = new System.Windows.Forms.Button();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_groupBoxProjectDetails.SuspendLayout();
            this.m_groupBoxSelectConfig.SuspendLayout();
            this.m_groupBoxSteps.SuspendLayout();
            this.SuspendLayout();
            //
            // m_groupBoxProjectDetails
            //
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelTemplate);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxTemplate);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelPlatform);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxPlatform);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
            this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
            this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
            this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(496, 200);
            this.m_groupBoxProjectDetails.Text = "Project details";
            //
            // m_labelTemplate
            //
            this.m_labelTemplate.Location = new System.Drawing.Point(13, 29);
            this.m_labelTemplate.Size = new System.Drawing.Size(118, 20);
            this.m_labelTemplate.Text = "Renumbering definition:";
            //
            // m_comboBoxTemplate
            //
            this.m_comboBoxTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxTemplate.Location = new System.Drawing.Point(137, 26);
            this.m_comboBoxTemplate.Name = "m_comboBoxTemplate";
            this.m_comboBoxTemplate.Size = new System.Drawing.Size(288, 21);
            this.m_comboBoxTemplate.TabIndex = 0;
            this.m_comboBoxTemplate.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxTemplate_SelectedIndexChanged);
            //
            // m_labelProjectName
            //
            this.m_labelProjectName.Location = new System.Drawing.Point(13, 62);
            this.m_labelProjectName.Size = new System.Drawing.Size(118, 20);
            this.m_labelProjectName.Text = "Project name:";
            //
            // m_textBoxProjectName
            //
            this.m_textBoxProjectName.Location = new System.Drawing.Point(137, 59);
            this.m_textBoxProjectName.MaxLength = 38;
            this.m_textBoxProjectName.Name = "m_textBoxProjectName";
            this.m_textBoxProjectName.Size = new System.Drawing.Size(288, 20);
            this.m_textBoxProjectName.TabIndex = 1;
            //
            // m_labelPlatform
            //
            this.m_labelPlatform.Location = new System.Drawing.Point(13, 95);
            this.m_labelPlatform.Size = new System.Drawing.Size(118, 20);
            this.m_labelPlatform.Text = "Platform:";
            //
            // m_comboBoxPlatform
            //
            this.m_comboBoxPlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxPlatform.Location = new System.Drawing.Point(137, 92);
            this.m_comboBoxPlatform.Name = "m_comboBoxPlatform";
            this.m_comboBoxPlatform.Size = new System.Drawing.Size(288, 21);
            this.m_comboBoxPlatform.TabIndex = 2;
            //
            // m_labelDescription
            //
            this.m_labelDescription.Location = new System.Drawing.Point(13, 128);
            this.m_labelDescription.Size = new System.Drawing.Size(118, 20);
            this.m_labelDescription.Text = "Description:";
            //
            // m_textBoxDescription
            //
            this.m_textBoxDescription.Location = new System.Drawing.Point(137, 125);
            this.m_textBoxDescription.Multiline = true;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(288, 64);
            this.m_textBoxDescription.TabIndex = 3;
            //
            // m_groupBoxSelectConfig
            //
            this.m_groupBoxSelectConfig.Controls.Add(this.m_treeViewProjects);
            this.m_groupBoxSelectConfig.Location = new System.Drawing.Point(16, 224);
            this.m_groupBoxSelectConfig.Size = new System.Drawing.Size(240, 224);
            this.m_groupBoxSelectConfig.Text = "Select ProVision configuration";
            //
            // m_treeViewProjects
            //
            this.m_treeViewProjects.Location = new System.Drawing.Point(13, 24);
            this.m_treeViewProjects.Name = "m_treeViewProjects";
            this.m_treeViewProjects.Size = new System.Drawing.Size(214, 186);
            this.m_treeViewProjects.TabIndex = 4;
            this.m_treeViewProjects.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewProjects_BeforeSelect);
            //
            // m_groupBoxSteps
            //
            this.m_groupBoxSteps.Controls.Add(this.m_checkedListBoxSteps);
            this.m_groupBoxSteps.Location = new System.Drawing.Point(272, 224);
            this.m_groupBoxSteps.Size = new System.Drawing.Size(240, 224);
            this.m_groupBoxSteps.Text = "Select steps";
            //
            // m_checkedListBoxSteps
            //
            this.m_checkedListBoxSteps.CheckOnClick = true;
            this.m_checkedListBoxSteps.Location = new System.Drawing.Point(13, 24);
            this.m_checkedListBoxSteps.Name = "m_checkedListBoxSteps";
            this.m_checkedListBoxSteps.Size = new System.Drawing.Size(214, 184);
            this.m_checkedListBoxSteps.TabIndex = 5;
            //
            // m_buttonOpen
            //
            this.m_buttonOpen.Location = new System.Drawing.Point(16, 464);
            this.m_buttonOpen.Name = "m_buttonOpen";
            this.m_buttonOpen.Size = new System.Drawing.Size(75, 24);
            this.m_buttonOpen.TabIndex = 6;
            this.m_buttonOpen.Text = "Open...";
            this.m_buttonOpen.Click += new System.EventHandler(this.m_buttonOpen_Click);
            //
            // m_buttonOK
            //
            this.m_buttonOK.Location = new System.Drawing.Point(272, 464);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
            this.m_buttonOK.TabIndex = 7;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            //
            // m_buttonCancel
            //
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(355, 464);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.m_buttonCancel.TabIndex = 8;
            this.m_buttonCancel.Text = "Cancel";
            //
            // m_buttonHelp
            //
            this.m_buttonHelp.Location = new System.Drawing.Point(437, 464);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
            this.m_buttonHelp.TabIndex = 9;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            //
            // CreateProjectForm
            //
            this.AcceptButton = this.m_buttonOK;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(528, 504);
            this.Controls.Add(this.m_groupBoxProjectDetails);
            this.Controls.Add(this.m_groupBoxSelectConfig);
            this.Controls.Add(this.m_groupBoxSteps);
            this.Controls.Add(this.m_buttonOpen);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateProjectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create New Renumbering Project";
            this.Load += new System.EventHandler(this.CreateProjectForm_Load);
            this.m_groupBoxProjectDetails.ResumeLayout(false);
            this.m_groupBoxProjectDetails.PerformLayout();
            this.m_groupBoxSelectConfig.ResumeLayout(false);
            this.m_groupBoxSteps.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
