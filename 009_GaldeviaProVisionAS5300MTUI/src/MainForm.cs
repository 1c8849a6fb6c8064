/*
 * Collects project details, web-service connection settings and one CM and one ASM configuration,
 * then runs the migration dialogs. The two-argument constructor restores the connection fields
 * from the registry, decrypting the stored password, and MainForm_FormClosing writes them back
 * with the password encrypted. The tree selection handlers record the chosen configuration paths
 * in fields, and the CM handler runs CheckDeviceType, which also records CMVersion. The
 * text-changed handlers decide whether Next is enabled by calling EnableOkButton alone.
 * okButton_Click validates again with CheckConnectionSettings and then passes those shared fields
 * into ProcessingDialog, MapDialog and CreateTable through one AS5300DataSet.
 */
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;
using System;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Galdevia.ProVision.AS5300MT.Data;
using CRYPTOWRAPPERLib;
using PVNValidation;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.AS5300MT.UI
{
    /// <summary>
    /// Main form representing AS5300MT Tool.
    /// </summary>
    public partial class MainForm : Form
    {
        #region FIELDS

        // Messages
        private const string MESSAGE_BOX_ERROR_HEADING = "Error";
        /// <summary>
        /// Window message id that DefWndProc intercepts; it stays 0 when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly uint mMsgId = 0;
        /// <summary>
        /// Shared configuration singleton; only the two-argument constructor assigns it, and the
        /// help, save and license code all read it.
        /// </summary>
        private readonly AS5300MTConfig mConfig;
        /// <summary>
        /// Full path of the selected ASM configuration, set by ASMProjectTree_AfterSelect and
        /// passed to the processing and table dialogs.
        /// </summary>
        string sAsmConfigPath;
        /// <summary>
        /// Full path of the selected CM configuration, set by CMProjectTree_AfterSelect;
        /// CheckDeviceType reads it to locate the device.
        /// </summary>
        string sCMConfigPath;
        /// <summary>
        /// Device type text from the last CheckDeviceType that passed, copied into the data set
        /// when Next is clicked.
        /// </summary>
        private string CMVersion;

        #endregion FIELD

        #region KEYS

        /// <summary>
        /// Value names under AS5300MTConfig.AS5300RegKey, read at construction and written on
        /// close; the password value holds encrypted text.
        /// </summary>
        private const string REG_SUBKEY_HOST = "host";
        private const string REG_SUBKEY_PORT = "Port";
        private const string REG_SUBKEY_USERNAME = "UserName";
        private const string REG_SUBKEY_PSWD = "Pswd";
        private const string REG_SUBKEY_DOMAIN = "Domain";
        #endregion KEYS

        #region CONSTRUCTORS

        /// <summary>
        /// Default form constructor.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="args">Launch arguments.</param>
        public MainForm(string[] args, uint msgId)
        {
            // Must run first, because every later step writes into controls created here.
            InitializeComponent();
            mConfig = AS5300MTConfig.Instance;
            // Setting the text boxes raises their TextChanged handlers, but both trees have no
            // selection yet, so EnableOkButton keeps Next disabled.
            LoadControlValuesFromRegistry();
            mMsgId = msgId;

            // Config load
            mCustomerNameText.Text = mConfig.CustomerName;
            mDescriptionText.Text = mConfig.Description;
            // The ASM tree gets an extension list, so it is populated differently from the CM
            // tree.
            WindowHelper.PopulateTreeView(mCMProjectTree);
            WindowHelper.PopulateTreeView(mASMProjectTree, new string[] { ".smi" });
            // Stores the license key name in the shared config.
            GetLicenseKeyName();
        }

        #endregion CONSTRUCTORS

        #region METHODS
        /// <summary>
        /// Makrste to adapt unique windows messaging.
        /// </summary>
        /// <param name="msg">Message.</param>
        protected override void DefWndProc(ref Message msg)
        {
            // A message carrying the registered id brings this window forward instead of getting
            // default processing.
            if (msg.Msg == mMsgId)
            {
                WindowHelper.ActivateWind(this);
            }
            else
            {
                base.DefWndProc(ref msg);
            }
        }

        /// <summary>
        /// Save config data.
        /// </summary>
        protected void OnSaveConfig()
        {
            // Config save.
            mConfig.CustomerName = mCustomerNameText.Text;
            // Called from okButton_Click before the dialogs run, so the config holds the current
            // project details.
            mConfig.Description = mDescriptionText.Text;
        }

        /// <summary>
        /// Diaplay Help file using the WindowHelper class.
        /// </summary>
        private void DisplayHelp()
        {
            // Topic path is section plus "/" plus topic; runs on the thread started by
            // helpButton_Click.
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath,
                HelpNavigator.Topic, mConfig.HelpMainSection + "/" +
                mConfig.HelpMainTopic, mConfig.ToolName);
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, showing a single
        /// error box and returning false.
        /// </summary>
        private bool CheckConnectionSettings()
        {
            if (mHostNameText.Text.Length == 0)
            {
                DisplayErrorMessageBox("Host name is empty, please enter value");
                return false;
            }
            if (string.IsNullOrEmpty(mPortText.Text))
            {
                DisplayErrorMessageBox("Port is empty, please enter value.");
                return false;
            }
            else
            {
                short portValue = 0;
                // Accepts any value in the short range, -32768 to 32767, so "8443" passes and
                // "70000" fails.
                if (!short.TryParse(mPortText.Text.ToString(), out portValue))
                {
                    DisplayErrorMessageBox("Invalid port number specified.");
                    return false;
                }
            }
            if (mUsernameText.Text.Length == 0)
            {
                DisplayErrorMessageBox("Username is empty, please enter value.");
                return false;
            }
            // Checked before the empty test, so a mismatch clears both boxes, and their
            // TextChanged handlers then disable Next.
            if (mConfirmPasswordText.Text != mPasswordText.Text)
            {
                DisplayErrorMessageBox("Server passwords do not match.");
                mConfirmPasswordText.Text = mPasswordText.Text = string.Empty;
                return false;
            }
            if (mPasswordText.Text.Length == 0)
            {
                DisplayErrorMessageBox("Password is empty, please enter value.");
                return false;
            }
            if (mDomainText.Text.Length == 0)
            {
                DisplayErrorMessageBox("Domain is empty, please enter value.");
                return false;
            }

            // A node counts as a configuration only when its image index equals
            // WindowHelper.CONFIG_IMAGE.
            if (mCMProjectTree.SelectedNode == null || mCMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
            {
                DisplayErrorMessageBox("Please select a CM configuration.");
                return false;
            }
            if (mASMProjectTree.SelectedNode == null || mASMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
            {
                DisplayErrorMessageBox("Please select a ASM configuration.");
                return false;
            }
            
            
            return true;
        }

        /// <summary>
        /// To check the enable or disable of OK button
        /// </summary>

        private bool EnableOkButton()

        {
            // Checks only that fields are non-empty and both config nodes are selected; port
            // parsing and password matching wait for CheckConnectionSettings.
            return (mCMProjectTree.SelectedNode != null && mCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE &&
                       mASMProjectTree.SelectedNode != null && mASMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE &&
                        !string.IsNullOrEmpty(mHostNameText.Text) && !string.IsNullOrEmpty(mPortText.Text) &&
                        !string.IsNullOrEmpty(mUsernameText.Text) && !string.IsNullOrEmpty(mConfirmPasswordText.Text) &&
                        !string.IsNullOrEmpty(mPasswordText.Text) && !string.IsNullOrEmpty(mDomainText.Text));
        }

        /// <summary>
        /// Opens the device in the folder above configPath, so the path needs a backslash; for
        /// example "...\Switch\Config" opens "...\Switch".
        /// </summary>
        public bool CheckDeviceType(string configPath)
        {
            PVN.Device remoteDevice = new PVN.Device();
            int intpath = configPath.LastIndexOf('\\');
            string CMPath = configPath.Substring(0, intpath);
            remoteDevice.OpenDevice(CMPath);
            string cmDeviceType = remoteDevice.type;
            remoteDevice.CloseDevice();
            int version = 0;
            int release = 0;
            if (cmDeviceType.StartsWith("Communication Manager "))
            {
                // "Communication Manager 8.1.3" splits to "8.1.3" and then ["8","1","3"], giving
                // version 8 and release 1; for "Communication Manager 10" the release index
                // throws, the catch swallows it, and version 10 with release 0 stays.
                string[] cmDeviceInfo = (cmDeviceType.Split(' '))[2].Split('.');
                try
                {
                    version = int.Parse(cmDeviceInfo[0]);
                    release = int.Parse(cmDeviceInfo[1]);
                }
                catch { }
            }
            // A type without the prefix keeps 0.0 and is rejected, as are 7.x and 8.0; the box
            // names the type that was found.
            if (version < 8 || (version == 8 && release < 1))
            {
                string Message = "AS5300 supports Communication Manager 8.1 and later only. " + cmDeviceType + " found.";
                string Caption = "Version Mismatch";
                System.Windows.Forms.MessageBox.Show(Message, Caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                mOKButton.Enabled = false;
                return false;
            }
            // Recorded only when the check passes.
            CMVersion = cmDeviceType;
            return true;
        }
        /// <summary>
        /// Displays an error message.
        /// </summary>
        /// <param name="message">The message to display.</param>
        private void DisplayErrorMessageBox(string message)
        {
            System.Windows.Forms.MessageBox.Show(message,
             MESSAGE_BOX_ERROR_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// To read the license key name.
        /// </summary>
        private void GetLicenseKeyName()
        {

            LicenseClass licenseClass = new LicenseClass();
            mConfig.LicenseKeyName = licenseClass.KeyName;

        }

        private void LoadControlValuesFromRegistry()
        {
            Microsoft.Win32.RegistryKey RootKey = AS5300MTConfig.AS5300RegKey;
            // Missing values come back as null; assigning null to a TextBox leaves it empty.
            mHostNameText.Text = (string)RootKey.GetValue(REG_SUBKEY_HOST);
            mPortText.Text = (string)RootKey.GetValue(REG_SUBKEY_PORT);
            mUsernameText.Text = (string)RootKey.GetValue(REG_SUBKEY_USERNAME);
            // The raw stored text goes in first and is replaced below by the decrypted value when
            // one exists.
            mPasswordText.Text = (string)RootKey.GetValue(REG_SUBKEY_PSWD);
            Crypto objCrypto = new CryptoClass();
            string strpassword = (string)RootKey.GetValue(REG_SUBKEY_PSWD);
            string strDecPassword = string.Empty;
            if (strpassword != null)
            {
                try
                {
                    // A failed decrypt leaves both password boxes empty instead of stopping the
                    // load.
                    objCrypto.Decrypt(strpassword, out strDecPassword);
                }
                catch (Exception)
                {
                    strDecPassword = string.Empty;
                }
                // Fills both boxes with the same value, so the confirmation check passes without
                // retyping.
                mPasswordText.Text = mConfirmPasswordText.Text = strDecPassword;
            }
            mDomainText.Text = (string)RootKey.GetValue(REG_SUBKEY_DOMAIN);
            RootKey.Close();
        }
        /// <summary>
        /// The password value is first overwritten with an empty string and gets the encrypted text
        /// only when both boxes match, so a mismatch on close leaves no stored password.
        /// </summary>
        private void SaveControlValuesToRegistry()
        {
            Microsoft.Win32.RegistryKey regKey = AS5300MTConfig.AS5300RegKey;
            regKey.SetValue(REG_SUBKEY_HOST, mHostNameText.Text, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_PORT, mPortText.Text, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_USERNAME, mUsernameText.Text, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_PSWD, string.Empty, Microsoft.Win32.RegistryValueKind.String);
            regKey.SetValue(REG_SUBKEY_DOMAIN, mDomainText.Text, Microsoft.Win32.RegistryValueKind.String);
            string strEncPassword = string.Empty;
            if (mPasswordText.Text == mConfirmPasswordText.Text)
            {
                Crypto crypObj = new CryptoClass();
                crypObj.Encrypt(mPasswordText.Text, out strEncPassword);
                regKey.SetValue(REG_SUBKEY_PSWD, strEncPassword, Microsoft.Win32.RegistryValueKind.String);
            }
            regKey.Close();
        }
        #endregion METHODS
        /// <summary>
        /// Ok Event Handler.
        /// </summary>
        /// <param name="sender">The object that raised this event.</param>
        /// <param name="e">Arguments detailing this event.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Catches problems that EnableOkButton lets through, such as a bad port or unmatched
            // passwords.
            if (!CheckConnectionSettings())
            {
                return;
            }
            try
            {
                OnSaveConfig();
                // One data set is shared across every dialog in this run, carrying results from
                // one step to the next.
                AS5300DataSet as5300DataSet = new AS5300DataSet();
                as5300DataSet.CM_Version = CMVersion;
                ProcessingDialog dialog = new ProcessingDialog(mHostNameText.Text, mPortText.Text, mUsernameText.Text,
                        mPasswordText.Text, mDomainText.Text, sCMConfigPath, sAsmConfigPath, as5300DataSet);
                dialog.SReportName = "Site Estimate Report";
                DialogResult GrDialogResult = dialog.ShowDialog();
                // ProcessingDialog runs once; after that each OK alternates MapDialog and
                // CreateTable, so an OK from CreateTable reopens MapDialog, and any result other
                // than OK ends the loop.
                while (GrDialogResult == DialogResult.OK)
                {
                    if (GrDialogResult == DialogResult.OK)
                    {
                        MapDialog mapDialog = new MapDialog(as5300DataSet, mDomainText.Text);
                        GrDialogResult = mapDialog.ShowDialog();
                    }
                    // Set on every pass, right after the map dialog, whatever that dialog
                    // returned.
                    mConfig.Replace = AS5300MTConfig.REPLACE.ReplaceExisiting;

                    if (GrDialogResult == DialogResult.OK)
                    {
                        CreateTable createTableDialog = new CreateTable(mHostNameText.Text, mPortText.Text, mUsernameText.Text, 
                            mPasswordText.Text,mDomainText.Text, sCMConfigPath, sAsmConfigPath, as5300DataSet);
                        createTableDialog.SReportName = "Final Report";
                        GrDialogResult = createTableDialog.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialogs is shown here and the form stays open for another
                // try.
                MessageBox.Show("Failed to migrate data.\n" + ex.Message,
                                MESSAGE_BOX_ERROR_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Cancel Form Event Handler.
        /// </summary>
        /// <param name="sender">The object that raised this event.</param>
        /// <param name="e">Arguments detailing this event.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, so the connection fields are saved on cancel as well.
            this.Close();

        }

        /// <summary>
        /// Help Event Handler.
        /// </summary>
        /// <param name="sender">The object that raised this event.</param>
        /// <param name="e">Arguments detailing this event.</param>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // A separate thread keeps the form responsive while help is displayed; DisplayHelp
            // reads mConfig from that thread.
            Thread threadHelp = new Thread(new ThreadStart(this.DisplayHelp));
            threadHelp.Start();
        }

        private void ASMProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a non-config node returns without touching sAsmConfigPath, so the previous
            // path remains.
            if (mASMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
            {
                return;
            }
            sAsmConfigPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(
                mASMProjectTree));
            // When a CM config is already chosen, its device type is checked again, which can show
            // the version box again, before Next is enabled.
            if ((mCMProjectTree.SelectedNode!=null) && (mCMProjectTree.SelectedNode.ImageIndex == WindowHelper.CONFIG_IMAGE))
            {
                mOKButton.Enabled = (CheckDeviceType(sCMConfigPath)) ? EnableOkButton() : false;
            }
            else
            {
                mOKButton.Enabled = EnableOkButton();
            }
        }

        private void CMProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Disabled first, so picking a non-config node or a CM version that fails leaves Next
            // off.
            mOKButton.Enabled = false;
             if (mCMProjectTree.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE)
            {
                // Do nothing
                return;
            }
            // Joins the projects root with the relative path WindowHelper returns for the selected
            // node.
            sCMConfigPath = Path.Combine(BaseConfig.PVProjectsPath, WindowHelper.GetConfigAny(
                mCMProjectTree));
            if (CheckDeviceType(sCMConfigPath))
            {
                mOKButton.Enabled = EnableOkButton();

            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including Cancel and the title-bar button.
            SaveControlValuesToRegistry();
        }


        /// <summary>
        /// Each text-changed handler recalculates Next from EnableOkButton alone and does not
        /// repeat the CM device check.
        /// </summary>
        private void PortText_TextChanged(object sender, EventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();


        }

        private void HostName_TextChanged(object sender, EventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();


        }

        private void UsernameText_TextChanged(object sender, EventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();

        }

        private void PasswordText_TextChanged(object sender, EventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();
        }



        private void ConfirmPasswordText_TextChanged(object sender, EventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();
        }

        private void DomainText_TextChanged(object sender, EventArgs e)
        {
            mOKButton.Enabled = EnableOkButton();
        }
    }
}
