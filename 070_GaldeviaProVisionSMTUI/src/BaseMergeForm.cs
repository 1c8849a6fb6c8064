/*
 * Windows Forms dialog base that builds a switch merge project: the user picks a merge definition,
 * names the project, then adds source configurations from the ProVision project tree into a second
 * tree rooted at the new project. m_selectedProjects mirrors that second tree as
 * TreeViewSwitchItem entries, with the target switch kept at index 0 and sources after it in the
 * order added, and most handlers index into it on that basis. Choosing a merge reloads ds and the
 * target platform and version lists, and edits to the name box, combos or target labels are pushed
 * into the buffered switch rows. Next validates, lets the user pick a core switch, then writes
 * property and switch rows into m_project and creates it on disk. Derived forms supply the help
 * action, the source platform check and the project type string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;
using CommonData = Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SMT.UI
{
	public class BaseMergeForm : System.Windows.Forms.Form
	{ 
      /// <summary>
      /// Fixed labels given to the target switch and config nodes and rows when the target is
      /// created; the user can rename both afterwards through the tree.
      /// </summary>
      private const string TARGET_CONFIG = "Target Config";
      private const string TARGET_SWITCH = "Target Switch";
      /// <summary>
      /// Placeholder used for the root node text and config paths while the name box is empty;
      /// ApplyProjectNameChange replaces it once a name is entered.
      /// </summary>
      private const string DEFAULT_PROJECT_NAME = "DEFAULT_PROJECT_NAME";

      /// <summary>
      /// m_buttonNext_Click dereferences m_project without a check, so it must be set before Next
      /// is used.
      /// </summary>
      protected SMTProject m_project;
      /// <summary>
      /// In this class ds is assigned only by PopulatePlatformSoftware, so switch rows can be
      /// created only after a merge has been selected.
      /// </summary>
      protected Galdevia.ProVision.SMT.Data.SMTDataset ds;    
      /// <summary>
      /// Parallel to the right-hand tree: index 0 is the target switch and later entries are
      /// sources. Each item's SwitchName equals its switch node text, which is how removal and core
      /// switch matching find it.
      /// </summary>
      protected ArrayList m_selectedProjects;      

      private System.ComponentModel.IContainer components;
      protected System.Windows.Forms.Button m_buttonAdd;
      protected System.Windows.Forms.Button m_buttonRemove;
      protected System.Windows.Forms.Button m_buttonRemoveAll;
      protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
      protected System.Windows.Forms.Label m_labelSwitchMerge;
      protected System.Windows.Forms.ComboBox m_comboBoxSwitchMerge;
      protected System.Windows.Forms.Label m_labelProjectName;
      protected System.Windows.Forms.Label m_labelTargetPlatform;
      protected System.Windows.Forms.ComboBox m_comboBoxTargetPlatform;
      protected System.Windows.Forms.ComboBox m_comboBoxTargetVer;
      protected System.Windows.Forms.Label m_labelTargetVersion;
      protected System.Windows.Forms.Label m_labelDescription;
      protected System.Windows.Forms.TextBox m_textBoxDescription;
      protected System.Windows.Forms.GroupBox m_groupBoxProVisionProjects;
      protected System.Windows.Forms.Label m_labelSelect;
      protected System.Windows.Forms.Label m_labelProjects;
      protected System.Windows.Forms.Label m_labelSMProjects;
      protected System.Windows.Forms.TreeView m_treeViewProjects;
      protected System.Windows.Forms.TreeView m_treeViewSMProject;
      protected System.Windows.Forms.Button m_buttonHelp;
      protected System.Windows.Forms.Button m_buttonNext;
      protected System.Windows.Forms.Button m_buttonCancel;
      private System.Windows.Forms.ImageList m_imageList;
      protected System.Windows.Forms.TextBox m_textBoxProjectName;
      private System.Windows.Forms.ContextMenu m_menuSMProjectsTree;
      private System.Windows.Forms.MenuItem m_menuSMProjectsTreeRename;
      
      /// <summary>
      /// Name captured on Enter so Leave can tell whether the text really changed.
      /// </summary>
      private string m_previousProjectName = "";
      /// <summary>
      /// Column names of the table of source switches handed to SelectCoreSwitchForm.
      /// </summary>
      private string SWITCH_NAME_COLUMN    = "Switch";
      private string CONFIG_NAME_COLUMN    = "Config";
      private string PLATFORM_COLUMN       = "Platform"; 		

      
      public BaseMergeForm() {
         InitializeComponent();
         // Fills the merge list from .smd files in the merge folder, then filters it by ProjType,
         // which is virtual and read here during base construction.
         WindowHelper.PopulateComboBox(m_comboBoxSwitchMerge, SMTConfig.SMTMergePath, ".smd");
         SMTWindowHelper.FilterComboBox(m_comboBoxSwitchMerge, this.ProjType);
         // Must exist before SelectedIndex is set below, because that fires SelectedValueChanged
         // and its handlers read m_selectedProjects.Count.
         m_selectedProjects = new ArrayList();
         if (m_comboBoxSwitchMerge.Items.Count > 0) {
            // Selecting an item fires m_comboBoxSwitchMerge_SelectedValueChanged, which loads ds
            // and the target lists; the first item stays selected when no name contains "7.0.1".
            m_comboBoxSwitchMerge.SelectedIndex = 0;            
            // Default to 7.0.1 if available
            for (int i = 0; i < m_comboBoxSwitchMerge.Items.Count; i++) {
               if (m_comboBoxSwitchMerge.Items[i].ToString().Contains("7.0.1")) {
                  m_comboBoxSwitchMerge.SelectedIndex = i;
                  break;
               }
            }
         }
         // AddSourceSwitch reads this tree as project, switch and config levels.
         WindowHelper.PopulateTreeView(m_treeViewProjects);
      }

      /// <summary>
      /// virtual method must be implementated in the inheriting class
      /// </summary>
      protected virtual bool CheckSourcePlatforms(string selectedVersion) {
         // m_buttonNext_Click calls this before its try block, so a derived form must override it
         // for Next to get further; returning false stops Next with no message from this class.
         throw new NotSupportedException();
      }

      /// <summary>
      /// Event handler for Help button
      /// </summary>
      protected virtual void m_buttonHelp_Click(object sender, System.EventArgs e) {
         // ProcessCmdKey calls this with null sender and args, so overrides must not rely on them.
         throw new NotSupportedException();
      }

      /// <summary>
      /// Handle F1 to open help (just like Help button)
      /// </summary>
      protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
         if (keyData == Keys.F1) {
            m_buttonHelp_Click(null, null);
         }
         // F1 runs help but is still passed to the base, so normal command key processing
         // continues.
         return base.ProcessCmdKey(ref msg, keyData);
      }

      /// <summary>
      /// Stored as the project type in the properties row Next writes; the base getter throws
      /// inside Next's try block, so the failure is shown as an error.
      /// </summary>
      protected virtual string ThisProjectType {
         get { throw new NotSupportedException(); }
      }

      /// <summary>
      /// Default project type used to filter the merge list during construction.
      /// </summary>
      protected virtual CommonData.ProjectType ProjType {
         get { return CommonData.ProjectType.Merge; }
      }

      /// <summary>
      /// Each failed check returns and leaves the dialog open: name validation, the derived
      /// platform check against the chosen target version, and SMTWindowHelper.CanProcessProject
      /// for the .smt path under the projects folder, which must answer Yes.
      /// </summary>
      protected void m_buttonNext_Click(object sender, System.EventArgs e)
      {
         if (!WindowHelper.ValidateProjectName(m_textBoxProjectName.Text))
         {
            return;
         }

         if (!this.CheckSourcePlatforms(m_comboBoxTargetVer.SelectedItem.ToString())) {
            return;
         }

         string path = Path.Combine(SMTConfig.SMTProjectsPath, m_textBoxProjectName.Text + ".smt");

         DialogResult result = SMTWindowHelper.CanProcessProject(path);

         if (result != DialogResult.Yes) {
            return;
         }

         // When the current project already carries the chosen name it is marked Saved before
         // Close below.
         if (m_project.ProjectName == m_textBoxProjectName.Text)
         {
            m_project.Saved = true;
         }

         try {
             // Builds one row per source switch, skipping the target at index 0, and shows them so
             // the user can pick the core switch.
             DataView dv = new DataView();
             DataTable dt = new DataTable("SwitchDataTable");
             dt.Rows.Clear();
             PopulateDataTable(dt);

             dv.Table = dt;

             SelectCoreSwitchForm form = new SelectCoreSwitchForm(dv);
             result = form.ShowDialog();

             if (result == DialogResult.OK)
             {
                Cursor.Current = Cursors.WaitCursor;
                m_project.Close();
                string switchMergeName = m_comboBoxSwitchMerge.Text;
                // This row must exist before PopulateSwitchesTable, which reads
                // ProjectProperties[0] for the core switch name and links every switch row to it.
                m_project.ProjectDS.ProjectProperties.AddProjectPropertiesRow(switchMergeName,
                                                       m_textBoxProjectName.Text,
                                                       ThisProjectType,
                                                       m_textBoxDescription.Text,
                                                       0, form.CoreSwitch);
                PopulateSwitchesTable();
                // Create receives the merge name and the .smt path built above.
                m_project.Create(switchMergeName, path);
                // Regenerate reports
                string reportsPath = Path.Combine(
                   Galdevia.ProVision.SMT.Data.SMTConfig.SMTProjectsPath,
                   Path.Combine("Reports", m_project.ProjectName));
                // Any existing reports folder for this project is deleted with its contents, then
                // recreated empty.
                if (System.IO.Directory.Exists(reportsPath)) {
                   Directory.Delete(reportsPath, true);
                }
                BaseConfig.CreateDirectory(reportsPath);
                // Done regenerate reports
                Cursor.Current = Cursors.Default;
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.OK; //clean up and close form
             }
             else if (result == DialogResult.Cancel)
             {
                // Cancel in the core switch dialog also cancels this form; any other result leaves
                // it open.
                DialogResult = DialogResult.Cancel;
             }
         }
         catch (Exception exc) {
            // Failures in the dataset steps, the file system or derived members are shown as a
            // message and the form stays open; the wait cursor is reset first.
            Cursor.Current = Cursors.Default;
            WindowHelper.DisplayError(exc.Message);
         }
      }

      /// <summary>
      /// Adds three string columns and one row per source item, reading each config's platform from
      /// its file under the ProVision projects folder and storing the enum name. Example: list
      /// [target, "P1 - S1", "P2 - S2"] gives two rows, "P1 - S1" and "P2 - S2". GetPlatform
      /// failures propagate to the catch in m_buttonNext_Click.
      /// </summary>
      private void PopulateDataTable(DataTable dt)
      {
        dt.Columns.Add(SWITCH_NAME_COLUMN, typeof(string));
        dt.Columns.Add(CONFIG_NAME_COLUMN, typeof(string));
        dt.Columns.Add(PLATFORM_COLUMN, typeof(string));

        int count = this.NumberOfSwitches;
        PlatformType platform;
        string[] relPaths = new string[count - 1];

        for (int i=0; i<count; i++)
        {
            if (i != 0)  // Target switch.
            {
                TreeViewSwitchItem tvi = (TreeViewSwitchItem)m_selectedProjects[i];
                SMTDataset.SwitchesRow row = tvi.SwitchesRow;
                string configPath = Path.Combine(BaseConfig.PVProjectsPath, SMTConfig.GetConfigPath(row.ProjectName, row.SwitchName, row.ConfigName));
                platform = BaseDevice.GetPlatform(configPath);
                relPaths[i - 1] = configPath;
                DataRow nr = dt.NewRow();
                nr[SWITCH_NAME_COLUMN] = tvi.SwitchName;
                nr[CONFIG_NAME_COLUMN] = row.ConfigName;
                nr[PLATFORM_COLUMN] = Enum.Format(typeof(CommonData.PlatformType), platform, "g");
                dt.Rows.Add(nr);
            }
        }
      }

      /// <summary>
      /// Writes rows in a fixed order: target first, then the core switch, then the other sources
      /// in list order. Example: list [target, A, B, C] with core B gives rows target, B, A, C. If
      /// no item matches the core name, only target and the other sources are written.
      /// </summary>
      private void PopulateSwitchesTable()
      {
         string coreSwitch = m_project.ProjectDS.ProjectProperties[0].CoreSwitch;

         // Target switch.
         TreeViewSwitchItem tvSwitch = (TreeViewSwitchItem)m_selectedProjects[0];
         SMTDataset.SwitchesRow row = tvSwitch.SwitchesRow;
         m_project.ProjectDS.Switches.AddSwitchesRow(row.SwitchName, row.ConfigName,
            row.ConfigPath, row.Platform, row.Type, row.ProjectName,
            row.CMVersion, m_project.ProjectDS.ProjectProperties[0]);

         // Core switch.
         foreach (TreeViewSwitchItem swi in m_selectedProjects) {
            // Matching is by SwitchName, the node text such as "P1 - S1", compared with
            // CoreSwitch; the scan starts at index 0.
            if (swi.SwitchName == coreSwitch) {
               row = swi.SwitchesRow;
               m_project.ProjectDS.Switches.AddSwitchesRow(row.SwitchName, row.ConfigName,
                  row.ConfigPath, row.Platform, row.Type, row.ProjectName,
                  row.CMVersion, m_project.ProjectDS.ProjectProperties[0]);
               break;
            }
         }

         // Non-core switches.
         int count = m_selectedProjects.Count;
         // The target was written first above, and the core switch is skipped by name here so it
         // is not written twice.
         for (int i = 1; i < count; i++) { // Skip the target switch.
            TreeViewSwitchItem tvi = (TreeViewSwitchItem)m_selectedProjects[i];
            if(tvi.SwitchName != coreSwitch) {
               row = tvi.SwitchesRow;
               m_project.ProjectDS.Switches.AddSwitchesRow(row.SwitchName, row.ConfigName,
                  row.ConfigPath, row.Platform, row.Type, row.ProjectName,
                  row.CMVersion, m_project.ProjectDS.ProjectProperties[0]);
            }
         }
      }

      private int NumberOfSwitches 
      {
        get {
         return m_selectedProjects.Count;
       }
      }

      private void m_buttonAdd_Click(object sender, System.EventArgs e) {
         // Nothing may be selected yet, hence the null check before the image test.
         if (m_treeViewProjects.SelectedNode == null || m_treeViewProjects.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
         {
            MessageBox.Show(
               "No config objects have been selected.\n"+
               "Only a config object can be added to the SMT project.",
               "Please Select Config",
               MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
         }
         AddConfigToProject();
      }

      private void AddConfigToProject()
      {
         // The first add on an empty tree creates the root and target switch, which is what puts
         // the target at index 0 of m_selectedProjects.
         if (m_treeViewSMProject.Nodes.Count < 1)
         {
            this.AddTargetSwitch();
         }
         this.AddSourceSwitch();
         m_treeViewSMProject.ExpandAll();
         UpdateButtons();
      }

      private void m_treeViewProjects_DoubleClick(object sender, System.EventArgs e)
      {
         if (m_treeViewProjects.SelectedNode == null || m_treeViewProjects.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
         {
            return;
         }
         AddConfigToProject();
      }

      private void AddSourceSwitch() {
         // Reads the tree as project, switch, config, taking the names from one and two levels
         // above the selected config.
         string projectName = m_treeViewProjects.SelectedNode.Parent.Parent.Text;
         string switchName = m_treeViewProjects.SelectedNode.Parent.Text;
         string mergeProjectName = (m_textBoxProjectName.Text == string.Empty) ? DEFAULT_PROJECT_NAME : m_textBoxProjectName.Text;

         // Checked against every item, target included, via IsSameSwitch; a hit shows a warning
         // and adds nothing.
         if (!IsSourceSwitchUnique(projectName, switchName)) {
            return;
         }

         string configName = m_treeViewProjects.SelectedNode.Text;
         PlatformType platform;
         // If the platform cannot be read, the warning is shown and nothing is added, though a
         // target created just before by AddConfigToProject stays.
         try {
            string configPath = Path.Combine(BaseConfig.PVProjectsPath, SMTConfig.GetConfigPath(projectName, switchName, configName));
            platform = BaseDevice.GetPlatform(configPath);
         } catch (Exception exc) {
            MessageBox.Show(exc.Message, "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
         }
         // The text "project - switch" becomes the item's SwitchName and the folder in the merge
         // project's config path; e.g. P1 and S1 give "P1 - S1". Image indices 2/3 and 4/5 match
         // those of the target nodes.
         TreeNode switchNode = new TreeNode(projectName + " - " + switchName);
         switchNode.ImageIndex = 2;
         switchNode.SelectedImageIndex = 3;
         m_treeViewSMProject.Nodes[0].Nodes.Add(switchNode);
         TreeNode configNode = new TreeNode(configName);
         configNode.ImageIndex = 4;
         configNode.SelectedImageIndex = 5;
         switchNode.Nodes.Add(configNode);
         SMTDataset.SwitchesRow row = ds.Switches.NewSwitchesRow();
         row.ConfigName = configName;
         row.SwitchName = switchName;
         row.ProjectName = projectName;
         row.Type = Enum.Format(typeof(CommonData.SwitchType), CommonData.SwitchType.NON_CORE, "g");
         // Built under the current merge project name; ApplyProjectNameChange rebuilds it if the
         // name changes later.
         row.ConfigPath = SMTConfig.GetConfigPath(mergeProjectName, projectName + " - " + switchName, configName);
         row.Platform = Enum.Format(typeof(CommonData.PlatformType), platform, "g");
         row.CMVersion = SMTWindowHelper.GetSwtichCMVersion(m_treeViewProjects.SelectedNode.Parent.Parent.Text, switchName);
         TreeViewSwitchItem tvSwitch = new TreeViewSwitchItem(switchNode.Text, row);
         m_selectedProjects.Add(tvSwitch);
      }

      private void AddTargetSwitch()
      {
         // Creates the root, target switch and target config nodes and a CORE row whose platform
         // and version come from the target combos, so both combos need a selection here.
         string name = (m_textBoxProjectName.Text == string.Empty) ? DEFAULT_PROJECT_NAME : m_textBoxProjectName.Text;
         TreeNode node = new TreeNode();
         node.Text = name;
         node.ImageIndex = 0;
         node.SelectedImageIndex = 1;
         m_treeViewSMProject.Nodes.Add(node);
         TreeNode switchNode = new TreeNode(TARGET_SWITCH);
         switchNode.ImageIndex = 2;
         switchNode.SelectedImageIndex = 3;
         m_treeViewSMProject.Nodes[0].Nodes.Add(switchNode);
         TreeNode configNode = new TreeNode(TARGET_CONFIG); 
         configNode.ImageIndex = 4;
         configNode.SelectedImageIndex = 5;
         switchNode.Nodes.Add(configNode);
         SMTDataset.SwitchesRow row = ds.Switches.NewSwitchesRow();
         row.ConfigName  = TARGET_CONFIG;
         row.SwitchName  = TARGET_SWITCH;
         row.ProjectName = name;
         row.Type        = Enum.Format(typeof(CommonData.SwitchType), CommonData.SwitchType.CORE, "g");
         row.Platform    = m_comboBoxTargetPlatform.SelectedItem.ToString();
         row.CMVersion   = m_comboBoxTargetVer.SelectedItem.ToString();
         row.ConfigPath = SMTConfig.GetConfigPath(name, TARGET_SWITCH, TARGET_CONFIG);
         TreeViewSwitchItem tvSwitch = new TreeViewSwitchItem(TARGET_SWITCH, row);
         
         m_selectedProjects.Add(tvSwitch);
      }

      private void UpdateButtons()
      {
         // GetNodeCount(true) counts every node: root 1, target switch and config 2, plus 2 per
         // source. Next needs 7, i.e. at least two sources: 1 + 2 + 2×2 = 7, while one source
         // gives 5.
         bool bTreeNodes = (m_treeViewSMProject.Nodes.Count > 0);
         m_buttonRemove.Enabled = m_buttonRemoveAll.Enabled = bTreeNodes;
         m_buttonNext.Enabled = (m_treeViewSMProject.GetNodeCount(true) >= 7);
      }
      
      private void m_buttonRemove_Click(object sender, System.EventArgs e)
      {
         TreeNode removeNode = m_treeViewSMProject.SelectedNode;
         if (removeNode == null)
         {
            return;
         }
         // Switch Merge Project, 
         if (removeNode == m_treeViewSMProject.Nodes[0])
         {
            // Removing the root clears the whole project, list included.
            m_treeViewSMProject.Nodes.Clear();
            m_selectedProjects.Clear();
            UpdateButtons();
            return;
         }

         try
         {
            // Refusals to remove the target arrive as exceptions and are shown as errors.
            DeleteParentNodeIfEmpty(m_treeViewSMProject, removeNode);
            UpdateButtons();
         } catch (Exception exc) {
            WindowHelper.DisplayError(exc.Message);
         }
      }

      /// <summary>
      /// Climbs from a config node to its switch node, the level whose parent is the root;
      /// node.Parent is never null here because the caller handles the root first. The target
      /// switch, first child of the root, may go only when it is the root's only child, and then
      /// the root is removed too; otherwise it throws. The switch node is then removed and the list
      /// item whose SwitchName equals its text is dropped.
      /// </summary>
      private void DeleteParentNodeIfEmpty(TreeView tree, TreeNode node)
      {
        // parent to target/src switch
        if (node.Parent.Parent == null)
        {
          if (node.Parent.Nodes[0] == node) // remove parent switch
          {
            if (ChildNodeCount(node.Parent) > 1)
            {
              throw new Exception("Cannot delete target config");
            }
            tree.Nodes.Remove(node.Parent);
            RemoveFromSelectedList(node.Parent);
          }
          tree.Nodes.Remove(node);
          RemoveFromSelectedList(node);
        }
        else // parent to config
        {
          DeleteParentNodeIfEmpty(tree, node.Parent);
        }
      } 

      private void RemoveFromSelectedList(TreeNode node) {
         // Returns straight after Remove, because continuing the foreach after changing the
         // ArrayList would throw; only the first matching item is removed.
         foreach (TreeViewSwitchItem tv in m_selectedProjects) {
            if (tv.SwitchName == node.Text) {
               m_selectedProjects.Remove(tv);
               return;
            }
         }
      }
      private int ChildNodeCount(TreeNode rootNode)
      {
         // Counts direct children only.
         return rootNode.GetNodeCount(false);
      }

      private void m_treeViewProjects_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
        // Only config nodes can be selected in the source tree, so Add and double-click work from
        // a config.
        e.Cancel = !(e.Node.ImageIndex == WindowHelper.CONFIG_IMAGE);
      }

      private void m_comboBoxSwitchMerge_SelectedValueChanged(object sender, EventArgs e) {
         // Pushes the current combo values into the target row, then reloads ds and refills both
         // combos for the new merge, selecting their first entries.
         this.ChangeTargetPlatform();
         this.ChangeTargetVersion();
         this.PopulatePlatformSoftware(this.m_comboBoxSwitchMerge.SelectedItem.ToString());
      }

      private void m_comboBoxTargetPlatform_SelectedValueChanged(object sender, EventArgs e) {
         this.ChangeTargetPlatform();
      }
      private void m_comboBoxTargetVersion_SelectedValueChanged(object sender, System.EventArgs e) {
         this.ChangeTargetVersion();
      }

      private void m_textBoxProjectName_Leave(object sender, EventArgs e) {
         // The trimmed text is applied only when it differs from the value saved on Enter.
         m_textBoxProjectName.Text = m_textBoxProjectName.Text.Trim();
         if (m_previousProjectName != m_textBoxProjectName.Text) {
            this.ApplyProjectNameChange();
         }
      }
      private void m_textBoxProjectName_Enter(object sender, EventArgs e) {
         m_previousProjectName = m_textBoxProjectName.Text;
      }

      private void m_buttonRemoveAll_Click(object sender, System.EventArgs e)
      {
        // Unlike Remove, this empties the tree and the list with no checks.
        m_treeViewSMProject.Nodes.Clear();
        UpdateButtons();
        m_selectedProjects.Clear();
      }

      private void m_treeViewSMProject_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
         // Only switch and config nodes can be selected in this tree.
         e.Cancel = (e.Node.ImageIndex == WindowHelper.CONFIG_IMAGE || e.Node.ImageIndex == WindowHelper.SWITCH_IMAGE) == false;
      }

      private void m_treeViewSMProject_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
         // A null label means the edit was cancelled. BeforeLabelEdit lets only the target switch
         // and config be edited, so a child of the root here is the target switch; both cases
         // update item 0 and rebuild its config path.
         if (e.Label == null) return;
         if (e.Node.Parent == m_treeViewSMProject.Nodes[0]) { // Target switch
            TreeViewSwitchItem tvSwitch = (TreeViewSwitchItem)m_selectedProjects[0];
            tvSwitch.SwitchName = e.Label;
            tvSwitch.SwitchesRow.SwitchName = e.Label;
            tvSwitch.SwitchesRow.ConfigPath = SMTConfig.GetConfigPath(tvSwitch.SwitchesRow.ProjectName, e.Label, tvSwitch.SwitchesRow.ConfigName);
         } else if (e.Node.Parent == m_treeViewSMProject.Nodes[0].Nodes[0]) { // Target config
            TreeViewSwitchItem tvSwitch = (TreeViewSwitchItem)m_selectedProjects[0];
            tvSwitch.SwitchesRow.ConfigName = e.Label;
            tvSwitch.SwitchesRow.ConfigPath = SMTConfig.GetConfigPath(tvSwitch.SwitchesRow.ProjectName, tvSwitch.SwitchesRow.SwitchName, e.Label);
         }
      }

      private void m_treeViewSMProject_MouseDown(object sender, MouseEventArgs e) { // Needed for Popup event to work especially when right-clicking.
         if (e.Button == MouseButtons.Right) {
            // GetNodeAt returns null over empty space, which clears the selection so Popup
            // disables Rename.
            this.m_treeViewSMProject.SelectedNode = m_treeViewSMProject.GetNodeAt(e.X, e.Y);
         }
      }
      private void m_treeViewSMProject_Popup(object sender, EventArgs e) {
         TreeNode tn = m_treeViewSMProject.SelectedNode;
         // Rename is offered only for the target switch and its config; the tn != null test keeps
         // the index lookups from running when nothing is selected.
         m_menuSMProjectsTreeRename.Enabled = (tn != null && 
            (tn == m_treeViewSMProject.Nodes[0].Nodes[0] || // Target switch.
            tn == m_treeViewSMProject.Nodes[0].Nodes[0].Nodes[0])); // Target config.
      }
      private void m_treeViewSMProjectRename_Click(object sender, EventArgs e) {
         TreeNode tn = m_treeViewSMProject.SelectedNode;
         if (tn != null) {
            // BeginEdit goes through BeforeLabelEdit, which applies the same target-only rule.
            tn.BeginEdit();
         }
      }

      private void m_treeViewSMProject_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e) {
         TreeNode tn = m_treeViewSMProject.SelectedNode;
         // Covers edits started by clicking the label as well as those from the Rename item.
         if (!(tn == m_treeViewSMProject.Nodes[0].Nodes[0] || // Target switch.
            tn == m_treeViewSMProject.Nodes[0].Nodes[0].Nodes[0])) { // Target config.
            e.CancelEdit = true;
         }
      }

      /// <summary>
      /// Replaces ds with a fresh dataset filled from the merge's form properties file and then its
      /// .smd file; platforms come from TargetPlatforms and versions from TargetSoftware.Type, each
      /// list defaulting to its first entry when non-empty.
      /// </summary>
      private void PopulatePlatformSoftware(string merge) {
         m_comboBoxTargetPlatform.Items.Clear();
         ds = new SMTDataset();
         ds.ReadXml(Path.Combine(SMTConfig.SMTMergePath, SMTConfig.FormPropertiesFile(merge)));
         ds.ReadXml(Path.Combine(SMTConfig.SMTMergePath, merge + ".smd"));

         foreach (SMTDataset.TargetPlatformsRow row in ds.TargetPlatforms.Rows)
         {
            m_comboBoxTargetPlatform.Items.Add(row.Platform);
         }
         if (m_comboBoxTargetPlatform.Items.Count > 0)
         {
            m_comboBoxTargetPlatform.SelectedIndex = 0;
         }

         m_comboBoxTargetVer.Items.Clear();
         foreach (SMTDataset.TargetSoftwareRow row in ds.TargetSoftware.Rows)
         {
            m_comboBoxTargetVer.Items.Add(row.Type);
         }
         if (m_comboBoxTargetVer.Items.Count > 0)
         {
            m_comboBoxTargetVer.SelectedIndex = 0;
         }
    }

      private bool IsSourceSwitchUnique(string projectName, string switchName) {
         int count = m_selectedProjects.Count;
         for (int i = 0; i < count; i++) {
            // The target at index 0 is compared too, and a match shows a warning before returning
            // false.
            if (((TreeViewSwitchItem)m_selectedProjects[i]).IsSameSwitch(projectName, switchName)) {
               MessageBox.Show(string.Format("This source switch \"{0}\" in project \"{1}\" has already been selected.", switchName, projectName),
                  "Validation Failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// Renames the root, sets the target's ProjectName and rebuilds every config path under the
      /// new name, using the bare switch name for the target and "project - switch" for sources.
      /// Example: name "M1" and source P1/S1/cfg give GetConfigPath("M1", "P1 - S1", "cfg").
      /// </summary>
      private void ApplyProjectNameChange() {
         string newName = m_textBoxProjectName.Text;
         if(m_treeViewSMProject.Nodes.Count > 0) 
            m_treeViewSMProject.Nodes[0].Text = newName;

         int count = m_selectedProjects.Count;
         for (int i=0; i<count; i++)
         {
            SMTDataset.SwitchesRow row = ((TreeViewSwitchItem)m_selectedProjects[i]).SwitchesRow;
            if (i == 0) { // Target switch.
               row.ProjectName = newName;
            }
            string configPath = SMTConfig.GetConfigPath(m_textBoxProjectName.Text, (i == 0) ? row.SwitchName : row.ProjectName + " - " + row.SwitchName, row.ConfigName);
            row.ConfigPath = configPath;
         }
      }

      private void ChangeTargetPlatform() {
         // Runs only when a target exists; it is always item 0.
         if(m_selectedProjects.Count > 0)
            ((TreeViewSwitchItem) m_selectedProjects[0]).SwitchesRow.Platform = m_comboBoxTargetPlatform.SelectedItem.ToString();
      }

      private void ChangeTargetVersion() {
         // Same rule as ChangeTargetPlatform, for the version combo.
         if(m_selectedProjects.Count > 0)
            ((TreeViewSwitchItem) m_selectedProjects[0]).SwitchesRow.CMVersion = m_comboBoxTargetVer.SelectedItem.ToString();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing ) {
         // Releases the designer container, which owns the image list.
         if( disposing ) {
            if (components != null) {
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
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMergeForm));
         this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
         this.m_comboBoxTargetVer = new System.Windows.Forms.ComboBox();
         this.m_labelTargetVersion = new System.Windows.Forms.Label();
         this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
         this.m_textBoxDescription = new System.Windows.Forms.TextBox();
         this.m_labelDescription = new System.Windows.Forms.Label();
         this.m_comboBoxTargetPlatform = new System.Windows.Forms.ComboBox();
         this.m_labelTargetPlatform = new System.Windows.Forms.Label();
         this.m_labelProjectName = new System.Windows.Forms.Label();
         this.m_comboBoxSwitchMerge = new System.Windows.Forms.ComboBox();
         this.m_labelSwitchMerge = new System.Windows.Forms.Label();
         this.m_groupBoxProVisionProjects = new System.Windows.Forms.GroupBox();
         this.m_buttonRemoveAll = new System.Windows.Forms.Button();
         this.m_buttonRemove = new System.Windows.Forms.Button();
         this.m_buttonAdd = new System.Windows.Forms.Button();
         this.m_treeViewSMProject = new System.Windows.Forms.TreeView();
         this.m_menuSMProjectsTree = new System.Windows.Forms.ContextMenu();
         this.m_menuSMProjectsTreeRename = new System.Windows.Forms.MenuItem();
         this.m_imageList = new System.Windows.Forms.ImageList(this.components);
         this.m_treeViewProjects = new System.Windows.Forms.TreeView();
         this.m_labelSMProjects = new System.Windows.Forms.Label();
         this.m_labelProjects = new System.Windows.Forms.Label();
         this.m_labelSelect = new System.Windows.Forms.Label();
         this.m_buttonHelp = new System.Windows.Forms.Button();
         this.m_buttonNext = new System.Windows.Forms.Button();
         this.m_buttonCancel = new System.Windows.Forms.Button();
         this.m_groupBoxProjectDetails.SuspendLayout();
         this.m_groupBoxProVisionProjects.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_groupBoxProjectDetails
         // 
         this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxTargetVer);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_labelTargetVersion);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxTargetPlatform);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_labelTargetPlatform);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxSwitchMerge);
         this.m_groupBoxProjectDetails.Controls.Add(this.m_labelSwitchMerge);
         this.m_groupBoxProjectDetails.ForeColor = System.Drawing.SystemColors.ActiveCaption;
         this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
         this.m_groupBoxProjectDetails.Name = "m_groupBoxProjectDetails";
         this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(544, 216);
         this.m_groupBoxProjectDetails.TabIndex = 0;
         this.m_groupBoxProjectDetails.TabStop = false;
         this.m_groupBoxProjectDetails.Text = "Project details";
         // 
         // m_comboBoxTargetVer
         // 
         this.m_comboBoxTargetVer.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
         this.m_comboBoxTargetVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboBoxTargetVer.Location = new System.Drawing.Point(115, 111);
         this.m_comboBoxTargetVer.Name = "m_comboBoxTargetVer";
         this.m_comboBoxTargetVer.Size = new System.Drawing.Size(288, 21);
         this.m_comboBoxTargetVer.TabIndex = 4;
         this.m_comboBoxTargetVer.SelectedValueChanged += new System.EventHandler(this.m_comboBoxTargetVersion_SelectedValueChanged);
         // 
         // m_labelTargetVersion
         // 
         this.m_labelTargetVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
         this.m_labelTargetVersion.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelTargetVersion.Location = new System.Drawing.Point(23, 116);
         this.m_labelTargetVersion.Name = "m_labelTargetVersion";
         this.m_labelTargetVersion.Size = new System.Drawing.Size(93, 16);
         this.m_labelTargetVersion.TabIndex = 9;
         this.m_labelTargetVersion.Text = "Target version:";
         // 
         // m_textBoxProjectName
         // 
         this.m_textBoxProjectName.Location = new System.Drawing.Point(115, 50);
         this.m_textBoxProjectName.MaxLength = 38;
         this.m_textBoxProjectName.Name = "m_textBoxProjectName";
         this.m_textBoxProjectName.Size = new System.Drawing.Size(288, 20);
         this.m_textBoxProjectName.TabIndex = 2;
         this.m_textBoxProjectName.Enter += new System.EventHandler(this.m_textBoxProjectName_Enter);
         this.m_textBoxProjectName.Leave += new System.EventHandler(this.m_textBoxProjectName_Leave);
         // 
         // m_textBoxDescription
         // 
         this.m_textBoxDescription.Location = new System.Drawing.Point(115, 148);
         this.m_textBoxDescription.Multiline = true;
         this.m_textBoxDescription.Name = "m_textBoxDescription";
         this.m_textBoxDescription.Size = new System.Drawing.Size(344, 53);
         this.m_textBoxDescription.TabIndex = 5;
         // 
         // m_labelDescription
         // 
         this.m_labelDescription.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelDescription.Location = new System.Drawing.Point(24, 150);
         this.m_labelDescription.Name = "m_labelDescription";
         this.m_labelDescription.Size = new System.Drawing.Size(88, 16);
         this.m_labelDescription.TabIndex = 6;
         this.m_labelDescription.Text = "Description:";
         // 
         // m_comboBoxTargetPlatform
         // 
         this.m_comboBoxTargetPlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboBoxTargetPlatform.Location = new System.Drawing.Point(115, 81);
         this.m_comboBoxTargetPlatform.Name = "m_comboBoxTargetPlatform";
         this.m_comboBoxTargetPlatform.Size = new System.Drawing.Size(288, 21);
         this.m_comboBoxTargetPlatform.TabIndex = 3;
         this.m_comboBoxTargetPlatform.SelectedValueChanged += new System.EventHandler(this.m_comboBoxTargetPlatform_SelectedValueChanged);
         // 
         // m_labelTargetPlatform
         // 
         this.m_labelTargetPlatform.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelTargetPlatform.Location = new System.Drawing.Point(23, 84);
         this.m_labelTargetPlatform.Name = "m_labelTargetPlatform";
         this.m_labelTargetPlatform.Size = new System.Drawing.Size(88, 16);
         this.m_labelTargetPlatform.TabIndex = 4;
         this.m_labelTargetPlatform.Text = "Target platform:";
         // 
         // m_labelProjectName
         // 
         this.m_labelProjectName.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelProjectName.Location = new System.Drawing.Point(24, 52);
         this.m_labelProjectName.Name = "m_labelProjectName";
         this.m_labelProjectName.Size = new System.Drawing.Size(80, 16);
         this.m_labelProjectName.TabIndex = 2;
         this.m_labelProjectName.Text = "Project name:";
         // 
         // m_comboBoxSwitchMerge
         // 
         this.m_comboBoxSwitchMerge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboBoxSwitchMerge.Location = new System.Drawing.Point(115, 19);
         this.m_comboBoxSwitchMerge.Name = "m_comboBoxSwitchMerge";
         this.m_comboBoxSwitchMerge.Size = new System.Drawing.Size(288, 21);
         this.m_comboBoxSwitchMerge.TabIndex = 1;
         this.m_comboBoxSwitchMerge.SelectedValueChanged += new System.EventHandler(this.m_comboBoxSwitchMerge_SelectedValueChanged);
         // 
         // m_labelSwitchMerge
         // 
         this.m_labelSwitchMerge.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelSwitchMerge.Location = new System.Drawing.Point(24, 21);
         this.m_labelSwitchMerge.Name = "m_labelSwitchMerge";
         this.m_labelSwitchMerge.Size = new System.Drawing.Size(80, 16);
         this.m_labelSwitchMerge.TabIndex = 0;
         this.m_labelSwitchMerge.Text = "Switch merge:";
         // 
         // m_groupBoxProVisionProjects
         // 
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_buttonRemoveAll);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_buttonRemove);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_buttonAdd);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_treeViewSMProject);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_treeViewProjects);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_labelSMProjects);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_labelProjects);
         this.m_groupBoxProVisionProjects.Controls.Add(this.m_labelSelect);
         this.m_groupBoxProVisionProjects.ForeColor = System.Drawing.SystemColors.ActiveCaption;
         this.m_groupBoxProVisionProjects.Location = new System.Drawing.Point(16, 248);
         this.m_groupBoxProVisionProjects.Name = "m_groupBoxProVisionProjects";
         this.m_groupBoxProVisionProjects.Size = new System.Drawing.Size(544, 272);
         this.m_groupBoxProVisionProjects.TabIndex = 1;
         this.m_groupBoxProVisionProjects.TabStop = false;
         this.m_groupBoxProVisionProjects.Text = "ProVision projects:";
         // 
         // m_buttonRemoveAll
         // 
         this.m_buttonRemoveAll.Enabled = false;
         this.m_buttonRemoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_buttonRemoveAll.Location = new System.Drawing.Point(222, 208);
         this.m_buttonRemoveAll.Name = "m_buttonRemoveAll";
         this.m_buttonRemoveAll.Size = new System.Drawing.Size(88, 23);
         this.m_buttonRemoveAll.TabIndex = 9;
         this.m_buttonRemoveAll.Text = "<< Remove All";
         this.m_buttonRemoveAll.Click += new System.EventHandler(this.m_buttonRemoveAll_Click);
         // 
         // m_buttonRemove
         // 
         this.m_buttonRemove.Enabled = false;
         this.m_buttonRemove.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_buttonRemove.Location = new System.Drawing.Point(222, 152);
         this.m_buttonRemove.Name = "m_buttonRemove";
         this.m_buttonRemove.Size = new System.Drawing.Size(88, 23);
         this.m_buttonRemove.TabIndex = 8;
         this.m_buttonRemove.Text = "< Remove";
         this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
         // 
         // m_buttonAdd
         // 
         this.m_buttonAdd.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_buttonAdd.Location = new System.Drawing.Point(222, 96);
         this.m_buttonAdd.Name = "m_buttonAdd";
         this.m_buttonAdd.Size = new System.Drawing.Size(88, 23);
         this.m_buttonAdd.TabIndex = 7;
         this.m_buttonAdd.Text = "Add >";
         this.m_buttonAdd.Click += new System.EventHandler(this.m_buttonAdd_Click);
         // 
         // m_treeViewSMProject
         // 
         this.m_treeViewSMProject.ContextMenu = this.m_menuSMProjectsTree;
         this.m_treeViewSMProject.ImageIndex = 0;
         this.m_treeViewSMProject.ImageList = this.m_imageList;
         this.m_treeViewSMProject.LabelEdit = true;
         this.m_treeViewSMProject.Location = new System.Drawing.Point(344, 88);
         this.m_treeViewSMProject.Name = "m_treeViewSMProject";
         this.m_treeViewSMProject.SelectedImageIndex = 0;
         this.m_treeViewSMProject.Size = new System.Drawing.Size(184, 160);
         this.m_treeViewSMProject.TabIndex = 10;
         this.m_treeViewSMProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_treeViewSMProject_AfterLabelEdit);
         this.m_treeViewSMProject.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_treeViewSMProject_BeforeLabelEdit);
         this.m_treeViewSMProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_treeViewSMProject_MouseDown);
         // 
         // m_menuSMProjectsTree
         // 
         this.m_menuSMProjectsTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuSMProjectsTreeRename});
         this.m_menuSMProjectsTree.Popup += new System.EventHandler(this.m_treeViewSMProject_Popup);
         // 
         // m_menuSMProjectsTreeRename
         // 
         this.m_menuSMProjectsTreeRename.Index = 0;
         this.m_menuSMProjectsTreeRename.Shortcut = System.Windows.Forms.Shortcut.F2;
         this.m_menuSMProjectsTreeRename.Text = "Rename";
         this.m_menuSMProjectsTreeRename.Click += new System.EventHandler(this.m_treeViewSMProjectRename_Click);
         // 
         // m_imageList
         // 
         this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
         this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
         this.m_imageList.Images.SetKeyName(0, "");
         this.m_imageList.Images.SetKeyName(1, "");
         this.m_imageList.Images.SetKeyName(2, "");
         this.m_imageList.Images.SetKeyName(3, "");
         this.m_imageList.Images.SetKeyName(4, "");
         this.m_imageList.Images.SetKeyName(5, "");
         // 
         // m_treeViewProjects
         // 
         this.m_treeViewProjects.ImageIndex = 0;
         this.m_treeViewProjects.ImageList = this.m_imageList;
         this.m_treeViewProjects.Location = new System.Drawing.Point(8, 88);
         this.m_treeViewProjects.Name = "m_treeViewProjects";
         this.m_treeViewProjects.SelectedImageIndex = 0;           
         this.m_treeViewProjects.Size = new System.Drawing.Size(184, 160);
         this.m_treeViewProjects.TabIndex = 6;
         this.m_treeViewProjects.DoubleClick += new System.EventHandler(this.m_treeViewProjects_DoubleClick);
         // 
         // m_labelSMProjects
         // 
         this.m_labelSMProjects.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelSMProjects.Location = new System.Drawing.Point(352, 64);
         this.m_labelSMProjects.Name = "m_labelSMProjects";
         this.m_labelSMProjects.Size = new System.Drawing.Size(120, 16);
         this.m_labelSMProjects.TabIndex = 2;
         this.m_labelSMProjects.Text = "Switch Merge projects:";
         // 
         // m_labelProjects
         // 
         this.m_labelProjects.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelProjects.Location = new System.Drawing.Point(16, 64);
         this.m_labelProjects.Name = "m_labelProjects";
         this.m_labelProjects.Size = new System.Drawing.Size(100, 16);
         this.m_labelProjects.TabIndex = 1;
         this.m_labelProjects.Text = "ProVision projects:";
         // 
         // m_labelSelect
         // 
         this.m_labelSelect.ForeColor = System.Drawing.SystemColors.ControlText;
         this.m_labelSelect.Location = new System.Drawing.Point(8, 24);
         this.m_labelSelect.Name = "m_labelSelect";
         this.m_labelSelect.Size = new System.Drawing.Size(528, 32);
         this.m_labelSelect.TabIndex = 0;
         this.m_labelSelect.Text = "Select up to 8 ProVision source configurations to be added to the Switch Merge pro" +
             "ject. You can modify the target switch and configuration names if necessary.";
         // 
         // m_buttonHelp
         // 
         this.m_buttonHelp.Location = new System.Drawing.Point(480, 544);
         this.m_buttonHelp.Name = "m_buttonHelp";
         this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
         this.m_buttonHelp.TabIndex = 13;
         this.m_buttonHelp.Text = "Help";
         // 
         // m_buttonNext
         // 
         this.m_buttonNext.Enabled = false;
         this.m_buttonNext.Location = new System.Drawing.Point(296, 544);
         this.m_buttonNext.Name = "m_buttonNext";
         this.m_buttonNext.Size = new System.Drawing.Size(75, 24);
         this.m_buttonNext.TabIndex = 11;
         this.m_buttonNext.Text = "Next >";
         this.m_buttonNext.Click += new System.EventHandler(this.m_buttonNext_Click);
         // 
         // m_buttonCancel
         // 
         this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.m_buttonCancel.Location = new System.Drawing.Point(392, 544);
         this.m_buttonCancel.Name = "m_buttonCancel";
         this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
         this.m_buttonCancel.TabIndex = 12;
         this.m_buttonCancel.Text = "Cancel";
         // 
         // BaseMergeForm
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(576, 582);
         this.Controls.Add(this.m_buttonHelp);
         this.Controls.Add(this.m_buttonNext);
         this.Controls.Add(this.m_buttonCancel);
         this.Controls.Add(this.m_groupBoxProVisionProjects);
         this.Controls.Add(this.m_groupBoxProjectDetails);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.Name = "BaseMergeForm";
         this.Text = "BaseMergeForm";
         this.m_groupBoxProjectDetails.ResumeLayout(false);
         this.m_groupBoxProjectDetails.PerformLayout();
         this.m_groupBoxProVisionProjects.ResumeLayout(false);
         this.ResumeLayout(false);

      }
		#endregion

   }
}
