/*
 * Drives retrieval, estimation and archiving of Audix voice mail data on background threads,
 * reporting the outcome through the OperationEnd event. The caller sets ConfigPath and the Audix
 * settings, loads subscribers with a BuildSubscribers overload, then calls Execute; DoOperation
 * opens one IMAPI connection, walks the subscriber list and builds a Mailbox for each, and either
 * retrieves its messages or adds its figures to the EstimateReport. Archive checks the config
 * folder and disk space on the caller's thread, then DoArchive zips the folder. Cancellation
 * state, progress and the current mailbox are shared between the worker thread and the UI thread.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Messaging.Common.MessagingUI;

namespace Galdevia.ProVision.Messaging.AudixReader.AudixReader
{
	public class AudixReaderImpl
	{
		/// <summary>
		/// Makes sure the temp directory exists before any retrieval runs, and rethrows any failure
		/// to create it.
		/// </summary>
		public AudixReaderImpl(ImapiHandle imapi, Icon icon)
		{
			m_imapi = imapi;
			m_icon = icon;

			// cdir is the temp folder, where IMAPI writes files whose path would be too long.
			string cdir = Path.Combine(Path.GetTempPath(), String.Format("{0}{1}", String.Empty, String.Empty));

			if (!Directory.Exists(cdir))
			{
				try
				{
					Directory.CreateDirectory(cdir);
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		public string ConfigPath
		{
			get
			{
				return m_configPath;
			}

			// Setting the path creates the directory if it is missing, so later writes of
			// AudixConfig.txt, Log.xml and mailbox data have a folder to go to.
			set
			{
				m_configPath = value;

				if (!Directory.Exists(m_configPath))
				{
					try
					{
						Directory.CreateDirectory(m_configPath);
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
			}
		}
    
		// eg. -0700
		public string AudixTimeZone
		{
			// Write-only; until it is set, every Mailbox is built with the default "0".
			set
			{
				m_audixTimeZone = value;
			}
		}

		public string AudixMachineName
		{
			set
			{
				m_audixMachineName = value;
			}

			get
			{
				return m_audixMachineName;
			}
		}
    
		public event OperationEndHandler OperationEnd;
		public event ProgressEventHandler ProgressEvent;

		public OPERATION Operation
		{
			get
			{
				return m_operation;
			}
		}

		public EstimateReport EstimateReport
		{
			get
			{
				return m_report;
			}
		}

		public int NumOfSubscribers
		{
			get
			{
				if (m_subs != null && m_subs.GetSubscribers() != null)
					return m_subs.GetSubscribers().Count;
				else
					return 0;
			}
		}

		/// <summary>
		/// Math.Round uses banker's rounding by default, so 12.5 reads as 12 and 37.5 as 38.
		/// </summary>
		public int CurrentOperationProgress
		{
			get
			{
				return (int) Math.Round(m_currentOperationProgress);
			}
		}
        
		public bool OperationCancelled
		{
			get
			{
				lock(this)
				{
					return m_operationCancelled;        
				}
			}
		}

		/// <summary>
		/// The flag only stops the subscriber loop before the next subscriber; CancelOperation is
		/// what lets the mailbox in progress stop early.
		/// </summary>
		public void CancelCurrentOperation()
		{
			lock(this)
			{
				m_operationCancelled = true;        
			}

			if (m_mailbox != null)
				m_mailbox.CancelOperation();
		}
        
		// clear all entries in the event log window in the main form
		public void ClearLog()
		{
			Log.Instance().Clear();
		}

		/// <summary>
		/// Returns at once: the arguments are stored in fields and DoOperation reads them on a new
		/// thread, so the result arrives only through OperationEnd.
		/// </summary>
		public void Execute(string systemName, string externalPasswd, string trustedServer,
			string serviceName, string serverPasswd, MsgFilter msgFilter, OPERATION operation)
		{
			m_systemName = systemName;
			m_externalPasswd = externalPasswd;
			m_trustedServer = trustedServer;
			m_serviceName = serviceName;
			m_serverPasswd = serverPasswd;
			m_msgFilter = msgFilter;
			m_operation = operation;

			Thread t = new Thread(new ThreadStart(DoOperation));
			t.Start();
		}

		/// <summary>
		/// Unlike CloseConnection this logs nothing; clearing the flag makes the next
		/// OpenConnection open the connection again.
		/// </summary>
		public void Close()
		{
			m_imapi.Close();
			m_isImapiOpen = false;
		}

		/// <summary>
		/// Both checks run on the caller's thread and throw before any thread is started, so a
		/// missing folder or a shortage of space never raises OperationEnd.
		/// </summary>
		public void Archive()
		{
			Log.Instance().LogEvent("Retrieve Audix Message", "Archiving started");

			if (!Directory.Exists(m_configPath))
			{
				String msg = String.Format("The config path {0} is not found", m_configPath);
				Log.Instance().LogEvent("Retrieve Audix Message", msg);

				throw new Exception(msg);
			}

			// check if there is enough disk space
			ulong spaceNeeded = GetArchiveSize();

			if (!PersistData.EnoughDiskSpace(spaceNeeded, m_configPath))
			{
				ulong diskSpace = Config.GetFreeDiskSpace(Directory.GetDirectoryRoot(m_configPath));

				throw new Exception(String.Format("There is not enough disk space available to complete the archiving operation.\n\nYou specified that at least {0} MB disk space should remain at the completion\nof the operation. However current remaining disk space is {1} MB and the archive\nwill require {2} MB.",
					PersistData.DiskThreshold.ToString(), diskSpace.ToString(), spaceNeeded.ToString()));
			}

			Thread t = new Thread(new ThreadStart(DoArchive));
			t.Start();
		}
		public void BuildSubscribers(string subsPath)
		{
			if (!m_subs.LoadSubscribers(subsPath))
				throw new Exception(String.Format("Failed to load subscribers from path '{0}'. Please see the event log", subsPath));
		}
		/// <summary>
		/// Any failure from the range build is rethrown as a message about non-numeric range
		/// bounds, with the inner message appended.
		/// </summary>
		public void BuildSubscribers(string rangeStart, string rangeEnd)
		{
			try
			{
				m_subs.BuildSubscribers(rangeStart, rangeEnd);
			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("Subscriber range start or end is not digit number.\n{0}", ex.Message));
			}
		}
		/// <summary>
		/// Runs on the thread started by Execute; whatever happens, the finally block raises
		/// OperationEnd once with the message and icon chosen here, and a null message means there
		/// is nothing to show.
		/// </summary>
		private void DoOperation()
		{
			string message = null;
			MessageBoxIcon msgIcon = MessageBoxIcon.None;

			lock(this)
			{
				m_operationCancelled = false;
			}

			m_currentOperationProgress = 0;

			try
			{
				OpenConnection(m_systemName, m_externalPasswd, m_trustedServer,
					m_serviceName, m_serverPasswd);

				if (m_operation == OPERATION.Retrieve)
				{
					Log.Instance().LogEvent("Retrieve Audix Message", "Audix message retrieval started.");
                    
					WriteAudixConfig();
				}
				else
				{
					Log.Instance().LogEvent("Retrieve Audix Message", "Audix message estimation started.");

					// The report is reused between estimates, so it is cleared instead of
					// replaced.
					if (m_report == null)
						m_report = new EstimateReport("secs");
					else
						m_report.Clear();

					m_report.SubscriberCount = m_subs.GetSubscribers().Count;
				}

				bool result = true;
				ArrayList subsList = m_subs.GetSubscribers();

				// With 4 subscribers the increment is 25, so progress is 50 before the subscriber
				// at index 2; an empty list uses 1 as the divisor to avoid dividing by zero and
				// leaves progress at 0.
				double increment = 100.0 / (subsList.Count == 0 ? 1 : subsList.Count);

				for (int i = 0; i < subsList.Count; i++)
				{
					string sub = (string) subsList[i];

					// operation is cancelled by user
					if (OperationCancelled)
						break;

					m_currentOperationProgress = i * increment;

					// m_mailbox is kept in a field so CancelCurrentOperation can reach the mailbox
					// that is working now.
					m_mailbox = CreateMailbox(sub, m_msgFilter);

					// failed to create mailbox
					if (m_mailbox == null)
					{
						result = false;
						ProgressEvent();
						continue;
					}

					// user chooses to skip this subscriber
					if (m_mailbox.SkipRetrieval())
					{
						ProgressEvent();
						continue;
					}

					bool subResult;
					if (m_operation == OPERATION.Retrieve)
						subResult = m_mailbox.Retrieve();
					else
						subResult = m_mailbox.Estimate(m_report);

					// success
					if (subResult)
					{
						ProgressEvent();
						continue;
					}

					// the access key is out of date
					if (m_imapi.GetLastError().Contains("invalid access key"))
					{
						CloseConnection();
						System.Threading.Thread.Sleep(100);
						OpenConnection(m_systemName, m_externalPasswd, m_trustedServer,
							m_serviceName, m_serverPasswd);
						// This retry has no limit; only this subscriber's own result decides it,
						// and a retry that succeeds counts as success.
						i--;
					}
					else
					{
						result = false;
						ProgressEvent();
					}
				}

				// operation is cancelled by user
				if (OperationCancelled)
				{
					message = OpCancelledMsg;
					Log.Instance().LogEvent(Severity.Info, "Retrieve Audix Message", message);

					msgIcon = MessageBoxIcon.Exclamation;
				}
				else if (result)
				{
					Log.Instance().LogEvent("Retrieve Audix Message", OpCompletedMsg);
					if (m_operation == OPERATION.Retrieve)
						message = OpCompletedMsg;
				}
				else
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", OpFailededMsg);	
					message = OpFailededMsg + " Please see the event log!";
					msgIcon = MessageBoxIcon.Hand;

					// Set the report's status to fail if it is an Estimate operation
					if (m_operation == OPERATION.Estimate)
						m_report.ReportStatus = false;
				}

				Close();
				SaveLog();
			}
			catch (Exception e)
			{
				// After an exception an estimate's report is dropped, so the EstimateReport
				// property then returns null.
				if (m_operation == OPERATION.Estimate)
					m_report = null;

				message = e.Message;
				msgIcon = MessageBoxIcon.Hand;

				// Close can throw as well, and its message is appended so both errors reach
				// OperationEnd.
				try
				{
					Close();
				}
				catch (Exception ex)
				{
					message += "\n" + ex.Message;
				}
			}
			finally
			{
				OperationEnd(this, message, msgIcon);
			}
		}
		
		/// <summary>
		/// Deletes any earlier zip, then runs the zip program in the parent folder on the config
		/// folder's name, so a config path ending in Site1 yields Site1.zip beside that folder with
		/// Site1 as the top folder inside it.
		/// </summary>
		private void DoArchive()
		{
			string message = null;
			MessageBoxIcon msgIcon = MessageBoxIcon.None;

			try
			{
				ulong archiveSize = GetArchiveSize();

				string configName = System.IO.Path.GetFileName(m_configPath);
				string configDir = System.IO.Path.GetDirectoryName(m_configPath);
				string archiveFile = Path.Combine(configDir, configName + ".zip");

				if (File.Exists(archiveFile))
					File.Delete(archiveFile);
            
				string options = String.Format("-rq \"{0}\"  \"{1}\"", archiveFile, configName);

				MessagingUtils msgUtils = new MessagingUtils();
				msgUtils.RunProcessWithWaitForm(Config.ZipExe, options, configDir, "Archiving Config", "archiving this config may take a while.");
				
				// The zip file is checked first, so a run that produced the file counts as success
				// even if the wait form was cancelled.
				if (File.Exists(archiveFile))
				{
					PersistData.WriteSize(archiveFile, archiveSize);
					PersistData.WriteConfigNameToADS(archiveFile, configName);

					Log.Instance().LogEvent("Retrieve Audix Message", "Project configuration has been archived to {0}", archiveFile);
					message = "The configuration has been archived.\nPlease see the event log for the archived file.";
					msgIcon = MessageBoxIcon.Asterisk;
				}
				else if(msgUtils.IsCancelled)
				{					
					Log.Instance().LogEvent(Severity.Info, "Retrieve Audix Message", "Archiving operation has been cancelled.");
					message = "Archive operation has been cancelled!";
					msgIcon = MessageBoxIcon.Exclamation;
				}
				else
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Failed to archive the project configuration");	
					message = "Archive failed. Please see the event log!";
					msgIcon = MessageBoxIcon.Hand;
				}

				SaveLog();
			}
			catch (Exception e)
			{
				message = e.Message;
				msgIcon = MessageBoxIcon.Hand;

				// The finally block still runs after this return, so OperationEnd is raised;
				// SaveLog is skipped on this path.
				return;
			}
			finally
			{
				OperationEnd(this, message, msgIcon);
			}
		}
		/// <summary>
		/// Returns null when the subscriber information cannot be read, which DoOperation counts as
		/// a failure for that subscriber.
		/// </summary>
		private Mailbox CreateMailbox(string sub, MsgFilter msgFilter)
		{
			// create mailbox object
			Mailbox mailbox = new Mailbox(sub, msgFilter, m_audixTimeZone, 
				m_configPath, m_audixMachineName, m_imapi);

			// retrieve subscriber information
			if (!mailbox.GetSubscriberInfo())
			{
				Log.Instance().LogEvent(Severity.Info, "Retrieve Audix Message",
					"Skip this subscriber.", sub);

				return null;
			}

			return mailbox;
		}
		/// <summary>
		/// Does nothing while m_isImapiOpen is true, so repeated calls reuse one connection; a
		/// failed open logs the IMAPI error and throws it.
		/// </summary>
		private void OpenConnection(string systemName, string externalPasswd, 
			string trustedServer, string serviceName, string serverPasswd)
		{
			if (!m_isImapiOpen)
			{
				if (!m_imapi.Open(systemName, trustedServer, serviceName, serverPasswd,
					externalPasswd))
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", m_imapi.GetLastError());
                
					throw new Exception(m_imapi.GetLastError());
				}

				Log.Instance().LogEvent("Retrieve Audix Message", "Opened connection to the server.");
                
				m_isImapiOpen = true;
			}
		}

		private void CloseConnection()
		{
			m_imapi.Close();

			Log.Instance().LogEvent("Retrieve Audix Message", "Closed connection to the server.");

			m_isImapiOpen = false;
		}
		/// <summary>
		/// Passes 0 as the space needed, so the save goes ahead as long as the free-space check
		/// passes with nothing extra required.
		/// </summary>
		private void SaveLog()
		{
			if (m_configPath == string.Empty)
			{
				Log.Instance().LogEvent("Retrieve Audix Message", "Coniguration path is not specified");
				return;
			}

			if (!PersistData.EnoughDiskSpace(0, m_configPath))
			{
				Log.Instance().LogEvent(Severity.Error, "Retrieve Audix Message", "Cannot save event log! There is not enough disk space available.");
				return;
			}

			string logPath = Path.Combine(m_configPath, "Log.xml");

			// Pending changes in the event log table are accepted before it is written; the
			// "saved" entry logged afterwards is not in the file written here.
			Log.Instance().EventLogTable.AcceptChanges();
			Log.Instance().Save(logPath);

			Log.Instance().LogEvent("Retrieve Audix Message", "Event log has been saved.");
		}
		
		/// <summary>
		/// Rounds up to whole megabytes: exactly 1048576 bytes gives 1, and 5 MB plus one byte
		/// gives 6.
		/// </summary>
		private ulong  GetArchiveSize()
		{
			ulong archiveSize = Config.GetDirectorySize(m_configPath);

			ulong sizeInMB = archiveSize / (1024 * 1024);

			if (archiveSize % (1024 * 1024) > 0)
				sizeInMB++;

			return sizeInMB;
		}

		private void WriteAudixConfig()
		{
			string filename = Path.Combine(m_configPath, "AudixConfig.txt");

			PersistData.WriteAudixConfig(filename, m_audixMachineName);
		}
		private string OpCancelledMsg
		{
			get
			{
				return String.Format("{0} operation has been cancelled!",
					m_operation == OPERATION.Retrieve ? "Retrieval" : "Estimate");
			}
		}
		private string OpCompletedMsg
		{
			get
			{
				return String.Format("{0} completed!",
					m_operation == OPERATION.Retrieve ? "Retrieve" : "Estimate");
			}
		}
		private string OpFailededMsg
		{
			get
			{
				return String.Format("{0} completed with errors!",
					m_operation == OPERATION.Retrieve ? "Retrieve" : "Estimate");
			}
		}
		private Icon  m_icon; 

		// implementation of the IMAPI wrapper
		private ImapiHandle  m_imapi;
        
		/// <summary>
		/// Guards OpenConnection; set by a successful open and cleared by Close and
		/// CloseConnection.
		/// </summary>
		private bool  m_isImapiOpen;

		// name of the archive directory
		private string  m_configPath;

		/// <summary>
		/// Filled by BuildSubscribers and read by DoOperation and NumOfSubscribers.
		/// </summary>
		private Subscribers  m_subs = new Subscribers();
		private string  m_audixMachineName;
		private string  m_audixTimeZone = "0";

		private string  m_systemName;
		private string  m_externalPasswd;
		private string  m_trustedServer;
		private string  m_serviceName;
		private string  m_serverPasswd;
		private MsgFilter  m_msgFilter;

		private Mailbox  m_mailbox;

		// flags to indicate that the user cancelled the operation
		private bool  m_operationCancelled = false;

		// current operation proress in percentage (0 -- 100)
		private double  m_currentOperationProgress = 0;

		// type of operation, retrieve vs. estimate
		private OPERATION  m_operation;

		// reporting the number and size of messages per mailbox in estimation
		private EstimateReport  m_report;
	}
}
