/*
 * Lets the user map source mailbox greeting files onto sixteen target greeting slots for one
 * source system, then hands the choices to OLSystemSet. The constructor finds the source system by
 * host domain and scans mailbox greeting folders under the given path until one holds personal or
 * optional greeting files. It then fills every drop-down with the matching name list and
 * preselects either "None" or the entries of SourceSystem.Greetings. Ok gathers the sixteen
 * drop-down texts in the same order the constructor reads them and passes them to
 * SetGreetingValues. Cancel closes without passing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Microsoft.Win32;

namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    public partial class IXMGreetingMappingForm : Form
    {
        /// <summary>
        /// Names offered in every drop-down; it stays empty when the constructor returns early.
        /// </summary>
        public List<string> FinalList { get; set; }

        public RegistryKey reg = null;
        public RegistryKey regKeyOfficeLinx = null;
        public RegistryKey regKeySource = null;
        public RegistryKey regKeySubscriberMapOL = null;
        public RegistryKey regKeyGreetings = null;
        private string m_GreetingFolderPath = string.Empty;
        /// <summary>
        /// Chooses the file extension in GetOLGreetingFilePath, so it must be set before the folder
        /// scan.
        /// </summary>
        private bool m_IsVoxFile;
        private string m_HostDomainName = null;
        public OLSystemSet m_oss;
        /// <summary>
        /// Mailbox ranges of the source system; each key's ToString text becomes part of a mailbox
        /// folder name.
        /// </summary>
        private Dictionary<Range, KeyValuePair<Range, string[]>> map = null;

        /// <summary>
        /// These names serve both as greeting file base names during the scan and as drop-down
        /// entries.
        /// </summary>
        public const string EXT_AB_GREETING = "umExtendedAbsenceGreeting1";
        public const string PLEASE_HOLD_PROMPT = "umPleaseHoldPrompt1";
        public const string PERSONAL_GREETING = "umPersonalGreeting1";
        public const string PERSONAL_NO_ANSWER = "PersonalNoAnswer";
        public const string PERSONAL_BUSY = "PersonalBusy";
        public const string OFFICELINX_SYSTEM_SUBKEY = "OfficelinxSystem";
        public const string OLSENDER_PATH = "Software\\Galdevia\\Messaging\\OLSender";

        public const string EXTERNAL_PERSONAL = "ExternalPersonal";
        public const string INTERNAL_PERSONAL = "InternalPersonal";
        public const string EXTERNAL_BUSY = "ExternalBusy";
        public const string INTERNAL_BUSY = "InternalBusy";
        public const string EXTERNAL_UNAVAILABLE = "ExternalUnavailable";
        public const string INTERNAL_UNAVAILABLE = "InternalUnavailable";

        /// <summary>
        /// Location slot names; MEETING, VACATION and MOBILE also supply label text in the designer
        /// layout.
        /// </summary>
        public const string IN_OFFICE = "InOfc";
        public const string AT_LUNCH = "AtLunch";
        public const string AT_HOME = "AtHome";
        public const string MEETING = "Meeting";
        public const string AWAY_ON_BUSINESS = "AwayOnBusiness";
        public const string VACATION = "Vacation";
        public const string EXTENDED_ABSENSE = "ExtendedAbsence";
        public const string TEMP_LOCATION = "TempLoc";
        public const string MOBILE = "Mobile";
        public const string REMOTE_OFFICE = "RemoteOfc";

        public const string CUSTOM_GREETING_MAP = "CustomGreetingMap";
        public const string NONE = "None";

        public IXMGreetingMappingForm(string Path, OLSystemSet oss, String HostDomain,int GreetingSource, bool isVoxFile)
        {
            InitializeComponent();

            m_GreetingFolderPath = Path;
            m_HostDomainName = HostDomain;
            m_oss = oss;
            m_IsVoxFile = isVoxFile;
            FinalList = new List<string>();
            SourceSystemIf SourceSystem;
            // A form cannot close before it is shown, so Close is deferred to the Load event; the
            // early return leaves FinalList and the drop-downs empty.
            if (!oss.GetSourceSystem(HostDomain, out SourceSystem))
            {
                MessageBox.Show("The source system " + HostDomain + " of the config has not been entered.");
                Load += delegate { Close(); };
                return;
            }
            map = SourceSystem.SubscriberMappingOL;
            // Filled in the dictionary's enumeration order, one entry per mapped range.
            String[] m_arrMailBoxNumbers = new String[map.Count];
            int i = 0;
            List<string> TempList = new List<string>();
            bool PersonalFilesExist = false;
            bool OptionalFilesExist = false;
            foreach (KeyValuePair<Range, KeyValuePair<Range, string[]>> pair in map)
            {
                m_arrMailBoxNumbers[i] = pair.Key.ToString();
                String filePath = Path + "\\" + m_arrMailBoxNumbers[i] + "@" + HostDomain + "\\Greetings";
                i++;
                if (Directory.Exists(filePath))
                {
                    // Both flags are reassigned for each existing folder; a missing folder leaves
                    // them false, because any earlier true would already have ended the loop.
                    PersonalFilesExist = File.Exists(GetOLGreetingFilePath(filePath, PERSONAL_NO_ANSWER)) ||
                                         File.Exists(GetOLGreetingFilePath(filePath, PERSONAL_BUSY)) ||
                                         File.Exists(GetOLGreetingFilePath(filePath, EXTENDED_ABSENSE));
                    OptionalFilesExist = File.Exists(GetOLGreetingFilePath(filePath, EXT_AB_GREETING)) ||
                                         File.Exists(GetOLGreetingFilePath(filePath, PLEASE_HOLD_PROMPT)) ||
                                         File.Exists(GetOLGreetingFilePath(filePath, PERSONAL_GREETING));

                }
                // The scan stops at the first mailbox with any matching file, so only that folder
                // decides which name list is offered.
                if (PersonalFilesExist == true || OptionalFilesExist == true)
                    break;
            }
            // When one folder holds both kinds of file, the personal list wins.
            if (PersonalFilesExist == true)
            {
                // NONE goes first, so SelectedIndex 0 below selects "None".
                TempList.Add(NONE);
                TempList.Add(PERSONAL_NO_ANSWER);
                TempList.Add(PERSONAL_BUSY);
                TempList.Add(EXTENDED_ABSENSE);
                FinalList.AddRange(TempList);
            }
            else if (OptionalFilesExist == true)
            {
                TempList.Add(NONE);
                TempList.Add(EXT_AB_GREETING);
                TempList.Add(PLEASE_HOLD_PROMPT);
                TempList.Add(PERSONAL_GREETING);
                FinalList.AddRange(TempList);
            }
            else
            {
                MessageBox.Show("No Personal, Busy, Absence greeting found in source mailboxes.");
                // The form closes as soon as it is shown; the drop-downs stay empty.
                Load += delegate { Close(); };
                return;
            }
            // Every drop-down gets the same names in the same order.
            foreach (string name in FinalList)
            {
                m_comboBoxIntPersonal.Items.Add(name);
                m_comboBoxExtPersonal.Items.Add(name);
                m_comboBoxIntBusy.Items.Add(name);
                m_comboBoxExtBusy.Items.Add(name);
                m_comboBoxIntUnavailable.Items.Add(name);
                m_comboBoxExtUnavailable.Items.Add(name);
                m_comboBoxInOfc.Items.Add(name);
                m_comboBoxAtLunch.Items.Add(name);
                m_comboBoxAtHome.Items.Add(name);
                m_comboBoxMeeting.Items.Add(name);
                m_comboBoxAwayOnBusiness.Items.Add(name);
                m_comboBoxVacation.Items.Add(name);
                m_comboBoxExtendedAbsence.Items.Add(name);
                m_comboBoxTempLoc.Items.Add(name);
                m_comboBoxMobile.Items.Add(name);
                m_comboBoxRemoteOfc.Items.Add(name);
            }
            // With no stored greetings, each slot defaults to the first entry, "None".
            if (SourceSystem.Greetings == null)
            {
                m_comboBoxIntPersonal.SelectedIndex = 0;
                m_comboBoxExtPersonal.SelectedIndex = 0;
                m_comboBoxIntBusy.SelectedIndex = 0;
                m_comboBoxExtBusy.SelectedIndex = 0;
                m_comboBoxIntUnavailable.SelectedIndex = 0;
                m_comboBoxExtUnavailable.SelectedIndex = 0;
                m_comboBoxInOfc.SelectedIndex = 0;
                m_comboBoxAtLunch.SelectedIndex = 0;
                m_comboBoxAtHome.SelectedIndex = 0;
                m_comboBoxMeeting.SelectedIndex = 0;
                m_comboBoxAwayOnBusiness.SelectedIndex = 0;
                m_comboBoxVacation.SelectedIndex = 0;
                m_comboBoxExtendedAbsence.SelectedIndex = 0;
                m_comboBoxTempLoc.SelectedIndex = 0;
                m_comboBoxMobile.SelectedIndex = 0;
                m_comboBoxRemoteOfc.SelectedIndex = 0;
            }
            else
            {
                // Setting Text, unlike SelectedIndex, also shows a value that is not in the list;
                // Greetings needs at least sixteen entries, indexed in the same slot order used by
                // buttonNext_Click.
                m_comboBoxIntPersonal.Text = SourceSystem.Greetings[0];
                m_comboBoxExtPersonal.Text = SourceSystem.Greetings[1];
                m_comboBoxIntBusy.Text = SourceSystem.Greetings[2];
                m_comboBoxExtBusy.Text = SourceSystem.Greetings[3];
                m_comboBoxIntUnavailable.Text = SourceSystem.Greetings[4];
                m_comboBoxExtUnavailable.Text = SourceSystem.Greetings[5];
                m_comboBoxInOfc.Text = SourceSystem.Greetings[6];
                m_comboBoxAtLunch.Text = SourceSystem.Greetings[7];
                m_comboBoxAtHome.Text = SourceSystem.Greetings[8];
                m_comboBoxMeeting.Text = SourceSystem.Greetings[9];
                m_comboBoxAwayOnBusiness.Text = SourceSystem.Greetings[10];
                m_comboBoxVacation.Text = SourceSystem.Greetings[11];
                m_comboBoxExtendedAbsence.Text = SourceSystem.Greetings[12];
                m_comboBoxTempLoc.Text = SourceSystem.Greetings[13];
                m_comboBoxMobile.Text = SourceSystem.Greetings[14];
                m_comboBoxRemoteOfc.Text = SourceSystem.Greetings[15];
            }
        }


        /// <summary>
        /// With m_IsVoxFile true, the folder ...\Greetings and the name PersonalBusy give
        /// ...\Greetings\PersonalBusy.vox; otherwise the extension is .wav.
        /// </summary>
        private string GetOLGreetingFilePath(String filePath, String grtName)
        {
            string extension = m_IsVoxFile ? ".vox" : ".wav";
            String fName = System.IO.Path.Combine(filePath, grtName + extension);
            return fName;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Reads Text rather than SelectedItem, so a value typed into a drop-down is passed on
            // as it is; the list order mirrors the Greetings indexes 0 to 15 read in the
            // constructor.
            List<string> SubscriberGreeting = new List<string>();
            SubscriberGreeting.Add(m_comboBoxIntPersonal.Text);
            SubscriberGreeting.Add(m_comboBoxExtPersonal.Text);
            SubscriberGreeting.Add(m_comboBoxIntBusy.Text);
            SubscriberGreeting.Add(m_comboBoxExtBusy.Text);
            SubscriberGreeting.Add(m_comboBoxIntUnavailable.Text);
            SubscriberGreeting.Add(m_comboBoxExtUnavailable.Text);
            SubscriberGreeting.Add(m_comboBoxInOfc.Text);
            SubscriberGreeting.Add(m_comboBoxAtLunch.Text);
            SubscriberGreeting.Add(m_comboBoxAtHome.Text);
            SubscriberGreeting.Add(m_comboBoxMeeting.Text);
            SubscriberGreeting.Add(m_comboBoxAwayOnBusiness.Text);
            SubscriberGreeting.Add(m_comboBoxVacation.Text);
            SubscriberGreeting.Add(m_comboBoxExtendedAbsence.Text);
            SubscriberGreeting.Add(m_comboBoxTempLoc.Text);
            SubscriberGreeting.Add(m_comboBoxMobile.Text);
            SubscriberGreeting.Add(m_comboBoxRemoteOfc.Text);
            // Appended as a seventeenth entry after the sixteen slot values.
            SubscriberGreeting.Add("1");
            m_oss.SetGreetingValues(m_HostDomainName, SubscriberGreeting);
            Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The help viewer runs on its own thread, so the click handler returns at once.
            Thread thread = new Thread(new ThreadStart(DisplayHelp));
            thread.Start();
        }

        private void DisplayHelp()
        {
            // The topic is addressed inside the help file as Config.HelpMainSection followed by
            // the page name.
            WindowHelper.DisplayHelpFile(null, Config.HelpPath, HelpNavigator.Topic, Config.HelpMainSection + "/Manual_greeting_map.htm", Config.ToolName);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing here skips SetGreetingValues, so no selection is passed to OLSystemSet.
            Close();
        }
    }
}
