/*
 * Keeps one TVProject whose TVDataset feeds every view of the window. RefreshProject rebuilds the
 * title, the connection list and the config ticks from that dataset after each job, and ShowFarEnd
 * fills the matching panel from the selected connection. File menu jobs go through Run, which
 * shows a failure instead of throwing and always refreshes the window afterwards. Trunk matching
 * edits the connection rows directly, so that both ends of a match point at each other. Rows added
 * to the dataset's event log are copied into the log list from any thread, alongside the analysis
 * results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TV.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.TV.UI
{
    /// <summary>
    /// The Trunk Viewer's main window. A trunk project is made from the configs ticked in the
    /// ProVision tree; its connections are listed, one per trunk group, and the far end of the one
    /// selected can be changed (trunk matching). The File menu keeps the project (.atv) and its
    /// archives (.tva); the Tools menu runs the analysis, whose results go to the log list below,
    /// sets the diagram options and draws the project. Enterprise Viewer starts it as
    /// TV.exe -e "y" -r "title" -f "count" -g "config"...: the project of those configs, with that
    /// title, is made and drawn at once.
    /// </summary>
    public class TVMainForm : Form
    {
        private const string PROJECT_FILTER = "Trunk Viewer projects (*.atv)|*.atv";
        private const string ARCHIVE_FILTER = "Trunk Viewer archives (*.tva)|*.tva";
        /// <summary>
        /// These far ends are not switches; choosing one gives the connection far trunk group 0,
        /// and for every marker but the PSTN one, no provider.
        /// </summary>
        private static readonly string[] FAR_END_MARKERS = { TVConfig.TV_UNMATCHED_MAPPING, TVConfig.TV_PSTN_MAPPING, TVConfig.TV_ADJUNCT_MAPPING, TVConfig.TV_IGNORE_MAPPING };

        /// <summary>
        /// The window message a second start sends; DefWndProc compares every message with it.
        /// </summary>
        private readonly uint mMsgId;
        /// <summary>
        /// Set from the command line; when true, the project is made and drawn as the window loads.
        /// </summary>
        private readonly bool mExportOnly;
        private readonly string mDiagramTitle;
        /// <summary>
        /// Every -g value, in the order given.
        /// </summary>
        private readonly List<string> mLaunchConfigs = new List<string>();

        private IContainer components;
        private TVProject mProject;
        private MenuStrip mMenu;
        private ToolStripMenuItem mFileMenu;
        private ToolStripMenuItem mToolsMenu;
        private ToolStripMenuItem mOptionsMenu;
        private ToolStripMenuItem mHelpMenu;
        private ToolStripMenuItem mOptionsDrawPSTN;
        private ToolStripMenuItem mOptionsDrawUnmatched;
        private ToolStripMenuItem mOptionsDirect;
        private ToolStripMenuItem mOptionsCloud;
        private ToolStripMenuItem mOptionsTrunkTypes;
        private Panel mProjectPanel;
        private Label mProjectNameLabel;
        private TextBox mProjectNameText;
        private Label mConfigLabel;
        private TreeView mConfigTree;
        private ListView mConnectionList;
        private Panel mMatchPanel;
        private Label mFarEndLabel;
        private ComboBox mFarEndCombo;
        private Label mFarGroupLabel;
        private ComboBox mFarGroupCombo;
        private Label mPSTNCloudLabel;
        private TextBox mPSTNCloudText;
        private Button mApplyButton;
        private ListView mLogList;
        private StatusStrip mStatus;
        private ToolStripStatusLabel mStatusLabel;

        public TVMainForm(string[] args, uint msgId)
        {
            // InitializeComponent creates mProject, so it must run before the dataset is set on
            // it. The event log handler is hooked before any job can log.
            InitializeComponent();
            mMsgId = msgId;
            mProject.TVDataset = new TVDataset();
            mProject.TVDataset.EventLog.RowChanged += new DataRowChangeEventHandler(EventLog_RowChanged);

            // -e "y" makes and draws the project of the -g configs, titled -r; -f, their count, is
            // not needed to read them.
            for (int i = 0; args != null && i < args.Length - 1; i++)
            {
                // The loop stops one short of the end so args[i + 1] always exists. A flag given
                // twice keeps its last value, except -g, which adds each config.
                if (args[i] == "-e")
                    mExportOnly = args[i + 1] == "y";
                else if (args[i] == "-r")
                    mDiagramTitle = args[i + 1];
                else if (args[i] == "-g")
                    mLaunchConfigs.Add(args[i + 1]);
            }
            // With no project loaded, this still fills the config tree and leaves the other views
            // empty.
            RefreshProject();
        }

        private TVDataset Dataset
        {
            get { return mProject.TVDataset; }
        }

        protected override void DefWndProc(ref Message msg)
        {
            // A second start of the tool asks this window to come to the front.
            if (msg.Msg == mMsgId)
                WindowHelper.ActivateWind(this);
            else
                base.DefWndProc(ref msg);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Project

        private void TVMainForm_Load(object sender, EventArgs e)
        {
            // The drawing starts only if making the project succeeded; otherwise Run has already
            // shown the error.
            if (mExportOnly && CreateProject(mDiagramTitle, mLaunchConfigs.ToArray()))
            {
                Draw();
            }
        }

        private bool CreateProject(string name, string[] configs)
        {
            return Run(delegate
            {
                // An open project is closed before the new one is made.
                if (mProject.HasLoadedProject())
                {
                    mProject.Close();
                }
                mProject.CreateNew(name, configs);
            });
        }

        /// <summary>
        /// Runs a job on the project; a failure is shown. The window then shows the project as it is.
        /// </summary>
        private bool Run(MethodInvoker job)
        {
            // done stays false if the job throws, so callers can skip whatever follows a failed
            // job.
            bool done = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                job();
                done = true;
            }
            catch (Exception e)
            {
                // Any exception is caught, and only its message is shown.
                WindowHelper.DisplayError(e.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                // This is in finally so the window shows the project's state after a failed job as
                // well.
                RefreshProject();
            }
            return done;
        }

        private bool HasProject()
        {
            // The notice is shown here and the same test is returned, so callers only check the
            // result.
            if (!mProject.HasLoadedProject())
            {
                WindowHelper.DisplayInfo("There is no trunk project open.");
            }
            return mProject.HasLoadedProject();
        }

        private void RefreshProject()
        {
            Text = mProject.HasLoadedProject() ? "Trunk Viewer - " + mProject.FileName : "Trunk Viewer";
            List<string> configs = new List<string>();
            mConnectionList.BeginUpdate();
            // The list is cleared and rebuilt from the Connection rows each time, so a row's index
            // follows the table's order; mApplyButton_Click relies on this to reselect a row.
            mConnectionList.Items.Clear();
            if (mProject.HasLoadedProject())
            {
                // Shows the first Title row's CustomerName, or nothing when there is no Title row.
                mProjectNameText.Text = Dataset.Title.Count > 0 ? Dataset.Title[0].CustomerName : string.Empty;
                foreach (TVTables.SwitchRow switchRow in Dataset.TVTables.Switch)
                {
                    configs.Add(switchRow.Config);
                }
                foreach (TVTables.ConnectionRow connection in Dataset.TVTables.Connection)
                {
                    // A far group of 0, which a marker far end has, is shown blank; the row itself
                    // goes in Tag for the matching panel.
                    ListViewItem item = new ListViewItem(new string[] { connection.TGA_SwitchName, connection.TGA_GroupNumber.ToString(), connection.Type,
                        connection.TGB_SwitchName, connection.TGB_GroupNumber == 0 ? string.Empty : connection.TGB_GroupNumber.ToString(), connection.PSTNCloud });
                    item.Tag = connection;
                    mConnectionList.Items.Add(item);
                }
            }
            mConnectionList.EndUpdate();
            // Rebuilding the list clears its selection, so the matching panel is emptied and
            // disabled.
            ShowFarEnd();

            // The tree is rebuilt from ProVision and ticked anew, so ticks the user set are
            // replaced by the configs of the project's switches.
            WindowHelper.PopulateTreeView(mConfigTree);
            foreach (TreeNode config in ConfigNodes())
            {
                // Tag holds the config path with backslashes, which are swapped for the platform's
                // separator before comparing with the switch's Config; on Windows the path is
                // unchanged.
                config.Checked = configs.Contains(((string)config.Tag).Replace('\\', Path.DirectorySeparatorChar));
            }
        }

        private List<TreeNode> ConfigNodes()
        {
            // Only third-level nodes (under a project and a switch) are configs; nodes at other
            // depths are never ticked or read.
            List<TreeNode> configs = new List<TreeNode>();
            foreach (TreeNode project in mConfigTree.Nodes)
                foreach (TreeNode switchNode in project.Nodes)
                    foreach (TreeNode config in switchNode.Nodes)
                        configs.Add(config);
            return configs;
        }

        private string[] CheckedConfigs()
        {
            List<string> configs = new List<string>();
            foreach (TreeNode config in ConfigNodes())
            {
                // Tags are returned as they are, without the separator swap made in
                // RefreshProject.
                if (config.Checked)
                    configs.Add((string)config.Tag);
            }
            return configs.ToArray();
        }

        private void mFileNew_Click(object sender, EventArgs e)
        {
            // The project is made only for a name that ValidateProjectName accepts.
            if (WindowHelper.ValidateProjectName(mProjectNameText.Text))
            {
                CreateProject(mProjectNameText.Text, CheckedConfigs());
            }
        }

        private void mFileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = PROJECT_FILTER;
            dlg.InitialDirectory = TVConfig.Instance.TVDataPath;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Run(delegate { mProject.Open(dlg.FileName); });
            }
        }

        private void mFileSave_Click(object sender, EventArgs e)
        {
            if (HasProject())
            {
                // A project never saved has no file yet, so Save goes through Save As.
                if (mProject.HasBeenSaved())
                    Run(mProject.Save);
                else
                    mFileSaveAs_Click(sender, e);
            }
        }

        private void mFileSaveAs_Click(object sender, EventArgs e)
        {
            if (HasProject())
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = PROJECT_FILTER;
                dlg.InitialDirectory = TVConfig.Instance.TVDataPath;
                // The proposed file name is the project's name plus the project extension.
                dlg.FileName = mProject.FileName + "." + TVConfig.TV_PROJECT_EXT;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Run(delegate { mProject.SaveAs(dlg.FileName); });
                }
            }
        }

        /// <summary>
        /// The open project takes the name and the configs ticked.
        /// </summary>
        private void mFileChangeCurrent_Click(object sender, EventArgs e)
        {
            // The name is validated only when a project is open, because && stops at the first
            // false.
            if (HasProject() && WindowHelper.ValidateProjectName(mProjectNameText.Text))
            {
                Run(delegate { mProject.ChangeCurrent(mProjectNameText.Text, CheckedConfigs()); });
            }
        }

        private void mFileSync_Click(object sender, EventArgs e)
        {
            if (HasProject())
            {
                Run(mProject.SyncDatasetWithPVN);
            }
        }

        /// <summary>
        /// As the other tools archive: the passwords are kept in the configs or taken out of them,
        /// as the setting (or the warning's answer) says, then the project file and its ProVision
        /// projects are zipped.
        /// </summary>
        private void mFileArchive_Click(object sender, EventArgs e)
        {
            if (!HasProject())
            {
                return;
            }
            // Starts from the stored setting; only the warning dialog can change it for this
            // archive.
            bool savePasswords = COMArchiveWrapper.SavePasswords;
            if (COMArchiveWrapper.WarnPasswords)
            {
                DialogResult result = new ArchiveWarning(TVConfig.Instance.HelpPath, TVConfig.Instance.HelpMainSection, "TV", savePasswords).ShowDialog();
                // Cancel returns before ProcessPasswords or the save dialog, so nothing is
                // changed.
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                // Yes keeps the setting, No turns it round.
                savePasswords = (savePasswords == (result == DialogResult.Yes));
            }
            // Traced through: with the setting true, Yes keeps true and No gives false; with it
            // false, Yes keeps false and No gives true. The passwords are processed before the
            // save dialog, so cancelling that dialog does not undo them.
            COMArchiveWrapper.ProcessPasswords(savePasswords);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = ARCHIVE_FILTER;
            dlg.FileName = mProject.FileName + "." + TVConfig.TV_ARCHIVE_EXT;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Run(delegate { mProject.Archive(dlg.FileName); });
            }
        }

        /// <summary>
        /// The archive's ProVision projects go back into the projects folder and its project file
        /// into the Trunk Viewer's folder, where it is opened.
        /// </summary>
        private void mFileRestore_Click(object sender, EventArgs e)
        {
            string archive = ChooseArchive();
            if (archive != null)
            {
                Run(delegate
                {
                    string projectPath;
                    TVDataset archived;
                    // GetArchiveInfo gives the path the project file goes back to, which Restore
                    // writes and Open then loads. All three run inside Run, so a failure at any of
                    // them is shown and the steps after it are skipped.
                    TVProject.GetArchiveInfo(archive, out projectPath, out archived);
                    TVProject.Restore(archive, projectPath);
                    mProject.Open(projectPath);
                });
            }
        }

        private void mFileArchiveInfo_Click(object sender, EventArgs e)
        {
            string archive = ChooseArchive();
            string projectPath = null;
            TVDataset archived = null;
            // The out values are set inside the delegate and read only when Run reports that the
            // job succeeded.
            if (archive != null && Run(delegate { TVProject.GetArchiveInfo(archive, out projectPath, out archived); }))
            {
                // The message lists each archived switch's config, with the switch name in
                // brackets.
                string info = string.Format("Project: {0}\nRestored as: {1}\nConfigs:", archived.Title[0].CustomerName, projectPath);
                foreach (TVTables.SwitchRow switchRow in archived.TVTables.Switch)
                {
                    info += string.Format("\n{0} ({1})", switchRow.Config, switchRow.Name);
                }
                WindowHelper.DisplayInfo(info);
            }
        }

        private static string ChooseArchive()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = ARCHIVE_FILTER;
            return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
        }

        private void mFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Trunk matching

        private TVTables.ConnectionRow SelectedConnection
        {
            // MultiSelect is off, so the first selected item is the only one; its Tag is the
            // ConnectionRow set in RefreshProject.
            get { return mConnectionList.SelectedItems.Count == 0 ? null : (TVTables.ConnectionRow)mConnectionList.SelectedItems[0].Tag; }
        }

        /// <summary>
        /// The far ends offered are the markers and the project's switches; a switch's trunk
        /// groups are those of the selected connection's type.
        /// </summary>
        private void ShowFarEnd()
        {
            TVTables.ConnectionRow connection = SelectedConnection;
            mFarEndCombo.Items.Clear();
            mFarGroupCombo.Items.Clear();
            // With no selection, the panel is disabled and its lists stay empty.
            mMatchPanel.Enabled = connection != null;
            if (connection != null)
            {
                mFarEndCombo.Items.AddRange(FAR_END_MARKERS);
                // The device names follow the markers, so the markers head the list.
                mFarEndCombo.Items.AddRange(mProject.GetProjectDevices());
                // Setting the far end raises mFarEndCombo_SelectedIndexChanged, which fills that
                // far end's trunk groups, so the group can be selected on the next line. A far end
                // not in the list leaves the group list empty.
                mFarEndCombo.SelectedItem = connection.TGB_SwitchName;
                mFarGroupCombo.SelectedItem = connection.TGB_GroupNumber;
                mPSTNCloudText.Text = connection.PSTNCloud;
            }
        }

        private void mFarEndCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that a null from GetDeviceTrunkGroups leaves the list empty, rather
            // than showing the previous far end's groups.
            mFarGroupCombo.Items.Clear();
            if (SelectedConnection == null || mFarEndCombo.SelectedItem == null)
            {
                return;
            }
            // Only the far end's groups of the selected connection's type are offered.
            object[] trunkGroups = mProject.GetDeviceTrunkGroups((string)mFarEndCombo.SelectedItem, SelectedConnection.Type);
            if (trunkGroups != null)
            {
                mFarGroupCombo.Items.AddRange(trunkGroups);
            }
            // The provider can be typed only when the PSTN marker is chosen; Apply ignores its
            // text for any other far end.
            mPSTNCloudText.Enabled = (string)mFarEndCombo.SelectedItem == TVConfig.TV_PSTN_MAPPING;
        }

        /// <summary>
        /// Sets the far end of the selected connection. Two trunk groups matched are each other's
        /// far end; a trunk group matched before with either of them is unmatched.
        /// </summary>
        private void mApplyButton_Click(object sender, EventArgs e)
        {
            TVTables.ConnectionRow connection = SelectedConnection;
            string farEnd = (string)mFarEndCombo.SelectedItem;
            // A far end that is not one of the markers is a switch, which needs a trunk group too.
            bool toSwitch = Array.IndexOf(FAR_END_MARKERS, farEnd) < 0;
            if (connection == null || farEnd == null || (toSwitch && mFarGroupCombo.SelectedItem == null))
            {
                WindowHelper.DisplayError("Please choose the far end and, on a switch, its trunk-group.");
                return;
            }
            // Kept by index because RefreshProject rebuilds every list item in the same order, so
            // the same index reselects this connection.
            int selected = mConnectionList.SelectedIndices[0];
            // Example: A group 3 is matched with B group 5 and is set to C group 7. Unmatch first
            // frees B 5, whose far end becomes unmatched with group 0, then A 3 takes C 7. Below,
            // C 7's old partner is freed the same way if it pointed back at C 7, and C 7 is
            // pointed at A 3.
            Unmatch(connection);
            connection.TGB_SwitchName = farEnd;
            // Markers take group 0, which the list shows blank.
            connection.TGB_GroupNumber = toSwitch ? (int)mFarGroupCombo.SelectedItem : 0;
            connection.PSTNCloud = (farEnd == TVConfig.TV_PSTN_MAPPING) ? mPSTNCloudText.Text : string.Empty;
            if (toSwitch)
            {
                // The far row is looked up by switch name and group number. Its own provider is
                // cleared because it now faces a switch.
                TVTables.ConnectionRow far = FindConnection(farEnd, connection.TGB_GroupNumber);
                Unmatch(far);
                far.TGB_SwitchName = connection.TGA_SwitchName;
                far.TGB_GroupNumber = connection.TGA_GroupNumber;
                far.PSTNCloud = string.Empty;
            }
            RefreshProject();
            // Reselecting raises SelectedIndexChanged, so ShowFarEnd refills the panel with the
            // new far end.
            mConnectionList.Items[selected].Selected = true;
        }

        private void Unmatch(TVTables.ConnectionRow connection)
        {
            // A far row is freed only if it still points back at this connection; when no row has
            // that key, Find returns null and nothing changes.
            TVTables.ConnectionRow far = FindConnection(connection.TGB_SwitchName, connection.TGB_GroupNumber);
            if (far != null && far.TGB_SwitchName == connection.TGA_SwitchName && far.TGB_GroupNumber == connection.TGA_GroupNumber)
            {
                far.TGB_SwitchName = TVConfig.TV_UNMATCHED_MAPPING;
                far.TGB_GroupNumber = 0;
            }
        }

        private TVTables.ConnectionRow FindConnection(string switchName, int groupNumber)
        {
            // Rows.Find searches the table's primary key, here switch name then group number, and
            // returns null when no row matches.
            return (TVTables.ConnectionRow)Dataset.TVTables.Connection.Rows.Find(new object[] { switchName, groupNumber });
        }

        #endregion

        #region Tools

        private void mToolsAnalysis_Click(object sender, EventArgs e)
        {
            if (HasProject())
            {
                // Earlier results and log lines are cleared, so the list starts afresh for this
                // run.
                mLogList.Items.Clear();
                ProjectAnalysisDriver driver = new ProjectAnalysisDriver(Dataset);
                // Each finding goes to the log list with its machine, and the progress text goes
                // to the status bar.
                driver.m_logAnalysisEvent = delegate(Severity severity, string machine, string description) { AddLogItem(severity.ToString(), machine, description); };
                driver.m_progressChangedEvent = delegate(object s, ProgressChangedEventArgs progress) { mStatusLabel.Text = (string)progress.UserState; };
                driver.RunAnalysis();
            }
        }

        private void mToolsDraw_Click(object sender, EventArgs e)
        {
            if (HasProject())
            {
                Draw();
            }
        }

        /// <summary>
        /// The drawing is titled with the project's name.
        /// </summary>
        private void Draw()
        {
            // Title[0] is read here, so the project must have a Title row. mProject.FilePath is
            // passed as the drawing form's project path.
            TVConfig.Instance.CustomerName = Dataset.Title[0].CustomerName;
            new TVDrawingProgressForm(Dataset, mProject.FilePath).ShowDialog();
        }

        private void mOptionsMenu_DropDownOpening(object sender, EventArgs e)
        {
            // The ticks are read from DiagramOptions each time the menu opens, so they show
            // changes made elsewhere.
            mOptionsDrawPSTN.Checked = DiagramOptions.DrawPSTN;
            mOptionsDrawUnmatched.Checked = DiagramOptions.DrawUnmatched;
            mOptionsDirect.Checked = DiagramOptions.LayoutMethod == DiagramOptions.LAYOUT_METHOD_DCT_TYPE;
            // There are only two layouts, and Cloud is ticked whenever Direct is not.
            mOptionsCloud.Checked = !mOptionsDirect.Checked;
            // The trunk types drawn in the layout chosen.
            List<string> types = new List<string>(DiagramOptions.GetTrunkTypes(DiagramOptions.LayoutMethod));
            mOptionsTrunkTypes.DropDownItems.Clear();
            // The items are rebuilt on each opening: every direct-connected trunk type gets one,
            // ticked when the current layout's set holds it.
            foreach (string type in DiagramOptions.DIRECT_CONNECTED_TRUNK_TYPES)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(type, null, new EventHandler(mOptionsTrunkType_Click));
                item.Checked = types.Contains(type);
                mOptionsTrunkTypes.DropDownItems.Add(item);
            }
        }

        private void mOptionsDrawPSTN_Click(object sender, EventArgs e)
        {
            DiagramOptions.DrawPSTN = !DiagramOptions.DrawPSTN;
        }

        private void mOptionsDrawUnmatched_Click(object sender, EventArgs e)
        {
            DiagramOptions.DrawUnmatched = !DiagramOptions.DrawUnmatched;
        }

        private void mOptionsLayout_Click(object sender, EventArgs e)
        {
            // Both layout items share this handler, and the sender tells which one was clicked.
            DiagramOptions.LayoutMethod = (sender == mOptionsDirect) ? DiagramOptions.LAYOUT_METHOD_DCT_TYPE : DiagramOptions.LAYOUT_METHOD_CLOUD_TYPE;
        }

        private void mOptionsTrunkType_Click(object sender, EventArgs e)
        {
            string type = ((ToolStripMenuItem)sender).Text;
            List<string> types = new List<string>(DiagramOptions.GetTrunkTypes(DiagramOptions.LayoutMethod));
            // A click toggles the type: with {A, B} chosen, B gives {A} and C gives {A, B, C}. The
            // set is stored for the current layout only.
            if (!types.Remove(type))
            {
                types.Add(type);
            }
            DiagramOptions.SetTrunkTypes(DiagramOptions.LayoutMethod, types.ToArray());
        }

        private void mHelpContents_Click(object sender, EventArgs e)
        {
            // The help opens at the topic path "section/topic" within the help file.
            WindowHelper.DisplayHelpFile(this, TVConfig.Instance.HelpPath, HelpNavigator.Topic,
                TVConfig.Instance.HelpMainSection + "/" + TVConfig.Instance.HelpMainTopic, TVConfig.Instance.ToolName);
        }

        #endregion

        #region Log

        private void AddLogItem(string severity, string machine, string description)
        {
            mLogList.Items.Add(new ListViewItem(new string[] { severity, machine, description }));
        }

        /// <summary>
        /// What the project logs (archiving, passwords, drawing) is listed too; a drawing logs
        /// from its own thread.
        /// </summary>
        private void EventLog_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only added rows are copied; rows changed or deleted in the log leave the list as it
            // is.
            if (e.Action == DataRowAction.Add)
            {
                TVDataset.EventLogRow row = (TVDataset.EventLogRow)e.Row;
                MethodInvoker add = delegate { AddLogItem(row.Severity, string.Empty, row.Message); };
                // Rows added off the UI thread are posted with BeginInvoke, so the logging thread
                // does not wait for the window.
                if (InvokeRequired)
                    BeginInvoke(add);
                else
                    add();
            }
        }

        #endregion

        /// <summary>
        /// Docked controls are laid out from the last added to the first. The menu, status bar, log
        /// list, project panel and match panel therefore take their edges before the connection
        /// list fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.mProject = new TVProject(this.components);
            this.mMenu = new MenuStrip();
            this.mFileMenu = new ToolStripMenuItem("&File");
            this.mToolsMenu = new ToolStripMenuItem("&Tools");
            this.mOptionsMenu = new ToolStripMenuItem("Diagram &Options");
            this.mHelpMenu = new ToolStripMenuItem("&Help");
            this.mOptionsDrawPSTN = new ToolStripMenuItem("Draw &PSTN Trunks", null, new EventHandler(this.mOptionsDrawPSTN_Click));
            this.mOptionsDrawUnmatched = new ToolStripMenuItem("Draw &Unmatched Trunks", null, new EventHandler(this.mOptionsDrawUnmatched_Click));
            this.mOptionsDirect = new ToolStripMenuItem("&Direct-connected Trunk Layout", null, new EventHandler(this.mOptionsLayout_Click));
            this.mOptionsCloud = new ToolStripMenuItem("&Cloud Layout", null, new EventHandler(this.mOptionsLayout_Click));
            this.mOptionsTrunkTypes = new ToolStripMenuItem("&Trunk Types");
            this.mProjectPanel = new Panel();
            this.mProjectNameLabel = new Label();
            this.mProjectNameText = new TextBox();
            this.mConfigLabel = new Label();
            this.mConfigTree = new TreeView();
            this.mConnectionList = new ListView();
            this.mMatchPanel = new Panel();
            this.mFarEndLabel = new Label();
            this.mFarEndCombo = new ComboBox();
            this.mFarGroupLabel = new Label();
            this.mFarGroupCombo = new ComboBox();
            this.mPSTNCloudLabel = new Label();
            this.mPSTNCloudText = new TextBox();
            this.mApplyButton = new Button();
            this.mLogList = new ListView();
            this.mStatus = new StatusStrip();
            this.mStatusLabel = new ToolStripStatusLabel();
            this.SuspendLayout();
            // 
            // mMenu
            // 
            this.mFileMenu.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&New Project", null, new EventHandler(this.mFileNew_Click)),
                new ToolStripMenuItem("&Open...", null, new EventHandler(this.mFileOpen_Click)),
                new ToolStripMenuItem("&Save", null, new EventHandler(this.mFileSave_Click)),
                new ToolStripMenuItem("Save &As...", null, new EventHandler(this.mFileSaveAs_Click)),
                new ToolStripSeparator(),
                new ToolStripMenuItem("&Change Current Project", null, new EventHandler(this.mFileChangeCurrent_Click)),
                new ToolStripMenuItem("S&ync with ProVision", null, new EventHandler(this.mFileSync_Click)),
                new ToolStripSeparator(),
                new ToolStripMenuItem("A&rchive...", null, new EventHandler(this.mFileArchive_Click)),
                new ToolStripMenuItem("Res&tore...", null, new EventHandler(this.mFileRestore_Click)),
                new ToolStripMenuItem("Archive &Info...", null, new EventHandler(this.mFileArchiveInfo_Click)),
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, new EventHandler(this.mFileExit_Click)) });
            this.mOptionsMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.mOptionsDrawPSTN, this.mOptionsDrawUnmatched, new ToolStripSeparator(), this.mOptionsDirect, this.mOptionsCloud, this.mOptionsTrunkTypes });
            this.mOptionsMenu.DropDownOpening += new EventHandler(this.mOptionsMenu_DropDownOpening);
            this.mToolsMenu.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Run &Analysis", null, new EventHandler(this.mToolsAnalysis_Click)),
                this.mOptionsMenu,
                new ToolStripMenuItem("&Draw Diagram", null, new EventHandler(this.mToolsDraw_Click)) });
            this.mHelpMenu.DropDownItems.Add(new ToolStripMenuItem("Trunk Viewer &Help", null, new EventHandler(this.mHelpContents_Click)));
            this.mMenu.Items.AddRange(new ToolStripItem[] { this.mFileMenu, this.mToolsMenu, this.mHelpMenu });
            this.mMenu.Name = "mMenu";
            // 
            // mProjectPanel: the project's name and the configs to make it from
            // 
            this.mProjectNameLabel.Dock = DockStyle.Top;
            this.mProjectNameLabel.Text = "Project name:";
            this.mProjectNameLabel.Height = 18;
            this.mProjectNameText.Dock = DockStyle.Top;
            this.mProjectNameText.Name = "mProjectNameText";
            this.mConfigLabel.Dock = DockStyle.Top;
            this.mConfigLabel.Text = "Configurations:";
            this.mConfigLabel.Height = 22;
            this.mConfigLabel.TextAlign = ContentAlignment.BottomLeft;
            this.mConfigTree.CheckBoxes = true;
            this.mConfigTree.Dock = DockStyle.Fill;
            this.mConfigTree.Name = "mConfigTree";
            this.mProjectPanel.Controls.Add(this.mConfigTree);
            this.mProjectPanel.Controls.Add(this.mConfigLabel);
            this.mProjectPanel.Controls.Add(this.mProjectNameText);
            this.mProjectPanel.Controls.Add(this.mProjectNameLabel);
            this.mProjectPanel.Dock = DockStyle.Left;
            this.mProjectPanel.Padding = new Padding(5);
            this.mProjectPanel.Width = 240;
            // 
            // mConnectionList: a connection a row
            // 
            this.mConnectionList.Columns.Add("Switch", 90);
            this.mConnectionList.Columns.Add("Trunk Group", 80);
            this.mConnectionList.Columns.Add("Type", 60);
            this.mConnectionList.Columns.Add("Far End", 90);
            this.mConnectionList.Columns.Add("Far Trunk Group", 100);
            this.mConnectionList.Columns.Add("PSTN Provider", 100);
            this.mConnectionList.Dock = DockStyle.Fill;
            this.mConnectionList.FullRowSelect = true;
            this.mConnectionList.HideSelection = false;
            this.mConnectionList.MultiSelect = false;
            this.mConnectionList.Name = "mConnectionList";
            this.mConnectionList.View = View.Details;
            this.mConnectionList.SelectedIndexChanged += delegate { ShowFarEnd(); };
            // 
            // mMatchPanel: the far end of the selected connection
            // 
            this.mFarEndLabel.Location = new Point(5, 10);
            this.mFarEndLabel.Size = new Size(55, 20);
            this.mFarEndLabel.Text = "Far end:";
            this.mFarEndCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mFarEndCombo.Location = new Point(60, 7);
            this.mFarEndCombo.Name = "mFarEndCombo";
            this.mFarEndCombo.Size = new Size(110, 21);
            this.mFarEndCombo.SelectedIndexChanged += new EventHandler(this.mFarEndCombo_SelectedIndexChanged);
            this.mFarGroupLabel.Location = new Point(180, 10);
            this.mFarGroupLabel.Size = new Size(75, 20);
            this.mFarGroupLabel.Text = "Trunk group:";
            this.mFarGroupCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mFarGroupCombo.Location = new Point(255, 7);
            this.mFarGroupCombo.Name = "mFarGroupCombo";
            this.mFarGroupCombo.Size = new Size(60, 21);
            this.mPSTNCloudLabel.Location = new Point(325, 10);
            this.mPSTNCloudLabel.Size = new Size(85, 20);
            this.mPSTNCloudLabel.Text = "PSTN provider:";
            this.mPSTNCloudText.Location = new Point(410, 7);
            this.mPSTNCloudText.Name = "mPSTNCloudText";
            this.mPSTNCloudText.Size = new Size(100, 20);
            this.mApplyButton.Location = new Point(520, 6);
            this.mApplyButton.Name = "mApplyButton";
            this.mApplyButton.Size = new Size(75, 23);
            this.mApplyButton.Text = "&Apply";
            this.mApplyButton.Click += new EventHandler(this.mApplyButton_Click);
            this.mMatchPanel.Controls.AddRange(new Control[] { this.mFarEndLabel, this.mFarEndCombo, this.mFarGroupLabel, this.mFarGroupCombo,
                this.mPSTNCloudLabel, this.mPSTNCloudText, this.mApplyButton });
            this.mMatchPanel.Dock = DockStyle.Bottom;
            this.mMatchPanel.Height = 36;
            // 
            // mLogList: the analysis results and what the project logs
            // 
            this.mLogList.Columns.Add("Severity", 70);
            this.mLogList.Columns.Add("Machine", 110);
            this.mLogList.Columns.Add("Description", 600);
            this.mLogList.Dock = DockStyle.Bottom;
            this.mLogList.Height = 150;
            this.mLogList.Name = "mLogList";
            this.mLogList.View = View.Details;
            // 
            // mStatus
            // 
            this.mStatus.Items.Add(this.mStatusLabel);
            // 
            // TVMainForm
            // 
            this.ClientSize = new Size(860, 560);
            this.Controls.Add(this.mConnectionList);
            this.Controls.Add(this.mMatchPanel);
            this.Controls.Add(this.mProjectPanel);
            this.Controls.Add(this.mLogList);
            this.Controls.Add(this.mStatus);
            this.Controls.Add(this.mMenu);
            this.MainMenuStrip = this.mMenu;
            this.Name = "TVMainForm";
            this.Text = "Trunk Viewer";
            this.Load += new EventHandler(this.TVMainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
