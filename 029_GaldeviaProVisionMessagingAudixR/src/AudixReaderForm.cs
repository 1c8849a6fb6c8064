/*
 * Collects the Audix login, config folder, subscriber choice and message filters, then hands them
 * to AudixReaderImpl and stays disabled until the engine reports the end. The constructor wires
 * the engine's progress and end events to this form. Execute sets the engine up and opens a status
 * bar; OnProgress steps that bar, and OnOperationEnd closes it, re-enables the form and shows the
 * result. m_estimating carries the kind of run from its start to OnOperationEnd.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using StatusBar = Galdevia.ProVision.Messaging.Common.MessagingUI.StatusBar;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
	/// <summary>
	/// Audix Reader's main window: the Audix system and its login, the config folder, the subscribers (a range
	/// or a file of extensions) and the messages to take. Retrieve copies the mailboxes into the config, Estimate
	/// shows their sizes in a report, Archive zips the config beside it; each runs on AudixReaderImpl's thread
	/// and ends with its message.
	/// </summary>
	public class AudixReaderForm : Form
	{
		private const string TITLE = "Audix Reader";

		private readonly AudixReaderImpl m_impl;
		private readonly EventLogForm m_eventLog = new EventLogForm(TITLE);
		private StatusBar m_statusBar;
		/// <summary>
		/// Set when each run starts and read by OnOperationEnd; Archive clears it, so a finished
		/// archive never opens an estimate report.
		/// </summary>
		private bool m_estimating;

		private TextBox m_systemText;
		private TextBox m_machineText;
		private TextBox m_timeZoneText;
		private TextBox m_trustedServerText;
		private TextBox m_serviceText;
		private TextBox m_serverPasswordText;
		private TextBox m_externalPasswordText;
		private TextBox m_configText;
		private RadioButton m_rangeRadio;
		private TextBox m_rangeStartText;
		private TextBox m_rangeEndText;
		private RadioButton m_fileRadio;
		private TextBox m_subscriberFileText;
		private CheckBox[] m_typeChecks;
		private CheckBox[] m_formatChecks;
		private CheckBox m_sinceCheck;
		private DateTimePicker m_sincePicker;
		private CheckBox m_skipAutoAttendantCheck;
		private CheckBox m_skipBulletinBoardCheck;

		public AudixReaderForm()
		{
			InitializeComponent();
			// Registers AudixReaderDataset as the shared dataset, so shared reports that log
			// through it write to Audix Reader's event log.
			AbstractDataset.Instance.SetDataSetImpl(new AudixReaderDataset());
			m_impl = new AudixReaderImpl(new ImapiHandleImpl(), Icon);
			m_impl.OperationEnd += new OperationEndHandler(OnOperationEnd);
			m_impl.ProgressEvent += new ProgressEventHandler(OnProgress);
		}

		/// <summary>
		/// Retrieve or estimate: the settings go to the engine, which runs behind a progress window whose
		/// Cancel stops it.
		/// </summary>
		private void Execute(OPERATION operation)
		{
			try
			{
				m_impl.ConfigPath = m_configText.Text;
				m_impl.AudixMachineName = m_machineText.Text;
				m_impl.AudixTimeZone = m_timeZoneText.Text;
				// The Range option passes start and end extensions to BuildSubscribers; otherwise
				// the subscriber file path is passed.
				if (m_rangeRadio.Checked)
					m_impl.BuildSubscribers(m_rangeStartText.Text, m_rangeEndText.Text);
				else
					m_impl.BuildSubscribers(m_subscriberFileText.Text);
				// Each list holds the Tags of the checked boxes (MSG_TYPE or MSG_FORMAT values);
				// the date is passed only when Messages since is checked.
				MsgFilter filter = m_sinceCheck.Checked ? new MsgFilter(Checked(m_typeChecks), Checked(m_formatChecks), m_sincePicker.Value)
					: new MsgFilter(Checked(m_typeChecks), Checked(m_formatChecks));
				filter.SkipAutoAttendant = m_skipAutoAttendantCheck.Checked;
				filter.SkipBulletinBoard = m_skipBulletinBoardCheck.Checked;

				m_estimating = operation == OPERATION.Estimate;
				// The bar is sized from the subscriber count BuildSubscribers produced, and
				// OnProgress advances it one step per progress event.
				m_statusBar = new StatusBar(m_estimating ? "Estimating mailboxes" : "Retrieving mailboxes", m_impl.NumOfSubscribers);
				m_statusBar.Register(new NotifyCancelDelegate(m_impl.CancelCurrentOperation));
				m_statusBar.Display();
				// The form stays disabled until OnOperationEnd re-enables it.
				Enabled = false;
				m_impl.Execute(m_systemText.Text, m_externalPasswordText.Text, m_trustedServerText.Text, m_serviceText.Text,
					m_serverPasswordText.Text, filter, operation);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns the Tags of the checked boxes in array order; if none are checked, the list is
		/// empty.
		/// </summary>
		private static ArrayList Checked(CheckBox[] boxes)
		{
			ArrayList values = new ArrayList();
			foreach (CheckBox box in boxes)
			{
				if (box.Checked)
					values.Add(box.Tag);
			}
			return values;
		}

		private void OnProgress()
		{
			m_statusBar.PerformStep();
		}

		/// <summary>
		/// Raised on the engine's thread. A finished estimate is shown as the mailbox estimate report, saved in
		/// the config.
		/// </summary>
		private void OnOperationEnd(object sender, string msg, MessageBoxIcon icon)
		{
			// BeginInvoke queues the same call with the same arguments on the UI thread and
			// returns at once, so the engine's thread does not wait for the message box.
			if (InvokeRequired)
			{
				BeginInvoke(new OperationEndHandler(OnOperationEnd), new object[] { sender, msg, icon });
				return;
			}
			// Archive opens no status bar, so the bar may be null here.
			if (m_statusBar != null)
			{
				m_statusBar.CloseBar();
				m_statusBar = null;
			}
			Enabled = true;
			// A null message shows no box.
			if (msg != null)
				MessageBox.Show(msg, TITLE, MessageBoxButtons.OK, icon);
			if (m_estimating && m_impl.EstimateReport != null)
				new MailboxEstimateExcelReport(m_impl.EstimateReport, m_impl.AudixMachineName, m_impl.ConfigPath).DisplayReport();
		}

		private void m_archiveButton_Click(object sender, EventArgs e)
		{
			try
			{
				m_impl.ConfigPath = m_configText.Text;
				m_estimating = false;
				Enabled = false;
				m_impl.Archive();
			}
			catch (Exception ex)
			{
				// The form was disabled above, so it is re-enabled here when Archive throws.
				Enabled = true;
				MessageBox.Show(ex.Message, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void m_configBrowseButton_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = m_configText.Text })
			{
				if (dialog.ShowDialog() == DialogResult.OK)
					m_configText.Text = dialog.SelectedPath;
			}
		}

		private void m_fileBrowseButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog { FileName = m_subscriberFileText.Text })
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					m_subscriberFileText.Text = dialog.FileName;
					// Picking a file also selects the File option, so the next Execute reads
					// subscribers from that file.
					m_fileRadio.Checked = true;
				}
			}
		}

		/// <summary>
		/// Builds the controls in code. The time zone starts as the local UTC offset, for example
		/// "+02:00". Every type and format box starts checked, while the three option boxes start
		/// cleared. Retrieve and Estimate both go through Execute.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AddLabel("System ID", 12, 15);
			m_systemText = AddText(125, 12, 150);
			AddLabel("Machine name", 12, 41);
			m_machineText = AddText(125, 38, 150);
			AddLabel("Time zone", 12, 67);
			m_timeZoneText = AddText(125, 64, 150);
			m_timeZoneText.Text = DateTimeOffset.Now.ToString("zzz");
			AddLabel("Trusted server", 12, 93);
			m_trustedServerText = AddText(125, 90, 150);
			AddLabel("Service", 12, 119);
			m_serviceText = AddText(125, 116, 150);
			AddLabel("Server password", 12, 145);
			m_serverPasswordText = AddText(125, 142, 150);
			m_serverPasswordText.PasswordChar = '*';
			AddLabel("External password", 12, 171);
			m_externalPasswordText = AddText(125, 168, 150);
			m_externalPasswordText.PasswordChar = '*';

			AddLabel("Config folder", 300, 15);
			m_configText = AddText(300, 38, 200);
			AddButton("...", 505, 37, 40, new EventHandler(m_configBrowseButton_Click));
			m_rangeRadio = new RadioButton { Text = "Range", Location = new Point(300, 64), Size = new Size(65, 20), Checked = true };
			m_rangeStartText = AddText(370, 64, 60);
			m_rangeEndText = AddText(440, 64, 60);
			m_fileRadio = new RadioButton { Text = "File", Location = new Point(300, 90), Size = new Size(65, 20) };
			m_subscriberFileText = AddText(370, 90, 130);
			AddButton("...", 505, 89, 40, new EventHandler(m_fileBrowseButton_Click));
			Controls.Add(m_rangeRadio);
			Controls.Add(m_fileRadio);

			m_typeChecks = new CheckBox[] {
				AddCheck("Received", 300, 125, MSG_TYPE.IncomingMessage), AddCheck("Sending", 380, 125, MSG_TYPE.OutgoingMessage),
				AddCheck("Saved", 460, 125, MSG_TYPE.ArchivedMessage), AddCheck("Greetings", 300, 150, MSG_TYPE.Greeting),
				AddCheck("Recorded name", 380, 150, MSG_TYPE.RecordedName) };
			m_formatChecks = new CheckBox[] {
				AddCheck("Voice", 300, 180, MSG_FORMAT.Audio), AddCheck("Text", 360, 180, MSG_FORMAT.Text),
				AddCheck("Fax", 420, 180, MSG_FORMAT.Fax), AddCheck("Binary", 480, 180, MSG_FORMAT.Binary) };
			m_sinceCheck = AddCheck("Messages since", 300, 210, null);
			m_sinceCheck.Checked = false;
			m_sincePicker = new DateTimePicker { Location = new Point(420, 208), Size = new Size(125, 20), Format = DateTimePickerFormat.Short };
			Controls.Add(m_sincePicker);
			m_skipAutoAttendantCheck = AddCheck("Skip auto attendants", 300, 240, null);
			m_skipAutoAttendantCheck.Checked = false;
			m_skipBulletinBoardCheck = AddCheck("Skip bulletin boards", 300, 265, null);
			m_skipBulletinBoardCheck.Checked = false;

			AddButton("Retrieve", 12, 305, 95, (sender, e) => Execute(OPERATION.Retrieve));
			AddButton("Estimate", 117, 305, 95, (sender, e) => Execute(OPERATION.Estimate));
			AddButton("Archive", 222, 305, 95, new EventHandler(m_archiveButton_Click));
			AddButton("Event Log", 327, 305, 95, (sender, e) => m_eventLog.ShowForm());
			AddButton("Clear Log", 432, 305, 95, (sender, e) => m_impl.ClearLog());

			ClientSize = new Size(560, 345);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Text = TITLE;
			ResumeLayout(false);
		}

		private void AddLabel(string text, int x, int y)
		{
			Controls.Add(new Label { Text = text, Location = new Point(x, y), Size = new Size(110, 20) });
		}

		private TextBox AddText(int x, int y, int width)
		{
			TextBox box = new TextBox { Location = new Point(x, y), Size = new Size(width, 20) };
			Controls.Add(box);
			return box;
		}

		private CheckBox AddCheck(string text, int x, int y, object value)
		{
			// Boxes start checked, and Tag holds the value that Checked collects.
			CheckBox box = new CheckBox { Text = text, Location = new Point(x, y), AutoSize = true, Checked = true, Tag = value };
			Controls.Add(box);
			return box;
		}

		private void AddButton(string text, int x, int y, int width, EventHandler click)
		{
			Button button = new Button { Text = text, Location = new Point(x, y), Size = new Size(width, 25) };
			button.Click += click;
			Controls.Add(button);
		}
	}
}
