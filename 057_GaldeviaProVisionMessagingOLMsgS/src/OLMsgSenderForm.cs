/*
 * Main window of the Officelinx Sender, built on the shared SenderForm. It keeps one
 * OLMessagingImpl and answers the base form's abstract members by forwarding them to that engine
 * and its messaging set, adding Officelinx fields such as company, language, time zone and paths.
 * The constructor lays out the extra controls, wires the engine's end, progress and cursor events
 * to the form's handlers, then shows the saved systems. Each job button reads the current fields,
 * calls ShowProgress and starts one engine call; the engine reports back through those events. The
 * Greeting map button marks the source system, and Migrate later reads that mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Microsoft.Win32;

namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    /// <summary>
    /// Officelinx Sender's main window: the target Officelinx systems (their web API) and the
    /// source systems (Officelinx, MM, Audix, AS5300 or a ProVision MM or AVM table) with their
    /// subscriber maps to a target and company, kept under HKCU\Software\Galdevia\Messaging\OLSender,
    /// and a command per job of OLMessagingImpl.
    /// </summary>
    public class OLMsgSenderForm : SenderForm
    {
        /// <summary>
        /// The one engine for every job; its MessagingSet holds the source and target systems the
        /// grids show and the registry stores.
        /// </summary>
        private readonly OLMessagingImpl m_impl = new OLMessagingImpl();

        /// <summary>
        /// Company of a new subscriber mapping, kept apart from m_textCompany, which a job
        /// retrieves from or a local AVM source uses.
        /// </summary>
        private TextBox m_textMapCompany;
        private TextBox m_textCompany;
        private NumericUpDown m_numericLanguage;
        private TextBox m_textTimeZone;
        private TextBox m_textDataPath;
        private TextBox m_textRemotePath;
        private CheckBox m_checkRawAudio;
        private CheckBox m_checkTutorial;

        /// <summary>
        /// The six source type names passed here are the ones NewSystem either builds itself or
        /// hands to the base form.
        /// </summary>
        public OLMsgSenderForm(uint msgId)
            : base(msgId, Config.ToolName, IXMGreetingMappingForm.OLSENDER_PATH, "User",
                  new string[] { "Officelinx", "MM", "Audix", "AS5300", "ProVision MM table", "ProVision AVM table" }, "From", "To", "Target", "Company")
        {
            InitializeComponent();
            // Convert and estimate ends go to the same handler as the other jobs, so the form
            // finishes them all alike.
            m_impl.OperationEnd += new OLOperationEndHandler(OnOperationEnd);
            m_impl.OperationConvertEnd += new OLOperationEndHandler(OnOperationEnd);
            m_impl.EstimateEnd += new OLEstimateEndHandler(OnOperationEnd);
            m_impl.ProgressEvent += new ProgressEventHandler(OnProgress);
            m_impl.SetWaitCursor += new OLChangeCursorHandler(OnWaitCursor);
            m_impl.SetDefaultCursor += new OLChangeCursorHandler(OnDefaultCursor);
            ShowSystems();
        }

        #region The engine and its system set

        protected override int CurrentOperationProgress => m_impl.CurrentOperationProgress;

        protected override string SendConfigPath => m_impl.SendConfigPath;

        protected override EstimateReport MostRecentEstimate => m_impl.MostRecentEstimate;

        protected override void CancelCurrentOperation() => m_impl.CancelCurrentOperation();

        protected override void ClearUploadFlags(LinkedList<string> subscribers, string configPath) => m_impl.ClearUploadFlags(subscribers, configPath);

        protected override void Archive(string configPath) => m_impl.Archive(configPath);

        protected override void Unzip(string exe, string args) => m_impl.Unzip(exe, args);

        protected override bool ValidateSuppliedSubscriberFile(LinkedList<string> lines) => OLMsgSenderUIHelper.ValidateSuppliedSubscriberFile(lines);

        protected override bool TestTargetConnection(string target, out string info) => OLMessagingImpl.TestTargetConnection(m_impl.MessagingSet, target, out info);

        protected override void LoadSystems(RegistryKey regKey)
        {
            m_impl.MessagingSet.LoadFromRegistry(regKey);
            // Registry first, grids second: the grids are filled from the systems just loaded.
            m_impl.MessagingSet.LoadIntoDataGridView(m_gridSources, m_gridTargets);
        }

        protected override void WriteToRegistry(RegistryKey regKey) => m_impl.MessagingSet.WriteToRegistry(regKey);

        protected override SourceSystemIf GetSourceSystem(string domain)
        {
            SourceSystemIf source;
            // Turns the set's found flag into null for an unknown domain, which the callers here
            // test for.
            return m_impl.MessagingSet.GetSourceSystem(domain, out source) ? source : null;
        }

        protected override IEnumerable<string> GetTargetList() => m_impl.MessagingSet.GetTargetList();

        /// <summary>
        /// A target is an Officelinx system.
        /// </summary>
        protected override void AddSystem(bool target, SourceSystemIf system)
        {
            // A target system must be a WebInterface; any other system makes this cast throw
            // InvalidCastException.
            if (target)
                m_impl.MessagingSet.AddTargetSystem(m_gridTargets, (WebInterface)system);
            else
                m_impl.MessagingSet.AddSourceSystem(m_gridSources, system);
        }

        protected override bool RemoveSystem(bool target, string domain) =>
            target ? m_impl.MessagingSet.RemoveTargetSystem(domain) : m_impl.MessagingSet.RemoveSourceSystem(domain);

        protected override SourceSystemIf NewSystem(string type)
        {
            switch (type)
            {
                // A null type is handled like Officelinx, building a web system from the host,
                // domain, user, password and SSL fields.
                case null:
                case "Officelinx":
                    return new OLWebImpl(m_textHost.Text, m_textDomain.Text, m_textUser.Text, m_textPassword.Text, m_checkSsl.Checked, m_checkSsl.Checked, 0);
                case "ProVision AVM table":
                    // The first three names from PvnConfigNames go to the local system, with the
                    // Company field's text.
                    string[] names = PvnConfigNames();
                    return new OLLocalImpl(m_textDomain.Text, string.Empty, names[0], names[1], names[2], m_textCompany.Text);
                default:
                    // Every other type, such as MM or Audix, is built by the base form.
                    return base.NewSystem(type);
            }
        }

        /// <summary>
        /// Each map entry becomes one grid row in the order of the From, To, Target and Company
        /// columns given to the base: source key, target key, then the first two strings of the
        /// value.
        /// </summary>
        protected override IEnumerable<string[]> SubscriberMap(SourceSystemIf source) =>
            source.SubscriberMappingOL.Select(map => new string[] { map.Key.ToString(), map.Value.Key.ToString(), map.Value.Value[0], map.Value.Value[1] });

        /// <summary>
        /// The target mailboxes are in the company given.
        /// </summary>
        protected override bool AddSubMapping(SourceSystemIf source, string target) =>
            source.AddSubMapping(m_textFrom.Text, m_textTo.Text, target, m_textMapCompany.Text);

        /// <summary>
        /// The grid row index picks the key at the same position of Keys, which lines up with the
        /// rows because SubscriberMap listed the same dictionary in its enumeration order.
        /// </summary>
        protected override void RemoveSubMapping(SourceSystemIf source, int index) => source.SubscriberMappingOL.Remove(source.SubscriberMappingOL.Keys.ElementAt(index));

        #endregion

        #region Jobs

        private void m_buttonEstimate_Click(object sender, EventArgs e)
        {
            RetrieveOrEstimate(true);
        }

        private void m_buttonRetrieve_Click(object sender, EventArgs e)
        {
            RetrieveOrEstimate(false);
        }

        /// <summary>
        /// Reads the mailboxes of the company on the selected Officelinx source, by subscriber file
        /// or range, into the config: the headers from its web API, the audio from its data path.
        /// Or estimates their sizes there.
        /// </summary>
        private void RetrieveOrEstimate(bool estimate)
        {
            // Only an Officelinx web source can be retrieved from; other source kinds stop here
            // with an error.
            WebInterface web = SelectedSource() as WebInterface;
            Range range;
            if (web == null)
            {
                WindowHelper.DisplayError("Select an Officelinx source system.");
                return;
            }
            // ParseSubscribers shows its own errors; a null range after success means the
            // subscriber file field is used instead.
            if (!ParseSubscribers(out range))
            {
                return;
            }
            DateTime since = m_pickerSince.Value;
            // With Since unticked, noDate is true and the picker's value is still passed.
            bool noDate = !m_checkSince.Checked;
            int language = (int)m_numericLanguage.Value;
            m_machine = web.LocalHostDomain;
            ShowProgress(estimate ? "Estimate" : "Retrieve");
            // Four calls cover estimate or retrieve, by file or by range; only Retrieve takes the
            // data path.
            if (estimate && range == null)
                m_impl.Estimate(web, since, m_textCompany.Text, language, m_textConfig.Text, m_textFile.Text, m_textTimeZone.Text, m_checkVoice.Checked,
                    m_checkFax.Checked, m_checkEmail.Checked, m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
            else if (estimate)
                m_impl.Estimate(web, since, m_textCompany.Text, language, m_textConfig.Text, range, m_textTimeZone.Text, m_checkVoice.Checked,
                    m_checkFax.Checked, m_checkEmail.Checked, m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
            else if (range == null)
                m_impl.Retrieve(web, since, m_textCompany.Text, language, m_textDataPath.Text, m_textConfig.Text, m_textFile.Text, m_textTimeZone.Text,
                    m_checkVoice.Checked, m_checkFax.Checked, m_checkEmail.Checked, m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
            else
                m_impl.Retrieve(web, since, m_textCompany.Text, language, m_textDataPath.Text, m_textConfig.Text, range, m_textTimeZone.Text,
                    m_checkVoice.Checked, m_checkFax.Checked, m_checkEmail.Checked, m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
        }

        /// <summary>
        /// Chooses, for the config's source system, the greetings each Officelinx greeting and
        /// location is sent from; Migrate then uses that map.
        /// </summary>
        private void m_buttonGreetingMap_Click(object sender, EventArgs e)
        {
            try
            {
                string machine = ConfigUtility.GetSourceMachine(m_textConfig.Text);
                string metadata = Path.Combine(m_textConfig.Text, "config_metadata");
                // The metadata file's text is searched for ".vox" and the result is passed to the
                // map form; a missing file gives false.
                bool vox = File.Exists(metadata) && File.ReadAllText(metadata).Contains(".vox");
                using (IXMGreetingMappingForm form = new IXMGreetingMappingForm(m_textConfig.Text, m_impl.MessagingSet, machine, 0, vox))
                {
                    form.ShowDialog(this);
                }
                // After the form closes, a source that now has greetings gets its custom greeting
                // flag set to 1 and the systems are saved; Migrate checks that flag.
                SourceSystemIf source = GetSourceSystem(machine);
                if (source != null && source.Greetings != null)
                {
                    m_impl.MessagingSet.SetCustomGreetingValue(source.LocalHostDomain, 1);
                    SaveSystems();
                }
            }
            catch (Exception ex)
            {
                // Errors such as a folder that is not a config are shown rather than thrown.
                WindowHelper.DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Converts the audio of the subscribers chosen into a config beside it, which then becomes
        /// the config.
        /// </summary>
        private void m_buttonConvert_Click(object sender, EventArgs e)
        {
            try
            {
                using (ConvertSubscriberSelectionForm form = new ConvertSubscriberSelectionForm(m_impl.MessagingSet, m_textConfig.Text))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        ShowProgress("Convert");
                        // Message types come from MessageFilter; the output goes to the Converted
                        // folder in the format chosen in the combo.
                        m_impl.Convert(MessageFilter(), form.SubscriberList, m_textConfig.Text, m_textConverted.Text,
                            (string)m_comboFormat.SelectedItem, m_checkRawAudio.Checked);
                    }
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Hands the web API of the targets the messages and greetings of the subscribers chosen,
        /// under the config's remote path, by the source's greeting map where one is saved.
        /// </summary>
        private void m_buttonMigrate_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection form returns the remote path; Migrate uses form.ConfigRemotePath,
                // not the text box.
                using (UploadSubscriberSelectionForm form = new UploadSubscriberSelectionForm(m_impl.MessagingSet, m_textConfig.Text, m_textRemotePath.Text))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        SourceSystemIf source = GetSourceSystem(ConfigUtility.GetSourceMachine(m_textConfig.Text));
                        MsgFilter filter = MessageFilter();
                        // Forced tutorial and greeting language are set only on the filter Migrate
                        // receives.
                        filter.SetForcedTutorial = m_checkTutorial.Checked;
                        filter.GrtLanguage = (int)m_numericLanguage.Value;
                        ShowProgress("Migrate");
                        // The greeting map is used only when the source's flag is 1; its Greetings
                        // are passed whenever a source is found.
                        m_impl.Migrate(filter, form.SubscriberList, m_textConfig.Text, form.ConfigRemotePath,
                            source != null && source.CustomGreetings == 1, source == null ? null : source.Greetings);
                    }
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// The time zone defaults to the machine's current UTC offset in "zzz" form, e.g. "+02:00";
        /// language runs from 1 to 999, and forced tutorial starts unticked.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            m_textMapCompany = AddText("Company", 342, 440, 100);
            m_textCompany = AddText("Company", 820, 38, 100);
            m_numericLanguage = new NumericUpDown { Location = new Point(820, 64), Size = new Size(100, 20), Minimum = 1, Maximum = 999 };
            Controls.Add(new Label { Text = "Language", Location = new Point(720, 67), Size = new Size(98, 16) });
            Controls.Add(m_numericLanguage);
            m_textTimeZone = AddText("Time zone", 820, 90, 100);
            m_textTimeZone.Text = DateTimeOffset.Now.ToString("zzz");
            m_textDataPath = AddText("Source data path", 820, 116, 150);
            m_textRemotePath = AddText("Remote config path", 820, 142, 150);
            m_checkRawAudio = AddCheck("Raw audio (.vox)", 720, 376);
            m_checkRawAudio.Width = 150;
            m_checkTutorial = AddCheck("Forced tutorial", 720, 402);
            m_checkTutorial.Width = 150;
            m_checkTutorial.Checked = false;
            AddJobButton("Estimate", m_buttonEstimate_Click);
            AddJobButton("Retrieve", m_buttonRetrieve_Click);
            AddJobButton("Greeting map", m_buttonGreetingMap_Click);
            AddJobButton("Convert", m_buttonConvert_Click);
            AddJobButton("Migrate", m_buttonMigrate_Click);
            ClientSize = new Size(990, 545);
            ResumeLayout(false);
        }
    }
}
