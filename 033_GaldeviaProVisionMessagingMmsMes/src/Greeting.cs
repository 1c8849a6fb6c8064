/*
 * Moves one mailbox's recorded name and greetings along three paths: converting audio from the
 * config folder into a target folder, uploading it to an MM server through a CommsInterface, or
 * migrating it to a web system through a WebInterface. Each path first handles the recorded name
 * unless the filter excludes it. It then takes one of two greeting branches, chosen by whether a
 * greeting map was supplied. Without a map, files are copied or migrated as they are found; with
 * one, the map drives file selection, rule generation and greeting names. The local source folder
 * is always m_configPath joined with m_configRelativePath. The three operations log any exception
 * as a warning and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using AUDIOCONVERTER;
using MMSIMAPCOM;
using Galdevia.ProVision.Messaging.Common.MessagingData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// A MailboxItem for greeting data; in every operation its behaviour splits on whether
    /// m_greetingMap is null.
    /// </summary>
    public class Greeting : MailboxItem
    {
        /// <summary>
        /// Optional and set only by the constructors; null selects the unmapped greeting branches,
        /// non-null the mapped ones.
        /// </summary>
        private MmGreetingMap m_greetingMap;

        /// <summary>
        /// Leaves the remote path empty as the base constructor sets it, so any migration path
        /// combined from it starts at the relative path.
        /// </summary>
        public Greeting(string configPath, string confRel, MmGreetingMap greetingMap, MailboxDetails mDetails)
            : base(configPath, confRel, mDetails)
        {
            m_greetingMap = greetingMap;
        }

        /// <summary>
        /// Supplies configRemotePath, which MigrateToOls uses to build every path it sends to the
        /// web interface.
        /// </summary>
        public Greeting(string configPath, string confRel, string configRemotePath, MmGreetingMap greetingMap, MailboxDetails mDetails)
            : base(configPath, confRel, configRemotePath, mDetails)
        {
            m_greetingMap = greetingMap;
        }

        
		/// <summary>
		/// Keeps audio headers by passing bRemoveHeader as false, which makes ConvertToFormat write
		/// .wav targets.
		/// </summary>
		public override bool ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter, string audioFormat,
			string extension, string targetConfigPath)
		{
			return ConvertAudioDataToFormat(audioConverter, msgFilter, audioFormat, extension, targetConfigPath, false);
		}


		/// <summary>
		/// The target folder mirrors the source's relative path under targetConfigPath.
		/// bRemoveHeader reaches every audio conversion, while files that are only copied keep
		/// their bytes and name.
		/// </summary>
		public override bool ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter, string audioFormat, string extension, string targetConfigPath, bool bRemoveHeader)
		{
			try
			{
				string targetPath = Path.Combine(targetConfigPath, m_configRelativePath);
                string sourcePath = Path.Combine(m_configPath, m_configRelativePath);

                if (!msgFilter.IsMsgTypeFiltered(MSG_TYPE.RecordedName))
                {
                    // FindAudioFile tries the bare name first, then the name with .wav appended,
                    // and leaves fileName set to the last name it tried.
                    string fileName = Path.Combine(sourcePath, "RecordedName");
                    if (FindAudioFile(ref fileName))
                    {
                        // The folder is created only once a file is found, so a mailbox without a
                        // recorded name gets no folder from this step; CreateDirectory does
                        // nothing if the folder exists.
                        Directory.CreateDirectory(targetPath);
                        ConvertToFormat(audioConverter, audioFormat, fileName, targetPath, bRemoveHeader);

                        Log.Instance().LogEvent("Conversion",
                                        "Converted recorded name for mailbox {0}.",
                                        extension);
                    }
                    // A Name file, bare or with .vox, is copied unchanged rather than converted,
                    // so a converted RecordedName and a raw Name can both land in the target.
                    fileName = Path.Combine(sourcePath, "Name");
                    if (FindVoxAudioFile(ref fileName))
                    {
                        Directory.CreateDirectory(targetPath);
                        CopyFileToTarget(fileName, targetPath);

                        Log.Instance().LogEvent("Conversion",
                                        "Converted recorded name for mailbox {0}.",
                                        extension);
                    }
                }
				/// Convert ORG greetigns data.
				if (m_greetingMap == null && !msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting))
				{
					// Unmapped greetings are copied without conversion, so bRemoveHeader and
					// audioFormat have no effect on them.
					if (!Directory.Exists(targetPath))
                        Directory.CreateDirectory(targetPath);

					// Only files directly in the source folder are taken; subfolders are ignored.
					// The base-name test against Name is case-sensitive.
					foreach (string fileName in Directory.GetFiles(sourcePath))
					{
						if (!Path.GetFileNameWithoutExtension(fileName).Equals("Name"))
						{
                            CopyFileToTarget(fileName, targetPath);
                        }
					}
					Log.Instance().LogEvent("Conversion", "Converted greetings for mailbox {0}.",
									extension);
				}
				/// Convert maped greetigns data.
				if (m_greetingMap != null && !msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting))
				{
					if (!Directory.Exists(targetPath))
						Directory.CreateDirectory(targetPath);

					// The greeting map writes its own data and rules into the target before the
					// audio loop runs, so the target holds them even if a later conversion throws.
					m_greetingMap.SaveToFile(targetPath);
					m_greetingMap.CopyRulesToFile(sourcePath, targetPath);

					foreach (string fileName in Directory.GetFiles(sourcePath))
					{
						string file = Path.GetFileName(fileName);
						// Map and rules files are skipped because they are not audio, and any name
						// containing RecordedName is skipped as well. Every other file, including
						// Name, goes through the audio converter.
						if (file != "GreetingMap.txt" && file != "GreetingMap.mm.txt" &&
							file != "umGreetingRulesXML.xml" && !file.Contains("RecordedName"))
						{
							ConvertToFormat(audioConverter, audioFormat, fileName, targetPath, bRemoveHeader);
						}
					}
					Log.Instance().LogEvent("Conversion", "Converted greetings for mailbox {0}.",
									extension);
				}
			}
			catch (COMException e)
			{
				// COM failures from the converter and other exceptions are logged the same way.
				// Processing stops at the first failure, so later files in the folder are left
				// unconverted.
				DisplayConversionError(e.Message, extension);
				return false;
			}
			catch (Exception e)
			{
				DisplayConversionError(e.Message, extension);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Sends the recorded name and, only when a map is present, greeting rules and audio to the
        /// MM mailbox named by MMExtension. The recorded name is looked up only as
        /// RecordedName.wav. Without a greeting map no greetings are uploaded. sData and
        /// bSkipUndeliv are not read here.
        /// </summary>
        public override bool UploadToMms(CommsInterface mmsConnection, MsgFilter msgFilter, UploadSubscriberData sData, bool bSkipUndeliv)
        {
            try
            {
                string	srcPath = Path.Combine(m_configPath, m_configRelativePath);
                //Upload Recorded name
                if (!msgFilter.IsMsgTypeFiltered(MSG_TYPE.RecordedName))
				{
                    string fileName = Path.Combine(srcPath, "RecordedName.wav");
                    if (File.Exists(fileName))
						{
						// The upload targets the MM extension, while the log also names the Audix
						// extension it came from.
						mmsConnection.SetRecordedName(m_mailboxDetails.MMExtension, fileName);

						Log.Instance().LogEvent("Upload",
										"Uploaded recorded name for mailbox {0} to mailbox {1} of machine {2}.",
										m_mailboxDetails.AudixExtension,
										m_mailboxDetails.MMExtension,
										mmsConnection.LocalHostDomain);

							}
                        }
                /// Upload maped greeting data.
                if (m_greetingMap != null && !msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting))
                {
                    // The number of optianal greetings that stay enabled must be deduced 
                    // before uploading maped greetigns data.

                    Dictionary<GREETING_TYPE, string> files = m_greetingMap.GetGreetingFileMap(srcPath, mmsConnection.MMDetails.MmVersion);
                    // Passed to each rule generator, so the filter decides whether greeting
                    // enabled states are written.
                    bool setGreetingStates = msgFilter.SetEducatorState;

					/// Support Optional Greeting TUI as per COS Assigned
					/// If TUI selected is German, generate/process greetings accordingly
					bool isSpecificOptTUI = false;
                    // The server version picks how greeting rules are delivered: above 5.2 rule
                    // values are generated directly, above 3.1 an XML rules file is generated and
                    // sent, and otherwise a mailbox properties file is sent.
                    if (mmsConnection.MMDetails.MmVersion > MM_VERSION.VERSION_5_2)
                    {
						// Only queried on versions above 5.2; on older servers isSpecificOptTUI
						// stays false.
						isSpecificOptTUI = isOptGrtTUI(mmsConnection, m_mailboxDetails.MMExtension);
						// On this newest path no rules file is sent afterwards; the two older
						// paths hand their generated file to the server explicitly.
						m_greetingMap.GenerateGreetingRulesValues(mmsConnection, srcPath,
                                                                    m_mailboxDetails.MMExtension, isSpecificOptTUI, setGreetingStates);
                    }
                    else if (mmsConnection.MMDetails.MmVersion > MM_VERSION.VERSION_3_1)
                    {
                        // create umMailboxPropertiesFile
                        m_greetingMap.GenerateGreetingRulesFile( mmsConnection, srcPath,
                                                                 m_mailboxDetails.MMExtension, setGreetingStates);
                        
                        // Sends the XML file expected in srcPath after GenerateGreetingRulesFile.
                        // It has the same name that the conversion step excludes from audio
                        // processing.
                        mmsConnection.SetGreetingRules(Path.Combine(srcPath, "umGreetingRulesXML.xml"));
                    }
                    else
                    {
                        // Unlike the XML path, the map returns the properties file name itself,
                        // and that name is passed straight to the server.
                        string fileName = m_greetingMap.GenerateMailboxPropertiesFile(mmsConnection,
                                                                                    m_mailboxDetails.MMExtension);

                        mmsConnection.SetMailboxProperties(fileName);

                    }

                    /// Upload greeting to the MM.
                    int grtCountUploaded = 0;
					// Set when an optional greeting is uploaded while the mailbox's TUI does not
					// support optional greetings; it stays false whenever isSpecificOptTUI is
					// true.
					bool bOptGrtLOG = false;
                    // Entries with a null or missing file are skipped silently, so
                    // grtCountUploaded counts only appended files. A failing append throws, and
                    // the catch returns false after any earlier greetings and the rules have
                    // already been sent.
                    foreach (KeyValuePair<GREETING_TYPE, string> pair in files)
                    {
                        //Upload Greeting file is exists
                        if (pair.Value != null && File.Exists(pair.Value))
                        {
							mmsConnection.AppendGreetingToMailbox(pair.Value, pair.Key);
							grtCountUploaded++;

							// The match is on the lowercased full path, so a folder or file name
							// containing optional in any case counts.
							if (!isSpecificOptTUI && pair.Value.ToLower().Contains("optional"))
							{
								bOptGrtLOG = true;
							}
                        }
                    }
					if (bOptGrtLOG)
					{
						/// TUI KEY for Optional GRTs not set in COS
						Log.Instance().LogEvent("Upload", "Optional greetings uploaded for mailbox {0}, but " +
																	"the selected (COS) TUI option does not support them.", m_mailboxDetails.MMExtension);
					}
					///Log
					Log.Instance().LogEvent("Upload",
                                            "Uploaded {3} greetings for mailbox {0} to mailbox {1} of machine {2}.",
                                            m_mailboxDetails.AudixExtension,
                                            m_mailboxDetails.MMExtension,
                                            mmsConnection.LocalHostDomain,
                                            grtCountUploaded);
                }
            }
            catch (COMException ex)
            {
                // Logged with the MM host name; nothing sent before the failure is undone here.
                DisplayUploadError(ex.Message, mmsConnection.LocalHostDomain);
                return false;
            }


            catch (Exception ex)
            {
                DisplayUploadError(ex.Message, mmsConnection.LocalHostDomain);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every path sent to the web interface is built from m_configRemotePath, the relative path
        /// and the local file name, while existence checks use the local srcPath. A failed migrate
        /// call is logged or just left uncounted rather than aborting; only an exception returns
        /// false. sData and bSkipUndeliv are not read.
        /// </summary>
        public override bool MigrateToOls(WebInterface olsConnection, MsgFilter msgFilter, UploadSubscriberData sData, bool bSkipUndeliv, bool IsDefaultGreetingMap, string audioFormat, List<string> GreetingSource)
        {
            try
            {
                string srcPath = Path.Combine(m_configPath, m_configRelativePath);
                // Sent as a string with every migrate call.
                int greetingLanguage = msgFilter.GrtLanguage;
                
                if (!msgFilter.IsMsgTypeFiltered(MSG_TYPE.RecordedName))
                {
                    // Recorded names are always migrated with type 0.
                    string type = "0";
                    // Tries RecordedName with the filter's audio extension first, then Name.vox,
                    // and migrates whichever exists under its own file name.
                    string fileName = Path.Combine(srcPath, "RecordedName" + msgFilter.AudioFileExtension);
                    if(!File.Exists(fileName))
                    {
                        fileName = Path.Combine(srcPath, "Name.vox"); //check plugin folder
                    }
                    if (File.Exists(fileName))
                    {
                        #region Migrate recorded Name
                        string path = Path.Combine(Path.Combine(m_configRemotePath, m_configRelativePath), Path.GetFileName(fileName));

                        if (olsConnection.MigrateRecordedName(m_mailboxDetails.MMExtension, m_mailboxDetails.Company, path, type, greetingLanguage.ToString(),audioFormat) == true)
                        {
                            Log.Instance().LogEvent("Migrate",
                            "Migrated recorded name for mailbox {0} to mailbox {1} of machine {2}.",
                            m_mailboxDetails.AudixExtension,
                            m_mailboxDetails.MMExtension,
                            olsConnection.LocalHostDomain);
                        }
                        else
                        {
                            Log.Instance().LogEvent(Severity.Warning, "Migrate",
                            "Failed to migrate Recorded name for mailbox {0} to mailbox {1} of machine {2}.",
                            m_mailboxDetails.AudixExtension,
                            m_mailboxDetails.MMExtension,
                            olsConnection.LocalHostDomain);
                        }
                        #endregion
                    }
                }

                /// Convert ORG greetigns data.
                if (m_greetingMap == null && !msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting))
                {
                    // If the source folder is missing, no greetings are migrated, but the Forced
                    // Tutorial value is still set below.
                    if (Directory.Exists(srcPath))
                    {
                        string[] files = Directory.GetFiles(srcPath);
                        // count starts at 1 and advances only on success, so count - 1 is the
                        // number migrated. For example, with three files where the second fails,
                        // the sequence numbers sent are 1, 2 and 2, and the logged total is 2.
                        int count = 1;
                        foreach (string fileName in files)
                        {
                            string file = Path.GetFileNameWithoutExtension(fileName);
                            // Here the Name test ignores case, unlike in the conversion step.
                            if (!file.Equals("Name", StringComparison.OrdinalIgnoreCase))
                            {
                                #region Migrate ORG greetings
                                // The remote name is the base name plus .vox whatever the local
                                // extension, and the base name is also sent as the greeting name.
                                string path = Path.Combine(Path.Combine(m_configRemotePath, m_configRelativePath), file + ".vox");

                                if (olsConnection.MigrateGreeting(m_mailboxDetails.MMExtension, m_mailboxDetails.Company, path, file, count.ToString(), greetingLanguage.ToString(),audioFormat))
                                {
                                    count++;
                                }
                                #endregion
                            }
                        }
                        if (count != 1)
                        {
                            Log.Instance().LogEvent("Migrate",
                            "Migrated {3} greetings for mailbox {0} to mailbox {1} of machine {2}.",
                            m_mailboxDetails.AudixExtension,
                            m_mailboxDetails.MMExtension,
                            olsConnection.LocalHostDomain,
                            (count - 1).ToString());
                        }
                    }
                    // Called without the location flag, so only the Tutorial property is updated
                    // on this path.
                    if (SetForcedTutorialNLocValue(olsConnection, msgFilter.SetForcedTutorial))
                    {
                        Log.Instance().LogEvent("Migrate", "'Forced Tutorial' set '{0}' for mailbox {1} of machine {2}.",
                            msgFilter.SetForcedTutorial ? "On" : "Off",
                            m_mailboxDetails.MMExtension,
                            olsConnection.LocalHostDomain);
                    }
                    else
                    {
                        Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to set 'Forced Tutorial' {0} for mailbox {1} of machine {2}.",
                        msgFilter.SetForcedTutorial ? "On" : "Off",
                        m_mailboxDetails.MMExtension,
                        olsConnection.LocalHostDomain);
                    }
                }
                /// Convert maped greetigns data.
                if (m_greetingMap != null && !msgFilter.IsMsgTypeFiltered(MSG_TYPE.Greeting))
                {
                    // Becomes true if any mapped greeting path contains ExtendedAbsence; it
                    // decides below whether the current location may be switched.
                    bool eagFound = false;
                    if (Directory.Exists(srcPath))
                    {
                        string[] files = Directory.GetFiles(srcPath);
                        int count = 1;
                        foreach (string fileName in files)
                        {
                            string file = Path.GetFileName(fileName);
                            // Only optional greeting files are migrated in this pass, by their
                            // full file name. The prefix test is case-sensitive, and the pass
                            // keeps its own sequence count.
                            if (file.StartsWith("OptionalGreeting") || file.StartsWith("umOptionalPromp"))
                            {
                                #region Migrate OptionalGreeting
                                string path = Path.Combine(Path.Combine(m_configRemotePath, m_configRelativePath), file);

                                if (olsConnection.MigrateGreeting(m_mailboxDetails.MMExtension, m_mailboxDetails.Company, path, file, count.ToString(), greetingLanguage.ToString(), audioFormat))
                                {
                                    count++;
                                }
                                #endregion
                            }
                        }
                        if (count != 1)
                        {
                            Log.Instance().LogEvent("Migrate",
                            "Migrated {3} optional greetings for mailbox {0} to mailbox {1} of machine {2}.",
                            m_mailboxDetails.AudixExtension,
                            m_mailboxDetails.MMExtension,
                            olsConnection.LocalHostDomain,
                            (count - 1).ToString());
                        }
                    }

                    // The map pairs greeting names with local file paths. Names containing Custom
                    // are migrated as numbered custom greetings, and all others are migrated with
                    // type 0.
                    Dictionary<String, string> files1 = m_greetingMap.GetGreetingFileMap(srcPath, IsDefaultGreetingMap, GreetingSource, msgFilter.AudioFileExtension); ;
                    // Collects the distinct local files migrated as non-custom greetings, so a
                    // file mapped to several greeting names counts once in the log.
                    List<string> COMPath = new List<string>();
                        string eagType = "0";

                    // Independent of the optional-greeting count, so custom numbering restarts at
                    // 1.
                    int count1 = 1;
                    foreach (KeyValuePair<string, string> pair in files1)
                    {
                        //Append Greeting file is exists
                        if (pair.Value != null && File.Exists(pair.Value))
                        {
                            // Checked before the migrate call, so eagFound reflects that the file
                            // exists, not that its migration succeeded.
                            if (pair.Value.Contains("ExtendedAbsence"))
                                eagFound = true;

                            string path = Path.Combine(Path.Combine(m_configRemotePath, m_configRelativePath), Path.GetFileName(pair.Value));
                            if (pair.Key.Contains("Custom"))
                            {
                                if (olsConnection.MigrateGreeting(m_mailboxDetails.MMExtension, m_mailboxDetails.Company, path, pair.Key, count1.ToString(), greetingLanguage.ToString(), audioFormat))
                                {
                                    count1++;
                                }
                            }
                            else
                            {
                                if (olsConnection.MigrateGreeting(m_mailboxDetails.MMExtension, m_mailboxDetails.Company, path, pair.Key, eagType, greetingLanguage.ToString(), audioFormat))
                                {
                                    if (!COMPath.Contains(pair.Value))
                                        COMPath.Add(pair.Value);
                                }
                            }
                        }
                    }
                    if (count1 != 1)
                    {
                        Log.Instance().LogEvent("Migrate",
                        "Migrated {3} upmapped greetings as custom greetings for mailbox {0} to mailbox {1} of machine {2}.",
                        m_mailboxDetails.AudixExtension,
                        m_mailboxDetails.MMExtension,
                        olsConnection.LocalHostDomain,
                        (count1 - 1).ToString());
                    }
                    Log.Instance().LogEvent("Migrate",
                    "Migrated {3} greetings for mailbox {0} to mailbox {1} of machine {2}.",
                    m_mailboxDetails.AudixExtension,
                    m_mailboxDetails.MMExtension,
                    olsConnection.LocalHostDomain,
                    COMPath.Count.ToString());
                    // An extended-absence greeting alone is not enough: the location is updated
                    // only if the map's EAG_GRT_ENABLED tag also contains TRUE.
                    if (eagFound)
                    {
                        ///when EAG should not set Forced tutorial
                        Dictionary<string, string> aamGrtMap = m_greetingMap.GetGrtMapTag(srcPath);
                        // TryGetValue sets ServiceEnable to null when the tag is absent, which is
                        // treated as not enabled.
                        string ServiceEnable = "";
                        aamGrtMap.TryGetValue("EAG_GRT_ENABLED", out ServiceEnable);
                        // Contains is case-sensitive, so a lowercase true does not enable the
                        // location update.
                        bool eagForEnabledService = ServiceEnable != null && ServiceEnable.Contains("TRUE");

                        if (SetForcedTutorialNLocValue(olsConnection, msgFilter.SetForcedTutorial, eagFound && eagForEnabledService))
                        {
                            Log.Instance().LogEvent("Migrate", "'Forced Tutorial' set '{0}' for mailbox {1} of machine {2}.", msgFilter.SetForcedTutorial ? "On" : "Off",
                                m_mailboxDetails.MMExtension,
                                olsConnection.LocalHostDomain);
                        }
                        else
                        {
                            Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to set 'Forced Tutorial' {0} for mailbox {1} of machine {2}.",
                                 msgFilter.SetForcedTutorial ? "On" : "Off",
                                 m_mailboxDetails.MMExtension,
                                 olsConnection.LocalHostDomain);
                        }
                    }
                    else
                    {
                        // eagFound is false on this branch, so this call never updates the
                        // location.
                        if (SetForcedTutorialNLocValue(olsConnection, msgFilter.SetForcedTutorial, eagFound))
                        {
                            Log.Instance().LogEvent("Migrate", "'Forced Tutorial' set '{0}' for mailbox {1} of machine {2}.", msgFilter.SetForcedTutorial ? "On" : "Off",
                                m_mailboxDetails.MMExtension,
                                olsConnection.LocalHostDomain);
                        }
                        else
                        {
                            Log.Instance().LogEvent(Severity.Warning, "Migrate", "Failed to set 'Forced Tutorial' {0} for mailbox {1} of machine {2}.",
                                 msgFilter.SetForcedTutorial ? "On" : "Off",
                                 m_mailboxDetails.MMExtension,
                                 olsConnection.LocalHostDomain);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, COM or not, is logged with the web host and returns false; steps
                // completed before it are not undone here.
                DisplayMigrateError(ex.Message, olsConnection.LocalHostDomain);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a single UpdateMailbox call carrying the Tutorial flag. When bUpdateUserLoc is
        /// true and a location ID is found, it also sends four properties that make that location
        /// the current one. The result is that call's return value; the location lookup changes
        /// only which message is logged.
        /// </summary>
        private bool SetForcedTutorialNLocValue(WebInterface olsConnection, bool bSetForcedTutorial, bool bUpdateUserLoc = false)
        {
            bool bResult = true;
            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
            propertyDictionary.Add("Tutorial", bSetForcedTutorial ? "true" : "false");
            string xtAbsenceLocID = "";
            bool isPropUpdated = false;
            if (bUpdateUserLoc)
            {
                // Looked up by MM extension and company; a null or empty result leaves the
                // dictionary holding only Tutorial.
                xtAbsenceLocID = olsConnection.GetLocationID(m_mailboxDetails.MMExtension, m_mailboxDetails.Company);
                if (!string.IsNullOrEmpty(xtAbsenceLocID) && xtAbsenceLocID != "")
                {
                    //Setting current availablity object while adding xtAbsence for preference and Outcalling
                    propertyDictionary.Add("MbxLocFollowCurrent", "1");
                    propertyDictionary.Add("MbxLocCurLocID", xtAbsenceLocID);
                    propertyDictionary.Add("MbxLocCurAvailability", "1");
                    propertyDictionary.Add("MbxLocCurStayOpt", "0");
                    isPropUpdated = true;
                }
            }
            bResult = olsConnection.UpdateMailbox(
                                            m_mailboxDetails.MMExtension,
                                            m_mailboxDetails.Company,
                                            propertyDictionary);

            // There are three log outcomes: location set, location requested but not found, or not
            // requested. The last is written on every call without the flag, including the
            // unmapped-greeting path.
            if (isPropUpdated)
            {
                Log.Instance().LogEvent("Migrate", "'Current Location setting' is updated as 'Extended Absence' and related changes for mailbox {0} of machine {1}.",
                                                        m_mailboxDetails.MMExtension,
                                                        olsConnection.LocalHostDomain);
            }
            else
            {
                if (bUpdateUserLoc)
                {
                    Log.Instance().LogEvent("Migrate", "'Current Location setting' is not updated as location 'Extended Absence' not found for mailbox {0} of machine {1}.",
                                                        m_mailboxDetails.MMExtension,
                                                        olsConnection.LocalHostDomain);
                }
                else
                {
                    Log.Instance().LogEvent("Migrate", "'Current Location setting' is not updated as either 'Extended Absence' greeting not found or EAG not enabled for mailbox {0} of machine {1}.",
                                                        m_mailboxDetails.MMExtension,
                                                        olsConnection.LocalHostDomain);
                }

            }

            return bResult;
        }

        /// <summary>
        /// Checks the name as given, then with .wav appended. On the second try fileName keeps the
        /// appended extension even when that file is also missing; for example, RecordedName
        /// becomes RecordedName.wav.
        /// </summary>
        private bool FindAudioFile(ref string fileName)
        {
            if (!File.Exists(fileName))
            {
                fileName += ".wav";
                return File.Exists(fileName);
            }
            return true;
        }
        /// <summary>
        /// Same pattern as FindAudioFile, appending .vox instead.
        /// </summary>
        private bool FindVoxAudioFile(ref string fileName)
        {
            if (!File.Exists(fileName))
            {
                fileName += ".vox";
                return File.Exists(fileName);
            }
            return true;
        }

        /// <summary>
        /// extension is the mailbox label passed in by the caller, used only in the message.
        /// </summary>
        private void DisplayConversionError(string message,string extension)
        {
            Log.Instance().LogEvent(Severity.Warning, "Conversion",
                            "An error occurred converting greetings for mailbox {0}: {1}.",
                            extension, message);
        }

        private void DisplayUploadError(string message,string machine)
        {
            Log.Instance().LogEvent(Severity.Warning, "Upload",
                            "Failed to upload greetings for mailbox {0} to mailbox {1} of machine {2}: {3}",
                            m_mailboxDetails.AudixExtension,
                            m_mailboxDetails.MMExtension,
                            machine,
                            message);
        }

        private void DisplayMigrateError(string message, string machine)
        {
            Log.Instance().LogEvent(Severity.Warning, "Migrate",
                            "Failed to migrate greetings for mailbox {0} to mailbox {1} of machine {2}: {3}",
                            m_mailboxDetails.AudixExtension,
                            m_mailboxDetails.MMExtension,
                            machine,
                            message);
        }
		/// <summary>
		/// Returns true for interface 1 only above 6.2, or for interface 2 above 6.1; anything else,
		/// including older servers, gives false.
		/// </summary>
		private bool isOptGrtTUI(CommsInterface aamComms, string mailboxNumber)
		{
			/// Support Optional greeting TUI as per COS Assigned
			long tUserInterface = aamComms.GetMailboxActiveTUI(mailboxNumber);
			// The active TUI is fetched before the version checks, so the server is queried even
			// when the version alone would rule out both cases.
			if (aamComms.MMDetails.MmVersion > MM_VERSION.VERSION_6_2 && tUserInterface == 1)
				return true;
			else if (aamComms.MMDetails.MmVersion > MM_VERSION.VERSION_6_1 && tUserInterface == 2)
				return true;
			return false;
		}

		/// <summary>
		/// Copies under the same file name into the target folder, overwriting any existing file,
		/// then resets the copy's attributes.
		/// </summary>
		private void CopyFileToTarget(string sourceFilePath, string targetFolderPath)
		{
			String greetingTargetFilepath =
				System.IO.Path.Combine(targetFolderPath, System.IO.Path.GetFileName(sourceFilePath));
			System.IO.File.Copy(sourceFilePath, greetingTargetFilepath, true);

			/// To fix issue on Linux written file is read only by default,
			/// for which delete in AccessMessages class throws exception 
			System.IO.File.SetAttributes(greetingTargetFilepath, FileAttributes.Normal);
		}
    }
}
