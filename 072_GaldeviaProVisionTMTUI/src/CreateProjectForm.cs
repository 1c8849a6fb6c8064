/*
 * Runs the dialog that creates a new migration project from a chosen platform migration, project
 * name, source and target platforms, and a source configuration picked in a tree. The constructor
 * fills the migration and project-name combos from `.tmd` and `.tmt` files, then keeps the target
 * tree's project node aside. Picking a migration reloads the platform combos from that migration's
 * dataset and proposes a project name. Picking a source configuration re-adds the target node and
 * fills in the switch and configuration names, unless the user has renamed them. OK then confirms
 * any overwrite and passes everything to `m_project.Create`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;
using Galdevia.ProVision.TMT.Model;

namespace Galdevia.ProVision.TMT.UI
{
    public class CreateProjectForm : ProjectPropertiesForm
    {
        /// <summary>
        /// Put in front of the source switch name to name the target switch, e.g. source switch
        /// `S1` gives `Target S1`.
        /// </summary>
        private const string targetSwitchPrefix = "Target ";
        /// <summary>
        /// Put in front of the source configuration name to name the target configuration.
        /// </summary>
        private const string targetConfigPrefix = "Target ";
        private const int HELP_TOPICID = 778;

        /// <summary>
        /// Set by any key press in the project-name combo; after that, changing the migration no
        /// longer overwrites the name.
        /// </summary>
        private bool m_projectNameEdited;
        /// <summary>
        /// Set once the user renames the target switch node, which stops the auto-fill in
        /// `m_treeSource_AfterSelect`.
        /// </summary>
        private bool m_targetSwitchNameEdited;
        private bool m_targetConfigNameEdited;
        /// <summary>
        /// Project node of the target tree; its first child is the switch and that child's first
        /// child is the configuration, a layout that later handlers index into directly.
        /// </summary>
        private TreeNode m_targetProjectNode;
        private TMTProject m_project;

        public CreateProjectForm(TMTProject project)
        {
            m_project = project;
            InitializeComponent();
            PopulateComboBox(m_comboPlatformMigration, Config.TMTMigrationsPath, ".tmd");
            if (m_comboPlatformMigration.Items.Count > 0)
            {
                // Picks the first migration, then moves to the first one whose name contains
                // `10.2`, if there is one; each change of index raises `SelectedValueChanged`,
                // which reloads the platform combos.
                m_comboPlatformMigration.SelectedIndex = 0;
                // If 10.2 exists, use this as default
                for (int i = 0; i < m_comboPlatformMigration.Items.Count; i++)
                {
                    if (m_comboPlatformMigration.Items[i].ToString().Contains("10.2"))
                    {
                        m_comboPlatformMigration.SelectedIndex = i;
                        break;
                    }
                }
            }
            PopulateComboBox(m_comboProjectName, Config.TMTProjectsPath, ".tmt");

            PopulateTreeView(this.m_treeSource);
            // Keeps the target tree's first node and then empties the tree, so the first source
            // selection re-adds it; `Nodes[0]` needs the tree to hold a node at this point.
            m_targetProjectNode = this.m_treeTarget.Nodes[0];
            this.m_treeTarget.Nodes.Clear();
        }

        private void PopulateComboBox(ComboBox m_combo, string path, string ext)
        {
            WindowHelper.PopulateComboBox(m_combo, path, ext);
        }

        /// <summary>
        /// Reads `&lt;migration&gt;.tmd` from the migrations folder and lists its source and target
        /// platform rows in dataset order, selecting the first entry of each list that is not
        /// empty.
        /// </summary>
        private void PopulatePlatforms(string migration)
        {
            m_comboSourcePlatform.Items.Clear();
            m_comboTargetPlatform.Items.Clear();

            TMTDataset ds = new TMTDataset();
            ds.ReadXml(Path.Combine(Config.TMTMigrationsPath, migration + ".tmd"));

            foreach (TMTDataset.SourcePlatformsRow row in ds.SourcePlatforms.Rows)
            {
                m_comboSourcePlatform.Items.Add(row.Platform);
            }
            if (m_comboSourcePlatform.Items.Count > 0)
            {
                m_comboSourcePlatform.SelectedIndex = 0;
            }

            foreach (TMTDataset.TargetPlatformsRow row in ds.TargetPlatforms.Rows)
            {
                m_comboTargetPlatform.Items.Add(row.Platform);
            }
            if (m_comboTargetPlatform.Items.Count > 0)
            {
                m_comboTargetPlatform.SelectedIndex = 0;
            }
        }

        private void UpdateOKButton()
        {
            // Re-checked on every text change of the two upper combos and after each source
            // selection; in practice the selected source node is the deciding condition.
            m_buttonOK.Enabled =
                m_comboPlatformMigration.Text != null &&
                m_comboProjectName.Text != null &&
                m_comboSourcePlatform.Text != null &&
                m_comboTargetPlatform.Text != null &&
                m_treeSource.SelectedNode != null;
        }

        /// <summary>
        /// Maps the overwrite question to a dialog result: No gives `None`, which keeps the form
        /// open for a new name; any answer other than Yes gives `Cancel`; Yes, or no existing file,
        /// gives `OK`.
        /// </summary>
        private static DialogResult CanProcessProject(string projectPath)
        {
            if (File.Exists(projectPath))
            {
                DialogResult rc = WindowHelper.DisplayConfirmation("The project {0} already exists!\nDo you want to replace the existing project?", Path.GetFileNameWithoutExtension(projectPath));
                if (rc == DialogResult.No)
                {
                    return DialogResult.None;
                }
                else if (rc != DialogResult.Yes)
                {
                    return DialogResult.Cancel;
                }
            }
            return DialogResult.OK;
        }

        private static DialogResult CanProcessTargetConfig(string targetConfig)
        {
            // The switch is the directory part of the configuration path, so for `a\b` it is
            // folder `a` under `PVProjectsPath` that is checked.
            string targetSwitch = Path.GetDirectoryName(targetConfig);
            if (Directory.Exists(Path.Combine(Common.CommonData.BaseConfig.PVProjectsPath, targetSwitch)))
            {
                DialogResult rc = WindowHelper.DisplayConfirmation("The target switch {0} already exists!\nSwitch properties will be updated and existing\ntable files under {1} will be removed!\n\nWould you like to continue?",
                    Path.GetFileNameWithoutExtension(targetSwitch),
                    Path.GetFileNameWithoutExtension(targetConfig));
                if (rc == DialogResult.No)
                {
                    return DialogResult.None;
                }
                if (rc != DialogResult.Yes)
                {
                    return DialogResult.Cancel;
                }
            }
            return DialogResult.OK;
        }

        #region Event Handling

        /// <summary>
        /// Assumes the selected source node sits two levels under its project (project, switch,
        /// configuration), because the handler reads `Parent.Parent`.
        /// </summary>
        private void m_treeSource_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Target tree must contain the 3 nodes: Project, Switch, Configuration.
            if (m_treeTarget.Nodes.Count < 1)
            {
                m_treeTarget.Nodes.Add(m_targetProjectNode);
                m_treeTarget.ExpandAll();
            }

            // Always update Project, Switch names
            m_targetProjectNode.Text = e.Node.Parent.Parent.Text;
            if (!m_targetSwitchNameEdited)
            {
                // Example: a source switch `Core` becomes `Target Core` while the user has not
                // renamed it.
                m_targetProjectNode.FirstNode.Text = targetSwitchPrefix + e.Node.Parent.Text;
            }
            if (!m_targetConfigNameEdited)
            {
                m_targetProjectNode.FirstNode.FirstNode.Text = targetConfigPrefix + e.Node.Text;
            }

            UpdateOKButton();
        }

        private void m_treeTarget_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Cancel node selection for any node other than Switch or Configuration
            e.Cancel = (e.Node.ImageIndex != (int)TreeImage.Switch) && (e.Node.ImageIndex != (int)TreeImage.Configuration);
        }

        private void m_treeTarget_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Once user edits the node names, don't autofil any more
            if (e.Node.Parent == m_targetProjectNode)
            {
                m_targetSwitchNameEdited = true;
            }
            else if (e.Node.Parent == m_targetProjectNode.FirstNode)
            {
                m_targetConfigNameEdited = true;
            }
        }

        private void m_treeTarget_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-click first selects the node under the pointer, so the context menu's `Popup`
            // and Rename act on that node; blank space gives null, which disables Rename.
            if (e.Button == MouseButtons.Right)
            {
                m_treeTarget.SelectedNode = m_treeTarget.GetNodeAt(e.X, e.Y);
            }
        }

        private void m_menuTargetTree_Popup(object sender, EventArgs e)
        {
            TreeNode node = m_treeTarget.SelectedNode;
            m_menuTargetTreeRename.Enabled = node != null && (node.ImageIndex == (int)TreeImage.Configuration || node.ImageIndex == (int)TreeImage.Switch);
        }

        private void m_menuTargetTreeRename_Click(object sender, EventArgs e)
        {
            TreeNode node = m_treeTarget.SelectedNode;
            if (node != null)
            {
                node.BeginEdit();
            }
        }

        private void m_comboPlatformMigration_SelectedValueChanged(object sender, EventArgs e)
        {
            string migration = this.m_comboPlatformMigration.SelectedItem.ToString();
            // The migration name is used as the project name until the user types in that combo.
            if (!m_projectNameEdited)
            {
                this.m_comboProjectName.Text = migration;
            }

            this.PopulatePlatforms(migration);

            // `IndexOf > 0` ignores a match at the very start of the name. These two branches pick
            // the second source platform, so they expect the `.tmd` to list at least two.
            if (migration.IndexOf("csi-si") > 0)
            {
                m_comboSourcePlatform.SelectedIndex = 1; // prefer csi-si, 2816 platforms
            }
            else if (migration.IndexOf("Abbrev") > 0)
            {
                m_comboSourcePlatform.SelectedIndex = 1; // prefer ranging table, new platforms
            }
            else if (migration.IndexOf("G3r") > 0 || migration.IndexOf("S8500") > 0 || migration.IndexOf("S7500") > 0)
            {
                m_comboSourcePlatform.SelectedIndex = 0; // only g3r-vs platforms
            }
            else
            {
                m_comboSourcePlatform.SelectedIndex = 0; // use first source platform by default
            }
        }

        private void m_comboPlatformMigration_TextChanged(object sender, EventArgs e)
        {
            this.UpdateOKButton();
        }

        private void m_comboProjectName_TextChanged(object sender, EventArgs e)
        {
            this.UpdateOKButton();
        }

        private void m_comboProjectName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling `Validating` keeps focus in the combo until `ValidateProjectName` accepts
            // the text.
            e.Cancel = !WindowHelper.ValidateProjectName(m_comboProjectName.Text);
        }

        private void m_comboProjectName_KeyDown(object sender, KeyEventArgs e)
        {
            m_projectNameEdited = true;
        }


        #endregion

        private void m_mainManuStripHelpItem_Click(object sender, EventArgs e)
        {
            // Shows help on a new thread, so this handler, shared by the Help button and the F1
            // menu item, returns at once.
            Thread HelpThread = new Thread(DisplayHelp);
            HelpThread.Start();
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, Config.TMTHelpPath, HelpNavigator.Topic,
                Config.TMTMainSection + "/" + "create_new_migration_project_dialog.htm", "TMT");
        }




        #region OVERRIDDEN
        /// <summary>
        /// Checks run in order: name, existing project, existing target switch. Each failure sets
        /// `DialogResult` to `None` (form stays open) or `Cancel` and stops before anything is
        /// created.
        /// </summary>
        protected override void m_buttonOK_Click(object sender, EventArgs e)
        {
            if (!WindowHelper.ValidateProjectName(m_comboProjectName.Text))
            {
                base.DialogResult = DialogResult.None;
                return;
            }

            string projectPath = Path.Combine(Config.TMTProjectsPath, m_comboProjectName.Text + ".tmt");
            DialogResult rc = CanProcessProject(projectPath);
            if (rc != DialogResult.OK)
            {
                base.DialogResult = rc;
                return;
            }

            // Selects the target configuration node before the target tree is passed to
            // `GetConfig`, matching the configuration node selected in the source tree.
            m_treeTarget.SelectedNode = m_targetProjectNode.FirstNode.FirstNode;
            string source = ProjectPropertiesForm.GetConfig(m_treeSource);
            string target = ProjectPropertiesForm.GetConfig(m_treeTarget);

            rc = CanProcessTargetConfig(target);
            if (rc != DialogResult.OK)
            {
                base.DialogResult = rc;
                return;
            }

            // When the dialog's project is already this file, its pending dataset changes are
            // accepted before `Create` runs on it.
            if (m_project.FilePath == projectPath)
            {
                m_project.ProjectDS.AcceptChanges();
            }
            this.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // `Enum.Parse` throws if the combo text is not a `PlatformType` name; the catch
                // below shows the message and keeps the dialog open.
                PlatformType sourcePlatform = (PlatformType)Enum.Parse(typeof(PlatformType), m_comboSourcePlatform.Text);
                PlatformType targetPlatform = (PlatformType)Enum.Parse(typeof(PlatformType), m_comboTargetPlatform.Text);

                m_project.Create(projectPath, m_comboPlatformMigration.Text, sourcePlatform, source, targetPlatform, target, m_textDescription.Text);
                base.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                WindowHelper.DisplayError(exception.Message);
                base.DialogResult = DialogResult.None;
            }
            // Reached after both the success and error paths, so the wait cursor is always reset.
            Cursor.Current = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_comboProjectName = new System.Windows.Forms.ComboBox();
            this.m_comboPlatformMigration = new System.Windows.Forms.ComboBox();
            this.m_menuTargetTree = new System.Windows.Forms.ContextMenu();
            this.m_menuTargetTreeRename = new System.Windows.Forms.MenuItem();
            this.m_comboSourcePlatform = new System.Windows.Forms.ComboBox();
            this.m_comboTargetPlatform = new System.Windows.Forms.ComboBox();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_mainMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_mainManuStripHelpItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_treeSource
            // 
            this.m_treeSource.LineColor = System.Drawing.Color.Black;
            this.m_treeSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeSource_AfterSelect);
            // 
            // m_comment
            // 
            this.m_comment.Text = "Select a source Configuration then modify the target Switch && Configuration name" +
    "s if necessary. The target && source Projects are the same. ";
            // 
            // m_treeTarget
            // 
            this.m_treeTarget.ContextMenu = this.m_menuTargetTree;
            this.m_treeTarget.LabelEdit = true;
            this.m_treeTarget.LineColor = System.Drawing.Color.Black;
            this.m_treeTarget.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_treeTarget_AfterLabelEdit);
            this.m_treeTarget.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeTarget_BeforeSelect);
            this.m_treeTarget.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_treeTarget_MouseDown);
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Location = new System.Drawing.Point(200, 459);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Location = new System.Drawing.Point(288, 459);
            // 
            // m_comboProjectName
            // 
            this.m_comboProjectName.Location = new System.Drawing.Point(168, 72);
            this.m_comboProjectName.Name = "m_comboProjectName";
            this.m_comboProjectName.Size = new System.Drawing.Size(288, 21);
            this.m_comboProjectName.TabIndex = 2;
            this.m_comboProjectName.TextChanged += new System.EventHandler(this.m_comboProjectName_TextChanged);
            this.m_comboProjectName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_comboProjectName_KeyDown);
            // 
            // m_comboPlatformMigration
            // 
            this.m_comboPlatformMigration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboPlatformMigration.Location = new System.Drawing.Point(168, 40);
            this.m_comboPlatformMigration.Name = "m_comboPlatformMigration";
            this.m_comboPlatformMigration.Size = new System.Drawing.Size(288, 21);
            this.m_comboPlatformMigration.TabIndex = 1;
            this.m_comboPlatformMigration.TextChanged += new System.EventHandler(this.m_comboPlatformMigration_TextChanged);
            this.m_comboPlatformMigration.SelectedValueChanged += new System.EventHandler(this.m_comboPlatformMigration_SelectedValueChanged);
            // 
            // m_menuTargetTree
            // 
            this.m_menuTargetTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuTargetTreeRename});
            this.m_menuTargetTree.Popup += new System.EventHandler(this.m_menuTargetTree_Popup);
            // 
            // m_menuTargetTreeRename
            // 
            this.m_menuTargetTreeRename.Index = 0;
            this.m_menuTargetTreeRename.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.m_menuTargetTreeRename.Text = "Rename";
            this.m_menuTargetTreeRename.Click += new System.EventHandler(this.m_menuTargetTreeRename_Click);
            // 
            // m_comboSourcePlatform
            // 
            this.m_comboSourcePlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboSourcePlatform.Location = new System.Drawing.Point(168, 104);
            this.m_comboSourcePlatform.Name = "m_comboSourcePlatform";
            this.m_comboSourcePlatform.Size = new System.Drawing.Size(288, 21);
            this.m_comboSourcePlatform.TabIndex = 2;
            // 
            // m_comboTargetPlatform
            // 
            this.m_comboTargetPlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboTargetPlatform.Location = new System.Drawing.Point(168, 136);
            this.m_comboTargetPlatform.Name = "m_comboTargetPlatform";
            this.m_comboTargetPlatform.Size = new System.Drawing.Size(288, 21);
            this.m_comboTargetPlatform.TabIndex = 13;
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(377, 459);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(80, 24);
            this.m_buttonHelp.TabIndex = 14;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_mainManuStripHelpItem_Click);
            // 
            // m_mainMenuStrip
            // 
            this.m_mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mainManuStripHelpItem});
            this.m_mainMenuStrip.Name = "m_mainMenuStrip";
            this.m_mainMenuStrip.Size = new System.Drawing.Size(153, 48);
            // 
            // m_mainManuStripHelpItem
            // 
            this.m_mainManuStripHelpItem.Name = "m_mainManuStripHelpItem";
            this.m_mainManuStripHelpItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.m_mainManuStripHelpItem.Size = new System.Drawing.Size(152, 22);
            this.m_mainManuStripHelpItem.Text = "Help";
            this.m_mainManuStripHelpItem.Click += new System.EventHandler(this.m_mainManuStripHelpItem_Click);
            // 
            // CreateProjectForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(476, 496);
            this.ContextMenuStrip = this.m_mainMenuStrip;
            this.Controls.Add(this.m_comboTargetPlatform);
            this.Controls.Add(this.m_comboPlatformMigration);
            this.Controls.Add(this.m_comboProjectName);
            this.Controls.Add(this.m_comboSourcePlatform);
            this.Controls.Add(this.m_buttonHelp);
            this.Name = "CreateProjectForm";
            this.Text = "Create New Migration Project";
            this.Controls.SetChildIndex(this.m_buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_buttonHelp, 0);
            this.Controls.SetChildIndex(this.m_buttonOK, 0);
            this.Controls.SetChildIndex(this.m_textSourcePlatform, 0);
            this.Controls.SetChildIndex(this.m_comboSourcePlatform, 0);
            this.Controls.SetChildIndex(this.m_textProjectName, 0);
            this.Controls.SetChildIndex(this.m_textPlatformMigration, 0);
            this.Controls.SetChildIndex(this.m_comboProjectName, 0);
            this.Controls.SetChildIndex(this.m_comboPlatformMigration, 0);
            this.Controls.SetChildIndex(this.m_treeTarget, 0);
            this.Controls.SetChildIndex(this.m_treeSource, 0);
            this.Controls.SetChildIndex(this.m_comment, 0);
            this.Controls.SetChildIndex(this.m_textDescription, 0);
            this.Controls.SetChildIndex(this.m_textTargetPlatform, 0);
            this.Controls.SetChildIndex(this.m_comboTargetPlatform, 0);
            this.Controls.SetChildIndex(this.m_lineBottom, 0);
            this.m_mainMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox m_comboProjectName;
        private System.Windows.Forms.ComboBox m_comboPlatformMigration;
        private System.Windows.Forms.ContextMenu m_menuTargetTree;
        private System.Windows.Forms.MenuItem m_menuTargetTreeRename;
        private System.Windows.Forms.ComboBox m_comboSourcePlatform;
        private System.Windows.Forms.ComboBox m_comboTargetPlatform;
        private System.Windows.Forms.Button m_buttonHelp;
        private System.Windows.Forms.ContextMenuStrip m_mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_mainManuStripHelpItem;
    }
}
