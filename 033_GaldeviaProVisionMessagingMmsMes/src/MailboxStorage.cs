/*
 * Runs bulk mailbox operations: clearing upload flags, converting audio to a new format,
 * estimating, retrieving, uploading and migrating. Each operation loops over a subscriber list,
 * builds an MmsMailbox or calls its static helpers for each entry, and logs per-mailbox failures
 * instead of stopping. Every loop checks the lock-guarded cancel flag, adds its share of 100 to a
 * shared progress total and raises ProgressEvent once per mailbox handled. The public RetrieveData
 * and GenerateReport overloads load subscriber data from a range or a file path and set the path
 * fields, then hand off to private overloads that connect, loop and disconnect. Conversion writes
 * config_metadata and AudixConfig.txt into a new folder, and upload and migration read
 * config_metadata back from such a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using AUDIOCONVERTER;
using MMSIMAPCOM;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	//========================================================================
	//-------------------------- MAILBOX STORAGE -----------------------------
	public class MailboxStorage
	{
		//---------------------------- MEMBERS -----------------------------
		private LinkedList<MmsMailbox>	m_mailboxList = new LinkedList<MmsMailbox>();
		/// <summary>
		/// Set by UploadData, MigrateData and the web-interface RetrieveData overloads; the second
		/// holds the remote path that MigrateData passes to each MmsMailbox.
		/// </summary>
		private string					m_strSourceDataPath, m_sendRemoteDataPath;
		/// <summary>
		/// Target folder for retrieval; the public RetrieveData overloads set it before the private
		/// overloads create it and write into it.
		/// </summary>
		private string					m_strTargetDataPath;
		/// <summary>
		/// Read and written only under lock(this), so CancelCurrentOperation can be called from
		/// another thread while a loop runs.
		/// </summary>
		private bool					m_operationCancelled;
		/// <summary>
		/// Running percentage, nominally 0 to 100, built up by adding one increment per mailbox.
		/// </summary>
		private double					m_currentOperationProgress;
		/// <summary>
		/// Per-mailbox step used by UpdateProgress in the estimate and retrieve paths; the other
		/// operations keep their own local increment.
		/// </summary>
		private double					m_currentOperationProgressIncrement;
		//========================================================================
		//-------------------------- PUBLIC METHODS ------------------------------
		public event ProgressEventHandler ProgressEvent;
		//========================================================================
		public int CurrentOperationProgress
		{
			// Rounds the accumulated double, so a sum of thirds such as 99.9999… still reports
			// 100.
			get { return (int)Math.Round(m_currentOperationProgress); }
		}
		//========================================================================
		public bool OperationCancelled
		{
			get
			{
				// Locks the same object as CancelCurrentOperation, so a flag written on one thread
				// is seen by the loop running on another.
				lock(this) return(m_operationCancelled);
			}
		}
		//========================================================================
		public void CancelCurrentOperation()
		{
			lock(this) m_operationCancelled = true;
		}
		//========================================================================
		public bool ClearUploadFlags(LinkedList<string> subsList, string sourceConfigPath)
		{
			// Returns true when any mailbox failed, the opposite sense of RetrieveData and
			// GenerateReport, which return true on success.
			bool errorsOccurred = false;
			string sourceMachine = ConfigUtility.GetSourceMachine(sourceConfigPath);

            Log.Instance().LogEvent("Clear Upload Flags", "Beginning clear upload flags operation.");

            // Each subscriber is worth an equal share: 4 subscribers give 25 each. An empty list
            // gives an infinite increment in double arithmetic, but the loop then never runs.
            double progressIncrement = 100.0 * (1.0 / subsList.Count);
            foreach (string sub in subsList)
			{
				// Mailbox identity is the subscriber name joined to the source machine with '@',
				// as "sub@machine".
				MmsMailbox m = new MmsMailbox(sourceConfigPath, sub + "@" + sourceMachine);
				// Items are loaded before the cancel check, so a cancel costs at most one extra
				// load; the cancelled subscriber adds no progress.
				m.LoadMailboxItems(null, "Clear Upload Flags");

                if(OperationCancelled) break;
                try
                {
                    m.ClearUploadFlags();
                }
                catch(Exception e)
                {
                    // A failure is logged and flagged but does not stop the remaining subscribers.
                    Log.Instance().LogEvent(Severity.Error, "Clear Upload Flags", e.Message);
                    errorsOccurred = true;
                }
				// Progress is added after the work, so the event reports mailboxes finished.
				m_currentOperationProgress += progressIncrement;
                ProgressEvent();
            }
            return errorsOccurred;
		}
		//========================================================================
		public string ConvertAudioDataToFormat(MsgFilter	msgFilter,
											   LinkedList<string> subsList, 
											   string			sourceConfigPath,
											   string			targetConfigName,
											   string			requiredFormat,
											   out bool			bErrorsOccurred)
		{
			// Keeps the audio header, so the metadata written will name .wav as the file
			// extension.
			return ConvertAudioDataToFormat(msgFilter, subsList, sourceConfigPath, targetConfigName, requiredFormat, out bErrorsOccurred, false);
		}

		//========================================================================
		public string ConvertAudioDataToFormat(MsgFilter	msgFilter,
											   LinkedList<string> subsList, 
											   string			sourceConfigPath,
											   string			targetConfigName,
											   string			requiredFormat,
											   out bool			bErrorsOccurred,
												bool			bRemoveHeader)
		{
			bErrorsOccurred = false;
			// Resets progress so this run counts up from 0.
			m_currentOperationProgress = 0;
			// Emptied so ExpungeMailboxList acts only on mailboxes loaded by this call.
			m_mailboxList.Clear();
			string sourceMachine = ConfigUtility.GetSourceMachine(sourceConfigPath);

			ConvertSubscriberData sData = new ConvertSubscriberData();
			// Subscriber names are expanded into data folder names through ConvertSubscriberData;
			// the loop below walks MailboxList, not subsList.
			sData.LoadSubscriberData(subsList);
			LinkedList<string> mailboxList = sData.MailboxList;

            Log.Instance().LogEvent("Conversion", "Beginning conversion operation.");

            // The target is a sibling of the source folder: source "C:\data\siteA" gives parent
            // "C:\data" and target "C:\data\<targetConfigName>". When GetDirectoryName returns
            // null, as for a root path, the source path itself is used as the parent.
            string sourceConfig = Path.GetDirectoryName(sourceConfigPath);
            if (sourceConfig == null) 
				sourceConfig = sourceConfigPath;
            string targetConfig = Path.Combine(sourceConfig, targetConfigName);

            // A failure here ends the whole conversion, since nothing could be written; the
            // original message is logged and a generic exception is thrown.
            try
            {
                // ensure target directory exists
                if(!Directory.Exists(targetConfig)) Directory.CreateDirectory(targetConfig);
            }
            catch(Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, "Conversion", e.Message);
                throw new Exception("Could not create target config directory.");
            }

            // One converter instance is shared by every mailbox in the loop.
            AudioFormatConverter converter = new AudioFormatConverterClass();
            double progressIncrement = 100.0 * (1.0 / mailboxList.Count);
			foreach(string dataFolder in mailboxList)
            {
                MmsMailbox m = new MmsMailbox(sourceConfigPath, dataFolder + "@" + sourceMachine);
                m.LoadMailboxItems(null, "Conversion");
                // Every loaded mailbox is kept in the instance list, including one loaded just
                // before a cancel. ExpungeMailboxList later walks this list, which is emptied at
                // the start of each call.
                m_mailboxList.AddLast(m);
						
                if(OperationCancelled) break;
                try
                {
					// Errors from one mailbox are logged and flagged, and the loop goes on to the
					// next folder.
					m.ConvertAudioDataToFormat(converter, msgFilter, targetConfig, requiredFormat, bRemoveHeader);
                }
                catch(Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, "Conversion", e.Message );
                    bErrorsOccurred = true;
                }
                m_currentOperationProgress += progressIncrement;
                ProgressEvent();
            }
            ExpungeMailboxList(targetConfig);						// Delete the undeliverable mailboxes to avoid probable duplicates

            // The first line must be AudioFormat=… because UploadData reads only the first line.
            // The extension line must come second, where MigrateData reads it. Both readers take
            // the text after '='.
            StreamWriter configMetaFile = File.CreateText(Path.Combine(targetConfig, "config_metadata"));
            configMetaFile.WriteLine("{0}={1}", "AudioFormat", requiredFormat);
            // Header removal means raw audio, recorded as .vox; otherwise .wav.
            if (bRemoveHeader)
                configMetaFile.WriteLine("{0}={1}", "AudioFileExtension", ".vox");
            else
                configMetaFile.WriteLine("{0}={1}", "AudioFileExtension", ".wav");
            configMetaFile.Close();

			// Records the source machine name inside the converted folder.
			StreamWriter configSourceFile = File.CreateText(Path.Combine(targetConfig, "AudixConfig.txt"));
			configSourceFile.WriteLine(sourceMachine);
			configSourceFile.Close();

			// Returns the full target folder path, which can be passed as configPath to UploadData
			// or MigrateData; both read its config_metadata.
			return targetConfig;
		}
		//========================================================================
		public bool GenerateReport(WebInterface olConnection, string company, int languageId,
                                    Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport report,
                                    OLMailboxFilter mFilter, Range subRange)
		{
			// The four public GenerateReport overloads differ only in connection type and in
			// whether subscribers come from a Range or a file path. All of them tag the load as
			// "Estimate" and delegate to the matching private overload.
			RetrieveSubscriberData sData = new RetrieveSubscriberData(olConnection.LocalHostDomain);
			sData.LoadSubscriberData(subRange, company, olConnection, "Estimate");
			return GenerateReport(olConnection, report, mFilter, languageId, sData);
		}
		//========================================================================
		public bool GenerateReport(WebInterface olConnection, string company, int languageId,
                                    Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport report,
                                    OLMailboxFilter mFilter, string subsPath)
        {
			RetrieveSubscriberData sData = new RetrieveSubscriberData(olConnection.LocalHostDomain);
			sData.LoadSubscriberData(subsPath, company, olConnection, "Estimate");
			return GenerateReport(olConnection, report, mFilter, languageId, sData);
        }
		//========================================================================
		public bool GenerateReport(CommsInterface mmsConnection, Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport report,
                                     MailboxFilter mFilter, Range subRange)
		{
			RetrieveSubscriberData sData = new RetrieveSubscriberData(mmsConnection.LocalHostDomain);
			sData.LoadSubscriberData(subRange, mmsConnection, "Estimate");
			return GenerateReport(mmsConnection, report, mFilter, sData);
		}
		//========================================================================
		public bool GenerateReport(CommsInterface mmsConnection, Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport report, MailboxFilter mFilter, string subsPath)
        {
			RetrieveSubscriberData sData = new RetrieveSubscriberData(mmsConnection.LocalHostDomain);
			sData.LoadSubscriberData(subsPath, mmsConnection, "Estimate");
			return GenerateReport(mmsConnection, report, mFilter, sData);
        }
		//========================================================================
		public bool RetrieveData(MailboxFilter mFilter, 
								  CommsInterface mmsConnection, 
								  string configPath, string subsPath)
		{
			// Must be set before the private RetrieveData, which creates this folder and writes
			// into it.
			m_strTargetDataPath = configPath;
			RetrieveSubscriberData sData = new RetrieveSubscriberData(mmsConnection.LocalHostDomain);
			sData.LoadSubscriberData(subsPath, mmsConnection, "Retrieve");
			return RetrieveData(mFilter, mmsConnection, sData);
        }
		//========================================================================
		public bool RetrieveData(MailboxFilter mFilter, 
								  CommsInterface mmsConnection, 
								  string configPath, Range subRange)
		{
			m_strTargetDataPath = configPath;
			RetrieveSubscriberData sData = new RetrieveSubscriberData(mmsConnection.LocalHostDomain);
			sData.LoadSubscriberData(subRange, mmsConnection, "Retrieve");
			return RetrieveData(mFilter, mmsConnection, sData);
        }
		//========================================================================
		public bool RetrieveData(OLMailboxFilter mFilter, 
								  WebInterface olConnection,
								  string company, int languageId, string timezone,
								  string srcDataPath,
								  string configPath,
								  string subsPath)
		{
			// The web-interface path needs both a source data path and a target; both are kept in
			// fields for the private overload.
			m_strSourceDataPath = srcDataPath;
			m_strTargetDataPath = configPath;
			RetrieveSubscriberData sData = new RetrieveSubscriberData(olConnection.LocalHostDomain);
			sData.LoadSubscriberData(subsPath, company, olConnection, "Retrieve");
			return RetrieveData(mFilter, olConnection, company, languageId, timezone, sData);
		}
		//========================================================================
		public bool RetrieveData(OLMailboxFilter mFilter, 
								  WebInterface olConnection,
								  string company, int languageId, string timezone,
								  string srcDataPath,
								  string configPath,
								  Range subRange)
		{
			m_strSourceDataPath = srcDataPath;
			m_strTargetDataPath = configPath;
			RetrieveSubscriberData sData = new RetrieveSubscriberData(olConnection.LocalHostDomain);
			sData.LoadSubscriberData(subRange, company, olConnection, "Retrieve");
			return RetrieveData(mFilter, olConnection, company, languageId, timezone, sData);
		}
		//========================================================================
		public bool UploadData(MsgFilter msgFilter,
							    MessagingSystemSet mSS,
							    string configPath, 
							    LinkedList<string> subsList,
							    bool bSkipUndeliv)
		{
			// Starts progress at 0 for this run.
			m_currentOperationProgress = 0;

			m_strSourceDataPath = configPath;
			string sourceMachine = ConfigUtility.GetSourceMachine(m_strSourceDataPath);

            Log.Instance().LogEvent("Upload", "Beginning upload operation.");

            string line;
			string audioFormat;
			// read config_metadata file
			try
			{
				// Only the first line, AudioFormat=…, is read; a missing or unreadable file is
				// reported as not a converted folder.
				StreamReader configMetaFile = File.OpenText(Path.Combine(m_strSourceDataPath, "config_metadata"));
				line = configMetaFile.ReadLine();
				configMetaFile.Close();
			}
			catch(Exception e)
			{
				// Thrown before any LDAP connection is opened, so nothing needs closing on this
				// path.
				throw new Exception("Specified folder is not a valid converted config.", e);
			}

            // LDAP directories stay connected for the whole loop and are closed after it.
            mSS.ConnectToLdapDirectories();

			UploadSubscriberData sData = new UploadSubscriberData(sourceMachine);
			sData.LoadSubscriberData(subsList, mSS, "Upload");

			Dictionary<string, MailboxDetails>.KeyCollection mailboxList = sData.MailboxList;
			bool bErrorsOccurred = false;
			// Takes the text after the first '=': "AudioFormat=fmt" gives "fmt".
			audioFormat = line.Substring(line.IndexOf('=')+1).Trim(); 

			double progressIncrement = 100.0 * (1.0 / mailboxList.Count);
			foreach(string mailboxName in mailboxList)
			{
				// Here the cancel check comes before loading, and progress is added before the
				// upload runs, unlike the conversion loop.
				if(OperationCancelled) break;
				m_currentOperationProgress += progressIncrement;

				MmsMailbox m = new MmsMailbox(m_strSourceDataPath, mailboxName);
                m.LoadMailboxItems(sData, "Upload");

				// UploadMailboxItems reports failure by returning false; that is logged as a
				// warning and flagged while the loop continues.
				if(!m.UploadMailboxItems(mSS, msgFilter, bSkipUndeliv))
                {
                    Log.Instance().LogEvent(Severity.Warning, "Upload", string.Format("The upload of mailbox {0} did not succeed.", mailboxName));
					bErrorsOccurred = true;
                }
                ProgressEvent();
            }
            mSS.DisconnectFromLdapDirectories();
            // True means at least one mailbox did not upload.
            return bErrorsOccurred;
		}
		//========================================================================
		public bool MigrateData(MsgFilter msgFilter,
								OLSystemSet oSS,
								string configPath,
								string configRemotePath,
								LinkedList<string> subsList,
								bool bSkipUndeliv,
                                bool IsDefaultGreetingMap,
                                List<string> GreetingSource)
		{
			m_currentOperationProgress = 0;

			m_strSourceDataPath = configPath;
			m_sendRemoteDataPath = configRemotePath;
			string sourceMachine = ConfigUtility.GetSourceMachine(m_strSourceDataPath);

            Log.Instance().LogEvent("Migrate", "Beginning migration.");

            string line, audioFileExtField;
			// read config_metadata file
			try
			{
				StreamReader configMetaFile = File.OpenText(Path.Combine(m_strSourceDataPath, "config_metadata"));
				line = configMetaFile.ReadLine();
				// The second line, AudioFileExtension=…, is read only if the file has one;
				// otherwise the field is null.
				audioFileExtField = ( configMetaFile.EndOfStream ) ? null : configMetaFile.ReadLine();
				configMetaFile.Close();
			}
			catch(Exception e)
			{
				throw new Exception("Specified folder is not a valid converted config.", e);
			}

			// Web servers stay connected across all companies and are closed after the outer loop.
			oSS.ConnectToWebServers();

			UploadSubscriberData sData = new UploadSubscriberData(sourceMachine);
			sData.LoadSubscriberData(subsList, oSS, "Migrate");
			
			// Distinct removes repeated company names so each company is processed once; its
			// mailboxes are fetched per company below.
			List<string> companiesList = sData.MailBoxListCompanies.Distinct().ToList();
			bool bErrorsOccurred = false;

			// Progress is split in two levels: each company gets an equal share of 100, and that
			// share is divided among its mailboxes. With 2 companies and 4 mailboxes in the first,
			// each of those mailboxes adds 12.5.
			double progressIncrement = 100.0 * (1.0 / companiesList.Count);

			foreach(string company in companiesList)
			{
				Dictionary<string, MailboxDetails>.KeyCollection mailboxList = sData.MailBoxListOL(company);
				string audioFormat = line.Substring(line.IndexOf('=')+1).Trim(); 
				string audioFormatExt = audioFileExtField.Substring(audioFileExtField.IndexOf('=')+1).Trim(); 
				double perCompanyProgressIncrement = progressIncrement * (1.0 / mailboxList.Count);

				foreach (string mailboxName in mailboxList)
				{
					// This break leaves only the inner loop. The remaining companies are still
					// visited, but each inner loop exits at its first check, so the disconnect
					// below still runs.
					if(OperationCancelled) break;
					m_currentOperationProgress += perCompanyProgressIncrement;

					// This constructor also takes the remote path and company, which the upload
					// path's constructor does not.
					MmsMailbox m = new MmsMailbox(m_strSourceDataPath, m_sendRemoteDataPath, mailboxName, company);
					m.LoadMailboxItems(sData, "Migrate");

                    // The extension read from the metadata is set on the shared filter before each
                    // mailbox migrates.
                    msgFilter.AudioFileExtension = audioFormatExt;
					if (!m.MigrateMailboxItems(oSS, msgFilter, bSkipUndeliv, IsDefaultGreetingMap, audioFormat, GreetingSource))
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate", string.Format("The upload of mailbox {0} did not succeed.", mailboxName));
						bErrorsOccurred = true;
                    }
                    ProgressEvent();
				}
			}
			oSS.DisconnectFromWebServers();

            return bErrorsOccurred;
        }
		//========================================================================
		private void ExpungeMailboxList(string targetConfig)
		{
			// Holds only mailboxes from the most recent ConvertAudioDataToFormat call. Each one
			// flagged MarkedForDeletion has its folder under the target, named by
			// MailboxExtension, removed recursively.
			foreach(MmsMailbox mb in m_mailboxList)
			{
				if(mb.MarkedForDeletion)
				{
					string targetPath = Path.Combine(targetConfig, mb.MailboxExtension);
					if(Directory.Exists(targetPath)) Directory.Delete(targetPath, true);
				}
			}
		}
		//========================================================================
		private bool GenerateReport(WebInterface olConnection, 
										Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport report, 
										OLMailboxFilter mFilter,
										int languageId,
										RetrieveSubscriberData sData)
		{
			// Starts true and turns false on the first failing mailbox, so true means every
			// visited mailbox was estimated without error.
			bool result = true;
			Dictionary<string, MailboxDetails>.KeyCollection mailboxList = sData.MailboxList;
			SetOperationProgressIncrement(mailboxList.Count);

			olConnection.ConnectToOL();
			report.Clear();
			// SubscriberCount is the full list size even if a cancel stops the loop early.
			report.SubscriberCount = mailboxList.Count;

			foreach (string mailboxName in mailboxList)
			{
				if(OperationCancelled) break;
				// Progress is added before the mailbox is estimated.
				UpdateProgress();
				MailboxDetails subscriber = null;
				// Looks up the mailbox's details by name in the subscriber data loaded by the
				// public overload.
				sData.GetMailboxDetails(mailboxName, out subscriber);
				try
				{
					MmsMailbox.EstimateMailboxContent(olConnection, report, subscriber, mFilter, languageId, mailboxName);
				}
				catch (Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, "Estimate", "An error occurred estimating mailbox {0}: {1}",
						mailboxName, e.Message);
					result = false;
				}
				ProgressEvent();
			}
			// Disconnects from the web interface, then releases its subscriber list.
			olConnection.DisconnectFromOL();
			olConnection.ReleaseSubscriberList();
			return result;
		}
		//========================================================================
		private bool GenerateReport(CommsInterface mmsConnection, 
                                        Galdevia.ProVision.Messaging.Common.MessagingData.EstimateReport report,
                                        MailboxFilter mFilter,
										RetrieveSubscriberData sData)
		{
			bool result = true;
			Dictionary<string, MailboxDetails>.KeyCollection mailboxList = sData.MailboxList;
			SetOperationProgressIncrement(mailboxList.Count);

			mmsConnection.ConnectToDirectory();
			report.Clear();
			report.SubscriberCount = mailboxList.Count;

            foreach (string mailboxName in mailboxList)
            {
                if (OperationCancelled) break;
                UpdateProgress();
                MailboxDetails subscriber = null;
                sData.GetMailboxDetails(mailboxName, out subscriber);
                try
                {
                    MmsMailbox.EstimateMailboxContent(mmsConnection, report, subscriber, mFilter, mailboxName);
                }
                catch (Exception e)
                {
                    Log.Instance().LogEvent(Severity.Error, "Estimate", "An error occurred estimating mailbox {0}: {1}",
                        mailboxName, e.Message);
                    result = false;
                }
                ProgressEvent();
            }
            // Teardown closes the IMAP session, releases the subscriber list and finally closes
            // the directory.
            mmsConnection.DisconnectFromImapServer();
            mmsConnection.ReleaseSubscriberList();
            mmsConnection.DisconnectFromDirectory();
			return result;
        }
		//========================================================================
		private bool RetrieveData(OLMailboxFilter mFilter, 
								   WebInterface olConnection,
								   string company, int languageId, string timezone,
								   RetrieveSubscriberData sData)
		{
			bool result = true;
			Dictionary<string, MailboxDetails>.KeyCollection mailboxList = sData.MailboxList;
			SetOperationProgressIncrement(mailboxList.Count);

			// Ensure target path exists
			if(!Directory.Exists(m_strTargetDataPath)) Directory.CreateDirectory(m_strTargetDataPath);

			// The subscriber list is fetched once after connecting and released before
			// disconnecting.
			olConnection.ConnectToOL();
			olConnection.RetrieveSubscriberList();
			foreach (string mailboxName in mailboxList)
			{
				if(OperationCancelled) break;
				UpdateProgress();

				MailboxDetails subscriber = null;
				sData.GetMailboxDetails(mailboxName, out subscriber);
				try
				{
					// A false return and a thrown exception both make the overall result false;
					// only the exception is logged here.
					if (!MmsMailbox.RetrieveMailboxItems(mFilter, olConnection, company, languageId, timezone, 
														  subscriber, m_strSourceDataPath, m_strTargetDataPath, mailboxName))
					{
						// Add this result to overall result
						result = false;
					}
				}
				catch (Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve", "An error occurred retrieving mailbox {0}: {1}",
						mailboxName, e.Message);
					result = false;
				}
				ProgressEvent();
			}
			olConnection.ReleaseSubscriberList();
			olConnection.DisconnectFromOL();

            // Written after the loop, even when cancelled or when some mailboxes failed; it holds
            // the machine name from the loaded subscriber data.
            StreamWriter configSourceFile = File.CreateText(Path.Combine(m_strTargetDataPath, "AudixConfig.txt"));
            configSourceFile.WriteLine(sData.Machine);
            configSourceFile.Close();

			return result;
        }
		//========================================================================
		private bool RetrieveData(MailboxFilter mFilter, 
								   CommsInterface mmsConnection, 
								   RetrieveSubscriberData sData)
		{
			bool result = true;
			Dictionary<string, MailboxDetails>.KeyCollection mailboxList = sData.MailboxList;
			SetOperationProgressIncrement(mailboxList.Count);

			// Ensure target path exists
			if(!Directory.Exists(m_strTargetDataPath)) Directory.CreateDirectory(m_strTargetDataPath);

			// Order matters: directory first, then its subscriber list, then IMAP; the teardown
			// below runs in reverse.
			mmsConnection.ConnectToDirectory();
			mmsConnection.RetrieveSubscriberList();
			mmsConnection.ConnectToImapServer();

			foreach (string mailboxName in mailboxList)
			{
				if(OperationCancelled) break;
				UpdateProgress();

				MailboxDetails subscriber = null;
				sData.GetMailboxDetails(mailboxName, out subscriber);
				try
				{
					if (!MmsMailbox.RetrieveMailboxItems(mFilter, mmsConnection, 
														  subscriber, m_strTargetDataPath, mailboxName))
					{
						// Add this result to overall result
						result = false;
					}
				}
				catch (Exception e)
				{
					Log.Instance().LogEvent(Severity.Error, "Retrieve", "An error occurred retrieving mailbox {0}: {1}",
						mailboxName, e.Message);
					result = false;
				}
				ProgressEvent();
			}
			mmsConnection.DisconnectFromImapServer();
			mmsConnection.ReleaseSubscriberList();
			mmsConnection.DisconnectFromDirectory();

            StreamWriter configSourceFile = File.CreateText(Path.Combine(m_strTargetDataPath, "AudixConfig.txt"));
            configSourceFile.WriteLine(sData.Machine);
            configSourceFile.Close();

			return result;
        }
		//========================================================================
		private void SetOperationProgressIncrement(int count)
		{
			// Gives each mailbox an equal share of 100: 8 mailboxes give 12.5 each. A count of 0
			// gives infinity in double division, and the loop then runs no steps.
			m_currentOperationProgressIncrement = 100.0 * (1.0 / count);
		}
		//========================================================================
		private void UpdateProgress()
		{
			// Called once per mailbox before its work, so the reported progress includes the
			// mailbox in hand.
			m_currentOperationProgress += m_currentOperationProgressIncrement;
		}
		//========================================================================
	}
}
