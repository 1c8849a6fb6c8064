using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using Microsoft.Win32;
using StatusBar = Galdevia.ProVision.Messaging.Common.MessagingUI.StatusBar;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// What the main windows of MM Sender and Officelinx Sender share: their system set's grids
    /// (targets, sources of the types the tool takes, a source's subscriber map), kept in the
    /// registry under the tool's key; the config folder, the subscribers (a range or a subscriber
    /// file) and the message kinds a job works on; the jobs that need no source (test a target's
    /// connection, clear upload flags, archive, unzip, validate the subscriber file, event log);
    /// the progress window of a job and its end (an estimate is shown as its workbook); and the
    /// answer to the message a second start broadcasts. A job runs on its engine's thread, which
    /// ends it with its message.
    /// </summary>
    public abstract class SenderForm : Form
    {
        private readonly uint m_msgId;
        private readonly string m_regKey;
        private EventLogForm m_eventLog;
        private StatusBar m_statusBar;
        private string m_unzippedConfig;
        private int m_jobButtons;
        protected string m_job;
        protected string m_machine;

        protected ComboBox m_comboType;
        protected TextBox m_textHost;
        protected TextBox m_textDomain;
        protected TextBox m_textUser;
        protected TextBox m_textPassword;
        protected CheckBox m_checkSsl;
        protected TextBox m_textPvnConfig;
        protected TextBox m_textFrom;
        protected TextBox m_textTo;
        protected ComboBox m_comboMapTarget;
        protected DataGridView m_gridTargets;
        protected DataGridView m_gridSources;
        protected DataGridView m_gridMap;
        protected TextBox m_textConfig;
        protected RadioButton m_radioRange;
        protected TextBox m_textRange;
        protected RadioButton m_radioFile;
        protected TextBox m_textFile;
        protected CheckBox m_checkVoice;
        protected CheckBox m_checkFax;
        protected CheckBox m_checkEmail;
        protected CheckBox m_checkIncoming;
        protected CheckBox m_checkOutgoing;
        protected CheckBox m_checkArchived;
        protected CheckBox m_checkGreetings;
        protected CheckBox m_checkRecName;
        protected CheckBox m_checkSince;
        protected DateTimePicker m_pickerSince;
        protected ComboBox m_comboFormat;
        protected TextBox m_textConverted;

        /// <summary>
        /// The tool's systems are kept under HKCU\regKey; userLabel names the user field of a
        /// system (an MM system's trusted server).
        /// </summary>
        protected SenderForm(uint msgId, string title, string regKey, string userLabel, string[] sourceTypes, params string[] mapColumns)
        {
            m_msgId = msgId;
            m_regKey = regKey;
            Text = title;
            InitializeComponent(userLabel, sourceTypes, mapColumns);
        }

        #region The engine

        protected abstract int CurrentOperationProgress { get; }

        protected abstract string SendConfigPath { get; }

        protected abstract void CancelCurrentOperation();

        protected abstract void ClearUploadFlags(LinkedList<string> subscribers, string configPath);

        protected abstract void Archive(string configPath);

        protected abstract void Unzip(string exe, string args);

        /// <summary>
        /// The tool's check of a subscriber file's lines; it shows what is wrong.
        /// </summary>
        protected abstract bool ValidateSuppliedSubscriberFile(LinkedList<string> lines);

        protected abstract EstimateReport MostRecentEstimate { get; }

        protected abstract bool TestTargetConnection(string target, out string info);

        #endregion

        #region The system set

        protected abstract void LoadSystems(RegistryKey regKey);

        protected abstract void WriteToRegistry(RegistryKey regKey);

        /// <summary>
        /// The source of that domain, or null.
        /// </summary>
        protected abstract SourceSystemIf GetSourceSystem(string domain);

        protected abstract IEnumerable<string> GetTargetList();

        /// <summary>
        /// Adds a target or source to the set and its grid; throws where the set refuses it.
        /// </summary>
        protected abstract void AddSystem(bool target, SourceSystemIf system);

        protected abstract bool RemoveSystem(bool target, string domain);

        /// <summary>
        /// The rows of a source's subscriber map, in the map grid's columns.
        /// </summary>
        protected abstract IEnumerable<string[]> SubscriberMap(SourceSystemIf source);

        /// <summary>
        /// Maps the range in the From field to that in the To field, on the target chosen; false
        /// where they are not ranges of the same span.
        /// </summary>
        protected abstract bool AddSubMapping(SourceSystemIf source, string target);

        protected abstract void RemoveSubMapping(SourceSystemIf source, int index);

        #endregion

        /// <summary>
        /// The message a second start broadcasts brings this window to the front.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message msg)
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

        #region Systems

        /// <summary>
        /// The domain of the system selected in the grid (host, domain, type), or null.
        /// </summary>
        protected static string Selected(DataGridView grid)
        {
            return grid.SelectedRows.Count == 0 ? null : (string)grid.SelectedRows[0].Cells[1].Value;
        }

        protected SourceSystemIf SelectedSource()
        {
            string domain = Selected(m_gridSources);
            return domain == null ? null : GetSourceSystem(domain);
        }

        /// <summary>
        /// A system of the type chosen from the system fields.
        /// </summary>
        protected virtual SourceSystemIf NewSystem(string type)
        {
            bool ssl = m_checkSsl.Checked;
            switch (type)
            {
                case "Audix":
                    return new AudixCommsImpl(m_textHost.Text);
                case "AS5300":
                    return new AS5300CommsImpl(m_textDomain.Text);
                case "ProVision MM table":
                    string[] names = PvnConfigNames();
                    return new MmsLocalImpl(m_textDomain.Text, string.Empty, names[0], names[1], names[2]);
                default:
                    return new MmsCommsImpl(m_textHost.Text, m_textDomain.Text,
                        (short)(ssl ? MmsCommsImpl.DEFAULT_IMAP_SSL_PORT : MmsCommsImpl.DEFAULT_IMAP_PORT),
                        (short)(ssl ? MmsCommsImpl.DEFAULT_LDAP_SSL_PORT : MmsCommsImpl.DEFAULT_LDAP_PORT),
                        m_textUser.Text, m_textPassword.Text, ssl, ssl, MmsCommsImpl.DEFAULT_TIME_DIFFERENCE);
            }
        }

        /// <summary>
        /// The project, system and config of a ProVision table source.
        /// </summary>
        protected string[] PvnConfigNames()
        {
            string[] names = m_textPvnConfig.Text.Split('\\', '/');
            if (names.Length != 3)
            {
                throw new Exception("Enter the ProVision config as project\\system\\config.");
            }
            return names;
        }

        /// <summary>
        /// The set as the registry keeps it, in the grids.
        /// </summary>
        protected void ShowSystems()
        {
            LoadSystems(Registry.CurrentUser.CreateSubKey(m_regKey));
            ShowTargets();
        }

        protected void SaveSystems()
        {
            WriteToRegistry(Registry.CurrentUser.CreateSubKey(m_regKey));
        }

        /// <summary>
        /// The targets a subscriber map can send to, and the map of the selected source.
        /// </summary>
        private void ShowTargets()
        {
            m_comboMapTarget.Items.Clear();
            m_comboMapTarget.Items.AddRange(GetTargetList().ToArray());
            ShowMap();
        }

        private void ShowMap()
        {
            m_gridMap.Rows.Clear();
            SourceSystemIf source = SelectedSource();
            if (source != null)
            {
                foreach (string[] row in SubscriberMap(source))
                {
                    m_gridMap.Rows.Add(row);
                }
            }
        }

        private void AddSystem(bool target)
        {
            try
            {
                SourceSystemIf system = NewSystem(target ? null : (string)m_comboType.SelectedItem);
                if (string.IsNullOrEmpty(system.LocalHostDomain))
                {
                    throw new Exception("Enter the system's host and domain.");
                }
                AddSystem(target, system);
                SaveSystems();
                ShowTargets();
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        private void RemoveSystem(bool target)
        {
            DataGridView grid = target ? m_gridTargets : m_gridSources;
            if (RemoveSystem(target, Selected(grid) ?? string.Empty))
            {
                grid.Rows.Remove(grid.SelectedRows[0]);
                SaveSystems();
                ShowTargets();
            }
        }

        /// <summary>
        /// Maps a range of the selected source's mailboxes to a range of the same span on a target.
        /// </summary>
        private void m_buttonAddMapping_Click(object sender, EventArgs e)
        {
            SourceSystemIf source = SelectedSource();
            if (source == null || m_comboMapTarget.SelectedItem == null)
            {
                WindowHelper.DisplayError("Select a source system and a target.");
            }
            else if (!AddSubMapping(source, (string)m_comboMapTarget.SelectedItem))
            {
                WindowHelper.DisplayError("'{0}' and '{1}' are not mailbox ranges of the same span.", m_textFrom.Text, m_textTo.Text);
            }
            else
            {
                SaveSystems();
                ShowMap();
            }
        }

        private void m_buttonRemoveMapping_Click(object sender, EventArgs e)
        {
            SourceSystemIf source = SelectedSource();
            if (source != null && m_gridMap.SelectedRows.Count > 0)
            {
                RemoveSubMapping(source, m_gridMap.SelectedRows[0].Index);
                SaveSystems();
                ShowMap();
            }
        }

        #endregion

        #region Jobs

        private void m_buttonTest_Click(object sender, EventArgs e)
        {
            string info;
            string target = Selected(m_gridTargets);
            if (target == null)
            {
                WindowHelper.DisplayError("Select a target system.");
            }
            else if (TestTargetConnection(target, out info))
            {
                WindowHelper.DisplayInfo(info);
            }
            else
            {
                WindowHelper.DisplayError(info);
            }
        }

        private void m_buttonClearFlags_Click(object sender, EventArgs e)
        {
            LinkedList<string> subscribers = SubscriberList();
            if (subscribers != null)
            {
                ShowProgress("Clear Upload Flags");
                ClearUploadFlags(subscribers, m_textConfig.Text);
            }
        }

        private void m_buttonArchive_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckConfig())
                {
                    Archive(m_textConfig.Text);
                }
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Unzips the archive of the config (the config folder with ".zip", or the .zip given)
        /// beside it; the config it holds then becomes the config.
        /// </summary>
        private void m_buttonUnzip_Click(object sender, EventArgs e)
        {
            string config = m_textConfig.Text.TrimEnd('\\', '/');
            string zip = config.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) ? config : config + ".zip";
            try
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(zip));
                if (!PersistData.EnoughDiskSpace(PersistData.ReadSize(zip), folder))
                {
                    WindowHelper.DisplayError("There is not enough disk space to unzip {0}.", zip);
                    return;
                }
                m_unzippedConfig = Path.Combine(folder, PersistData.ReadConfigNameFromADS(zip));
                Unzip(Config.UnzipExe, string.Format("-oq \"{0}\" -d \"{1}\"", zip, folder));
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError("Cannot unzip {0}: {1}", zip, ex.Message);
            }
        }

        private void m_buttonValidate_Click(object sender, EventArgs e)
        {
            if (ValidateSubscriberFile())
            {
                WindowHelper.DisplayInfo("The subscriber file is valid.");
            }
        }

        /// <summary>
        /// Shows the event log, with the log of the config where it has one.
        /// </summary>
        private void m_buttonEventLog_Click(object sender, EventArgs e)
        {
            if (m_eventLog == null || m_eventLog.IsDisposed)
            {
                m_eventLog = new EventLogForm(Text);
            }
            if (File.Exists(Path.Combine(m_textConfig.Text, "Log.xml")))
            {
                m_eventLog.LoadLog(m_textConfig.Text);
            }
            m_eventLog.ShowForm();
        }

        #endregion

        #region Job settings

        protected bool CheckConfig()
        {
            if (m_textConfig.Text.Trim().Length == 0)
            {
                WindowHelper.DisplayError("Enter the config folder.");
                return false;
            }
            return true;
        }

        protected bool ParseRange(out Range range)
        {
            if (!Range.ParseRange(m_textRange.Text, out range))
            {
                WindowHelper.DisplayError("'{0}' is not a mailbox or a range of mailboxes.", m_textRange.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The subscribers by file or by range, for the jobs that read a system: false where the
        /// file or the range is wrong; range is null where the file is chosen.
        /// </summary>
        protected bool ParseSubscribers(out Range range)
        {
            range = null;
            return CheckConfig() && (m_radioFile.Checked ? ValidateSubscriberFile() : ParseRange(out range));
        }

        protected bool ValidateSubscriberFile()
        {
            if (!File.Exists(m_textFile.Text))
            {
                WindowHelper.DisplayError("The subscriber file '{0}' does not exist.", m_textFile.Text);
                return false;
            }
            return ValidateSuppliedSubscriberFile(new LinkedList<string>(File.ReadAllLines(m_textFile.Text)));
        }

        /// <summary>
        /// The config's subscribers a job works on: those of the subscriber file, or those in the
        /// range (all where no range is given); null where there is none or the input is wrong.
        /// </summary>
        protected LinkedList<string> SubscriberList()
        {
            Range range = null;
            if (!CheckConfig() || (m_radioFile.Checked ? !ValidateSubscriberFile()
                : m_textRange.Text.Trim().Length > 0 && !ParseRange(out range)))
            {
                return null;
            }
            try
            {
                LinkedList<string> subscribers = m_radioFile.Checked ? new LinkedList<string>(File.ReadAllLines(m_textFile.Text))
                    : ConfigUtility.GenerateSubListFromConfig(ConfigUtility.GetSourceMachine(m_textConfig.Text), m_textConfig.Text);
                subscribers = new LinkedList<string>(subscribers.Where(s => range == null || Range.RangesCollide(range, s)));
                if (subscribers.Count > 0)
                {
                    return subscribers;
                }
                WindowHelper.DisplayError("The config {0} holds no subscriber to work on.", m_textConfig.Text);
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
            }
            return null;
        }

        protected MsgFilter MessageFilter()
        {
            return MmsMessagingImpl.GetMessageFilter(m_pickerSince.Value, m_checkSince.Checked, m_checkVoice.Checked, m_checkEmail.Checked,
                m_checkFax.Checked, m_checkEmail.Checked, m_checkIncoming.Checked, m_checkOutgoing.Checked, m_checkArchived.Checked,
                m_checkGreetings.Checked, m_checkRecName.Checked);
        }

        #endregion

        #region Progress

        /// <summary>
        /// The progress window of a job, whose Cancel stops it.
        /// </summary>
        protected void ShowProgress(string job)
        {
            m_job = job;
            m_statusBar = new StatusBar(job, 100);
            m_statusBar.Register(new NotifyCancelDelegate(CancelCurrentOperation));
            // Shown without its animation (Display), which paints all the time: Mono's GDI+ fails
            // when the job's thread paints its message box at the same moment.
            m_statusBar.Show();
        }

        protected void OnProgress()
        {
            if (m_statusBar != null)
            {
                m_statusBar.PerformStep(Math.Min(100, CurrentOperationProgress));
            }
        }

        protected void OnWaitCursor(object sender, EventArgs e)
        {
            Invoke((MethodInvoker)delegate { Cursor = Cursors.WaitCursor; });
        }

        protected void OnDefaultCursor(object sender, EventArgs e)
        {
            Invoke((MethodInvoker)delegate { Cursor = Cursors.Default; });
        }

        /// <summary>
        /// Raised on the job's thread at its end: the progress window closes, a converted or
        /// unzipped config becomes the config, and an estimate is shown as its workbook, saved in
        /// the config.
        /// </summary>
        protected void OnOperationEnd(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(OnOperationEnd), sender, e);
                return;
            }
            if (m_statusBar != null)
            {
                m_statusBar.CloseBar();
                m_statusBar = null;
            }
            if (m_unzippedConfig != null && Directory.Exists(m_unzippedConfig))
            {
                m_textConfig.Text = m_unzippedConfig;
            }
            m_unzippedConfig = null;
            if (m_job == "Convert" && Directory.Exists(SendConfigPath))
            {
                m_textConfig.Text = SendConfigPath;
            }
            if (m_job == "Estimate" && MostRecentEstimate != null)
            {
                new MessageExcelReport(MostRecentEstimate, m_machine, m_textConfig.Text, "Estimate").DisplayReport();
            }
            m_job = null;
        }

        #endregion

        #region Layout

        private void m_buttonConfig_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = m_textConfig.Text })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    m_textConfig.Text = dialog.SelectedPath;
            }
        }

        private void m_buttonFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { FileName = m_textFile.Text })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    m_textFile.Text = dialog.FileName;
                    m_radioFile.Checked = true;
                }
            }
        }

        /// <summary>
        /// The grids on the left, the system fields and the job settings on the right (the tool's
        /// own fields at x 720 to 920), the tool's job buttons (AddJobButton) at the bottom.
        /// </summary>
        private void InitializeComponent(string userLabel, string[] sourceTypes, string[] mapColumns)
        {
            SuspendLayout();
            m_gridTargets = AddGrid("Target systems", 8, "Host", "Domain", "Type");
            AddButton("Add target", 12, 122, delegate { AddSystem(true); });
            AddButton("Remove target", 112, 122, delegate { RemoveSystem(true); });
            AddButton("Test connection", 212, 122, m_buttonTest_Click);
            m_gridSources = AddGrid("Source systems", 154, "Host", "Domain", "Type");
            m_gridSources.SelectionChanged += delegate { ShowMap(); };
            AddButton("Add source", 12, 268, delegate { AddSystem(false); });
            AddButton("Remove source", 112, 268, delegate { RemoveSystem(false); });
            m_gridMap = AddGrid("Subscriber map of the source", 300, mapColumns);
            m_textFrom = AddText("From", 112, 414, 60);
            m_textTo = AddText("To", 282, 414, 60);
            m_comboMapTarget = AddCombo("Target", 112, 440, 120);
            AddButton("Add mapping", 12, 466, m_buttonAddMapping_Click);
            AddButton("Remove mapping", 112, 466, m_buttonRemoveMapping_Click);

            m_comboType = AddCombo("Source type", 560, 12, 150);
            m_comboType.Items.AddRange(sourceTypes);
            m_comboType.SelectedIndex = 0;
            m_checkSsl = AddCheck("SSL", 460, 168);
            m_checkSsl.Checked = false;
            m_textHost = AddText("Host", 560, 38, 150);
            m_textDomain = AddText("Domain", 560, 64, 150);
            m_textUser = AddText(userLabel, 560, 90, 150);
            m_textPassword = AddText("Password", 560, 116, 150);
            m_textPassword.PasswordChar = '*';
            m_textPvnConfig = AddText("ProVision config", 560, 142, 150);

            m_textConfig = AddText("Config folder", 560, 190, 260);
            AddButton("...", 825, 189, m_buttonConfig_Click).Width = 30;
            m_radioRange = new RadioButton { Text = "Range", Location = new Point(460, 216), Size = new Size(95, 20), Checked = true };
            m_textRange = AddText(null, 560, 216, 150);
            m_radioFile = new RadioButton { Text = "Subscriber file", Location = new Point(460, 242), Size = new Size(95, 20) };
            m_textFile = AddText(null, 560, 242, 260);
            AddButton("...", 825, 241, m_buttonFile_Click).Width = 30;
            Controls.Add(m_radioRange);
            Controls.Add(m_radioFile);
            m_checkVoice = AddCheck("Voice", 460, 272);
            m_checkFax = AddCheck("Fax", 560, 272);
            m_checkEmail = AddCheck("E-mail", 660, 272);
            m_checkIncoming = AddCheck("Incoming", 460, 296);
            m_checkOutgoing = AddCheck("Outgoing", 560, 296);
            m_checkArchived = AddCheck("Archived", 660, 296);
            m_checkGreetings = AddCheck("Greetings", 460, 320);
            m_checkRecName = AddCheck("Recorded name", 560, 320);
            m_checkSince = AddCheck("Since", 460, 346);
            m_checkSince.Checked = false;
            m_pickerSince = new DateTimePicker { Location = new Point(560, 346), Size = new Size(150, 20), Format = DateTimePickerFormat.Short };
            Controls.Add(m_pickerSince);
            m_comboFormat = AddCombo("Audio format", 560, 376, 150);
            m_comboFormat.Items.AddRange(Config.AUDIO_FORMATS);
            m_comboFormat.SelectedIndex = 0;
            m_textConverted = AddText("Converted config", 560, 402, 150);
            m_textConverted.Text = "Converted";
            AddButton("Clear flags", 12, 510, m_buttonClearFlags_Click);
            AddButton("Archive", 108, 510, m_buttonArchive_Click);
            AddButton("Unzip", 204, 510, m_buttonUnzip_Click);
            AddButton("Validate file", 300, 510, m_buttonValidate_Click);
            AddButton("Event log", 396, 510, m_buttonEventLog_Click);
            ClientSize = new Size(880, 545);
            ResumeLayout(false);
        }

        /// <summary>
        /// The next button of the tool's jobs, in the row above those every sender has.
        /// </summary>
        protected void AddJobButton(string text, EventHandler click)
        {
            AddButton(text, 12 + 96 * m_jobButtons++, 480, click);
        }

        protected DataGridView AddGrid(string title, int y, params string[] columns)
        {
            Controls.Add(new Label { Text = title, Location = new Point(12, y), AutoSize = true });
            DataGridView grid = new DataGridView { Location = new Point(12, y + 18), Size = new Size(430, 90), ReadOnly = true,
                AllowUserToAddRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (string column in columns)
            {
                grid.Columns.Add(column, column);
            }
            Controls.Add(grid);
            return grid;
        }

        protected Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y), Size = new Size(94, 23) };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        protected TextBox AddText(string label, int x, int y, int width)
        {
            if (label != null)
            {
                Controls.Add(new Label { Text = label, Location = new Point(x - 100, y + 3), Size = new Size(98, 16) });
            }
            TextBox text = new TextBox { Location = new Point(x, y), Size = new Size(width, 20) };
            Controls.Add(text);
            return text;
        }

        protected ComboBox AddCombo(string label, int x, int y, int width)
        {
            Controls.Add(new Label { Text = label, Location = new Point(x - 100, y + 3), Size = new Size(98, 16) });
            ComboBox combo = new ComboBox { Location = new Point(x, y), Size = new Size(width, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(combo);
            return combo;
        }

        protected CheckBox AddCheck(string text, int x, int y)
        {
            CheckBox check = new CheckBox { Text = text, Location = new Point(x, y), Size = new Size(100, 20), Checked = true };
            Controls.Add(check);
            return check;
        }

        #endregion
    }
}
