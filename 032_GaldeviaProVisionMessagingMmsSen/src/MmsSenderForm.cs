/*
 * Specializes SenderForm for MM Sender: each abstract member of the base forwards to one
 * MmsMessagingImpl engine or to its MessagingSet. The form adds the audio format button, two
 * upload options and the Estimate, Retrieve, Convert and Upload jobs. A job button checks its
 * input through the base's helpers, opens the progress window with the job's name and starts the
 * job on the engine. The engine's end events all lead to the base's OnOperationEnd, which acts on
 * that name. The system set is loaded from the registry only once the handlers are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.MmsMessaging;
using Microsoft.Win32;

namespace Galdevia.ProVision.Messaging.MmsSender.UI
{
    /// <summary>
    /// MM Sender's main window: the target MM systems and the source systems (MM, Audix, AS5300 or
    /// a ProVision table) with their subscriber maps, kept under
    /// HKCU\Software\Galdevia\Messaging\MMSender, and a command per job of MmsMessagingImpl.
    /// </summary>
    public class MmsSenderForm : SenderForm
    {
        private readonly MmsMessagingImpl m_impl = new MmsMessagingImpl();

        private CheckBox m_checkSkipUndeliv;
        private CheckBox m_checkEducator;

        /// <summary>
        /// The source type list starts with MM, which the base selects by default; the three map
        /// columns match the three strings SubscriberMap gives per mapping.
        /// </summary>
        public MmsSenderForm(uint msgId)
            : base(msgId, "MM Sender", @"Software\Galdevia\Messaging\MMSender", "Trusted server",
                  new string[] { "MM", "Audix", "AS5300", "ProVision MM table" }, "From", "To", "Target")
        {
            InitializeComponent();
            // Every kind of job end goes to the one handler, which moves itself onto the UI thread
            // and closes the progress window.
            m_impl.OperationEnd += new OperationEndHandler(OnOperationEnd);
            m_impl.OperationConvertEnd += new OperationEndHandler(OnOperationEnd);
            m_impl.EstimateEnd += new EstimateEndHandler(OnOperationEnd);
            m_impl.ProgressEvent += new ProgressEventHandler(OnProgress);
            m_impl.SetWaitCursor += new ChangeCursorHandler(OnWaitCursor);
            m_impl.SetDefaultCursor += new ChangeCursorHandler(OnDefaultCursor);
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

        protected override bool ValidateSuppliedSubscriberFile(LinkedList<string> lines) => MMSenderUIHelper.ValidateSuppliedSubscriberFile(lines);

        protected override bool TestTargetConnection(string target, out string info) => MmsMessagingImpl.TestTargetConnection(m_impl.MessagingSet, target, out info);

        /// <summary>
        /// Fills the set from the registry key first, then both grids from the set.
        /// </summary>
        protected override void LoadSystems(RegistryKey regKey)
        {
            m_impl.MessagingSet.LoadFromRegistry(regKey);
            m_impl.MessagingSet.LoadIntoDataGridView(m_gridSources, m_gridTargets);
        }

        protected override void WriteToRegistry(RegistryKey regKey) => m_impl.MessagingSet.WriteToRegistry(regKey);

        /// <summary>
        /// Turns the set's try-style lookup into the null the base checks for.
        /// </summary>
        protected override SourceSystemIf GetSourceSystem(string domain)
        {
            SourceSystemIf source;
            return m_impl.MessagingSet.GetSourceSystem(domain, out source) ? source : null;
        }

        protected override IEnumerable<string> GetTargetList() => m_impl.MessagingSet.GetTargetList();

        /// <summary>
        /// A target is an MM system.
        /// </summary>
        protected override void AddSystem(bool target, SourceSystemIf system)
        {
            // The cast throws where the new target is not a CommsInterface; the base's AddSystem
            // catches that and shows its message.
            if (target)
                m_impl.MessagingSet.AddTargetSystem(m_gridTargets, (CommsInterface)system);
            else
                m_impl.MessagingSet.AddSourceSystem(m_gridSources, system);
        }

        protected override bool RemoveSystem(bool target, string domain) =>
            target ? m_impl.MessagingSet.RemoveTargetSystem(domain) : m_impl.MessagingSet.RemoveSourceSystem(domain);

        /// <summary>
        /// Each map entry gives From (its key), To (its value's key) and Target (its value's
        /// value), in the order the grid's rows are built.
        /// </summary>
        protected override IEnumerable<string[]> SubscriberMap(SourceSystemIf source) =>
            source.SubscriberMapping.Select(map => new string[] { map.Key.ToString(), map.Value.Key.ToString(), map.Value.Value });

        protected override bool AddSubMapping(SourceSystemIf source, string target) => source.AddSubMapping(m_textFrom.Text, m_textTo.Text, target);

        /// <summary>
        /// The grid row index is taken as the key's position, which holds as long as the map
        /// enumerates in the order SubscriberMap listed it.
        /// </summary>
        protected override void RemoveSubMapping(SourceSystemIf source, int index) => source.SubscriberMapping.Remove(source.SubscriberMapping.Keys.ElementAt(index));

        #endregion

        #region Jobs

        private void m_buttonAudioFormat_Click(object sender, EventArgs e)
        {
            MessageBox.Show(MmsMessagingImpl.GetPrevailingAudioFormat(m_impl.MessagingSet, "Audio Format"), "Audio Format");
        }

        private void m_buttonEstimate_Click(object sender, EventArgs e)
        {
            RetrieveOrEstimate(true);
        }

        private void m_buttonRetrieve_Click(object sender, EventArgs e)
        {
            RetrieveOrEstimate(false);
        }

        /// <summary>
        /// Reads the mailboxes of the selected MM source, by subscriber file or range, into the
        /// config, or estimates their sizes there.
        /// </summary>
        private void RetrieveOrEstimate(bool estimate)
        {
            // With no selection, or a source that is not a CommsInterface, this is null and the
            // job stops.
            CommsInterface comms = SelectedSource() as CommsInterface;
            Range range;
            if (comms == null)
            {
                WindowHelper.DisplayError("Select an MM source system.");
                return;
            }
            // False means the base has already shown what is wrong.
            if (!ParseSubscribers(out range))
            {
                return;
            }
            DateTime since = m_pickerSince.Value;
            // An unchecked Since box means the date is ignored.
            bool noDate = !m_checkSince.Checked;
            // OnOperationEnd passes this machine to the estimate's workbook.
            m_machine = comms.LocalHostDomain;
            // Sets the job name that OnOperationEnd checks; of these two jobs, only "Estimate"
            // opens a workbook afterwards.
            ShowProgress(estimate ? "Estimate" : "Retrieve");
            // A null range means the subscriber file was chosen, so its path goes to the engine;
            // for example, Retrieve with Range checked takes the last call.
            if (estimate && range == null)
                m_impl.Estimate(comms, since, m_textConfig.Text, m_textFile.Text, m_checkVoice.Checked, m_checkFax.Checked, m_checkEmail.Checked,
                    m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
            else if (estimate)
                m_impl.Estimate(comms, since, m_textConfig.Text, range, m_checkVoice.Checked, m_checkFax.Checked, m_checkEmail.Checked,
                    m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
            else if (range == null)
                m_impl.Retrieve(comms, since, m_textConfig.Text, m_textFile.Text, m_checkVoice.Checked, m_checkFax.Checked, m_checkEmail.Checked,
                    m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
            else
                m_impl.Retrieve(comms, since, m_textConfig.Text, range, m_checkVoice.Checked, m_checkFax.Checked, m_checkEmail.Checked,
                    m_checkIncoming.Checked, m_checkGreetings.Checked, m_checkRecName.Checked, noDate);
        }

        /// <summary>
        /// Converts the config's audio into a config beside it, which then becomes the config.
        /// </summary>
        private void m_buttonConvert_Click(object sender, EventArgs e)
        {
            LinkedList<string> subscribers = SubscriberList();
            if (subscribers != null)
            {
                ShowProgress("Convert");
                // When the job ends, OnOperationEnd makes the engine's SendConfigPath the config
                // if that folder exists.
                m_impl.Convert(MessageFilter(), subscribers, m_textConfig.Text, m_textConverted.Text, (string)m_comboFormat.SelectedItem);
            }
        }

        /// <summary>
        /// Sends a converted config into the target mailboxes its source system maps it to.
        /// </summary>
        private void m_buttonUpload_Click(object sender, EventArgs e)
        {
            LinkedList<string> subscribers = SubscriberList();
            if (subscribers != null)
            {
                MsgFilter filter = MessageFilter();
                // The greeting-state option travels in the filter, while Skip undeliverable goes
                // as its own argument.
                filter.SetEducatorState = m_checkEducator.Checked;
                ShowProgress("Upload");
                m_impl.Upload(filter, subscribers, m_textConfig.Text, m_checkSkipUndeliv.Checked);
            }
        }

        #endregion

        /// <summary>
        /// AddCheck starts boxes checked, so both upload options are cleared here; the job buttons
        /// land at x 12, 108, 204 and 300 in the order added.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AddButton("Audio format", 312, 122, m_buttonAudioFormat_Click);
            m_checkSkipUndeliv = AddCheck("Skip undeliverable", 720, 376);
            m_checkSkipUndeliv.Width = 150;
            m_checkSkipUndeliv.Checked = false;
            m_checkEducator = AddCheck("Set greeting states", 720, 402);
            m_checkEducator.Width = 150;
            m_checkEducator.Checked = false;
            AddJobButton("Estimate", m_buttonEstimate_Click);
            AddJobButton("Retrieve", m_buttonRetrieve_Click);
            AddJobButton("Convert", m_buttonConvert_Click);
            AddJobButton("Upload", m_buttonUpload_Click);
            ResumeLayout(false);
        }
    }
}
