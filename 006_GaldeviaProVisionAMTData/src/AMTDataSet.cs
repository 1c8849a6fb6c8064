/*
 * Migrates announcement records and their wav audio files from a source configuration's table
 * files into a target configuration, keeping its working data in six typed tables. LoadSourceCM
 * fills the Announcement table, LoadAnnZip unpacks the chosen audio zip under the target, and
 * LoadTargetCM reads the target's announcement, media-server and audio-group tables into private
 * collections. GetAnnLocation turns chosen target locations into MediaServerConfiguration rows,
 * which CreatePvnTable and MigrateAnnFile use to write target records, copy and zip audio, and
 * save the target table. Each step reads what earlier ones filled, the Canceled flag stops work
 * between records, and static events carry log lines and progress out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.AMT.Data {
    /// <summary>Represents a strongly typed in-memory cache of data.</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("AMTDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public class AMTDataSet : global::System.Data.DataSet
    {
        /// <summary>
        /// Static, so every AMTDataSet instance raises the same event and one subscriber receives
        /// the log lines of all of them. DoLog raises it with a level word (Info, Warning or Error
        /// in this file) and a message text. A handler added here stays referenced by the class
        /// until it is removed.
        /// </summary>
        public static event LogEventDelegate LogEvent;
        /// <summary>
        /// Also static and shared by all instances; ReportProgress raises it with a null sender, so
        /// handlers cannot tell which dataset reported. The load steps restart the value at 0 for
        /// each phase and end it at 99 or 100, so a listener sees several 0-to-100 runs during one
        /// migration.
        /// </summary>
        public static event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Cancellation and error-handled flags, read and written only through the Canceled and
        /// ExceptionHandled properties, which lock on the dataset instance so another thread can
        /// flip them while a load loop is running.
        /// </summary>
        bool m_bCanceled = false, m_bExceptionHandled = false;

        /// <summary>
        /// Checked at the start of each load step and before each record in the loops; once true,
        /// the running step logs a warning, reports 100 and returns false (or returns early from
        /// CreatePvnTable). Several failure paths set it themselves, so a failed step leaves it set
        /// until a caller clears it.
        /// </summary>
        public bool Canceled
        {
            get
            {
                lock (this)
                {
                    return m_bCanceled;
                }
            }
            set
            {
                lock (this)
                {
                    m_bCanceled = value;

                    // Clearing the cancel flag also clears ExceptionHandled, so resetting for a
                    // new run needs only Canceled = false; setting Canceled to true leaves
                    // ExceptionHandled as it was.
                    if (!m_bCanceled)
                    {
                        m_bExceptionHandled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Inside this class only the Canceled setter touches this flag, clearing it when
        /// cancellation is cleared; what it marks is left to the callers that set and read it.
        /// </summary>
        public bool ExceptionHandled
        {
            get
            {
                lock (this)
                {
                    return m_bExceptionHandled;
                }
            }
            set
            {
                lock (this)
                {
                    m_bExceptionHandled = value;
                }
            }
        }

        /// <summary>
        /// Instance method that raises the static LogEvent, so the message goes to the shared
        /// subscribers and not into this dataset's Log table. With no subscriber the message is
        /// dropped.
        /// </summary>
        public void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }

        /// <summary>
        /// Formats progressInfo with args through string.Format before raising ProgressChanged, so
        /// progressInfo is a composite format string: literal braces in it must be doubled, and a
        /// placeholder without a matching argument throws FormatException. Example:
        /// ReportProgress(40, "Loaded {0} of {1}", 4, 10) sends 40 and "Loaded 4 of 10". Nothing is
        /// formatted when nobody subscribes.
        /// </summary>
        public static void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                string s = string.Format(progressInfo, args);
                ProgressChanged(null, new System.ComponentModel.ProgressChangedEventArgs(progressValue, s));
            }
        }

        /// <summary>
        /// Field id that gets MARK_TO_SEND on each record LoadSourceCM, LoadTargetCM and
        /// CreatePvnTable accept, and that CreatePvnTable leaves out when copying the remaining
        /// source fields, so a new target record carries only the value set for it.
        /// </summary>
        private const int GENERATED_FID = 1;

        // Local table ids
        private MigratedAnnDataTable tableMigratedAnn;
        /// <summary>
        /// These six fields point at the tables inside base.Tables; InitClass creates them and
        /// InitVars re-reads them by table name after cloning, deserializing or removing a table,
        /// so typed properties such as Announcement keep matching the collection.
        /// </summary>
        private AnnouncementDataTable tableAnnouncement;
        private LogDataTable tableLog;
        private SummaryDataTable tableSummary;
        private MediaServerConfigurationDataTable tableMediaServerConfiguration;
        private MultiSortDataTable tableMultiSort;

        /// <summary>
        /// Number of consecutive field ids LoadAudioGrp probes on each audio-group record, starting
        /// at AUDIO_SOURCE_LOC_STARTING_FID; a location held in a field outside that run is not
        /// read.
        /// </summary>
        private const int MAX_AUDIO_GRP_LOC_FID = 377;

        // Local table field ids
        private const int ANN_EXTENSION_FID = -2147090688;
        private const int ANN_NAME_FID = -2147221760;
        private const int ANN_TYPE_FID = 196352;
        private const int ANN_SOURCE_FID = 720640;
        private const int ANN_PORT_FID = -2147156224;

        /// <summary>
        /// Media-server record field ids: the id becomes the key in m_MS_AnnLoc, and the
        /// announcement location field may be absent, in which case an empty string is stored for
        /// that server.
        /// </summary>
        private const int MEDIA_SERVER_ID_FID = 530906881;
        private const int MEDIA_SERVER_ANN_LOC_FID = 531562241;

        /// <summary>
        /// Audio-group number field id and the first id of the run of location fields scanned in
        /// LoadAudioGrp; the run covers ids from this value up to, but not including, this value
        /// plus MAX_AUDIO_GRP_LOC_FID.
        /// </summary>
        private const int AUDIO_GROUP_NO_FID = 1912667904;
        private const int AUDIO_SOURCE_LOC_STARTING_FID = -2146566399;

        /// <summary>
        /// Folder under the target configuration where LoadAnnZip and CreatePvnTable unpack the
        /// audio zip; source wav files are looked up as
        /// SourceAnns\&lt;location&gt;\&lt;name&gt;.wav, and zipAnnouncement deletes the folder
        /// after it packs a namespace folder.
        /// </summary>
        private const string SOURCE_ANN_DIRECTORY = "SourceAnns";

        /// <summary>
        /// Value written into GENERATED_FID on every accepted or newly built announcement record.
        /// </summary>
        private const string MARK_TO_SEND = "n";
        /// <summary>
        /// Prefixes for the placeholder content group name and namespace UUID that
        /// CheckTargetAMSForCompleteData gives a MediaServerConfiguration row left blank; the
        /// media-server value is appended, so server M3 gets ContentGroupName_M3 and
        /// ContentNamespaceUUID_M3.
        /// </summary>
        private const string CONTENT_GROUP_NAME = "ContentGroupName_";
        private const string CONTENT_NS_UUID = "ContentNamespaceUUID_";

        /// <summary>
        /// First migration step: reads the source announcement.tbl and adds one Announcement row
        /// per usable record, returning false on cancel, when the table cannot be opened, or when
        /// no record passes the filters, each of which leaves Canceled set. Records with an empty
        /// extension are skipped silently; those with an empty name, type aux-trk-m, or an empty
        /// location or port are skipped with a warning. Accepted rows are also listed in Summary
        /// under a header block written before any check.
        /// </summary>
        public bool LoadSourceCM(string sSourceCMConfig)
        {
            // The header rows go in before the cancel check, so even a cancelled call leaves the
            // source-config heading and the column titles in Summary.
            AddSummaryRow("Source Config", sSourceCMConfig, "Site Evaluation");
            Summary.Rows.Add("", "", "");
            Summary.Rows.Add("Announcement extension", "Name", "Source/Location");

            // A cancel set before the call stops it here, after the Summary headers but before the
            // Announcement table is cleared.
            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return false;
            }

            // load announcement.tbl from source config
            ReportProgress(0, "Loading source announcement");
            DoLog("Info", "Loading announcement from source config " + sSourceCMConfig);
            string formName = Path.Combine(sSourceCMConfig, "announcement.tbl");
            // Clearing Announcement first makes a repeated call replace the previous load instead
            // of appending to it; Summary is not cleared, so its rows pile up across calls.
            Announcement.Rows.Clear();

            // Passing false means a missing or unreadable file gives null instead of being
            // created, which this method treats as fatal by setting Canceled.
            List<NetTableRecord> recAnn = OpenForm(formName, false);
            if (recAnn == null)
            {
                DoLog("Warning", "Table announcement cannot be opened (either already opened or not there).");
                Canceled = true;
                ReportProgress(100, "Loading announcement failed");
                return false;
            }

            int nLoadedRow = 0;
            foreach (NetTableRecord rec in recAnn)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }

                // The percentage is based on nLoadedRow, the rows accepted so far, not on the
                // records visited, so skipped records do not move it: with 12 records of which 3
                // are accepted it shows 25. An empty record list never enters the loop, so Count
                // is never zero in this division.
                ReportProgress(((nLoadedRow * 100)/recAnn.Count), "Loading announcement Data");

                string sSourceAnnExt = rec.Get(ANN_EXTENSION_FID);
                // A record without an extension is dropped without a log entry and is not counted.
                if (sSourceAnnExt != string.Empty)
                {
                    string sSourceAnnName = rec.Get(ANN_NAME_FID);
                    string sSourceAnnType = rec.Get(ANN_TYPE_FID);
                    string sSourceAnnLoc = rec.Get(ANN_SOURCE_FID);
                    string sSourceAnnPort = rec.Get(ANN_PORT_FID);
                        
                    // The checks run in order and the first that matches skips the record, so a
                    // nameless aux-trk-m record is reported for its empty name, not for its type.
                    if (String.IsNullOrEmpty(sSourceAnnName))
                    {
                        DoLog("Warning", "Announcement record with extension " + sSourceAnnExt + ", cannot be loaded-as name is empty.");
                        continue;
                    }
                    else if(sSourceAnnType == "aux-trk-m")
                    {
                        DoLog("Warning", "Announcement record with extension " + sSourceAnnExt + " and type '"+ sSourceAnnType + "', is not loaded-as there is no audio file associated with it.");
                        continue;
                    }
                    else if (rec.Has(ANN_SOURCE_FID) && (string.IsNullOrEmpty(sSourceAnnLoc)))
                    {
                        DoLog("Warning", "Announcement record with extension " + sSourceAnnExt + ", cannot be loaded-as source(location) is empty.");
                        continue;
                    }
                    else if ((!rec.Has(ANN_SOURCE_FID)) && rec.Has(ANN_PORT_FID) && (string.IsNullOrEmpty(sSourceAnnPort)))
                    {
                        DoLog("Warning", "Announcement record with extension " + sSourceAnnExt + ", cannot be loaded-as port is empty.");
                        continue;
                    }

                    nLoadedRow++;
                    // Marks the record in the list OpenForm returned; this method does not save
                    // that list, so the mark stays in memory.
                    rec.Set(GENERATED_FID, MARK_TO_SEND);

                    // Values follow AnnouncementDataTable's column order: Select starts as "False"
                    // (bool.ToString), the four source columns come from the record, target
                    // extension, name and type start as copies of the source ones, and
                    // TargetAnnLoc starts empty, so a row is not migrated until the caller selects
                    // it and fills a target location.
                    Announcement.Rows.Add(false.ToString(), sSourceAnnExt, sSourceAnnName, sSourceAnnType, sSourceAnnLoc, sSourceAnnExt, sSourceAnnName, sSourceAnnType, string.Empty);
                    Summary.Rows.Add(sSourceAnnExt, sSourceAnnName, sSourceAnnLoc);
                }
            }

            // When every record was filtered out the load counts as failed and Canceled is set, so
            // later steps that check it stop too.
            if (nLoadedRow == 0)
            {
                DoLog("Warning", "Table announcement is empty.");
                Canceled = true;
                ReportProgress(100, "Loading announcement failed");
                return false;
            }
            DoLog("Info", "Loaded " + nLoadedRow + " record/s of announcement from source config.");
            DoLog("Info", "Done");

            ReportProgress(99, "Announcement at source config Loaded");

            Summary.Rows.Add(new object[] { "No. of announcement record/s in source config", nLoadedRow, "" });

            return true;
        }

        /// <summary>
        /// Replaces the SourceAnns folder under the target with the contents of
        /// AMTConfig.Instance.AnnZipPath and checks it: at least one .prop file directly inside
        /// SourceAnns, and at least one .wav file in a subfolder named after one of the
        /// Announcement rows' source locations. It needs LoadSourceCM to have filled Announcement;
        /// with no rows no location matches and the load fails. A failed check deletes the unpacked
        /// folder again; with no zip path configured it does nothing and returns true.
        /// </summary>
        public bool LoadAnnZip(string sTargetCMConfig)
        {
            // load sourse ann files to target configuration
            if (!String.IsNullOrEmpty(AMTConfig.Instance.AnnZipPath))
            {
                DoLog("Info", "Loading Announcement files " + AMTConfig.Instance.AnnZipPath);
                ReportProgress(0, "Loading Announcements files");

                try
                {
                    // Deleting first matters because ExtractToDirectory throws when a file it
                    // would write already exists, so a folder left by an earlier run would make
                    // the extraction fail.
                    if (Directory.Exists(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY)))
                        Directory.Delete(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY), true);
                    System.IO.Compression.ZipFile.ExtractToDirectory(AMTConfig.Instance.AnnZipPath, Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY));
                }
                catch
                {
                    // A failed extraction only logs, sets Canceled and returns false; whatever
                    // part of the folder was written stays on disk.
                    DoLog("Error", "Could not extract Announcement files from selected zip folder.");
                    DoLog("Warning", "Operation stopped.");
                    Canceled = true;
                    ReportProgress(100, "Extracting announcement files failed");
                    return false;
                }

                try
                {
                    // Only the top level of SourceAnns is searched for .prop files, so property
                    // files inside a subfolder of the zip do not satisfy this check.
                    if (Directory.GetFiles(sTargetCMConfig + "\\SourceAnns\\", "*.prop").Length == 0)
                    {
                        DoLog("Error", "No announcement property file found.");
                        Directory.Delete(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY), true);
                        Canceled = true;
                        ReportProgress(100, "Loading announcement files failed");
                        return false;
                    }

                    // Collects each distinct SourceAnnLoc value once, in first-seen order, so the
                    // folder check below runs once per location rather than once per row; location
                    // M1 is looked up as SourceAnns\M1.
                    List<string> sourceAnnLocactions = new List<string>();

                    foreach (AMTDataSet.AnnouncementRow announcementDatarow in Announcement.Rows)
                    {
                        if (!sourceAnnLocactions.Contains(announcementDatarow.SourceAnnLoc.ToString()))
                        {
                            sourceAnnLocactions.Add(announcementDatarow.SourceAnnLoc.ToString());
                        }
                    }

                    int fileFound = 0;
                    foreach (string sourceAnnLocaction in sourceAnnLocactions)
                    {
                        // Each location is expected as a direct subfolder, for example
                        // SourceAnns\M1\. A location without a matching folder is skipped, so
                        // the other locations are still checked.
                        if (Directory.Exists(sTargetCMConfig + "\\SourceAnns\\" + sourceAnnLocaction + "\\") && Directory.GetFiles(sTargetCMConfig + "\\SourceAnns\\" + sourceAnnLocaction + "\\", "*.wav").Length != 0)
                        {
                            fileFound = 1;
                            break;
                        }
                    }

                    // fileFound serves as a flag, 1 meaning some location folder held a .wav file.
                    // When none did, the unpacked folder is removed and Canceled set, so the steps
                    // that check the flag stop as well.
                    if (fileFound == 0)
                    {
                        DoLog("Error", "No announcement wav file found to migrate.");
                        Directory.Delete(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY), true);
                        Canceled = true;
                        ReportProgress(100, "Loading announcement files failed");
                        return false;
                    }

                    ReportProgress(99, "Loaded announcement files");
                    DoLog("Info", "Loaded announcement files");
                    DoLog("Info", "Done");
                }
                catch
                {
                    // Any exception from the checks above, such as an unreadable folder, lands
                    // here; the folder is deleted and false returned, and Canceled is left as it
                    // was.
                    Directory.Delete(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY), true);
                    DoLog("Error", "Error while loading announcement files, please make sure it is in correct format");
                    ReportProgress(100, "Migration Failed!");
                    return false;
                }
            }

            // Reached both on success and when AnnZipPath is empty, so running without an audio
            // zip is not treated as an error.
            return true;
        }

        /// <summary>
        /// Reads the target media-server.tbl into m_MS_AnnLoc, keyed by media-server id with the
        /// announcement location as value, and lists each record in Summary. A missing or
        /// unopenable table is not fatal: a "No media-server record" row is added and true
        /// returned, so later lookups simply find nothing. Only cancellation returns false.
        /// </summary>
        bool LoadMediaServer(string sTargetCMConfig)
        {
            Summary.Rows.Add("", "", "");
            Summary.Rows.Add("Media-server ID", "Announcement Storage Area", "");

            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return false;
            }
            // load media-server.tbl from config
            string formName = Path.Combine(sTargetCMConfig, "media-server.tbl");
            List<NetTableRecord> recMedSvr = OpenForm(formName, false);
            if (recMedSvr == null)
            {
                DoLog("Warning", "Table media-server cannot be opened (either already opened or not there).");
                ReportProgress(100, "Loading media-server failed");
                Summary.Rows.Add(new object[] { "No media-server record", "NA", "" });
                return true;
            }

            int nLoadedRow = 0;
            int nLength = 0;
            foreach (NetTableRecord rec in recMedSvr)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }

                // nLength counts every record visited, unlike LoadSourceCM's counter, so the
                // percentage follows the loop position: the 5th of 20 records reports 4 * 100 / 20
                // = 20.
                int nPercent = ((nLength * 100) / recMedSvr.Count);
                nLength = nLength + 1;
                ReportProgress(nPercent, "Loading media-server data");

                string sMediaServerId = rec.Get(MEDIA_SERVER_ID_FID);
                if (sMediaServerId != string.Empty)
                {
                    string sMediaServerAnnLoc = "";
                    if (rec.Has(MEDIA_SERVER_ANN_LOC_FID))
                        sMediaServerAnnLoc = rec.Get(MEDIA_SERVER_ANN_LOC_FID);
                    
                    // Dictionary.Add throws ArgumentException on an id already present, and
                    // nothing here catches it, so ids must be unique within the table and across
                    // calls on one instance, because the dictionary is not cleared between calls.
                    m_MS_AnnLoc.Add(sMediaServerId, sMediaServerAnnLoc);
                    Summary.Rows.Add(new object[] { sMediaServerId, sMediaServerAnnLoc, "" });
                    nLoadedRow++;
                }
            }

            if (nLoadedRow == 0)
            {
                Summary.Rows.Add(new object[] { "No media-server record", "NA", "" });
            }

            DoLog("Info", "Loaded " + nLoadedRow + " record/s of media-server.");

            return true;
        }

        /// <summary>
        /// Reads the target audio-group.tbl into m_AudioGrpAll: for each record with a group
        /// number, the distinct non-empty values of its location fields in field-id order. A group
        /// without any location is listed in Summary but not stored, so later lookups of it fail
        /// and are logged as not found. A missing table is reported and true returned; only
        /// cancellation returns false.
        /// </summary>
        bool LoadAudioGrp(string sTargetCMConfig)
        {
            Summary.Rows.Add("", "", "");
            Summary.Rows.Add("Audio-group Number", "Media-server", "");

            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return false;
            }
            // load audio-group.tbl from config
            string formName = Path.Combine(sTargetCMConfig, "audio-group.tbl");
            List<NetTableRecord> recAudioGrp = OpenForm(formName, false);
            if (recAudioGrp == null)
            {
                DoLog("Warning", "Table audio-group cannot be opened (either already opened or not there).");
                ReportProgress(100, "Loading audio-group failed");
                Summary.Rows.Add(new object[] { "No audio-group record", "NA", "" });
                return true;
            }

            int nLoadedRow = 0;
            int nLength = 0;

            foreach (NetTableRecord rec in recAudioGrp)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }

                int nPercent = ((nLength * 100) / recAudioGrp.Count);
                nLength = nLength + 1;
                ReportProgress(nPercent, "Loading audio-group data");

                string sAudioGrp = rec.Get(AUDIO_GROUP_NO_FID);
                if (sAudioGrp != string.Empty)
                {
                    List<string> AllAudioSourceLoc = new List<string>();

                    // Probes MAX_AUDIO_GRP_LOC_FID consecutive ids from
                    // AUDIO_SOURCE_LOC_STARTING_FID, calling Has before Get so absent fields are
                    // skipped; adding the count to the negative starting id stays well inside the
                    // int range.
                    int i = AUDIO_SOURCE_LOC_STARTING_FID;
                    for (int j = i; j < (i + MAX_AUDIO_GRP_LOC_FID); j++)
                    {
                        if (rec.Has(j))
                        {
                            string sAnnLocation = rec.Get(j);
                            // Empty values and repeats are dropped, so a group listing M1 in two
                            // fields stores M1 once and shows one Summary row for it.
                            if ((!(sAnnLocation == null || sAnnLocation == string.Empty)) && (!AllAudioSourceLoc.Contains(sAnnLocation)))
                            {
                                AllAudioSourceLoc.Add(sAnnLocation);
                                Summary.Rows.Add(new object[] { sAudioGrp, sAnnLocation, "" });
                            }
                        }
                    }

                    if (AllAudioSourceLoc.Count > 0)
                    {
                        // Like m_MS_AnnLoc.Add, this throws on a group number already stored, so a
                        // repeated group number stops the load with an exception.
                        m_AudioGrpAll.Add(sAudioGrp, AllAudioSourceLoc);
                        nLoadedRow++;
                    }
                    else{
                        Summary.Rows.Add(new object[] { sAudioGrp, "No audio source location", "" });
                        continue;
                    }
                }
            }

            if (nLoadedRow == 0)
            {
                Summary.Rows.Add(new object[] { "No audio-group with audio source location found", "NA", "" });
            }

            DoLog("Info", "Loaded " + nLoadedRow + " record/s of audio-group.");

            return true;
        }

        /// <summary>
        /// Second load step: reads the target announcement.tbl, collecting its extensions in
        /// m_AnnTargetExt, then runs LoadMediaServer and LoadAudioGrp, whose collections
        /// GetAnnLocation, MigrateAnnFile and CreatePvnTable depend on. OpenForm with true creates
        /// an empty target table when it is missing; if even that fails, the method logs and
        /// returns true without loading media servers or audio groups. It returns false only when
        /// cancelled, including inside the two helpers.
        /// </summary>
        public bool LoadTargetCM(string sTargetCMConfig)
        {
            if (Canceled)
            {
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
                return false;
            }

            ReportProgress(0, "Loading target announcement");
            DoLog("Info", "Loading announcement from target config " + sTargetCMConfig);
            // load announcement.tbl from target config
            string formName = Path.Combine(sTargetCMConfig, "announcement.tbl");
            // bCreate true: a missing target announcement table is written as an empty file so
            // that the later save in CreatePvnTable has a table to fill.
            List<NetTableRecord> recAnn = OpenForm(formName, true);
            if (recAnn == null)
            {
                DoLog("Warning", "Announcement table from target config cannot be opened (either already opened or not there).");
                DoLog("Info", "Done");
                ReportProgress(100, "Loading target announcement failed");
                return true;
            }

            int nLoadedRow = 0;
            foreach (NetTableRecord rec in recAnn)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }

                // Here nLoadedRow counts every record visited, including those without an
                // extension, so the logged total is the table's record count rather than the
                // number of extensions collected.
                int nPercent = ((nLoadedRow * 100) / recAnn.Count);
                nLoadedRow = nLoadedRow + 1;
                ReportProgress(nPercent, "Loading target announcement Data");

                string sTargetAnnExt = rec.Get(ANN_EXTENSION_FID);
                if (sTargetAnnExt != string.Empty)
                {
                    // Marks the record in memory only; this list is not saved here, and
                    // CreatePvnTable reopens the file to build the records it writes.
                    rec.Set(GENERATED_FID, MARK_TO_SEND);
                    m_AnnTargetExt.Add(sTargetAnnExt);
                }
            }

            DoLog("Info", "Loaded " + nLoadedRow + " record/s of announcement from target config.");
            DoLog("Info", "Done");
            ReportProgress(100, "Announcement from target configuration loaded");

            Summary.Rows.Add("", "", "");
            AddSummaryRow("Target Config", sTargetCMConfig, "Site Evaluation");

            ReportProgress(0, "Loading media-server");
            DoLog("Info", "Loading media-server from target config " + sTargetCMConfig);

            // The helpers run after the target announcements and in this order; both write to
            // Summary, so the report lists media servers before audio groups, and a cancel inside
            // either returns false from here.
            if (!LoadMediaServer(sTargetCMConfig))
                return false;

            DoLog("Info", "Done");
            ReportProgress(99, "Loaded media-server table");

            ReportProgress(0, "Loading audio-group");
            DoLog("Info", "Loading audio-group from target config " + sTargetCMConfig);

            if (!LoadAudioGrp(sTargetCMConfig))
                return false;

            DoLog("Info", "Done");
            ReportProgress(100, "Loaded audio-group table");

            DoLog("Info", "Click 'Next' to continue... ");

            return true;
        }

        /// <summary>
        /// Extensions already present in the target announcement table, appended by LoadTargetCM;
        /// repeated extensions are kept.
        /// </summary>
        private List<string> m_AnnTargetExt = new List<string>();
        /// <summary>
        /// Media-server id mapped to the announcement location read from media-server.tbl; lookups
        /// strip the M prefix first, so location "M3" finds key "3".
        /// </summary>
        private Dictionary<string, string> m_MS_AnnLoc = new Dictionary<string, string>();
        /// <summary>
        /// Audio-group number mapped to its distinct location strings, filled by LoadAudioGrp from
        /// the target's audio-group table; looked up with the G prefix stripped, for target
        /// locations and also for source locations in CreatePvnTable.
        /// </summary>
        private Dictionary<string, List<string>> m_AudioGrpAll = new Dictionary<string, List<string>>();
        /// <summary>
        /// Media-server location strings, M prefix included, that already have a
        /// MediaServerConfiguration row, so GetAnnLocation adds each one once however many groups
        /// or calls name it.
        /// </summary>
        List<string> m_listAMS = new List<string>();

        /// <summary>
        /// Takes one chosen target location: a G value expands to the M members of that audio
        /// group, an M value stands for itself, and each server not yet in m_listAMS gets a
        /// MediaServerConfiguration row. The row's content group name is the announcement location
        /// from m_MS_AnnLoc and its namespace UUID starts empty, to be filled by the caller or by
        /// CheckTargetAMSForCompleteData. A value with neither prefix, or an unknown group, adds
        /// nothing.
        /// </summary>
        public void GetAnnLocation(string sTarAnnLoc)
        {
            // put all audio media-server/audio-group location of group/s chosen by user to migrate in the dictionary
            if (sTarAnnLoc.StartsWith("G"))
            {
                // Substring(1) drops the prefix, so "G12" looks up group "12" in m_AudioGrpAll.
                string sAudioGrpNo = sTarAnnLoc.Substring(1);
                if (m_AudioGrpAll.ContainsKey(sAudioGrpNo))
                {
                    List<string> AnnLocAG = new List<string>();
                    m_AudioGrpAll.TryGetValue(sAudioGrpNo, out AnnLocAG);

                    foreach (string sAG_AnnLoc in AnnLocAG)
                    {
                        if (!m_listAMS.Contains(sAG_AnnLoc))
                        {
                            // Group members that do not start with M are ignored here, so they get
                            // no MediaServerConfiguration row and MigrateAnnFile later reports
                            // them as not found.
                            if (sAG_AnnLoc.StartsWith("M"))
                            {
                                m_listAMS.Add(sAG_AnnLoc);
                                string sMediaServerNo = sAG_AnnLoc.Substring(1);

                                string sMA_AnnLocAMS = "";
                                // When the id is not in m_MS_AnnLoc, TryGetValue sets
                                // sMA_AnnLocAMS to null, and the row's content group name is then
                                // left at its default, DBNull, which CheckTargetAMSForCompleteData
                                // replaces with a placeholder.
                                m_MS_AnnLoc.TryGetValue(sMediaServerNo, out sMA_AnnLocAMS);
                                MediaServerConfiguration.Rows.Add(sAG_AnnLoc, sMA_AnnLocAMS, "");
                            }
                        }
                    }
                }
            }
            else if ((sTarAnnLoc.StartsWith("M")) && (!m_listAMS.Contains(sTarAnnLoc)))
            {
                // A direct media-server target is recorded once; the same M value given again, or
                // already added through a group, is ignored.
                m_listAMS.Add(sTarAnnLoc);
                string sMediaServerNo = sTarAnnLoc.Substring(1);

                string sMA_AnnLocAMS = "";
                m_MS_AnnLoc.TryGetValue(sMediaServerNo, out sMA_AnnLocAMS);
                MediaServerConfiguration.Rows.Add(sTarAnnLoc, sMA_AnnLocAMS, "");
            }
        }

        /// <summary>
        /// Public wrapper over OpenForm with bCreate false: returns the records of the table file
        /// at sTablePath, or null when it cannot be loaded, without creating a missing file.
        /// </summary>
        public List<NetTableRecord> GetTblRecs(string sTablePath)
        {
            return OpenForm(sTablePath, false);
        }

        /// <summary>
        /// Copies one source wav file into the target storage of an announcement's chosen location
        /// and records the outcome in MigratedAnn. For an M location the matching
        /// MediaServerConfiguration row gives the path sTargetCMConfig\&lt;namespace
        /// UUID&gt;\&lt;content group name&gt;\&lt;target name&gt;.wav; for a G location the file
        /// is copied once per member server in m_AudioGrpAll. Missing folders are created; copy
        /// errors, unknown servers and unknown groups are logged and add a not-migrated row instead
        /// of throwing. A location with neither prefix does nothing.
        /// </summary>
        void MigrateAnnFile(string sSourceAnnFile, string sTarAnnExt, string sTarAnnName, string sTarAnnLoc, string sTargetCMConfig)
        {
            const string NOT_MIGRATE = "File not migrated";

            if (sTarAnnLoc.StartsWith("M"))
            {
                bool bAMSFound = false;
                foreach (MediaServerConfigurationRow msRow in MediaServerConfiguration.Rows)
                {
                    if (msRow.MediaServer.ToString() == sTarAnnLoc)
                    {
                        bAMSFound = true;

                        // A blank name or UUID would become an empty path segment that
                        // Path.Combine skips, putting the file one level higher; CreatePvnTable
                        // runs CheckTargetAMSForCompleteData first, so both are filled by the time
                        // this runs.
                        string sMSContGrpName = ((!msRow.IsContentGrpNameNull()) ? msRow.ContentGrpName.ToString() : "");
                        string sMSContNSUUID = ((!msRow.IsContentNamespaceUUIDNull()) ? msRow.ContentNamespaceUUID.ToString() : "");
                        // Example: config C:\cfg, UUID ContentNamespaceUUID_M3, group
                        // ContentGroupName_M3 and target name Welcome give
                        // C:\cfg\ContentNamespaceUUID_M3\ContentGroupName_M3\Welcome.wav.
                        string sTarAnnFile = Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName, sTarAnnName + ".wav");

                        // The three branches differ only in which folders exist; CreateDirectory
                        // builds every missing level, so both else branches reach the same state
                        // before copying.
                        if (Directory.Exists(Path.Combine(sTargetCMConfig, sMSContNSUUID)))
                        {
                            if (Directory.Exists(Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName)))
                            {
                                try
                                {
                                    // File.Copy without an overwrite flag throws when the target
                                    // file exists, so a second announcement with the same target
                                    // name in the same folder ends in the catch and is reported as
                                    // not migrated, as does an unreadable source.
                                    File.Copy(sSourceAnnFile, sTarAnnFile);
                                    DoLog("Info", "Announcement migrated with target extension " + sTarAnnExt + " and name '" + sTarAnnName + "'.");
                                    AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File migrated");
                                }
                                catch (Exception e)
                                {
                                    DoLog("Error", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file " + sTarAnnName + " due to an error. " + e.Message);
                                    AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File not migrated, due to an error");
                                }
                            }
                            else
                            {
                                // CreateDirectory sits outside the try, so a failure to create the
                                // folder is not reported per announcement but propagates to
                                // CreatePvnTable's handler, which cancels the run.
                                Directory.CreateDirectory(Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName));
                                try
                                {
                                    File.Copy(sSourceAnnFile, sTarAnnFile);
                                    DoLog("Info", "Announcement migrated with target extension " + sTarAnnExt + " and name '" + sTarAnnName + "'.");
                                    AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File migrated");
                                }
                                catch (Exception e)
                                {
                                    DoLog("Error", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file " + sTarAnnName + " due to an error. " + e.Message);
                                    AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File not migrated, due to an error");
                                }
                            }
                        }
                        else
                        {
                            Directory.CreateDirectory(Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName));
                            try
                            {
                                File.Copy(sSourceAnnFile, sTarAnnFile);
                                DoLog("Info", "Announcement migrated with target extension " + sTarAnnExt + " and name '" + sTarAnnName + "'.");
                                AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File migrated");
                            }
                            catch (Exception e)
                            {
                                DoLog("Error", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file " + sTarAnnName + " due to an error. " + e.Message);
                                AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File not migrated, due to an error");
                            }
                        }
                    }
                }

                // Reached when no MediaServerConfiguration row names this location, for example
                // when GetAnnLocation was never given it; CreatePvnTable still writes the
                // announcement record, only without audio.
                if (!bAMSFound)
                {
                    DoLog("Warning", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file as Media Server " + sTarAnnLoc + " details not found.");
                    AddMigratedAnnRow(sTarAnnExt, sTarAnnName, NOT_MIGRATE);
                }
            }
            else if (sTarAnnLoc.StartsWith("G"))
            {
                // For a group target the file goes to every member server that has a
                // MediaServerConfiguration row, and each member without one adds its own
                // not-migrated row.
                List<string> AnnLocList = new List<string>();
                string sTarAudioGrpNo = sTarAnnLoc.Substring(1);

                if (m_AudioGrpAll.ContainsKey(sTarAudioGrpNo))
                {
                    // writeLogI limits the success log and the "File migrated" row to the first
                    // successful copy per announcement; failures are not limited, so a group of
                    // three servers where one copy fails yields one success row and one error row
                    // for the same extension.
                    bool writeLogI = true;

                    m_AudioGrpAll.TryGetValue(sTarAudioGrpNo, out AnnLocList);

                    foreach (string sAG_AnnLoc_M in AnnLocList)
                    {
                        bool bAMSFound = false;

                        foreach (MediaServerConfigurationRow msRow in MediaServerConfiguration.Rows)
                        {
                            // Members are matched with their M prefix, the form in which both
                            // m_AudioGrpAll and the MediaServer column hold them.
                            if (msRow.MediaServer.ToString() == sAG_AnnLoc_M)
                            {
                                bAMSFound = true;

                                string sMSContGrpName = ((!msRow.IsContentGrpNameNull()) ? msRow.ContentGrpName.ToString() : "");
                                string sMSContNSUUID = ((!msRow.IsContentNamespaceUUIDNull()) ? msRow.ContentNamespaceUUID.ToString() : "");
                                string sTarAnnFile = Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName, sTarAnnName + ".wav");

                                if (Directory.Exists(Path.Combine(sTargetCMConfig, sMSContNSUUID)))
                                {
                                    if (Directory.Exists(Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName)))
                                    {
                                        try
                                        {
                                            File.Copy(sSourceAnnFile, sTarAnnFile);
                                            if (writeLogI)
                                            {
                                                DoLog("Info", "Announcement migrated with target extension " + sTarAnnExt + " and name '" + sTarAnnName + "'.");
                                                AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File migrated");
                                                writeLogI = false;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            DoLog("Error", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file " + sTarAnnName + " due to an error. " + e.Message);
                                            AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File not migrated, due to an error");
                                        }
                                    }
                                    else
                                    {
                                        Directory.CreateDirectory(Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName));
                                        try
                                        {
                                            File.Copy(sSourceAnnFile, sTarAnnFile);
                                            if (writeLogI)
                                            {
                                                DoLog("Info", "Announcement migrated with target extension " + sTarAnnExt + " and name '" + sTarAnnName + "'.");
                                                AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File migrated");
                                                writeLogI = false;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            DoLog("Error", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file " + sTarAnnName + " due to an error. " + e.Message);
                                            AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File not migrated, due to an error");
                                        }
                                    }
                                }
                                else
                                {
                                    Directory.CreateDirectory(Path.Combine(sTargetCMConfig, sMSContNSUUID, sMSContGrpName));
                                    try
                                    {
                                        File.Copy(sSourceAnnFile, sTarAnnFile);
                                        if (writeLogI)
                                        {
                                            DoLog("Info", "Announcement migrated with target extension " + sTarAnnExt + " and name '" + sTarAnnName + "'.");
                                            AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File migrated");
                                            writeLogI = false;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        DoLog("Error", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file " + sTarAnnName + " due to an error. " + e.Message);
                                        AddMigratedAnnRow(sTarAnnExt, sTarAnnName, "File not migrated, due to an error");
                                    }
                                }
                            }
                        }

                        if (!bAMSFound)
                        {
                            DoLog("Warning", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file as Media Server " + sAG_AnnLoc_M + " details not found for audio-group " + sTarAnnLoc + ".");
                            AddMigratedAnnRow(sTarAnnExt, sTarAnnName, NOT_MIGRATE);
                        }
                    }
                }
                else
                {
                    // A group missing from m_AudioGrpAll, because the target audio-group table
                    // lacked it or gave it no location, still gets its announcement record; only
                    // the audio is dropped.
                    DoLog("Warning", "Announcement record migrated with target extension " + sTarAnnExt + " without audio file as Audio group details for " + sTarAnnLoc + " not found.");
                    AddMigratedAnnRow(sTarAnnExt, sTarAnnName, NOT_MIGRATE);
                }
            }
        }

        /// <summary>
        /// Packs each distinct, non-empty namespace UUID folder named in MediaServerConfiguration
        /// into &lt;UUID&gt;.zip beside it, replacing an older zip of that name, then deletes the
        /// folder and the SourceAnns working folder. A UUID whose folder does not exist is skipped,
        /// and a failure for one UUID is logged while the rest are still tried. It must run after
        /// every copy, since the folders it deletes are where MigrateAnnFile wrote the files.
        /// </summary>
        private void zipAnnouncement(string sTargetCMConfig)
        {
            List<string> contentGrpUUlist = new List<string>();
            foreach (MediaServerConfigurationRow msRow in MediaServerConfiguration.Rows)
            {
                string sMSContNSUUID = ((!msRow.IsContentNamespaceUUIDNull()) ? msRow.ContentNamespaceUUID.ToString() : "");

                // contentGrpUUlist keeps a UUID shared by several servers from being zipped twice;
                // by the second time its folder would already be deleted.
                if ((!string.IsNullOrEmpty(sMSContNSUUID)) && (!contentGrpUUlist.Contains(sMSContNSUUID)))
                {
                    if (Directory.Exists(Path.Combine(sTargetCMConfig, sMSContNSUUID)))
                    {
                        contentGrpUUlist.Add(sMSContNSUUID);
                        string sMSContNSUUIDzip = sMSContNSUUID + ".zip";
                        try
                        {
                            // CreateFromDirectory throws when the destination file exists, so a
                            // zip from an earlier run is removed first.
                            if (File.Exists(Path.Combine(sTargetCMConfig, sMSContNSUUIDzip)))
                                File.Delete(Path.Combine(sTargetCMConfig, sMSContNSUUIDzip));

                            System.IO.Compression.ZipFile.CreateFromDirectory(Path.Combine(sTargetCMConfig, sMSContNSUUID), Path.Combine(sTargetCMConfig, sMSContNSUUIDzip));
                            Directory.Delete(Path.Combine(sTargetCMConfig, sMSContNSUUID), true);
                            // SourceAnns goes after the first successful zip; later iterations
                            // find it gone and skip this delete.
                            if (Directory.Exists(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY)))
                                Directory.Delete(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY), true);
                        }
                        catch (Exception ex)
                        {
                            // The error is only logged: CreatePvnTable goes on to write the
                            // media-server summary and Canceled is not set.
                            DoLog("Error", "Error occured while creating zip ."+ ex.Message);   
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills blank content group names and namespace UUIDs of MediaServerConfiguration rows
        /// with placeholders built from the server value, so MigrateAnnFile's paths, the zip names
        /// and the final Summary rows all have values. A column counts as blank when it is DBNull
        /// or an empty string; values already filled in are kept. One warning is logged if any row
        /// was changed.
        /// </summary>
        void CheckTargetAMSForCompleteData()
        {
            bool bUpdatedSVCfgTbl = false;

            foreach (MediaServerConfigurationRow msRow in MediaServerConfiguration.Rows)
            {
                string sMediaServer = msRow.MediaServer.ToString();
                string sMSContGrpName = ((!msRow.IsContentGrpNameNull()) ? msRow.ContentGrpName.ToString() : "");
                string sMSContNSUUID = ((!msRow.IsContentNamespaceUUIDNull()) ? msRow.ContentNamespaceUUID.ToString() : "");

                if (sMSContGrpName == "")
                {
                    // Example: server M2 without a group name becomes ContentGroupName_M2, so its
                    // files are copied into <UUID>\ContentGroupName_M2.
                    msRow.ContentGrpName = CONTENT_GROUP_NAME + sMediaServer;
                    bUpdatedSVCfgTbl = true;
                }

                if (sMSContNSUUID == "")
                {
                    msRow.ContentNamespaceUUID = CONTENT_NS_UUID + sMediaServer;
                    bUpdatedSVCfgTbl = true;
                }
            }

            if (bUpdatedSVCfgTbl)
                DoLog("Warning", "Mandatory information about Content Group Name/ Content Namespace UUID is missing about Target AMS so adding temporary data...");
        }

        /// <summary>
        /// Final step: for each Announcement row whose Select is "True" and that has a target
        /// extension, name and an M or G location, builds a target record from the matching source
        /// record plus the target values, migrates its wav file and adds it to the target list,
        /// which is saved once at the end. AMTConfig.Instance.Replace decides how existing target
        /// records are treated: DeleteAll drops them, AddIfNotDefined skips clashing extensions,
        /// ReplaceExisiting removes the clashing record. Any exception sets Canceled and is logged
        /// instead of propagating.
        /// </summary>
        public void CreatePvnTable(string sTargetCMConfig, string sSourceCMConfig)
        {
            try
            {
                // Summary headings go first; CheckTargetAMSForCompleteData then fills blank
                // media-server columns, which has to happen before any file is copied because the
                // copy paths and zip names are built from those columns.
                Summary.Rows.Add("", "", "");
                AddSummaryRow("Target Config", sTargetCMConfig, "Site Evaluation");
                Summary.Rows.Add("", "", "");

                // check Target AMSs
                CheckTargetAMSForCompleteData();


                // Load Source Announcement
                ReportProgress(0, "Loading source announcement");
                DoLog("Info", "Loading announcement from " + sSourceCMConfig);
                Summary.Rows.Add("Announcement Extension", "Name", "Location/Source");

                // open recAnn from source config
                string sSourceFormName = Path.Combine(sSourceCMConfig, "announcement.tbl");
                // The source table is reopened rather than reusing LoadSourceCM's list, so records
                // come from the file's current contents, including those LoadSourceCM filtered
                // out; the selected Announcement rows decide which of them are used.
                List<NetTableRecord> sourceAnnouncementRecords = OpenForm(sSourceFormName, false);
                if (sourceAnnouncementRecords == null)
                {
                    DoLog("Error", "Source announcement table cannot be opened.");
                    DoLog("Info", "Failed");
                    ReportProgress(100, "Migration Failed!");
                    return;
                }
                DoLog("Info", "Source announcement table loaded");
                ReportProgress(99, "");

                // Load Target Announcement
                ReportProgress(0, "Loading target announcement table");
                string sTargetFormName = Path.Combine(sTargetCMConfig, "announcement.tbl");
                // bCreate true: a missing target table is created empty so the migration fills a
                // new one.
                List<NetTableRecord> targetAnnouncementRecords = OpenForm(sTargetFormName, true);
                if (targetAnnouncementRecords == null)
                {
                    DoLog("Error", "Target announcement table cannot be opened.");
                    DoLog("Info", "Failed");
                    ReportProgress(100, "Migration Failed!");
                    return;
                }

                //Remove all if replace is used                
                if (targetAnnouncementRecords.Count > 0 && AMTConfig.Instance.Replace == AMTConfig.REPLACE.DeleteAll)
                {
                    // Clearing the in-memory list is enough to drop the old records, since this
                    // list is what SaveForm writes at the end; a run cancelled before then leaves
                    // the file untouched.
                    targetAnnouncementRecords.Clear();
                    DoLog("Warning", "All existing announcements from target config have been removed.");
                }


                DoLog("Info", "Target announcement table loaded");
                ReportProgress(99, "");

                //Extract Audio announcements in target directory, unless already present
                if (!Directory.Exists(Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY)))
                {
                    // Extraction happens only when LoadAnnZip left no SourceAnns folder; a failure
                    // is logged but the loop still runs, and announcements then migrate without
                    // audio.
                    try
                    {
                        System.IO.Compression.ZipFile.ExtractToDirectory(AMTConfig.Instance.AnnZipPath, Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY));
                    }
                    catch
                    {
                        DoLog("Error", "Could not extract Announcement files from selected zip folder.");
                    }
                }
                ReportProgress(5, "Processing announcements");
                DoLog("Info", "Processing announcements");

                int announcementRecordProcessedCounter = 0;
                int totalAnouncementrecordmigrated = 0;

                foreach (AMTDataSet.AnnouncementRow announcementDatarow in Announcement.Rows)
                {
                    if (Canceled)
                    {
                        DoLog("Warning", "Operation Canceled");
                        ReportProgress(100, "Operation Canceled");
                        return;
                    }

                    // The percentage counts every row visited, selected or not: the 30th of 60
                    // rows reports 29 * 100 / 60 = 48. Inside the loop Rows.Count is at least 1,
                    // so the division cannot see zero.
                    int nPercent = ((announcementRecordProcessedCounter * 100) / Announcement.Rows.Count);
                    announcementRecordProcessedCounter = announcementRecordProcessedCounter + 1;
                    ReportProgress(nPercent, "Processing announcements");

                    // Select holds bool.ToString() text, so the comparison is case-sensitive:
                    // "True" selects the row, "true" does not.
                    if (announcementDatarow.Select.ToString().Equals("True"))
                    {
                        string targetExtension = ((!announcementDatarow.IsTargetAnnExtNull()) ? announcementDatarow.TargetAnnExt.ToString() : "");
                        string targetAnnouncementName = ((!announcementDatarow.IsTargetAnnNameNull()) ? announcementDatarow.TargetAnnName.ToString() : "");
                        string targetAnnType = ((!announcementDatarow.IsTargetAnnTypeNull()) ? announcementDatarow.TargetAnnType.ToString() : "");
                        string targetAnnLocation = ((!announcementDatarow.IsTargetAnnLocNull()) ? announcementDatarow.TargetAnnLoc.ToString() : "");

                        string sourceAnnExt = announcementDatarow.SourceAnnExt.ToString();
                        string sourceAnnName = announcementDatarow.SourceAnnName.ToString();
                        string sourceAnnLoc = announcementDatarow.SourceAnnLoc.ToString();

                        // A selected row missing its target location, extension or name is passed
                        // over without a log entry.
                        if (!(string.IsNullOrEmpty(targetAnnLocation) || string.IsNullOrEmpty(targetExtension) || string.IsNullOrEmpty(targetAnnouncementName)))
                        {
                            // Only locations starting with M (one media server) or G (an audio
                            // group) are handled; any other value is logged and the row skipped.
                            if (targetAnnLocation.StartsWith("M") || targetAnnLocation.StartsWith("G"))
                            {
                                bool writeTable = true;
                                //Replace in table case
                                if (AMTConfig.Instance.Replace == AMTConfig.REPLACE.AddIfNotDefined || AMTConfig.Instance.Replace == AMTConfig.REPLACE.ReplaceExisiting)
                                {
                                    // Looks for a target record with the same extension, and the
                                    // first match decides: AddIfNotDefined skips the selected row
                                    // and keeps the existing record, ReplaceExisiting removes the
                                    // existing record and the new one is appended at the end, so
                                    // replacing moves the record's position in the saved table.
                                    // Records appended earlier in this loop are searched too, so
                                    // if two selected rows share target extension 4001,
                                    // AddIfNotDefined keeps the first one's record and
                                    // ReplaceExisiting keeps the second's.
                                    for (int i = 0; i < targetAnnouncementRecords.Count; i++)
                                    {
                                        if (targetAnnouncementRecords[i].Get(ANN_EXTENSION_FID) == targetExtension)
                                        {
                                            if (AMTConfig.Instance.Replace == AMTConfig.REPLACE.AddIfNotDefined)
                                            {
                                                DoLog("Warning", "Record announcement " + sourceAnnExt + " skipped as target extension " + targetExtension + " already present at target config.");
                                                writeTable = false;
                                                break;
                                            }
                                            else
                                            {
                                                DoLog("Warning", "Record announcement " + sourceAnnExt + " with target extension " + targetExtension + " replaced.");
                                                // as we got data on same location from source table so no need to merge with existing row
                                                targetAnnouncementRecords.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (writeTable)
                                {
                                    // Counted as soon as the row is to be written; this total is
                                    // what decides below whether zipAnnouncement runs.
                                    totalAnouncementrecordmigrated = totalAnouncementrecordmigrated + 1;
                                    {
                                        for (int j = 0; j < sourceAnnouncementRecords.Count; j++)
                                        {
                                            NetTableRecord sourceRec = sourceAnnouncementRecords[j];
                                            // Source records are matched on the row's source
                                            // extension; the first match is used and the break at
                                            // the end of this block stops the search.
                                            if (sourceRec.Get(ANN_EXTENSION_FID) == sourceAnnExt)
                                            {
                                                // The new record starts with the four target values,
                                                // then takes every other source field as is, so
                                                // fields this tool does not edit carry over
                                                // unchanged from source to target.
                                                NetTableRecord targetRecord = new NetTableRecord();

                                                targetRecord.Set(ANN_EXTENSION_FID, targetExtension);
                                                targetRecord.Set(ANN_NAME_FID, targetAnnouncementName);
                                                targetRecord.Set(ANN_TYPE_FID, targetAnnType);
                                                targetRecord.Set(ANN_SOURCE_FID, targetAnnLocation);

                                                // With an empty type the expression is 0 and no
                                                // warning is logged; otherwise Array.IndexOf gives
                                                // -1 for a type not listed in AMTConfig.ANN_TYPE.
                                                // The warning does not stop the record from being
                                                // written.
                                                if ((string.IsNullOrEmpty(targetAnnType) ? 0 : Array.IndexOf(AMTConfig.ANN_TYPE, targetAnnType)) < 0)
                                                    DoLog("Warning", "Announcement type " + targetAnnType + " is not one of the expected values for extension "+targetExtension);

                                                //adding remaining fields
                                                foreach (int remainFields in sourceRec.Keys())
                                                {
                                                    // GENERATED_FID is excluded along with the four set
                                                    // above, so the copy neither overwrites the target
                                                    // values nor carries the source record's mark; the
                                                    // mark is set anew before the record is added.
                                                    if ((remainFields != ANN_EXTENSION_FID) && (remainFields != ANN_NAME_FID) && (remainFields != ANN_TYPE_FID) && (remainFields != ANN_SOURCE_FID) && (remainFields != GENERATED_FID))
                                                        targetRecord.Set(remainFields, sourceRec.Get(remainFields));
                                                }

                                                Summary.Rows.Add(new object[] { targetExtension, targetAnnouncementName, targetAnnLocation });

                                                //Migrate File
                                                bool bFileFound = false;
                                                // Finds the source wav by the source name, not the
                                                // target name: an M or other location is a single
                                                // folder under SourceAnns, while a G location is
                                                // tried member by member in m_AudioGrpAll order
                                                // until a file exists. That group lookup uses the
                                                // table LoadAudioGrp read from the target
                                                // configuration.
                                                string sAnnfile = "";

                                                if (sourceAnnLoc.StartsWith("G"))
                                                {
                                                    // Ann at audio-group location
                                                    string sSourceAudioGrpNo = sourceAnnLoc.Substring(1);
                                                    if (m_AudioGrpAll.ContainsKey(sSourceAudioGrpNo))
                                                    {
                                                        List<string> sourceAudioGrpLocaion = new List<string>();
                                                        m_AudioGrpAll.TryGetValue(sSourceAudioGrpNo, out sourceAudioGrpLocaion);

                                                        foreach (string sSourceAnnLoc_A in sourceAudioGrpLocaion)
                                                        {
                                                            // Example: source location G7 with members M1 and M2
                                                            // and name Welcome checks SourceAnns\M1\Welcome.wav
                                                            // first, then SourceAnns\M2\Welcome.wav.
                                                            sAnnfile = Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY, sSourceAnnLoc_A, sourceAnnName + ".wav");
                                                            bFileFound = File.Exists(sAnnfile);
                                                            if (bFileFound)
                                                                break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Ann at media-server location
                                                    sAnnfile = Path.Combine(sTargetCMConfig, SOURCE_ANN_DIRECTORY, sourceAnnLoc, sourceAnnName + ".wav");
                                                    bFileFound = File.Exists(sAnnfile);
                                                }

                                                // A missing source file does not stop the record: it
                                                // is still added to the target table, with a
                                                // MigratedAnn row saying the audio was not
                                                // available.
                                                if (bFileFound)
                                                    MigrateAnnFile(sAnnfile, targetExtension, targetAnnouncementName, targetAnnLocation, sTargetCMConfig);
                                                else
                                                {
                                                    DoLog("Warning", "Announcement record migrated with target extension " + targetExtension + " without audio file, as source file with name '" + sourceAnnName + "' does not exist at source location " + sourceAnnLoc + ".");
                                                    AddMigratedAnnRow(targetExtension, targetAnnouncementName, "File not migrated, as audio file at source location not available");
                                                }

                                                // Marked like the records the load steps accept,
                                                // then appended; nothing reaches the file until
                                                // SaveForm below.
                                                targetRecord.Set(GENERATED_FID, MARK_TO_SEND);
                                                targetAnnouncementRecords.Add(targetRecord);

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DoLog("Warning", "Announcement " + sourceAnnExt + " not migrated as no proper target location (AMS) added.");
                            }
                        }
                    }
                }

                ReportProgress(0, "");
                // The whole list, existing records kept or cleared plus the new ones, is written
                // in one call; a failure here throws into the catch below, which cancels the run
                // before any zipping.
                BaseDevice.SaveForm(targetAnnouncementRecords, sTargetFormName);
                DoLog("Info", "Total announcement record/s migrated are " + totalAnouncementrecordmigrated + " out of " + sourceAnnouncementRecords.Count + " with or without audio file.");

                // Zipping is skipped when nothing was written, so an empty run leaves SourceAnns
                // and any copy folders in place.
                if (totalAnouncementrecordmigrated > 0)
                    zipAnnouncement(sTargetCMConfig);

                Summary.Rows.Add("", "", "");
                AddSummaryRow("Media server details", "", "Final ");
                Summary.Rows.Add("Media server", "Content Group Name", "Content Namespace UUID");
                // Reads MediaServer, ContentGrpName and ContentNamespaceUUID through the typed
                // getters, which throw on DBNull; CheckTargetAMSForCompleteData has filled the
                // last two, and any exception would land in the catch below.
                foreach (MediaServerConfigurationRow msRow in MediaServerConfiguration.Rows)
                {
                    Summary.Rows.Add(msRow.MediaServer, msRow.ContentGrpName, msRow.ContentNamespaceUUID);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends the migration here: Canceled is set so
                // the caller's next step stops, and the message is logged, not rethrown. Records
                // not yet saved are not written, while files already copied stay on disk.
                Canceled = true;
                DoLog("Error", ex.Message);
                DoLog("Warning", "Operation Canceled");
                ReportProgress(100, "Operation Canceled");
            }
        }

        /// <summary>
        /// Closes the report with the MigratedAnn row count and reports 100. The count is of
        /// MigratedAnn rows whatever their AudioFile text says, and a group announcement whose
        /// copies partly failed contributes more than one row.
        /// </summary>
        public void CompleteMigrationReport()
        {
            Summary.Rows.Add("", "", "");
            Summary.AddSummaryRow("Number of Announcements migrated", MigratedAnn.Rows.Count.ToString(), "");
            DoLog("Info", "Done");
            ReportProgress(100, "Migration complete!");
        }

        /// <summary>
        /// Loads a table file through BaseDevice.LoadForm. When loading throws and bCreate is true,
        /// it saves an empty record list to formName to create the file and returns that empty
        /// list; when bCreate is false, or the save also throws, it returns null. Callers therefore
        /// read null as "cannot be opened" and an empty list as a table without records.
        /// </summary>
        List<NetTableRecord> OpenForm(string formName, bool bCreate)
        {
            List<NetTableRecord> recData = new List<NetTableRecord>();

            try
            {
                recData = BaseDevice.LoadForm(formName);
            }
            catch
            {
                // recData is still the empty list made above, because LoadForm threw before the
                // assignment.
                if (bCreate)
                {
                    try
                    {
                        BaseDevice.SaveForm(recData, formName);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                    return null;
            }

            return recData;
        }

        /// <summary>
        /// Quotes a value for a CSV line: a value without a comma comes back unchanged even if it
        /// holds quotes, while a value with a comma is wrapped in quotes with each inner quote
        /// doubled. Example: a,"b" becomes "a,""b""". A null sField throws at the first Contains.
        /// </summary>
        public string GetCsvField(string sField)
        {
            if (sField.Contains(','))
            {
                string sResultField = sField;

                if (sField.Contains('"'))
                {
                    sResultField = "";
                    foreach (char ch in sField)
                    {
                        // Appending each character and then one more quote after every quote
                        // doubles the quotes while keeping the order of the other characters.
                        sResultField += ch;

                        if (ch == '"')
                            sResultField += "\"";
                    }
                }

                return "\"" + sResultField + "\"";
            }

            return sField;
        }
        /// <summary>
        /// The one place where migration outcomes reach MigratedAnn; each call adds a row, so one
        /// announcement can have several.
        /// </summary>
        private void AddMigratedAnnRow(string sExt, string sName, string sMigrated)
        {
           MigratedAnn.AddMigratedAnnRow(sExt, sName, sMigrated);
        }

        /// <summary>
        /// Logs which report the item goes to, then adds it to Summary with an empty third column;
        /// sReportName appears only in the log text, and sItemName is trimmed for the log but
        /// stored as given.
        /// </summary>
        private void AddSummaryRow(string sItemName, string sItemValue, string sReportName)
        {
            DoLog("Info", "Adding " + sItemName.Trim() + " to " + sReportName + " Report");
            Summary.AddSummaryRow(sItemName, sItemValue, "");
        }

        /// <summary>
        /// Backing field for the SchemaSerializationMode override; with IncludeSchema the
        /// serialized form carries the schema, which the deserializing constructor and
        /// ReadXmlSerializable use to rebuild the typed tables.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;

        /// <summary>
        /// BeginInit and EndInit bracket InitClass so the six tables are added as one
        /// initialization. The handler is attached after the tables exist, so creating them does
        /// not call SchemaChanged; only later removals rebind the fields.
        /// </summary>
        public AMTDataSet()
        {
            this.BeginInit();
            this.InitClass();
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }

        /// <summary>
        /// Deserialization constructor: base(info, context, false) restores without building a
        /// schema, and the two branches below decide how the typed fields are restored.
        /// </summary>
        protected AMTDataSet(SerializationInfo info, StreamingContext context) : base(info, context, false)
        {
            // Binary format: the base has rebuilt the tables as their typed classes, whose own
            // serialization constructors bind their columns, so InitVars(false) only re-reads the
            // table fields.
            if (this.IsBinarySerialized(info, context))
            {
                this.InitVars(false);
                CollectionChangeEventHandler schemaChangedHandler1 = new CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = (string)info.GetValue("XmlSchema", typeof(string));
            // XML format: the schema string is read with DTD processing prohibited, so a schema
            // containing a DTD makes reading throw. With IncludeSchema it goes through a plain
            // DataSet and LoadTypedTables wraps the known tables; otherwise the schema is read
            // straight into this instance.
            if (this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)
            {
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)) { DtdProcessing = DtdProcessing.Prohibit });
                this.LoadTypedTables(ds);
            }
            else
            {
                this.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)) { DtdProcessing = DtdProcessing.Prohibit });
            }
            // Loads the serialized rows into the tables set up above; the handler is attached only
            // afterwards, so the load does not call InitVars.
            this.GetSerializationData(info, context);
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Typed access to the tables; Browsable(false) hides them from the property grid and
        /// DesignerSerializationVisibility.Content has designers serialize the table contents
        /// rather than the reference. InitVars rebinds the fields behind these properties, so a
        /// property reads null after its table is removed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LogDataTable Log
        {
            get { return this.tableLog; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SummaryDataTable Summary
        {
            get { return this.tableSummary; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MultiSortDataTable MultiSort
        {
            get { return this.tableMultiSort; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MigratedAnnDataTable MigratedAnn
        {
            get { return this.tableMigratedAnn; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AnnouncementDataTable Announcement
        {
            get { return this.tableAnnouncement; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MediaServerConfigurationDataTable MediaServerConfiguration
        {
            get { return this.tableMediaServerConfiguration; }
        }

        /// <summary>
        /// Browsable and visible so the mode can be set at design time; Clone copies it to the
        /// clone explicitly.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override SchemaSerializationMode SchemaSerializationMode
        {
            get { return this._schemaSerializationMode; }
            set { this._schemaSerializationMode = value; }
        }

        /// <summary>
        /// Redeclared only to mark it Hidden for designer serialization; it returns base.Tables
        /// unchanged, as Relations below returns base.Relations.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables
        {
            get { return base.Tables; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations
        {
            get { return base.Relations; }
        }

        /// <summary>
        /// Rebuilds the six typed tables the same way as the constructor, but without attaching the
        /// schema-change handler.
        /// </summary>
        protected override void InitializeDerivedDataSet()
        {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// After base.Clone copies the schema, InitVars rebinds the table and column fields to the
        /// clone's own tables, and the serialization mode is copied over explicitly.
        /// </summary>
        public override DataSet Clone()
        {
            AMTDataSet cln = (AMTDataSet)base.Clone();
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }

        /// <summary>
        /// Tells designer serialization to skip the Tables collection; ShouldSerializeRelations
        /// below does the same for Relations.
        /// </summary>
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        /// <summary>
        /// XML reading entry point: with IncludeSchema it resets this instance and rebuilds the
        /// typed tables from a plain DataSet read from the stream; otherwise it reads straight into
        /// the existing typed tables and rebinds the fields.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader)
        {
            if (this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)
            {
                this.Reset();
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                this.LoadTypedTables(ds);
            }
            else
            {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        /// <summary>
        /// Adds a typed table for each of the six known names present in ds; each starts with ds's
        /// table properties but no columns, the Merge below adds columns and rows, and InitVars
        /// then binds the column fields. Tables of ds with other names arrive through Merge as
        /// plain DataTables. Dataset-level properties are copied before the merge.
        /// </summary>
        private void LoadTypedTables(DataSet ds)
        {
            if (ds.Tables["Log"] != null)
                base.Tables.Add(new LogDataTable(ds.Tables["Log"]));
            if (ds.Tables["Summary"] != null)
                base.Tables.Add(new SummaryDataTable(ds.Tables["Summary"]));
            if (ds.Tables["MultiSort"] != null)
                base.Tables.Add(new MultiSortDataTable(ds.Tables["MultiSort"]));
            if (ds.Tables["MigratedAnn"] != null)
                base.Tables.Add(new MigratedAnnDataTable(ds.Tables["MigratedAnn"]));
            if (ds.Tables["Announcement"] != null)
                base.Tables.Add(new AnnouncementDataTable(ds.Tables["Announcement"]));
            if (ds.Tables["MediaServerConfiguration"] != null)
                base.Tables.Add(new MediaServerConfigurationDataTable(ds.Tables["MediaServerConfiguration"]));
            this.DataSetName = ds.DataSetName;
            this.Prefix = ds.Prefix;
            this.Namespace = ds.Namespace;
            this.Locale = ds.Locale;
            this.CaseSensitive = ds.CaseSensitive;
            this.EnforceConstraints = ds.EnforceConstraints;
            // preserveChanges false with MissingSchemaAction.Add: the empty typed tables receive
            // ds's columns and rows, and any other tables of ds are added whole.
            this.Merge(ds, false, MissingSchemaAction.Add);
            this.InitVars();
        }

        /// <summary>
        /// Writes this instance's schema into a memory stream and reads it back as an XmlSchema;
        /// GetTypedDataSetSchema and CreateTypedTableSchema use it to register the dataset's schema
        /// in a schema set.
        /// </summary>
        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream stream = new MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return XmlSchema.Read(new XmlTextReader(stream), null);
        }

        /// <summary>
        /// Rebinds the table fields and, through each table's own InitVars, their column fields.
        /// </summary>
        internal void InitVars()
        {
            this.InitVars(true);
        }

        /// <summary>
        /// Reads each table field back from base.Tables by name, so a missing table leaves its
        /// field null; with initTable true it also rebinds that table's column fields. A table
        /// stored under one of these names must be of the matching typed class, or the cast throws
        /// InvalidCastException.
        /// </summary>
        internal void InitVars(bool initTable)
        {
            this.tableLog = (LogDataTable)base.Tables["Log"];
            if (initTable && this.tableLog != null)
                this.tableLog.InitVars();
            this.tableSummary = (SummaryDataTable)base.Tables["Summary"];
            if (initTable && this.tableSummary != null)
                this.tableSummary.InitVars();
            this.tableMultiSort = (MultiSortDataTable)base.Tables["MultiSort"];
            if (initTable && this.tableMultiSort != null)
                this.tableMultiSort.InitVars();
            this.tableMigratedAnn = (MigratedAnnDataTable)base.Tables["MigratedAnn"];
            if (initTable && this.tableMigratedAnn != null)
                this.tableMigratedAnn.InitVars();
            this.tableAnnouncement = (AnnouncementDataTable)base.Tables["Announcement"];
            if (initTable && this.tableAnnouncement != null)
                this.tableAnnouncement.InitVars();
            this.tableMediaServerConfiguration = (MediaServerConfigurationDataTable)base.Tables["MediaServerConfiguration"];
            if (initTable && this.tableMediaServerConfiguration != null)
                this.tableMediaServerConfiguration.InitVars();
        }

        /// <summary>
        /// Sets the dataset name, namespace and flags, then creates the six tables in a fixed order
        /// with constraints enforced; the namespace set here is also the one GetTypedDataSetSchema
        /// places on its any element.
        /// </summary>
        private void InitClass()
        {
            this.DataSetName = "AMTDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/AMTDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            this.tableLog = new LogDataTable();
            base.Tables.Add(this.tableLog);
            this.tableSummary = new SummaryDataTable();
            base.Tables.Add(this.tableSummary);
            this.tableMultiSort = new MultiSortDataTable();
            base.Tables.Add(this.tableMultiSort);
            this.tableMigratedAnn = new MigratedAnnDataTable();
            base.Tables.Add(this.tableMigratedAnn);
            this.tableAnnouncement = new AnnouncementDataTable();
            base.Tables.Add(this.tableAnnouncement);
            this.tableMediaServerConfiguration = new MediaServerConfigurationDataTable();
            base.Tables.Add(this.tableMediaServerConfiguration);
        }

        /// <summary>
        /// These ShouldSerialize methods all return false, so the designer does not serialize the
        /// typed table properties one by one.
        /// </summary>
        private bool ShouldSerializeLog()
        {
            return false;
        }

        private bool ShouldSerializeSummary()
        {
            return false;
        }

        private bool ShouldSerializeMultiSort()
        {
            return false;
        }

        private bool ShouldSerializeMigratedAnn()
        {
            return false;
        }

        private bool ShouldSerializeAnnouncement()
        {
            return false;
        }

        private bool ShouldSerializeMediaServerConfiguration()
        {
            return false;
        }

        /// <summary>
        /// Only removals matter: when a table or relation leaves its collection, InitVars re-reads
        /// the table fields, so a removed table's property reads null instead of pointing at a
        /// detached table.
        /// </summary>
        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
                this.InitVars();
        }

        /// <summary>
        /// Schema provider named by XmlSchemaProviderAttribute, which XmlSerializer calls to
        /// describe AMTDataSet in a schema set. It builds a fresh AMTDataSet for its schema, adds
        /// that schema to xs unless IsSchemaInSet finds it there, and returns a type whose content
        /// is any element in the dataset namespace.
        /// </summary>
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
        {
            AMTDataSet ds = new AMTDataSet();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (!IsSchemaInSet(xs, dsSchema))
                xs.Add(dsSchema);
            return type;
        }

        /// <summary>
        /// Shared by the six GetTypedTableSchema methods: describes a typed table as any number of
        /// optional XML Schema elements followed by one required diffgram element, with fixed
        /// namespace and tableTypeName attributes naming the dataset namespace and the table class.
        /// Like GetTypedDataSetSchema it adds the dataset schema to xs when IsSchemaInSet does not
        /// find it.
        /// </summary>
        private static XmlSchemaComplexType CreateTypedTableSchema(XmlSchemaSet xs, string tableTypeName)
        {
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            AMTDataSet ds = new AMTDataSet();
            XmlSchemaAny any1 = new XmlSchemaAny();
            any1.Namespace = "http://www.w3.org/2001/XMLSchema";
            any1.MinOccurs = new decimal(0);
            any1.MaxOccurs = decimal.MaxValue;
            any1.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any1);
            XmlSchemaAny any2 = new XmlSchemaAny();
            any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            any2.MinOccurs = new decimal(1);
            any2.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(any2);
            XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
            attribute1.Name = "namespace";
            attribute1.FixedValue = ds.Namespace;
            type.Attributes.Add(attribute1);
            XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
            attribute2.Name = "tableTypeName";
            attribute2.FixedValue = tableTypeName;
            type.Attributes.Add(attribute2);
            type.Particle = sequence;
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (!IsSchemaInSet(xs, dsSchema))
                xs.Add(dsSchema);
            return type;
        }

        /// <summary>
        /// Checks whether xs already holds dsSchema so it is not added twice: false at once when xs
        /// has nothing in that target namespace; otherwise each schema of the namespace is written
        /// to s2 and compared with dsSchema's serialized form in s1, and only schemas of equal
        /// length are compared byte by byte.
        /// </summary>
        private static bool IsSchemaInSet(XmlSchemaSet xs, XmlSchema dsSchema)
        {
            if (!xs.Contains(dsSchema.TargetNamespace))
                return false;

            MemoryStream s1 = new MemoryStream();
            MemoryStream s2 = new MemoryStream();
            try
            {
                dsSchema.Write(s1);
                foreach (XmlSchema schema in xs.Schemas(dsSchema.TargetNamespace))
                {
                    // SetLength(0) empties s2 so each candidate schema is written from the start.
                    s2.SetLength(0);
                    schema.Write(s2);
                    if (s1.Length == s2.Length)
                    {
                        s1.Position = 0;
                        s2.Position = 0;
                        // The loop body is empty; the reads in the condition advance both streams
                        // one byte per step while the bytes match.
                        while (s1.Position != s1.Length && s1.ReadByte() == s2.ReadByte())
                        {
                        }
                        if (s1.Position == s1.Length)
                            return true;
                    }
                }
            }
            finally
            {
                // Closing both streams in finally releases them on the early return as well.
                s1.Close();
                s2.Close();
            }
            return false;
        }

        /// <summary>
        /// Copies a source table's name, prefix and minimum capacity, and its case sensitivity,
        /// locale and namespace only where they differ from its own DataSet's values, so inherited
        /// settings stay inherited in the target. source must belong to a DataSet, since
        /// source.DataSet is dereferenced.
        /// </summary>
        private static void CopyTableProperties(DataTable target, DataTable source)
        {
            target.TableName = source.TableName;
            if (source.CaseSensitive != source.DataSet.CaseSensitive)
                target.CaseSensitive = source.CaseSensitive;
            if (source.Locale.ToString() != source.DataSet.Locale.ToString())
                target.Locale = source.Locale;
            if (source.Namespace != source.DataSet.Namespace)
                target.Namespace = source.Namespace;
            target.Prefix = source.Prefix;
            target.MinimumCapacity = source.MinimumCapacity;
        }

        /// <summary>
        /// Shared getter body of every typed row property: casting DBNull to string throws
        /// InvalidCastException, which is rethrown as StrongTypingException naming the column and
        /// table. Where a value may be missing, test IsXxxNull first, as CreatePvnTable does before
        /// reading target columns.
        /// </summary>
        private static string GetColumnString(DataRow row, DataColumn column, string columnName, string tableName)
        {
            try
            {
                return (string)row[column];
            }
            catch (InvalidCastException e)
            {
                throw new StrongTypingException("The value for column '" + columnName + "' in table '" + tableName + "' is DBNull.", e);
            }
        }

        /// <summary>
        /// Typed table of severity and description text pairs in two string columns; like the other
        /// five tables it adds typed row creation, an indexer, Add and Remove helpers and typed row
        /// change events.
        /// </summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class LogDataTable : TypedTableBase<LogRow>
        {
            private DataColumn columnSeverity;
            private DataColumn columnDescription;

            public LogDataTable()
            {
                this.TableName = "Log";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Used only by LoadTypedTables: copies table-level properties but adds no columns; the
            /// Merge that follows supplies them and InitVars binds the fields.
            /// </summary>
            internal LogDataTable(DataTable table)
            {
                CopyTableProperties(this, table);
            }

            /// <summary>
            /// Binary deserialization constructor: the base restores columns and rows, and InitVars
            /// binds the column fields to them by name.
            /// </summary>
            protected LogDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            public DataColumn SeverityColumn
            {
                get { return this.columnSeverity; }
            }

            public DataColumn DescriptionColumn
            {
                get { return this.columnDescription; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            public LogRow this[int index]
            {
                get { return (LogRow)this.Rows[index]; }
            }

            /// <summary>
            /// Typed forms of the DataTable row events; the overrides below raise them after the
            /// base events, with the row cast to LogRow.
            /// </summary>
            public event LogRowChangeEventHandler LogRowChanging;
            public event LogRowChangeEventHandler LogRowChanged;
            public event LogRowChangeEventHandler LogRowDeleting;
            public event LogRowChangeEventHandler LogRowDeleted;

            public void AddLogRow(LogRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Values go in by column position, so their order must match InitClass: Severity, then
            /// Description.
            /// </summary>
            public LogRow AddLogRow(string Severity, string Description)
            {
                LogRow rowLogRow = (LogRow)this.NewRow();
                rowLogRow.ItemArray = new object[] { Severity, Description };
                this.Rows.Add(rowLogRow);
                return rowLogRow;
            }

            /// <summary>
            /// The clone's columns are new objects, so InitVars rebinds the column fields to them.
            /// </summary>
            public override DataTable Clone()
            {
                LogDataTable cln = (LogDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Lets DataTable's Clone and Copy create a LogDataTable instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new LogDataTable();
            }

            /// <summary>
            /// Rebinds column fields by name; a missing column leaves its field null, and the row
            /// properties using it then throw.
            /// </summary>
            internal void InitVars()
            {
                this.columnSeverity = base.Columns["Severity"];
                this.columnDescription = base.Columns["Description"];
            }

            private void InitClass()
            {
                this.columnSeverity = new DataColumn("Severity", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSeverity);
                this.columnDescription = new DataColumn("Description", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnDescription);
            }

            public LogRow NewLogRow()
            {
                return (LogRow)this.NewRow();
            }

            /// <summary>
            /// Makes NewRow and NewLogRow return LogRow instances, which is what the typed indexer
            /// and row properties cast to.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LogRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(LogRow);
            }

            /// <summary>
            /// The base handler runs first, so plain RowChanged subscribers see a change before
            /// LogRowChanged subscribers.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.LogRowChanged != null)
                    this.LogRowChanged(this, new LogRowChangeEvent((LogRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.LogRowChanging != null)
                    this.LogRowChanging(this, new LogRowChangeEvent((LogRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.LogRowDeleted != null)
                    this.LogRowDeleted(this, new LogRowChangeEvent((LogRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.LogRowDeleting != null)
                    this.LogRowDeleting(this, new LogRowChangeEvent((LogRow)e.Row, e.Action));
            }

            public void RemoveLogRow(LogRow row)
            {
                this.Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "LogDataTable");
            }
        }

        /// <summary>
        /// Three string columns, ItemName, ItemValue and ItemValue2, holding the report the
        /// migration steps build: headings, blank separators, per-record lines and counts. The main
        /// code adds many of these rows positionally through Rows.Add, so it relies on the column
        /// order set in InitClass.
        /// </summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class SummaryDataTable : TypedTableBase<SummaryRow>
        {
            private DataColumn columnItemName;
            private DataColumn columnItemValue;
            private DataColumn columnItemValue2;

            public SummaryDataTable()
            {
                this.TableName = "Summary";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal SummaryDataTable(DataTable table)
            {
                CopyTableProperties(this, table);
            }

            protected SummaryDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            public DataColumn ItemNameColumn
            {
                get { return this.columnItemName; }
            }

            public DataColumn ItemValueColumn
            {
                get { return this.columnItemValue; }
            }

            public DataColumn ItemValue2Column
            {
                get { return this.columnItemValue2; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            public SummaryRow this[int index]
            {
                get { return (SummaryRow)this.Rows[index]; }
            }

            public event SummaryRowChangeEventHandler SummaryRowChanging;
            public event SummaryRowChangeEventHandler SummaryRowChanged;
            public event SummaryRowChangeEventHandler SummaryRowDeleting;
            public event SummaryRowChangeEventHandler SummaryRowDeleted;

            public void AddSummaryRow(SummaryRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Used by AMTDataSet.AddSummaryRow and CompleteMigrationReport; the arguments map to
            /// ItemName, ItemValue and ItemValue2 in that order.
            /// </summary>
            public SummaryRow AddSummaryRow(string ItemName, string ItemValue, string ItemValue2)
            {
                SummaryRow rowSummaryRow = (SummaryRow)this.NewRow();
                rowSummaryRow.ItemArray = new object[] { ItemName, ItemValue, ItemValue2 };
                this.Rows.Add(rowSummaryRow);
                return rowSummaryRow;
            }

            public override DataTable Clone()
            {
                SummaryDataTable cln = (SummaryDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new SummaryDataTable();
            }

            internal void InitVars()
            {
                this.columnItemName = base.Columns["ItemName"];
                this.columnItemValue = base.Columns["ItemValue"];
                this.columnItemValue2 = base.Columns["ItemValue2"];
            }

            private void InitClass()
            {
                this.columnItemName = new DataColumn("ItemName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnItemName);
                this.columnItemValue = new DataColumn("ItemValue", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnItemValue);
                this.columnItemValue2 = new DataColumn("ItemValue2", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnItemValue2);
            }

            public SummaryRow NewSummaryRow()
            {
                return (SummaryRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SummaryRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(SummaryRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.SummaryRowChanged != null)
                    this.SummaryRowChanged(this, new SummaryRowChangeEvent((SummaryRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.SummaryRowChanging != null)
                    this.SummaryRowChanging(this, new SummaryRowChangeEvent((SummaryRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.SummaryRowDeleted != null)
                    this.SummaryRowDeleted(this, new SummaryRowChangeEvent((SummaryRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.SummaryRowDeleting != null)
                    this.SummaryRowDeleting(this, new SummaryRowChangeEvent((SummaryRow)e.Row, e.Action));
            }

            public void RemoveSummaryRow(SummaryRow row)
            {
                this.Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "SummaryDataTable");
            }
        }

        /// <summary>
        /// Two string columns, Name and Value, following the same typed-table pattern as
        /// LogDataTable.
        /// </summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class MultiSortDataTable : TypedTableBase<MultiSortRow>
        {
            private DataColumn columnName;
            private DataColumn columnValue;

            public MultiSortDataTable()
            {
                this.TableName = "MultiSort";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal MultiSortDataTable(DataTable table)
            {
                CopyTableProperties(this, table);
            }

            protected MultiSortDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            public DataColumn NameColumn
            {
                get { return this.columnName; }
            }

            public DataColumn ValueColumn
            {
                get { return this.columnValue; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            public MultiSortRow this[int index]
            {
                get { return (MultiSortRow)this.Rows[index]; }
            }

            public event MultiSortRowChangeEventHandler MultiSortRowChanging;
            public event MultiSortRowChangeEventHandler MultiSortRowChanged;
            public event MultiSortRowChangeEventHandler MultiSortRowDeleting;
            public event MultiSortRowChangeEventHandler MultiSortRowDeleted;

            public void AddMultiSortRow(MultiSortRow row)
            {
                this.Rows.Add(row);
            }

            public MultiSortRow AddMultiSortRow(string Name, string Value)
            {
                MultiSortRow rowMultiSortRow = (MultiSortRow)this.NewRow();
                rowMultiSortRow.ItemArray = new object[] { Name, Value };
                this.Rows.Add(rowMultiSortRow);
                return rowMultiSortRow;
            }

            public override DataTable Clone()
            {
                MultiSortDataTable cln = (MultiSortDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new MultiSortDataTable();
            }

            internal void InitVars()
            {
                this.columnName = base.Columns["Name"];
                this.columnValue = base.Columns["Value"];
            }

            private void InitClass()
            {
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnValue = new DataColumn("Value", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnValue);
            }

            public MultiSortRow NewMultiSortRow()
            {
                return (MultiSortRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MultiSortRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(MultiSortRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.MultiSortRowChanged != null)
                    this.MultiSortRowChanged(this, new MultiSortRowChangeEvent((MultiSortRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.MultiSortRowChanging != null)
                    this.MultiSortRowChanging(this, new MultiSortRowChangeEvent((MultiSortRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.MultiSortRowDeleted != null)
                    this.MultiSortRowDeleted(this, new MultiSortRowChangeEvent((MultiSortRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.MultiSortRowDeleting != null)
                    this.MultiSortRowDeleting(this, new MultiSortRowChangeEvent((MultiSortRow)e.Row, e.Action));
            }

            public void RemoveMultiSortRow(MultiSortRow row)
            {
                this.Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "MultiSortDataTable");
            }
        }

        /// <summary>
        /// One outcome per announcement audio copy: target extension, announcement name, and a
        /// status text in AudioFile such as "File migrated" or one of the not-migrated reasons.
        /// AMTDataSet.AddMigratedAnnRow is the writer, and CompleteMigrationReport reports the row
        /// count.
        /// </summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class MigratedAnnDataTable : TypedTableBase<MigratedAnnRow>
        {
            private DataColumn columnExtension;
            private DataColumn columnAnnouncementName;
            private DataColumn columnAudioFile;

            public MigratedAnnDataTable()
            {
                this.TableName = "MigratedAnn";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal MigratedAnnDataTable(DataTable table)
            {
                CopyTableProperties(this, table);
            }

            protected MigratedAnnDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            public DataColumn ExtensionColumn
            {
                get { return this.columnExtension; }
            }

            public DataColumn AnnouncementNameColumn
            {
                get { return this.columnAnnouncementName; }
            }

            public DataColumn AudioFileColumn
            {
                get { return this.columnAudioFile; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            public MigratedAnnRow this[int index]
            {
                get { return (MigratedAnnRow)this.Rows[index]; }
            }

            public event MigratedAnnRowChangeEventHandler MigratedAnnRowChanging;
            public event MigratedAnnRowChangeEventHandler MigratedAnnRowChanged;
            public event MigratedAnnRowChangeEventHandler MigratedAnnRowDeleting;
            public event MigratedAnnRowChangeEventHandler MigratedAnnRowDeleted;

            public void AddMigratedAnnRow(MigratedAnnRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Arguments map to Extension, AnnouncementName and AudioFile by position.
            /// </summary>
            public MigratedAnnRow AddMigratedAnnRow(string Extension, string AnnouncementName, string AudioFile)
            {
                MigratedAnnRow rowMigratedAnnRow = (MigratedAnnRow)this.NewRow();
                rowMigratedAnnRow.ItemArray = new object[] { Extension, AnnouncementName, AudioFile };
                this.Rows.Add(rowMigratedAnnRow);
                return rowMigratedAnnRow;
            }

            public override DataTable Clone()
            {
                MigratedAnnDataTable cln = (MigratedAnnDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new MigratedAnnDataTable();
            }

            internal void InitVars()
            {
                this.columnExtension = base.Columns["Extension"];
                this.columnAnnouncementName = base.Columns["AnnouncementName"];
                this.columnAudioFile = base.Columns["AudioFile"];
            }

            private void InitClass()
            {
                this.columnExtension = new DataColumn("Extension", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtension);
                this.columnAnnouncementName = new DataColumn("AnnouncementName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAnnouncementName);
                this.columnAudioFile = new DataColumn("AudioFile", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAudioFile);
            }

            public MigratedAnnRow NewMigratedAnnRow()
            {
                return (MigratedAnnRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MigratedAnnRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(MigratedAnnRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.MigratedAnnRowChanged != null)
                    this.MigratedAnnRowChanged(this, new MigratedAnnRowChangeEvent((MigratedAnnRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.MigratedAnnRowChanging != null)
                    this.MigratedAnnRowChanging(this, new MigratedAnnRowChangeEvent((MigratedAnnRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.MigratedAnnRowDeleted != null)
                    this.MigratedAnnRowDeleted(this, new MigratedAnnRowChangeEvent((MigratedAnnRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.MigratedAnnRowDeleting != null)
                    this.MigratedAnnRowDeleting(this, new MigratedAnnRowChangeEvent((MigratedAnnRow)e.Row, e.Action));
            }

            public void RemoveMigratedAnnRow(MigratedAnnRow row)
            {
                this.Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "MigratedAnnDataTable");
            }
        }

        /// <summary>
        /// Working list of source announcements with editable target values: four source columns
        /// filled by LoadSourceCM, four target columns, and Select holding "True" or "False" as
        /// text. CreatePvnTable uses only rows whose Select is "True" and whose target location,
        /// extension and name are filled.
        /// </summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class AnnouncementDataTable : TypedTableBase<AnnouncementRow>
        {
            private DataColumn columnSelect;
            private DataColumn columnSourceAnnExt;
            private DataColumn columnSourceAnnName;
            private DataColumn columnSourceAnnType;
            private DataColumn columnSourceAnnLoc;
            private DataColumn columnTargetAnnExt;
            private DataColumn columnTargetAnnName;
            private DataColumn columnTargetAnnType;
            private DataColumn columnTargetAnnLoc;

            public AnnouncementDataTable()
            {
                this.TableName = "Announcement";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal AnnouncementDataTable(DataTable table)
            {
                CopyTableProperties(this, table);
            }

            protected AnnouncementDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            public DataColumn SelectColumn
            {
                get { return this.columnSelect; }
            }

            public DataColumn SourceAnnExtColumn
            {
                get { return this.columnSourceAnnExt; }
            }

            public DataColumn SourceAnnNameColumn
            {
                get { return this.columnSourceAnnName; }
            }

            public DataColumn SourceAnnTypeColumn
            {
                get { return this.columnSourceAnnType; }
            }

            public DataColumn SourceAnnLocColumn
            {
                get { return this.columnSourceAnnLoc; }
            }

            public DataColumn TargetAnnExtColumn
            {
                get { return this.columnTargetAnnExt; }
            }

            public DataColumn TargetAnnNameColumn
            {
                get { return this.columnTargetAnnName; }
            }

            public DataColumn TargetAnnTypeColumn
            {
                get { return this.columnTargetAnnType; }
            }

            public DataColumn TargetAnnLocColumn
            {
                get { return this.columnTargetAnnLoc; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            public AnnouncementRow this[int index]
            {
                get { return (AnnouncementRow)this.Rows[index]; }
            }

            public event AnnouncementRowChangeEventHandler AnnouncementRowChanging;
            public event AnnouncementRowChangeEventHandler AnnouncementRowChanged;
            public event AnnouncementRowChangeEventHandler AnnouncementRowDeleting;
            public event AnnouncementRowChangeEventHandler AnnouncementRowDeleted;

            public void AddAnnouncementRow(AnnouncementRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Nine values in column order; LoadSourceCM relies on the same order when it calls
            /// Rows.Add with nine positional values.
            /// </summary>
            public AnnouncementRow AddAnnouncementRow(string Select, string SourceAnnExt, string SourceAnnName, string SourceAnnType, string SourceAnnLoc, string TargetAnnExt, string TargetAnnName, string TargetAnnType, string TargetAnnLoc)
            {
                AnnouncementRow rowAnnouncementRow = (AnnouncementRow)this.NewRow();
                rowAnnouncementRow.ItemArray = new object[] { Select, SourceAnnExt, SourceAnnName, SourceAnnType, SourceAnnLoc, TargetAnnExt, TargetAnnName, TargetAnnType, TargetAnnLoc };
                this.Rows.Add(rowAnnouncementRow);
                return rowAnnouncementRow;
            }

            public override DataTable Clone()
            {
                AnnouncementDataTable cln = (AnnouncementDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new AnnouncementDataTable();
            }

            internal void InitVars()
            {
                this.columnSelect = base.Columns["Select"];
                this.columnSourceAnnExt = base.Columns["SourceAnnExt"];
                this.columnSourceAnnName = base.Columns["SourceAnnName"];
                this.columnSourceAnnType = base.Columns["SourceAnnType"];
                this.columnSourceAnnLoc = base.Columns["SourceAnnLoc"];
                this.columnTargetAnnExt = base.Columns["TargetAnnExt"];
                this.columnTargetAnnName = base.Columns["TargetAnnName"];
                this.columnTargetAnnType = base.Columns["TargetAnnType"];
                this.columnTargetAnnLoc = base.Columns["TargetAnnLoc"];
            }

            /// <summary>
            /// The column order here defines the positions used by AddAnnouncementRow and by
            /// LoadSourceCM's Rows.Add call; adding or moving a column shifts those values.
            /// </summary>
            private void InitClass()
            {
                this.columnSelect = new DataColumn("Select", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSelect);
                this.columnSourceAnnExt = new DataColumn("SourceAnnExt", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSourceAnnExt);
                this.columnSourceAnnName = new DataColumn("SourceAnnName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSourceAnnName);
                this.columnSourceAnnType = new DataColumn("SourceAnnType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSourceAnnType);
                this.columnSourceAnnLoc = new DataColumn("SourceAnnLoc", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSourceAnnLoc);
                this.columnTargetAnnExt = new DataColumn("TargetAnnExt", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTargetAnnExt);
                this.columnTargetAnnName = new DataColumn("TargetAnnName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTargetAnnName);
                this.columnTargetAnnType = new DataColumn("TargetAnnType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTargetAnnType);
                this.columnTargetAnnLoc = new DataColumn("TargetAnnLoc", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnTargetAnnLoc);
            }

            public AnnouncementRow NewAnnouncementRow()
            {
                return (AnnouncementRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AnnouncementRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(AnnouncementRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.AnnouncementRowChanged != null)
                    this.AnnouncementRowChanged(this, new AnnouncementRowChangeEvent((AnnouncementRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.AnnouncementRowChanging != null)
                    this.AnnouncementRowChanging(this, new AnnouncementRowChangeEvent((AnnouncementRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.AnnouncementRowDeleted != null)
                    this.AnnouncementRowDeleted(this, new AnnouncementRowChangeEvent((AnnouncementRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.AnnouncementRowDeleting != null)
                    this.AnnouncementRowDeleting(this, new AnnouncementRowChangeEvent((AnnouncementRow)e.Row, e.Action));
            }

            public void RemoveAnnouncementRow(AnnouncementRow row)
            {
                this.Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "AnnouncementDataTable");
            }
        }

        /// <summary>
        /// One row per target media server: MediaServer holds the M-prefixed location, and
        /// ContentGrpName and ContentNamespaceUUID name the folders a copied wav goes into.
        /// GetAnnLocation adds the rows, CheckTargetAMSForCompleteData fills blanks, and
        /// MigrateAnnFile and zipAnnouncement read them.
        /// </summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class MediaServerConfigurationDataTable : TypedTableBase<MediaServerConfigurationRow>
        {
            private DataColumn columnMediaServer;
            private DataColumn columnContentGrpName;
            private DataColumn columnContentNamespaceUUID;

            public MediaServerConfigurationDataTable()
            {
                this.TableName = "MediaServerConfiguration";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal MediaServerConfigurationDataTable(DataTable table)
            {
                CopyTableProperties(this, table);
            }

            protected MediaServerConfigurationDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            public DataColumn MediaServerColumn
            {
                get { return this.columnMediaServer; }
            }

            public DataColumn ContentGrpNameColumn
            {
                get { return this.columnContentGrpName; }
            }

            public DataColumn ContentNamespaceUUIDColumn
            {
                get { return this.columnContentNamespaceUUID; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            public MediaServerConfigurationRow this[int index]
            {
                get { return (MediaServerConfigurationRow)this.Rows[index]; }
            }

            public event MediaServerConfigurationRowChangeEventHandler MediaServerConfigurationRowChanging;
            public event MediaServerConfigurationRowChangeEventHandler MediaServerConfigurationRowChanged;
            public event MediaServerConfigurationRowChangeEventHandler MediaServerConfigurationRowDeleting;
            public event MediaServerConfigurationRowChangeEventHandler MediaServerConfigurationRowDeleted;

            public void AddMediaServerConfigurationRow(MediaServerConfigurationRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Argument order matches GetAnnLocation's Rows.Add call: server, content group name,
            /// namespace UUID.
            /// </summary>
            public MediaServerConfigurationRow AddMediaServerConfigurationRow(string MediaServer, string ContentGrpName, string ContentNamespaceUUID)
            {
                MediaServerConfigurationRow rowMediaServerConfigurationRow = (MediaServerConfigurationRow)this.NewRow();
                rowMediaServerConfigurationRow.ItemArray = new object[] { MediaServer, ContentGrpName, ContentNamespaceUUID };
                this.Rows.Add(rowMediaServerConfigurationRow);
                return rowMediaServerConfigurationRow;
            }

            public override DataTable Clone()
            {
                MediaServerConfigurationDataTable cln = (MediaServerConfigurationDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override DataTable CreateInstance()
            {
                return new MediaServerConfigurationDataTable();
            }

            internal void InitVars()
            {
                this.columnMediaServer = base.Columns["MediaServer"];
                this.columnContentGrpName = base.Columns["ContentGrpName"];
                this.columnContentNamespaceUUID = base.Columns["ContentNamespaceUUID"];
            }

            private void InitClass()
            {
                this.columnMediaServer = new DataColumn("MediaServer", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMediaServer);
                this.columnContentGrpName = new DataColumn("ContentGrpName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContentGrpName);
                this.columnContentNamespaceUUID = new DataColumn("ContentNamespaceUUID", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContentNamespaceUUID);
            }

            public MediaServerConfigurationRow NewMediaServerConfigurationRow()
            {
                return (MediaServerConfigurationRow)this.NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MediaServerConfigurationRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(MediaServerConfigurationRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.MediaServerConfigurationRowChanged != null)
                    this.MediaServerConfigurationRowChanged(this, new MediaServerConfigurationRowChangeEvent((MediaServerConfigurationRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.MediaServerConfigurationRowChanging != null)
                    this.MediaServerConfigurationRowChanging(this, new MediaServerConfigurationRowChangeEvent((MediaServerConfigurationRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.MediaServerConfigurationRowDeleted != null)
                    this.MediaServerConfigurationRowDeleted(this, new MediaServerConfigurationRowChangeEvent((MediaServerConfigurationRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.MediaServerConfigurationRowDeleting != null)
                    this.MediaServerConfigurationRowDeleting(this, new MediaServerConfigurationRowChangeEvent((MediaServerConfigurationRow)e.Row, e.Action));
            }

            public void RemoveMediaServerConfigurationRow(MediaServerConfigurationRow row)
            {
                this.Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "MediaServerConfigurationDataTable");
            }
        }

        /// <summary>
        /// Typed row for Log: each property reads through GetColumnString and writes straight to
        /// its column, and the IsXxxNull and SetXxxNull pairs test for or store DBNull.
        /// </summary>
        public class LogRow : DataRow
        {
            private LogDataTable tableLog;

            /// <summary>
            /// Caches the owning table cast to LogDataTable so the properties reach its column
            /// fields; the cast needs the row's table to be a LogDataTable, as it is when
            /// NewRowFromBuilder creates the row.
            /// </summary>
            internal LogRow(DataRowBuilder rb) : base(rb)
            {
                this.tableLog = (LogDataTable)this.Table;
            }

            public string Severity
            {
                // Throws StrongTypingException when the column holds DBNull; call IsSeverityNull
                // first where a value may be missing.
                get { return GetColumnString(this, this.tableLog.SeverityColumn, "Severity", "Log"); }
                set { this[this.tableLog.SeverityColumn] = value; }
            }

            public string Description
            {
                get { return GetColumnString(this, this.tableLog.DescriptionColumn, "Description", "Log"); }
                set { this[this.tableLog.DescriptionColumn] = value; }
            }

            public bool IsSeverityNull()
            {
                return this.IsNull(this.tableLog.SeverityColumn);
            }

            public void SetSeverityNull()
            {
                this[this.tableLog.SeverityColumn] = Convert.DBNull;
            }

            public bool IsDescriptionNull()
            {
                return this.IsNull(this.tableLog.DescriptionColumn);
            }

            public void SetDescriptionNull()
            {
                this[this.tableLog.DescriptionColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Typed row for Summary; the three getters throw on DBNull, so rows whose columns may be
        /// empty need the matching IsXxxNull check before reading.
        /// </summary>
        public class SummaryRow : DataRow
        {
            private SummaryDataTable tableSummary;

            internal SummaryRow(DataRowBuilder rb) : base(rb)
            {
                this.tableSummary = (SummaryDataTable)this.Table;
            }

            public string ItemName
            {
                get { return GetColumnString(this, this.tableSummary.ItemNameColumn, "ItemName", "Summary"); }
                set { this[this.tableSummary.ItemNameColumn] = value; }
            }

            public string ItemValue
            {
                get { return GetColumnString(this, this.tableSummary.ItemValueColumn, "ItemValue", "Summary"); }
                set { this[this.tableSummary.ItemValueColumn] = value; }
            }

            public string ItemValue2
            {
                get { return GetColumnString(this, this.tableSummary.ItemValue2Column, "ItemValue2", "Summary"); }
                set { this[this.tableSummary.ItemValue2Column] = value; }
            }

            public bool IsItemNameNull()
            {
                return this.IsNull(this.tableSummary.ItemNameColumn);
            }

            public void SetItemNameNull()
            {
                this[this.tableSummary.ItemNameColumn] = Convert.DBNull;
            }

            public bool IsItemValueNull()
            {
                return this.IsNull(this.tableSummary.ItemValueColumn);
            }

            public void SetItemValueNull()
            {
                this[this.tableSummary.ItemValueColumn] = Convert.DBNull;
            }

            public bool IsItemValue2Null()
            {
                return this.IsNull(this.tableSummary.ItemValue2Column);
            }

            public void SetItemValue2Null()
            {
                this[this.tableSummary.ItemValue2Column] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Typed row for MultiSort with Name and Value, following LogRow's getter and null-helper
        /// pattern.
        /// </summary>
        public class MultiSortRow : DataRow
        {
            private MultiSortDataTable tableMultiSort;

            internal MultiSortRow(DataRowBuilder rb) : base(rb)
            {
                this.tableMultiSort = (MultiSortDataTable)this.Table;
            }

            public string Name
            {
                get { return GetColumnString(this, this.tableMultiSort.NameColumn, "Name", "MultiSort"); }
                set { this[this.tableMultiSort.NameColumn] = value; }
            }

            public string Value
            {
                get { return GetColumnString(this, this.tableMultiSort.ValueColumn, "Value", "MultiSort"); }
                set { this[this.tableMultiSort.ValueColumn] = value; }
            }

            public bool IsNameNull()
            {
                return this.IsNull(this.tableMultiSort.NameColumn);
            }

            public void SetNameNull()
            {
                this[this.tableMultiSort.NameColumn] = Convert.DBNull;
            }

            public bool IsValueNull()
            {
                return this.IsNull(this.tableMultiSort.ValueColumn);
            }

            public void SetValueNull()
            {
                this[this.tableMultiSort.ValueColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Typed row for MigratedAnn with Extension, AnnouncementName and AudioFile, following
        /// LogRow's pattern.
        /// </summary>
        public class MigratedAnnRow : DataRow
        {
            private MigratedAnnDataTable tableMigratedAnn;

            internal MigratedAnnRow(DataRowBuilder rb) : base(rb)
            {
                this.tableMigratedAnn = (MigratedAnnDataTable)this.Table;
            }

            public string Extension
            {
                get { return GetColumnString(this, this.tableMigratedAnn.ExtensionColumn, "Extension", "MigratedAnn"); }
                set { this[this.tableMigratedAnn.ExtensionColumn] = value; }
            }

            public string AnnouncementName
            {
                get { return GetColumnString(this, this.tableMigratedAnn.AnnouncementNameColumn, "AnnouncementName", "MigratedAnn"); }
                set { this[this.tableMigratedAnn.AnnouncementNameColumn] = value; }
            }

            public string AudioFile
            {
                get { return GetColumnString(this, this.tableMigratedAnn.AudioFileColumn, "AudioFile", "MigratedAnn"); }
                set { this[this.tableMigratedAnn.AudioFileColumn] = value; }
            }

            public bool IsExtensionNull()
            {
                return this.IsNull(this.tableMigratedAnn.ExtensionColumn);
            }

            public void SetExtensionNull()
            {
                this[this.tableMigratedAnn.ExtensionColumn] = Convert.DBNull;
            }

            public bool IsAnnouncementNameNull()
            {
                return this.IsNull(this.tableMigratedAnn.AnnouncementNameColumn);
            }

            public void SetAnnouncementNameNull()
            {
                this[this.tableMigratedAnn.AnnouncementNameColumn] = Convert.DBNull;
            }

            public bool IsAudioFileNull()
            {
                return this.IsNull(this.tableMigratedAnn.AudioFileColumn);
            }

            public void SetAudioFileNull()
            {
                this[this.tableMigratedAnn.AudioFileColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Typed row for Announcement. LoadAnnZip and CreatePvnTable read Select and the source
        /// columns directly, so DBNull there throws StrongTypingException, while the target columns
        /// are read only after their IsXxxNull check.
        /// </summary>
        public class AnnouncementRow : DataRow
        {
            private AnnouncementDataTable tableAnnouncement;

            internal AnnouncementRow(DataRowBuilder rb) : base(rb)
            {
                this.tableAnnouncement = (AnnouncementDataTable)this.Table;
            }

            /// <summary>
            /// Text rather than bool: LoadSourceCM stores bool.ToString() values and CreatePvnTable
            /// compares against "True".
            /// </summary>
            public string Select
            {
                get { return GetColumnString(this, this.tableAnnouncement.SelectColumn, "Select", "Announcement"); }
                set { this[this.tableAnnouncement.SelectColumn] = value; }
            }

            public string SourceAnnExt
            {
                get { return GetColumnString(this, this.tableAnnouncement.SourceAnnExtColumn, "SourceAnnExt", "Announcement"); }
                set { this[this.tableAnnouncement.SourceAnnExtColumn] = value; }
            }

            public string SourceAnnName
            {
                get { return GetColumnString(this, this.tableAnnouncement.SourceAnnNameColumn, "SourceAnnName", "Announcement"); }
                set { this[this.tableAnnouncement.SourceAnnNameColumn] = value; }
            }

            public string SourceAnnType
            {
                get { return GetColumnString(this, this.tableAnnouncement.SourceAnnTypeColumn, "SourceAnnType", "Announcement"); }
                set { this[this.tableAnnouncement.SourceAnnTypeColumn] = value; }
            }

            public string SourceAnnLoc
            {
                get { return GetColumnString(this, this.tableAnnouncement.SourceAnnLocColumn, "SourceAnnLoc", "Announcement"); }
                set { this[this.tableAnnouncement.SourceAnnLocColumn] = value; }
            }

            public string TargetAnnExt
            {
                get { return GetColumnString(this, this.tableAnnouncement.TargetAnnExtColumn, "TargetAnnExt", "Announcement"); }
                set { this[this.tableAnnouncement.TargetAnnExtColumn] = value; }
            }

            public string TargetAnnName
            {
                get { return GetColumnString(this, this.tableAnnouncement.TargetAnnNameColumn, "TargetAnnName", "Announcement"); }
                set { this[this.tableAnnouncement.TargetAnnNameColumn] = value; }
            }

            public string TargetAnnType
            {
                get { return GetColumnString(this, this.tableAnnouncement.TargetAnnTypeColumn, "TargetAnnType", "Announcement"); }
                set { this[this.tableAnnouncement.TargetAnnTypeColumn] = value; }
            }

            public string TargetAnnLoc
            {
                get { return GetColumnString(this, this.tableAnnouncement.TargetAnnLocColumn, "TargetAnnLoc", "Announcement"); }
                set { this[this.tableAnnouncement.TargetAnnLocColumn] = value; }
            }

            public bool IsSelectNull()
            {
                return this.IsNull(this.tableAnnouncement.SelectColumn);
            }

            public void SetSelectNull()
            {
                this[this.tableAnnouncement.SelectColumn] = Convert.DBNull;
            }

            public bool IsSourceAnnExtNull()
            {
                return this.IsNull(this.tableAnnouncement.SourceAnnExtColumn);
            }

            public void SetSourceAnnExtNull()
            {
                this[this.tableAnnouncement.SourceAnnExtColumn] = Convert.DBNull;
            }

            public bool IsSourceAnnNameNull()
            {
                return this.IsNull(this.tableAnnouncement.SourceAnnNameColumn);
            }

            public void SetSourceAnnNameNull()
            {
                this[this.tableAnnouncement.SourceAnnNameColumn] = Convert.DBNull;
            }

            public bool IsSourceAnnTypeNull()
            {
                return this.IsNull(this.tableAnnouncement.SourceAnnTypeColumn);
            }

            public void SetSourceAnnTypeNull()
            {
                this[this.tableAnnouncement.SourceAnnTypeColumn] = Convert.DBNull;
            }

            public bool IsSourceAnnLocNull()
            {
                return this.IsNull(this.tableAnnouncement.SourceAnnLocColumn);
            }

            public void SetSourceAnnLocNull()
            {
                this[this.tableAnnouncement.SourceAnnLocColumn] = Convert.DBNull;
            }

            public bool IsTargetAnnExtNull()
            {
                return this.IsNull(this.tableAnnouncement.TargetAnnExtColumn);
            }

            public void SetTargetAnnExtNull()
            {
                this[this.tableAnnouncement.TargetAnnExtColumn] = Convert.DBNull;
            }

            public bool IsTargetAnnNameNull()
            {
                return this.IsNull(this.tableAnnouncement.TargetAnnNameColumn);
            }

            public void SetTargetAnnNameNull()
            {
                this[this.tableAnnouncement.TargetAnnNameColumn] = Convert.DBNull;
            }

            public bool IsTargetAnnTypeNull()
            {
                return this.IsNull(this.tableAnnouncement.TargetAnnTypeColumn);
            }

            public void SetTargetAnnTypeNull()
            {
                this[this.tableAnnouncement.TargetAnnTypeColumn] = Convert.DBNull;
            }

            public bool IsTargetAnnLocNull()
            {
                return this.IsNull(this.tableAnnouncement.TargetAnnLocColumn);
            }

            public void SetTargetAnnLocNull()
            {
                this[this.tableAnnouncement.TargetAnnLocColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Typed row for MediaServerConfiguration; AMTDataSet tests IsContentGrpNameNull and
        /// IsContentNamespaceUUIDNull before reading those two columns, and reads MediaServer
        /// directly.
        /// </summary>
        public class MediaServerConfigurationRow : DataRow
        {
            private MediaServerConfigurationDataTable tableMediaServerConfiguration;

            internal MediaServerConfigurationRow(DataRowBuilder rb) : base(rb)
            {
                this.tableMediaServerConfiguration = (MediaServerConfigurationDataTable)this.Table;
            }

            public string MediaServer
            {
                get { return GetColumnString(this, this.tableMediaServerConfiguration.MediaServerColumn, "MediaServer", "MediaServerConfiguration"); }
                set { this[this.tableMediaServerConfiguration.MediaServerColumn] = value; }
            }

            public string ContentGrpName
            {
                get { return GetColumnString(this, this.tableMediaServerConfiguration.ContentGrpNameColumn, "ContentGrpName", "MediaServerConfiguration"); }
                set { this[this.tableMediaServerConfiguration.ContentGrpNameColumn] = value; }
            }

            public string ContentNamespaceUUID
            {
                get { return GetColumnString(this, this.tableMediaServerConfiguration.ContentNamespaceUUIDColumn, "ContentNamespaceUUID", "MediaServerConfiguration"); }
                set { this[this.tableMediaServerConfiguration.ContentNamespaceUUIDColumn] = value; }
            }

            public bool IsMediaServerNull()
            {
                return this.IsNull(this.tableMediaServerConfiguration.MediaServerColumn);
            }

            public void SetMediaServerNull()
            {
                this[this.tableMediaServerConfiguration.MediaServerColumn] = Convert.DBNull;
            }

            public bool IsContentGrpNameNull()
            {
                return this.IsNull(this.tableMediaServerConfiguration.ContentGrpNameColumn);
            }

            public void SetContentGrpNameNull()
            {
                this[this.tableMediaServerConfiguration.ContentGrpNameColumn] = Convert.DBNull;
            }

            public bool IsContentNamespaceUUIDNull()
            {
                return this.IsNull(this.tableMediaServerConfiguration.ContentNamespaceUUIDColumn);
            }

            public void SetContentNamespaceUUIDNull()
            {
                this[this.tableMediaServerConfiguration.ContentNamespaceUUIDColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for the typed Log row events: the affected row and the DataRowAction taken
        /// from the base event, both fixed at construction; the five classes below have the same
        /// shape for the other tables.
        /// </summary>
        public class LogRowChangeEvent : EventArgs
        {
            private LogRow eventRow;
            private DataRowAction eventAction;

            public LogRowChangeEvent(LogRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public LogRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        public class SummaryRowChangeEvent : EventArgs
        {
            private SummaryRow eventRow;
            private DataRowAction eventAction;

            public SummaryRowChangeEvent(SummaryRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public SummaryRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        public class MultiSortRowChangeEvent : EventArgs
        {
            private MultiSortRow eventRow;
            private DataRowAction eventAction;

            public MultiSortRowChangeEvent(MultiSortRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public MultiSortRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        public class MigratedAnnRowChangeEvent : EventArgs
        {
            private MigratedAnnRow eventRow;
            private DataRowAction eventAction;

            public MigratedAnnRowChangeEvent(MigratedAnnRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public MigratedAnnRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        public class AnnouncementRowChangeEvent : EventArgs
        {
            private AnnouncementRow eventRow;
            private DataRowAction eventAction;

            public AnnouncementRowChangeEvent(AnnouncementRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public AnnouncementRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        public class MediaServerConfigurationRowChangeEvent : EventArgs
        {
            private MediaServerConfigurationRow eventRow;
            private DataRowAction eventAction;

            public MediaServerConfigurationRowChangeEvent(MediaServerConfigurationRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public MediaServerConfigurationRow Row
            {
                get { return this.eventRow; }
            }

            public DataRowAction Action
            {
                get { return this.eventAction; }
            }
        }

        /// <summary>
        /// Handler types for the typed row events declared in each table class; the sender passed
        /// is the table that raised the event.
        /// </summary>
        public delegate void AnnouncementRowChangeEventHandler(object sender, AnnouncementRowChangeEvent e);
        public delegate void LogRowChangeEventHandler(object sender, LogRowChangeEvent e);
        public delegate void MediaServerConfigurationRowChangeEventHandler(object sender, MediaServerConfigurationRowChangeEvent e);
        public delegate void MigratedAnnRowChangeEventHandler(object sender, MigratedAnnRowChangeEvent e);
        public delegate void MultiSortRowChangeEventHandler(object sender, MultiSortRowChangeEvent e);
        public delegate void SummaryRowChangeEventHandler(object sender, SummaryRowChangeEvent e);
    }
}
