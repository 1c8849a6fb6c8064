/*
 * Runs a form that collects migration settings, checks the three selected project configurations
 * and then drives a chain of processing, mapping and table-creation dialogs. The constructor loads
 * the shared NMTConfig singleton into the controls, fills the three project trees and applies any
 * command-line selection. Tree selection handlers keep the OK button enabled only while every tree
 * has a config node selected. The CM tree handler also rejects devices below major version 8 and
 * records the accepted version in CMVersion. The OK click copies the text fields back into the
 * config and validates the extension pool into ExtList before the dialogs run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.NMT.Data;
using PVNValidation;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.NMT.UI
{
    public class MainForm : Form
    {
        /// <summary>
        /// Custom window message id: DefWndProc treats a message with this id as a request to bring
        /// this form to the front.
        /// </summary>
        private readonly uint mMsgId;
        /// <summary>
        /// Shared singleton settings; the controls are loaded from it at startup, and the handlers
        /// and OnSaveConfig write back to it.
        /// </summary>
        private readonly NMTConfig mConfig;
        /// <summary>
        /// Device type string stored by CheckDeviceType when a CM config is accepted, and passed
        /// into the data set on OK.
        /// </summary>
        private string CMVersion;
        /// <summary>
        /// Extensions parsed by ValidateExtRange and read by the OK handler; a blank pool text sets
        /// it to null instead.
        /// </summary>
        private List<string> ExtList;
    
        public MainForm(string[] args, uint msgId)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Without the "NMT All Sets" license, the adapter checkbox is forced on and locked, so
            // MigrateAll stays false.
            LicenseClass lic = new LicenseClass();
            // Load config
            mConfig = NMTConfig.Instance;

            // Save message id
            mMsgId = msgId;

            // Initialize check box based on configuration
            if (lic.IsLicensed("NMT All Sets"))
            {
                // The checkbox is the inverse of MigrateAll. Setting Checked here can fire
                // mADAcheckBox_CheckedChanged, which writes the same inverse value back.
                mADAcheckBox.Checked = !mConfig.MigrateAll;
            } else
            {
                mADAcheckBox.Checked = true;
                mADAcheckBox.Enabled = false;
                mConfig.MigrateAll = false;
            }
            // Called directly because CheckedChanged does not fire when the stored value already
            // matches the checkbox's initial state.
            UpdateFormTitle(mADAcheckBox.Checked);

            // Initialize other settings based on config
            mCustomerNameText.Text = mConfig.CustomerName;
            mDescriptionText.Text = mConfig.Description;
            m_CustText.Text = mConfig.CustNum;
            mCovPathText.Text = mConfig.CovPath;
            mExtPoolText.Text = mConfig.ExtPoolRange;
            mNativeNameCheckBox.Checked = mConfig.UseNativeName;

            // Populate projects
            WindowHelper.PopulateTreeView(mCMProjectTree);
            // The SMGR and CS1K trees are filtered to .smi and .csi files, while the CM tree uses
            // the helper's default.
            WindowHelper.PopulateTreeView(mASMProjectTree, new[] { ".smi" });
            WindowHelper.PopulateTreeView(mCs1kProjectTree, new[] { ".csi" });

            // Runs after the trees are filled, so the requested project, switch and config nodes
            // exist and can be selected.
            ParseCommandlineParameters(args);
        }

        /// <summary>
        /// Empty default constructor
        /// </summary>
        protected MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overridden to bring the wizard window to the front if it's already open when the launch
        /// method is called again.
        /// </summary>
        /// <param name="msg"></param>
        protected override void DefWndProc(ref Message msg)
        {
            // Any other message goes to the default handler.
            if (msg.Msg == mMsgId)
                WindowHelper.ActivateWind(this);
            else
                base.DefWndProc(ref msg);
        }

        /// <summary>
        /// Copies the free-text fields into the config. The native-name and adapter settings are
        /// not copied here because their CheckedChanged handlers store them as soon as they change.
        /// </summary>
        protected void OnSaveConfig()
        {
            mConfig.CustomerName = mCustomerNameText.Text;
            mConfig.Description = mDescriptionText.Text;
            mConfig.CustNum = m_CustText.Text;
            mConfig.CovPath = mCovPathText.Text;
            mConfig.ExtPoolRange = mExtPoolText.Text;
            mConfig.NMTDatabaseFilePath = !String.IsNullOrEmpty(mFileText.Text) ? mFileText.Text : "";
        }
        /// <summary>
        /// Reads "-p", "-s" and "-c" flags, each followed by its value. If a flag appears twice,
        /// the later value wins.
        /// </summary>
        private void ParseCommandlineParameters(string[] args)
        {
            string oProjectName = null, oSwitchName = null, oConfigName = null;
            if (args != null)
            {
                // The bound stops one short of the end, so args[nIndex + 1] always exists. A flag
                // in the last position has no value and is ignored.
                for (int nIndex = 0; nIndex < ((args.Length) - 1); nIndex++)
                {
                    if (args[nIndex] == "-p")
                        oProjectName = args[nIndex + 1];
                    else if (args[nIndex] == "-s")
                        oSwitchName = args[nIndex + 1];
                    else if (args[nIndex] == "-c")
                        oConfigName = args[nIndex + 1];
                }
            }

            // Select tree node from command line if specified
            WindowHelper.SelectTreeNode(mCMProjectTree, oProjectName, oSwitchName, oConfigName);
        }

        /// <summary>
        /// Back door to help from MainForm
        /// </summary>
        private void DisplayHelp()
        {
            // Calls the helper with the config's help path and a topic built as "section/topic".
            BaseDiagramConfig config = mConfig;
            WindowHelper.DisplayHelpFile(
                null,
                config.HelpPath,
                HelpNavigator.Topic,
                config.HelpMainSection + "/" + config.HelpMainTopic,
                config.ToolName);
        }

        /// <summary>
        /// True only when each of the three trees has a selected node showing the config image. A
        /// project or switch node, or no selection, keeps OK disabled.
        /// </summary>
        private bool EnableOkButton()
        {
            return (
                (mCMProjectTree.SelectedNode != null && mCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
                && (mASMProjectTree.SelectedNode != null && mASMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
                && (mCs1kProjectTree.SelectedNode != null && mCs1kProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
                );
        }

        /// <summary>
        /// Opens the device in the folder that holds configPath and reads its type string. It
        /// accepts the config only when that string has the expected prefix and a third word whose
        /// first dot-separated field is at least 8.
        /// </summary>
        public bool CheckDeviceType(string configPath)
        {
            // we need to check if our Communication Manager is 8.0 or above
            // get device release from the configPath
            IDevice pvinput = new DeviceClass();
            int n = configPath.LastIndexOf('\\');
            string pProjectPath = configPath.Substring(0, n);
            pvinput.OpenDevice(pProjectPath);
            // get the Release string
            string rel = pvinput.type;
            pvinput.CloseDevice();

            int major = 0;
            if (rel.StartsWith("Communication Manager ")) // get version
            {
                // Example: if the third space-separated word is "8.1.3", fields[0] is "8" and
                // major becomes 8. If that word does not parse, the catch leaves major at 0, which
                // is then rejected.
                string[] fields = rel.Split(' ')[2].Split('.');
                try
                {
                    major = Int32.Parse(fields[0]);
                }
                catch { }
            }
            // A type string without the prefix also ends up here, because major stays 0.
            if (major < 8)
            {
                string ess = "NMT supports Communication Manager 8.0 and later only. " + rel + " found.";
                string message = "Version Mismatch";
                MessageBox.Show(ess, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // CMVersion is updated only on success, so a rejected device keeps the last accepted
            // value.
            CMVersion = rel;
            return true;
        }

        /// <summary>
        /// Returns the accumulated error text, or null when there is none. Blank input leaves
        /// ExtList as it was, which is why the OK handler clears it separately.
        /// </summary>
        private string ValidateExtRange(string RangeText)
        {
            string Errors = null;


            // first split into records
            if (!string.IsNullOrWhiteSpace(RangeText))
            {
                // used for range and singular matches
                ExtList = parseForExt(RangeText, out Errors );
            }

            return  Errors;
        }

        /// <summary>
        /// Splits the text on commas. Each segment is either a single extension or a from-to range.
        /// Errors are collected as newline-terminated messages rather than stopping at the first
        /// problem.
        /// </summary>
        private List<string> parseForExt(string ExtStr, out string Errors)
        {
            List<string> ExtList = new List<string>();
            Errors = null;
            string msgstr;

            string[] segs = ExtStr.Split(',');
            foreach (string rng in segs)
            {
                string[] sides = rng.Split('-');
                switch (sides.Length)
                {
                    case 1: // single ext

                        // Empty segments, such as those from ",," or a trailing comma, are skipped
                        // without an error.
                        if (string.IsNullOrWhiteSpace(rng.Trim()))
                            continue;

                        int number;
                        if (!int.TryParse(rng, out number))
                        {
                            Errors += "Numeric value expected [" + rng + "].\n";
                            continue;
                        }

                        // A single extension is always checked for duplicates and is stored
                        // trimmed, keeping any leading zeros as typed.
                        if (!AddUnique(ExtList, rng.Trim(), true, out msgstr))
                            Errors += msgstr;

                        break;

                    case 2: // range
                        int from, to;
                        if (!int.TryParse(sides[0], out from))
                        {
                            Errors += "Numeric value expected for 'from' [" + rng + "].\n";
                            continue;
                        }
                        if (!int.TryParse(sides[1], out to))
                        {
                            Errors += "Numeric value expected for 'to' [" + rng + "].\n";
                            continue;
                        }
                        if (to < from)
                        {
                            Errors += "Invalid Range [" + rng + "].\n";
                            continue;
                        }
                        // Both ends must have the same number of characters. Example: "0100-0103"
                        // gives "0100", "0101", "0102", "0103", while "5-10" is rejected here and
                        // "10-5" is rejected by the check above.
                        if (sides[0].Length != sides[1].Length)
                        {
                            Errors += "'to' and 'from' in range [" + rng + "] have to have the same length.\n";
                            continue;
                        }

                        // Duplicates are checked only when the list already holds entries. The
                        // numbers within one range increase, so a range added to an empty list
                        // cannot repeat itself.
                        bool bCheck = (ExtList.Count > 0);
                        for (int n = from; n <= to; n++)
                        {
                            // PadLeft restores the width of the 'from' text, so the zero-padded
                            // form is stored.
                            if (!AddUnique(ExtList, n.ToString().PadLeft(sides[0].Length, '0'), bCheck, out msgstr))
                                Errors += msgstr;
                        };
                        break;

                    // Three or more parts, as in "1-2-3", are rejected.
                    default:
                        Errors += "Invalid Expression [" + rng + "].\n";
                        break;
                }
            }
            return ExtList;
        }

        /// <summary>
        /// Appends ExtStr to the list. When bCheck is set and the value is already present, it
        /// leaves the list unchanged, returns false and sets the duplicate message.
        /// </summary>
        private bool AddUnique(List<string> ExtList, string ExtStr, bool bCheck, out string ErrStr)
        {
            bool Result = true;
            ErrStr = null;
            if (bCheck)
            {
                if (!ExtList.Contains(ExtStr))
                {
                    ExtList.Add(ExtStr);
                }
                else
                {
                    Result = false;
                    ErrStr = "Duplicate extension " + ExtStr + " found.\n";
                }
            }
            else
            {
                ExtList.Add(ExtStr);
            }
            return Result;
        }

        /// <summary>
        /// A checked box selects the adapter-migration suffix for the title, and an unchecked box
        /// selects the native-migration suffix.
        /// </summary>
        private void UpdateFormTitle(bool bADA)
        {
            string sTitle = "Nortel Migration Tool - ";
            string sTitle2 = bADA ? "GALDEVIA DEVICE ADAPTER MIGRATION" : "NATIVE AURA MIGRATION";
            this.Text = string.Format("{0}{1}", sTitle, sTitle2);
        }

        private void mCmProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Enable OK button if config node selected
            mOKButton.Enabled = false;

            // OK is disabled before the device check runs. If the check fails, the selection is
            // cleared and the tree collapsed, so the final EnableOkButton call returns false.
            if (mCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
            {
                string configPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
                if (!CheckDeviceType(configPath))
                {
                    mCMProjectTree.SelectedNode = null;
                    mCMProjectTree.CollapseAll();
                }
            }
            mOKButton.Enabled = EnableOkButton();
        }

        private void mCs1kProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Enable OK button if config node selected
            mOKButton.Enabled = EnableOkButton();
        }

        private void mAsmProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Enable OK button if config node selected
            mOKButton.Enabled = EnableOkButton();
        }

        /// <summary>
        /// Double-clicking the CM tree with nothing selected selects the first root node. Then it
        /// runs the OK path if all three trees are ready, or otherwise expands the selected node.
        /// </summary>
        private void mProjectTree_DoubleClick(object sender, EventArgs e)
        {
            if (mCMProjectTree.SelectedNode == null)
                mCMProjectTree.SelectedNode = mCMProjectTree.Nodes[0];
            if (EnableOkButton())
                mOKButton_Click(null, null);
            else
                mCMProjectTree.SelectedNode.Expand();
        }

        /// <summary>
        /// Saves the settings, validates the extension pool and then runs the dialogs. Any
        /// exception thrown along the way is reported in one error box.
        /// </summary>
        private void mOKButton_Click(object sender, EventArgs e)
        {
            try
            {
                string ErrorStr = null;

                // Performs OK processing
                OnSaveConfig();

                string CMProjectPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfig(mCMProjectTree));
                // The CS1K and SMGR paths use GetConfigAny, and the CM path uses GetConfig.
                string cs1kProjectPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mCs1kProjectTree));
                string ASMProjectPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mASMProjectTree));

                //validate if filled in
                if (!string.IsNullOrWhiteSpace(mExtPoolText.Text))
                {
                    ErrorStr = ValidateExtRange(mExtPoolText.Text);
                }
                else
                    ExtList = null;


                if (!string.IsNullOrWhiteSpace(ErrorStr))
                {
                    // trim the error message if too long
                    string[] msgs = ErrorStr.Split('\n');
                    // Each message ends in "\n", so the split adds one empty piece at the end.
                    // Twelve messages give 13 pieces and are cut to the first ten plus "...",
                    // while eleven messages are shown in full.
                    if (msgs.Length > 12)
                    {
                        ErrorStr = "";
                        for (int i = 0; i < 10; i++)
                            ErrorStr += msgs[i] + "\n";
                        ErrorStr += "...";
                    }

                    MessageBox.Show(ErrorStr, "Additional Extension Pool Validation Error",MessageBoxButtons.OK,MessageBoxIcon.Error);

                    // Focuses the pool text and selects all of it, so the user can correct it
                    // directly.
                    mExtPoolText.Focus();
                    mExtPoolText.SelectionStart = 0;
                    mExtPoolText.SelectionLength = mExtPoolText.TextLength;
                    return;
                }
                else
                    mConfig.Extensions = ExtList;

                NMTDataSet dataSet = new NMTDataSet();
                dataSet.CM_Version = CMVersion;
                dataSet.CM_CovPath = mCovPathText.Text;

                ProcessingDialog pd = new ProcessingDialog(CMProjectPath, cs1kProjectPath, ASMProjectPath, m_CustText.Text,
                    dataSet);
                pd.SReportName = "Site Estimate Report";
                DialogResult dr = pd.ShowDialog();
                GC.Collect();


                // If OK, this is where the map will be called and we need to modify dataset with
                // additional CS data before creating a table
                while (dr == DialogResult.OK)
                {
                    CS1kTNReplacement TNMap = new CS1kTNReplacement(dataSet, CMProjectPath);
                    if (dr == DialogResult.OK)
                    {
                        MapDialog mpd = new MapDialog(dataSet, TNMap);
                        dr = mpd.ShowDialog();
                    }

                    // Set after the map dialog on every pass, whatever that dialog returned.
                    mConfig.Replace = NMTConfig.REPLACE.ReplaceExisiting;
                    if (dr == DialogResult.OK)
                    {
                        CreateTable cr = new CreateTable(CMProjectPath, cs1kProjectPath, ASMProjectPath, m_CustText.Text,
                            dataSet, TNMap);
                        cr.SReportName = "Final Report";
                        dr = cr.ShowDialog();
                    }
                    if (dr == DialogResult.Cancel)
                    {
                        // Once a dialog is cancelled, the cancel button is relabelled "Close".
                        mCancelButton.Text = "&Close";
                    }
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to migrate data.\n" + ex.Message, "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on a new thread, so the click handler returns at once.
            new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp)).Start();
        }


        private void mBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Set once the current file text gives a usable folder. GetDirectoryName throws on an
            // invalid path, and the catch then lets the fallbacks below apply.
            bool bFlag = false;
            if (!string.IsNullOrEmpty(mFileText.Text))
            {
                try
                {

                    openFileDialog1.InitialDirectory = Path.GetDirectoryName(mFileText.Text);
                    bFlag = true;
                }
                catch { }
            }

            // Next choice is the selected CS1K config folder, then Documents, narrowed to Galdevia
            // and then ProVision when those folders exist.
            if (!bFlag && mCs1kProjectTree.SelectedNode != null && mCs1kProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE)
            {
                openFileDialog1.InitialDirectory = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(mCs1kProjectTree));
            }
            else if (!bFlag)
            {
                // use mydocuments/galdevia/provision or mydocuments
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (Directory.Exists(Path.Combine(openFileDialog1.InitialDirectory, "Galdevia")))
                    openFileDialog1.InitialDirectory = Path.Combine(openFileDialog1.InitialDirectory, "Galdevia");
                if (Directory.Exists(Path.Combine(openFileDialog1.InitialDirectory, "ProVision")))
                    openFileDialog1.InitialDirectory = Path.Combine(openFileDialog1.InitialDirectory, "ProVision");
            }
            openFileDialog1.Filter = "rec files (*.rec)|*.rec|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            if (!string.IsNullOrEmpty(mFileText.Text))
            {
                openFileDialog1.FileName = mFileText.Text;
            }
            else
            {
                // The dialog suggests database.rec in the starting folder only when that file
                // exists there; otherwise it starts with no file name.
                openFileDialog1.FileName = Path.Combine(openFileDialog1.InitialDirectory, "database.rec");
                if (!File.Exists(openFileDialog1.FileName))
                {
                    openFileDialog1.FileName = "";
                }

            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                mFileText.Text = openFileDialog1.FileName;
            }

        }

        private void mADAcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Stored at once as the inverse of the checkbox, matching how the constructor reads
            // it.
            mConfig.MigrateAll = !mADAcheckBox.Checked;
            UpdateFormTitle(mADAcheckBox.Checked);
        }

        private void mNativeNameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mConfig.UseNativeName = mNativeNameCheckBox.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container owns the image list, so disposing the container also disposes
            // it.
            if (disposing && components != null)
                components.Dispose();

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Cs1k", 18, 19, new System.Windows.Forms.TreeNode[] {
            treeNode15});
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Switch", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode19});
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Config", 4, 5);
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Session Manager", 2, 3, new System.Windows.Forms.TreeNode[] {
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Project", 0, 1, new System.Windows.Forms.TreeNode[] {
            treeNode22});
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mCs1kProjectTree = new System.Windows.Forms.TreeView();
            this.mOKButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mBasePanel = new System.Windows.Forms.Panel();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.mHelpButton = new System.Windows.Forms.Button();
            this.mTreePanel = new System.Windows.Forms.Panel();
            this.mGroupCMConfig = new System.Windows.Forms.GroupBox();
            this.mCMProjectTree = new System.Windows.Forms.TreeView();
            this.mGroupASMConfig = new System.Windows.Forms.GroupBox();
            this.mASMProjectTree = new System.Windows.Forms.TreeView();
            this.mNortelConfigGroup = new System.Windows.Forms.GroupBox();
            this.mGroupCustom = new System.Windows.Forms.GroupBox();
            this.mCovPathText = new System.Windows.Forms.TextBox();
            this.labelCust = new System.Windows.Forms.Label();
            this.m_CustText = new System.Windows.Forms.TextBox();
            this.mlabelCovPath = new System.Windows.Forms.Label();
            this.labelExtPool = new System.Windows.Forms.Label();
            this.mExtPoolText = new System.Windows.Forms.TextBox();
            this.mNativeNameCheckBox = new System.Windows.Forms.CheckBox();
            this.mBrowseButton = new System.Windows.Forms.Button();
            this.mFileText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.mGroupOptions = new System.Windows.Forms.GroupBox();
            this.mADAcheckBox = new System.Windows.Forms.CheckBox();
            this.mDescriptionText = new System.Windows.Forms.TextBox();
            this.mDescriptionLabel = new System.Windows.Forms.Label();
            this.mCustomerNameText = new System.Windows.Forms.TextBox();
            this.mCustomerNameLabel = new System.Windows.Forms.Label();
            this.mBasePanel.SuspendLayout();
            this.mButtonPanel.SuspendLayout();
            this.mTreePanel.SuspendLayout();
            this.mGroupCMConfig.SuspendLayout();
            this.mGroupASMConfig.SuspendLayout();
            this.mNortelConfigGroup.SuspendLayout();
            this.mGroupCustom.SuspendLayout();
            this.mGroupOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "");
            this.mImageList.Images.SetKeyName(1, "");
            this.mImageList.Images.SetKeyName(2, "");
            this.mImageList.Images.SetKeyName(3, "");
            this.mImageList.Images.SetKeyName(4, "");
            this.mImageList.Images.SetKeyName(5, "");
            this.mImageList.Images.SetKeyName(6, "");
            this.mImageList.Images.SetKeyName(7, "");
            this.mImageList.Images.SetKeyName(8, "");
            this.mImageList.Images.SetKeyName(9, "");
            this.mImageList.Images.SetKeyName(10, "");
            this.mImageList.Images.SetKeyName(11, "");
            this.mImageList.Images.SetKeyName(12, "");
            this.mImageList.Images.SetKeyName(13, "");
            this.mImageList.Images.SetKeyName(14, "");
            this.mImageList.Images.SetKeyName(15, "");
            this.mImageList.Images.SetKeyName(16, "");
            this.mImageList.Images.SetKeyName(17, "");
            this.mImageList.Images.SetKeyName(18, "");
            this.mImageList.Images.SetKeyName(19, "");
            // 
            // mCs1kProjectTree
            // 
            this.mCs1kProjectTree.HideSelection = false;
            this.mCs1kProjectTree.ImageIndex = 0;
            this.mCs1kProjectTree.ImageList = this.mImageList;
            this.mCs1kProjectTree.Location = new System.Drawing.Point(9, 25);
            this.mCs1kProjectTree.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mCs1kProjectTree.Name = "mCs1kProjectTree";
            treeNode15.ImageIndex = 4;
            treeNode15.Name = "";
            treeNode15.SelectedImageIndex = 5;
            treeNode15.Text = "Config";
            treeNode16.ImageIndex = 18;
            treeNode16.Name = "";
            treeNode16.SelectedImageIndex = 19;
            treeNode16.Text = "Cs1k";
            treeNode17.ImageIndex = 0;
            treeNode17.Name = "";
            treeNode17.SelectedImageIndex = 1;
            treeNode17.Text = "Project";
            this.mCs1kProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode17});
            this.mCs1kProjectTree.SelectedImageIndex = 0;
            this.mCs1kProjectTree.Size = new System.Drawing.Size(305, 195);
            this.mCs1kProjectTree.Sorted = true;
            this.mCs1kProjectTree.TabIndex = 0;
            this.mCs1kProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mCs1kProjectTree_AfterSelect);
            // 
            // mOKButton
            // 
            this.mOKButton.Enabled = false;
            this.mOKButton.Location = new System.Drawing.Point(0, 2);
            this.mOKButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new System.Drawing.Size(85, 26);
            this.mOKButton.TabIndex = 0;
            this.mOKButton.Text = "Ne&xt";
            this.mOKButton.UseVisualStyleBackColor = true;
            this.mOKButton.Click += new System.EventHandler(this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mCancelButton.Location = new System.Drawing.Point(91, 2);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(85, 26);
            this.mCancelButton.TabIndex = 1;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mBasePanel
            // 
            this.mBasePanel.Controls.Add(this.mButtonPanel);
            this.mBasePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBasePanel.Location = new System.Drawing.Point(0, 735);
            this.mBasePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mBasePanel.Name = "mBasePanel";
            this.mBasePanel.Size = new System.Drawing.Size(694, 36);
            this.mBasePanel.TabIndex = 1;
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mButtonPanel.Controls.Add(this.mOKButton);
            this.mButtonPanel.Controls.Add(this.mHelpButton);
            this.mButtonPanel.Controls.Add(this.mCancelButton);
            this.mButtonPanel.Location = new System.Drawing.Point(373, 2);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(271, 28);
            this.mButtonPanel.TabIndex = 0;
            // 
            // mHelpButton
            // 
            this.mHelpButton.Location = new System.Drawing.Point(182, 2);
            this.mHelpButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mHelpButton.Name = "mHelpButton";
            this.mHelpButton.Size = new System.Drawing.Size(85, 26);
            this.mHelpButton.TabIndex = 2;
            this.mHelpButton.Text = "&Help";
            this.mHelpButton.UseVisualStyleBackColor = true;
            this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
            // 
            // mTreePanel
            // 
            this.mTreePanel.Controls.Add(this.mGroupCMConfig);
            this.mTreePanel.Controls.Add(this.mGroupASMConfig);
            this.mTreePanel.Controls.Add(this.mNortelConfigGroup);
            this.mTreePanel.Controls.Add(this.mGroupOptions);
            this.mTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTreePanel.Location = new System.Drawing.Point(0, 0);
            this.mTreePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mTreePanel.Name = "mTreePanel";
            this.mTreePanel.Padding = new System.Windows.Forms.Padding(5);
            this.mTreePanel.Size = new System.Drawing.Size(694, 735);
            this.mTreePanel.TabIndex = 0;
            // 
            // mGroupCMConfig
            // 
            this.mGroupCMConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mGroupCMConfig.Controls.Add(this.mCMProjectTree);
            this.mGroupCMConfig.Location = new System.Drawing.Point(8, 473);
            this.mGroupCMConfig.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mGroupCMConfig.Name = "mGroupCMConfig";
            this.mGroupCMConfig.Padding = new System.Windows.Forms.Padding(9, 12, 9, 7);
            this.mGroupCMConfig.Size = new System.Drawing.Size(325, 255);
            this.mGroupCMConfig.TabIndex = 2;
            this.mGroupCMConfig.TabStop = false;
            this.mGroupCMConfig.Text = "Target &CM Configuration";
            // 
            // mCMProjectTree
            // 
            this.mCMProjectTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mCMProjectTree.HideSelection = false;
            this.mCMProjectTree.ImageIndex = 0;
            this.mCMProjectTree.ImageList = this.mImageList;
            this.mCMProjectTree.Location = new System.Drawing.Point(9, 27);
            this.mCMProjectTree.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mCMProjectTree.Name = "mCMProjectTree";
            treeNode18.ImageIndex = 4;
            treeNode18.Name = "";
            treeNode18.SelectedImageIndex = 5;
            treeNode18.Text = "Config";
            treeNode19.ImageIndex = 2;
            treeNode19.Name = "";
            treeNode19.SelectedImageIndex = 3;
            treeNode19.Text = "Switch";
            treeNode20.ImageIndex = 0;
            treeNode20.Name = "";
            treeNode20.SelectedImageIndex = 1;
            treeNode20.Text = "Project";
            this.mCMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode20});
            this.mCMProjectTree.SelectedImageIndex = 0;
            this.mCMProjectTree.Size = new System.Drawing.Size(307, 221);
            this.mCMProjectTree.Sorted = true;
            this.mCMProjectTree.TabIndex = 0;
            this.mCMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mCmProjectTree_AfterSelect);
            this.mCMProjectTree.DoubleClick += new System.EventHandler(this.mProjectTree_DoubleClick);
            // 
            // mGroupASMConfig
            // 
            this.mGroupASMConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mGroupASMConfig.Controls.Add(this.mASMProjectTree);
            this.mGroupASMConfig.Location = new System.Drawing.Point(339, 473);
            this.mGroupASMConfig.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mGroupASMConfig.Name = "mGroupASMConfig";
            this.mGroupASMConfig.Padding = new System.Windows.Forms.Padding(9, 12, 9, 7);
            this.mGroupASMConfig.Size = new System.Drawing.Size(347, 255);
            this.mGroupASMConfig.TabIndex = 3;
            this.mGroupASMConfig.TabStop = false;
            this.mGroupASMConfig.Text = "Target &SMGR Configuration";
            // 
            // mASMProjectTree
            // 
            this.mASMProjectTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mASMProjectTree.HideSelection = false;
            this.mASMProjectTree.ImageIndex = 0;
            this.mASMProjectTree.ImageList = this.mImageList;
            this.mASMProjectTree.Location = new System.Drawing.Point(9, 27);
            this.mASMProjectTree.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mASMProjectTree.Name = "mASMProjectTree";
            treeNode21.ImageIndex = 4;
            treeNode21.Name = "";
            treeNode21.SelectedImageIndex = 5;
            treeNode21.Text = "Config";
            treeNode22.ImageIndex = 2;
            treeNode22.Name = "";
            treeNode22.SelectedImageIndex = 3;
            treeNode22.Text = "Session Manager";
            treeNode23.ImageIndex = 0;
            treeNode23.Name = "";
            treeNode23.SelectedImageIndex = 1;
            treeNode23.Text = "Project";
            this.mASMProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode23});
            this.mASMProjectTree.SelectedImageIndex = 0;
            this.mASMProjectTree.Size = new System.Drawing.Size(327, 219);
            this.mASMProjectTree.Sorted = true;
            this.mASMProjectTree.TabIndex = 0;
            this.mASMProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mAsmProjectTree_AfterSelect);
            // 
            // mNortelConfigGroup
            // 
            this.mNortelConfigGroup.Controls.Add(this.mGroupCustom);
            this.mNortelConfigGroup.Controls.Add(this.mBrowseButton);
            this.mNortelConfigGroup.Controls.Add(this.mFileText);
            this.mNortelConfigGroup.Controls.Add(this.label2);
            this.mNortelConfigGroup.Controls.Add(this.mCs1kProjectTree);
            this.mNortelConfigGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.mNortelConfigGroup.Location = new System.Drawing.Point(5, 190);
            this.mNortelConfigGroup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mNortelConfigGroup.Name = "mNortelConfigGroup";
            this.mNortelConfigGroup.Padding = new System.Windows.Forms.Padding(9, 12, 9, 7);
            this.mNortelConfigGroup.Size = new System.Drawing.Size(684, 265);
            this.mNortelConfigGroup.TabIndex = 1;
            this.mNortelConfigGroup.TabStop = false;
            this.mNortelConfigGroup.Text = "Source CS1&K Configuration";
            // 
            // mGroupCustom
            // 
            this.mGroupCustom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mGroupCustom.Controls.Add(this.mADAcheckBox);
            this.mGroupCustom.Controls.Add(this.mCovPathText);
            this.mGroupCustom.Controls.Add(this.labelCust);
            this.mGroupCustom.Controls.Add(this.m_CustText);
            this.mGroupCustom.Controls.Add(this.mlabelCovPath);
            this.mGroupCustom.Controls.Add(this.labelExtPool);
            this.mGroupCustom.Controls.Add(this.mExtPoolText);
            this.mGroupCustom.Controls.Add(this.mNativeNameCheckBox);
            this.mGroupCustom.Location = new System.Drawing.Point(324, 27);
            this.mGroupCustom.Name = "mGroupCustom";
            this.mGroupCustom.Size = new System.Drawing.Size(351, 195);
            this.mGroupCustom.TabIndex = 1;
            this.mGroupCustom.TabStop = false;
            this.mGroupCustom.Text = "Migration Settings";
            // 
            // mCovPathText
            // 
            this.mCovPathText.Location = new System.Drawing.Point(163, 79);
            this.mCovPathText.Margin = new System.Windows.Forms.Padding(4);
            this.mCovPathText.Name = "mCovPathText";
            this.mCovPathText.Size = new System.Drawing.Size(57, 22);
            this.mCovPathText.TabIndex = 3;
            this.mCovPathText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelCust
            // 
            this.labelCust.AutoSize = true;
            this.labelCust.Location = new System.Drawing.Point(13, 55);
            this.labelCust.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCust.Name = "labelCust";
            this.labelCust.Size = new System.Drawing.Size(142, 17);
            this.labelCust.TabIndex = 0;
            this.labelCust.Text = "CS1K CUST N&umber:";
            // 
            // m_CustText
            // 
            this.m_CustText.Location = new System.Drawing.Point(163, 50);
            this.m_CustText.Margin = new System.Windows.Forms.Padding(4);
            this.m_CustText.Name = "m_CustText";
            this.m_CustText.Size = new System.Drawing.Size(57, 22);
            this.m_CustText.TabIndex = 1;
            this.m_CustText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // mlabelCovPath
            // 
            this.mlabelCovPath.AutoSize = true;
            this.mlabelCovPath.Location = new System.Drawing.Point(13, 82);
            this.mlabelCovPath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mlabelCovPath.Name = "mlabelCovPath";
            this.mlabelCovPath.Size = new System.Drawing.Size(130, 17);
            this.mlabelCovPath.TabIndex = 2;
            this.mlabelCovPath.Text = "CM Coverage &Path:";
            // 
            // labelExtPool
            // 
            this.labelExtPool.AutoSize = true;
            this.labelExtPool.Location = new System.Drawing.Point(13, 109);
            this.labelExtPool.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelExtPool.Name = "labelExtPool";
            this.labelExtPool.Size = new System.Drawing.Size(171, 17);
            this.labelExtPool.TabIndex = 4;
            this.labelExtPool.Text = "&Additional Extension Pool:";
            // 
            // mExtPoolText
            // 
            this.mExtPoolText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mExtPoolText.Location = new System.Drawing.Point(18, 130);
            this.mExtPoolText.Margin = new System.Windows.Forms.Padding(4);
            this.mExtPoolText.Name = "mExtPoolText";
            this.mExtPoolText.Size = new System.Drawing.Size(328, 22);
            this.mExtPoolText.TabIndex = 5;
            // 
            // mNativeNameCheckBox
            // 
            this.mNativeNameCheckBox.AutoSize = true;
            this.mNativeNameCheckBox.Location = new System.Drawing.Point(18, 162);
            this.mNativeNameCheckBox.Name = "mNativeNameCheckBox";
            this.mNativeNameCheckBox.Size = new System.Drawing.Size(210, 21);
            this.mNativeNameCheckBox.TabIndex = 6;
            this.mNativeNameCheckBox.Text = "Using station\'s Na&tive Name";
            this.mNativeNameCheckBox.UseVisualStyleBackColor = true;
            this.mNativeNameCheckBox.CheckedChanged += new System.EventHandler(this.mNativeNameCheckBox_CheckedChanged);
            // 
            // mBrowseButton
            // 
            this.mBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mBrowseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mBrowseButton.Location = new System.Drawing.Point(543, 229);
            this.mBrowseButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mBrowseButton.Name = "mBrowseButton";
            this.mBrowseButton.Size = new System.Drawing.Size(85, 26);
            this.mBrowseButton.TabIndex = 4;
            this.mBrowseButton.Text = "&Browse...";
            this.mBrowseButton.UseVisualStyleBackColor = true;
            this.mBrowseButton.Click += new System.EventHandler(this.mBrowseButton_Click);
            // 
            // mFileText
            // 
            this.mFileText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mFileText.Location = new System.Drawing.Point(170, 231);
            this.mFileText.Margin = new System.Windows.Forms.Padding(4);
            this.mFileText.Name = "mFileText";
            this.mFileText.Size = new System.Drawing.Size(352, 22);
            this.mFileText.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 234);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Database.rec &Location:";
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add(this.mDescriptionText);
            this.mGroupOptions.Controls.Add(this.mDescriptionLabel);
            this.mGroupOptions.Controls.Add(this.mCustomerNameText);
            this.mGroupOptions.Controls.Add(this.mCustomerNameLabel);
            this.mGroupOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupOptions.Location = new System.Drawing.Point(5, 5);
            this.mGroupOptions.Margin = new System.Windows.Forms.Padding(5);
            this.mGroupOptions.Name = "mGroupOptions";
            this.mGroupOptions.Padding = new System.Windows.Forms.Padding(9, 12, 9, 7);
            this.mGroupOptions.Size = new System.Drawing.Size(684, 185);
            this.mGroupOptions.TabIndex = 0;
            this.mGroupOptions.TabStop = false;
            this.mGroupOptions.Text = "Project Details";
            // 
            // mADAcheckBox
            // 
            this.mADAcheckBox.AutoSize = true;
            this.mADAcheckBox.Location = new System.Drawing.Point(19, 25);
            this.mADAcheckBox.Name = "mADAcheckBox";
            this.mADAcheckBox.Size = new System.Drawing.Size(210, 21);
            this.mADAcheckBox.TabIndex = 5;
            this.mADAcheckBox.Text = "Using Galdevia Device Adapter";
            this.mADAcheckBox.UseVisualStyleBackColor = true;
            this.mADAcheckBox.CheckedChanged += new System.EventHandler(this.mADAcheckBox_CheckedChanged);
            // 
            // mDescriptionText
            // 
            this.mDescriptionText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDescriptionText.Location = new System.Drawing.Point(9, 99);
            this.mDescriptionText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mDescriptionText.MaxLength = 1000;
            this.mDescriptionText.Multiline = true;
            this.mDescriptionText.Name = "mDescriptionText";
            this.mDescriptionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mDescriptionText.Size = new System.Drawing.Size(666, 64);
            this.mDescriptionText.TabIndex = 3;
            // 
            // mDescriptionLabel
            // 
            this.mDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mDescriptionLabel.Location = new System.Drawing.Point(9, 79);
            this.mDescriptionLabel.Name = "mDescriptionLabel";
            this.mDescriptionLabel.Size = new System.Drawing.Size(666, 18);
            this.mDescriptionLabel.TabIndex = 2;
            this.mDescriptionLabel.Text = "&Description:";
            // 
            // mCustomerNameText
            // 
            this.mCustomerNameText.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameText.Location = new System.Drawing.Point(9, 45);
            this.mCustomerNameText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mCustomerNameText.MaxLength = 100;
            this.mCustomerNameText.Name = "mCustomerNameText";
            this.mCustomerNameText.Size = new System.Drawing.Size(666, 22);
            this.mCustomerNameText.TabIndex = 1;
            // 
            // mCustomerNameLabel
            // 
            this.mCustomerNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mCustomerNameLabel.Location = new System.Drawing.Point(9, 27);
            this.mCustomerNameLabel.Name = "mCustomerNameLabel";
            this.mCustomerNameLabel.Size = new System.Drawing.Size(666, 18);
            this.mCustomerNameLabel.TabIndex = 0;
            this.mCustomerNameLabel.Text = "Customer &Name:";
            // 
            // MainForm
            // 
            this.AcceptButton = this.mOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(694, 771);
            this.Controls.Add(this.mTreePanel);
            this.Controls.Add(this.mBasePanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(581, 670);
            this.Name = "MainForm";
            this.Text = "Nortel Migration Tool";
            this.mBasePanel.ResumeLayout(false);
            this.mButtonPanel.ResumeLayout(false);
            this.mTreePanel.ResumeLayout(false);
            this.mGroupCMConfig.ResumeLayout(false);
            this.mGroupASMConfig.ResumeLayout(false);
            this.mNortelConfigGroup.ResumeLayout(false);
            this.mNortelConfigGroup.PerformLayout();
            this.mGroupCustom.ResumeLayout(false);
            this.mGroupCustom.PerformLayout();
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Container created in InitializeComponent to own designer components, such as the image
        /// list; it is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private ImageList mImageList;
        /// <summary>
        /// Source tree: a selection here only re-evaluates the OK button, unlike the CM tree, which
        /// also runs a device check.
        /// </summary>
        private TreeView mCs1kProjectTree;
        private Button mOKButton;
        private Button mCancelButton;
        private Panel mBasePanel;
        private Panel mButtonPanel;
        private Panel mTreePanel;
        private Button mHelpButton;
        private TextBox mCustomerNameText;
        private Label mCustomerNameLabel;
        protected GroupBox mGroupOptions;
        private GroupBox mGroupCMConfig;
        private Label mDescriptionLabel;
        private TextBox mDescriptionText;
        private GroupBox mNortelConfigGroup;
        private TextBox mExtPoolText;
        private CheckBox mNativeNameCheckBox;
        private Label labelExtPool;
        private Label labelCust;
        private TextBox m_CustText;
        private GroupBox mGroupASMConfig;
        private TreeView mASMProjectTree;
        /// <summary>
        /// Target tree whose config selection triggers CheckDeviceType; it is also the tree that
        /// command-line selection and double-click act on.
        /// </summary>
        private TreeView mCMProjectTree;
        private Button mBrowseButton ;
        /// <summary>
        /// Holds the database file path; its folder seeds the browse dialog and its text is stored
        /// as the config's database file path.
        /// </summary>
        private TextBox mFileText;
        private Label label2;
        private TextBox mCovPathText;
        private Label mlabelCovPath;
        private GroupBox mGroupCustom;
        private CheckBox mADAcheckBox;
    }
}
