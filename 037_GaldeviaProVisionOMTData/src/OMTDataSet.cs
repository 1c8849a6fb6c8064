/*
 * Holds the mailboxes read from an Octel export and merges them into an AAM config's subscriber
 * form. Load fills the Mailbox table through OctelUsers, and MigrateData then walks that table.
 * MigrateData starts from the form's existing records unless they are to be deleted, matches each
 * record by mailbox value, and writes the whole list back with BaseDevice.SaveForm. Log lines and
 * progress go out through static events, so every instance reaches the same handlers. The Canceled
 * flag is checked once per row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.OMT.Data
{
    /// <summary>
    /// The Octel mailboxes read from an export and the log of a migration, with the migration itself:
    /// Load reads the export, MigrateData writes the mailboxes as subscribers of an AAM config.
    /// </summary>
    [DesignerCategory("code")]
    public class OMTDataSet : DataSet
    {
        /// <summary>
        /// Both events are static, so a handler added once hears every OMTDataSet instance; DoLog
        /// raises LogEvent but never writes to the Log table.
        /// </summary>
        public static event LogEventDelegate LogEvent;
        public static event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// The AAM subscriber form and its fields. Their real names and FIDs are not known here: the form
        /// is "subscriber", and the Nth field's FID is N &lt;&lt; 16, the rule CommonDiagramData uses for CM forms.
        /// </summary>
        public const string SUBSCRIBER_FORM = "subscriber";
        /// <summary>
        /// Worked values: 1 &lt;&lt; 16 = 65536, 2 &lt;&lt; 16 = 131072, 3 &lt;&lt; 16 = 196608.
        /// </summary>
        public const int MAILBOX_FID = 1 << 16;
        public const int NAME_FID = 2 << 16;
        public const int CLASS_OF_SERVICE_FID = 3 << 16;

        private readonly LogDataTable tableLog = new LogDataTable();
        private readonly MailboxTable tableMailbox = new MailboxTable();
        /// <summary>
        /// Only the Canceled setter changes this; once true it stays true, and MigrateData then
        /// stops at its first row.
        /// </summary>
        private bool m_bCanceled = false;

        public OMTDataSet()
        {
            DataSetName = "OMTDataSet";
            Tables.Add(tableLog);
            Tables.Add(tableMailbox);
        }

        public LogDataTable Log
        {
            get { return tableLog; }
        }

        public MailboxTable MailboxDataTable
        {
            get { return tableMailbox; }
        }

        /// <summary>
        /// Set from the dialog's thread while the worker polls it.
        /// </summary>
        public bool Canceled
        {
            // Both accessors take the lock on this same instance, so a read never overlaps a
            // write.
            get { lock (this) { return m_bCanceled; } }
            set { lock (this) { m_bCanceled = value; } }
        }

        public void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }

        /// <summary>
        /// Raised with a null sender; with no handler the report is dropped.
        /// </summary>
        public static void ReportProgress(int progressValue, string progressInfo)
        {
            if (ProgressChanged != null)
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, progressInfo));
        }

        /// <summary>
        /// Reads the mango:User entries of an Octel export into the Mailbox table. A file that cannot be
        /// read is logged and thrown by OctelUsers.
        /// </summary>
        public void Load(string sXmlFile)
        {
            DoLog("Info", "Loading Octel users from " + sXmlFile);
            OctelUsers users = new OctelUsers(sXmlFile);
            // Extract must run before MailboxList reads the parsed users.
            users.Extract();
            // Rows are appended to whatever the table holds; nothing clears it here, so a second
            // Load adds the mailboxes again.
            foreach (OctelMailbox mailbox in users.MailboxList())
            {
                tableMailbox.AddMailboxRow(mailbox.sMailbox, mailbox.sDisplayName, mailbox.sClassOfService);
            }
            // Count is the whole table, including rows from earlier loads.
            DoLog("Info", "Loaded " + tableMailbox.Count + " Octel user(s).");
        }

        /// <summary>
        /// Writes the loaded mailboxes into the config's subscriber form, as OMTConfig's options say:
        /// existing subscribers deleted or kept, kept ones replaced or not, nameless users skipped, and
        /// the display name turned from the Octel format into the AAM one.
        /// </summary>
        public void MigrateData(string sConfigPath)
        {
            OMTConfig config = OMTConfig.Instance;
            string sFormPath = Path.Combine(sConfigPath, SUBSCRIBER_FORM + ".tbl");
            List<NetTableRecord> records = new List<NetTableRecord>();

            DoLog("Info", "Migrating Octel users into " + sConfigPath);
            // With DeleteExistingData set, or with no form file, records starts empty, so the
            // saved form holds only the migrated mailboxes.
            if (File.Exists(sFormPath) && !config.DeleteExistingData)
            {
                records = BaseDevice.LoadForm(sFormPath);
            }
            else if (config.DeleteExistingData)
            {
                DoLog("Info", "Existing subscribers are deleted.");
            }

            int nAdded = 0, nReplaced = 0, nKept = 0, nSkipped = 0, nDone = 0;
            foreach (MailboxRow row in tableMailbox.Rows)
            {
                // Returning here skips SaveForm, so a cancelled run leaves the form file as it
                // was.
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                // Dividing by Count + 1 keeps progress below 100 until the final report; with 3
                // rows it reads 25, 50, 75.
                ReportProgress((++nDone * 100) / (tableMailbox.Count + 1), "Migrating Octel users");

                string sFirst, sLast;
                SplitName(row.DisplayName, config.OctelNameFormat, out sFirst, out sLast);
                // With SkipNoNameRecord off, a nameless row goes on and may get an empty or
                // partial name.
                if (config.SkipNoNameRecord && (sFirst.Length == 0 || sLast.Length == 0))
                {
                    DoLog("Warning", "Mailbox " + row.Mailbox + " is skipped: no first or last name.");
                    nSkipped++;
                    continue;
                }
                // With ChangeName off, the export's display name is kept as read, untrimmed.
                string sName = config.ChangeName ? JoinName(sFirst, sLast, config.AAMNameFormat) : row.DisplayName;

                // Records added earlier in this loop are in the list, so a mailbox repeated in the
                // export counts as existing and is replaced or kept.
                NetTableRecord record = records.Find(r => r.Get(MAILBOX_FID) == row.Mailbox);
                if (record == null)
                {
                    record = new NetTableRecord();
                    record.Set(MAILBOX_FID, row.Mailbox);
                    records.Add(record);
                    nAdded++;
                }
                else if (config.ReplaceRecords)
                {
                    nReplaced++;
                }
                else
                {
                    DoLog("Warning", "Mailbox " + row.Mailbox + " exists and is kept.");
                    nKept++;
                    continue;
                }
                // On replace only the name and class of service are set; other fields of the
                // loaded record stay. A null class of service is stored as empty.
                record.Set(NAME_FID, sName ?? string.Empty);
                record.Set(CLASS_OF_SERVICE_FID, row.ClassOfService ?? string.Empty);
            }

            // SaveForm gets the whole list, including loaded records no mailbox touched.
            if (BaseDevice.SaveForm(records, sFormPath))
            {
                DoLog("Info", string.Format("{0} subscriber(s) added, {1} replaced, {2} kept, {3} skipped.", nAdded, nReplaced, nKept, nSkipped));
                ReportProgress(100, "Migration complete");
            }
            else
            {
                DoLog("Error", "Cannot save the subscriber table " + sFormPath + ".");
                ReportProgress(100, "Migration failed");
            }
        }

        /// <summary>
        /// "Last, First" and "First, Last" split at the comma; "First Last" takes the last word as the last
        /// name, "Last First" the first word. A part that is not there is empty.
        /// </summary>
        private static void SplitName(string sName, OMTConfig.dispNameFormat format, out string sFirst, out string sLast)
        {
            sName = (sName ?? string.Empty).Trim();
            bool comma = format == OMTConfig.dispNameFormat.FNAME_COMMA_LNAME || format == OMTConfig.dispNameFormat.LNAME_COMMA_FNAME;
            // "Smith, John" as LNAME_COMMA_FNAME splits at index 5 into "Smith" and "John". "Mary
            // Ann Lee" as FNAME_SPACE_LNAME splits at the last space into "Mary Ann" and "Lee".
            // "Lee Mary Ann" as LNAME_SPACE_FNAME splits at the first space into "Lee" and "Mary
            // Ann".
            int i = comma ? sName.IndexOf(',') : format == OMTConfig.dispNameFormat.FNAME_SPACE_LNAME ? sName.LastIndexOf(' ') : sName.IndexOf(' ');
            // With no separator the whole name is the head, so first-name-first formats give only
            // a first name and the others only a last name.
            string sHead = (i < 0 ? sName : sName.Substring(0, i)).Trim();
            string sTail = (i < 0 ? string.Empty : sName.Substring(i + 1)).Trim();
            // The head is the first name only for FNAME_COMMA_LNAME and FNAME_SPACE_LNAME; every
            // other format takes it as the last name.
            bool firstAhead = format == OMTConfig.dispNameFormat.FNAME_COMMA_LNAME || format == OMTConfig.dispNameFormat.FNAME_SPACE_LNAME;
            sFirst = firstAhead ? sHead : sTail;
            sLast = firstAhead ? sTail : sHead;
        }

        /// <summary>
        /// Builds the name in the target format. "John" and "Smith" as LNAME_COMMA_FNAME give
        /// "Smith, John"; with an empty part the comma is dropped, so "" and "Smith" give "Smith".
        /// </summary>
        private static string JoinName(string sFirst, string sLast, OMTConfig.dispNameFormat format)
        {
            switch (format)
            {
                case OMTConfig.dispNameFormat.FNAME_SPACE_LNAME:
                    return (sFirst + " " + sLast).Trim();
                case OMTConfig.dispNameFormat.LNAME_SPACE_FNAME:
                    return (sLast + " " + sFirst).Trim();
                case OMTConfig.dispNameFormat.LNAME_COMMA_FNAME:
                    return sFirst.Length == 0 || sLast.Length == 0 ? sLast + sFirst : sLast + ", " + sFirst;
                // FNAME_COMMA_LNAME and any format not listed above end up here.
                default:
                    return sFirst.Length == 0 || sLast.Length == 0 ? sFirst + sLast : sFirst + ", " + sLast;
            }
        }

        /// <summary>
        /// The overrides make NewRow build a LogRow and let DataTable create a LogDataTable when it
        /// makes a new instance of the table.
        /// </summary>
        public class LogDataTable : DataTable
        {
            public LogDataTable()
            {
                TableName = "Log";
                Columns.Add("Severity", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public LogRow AddLogRow(string Severity, string Description)
            {
                LogRow row = (LogRow)NewRow();
                // The array's order must match the column order Severity, Description.
                row.ItemArray = new object[] { Severity, Description };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance()
            {
                return new LogDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(LogRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LogRow(builder);
            }
        }

        public class LogRow : DataRow
        {
            internal LogRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string Severity
            {
                // A DBNull cell gives null through the as cast.
                get { return this["Severity"] as string; }
            }

            public string Description
            {
                get { return this["Description"] as string; }
            }
        }

        /// <summary>
        /// Follows the LogDataTable pattern, with MailboxRow as the row type.
        /// </summary>
        public class MailboxTable : DataTable
        {
            public MailboxTable()
            {
                TableName = "Mailbox";
                Columns.Add("Mailbox", typeof(string));
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("ClassOfService", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public MailboxRow AddMailboxRow(string Mailbox, string DisplayName, string ClassOfService)
            {
                MailboxRow row = (MailboxRow)NewRow();
                // The array's order must match the columns Mailbox, DisplayName, ClassOfService.
                row.ItemArray = new object[] { Mailbox, DisplayName, ClassOfService };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance()
            {
                return new MailboxTable();
            }

            protected override Type GetRowType()
            {
                return typeof(MailboxRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MailboxRow(builder);
            }
        }

        public class MailboxRow : DataRow
        {
            internal MailboxRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string Mailbox
            {
                // A DBNull cell gives null, which is why MigrateData and SplitName handle null
                // values.
                get { return this["Mailbox"] as string; }
            }

            public string DisplayName
            {
                get { return this["DisplayName"] as string; }
            }

            public string ClassOfService
            {
                get { return this["ClassOfService"] as string; }
            }
        }
    }
}
