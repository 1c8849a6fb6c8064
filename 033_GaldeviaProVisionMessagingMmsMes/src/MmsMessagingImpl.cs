/*
 * Runs mailbox-data jobs on worker threads: archiving, unzipping, clearing upload flags,
 * converting audio, estimating, retrieving and uploading. Each public starter copies its arguments
 * into instance fields and starts a thread. That thread's entry point reads those fields inside
 * lock(this), so the thread bodies run one at a time. Storage-backed jobs create a fresh
 * MailboxStorage, forward its progress through ProgressEvent, show the outcome in a message box,
 * save Log.xml into the working folder, and raise an end event from a finally block on the worker
 * thread. Static helpers build mailbox and message filters, test target connections and launch
 * external processes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using MMSIMAPCOM;
using MMSLDAPCOM;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class MmsMessagingImpl
    {
        /// <summary>
        /// Chooses which GenerateReport or RetrieveData overload the worker calls. It is true when
        /// the subscribers come from the file in m_subsPath, and false when they come from
        /// m_subRange.
        /// </summary>
        bool m_bSubsPathValid = false;
        /// <summary>
        /// Replaced by each clear, convert, estimate, retrieve or upload run.
        /// CancelCurrentOperation and CurrentOperationProgress therefore act on the storage of the
        /// most recent such run.
        /// </summary>
        MailboxStorage m_mailboxStorage;

        /// <summary>
        /// Its meaning depends on the job. For Archive it is the folder being zipped; for Convert
        /// it is the source data; for Estimate and Retrieve it is the config folder, where the log
        /// is also saved.
        /// </summary>
        string m_sourcePath;
        string m_subsPath;
        string m_targetConfig;
        string m_audioFormat;
        string m_exe;
        string m_args;
        bool m_bSkipUndeliv;
        MsgFilter m_msgFilter;
        CommsInterface m_commsInterface;
        MailboxFilter m_mailboxFilter;
        EstimateReport m_estimateReport;
        LinkedList<string> m_subscriberList;
        Range m_subRange;
        /// <summary>
        /// Set by Upload, or by a Convert run to the path that the conversion returns.
        /// SendConfigPath exposes it, and the upload and convert logs are written there.
        /// </summary>
        string m_sendDataPath = string.Empty;
        MessagingSystemSet m_messagingSystemSet = new MessagingSystemSet();

        const string MESSAGE_BOX_ERROR_HEADING = "Error";

        /// <summary>
        /// All of these events are raised from the worker threads. Handlers that touch UI controls
        /// run on that thread, not on the UI thread.
        /// </summary>
        public event OperationEndHandler OperationEnd;
        public event ChangeCursorHandler SetDefaultCursor;
        public event ChangeCursorHandler SetWaitCursor;
        public event ProgressEventHandler ProgressEvent;
        public event OperationEndHandler OperationConvertEnd;
        public event EstimateEndHandler EstimateEnd;

        #region Public Methods

        /// <summary>
        /// First checks the directory and then the IMAP server. If the directory step fails, the
        /// IMAP step never runs. On success, info keeps the version and subscriber-count text built
        /// during the directory step. On any failure, info holds only the exception message and
        /// false is returned.
        /// </summary>
        public static bool TestTargetConnection(MessagingSystemSet mSS, string domainName, out string info)
        {
            info = string.Empty;
            CommsInterface tgtSys = null;
            // Fails early when the domain has no target system or its target is not an
            // MmsCommsImpl, because the connection calls below exist only on that type.
            if (!mSS.GetTargetSystem(domainName, out tgtSys) || !typeof(MmsCommsImpl).IsInstanceOfType(tgtSys))
            {
                info = "Internal Error: please re-enter target system " + domainName;
                return false;
            }
            MmsCommsImpl commsImp = (MmsCommsImpl)tgtSys;
            try
            {
                commsImp.Initialise();
                commsImp.ConnectToDirectory();
                // Fetches the subscriber list here only to count it. For example, a list of 250
                // entries yields "Number of subscribers: 250".
                info = string.Format("Msg Version: {0}\nNumber of subscribers: {1}\n\n",
                commsImp.MmVersionString, commsImp.GetSubscriberList().Length);

                commsImp.DisconnectFromDirectory();
            }
            catch (Exception lEx)
            {
                info = lEx.Message + "\n";
                return false; ;
            }
            try
            {
                commsImp.ConnectToImapServer();
                commsImp.DisconnectFromImapServer();
            }
            catch (Exception iEx)
            {
                info = iEx.Message + "\n";
                return false;
            }
    
            return true;
        }

        const string PREV_CODEC_FORMAT = "{0}: {1}\n";

        /// <summary>
        /// Builds one entry per target that GetTargetSystem resolves; names it cannot resolve are
        /// skipped. When a target throws, the exception message takes the place of the format code.
        /// The topic argument is not read.
        /// </summary>
        public static string GetPrevailingAudioFormat(MessagingSystemSet mSS, string topic)
        {
            string cFormat = string.Empty;
            string tmpCode;
            CommsInterface tgtSys = null;
            foreach (string name in mSS.GetTargetList())
            {

                if (mSS.GetTargetSystem(name, out tgtSys))
                {
                    try
                    {
                        // Only MmsCommsImpl targets need Initialise before connecting. Other
                        // CommsInterface implementations go straight to ConnectToDirectory.
                        if (typeof(MmsCommsImpl).IsInstanceOfType(tgtSys))
                            ((MmsCommsImpl)tgtSys).Initialise();
                        tgtSys.ConnectToDirectory();
                        tmpCode = tgtSys.RetrievePrevailingAudioFormat();
                        tgtSys.DisconnectFromDirectory();
                    }
                    catch (Exception ex)
                    {
                        tmpCode = ex.Message;  
                    }
                    // PREV_CODEC_FORMAT already ends in a newline, so the added "\n" leaves a
                    // blank line between entries. For example, "SiteA: G711\n\nSiteB: G729\n\n".
                    cFormat += String.Format(PREV_CODEC_FORMAT, name, tmpCode) + "\n";  
                }
            }
            return cFormat;
        }

        /// <summary>
        /// Checks disk space on the caller's thread and throws before any thread starts. Only once
        /// that check passes is the zip run handed to DoArchive.
        /// </summary>
        public void Archive(string storagePath)
        {
            // Dropping a trailing backslash lets DoArchive split the path into folder name and
            // parent. For example, "D:\Cfg\Sub1\" becomes "D:\Cfg\Sub1", so Path.GetFileName gives
            // "Sub1" and the parent is "D:\Cfg".
            if (storagePath.EndsWith("\\"))
                storagePath = storagePath.Substring(0, storagePath.Length - 1);

            m_sourcePath = storagePath;

            Log.Instance().LogEvent("Zip", "Archiving started");

            ulong archiveSize;

            // Size in whole megabytes, rounded up by GetArchiveSize. It is compared against the
            // free space that must remain on the source drive.
            archiveSize = GetArchiveSize();
            if (!PersistData.EnoughDiskSpace(archiveSize, m_sourcePath))
            {
                ulong freeSpace = Config.GetFreeDiskSpace(Directory.GetDirectoryRoot(m_sourcePath));
                throw new Exception(string.Format("There is not enough disk space available to complete the archiving operation."
                   + "\n\nYou specified that at least {0} MB disk space should remain at the completion\nof the operation."
                   + " However current remaining disk space is {1} MB and the archive\nwill require {2} MB.",
                   PersistData.DiskThreshold, freeSpace, archiveSize));
            }

            Thread doZip = new Thread(new ThreadStart(this.DoArchive));
            doZip.Start();
        }

        public void CancelCurrentOperation()
        {
            // Acts on the MailboxStorage created by the latest storage-backed run. Archive and
            // Unzip do not create one, so they cannot be cancelled here.
            m_mailboxStorage.CancelCurrentOperation();
        }
      
        /// <summary>
        /// The list and path are read later by DoClearFlags. They must not be changed by another
        /// starter call before OperationEnd fires.
        /// </summary>
        public void ClearUploadFlags(LinkedList<string> subsList, string configPath)
        {
            m_subscriberList = subsList;

            m_targetConfig = configPath;

            Thread clearFlags = new Thread(new ThreadStart(this.DoClearFlags));
            clearFlags.Start();
        }
       
        public void Convert(MsgFilter msgFilter, LinkedList<string> subsList, string sourcePath, string targetConfig, string audioFormat)
        {
            m_msgFilter = msgFilter;
            m_subscriberList = subsList;
            m_sourcePath = sourcePath;
            m_targetConfig = targetConfig;
            m_audioFormat = audioFormat;

            // Convert ends with OperationConvertEnd, not OperationEnd, so callers must listen to
            // that event to learn when it has finished.
            Thread doConvert = new Thread(new ThreadStart(this.DoConvert));
            // Convert background thread should be low priority as it can involve
            // a time-intensive conversion of audio codec files.
            doConvert.IsBackground = true;
            doConvert.Priority = ThreadPriority.Lowest;
            doConvert.Start();
        }

        /// <summary>
        /// Selects subscribers from a file. It sets m_bSubsPathValid so that DoEstimate uses the
        /// file-path overload of GenerateReport.
        /// </summary>
        public void Estimate(CommsInterface commsInt, DateTime afterDate, string configPath, string subsFilePath
            , bool bAudio, bool bFax, bool bEmail, bool bIncoming, bool bGreetings, bool bRecName, bool bNoDate)
        {
            m_mailboxFilter = GetMailboxFilter(afterDate, bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate);
         
            m_sourcePath = configPath;
            m_subsPath = subsFilePath;
            m_bSubsPathValid = true;

            m_commsInterface = commsInt;

            Thread doEstimate = new Thread(new ThreadStart(this.DoEstimate));
            doEstimate.Start();
        }

        /// <summary>
        /// Selects subscribers by range. It clears m_bSubsPathValid so that DoEstimate uses the
        /// Range overload, and m_subsPath is left as it was.
        /// </summary>
        public void Estimate(CommsInterface commsInt, DateTime afterDate, string configPath, Range subRange
            , bool bAudio, bool bFax, bool bEmail, bool bIncoming, bool bGreetings, bool bRecName, bool bNoDate)
        {
            m_mailboxFilter = GetMailboxFilter(afterDate, bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate);
            
            m_sourcePath = configPath;
            m_bSubsPathValid = false;

            m_commsInterface = commsInt;

            m_subRange = subRange;

            Thread doEstimate = new Thread(new ThreadStart(this.DoEstimate));
            doEstimate.Start();
        }

        /// <summary>
        /// Same field setup as the file-based Estimate, but it starts DoRetrieve, which writes the
        /// retrieved data under configPath.
        /// </summary>
        public void Retrieve(CommsInterface commsInt, DateTime afterDate, string configPath, string subsFilePath
            , bool bAudio, bool bFax, bool bEmail, bool bIncoming, bool bGreetings, bool bRecName, bool bNoDate)
        {
            m_mailboxFilter = GetMailboxFilter(afterDate, bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate);

            m_sourcePath = configPath;
            m_subsPath = subsFilePath;
            m_bSubsPathValid = true;

            m_commsInterface = commsInt;

            Thread doRetrieve = new Thread(new ThreadStart(this.DoRetrieve));
            doRetrieve.Start();
        }

        /// <summary>
        /// Range-based variant. DoRetrieve reads m_subRange because m_bSubsPathValid is false.
        /// </summary>
        public void Retrieve(CommsInterface commsInt, DateTime afterDate, string configPath, Range subRange
            , bool bAudio, bool bFax, bool bEmail, bool bIncoming, bool bGreetings, bool bRecName, bool bNoDate)
        {
            m_mailboxFilter = GetMailboxFilter(afterDate, bAudio, bFax, bEmail, bIncoming, bGreetings, bRecName, bNoDate);
           
            m_sourcePath = configPath;
            m_bSubsPathValid = false;

            m_commsInterface = commsInt;

            m_subRange = subRange;

            Thread doRetrieve = new Thread(new ThreadStart(this.DoRetrieve));
            doRetrieve.Start();
        }

        /// <summary>
        /// Reads from the MailboxStorage of the latest storage-backed run, so the value refers to
        /// whichever of those jobs ran most recently.
        /// </summary>
        public int CurrentOperationProgress
        {
            get
            {
                return m_mailboxStorage.CurrentOperationProgress;
            }
        }

        /// <summary>
        /// This set is built once per instance. DoUpload calls Initialise on it before uploading,
        /// so callers populate its targets beforehand.
        /// </summary>
        public MessagingSystemSet MessagingSet
        {
            get { return m_messagingSystemSet; }
        }

        public string SendConfigPath
        {
            get
            {
                return m_sendDataPath;
            }
        }

        /// <summary>
        /// Null when the last estimate threw, or when it was cancelled without errors, so that an
        /// incomplete report is not shown.
        /// </summary>
        public EstimateReport MostRecentEstimate
        {
            get
            {
                return m_estimateReport;
            }
        }

        /// <summary>
        /// The executable and arguments are passed unchanged to DoUnzip, which runs them with an
        /// empty working directory.
        /// </summary>
        public void Unzip(string exe, string args)
        {
            m_exe = exe;
            m_args = args;

            Thread doUnzip = new Thread(new ThreadStart(this.DoUnzip));
            doUnzip.Start();
        }

        /// <summary>
        /// Uploads from sendPath, which is often the path SendConfigPath returned after a Convert.
        /// bSkipUndeliv is passed through to MailboxStorage.UploadData.
        /// </summary>
        public void Upload(MsgFilter msgFilter, LinkedList<string> subsList, string sendPath, bool bSkipUndeliv)
        {
            m_msgFilter = msgFilter;
            m_subscriberList = subsList;

            m_sendDataPath = sendPath;
            m_bSkipUndeliv = bSkipUndeliv;

            Thread doSend = new Thread(new ThreadStart(this.DoUpload));
            doSend.IsBackground = true;
            doSend.Priority = ThreadPriority.Lowest;
            doSend.Start();
        }

        /// <summary>
        /// Displays an error message with a critical icon and an OK button.
        /// </summary>
        /// <param name="message">The message to display</param>
        public static void DisplayErrorMessageBox(string message)
        {
            MessageBox.Show(message, MESSAGE_BOX_ERROR_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// This method runs an executable in a headless process using the
        /// given working directory.
        /// </summary>
        /// <param name="exe">The full path to an executable</param>
        /// <param name="arguments">Any arguments that should be passed to the executable</param>
        /// <param name="path">The working directory of the process</param>
        /// <exception cref="FileNotFoundException">Thrown when the executable is not found in the specified
        /// location</exception>
        /// <exception cref="Exception">Thrown when the process fails to start</exception>
        public static void RunProcess(string exe, string arguments, string path)
        {
            if (!File.Exists(exe))
            {
                throw new FileNotFoundException("The requested application does not exist!", exe);
            }

            string exeName = Path.GetFileNameWithoutExtension(exe);

            // RedirectStandardError is allowed only because UseShellExecute is false.
            // CreateNoWindow keeps the process headless.
            ProcessStartInfo procInfo = new ProcessStartInfo() { FileName = exe, Arguments = arguments,
                WorkingDirectory = path, CreateNoWindow = true, UseShellExecute = false, RedirectStandardError = true};

            Process proc = new Process();

            proc.StartInfo = procInfo;

            bool bStarted = proc.Start();
            if (!bStarted)
            {
                throw new Exception(String.Format("Failed to start the {0} process!", exeName));
            }
        }

        #endregion

        #region Private Methods

       /// <summary>
       /// A cancelled operation takes priority: it is reported as cancelled even when bErrors is
       /// true. Only a run that was not cancelled reports errors or completion.
       /// </summary>
       private void DisplayResult(string app, string topic, bool bErrors)
       {
           if (m_mailboxStorage.OperationCancelled)
           {
               Log.Instance().LogEvent(Severity.Warning, topic, "{0} operation cancelled.", topic);

               MessageBox.Show(string.Format("{0} operation cancelled.", topic), app
                   , MessageBoxButtons.OK, MessageBoxIcon.Warning);
           }
           else
           {
               if (bErrors)
               {
                   DisplayErrorMessageBox("Errors occurred during the previous operation.");
               }
               else
               {
                   Log.Instance().LogEvent(Severity.Info, topic, "{0} operation completed.", topic);

                   MessageBox.Show(string.Format("{0} operation completed.", topic), app
                       , MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
           }
       }

        /// <summary>
        /// Relays progress from the current MailboxStorage to this class's ProgressEvent
        /// subscribers. It runs on the worker thread.
        /// </summary>
        private void m_dataConfig_ProgressEvent()
        {
            ProgressEvent();
        }

        #region Thread Entrypoints

        private void DoArchive()
        {
            lock (this)
            {
                try
                {
                    // Recomputed on the worker thread so the size saved with the archive matches
                    // the folder as it is when zipping starts.
                    ulong archiveSize = GetArchiveSize();

                    string subsId = Path.GetFileName(m_sourcePath);
                    string storagePath = Path.GetDirectoryName(m_sourcePath);

                    // Check if there is already an archive file to overwrite.
                    string archiveFile = Path.Combine(storagePath, subsId + ".zip");
                    // Deleting any old archive first means the File.Exists check after zipping
                    // proves that this run produced the file.
                    if (File.Exists(archiveFile))
                    {
                        File.Delete(archiveFile);
                    }

                    // Runs in the parent folder with the folder name as a relative path, so the
                    // entries inside the zip start with the config name. The -r and -q switches
                    // are passed to Config.ZipExe as they stand.
                    string cmdArgs = string.Format("-rq \"{0}\"  \"{1}\"", archiveFile, subsId);

                    MessagingUtils utils = new MessagingUtils();

                    utils.RunProcessWithWaitForm(Config.ZipExe, cmdArgs, storagePath, "Archiving Config",
                        "archiving this config may take a while.");


                    if (File.Exists(archiveFile))
                    {
                        // Saves the size in megabytes and the config name next to the zip so they
                        // can be read back without unzipping.
                        PersistData.WriteSize(archiveFile, archiveSize);
                        PersistData.WriteConfigNameToADS(archiveFile, subsId);

                        Log.Instance().LogEvent("Zip", "Project configuration has been archived to {0}", archiveFile);
                        MessageBox.Show("Zip operation completed.", "MM Reader", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Log.Instance().LogEvent(Severity.Error, "Zip", "Failed to archive the project configuration");
                        DisplayErrorMessageBox("An error occurred during the previous operation");
                    }

                    // The log goes inside the folder that was just archived, so this log is not
                    // contained in the zip.
                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                }
                catch (Exception ex)
                {
                    Log.Instance().LogEvent(Severity.Error, "Zip", "An error occurred during the archive operation: {0}",
                        ex.Message);

                    DisplayErrorMessageBox("Zip operation failed.");
                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        private void DoClearFlags()
        {
            lock (this)
            {
                try
                {
                    // Each run gets a new storage and a new progress subscription. Handlers on
                    // earlier storages are never attached to the new one.
                    m_mailboxStorage = new MailboxStorage();
                    m_mailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);

                    // ClearUploadFlags returns true when errors occurred, which is passed straight
                    // to DisplayResult as bErrors.
                    bool bErrors = m_mailboxStorage.ClearUploadFlags(m_subscriberList, m_targetConfig);

                    DisplayResult("Messaging Sender", "Clear Upload Flags", bErrors);
                    Log.Instance().Save(Path.Combine(m_targetConfig, "Log.xml"));
                }
                catch (Exception ex)
                {
                    DisplayErrorMessageBox(ex.Message);
                    Log.Instance().Save(Path.Combine(m_targetConfig, "Log.xml"));
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        private void DoConvert()
        {
            lock (this)
            {
                try
                {
                    bool bErrors = false;

                    // When the filter selects nothing to convert, the method returns early. The
                    // finally block still raises OperationConvertEnd, so the caller is not left
                    // waiting.
                    if (!OperationRequired(m_msgFilter, "convert"))
                    {
                        return;
                    }
                    
                    m_mailboxStorage = new MailboxStorage();
                    m_mailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);
                    // Cleared before the conversion so a failed run does not keep the previous
                    // send path. If ConvertAudioDataToFormat throws, Path.Combine gives just
                    // "Log.xml", relative to the current directory.
                    m_sendDataPath = string.Empty;
                    m_sendDataPath = m_mailboxStorage.ConvertAudioDataToFormat(m_msgFilter, m_subscriberList, m_sourcePath, m_targetConfig,
                        m_audioFormat, out bErrors);

                    DisplayResult("Messaging Sender", "Conversion", bErrors);

                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                catch (Exception ex)
                {
                    DisplayErrorMessageBox(ex.Message);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                finally
                {
                    OperationConvertEnd(this, new EventArgs());
                }
            }
        }

        private void DoEstimate()
        {
            lock (this)
            {
                // Created before the try block, so CancelCurrentOperation has a storage to act on
                // as soon as the lock is taken.
                m_mailboxStorage = new MailboxStorage();
                m_mailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);

                try
                {
                    // create the directory if it does not exist (i.e. estimate with output set to not saved data)
                    if (!Directory.Exists(m_sourcePath))
                    {
                        Directory.CreateDirectory(m_sourcePath);
                    }

                    if (!OperationRequired(m_mailboxFilter, "estimat"))
                    {
                        return;
                    }

                    Log.Instance().LogEvent(Severity.Info, "Estimate", "Beginning the estimate operation.");
                    ((MmsCommsImpl)m_commsInterface).Initialise();

                    // The report is built in kilobytes and filled by GenerateReport.
                    // MostRecentEstimate exposes it once EstimateEnd has fired.
                    m_estimateReport = new EstimateReport("KB");

                    bool bError;
                    if (m_bSubsPathValid)
                    {
                        // GenerateReport returns true on success, so it is negated to get the
                        // error flag that DisplayResult expects.
                        bError = !m_mailboxStorage.GenerateReport(m_commsInterface, m_estimateReport, m_mailboxFilter, m_subsPath);
                    }
                    else
                    {
                        bError = !m_mailboxStorage.GenerateReport(m_commsInterface, m_estimateReport, m_mailboxFilter, m_subRange);
                    }

                    DisplayResult("Messaging Reader", "Estimate", bError);

                    if (!bError && m_mailboxStorage.OperationCancelled)
                    {
                        // If the operation was cancelled then set the estimate to null as it is incomplete.
                        // This is necessary because the report is displayed even with cancel sometimes - but
                        // that report is based on incomplete data and thus is misleading.
                        m_estimateReport = null;
                    }

                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));

                }
                catch (Exception ex)
                {
                    Log.Instance().LogEvent(Severity.Error, "Estimate", "An error occurred during the estimate operation: {0}",
                        ex.Message);

                    // The config may be what could not be created.
                    if (Directory.Exists(m_sourcePath))
                        Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                    DisplayErrorMessageBox(ex.Message);
                    // A failed estimate leaves no report, so MostRecentEstimate cannot return a
                    // result from an earlier run.
                    m_estimateReport = null;
                }
                finally
                {
                    // EstimateEnd fires on every path, including the early return when nothing is
                    // selected.
                    EstimateEnd(this, new EventArgs());
                }
            }
        }

        private void DoRetrieve()
        {

            lock (this)
            {

                m_mailboxStorage = new MailboxStorage();
                m_mailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);
                try
                {
                    // Only retrieves when the mailbox filter selects at least one message type,
                    // and at least one format or greetings or recorded names.
                    if (!OperationRequired(m_mailboxFilter, "retriev"))
                    {
                        return;
                    }

                    Log.Instance().LogEvent(Severity.Info, "Retrieve", "Beginning retrieve operation.");

                    // Non-MmsCommsImpl interfaces are used without Initialise, as in
                    // GetPrevailingAudioFormat.
                    if (typeof(MmsCommsImpl).IsInstanceOfType(m_commsInterface))
                        ((MmsCommsImpl)m_commsInterface).Initialise();

                    bool bError;
                    if (m_bSubsPathValid)
                    {
                        // RetrieveData returns true on success, so it is negated to get the error
                        // flag.
                        bError = !m_mailboxStorage.RetrieveData(m_mailboxFilter, m_commsInterface, m_sourcePath, m_subsPath);
                    }
                    else
                    {
                        bError = !m_mailboxStorage.RetrieveData(m_mailboxFilter, m_commsInterface, m_sourcePath, m_subRange);
                    }

                    DisplayResult("Messaging Reader", "Retrieve", bError);

                    Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));

                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, "Retrieve", "An error occurred during the retrieve operation: {0}",
                        e.Message);

                    // The config may be what could not be created.
                    if (Directory.Exists(m_sourcePath))
                        Log.Instance().Save(Path.Combine(m_sourcePath, "Log.xml"));
                    DisplayErrorMessageBox(e.Message);
                }
                finally
                {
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
                    // The cursor is reset only when the process finishes without throwing. On
                    // failure, only OperationEnd signals the end.
                    SetWaitCursor(this, new EventArgs());

                    MessagingUtils utils = new MessagingUtils();
                    utils.RunProcessWithWaitForm(m_exe, m_args, string.Empty, "Unzipping Config",
                        "unzipping this config may take a while.");

                    SetDefaultCursor(this, new EventArgs());
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, "Unzip", "An error occurred during the unzip operation: {0}",
                        e.Message);

                    DisplayErrorMessageBox("Unzip operation failed.");
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        private void DoUpload()
        {
            lock (this)
            {
                try
                {
                    bool bError = false;
                    m_mailboxStorage = new MailboxStorage();
                    m_mailboxStorage.ProgressEvent += new ProgressEventHandler(this.m_dataConfig_ProgressEvent);

                    try
                    {
                        // A connection failure does not stop the upload by itself. The user
                        // chooses whether to continue. Answering No returns inside the try, and
                        // the finally block still raises OperationEnd.
                        m_messagingSystemSet.Initialise();
                    }
                    catch (Exception ex)
                    {
                        if (MessageBox.Show(string.Format("The following errors occurred connecting to the specified systems:\n\n{0}\n\n" +
                            " Do you want to continue?", ex.Message), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return;
                    }

                    if (!OperationRequired(m_msgFilter, "upload"))
                    {
                        return;
                    }

                    // Unlike GenerateReport and RetrieveData, UploadData's result is used directly
                    // as the error flag, without negation.
                    bError = m_mailboxStorage.UploadData(m_msgFilter, m_messagingSystemSet, m_sendDataPath, m_subscriberList, m_bSkipUndeliv);

                    DisplayResult("Messaging Sender", "Upload", bError);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                catch (Exception e)
                {
                    DisplayErrorMessageBox(e.Message);
                    Log.Instance().Save(Path.Combine(m_sendDataPath, "Log.xml"));
                }
                finally
                {
                    OperationEnd(this, new EventArgs());
                }
            }
        }

        #endregion

        /// <summary>
        /// The cutoff is the number of seconds from midnight of the given day until now, or -1 when
        /// no date limit is wanted. The filter is locked once all flags are set.
        /// </summary>
        public static MailboxFilter GetMailboxFilter(DateTime date, bool bAudio, bool bFax, bool bEmail, bool bIncoming
            , bool bGreetings, bool bRecordedName, bool bNoDate)
        {
            MailboxFilter mailboxFilter = null;
            try
            {
                mailboxFilter = new MailboxFilterClass();
            }
            catch (COMException exc)
            {
                string strMessage = exc.Message;
            }

            if (bNoDate)
            {
                mailboxFilter.SetDateTimeCutOff(-1);
            }
            else
            {
                DateTime now = DateTime.Now;
                // Dropping the time of day includes the whole start day. For example, a date of
                // the 5th at 15:30 with now being the 6th at 10:00 gives 34 hours, which is a
                // cutoff of 122400 seconds.
                DateTime shortDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                TimeSpan diff = now - shortDate;
                mailboxFilter.SetDateTimeCutOff((int)diff.TotalSeconds);
            }

            mailboxFilter.SetRetrieveEmailMessages(bEmail);
            mailboxFilter.SetRetrieveFaxMessages(bFax);
            mailboxFilter.SetRetrieveGreetings(bGreetings);
            mailboxFilter.SetRetrieveIncomingMessages(bIncoming);
            mailboxFilter.SetRetrieveRecordedName(bRecordedName);
            mailboxFilter.SetRetrieveVoiceMessages(bAudio);

            mailboxFilter.LockMailboxFilter();

            return mailboxFilter;
        }

        /// <summary>
        /// The list of formats and the list of types each hold only the flags that are set. When
        /// bDateValid is false, no date bound is passed to MsgFilter.
        /// </summary>
        public static MsgFilter GetMessageFilter(DateTime date, bool bDateValid, bool bAudio, bool bText, bool bFax, bool bBin
            , bool bIncomming, bool bOutgoing, bool bArchive, bool bGreeting, bool bSpokenName)
        {
            ArrayList formats = new ArrayList();
            if (bAudio)
                formats.Add(MSG_FORMAT.Audio);
            if (bText)
                formats.Add(MSG_FORMAT.Text);
            if (bFax)
                formats.Add(MSG_FORMAT.Fax);
            if (bBin)
                formats.Add(MSG_FORMAT.Binary);

            ArrayList types = new ArrayList();
            if (bIncomming)
                types.Add(MSG_TYPE.IncomingMessage);
            if (bOutgoing)
                types.Add(MSG_TYPE.OutgoingMessage);
            if (bArchive)
                types.Add(MSG_TYPE.ArchivedMessage);
            if (bGreeting)
                types.Add(MSG_TYPE.Greeting);
            if (bSpokenName)
                types.Add(MSG_TYPE.RecordedName);

            if (bDateValid)
            {
                // Truncated to midnight, matching GetMailboxFilter, so the whole chosen day
                // counts.
                DateTime shortDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                return new MsgFilter(types, formats, shortDate);
            }

            return new MsgFilter(types, formats);
        }

        /// <summary>
        /// Rounds the folder size up to whole megabytes. For example, 2,621,440 bytes is 2 MB with
        /// 524,288 bytes left over, so the result is 3.
        /// </summary>
        private ulong GetArchiveSize()
        {
            // Get the size of the directory to be archive and use 1048576 to calculate the archive
            // size in megabytes.
            ulong bytes;
            bytes = Config.GetDirectorySize(m_sourcePath);
            ulong mb = bytes / 1048576;

            // Account for the remainder after full mb divisors -  add just one extra mb.
            if ((bytes % 1048576) > 0)
                mb++;

            return mb;
        }

        /// <summary>
        /// Maps the mailbox filter onto the shared check. Greetings and recorded names count as
        /// filtered out when they are not set to be retrieved.
        /// </summary>
        private bool OperationRequired(MailboxFilter mboxFilter, string operation)
        {
            return OperationRequired(mboxFilter.AllTypesFiltered(), mboxFilter.AllFormatsFiltered()
                , !mboxFilter.GetRetrieveGreetings(), !mboxFilter.GetRetrieveRecordedName(), operation);
        }

        /// <summary>
        /// Maps the message filter onto the shared check, with greetings and recorded names judged
        /// by whether their message type is filtered.
        /// </summary>
        private bool OperationRequired(MsgFilter msgFilter, string operation)
        {
            return OperationRequired(msgFilter.AllMessageTypesFiltered(), msgFilter.AllMessageFormatsFiltered()
                , msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting), msgFilter.IsMsgTypeFiltered(MSG_TYPE.RecordedName), operation);
        }

        /// <summary>
        /// The operation word is passed as a stem such as "retriev" or "estimat", so these formats
        /// produce "retrieving", "retrieved" or "estimating".
        /// </summary>
        const string NO_TYPE_MSG = "You have not selected any message types for\n{0}ing.";
        const string NO_FORMAT_MSG = "You have not selected any message formats for\n{0}ing - no messages will be {0}ed.";
        /// <summary>
        /// Returns false with an error box when every type is filtered out. When every format is
        /// filtered, it warns, and stops only if greetings and recorded names are also both
        /// filtered. Otherwise those two kinds are still processed, so the operation goes ahead.
        /// </summary>
        private bool OperationRequired(bool bAllTypes, bool bAllFormats, bool bGrt, bool bRecName, string operation)
        {
            if (bAllTypes)
            {
                DisplayErrorMessageBox(string.Format(NO_TYPE_MSG, operation));
                return false;
            }
            if (bAllFormats)
            {
                MessageBox.Show(string.Format(NO_FORMAT_MSG, operation), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (bGrt & bRecName)
                    return false;
            }

            return true;
        }

        #endregion

    }
}
