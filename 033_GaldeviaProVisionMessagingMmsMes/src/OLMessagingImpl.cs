/*
 * Runs the reader and sender jobs (estimate, retrieve, convert, migrate, clearing upload flags,
 * archive and unzip), each on its own new thread. Every public starter copies its arguments into
 * fields and starts a thread on the matching Do method. That method takes lock(this) so only one
 * job body runs at a time, builds a fresh MailboxStorage, relays its progress and reports the
 * outcome in a message box. It then saves Log.xml and raises an end event in a finally block. The
 * fields are written outside the lock, so a caller should wait for the end event before starting
 * the next job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.OLWebServiceClient;
using Galdevia.ProVision.Messaging.Common.MessagingUI;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	/// <summary>
	/// The main Galdevia Messaging Implementation class. This class performs actual processing.
	/// </summary>
    public class OLMessagingImpl
    {
		/// <summary>
		/// Defines the possible message file types.
		/// </summary>
		#region EnumMsgFileTypes
		private enum EnumMsgFileTypes
		{
			/// <summary>
			/// All message types.
			/// </summary>
			MSG_TYPE_ALL		= 0,
			/// <summary>
			/// E-Mail message type.
			/// </summary>
			MSG_TYPE_EMAIL		= 0x0001,
			/// <summary>
			/// Fax message type.
			/// </summary>
			MSG_TYPE_FAX		= 0x0002,
			/// <summary>
			/// Voice message type.
			/// </summary>
			MSG_TYPE_VOICE		= 0x0004,
			/// <summary>
			/// VPIM message type.
			/// </summary>
			MSG_TYPE_VPIM		= 0x0008,
			/// <summary>
			/// Message type.
			/// </summary>
			MSG_TYPE_MESSAGE	= 0x0010,
			/// <summary>
			/// Status message type.
			/// </summary>
			MSG_TYPE_STATUS		= 0x0020,
			/// <summary>
			/// Report message type.
			/// </summary>
			MSG_TYPE_REPORT		= 0x0040,
			/// <summary>
			/// Other message type.
			/// </summary>
			MSG_TYPE_OTHER		= 0x0080,
			/// <summary>
			/// Mime message type.
			/// </summary>
			MSG_TYPE_MIME		= 0x0100,
			/// <summary>
			/// Html message type.
			/// </summary>
			MSG_TYPE_HTML		= 0x0200,
			/// <summary>
			/// Picture message type.
			/// </summary>
			MSG_TYPE_PICTURE	= 0x0400,
			/// <summary>
			/// Spoken name type.
			/// </summary>
			MSG_TYPE_SPOKENNAME	= 0x0800,
			/// <summary>
			/// Directory message type.
			/// </summary>
			MSG_TYPE_DIRECTORY  = 0x1000,
			/// <summary>
			/// Meeting request message type.
			/// </summary>
			MSG_TYPE_MEETING_REQ= 0x8000
		}
		#endregion

		/// <summary>
		/// True when the estimate or retrieve job should take its subscribers from the file at
		/// m_subsPath; false when it should use m_subRange. Each Estimate and Retrieve overload
		/// sets it.
		/// </summary>
		private bool m_bSubsPathValid = false;
		private MailboxStorage m_mailboxStorage = null;
		/// <summary>
		/// Its meaning depends on the job: the folder to zip for Archive, the config folder for
		/// Estimate (also where Log.xml goes), the downloaded data folder for Retrieve, and the
		/// source folder for Convert.
		/// </summary>
		private string m_sourcePath = string.Empty;
		private string m_subsPath = string.Empty;
		/// <summary>
		/// The config folder for Retrieve, which receives Log.xml on success, and the target passed
		/// to ConvertAudioDataToFormat for Convert.
		/// </summary>
		private string m_targetConfig = string.Empty;
		private string m_audioFormat = string.Empty;
		private bool m_removeHeader = false;
		private bool m_bSkipUndeliv = false;
		private int m_languageId;
        private string m_Company = string.Empty;
        private string m_timeZone = string.Empty;
        /// <summary>
        /// These greeting mapping choices are stored by Migrate and handed unchanged to
        /// MailboxStorage.MigrateData by DoMigrate.
        /// </summary>
        private bool   m_IsDefaultGreetingMap = true;
        private List<string> m_GreetingSource = null;

        /// <summary>
        /// Looks up hostName in the given system set and requires the result to be an OLWebImpl,
        /// then initialises, connects and disconnects to prove the target answers. It returns false
        /// with info holding the lookup error or the exception message, otherwise true with a
        /// connected note. It runs on the calling thread, so it blocks until the connection attempt
        /// ends.
        /// </summary>
        public static bool TestTargetConnection(OLSystemSet oSS, string hostName, out string info)
        {
            info = string.Empty;
            new OLWebClient();

            WebInterface oWi;
            // A failed lookup and a target of another WebInterface type both give the same
            // re-enter message.
            if (!oSS.GetTargetSystem(hostName, out oWi) || !typeof(OLWebImpl).IsInstanceOfType(oWi))
            {
                info = "Internal Error: please re-enter target system " + hostName;
                return false;
            }

            OLWebImpl mw = (OLWebImpl)oWi;
            try
            {
                mw.Initialise();
                mw.ConnectToOL();
                info = String.Format("Galdevia Messaging connected.");

                mw.DisconnectFromOL();
            }
            catch (Exception e)
            {
                info = e.Message + "\n";
                return false;
            }

            return true;
        }

        public OLMessagingImpl()
        {
        }
        /// <summary>
        /// The set is created with the instance and is only initialised at the start of a migrate
        /// job.
        /// </summary>
        public OLSystemSet MessagingSet
        {
            get
            {
                return m_olSystemSet;
            }
        }
        /// <summary>
        /// Empty while a conversion runs; afterwards it holds the folder returned by
        /// ConvertAudioDataToFormat. Migrate and ClearUploadFlags overwrite it with their own path
        /// argument.
        /// </summary>
        public string SendConfigPath
        {
            get
            {
                return m_sendDataPath;
            }
        }
        /// <summary>
        /// Reads the storage object that the latest job created; before any job has run the field
        /// is null and reading this throws NullReferenceException.
        /// </summary>
        public int CurrentOperationProgress
        {
            get
            {
                return m_olMailboxStorage.CurrentOperationProgress;
            }
        }
        /// <summary>
        /// Gives the same value as CurrentOperationProgress; both read the one storage object.
        /// </summary>
        public int MapCurrentOperationProgress
        {
            get
            {
                return m_olMailboxStorage.CurrentOperationProgress;
            }
        }
        /// <summary>
        /// Set by DoEstimate. It is null after a failed estimate, or after a cancelled one whose
        /// report call returned true. It keeps its previous value when the estimate stops early
        /// because no message types are selected.
        /// </summary>
        public Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport MostRecentEstimate
        {
            get
            {
                return m_estimateReport;
            }
        }
        /// <summary>
        /// The job threads call this too, so the box can appear from a worker thread with no owner
        /// window.
        /// </summary>
        public static void DisplayErrorMessageBox(string message)
        {
            MessageBox.Show(message, MESSAGE_BOX_ERROR_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

		/// <summary>
		/// The use archive method
		/// </summary>
        public void Archive(string storagePath)
        {
			// Remove the trailing slash since this causes issues with ShellExecute
			//
			if (storagePath.EndsWith("\\"))
			{
				// Without this, Path.GetFileName in DoArchive would return an empty leaf name. For
				// example, a folder path ending in Proj plus a backslash becomes one ending in
				// Proj, so the leaf is Proj and its parent becomes the zip's folder. Only one
				// trailing backslash is removed.
				storagePath = storagePath.Substring( 0, storagePath.Length - 1);
			}

            m_sourcePath = storagePath;

            Log.Instance().LogEvent("Zip", "Archiving started");
            //
            // Check if there is enough space for archive operation
            //
            ulong nSize = GetArchiveSize();
            // The space check runs on the caller's thread, so a shortfall throws to the caller,
            // and no thread or OperationEnd follows. nSize is in whole MB, rounded up by
            // GetArchiveSize.
            if (!PersistData.EnoughDiskSpace(nSize, m_sourcePath))
            {
                ulong freeSize = Config.GetFreeDiskSpace(Directory.GetDirectoryRoot(m_sourcePath));
                throw new Exception(string.Format("There is not enough disk space available to " +
                                "complete the archiving operation.\n\n" +
                                "You specified that at least {0} MB disk space should remain at the completion\n" +
                                "of the operation. However current remaining disk space is {1} MB and the archive\n" +
                                "will require {2} MB.",
                                PersistData.DiskThreshold,
                                freeSize,
                                nSize));
            }
            
            // The worker is a foreground thread, so the process stays alive until zipping ends.
            Thread t = new Thread(new ThreadStart(this.DoArchive));
            t.Start();
            
        }

		/// <summary>
		/// The cancel current operation method
		/// </summary>
		public void CancelCurrentOperation()
		{
			// Asks the current storage object to stop; DisplayResult then sees OperationCancelled
			// and shows the cancel note. This throws NullReferenceException if no job has created
			// a storage object yet.
			this.m_olMailboxStorage.CancelCurrentOperation();
		}

		/// <summary>
		/// The cancel current operation method
		/// </summary>
		public void MapCancelCurrentOperation()
		{
			// Same as CancelCurrentOperation; both act on the one storage object.
			this.m_olMailboxStorage.CancelCurrentOperation();
		}

		/// <summary>
		/// The convert method
		/// </summary>
        public void Convert(MsgFilter msgFilter, LinkedList<string> subsList,
            string sourcePath, string targetConfig, string audioFormat, bool removeHeader)
        {
            m_msgFilter = msgFilter;
            m_subscriberList = subsList;
            m_sourcePath = sourcePath;
            m_targetConfig = targetConfig;
            m_audioFormat = audioFormat;
            m_removeHeader = removeHeader;


            // DoConvert reads the fields above only once this thread runs and takes the lock.
            Thread t = new Thread(new ThreadStart(this.DoConvert));
            // As a background thread at lowest priority, the conversion does not keep the process
            // alive on exit and yields CPU to the interface.
            t.IsBackground = true;
            t.Priority = ThreadPriority.Lowest;
            t.Start();
        }
        /// <summary>
        /// The estimate method
        /// </summary>
        public void Estimate
        (
            WebInterface webInt,
            DateTime afterDate,
            string company,
            int LanguageId,
            string configPath,
            string subsFilePath,
            string timeZone,
            bool bAudio,
            bool bFax,
            bool bEmail,
            bool bIncoming,
            bool bGreetings,
            bool bRecName,
            bool bNoDate
        )
        {
            m_mailboxFilter = new OLMailboxFilter();
            m_mailboxFilter = OLMessagingImpl.GetMailboxFilter( afterDate,
                bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate );

            m_sourcePath = configPath;
            m_subsPath = subsFilePath;
            // Makes DoEstimate take subscribers from the file; the Range overload clears this flag
            // and uses the range instead.
            m_bSubsPathValid = true;

            m_webInterface = webInt;
            m_Company = company;
            m_timeZone = timeZone;
            m_languageId = LanguageId;

            // Foreground thread; when it finishes, DoEstimate raises EstimateEnd rather than
            // OperationEnd.
            Thread t = new Thread(new ThreadStart(this.DoEstimate));
            t.Start();
        }

        /// <summary>
        /// The Estimate method
        /// </summary>
        public void Estimate
        (
            WebInterface webInt,
            DateTime afterDate,
            string company,
            int languageId,
            string configPath,
            Range subRange,
            string timeZone,
            bool bAudio,
            bool bFax,
            bool bEmail,
            bool bIncoming,
            bool bGreetings,
            bool bRecName,
            bool bNoDate
        )
        {
            m_mailboxFilter = OLMessagingImpl.GetMailboxFilter( afterDate,
                bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate );

            m_sourcePath = configPath;
            // m_subsPath is not set here; the false flag makes DoEstimate ignore whatever value it
            // still holds.
            m_bSubsPathValid = false;

            m_webInterface = webInt;
            m_subRange = subRange;
            m_Company = company;
            m_timeZone = timeZone;
            m_languageId = languageId;

            Thread t = new Thread(new ThreadStart(this.DoEstimate));
            t.Start();
        }

        /// <summary>
        /// The Retrieve method
        /// </summary>
        public void Retrieve
        (
            WebInterface webInt,
            DateTime afterDate,
            string company,
            int languageId,
            string srcDataPath,
            string configPath,
            string subsFilePath,
            string timeZone,
            bool bAudio,
            bool bFax,
            bool bEmail,
            bool bIncoming,
            bool bGreetings,
            bool bRecName,
            bool bNoDate
        )
        {
            // srcDataPath becomes m_sourcePath and configPath becomes m_targetConfig; DoRetrieve
            // passes both to RetrieveData.
            m_mailboxFilter = OLMessagingImpl.GetMailboxFilter( afterDate,
                bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate );

            m_sourcePath = srcDataPath;
            m_targetConfig = configPath;

            m_subsPath = subsFilePath;
            m_bSubsPathValid = true;

            m_webInterface = webInt;
            m_Company = company;
            m_timeZone = timeZone;
            m_languageId = languageId;

            Thread t = new Thread(new ThreadStart(this.DoRetrieve));
            t.Start();
        }

        /// <summary>
        /// The Retrieve method
        /// </summary>
        public void Retrieve
        (
            WebInterface webInt,
            DateTime afterDate,
            string company,
            int languageId,
            string srcDataPath,
            string configPath,
            Range subRange,
            string timeZone,
            bool bAudio,
            bool bFax,
            bool bEmail,
            bool bIncoming,
            bool bGreetings,
            bool bRecName,
            bool bNoDate
        )
        {
            m_mailboxFilter = OLMessagingImpl.GetMailboxFilter( afterDate,
                bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate );

            m_sourcePath = srcDataPath;
            m_targetConfig = configPath;
            // With the flag false, DoRetrieve calls the RetrieveData overload that takes
            // m_subRange.
            m_bSubsPathValid = false;

            m_webInterface = webInt;
            m_subRange = subRange;
            m_Company = company;
            m_timeZone = timeZone;
            m_languageId = languageId;

            Thread t = new Thread(new ThreadStart(this.DoRetrieve));
            t.Start();
        }

		/// <summary>
		/// The unzip method
		/// </summary>
        public void Unzip(string exe, string args)
        {
            // DoUnzip later runs this executable with these arguments through
            // RunProcessWithWaitForm, passing an empty working folder argument.
            m_exe = exe;
            m_args = args;

            Thread t = new Thread(new ThreadStart(this.DoUnzip));
            t.Start();
        }
        /// <summary>
        /// Stores the filter, subscribers, local and remote send paths and greeting options, then
        /// runs DoMigrate on a lowest-priority background thread. It overwrites m_sendDataPath, so
        /// SendConfigPath then returns sendPath.
        /// </summary>
        public void Migrate(
            MsgFilter msgFilter,
            LinkedList<string> subsList,
            string sendPath,
            string sendRemotePath,
            bool IsDefaultGreetingMap,
            List<string> GreetingSource
        )
        {
            m_msgFilter = msgFilter;
            m_subscriberList = subsList;
            m_sendDataPath = sendPath;
            m_sendRemoteDataPath = sendRemotePath;
            m_IsDefaultGreetingMap = IsDefaultGreetingMap;
            m_GreetingSource = GreetingSource;


            Thread t = new Thread(new ThreadStart(this.DoMigrate));
            t.IsBackground = true;
            t.Priority = ThreadPriority.Lowest;
            t.Start();
        }

        /// <summary>
        /// Reuses m_sendDataPath for the config folder, so SendConfigPath returns configPath
        /// afterwards; DoClearFlags both clears flags and saves its log there.
        /// </summary>
        public void ClearUploadFlags(LinkedList<string> subsList, string configPath)
        {
            m_subscriberList = subsList;
            m_sendDataPath = configPath;

            Thread t = new Thread(new ThreadStart(this.DoClearFlags));
            t.Start();
        }

        /// <summary>
        /// Relays storage progress to this object's ProgressEvent. The event fires on the job
        /// thread, so UI handlers must marshal to their own thread. With no subscriber, invoking
        /// ProgressEvent throws NullReferenceException.
        /// </summary>
        private void m_dataConfig_ProgressEvent()
        {
            ProgressEvent();
        }
        private void DoEstimate()
        {
            // Holding lock(this) makes job bodies run one at a time; a second job's thread waits
            // here until the first one finishes.
            lock (this)
            {
                m_olMailboxStorage = new MailboxStorage();
                m_olMailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);

                try
                {
                    // The folder is created first so that Log.xml can be saved into it at the end
                    // or in the catch.
                    if (!Directory.Exists(m_sourcePath))
                    {
                        Directory.CreateDirectory(m_sourcePath);
                    }

                    // The message templates complete the word stem, so estimat becomes estimating
                    // and estimated. When no types are selected the job stops here, but finally
                    // still raises EstimateEnd.
                    if (!OperationRequired(m_mailboxFilter, "estimat"))
                    {
                        return;
                    }

                    Log.Instance().LogEvent(Severity.Info, "Estimate", "Beginning the estimate operation.");

                    ((OLWebImpl)m_webInterface).Initialise();

                    m_estimateReport = new EstimateReport("KB");
                    bool bErrors;
                    // A subscriber file and a range are two ways to pick mailboxes; the flag set
                    // by the starting overload decides which GenerateReport overload runs.
                    if (m_bSubsPathValid)
                    {
                        bErrors = m_olMailboxStorage.GenerateReport(m_webInterface, m_Company, m_languageId, m_estimateReport, m_mailboxFilter, m_subsPath);
                    }
                    else
                    {
                        bErrors = m_olMailboxStorage.GenerateReport(m_webInterface, m_Company, m_languageId, m_estimateReport, m_mailboxFilter, m_subRange);
                    }

                    DisplayResult("Messaging Reader", "Estimate", !bErrors);

                    // A cancelled run whose report call returned true leaves MostRecentEstimate
                    // null instead of holding a partial report.
                    if (bErrors && m_olMailboxStorage.OperationCancelled)
                    {
                        m_estimateReport = null;
                    }
                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Fatal, "Estimate", "An error occurred during the estimate operation: {0}", e.Message);
                    // The config may be what could not be created.
                    if (Directory.Exists(m_sourcePath))
                        Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));

                    OLMessagingImpl.DisplayErrorMessageBox(e.Message);
                    // Clearing the report here means a listener on EstimateEnd does not read a
                    // report from this failed run.
                    m_estimateReport = null;
                }
                finally
                {
                    // Raised on success, early return and failure alike. The event needs a
                    // subscriber, since an unset event is null and invoking it throws.
                    EstimateEnd(this, new EventArgs());
                }
            }
        }

        private void DoRetrieve()
        {

            lock (this)
            {
                m_olMailboxStorage = new MailboxStorage();
                m_olMailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);
                try
                {
                    if (!OperationRequired(m_mailboxFilter, "retriev"))
                    {
                        return;
                    }

                    Log.Instance().LogEvent(Severity.Info, "Retrieve", "Beginning the retrieve operation.");

                    // Only an OLWebImpl is initialised here; other WebInterface kinds are passed
                    // to RetrieveData as they are.
                    if (m_webInterface is OLWebImpl)
                    {
                        ((OLWebImpl)m_webInterface).Initialise();
                    }

                    bool bErrors;
                    if( m_bSubsPathValid )
                    {
                        bErrors = m_olMailboxStorage.RetrieveData(m_mailboxFilter, m_webInterface, m_Company, 
                            m_languageId, m_timeZone, m_sourcePath, m_targetConfig, m_subsPath);
                    }
                    else
                    {
                        bErrors = m_olMailboxStorage.RetrieveData(m_mailboxFilter, m_webInterface, m_Company, 
                            m_languageId, m_timeZone, m_sourcePath, m_targetConfig, m_subRange);
                    }
                    DisplayResult("Messaging Reader", "Retrieve", !bErrors);

                    // On success the log goes to the target config folder; in the catch it goes to
                    // m_sourcePath instead.
                    Log.Instance().Save(Path.Combine(m_targetConfig,"Log.xml"));
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Fatal, "Retrieve", "An error occurred during the retrieve operation: {0}", e.Message);
                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                    OLMessagingImpl.DisplayErrorMessageBox(e.Message);
                }
                finally
                {
                    // Retrieve ends with OperationEnd, unlike Estimate, which raises EstimateEnd.
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        private void DoUnzip()
        {
            lock (this)
            {
                try
                {
                    // Listeners switch the cursor around the external process; both cursor events
                    // need subscribers.
                    SetWaitCursor(this, new EventArgs());    
                    MessagingUtils oOLUtils = new MessagingUtils();
                    oOLUtils.RunProcessWithWaitForm(m_exe, m_args, string.Empty, "Unzipping Config", "unzipping this config may take a while.");
                    SetDefaultCursor(this, new EventArgs());

                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Fatal, "Unzip", "An error occurred during the unzip operation: {0}", e.Message);
                    OLMessagingImpl.DisplayErrorMessageBox("Unzip operation failed.");
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Cancellation is checked first and wins: a cancelled job shows only the cancel note,
        /// whatever the third argument is. Otherwise a true third argument shows the generic error
        /// box, and false logs and shows the completed note. It reads m_olMailboxStorage, so it
        /// must run after the job has created it.
        /// </summary>
        private void DisplayResult(string app, string topic, bool bErrors)
        {
            if (m_olMailboxStorage.OperationCancelled)
            {
                Log.Instance().LogEvent(Severity.Warning, topic, "{0} operation cancelled.", topic);
                MessageBox.Show(string.Format("{0} operation cancelled.", topic), app,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (bErrors)
            {
                OLMessagingImpl.DisplayErrorMessageBox("Errors occurred during the previous operation.");
            }
            else
            {
                Log.Instance().LogEvent(Severity.Info, topic, "{0} operation completed.", topic);
                MessageBox.Show(string.Format("{0} operation completed.", topic), app,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
            }
        }

        private void DoConvert()
        {
            lock (this)
            {
                try
                {
                    // Checked before any storage is created. On this early return, progress and
                    // cancel calls still reach the previous job's storage.
                    if (!OperationRequired(m_msgFilter, "convert"))
                    {
                        return;
                    }

                    m_olMailboxStorage = new MailboxStorage();
                    m_olMailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);
                    // Cleared so that SendConfigPath stays empty until this conversion returns its
                    // folder. If conversion throws, Path.Combine of the empty string gives plain
                    // Log.xml, saved relative to the working folder.
                    m_sendDataPath = string.Empty;

                    bool bErrors;
                    string sendPath = m_olMailboxStorage.ConvertAudioDataToFormat(m_msgFilter, m_subscriberList,
                        m_sourcePath, m_targetConfig, m_audioFormat, out bErrors, m_removeHeader);

                    m_sendDataPath = sendPath;

                    DisplayResult("Officelinx Sender", "Conversion", bErrors);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));

                }
                catch (Exception e)
                {
                    OLMessagingImpl.DisplayErrorMessageBox(e.Message);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                finally
                {
                    // Only the convert job raises OperationConvertEnd, so listeners can tell it
                    // apart from the other jobs.
                    OperationConvertEnd(this, new EventArgs());
                }
            }
        }

        private void DoMigrate()
        {
            lock (this)
            {
                try
                {
                    m_olMailboxStorage = new MailboxStorage();
                    m_olMailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);

                    try
                    {
                        // Connection errors to the target systems are not fatal: the user decides.
                        // No ends the job, and finally still raises OperationEnd.
                        m_olSystemSet.Initialise();
                    }
                    catch (Exception ex)
                    {
                        if (MessageBox.Show(string.Format("The following errors occurred connecting to the specified systems:\n\n{0}\n\n Do you want to continue?", ex.Message), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            return;
                        }	
                    }

                    // Runs after the connection step, so a user who chose to continue may still be
                    // stopped here if no types are selected.
                    if (!OperationRequired(m_msgFilter, "migrate"))
                    {
                        return;
                    }

                    bool bErrors = m_olMailboxStorage.MigrateData(m_msgFilter, m_olSystemSet, m_sendDataPath, m_sendRemoteDataPath, m_subscriberList, m_bSkipUndeliv, m_IsDefaultGreetingMap, m_GreetingSource);

                    DisplayResult("Officelinx Sender", "Migrate", bErrors);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                catch (Exception e)
                {
                    OLMessagingImpl.DisplayErrorMessageBox(e.Message);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        private void DoArchive()
        {
            lock (this)
            {
                
                try
                {
                    // Measured before zipping, so the stored value describes the unpacked folder
                    // in whole MB.
                    ulong nSize = GetArchiveSize();
                    string leafPath = Path.GetFileName(m_sourcePath);
                    string archivePath = Path.GetDirectoryName(m_sourcePath);
                    string archiveFile = Path.Combine(archivePath, leafPath + ".zip");
                    // The old file is removed so the File.Exists check after zipping reflects only
                    // this run and not an earlier archive.
                    if (File.Exists(archiveFile))
                    {
                        File.Delete(archiveFile);
                    }
                    // The process runs in the parent folder with the leaf name as a relative path,
                    // so entries are stored under the leaf folder name rather than the full path.
                    string args = string.Format("-rq \"{0}\"  \"{1}\"", archiveFile, leafPath);
                    new MessagingUtils().RunProcessWithWaitForm(Config.ZipExe, args, archivePath, "Archiving Config", "archiving this config may take a while.");
                    // Success is judged only by the zip file existing once the process returns;
                    // the process's exit status is not read here.
                    if (File.Exists(archiveFile))
                    {
                        //
                        // Write size to Alternate Data stream
                        //
                        PersistData.WriteSize(archiveFile, nSize);

                        // Write Config name to the file as attribute to ADS.
                        //
                        PersistData.WriteConfigNameToADS( archiveFile, leafPath );
                        
                        Log.Instance().LogEvent("Zip", "Project configuration has been archived to {0}", archiveFile);

                        MessageBox.Show("Zip operation completed.", "MM Reader",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        Log.Instance().LogEvent(Severity.Fatal, "Zip", "Failed to archive the project configuration");
                        OLMessagingImpl.DisplayErrorMessageBox("An error occurred during the previous operation");
                    }

                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Fatal, "Zip", "An error occurred during the archive operation: {0}", e.Message);
                    OLMessagingImpl.DisplayErrorMessageBox("Zip operation failed.");
                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// Converts the folder's byte count to MB and rounds any remainder up. For example,
        /// 5,242,881 bytes divides to 5 with remainder 1, giving 6. It is called twice per archive:
        /// once for the space check and again in DoArchive.
        /// </summary>
        private ulong GetArchiveSize()
        {
            ulong size = Config.GetDirectorySize(m_sourcePath);
            ulong size1 = size / (1024 * 1024); // size in MB
            // Round up to next nearest MB
            if (size % (1024 * 1024) > 0)
            {
                size1++;
            }
            return size1;
        }

        private void DoClearFlags()
        {
            lock (this)
            {
                try
                {
                    m_olMailboxStorage = new MailboxStorage();
                    m_olMailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);

                    // Uses the subscribers and folder stored by ClearUploadFlags; the log is saved
                    // into the same folder.
                    bool bErrors = m_olMailboxStorage.ClearUploadFlags(m_subscriberList, m_sendDataPath);

                    DisplayResult("Officelinx Sender", "Clear Upload Flags", bErrors);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));

                }
                catch (Exception e)
                {
                    OLMessagingImpl.DisplayErrorMessageBox(e.Message);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }
		/// <summary>
		/// Retrieve a MailboxFilter with a given Date and assignment of the retrieve flags in one go.
		/// </summary>
		/// <param name="date">Specific date</param>
        public static OLMailboxFilter GetMailboxFilter(DateTime date, bool bAudio, bool bFax, bool bEmail, bool bIncoming, bool bGreetings, bool bRecordedName, bool bNoDate)
        {	
            OLMailboxFilter mb = null;
            try
            {	
                mb = new OLMailboxFilter();
            }
            catch (Exception e)
            {	
                string strAux = e.Message;
            }
            // With bNoDate the offset is -1 and AfterDate keeps the filter's default. Otherwise
            // the chosen day is cut to midnight and DateTimeOff counts the seconds from then until
            // now; 36 hours after that midnight gives 129600. AfterDate then always ends in 0000,
            // because its time part is zero.
            if (bNoDate)
            {	
                mb.DateTimeOff = -1;
            }
            else
            {	
                DateTime dToday = DateTime.Now;
                DateTime vDate = new DateTime(date.Year,date.Month,date.Day,0,0,0);
                TimeSpan vSpan = dToday - vDate;
                mb.DateTimeOff = (long)vSpan.TotalSeconds;
                mb.AfterDate = (vDate.ToString("yyyyMMddHHmm"));
            }
            // Each flag maps to one Retrieve property; bAudio sets RetrieveVoice.
            mb.RetrieveEmail = bEmail;
            mb.RetrieveFax = bFax;
            mb.RetrieveGreetings = bGreetings;
            mb.RetrieveIncoming = bIncoming;
            mb.RetrieveRecordedName = bRecordedName;
            mb.RetrieveVoice = bAudio;
            return mb;
        }

        /// <summary>
        /// Check if a complete type or format is not needed, that is, disabled.
        /// </summary>
        /// <param name="mboxFilter">Filter where we will perform the checking.</param>
        /// <param name="operation">Type of operation</param>
        /// <returns>True if success else false.</returns>
        private bool OperationRequired(OLMailboxFilter mboxFilter, string operation)
        {
            // Greetings and recorded names count as excluded when their Retrieve flags are false.
            // This matches what the MsgFilter overload gets from IsMsgTypeFiltered.
            return this.OperationRequired(mboxFilter.AllTypesFiltered(), mboxFilter.AllFormatsFiltered(), !mboxFilter.RetrieveGreetings, !mboxFilter.RetrieveRecordedName, operation);
        }
		/// <summary>
		/// Check if OL format type is required
		/// </summary>
        private bool OperationRequired(MsgFilter msgFilter, String operation)
        {
            return this.OperationRequired(msgFilter.AllMessageTypesFiltered(), msgFilter.AllMessageFormatsFiltered(), msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting), msgFilter.IsMsgTypeFiltered(MSG_TYPE.RecordedName), operation);
        }

		/// <summary>
		/// OperationRequired Method
		/// </summary>
        private bool OperationRequired(bool bAllTypes, bool bAllFormats, bool bGrt, bool bRecName, string operation)
        {	
            // When every type is filtered out, the job is refused with an error box. When every
            // format is filtered out, the user is warned, but the job still proceeds unless
            // greetings and recorded names are both excluded as well. For example, all formats off
            // with greetings on returns true after the warning.
            if (bAllTypes)
            {	
                OLMessagingImpl.DisplayErrorMessageBox(String.Format(NO_TYPE_MSG, operation));
                return false;
            }
            if (bAllFormats)
            {	
                MessageBox.Show(String.Format(NO_FORMAT_MSG, operation), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (bGrt && bRecName)	
                    return false;
            }
            return true;
        }


		
        // Const
        private const string MESSAGE_BOX_ERROR_HEADING = "Error";

        private const string MAP_GREETING = "mapGreeting";
        private const string MAILBOX_MSG_FOLDERS = "getMailboxMsgFolders";
        private const string MAP_MESSAGE = "mapMessage";

        private const string PREV_CODEC_FORMAT = "{0}: {1}\n";
		
        /// <summary>
        /// Filled with the operation stem: convert gives converting here, and converting and
        /// converted in NO_FORMAT_MSG.
        /// </summary>
        private const string NO_TYPE_MSG = "You have not selected any message types for\n{0}ing.";
        private const string NO_FORMAT_MSG = "You have not selected any message formats for\n{0}ing - no messages will be {0}ed.";

        private const string PERSONAL_GREETING = "umPersonalGreeting1";
        private const string PLEASE_HOLD_PROMPT = "umPleaseHoldPrompt1";
        private const string EXT_AB_GREETING = "umExtendedAbsenceGreeting1";
        private const string OPTIONAL_GREETING = "umOptionalPrompt{0}-1";

        private const string PERSONAL_NO_ANSWER = "PersonalNoAnswer";
		private const string PERSONAL_BUSY = "PersonalBusy";
		public const string EXTENDED_ABSENCE = "ExtendedAbsence";

        private const string AAM_OPTIONAL_GREETING_TEMPLATE = "OptionalGreeting{0}";
        private const string RECORDED_NAME = "RecordedName";

		// Event
		public event OLOperationEndHandler OperationEnd;
		/// <summary>
		/// Raised only by DoConvert; the other jobs raise OperationEnd, except estimate.
		/// </summary>
		public event OLOperationEndHandler OperationConvertEnd;
		public event OLChangeCursorHandler SetDefaultCursor;
		public event OLChangeCursorHandler SetWaitCursor;
		public event ProgressEventHandler ProgressEvent;
		/// <summary>
		/// Raised only by DoEstimate, after MostRecentEstimate has been set or cleared.
		/// </summary>
		public event OLEstimateEndHandler EstimateEnd;

		// Local Variables
		private string m_sendDataPath = string.Empty;
		private string m_sendRemoteDataPath = string.Empty;
		/// <summary>
		/// Created with the instance and exposed by MessagingSet; DoMigrate calls Initialise on it
		/// each time it runs.
		/// </summary>
		private OLSystemSet m_olSystemSet = new OLSystemSet();
		private String m_exe;
		private String m_args;
		OLMailboxFilter m_mailboxFilter;
		Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport m_estimateReport;
		LinkedList<string> m_subscriberList;
		Range m_subRange;
		MsgFilter m_msgFilter = null;
		double m_currentOperationProgress;
		string m_strSourceDataPath = string.Empty;
		protected string m_machine;
		
		
		/// <summary>
		/// Replaced at the start of each estimate, retrieve, convert, migrate and clear-flags job;
		/// progress and cancel calls go to the newest one.
		/// </summary>
		private MailboxStorage m_olMailboxStorage = null;
		private WebInterface m_webInterface;
    }
}
