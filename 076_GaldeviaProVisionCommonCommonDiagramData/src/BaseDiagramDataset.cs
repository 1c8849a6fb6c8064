using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using Form = System.Windows.Forms.Form;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonDiagramData
{
    /// <summary>
    /// The data a diagram tool draws from: the Title and EventLog tables every tool has, plus the
    /// tool's own tables (ExtendedTables), which OnLoad fills from the config being loaded.
    /// </summary>
    public abstract class BaseDiagramDataset : DataSet
    {
        #region Members

        protected string mConfigPath;
        private bool mCancelled;
        private Form mBoundForm;
        private readonly TitleDataTable mTitle = new TitleDataTable("Title");
        private readonly EventLogDataTable mEventLog = new EventLogDataTable("EventLog");

        #endregion

        #region Constructors

        protected BaseDiagramDataset()
        {
            DataSetName = "BaseDiagramDataset";
            Tables.Add(mTitle);
            Tables.Add(mEventLog);
        }

        #endregion

        public event ProgressChangedEventHandler ProgressChanged;

        #region Properties

        public abstract BaseDiagramConfig Config { get; }

        /// <summary>
        /// The tool's own tables; they are saved in the report with this dataset's tables.
        /// </summary>
        public abstract DataSet ExtendedTables { get; }

        /// <summary>
        /// Whether there is anything to draw: by default, whether any extended table has rows.
        /// </summary>
        public virtual bool HasRelevantData
        {
            get
            {
                if (ExtendedTables != null)
                {
                    foreach (DataTable table in ExtendedTables.Tables)
                    {
                        if (table.Rows.Count > 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public virtual bool HasProcessErrors
        {
            get { return HasEvents(Severity.Error); }
        }

        public bool HasProcessWarnings
        {
            get { return HasEvents(Severity.Warning); }
        }

        public bool Cancelled
        {
            get { return mCancelled; }
        }

        /// <summary>
        /// The form the dataset is shown on, for work that must run on its thread.
        /// </summary>
        public Form BoundForm
        {
            get { return mBoundForm; }
            set { mBoundForm = value; }
        }

        public TitleDataTable Title
        {
            get { return mTitle; }
        }

        public EventLogDataTable EventLog
        {
            get { return mEventLog; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the config at configPath: a title row with the customer name, then the tool's
        /// tables through OnLoad. A load failure is logged as an error, not thrown.
        /// </summary>
        public void Load(string configPath)
        {
            mCancelled = false;
            mConfigPath = configPath;
            Clear();
            ReportProgress(0, "Loading configuration {0}...", Path.GetFileName(configPath));
            Title.AddTitleRow(DateTime.Now, Config.CustomerName, configPath);
            try
            {
                OnLoad();
            }
            catch (Exception e)
            {
                Log(Severity.Error, "Failed to load the configuration: {0}", e.Message.Trim());
            }
            if (!mCancelled)
            {
                ReportProgress(100, "Configuration loaded");
            }
        }

        public void Cancel()
        {
            mCancelled = true;
        }

        /// <summary>
        /// Writes this dataset and the extended tables to the config's report file.
        /// </summary>
        public void Save()
        {
            BaseConfig.CreateDirectory(Path.GetDirectoryName(Config.Report));
            DataSet report = new DataSet(DataSetName);
            report.Merge(this);
            if (ExtendedTables != null)
            {
                report.Merge(ExtendedTables);
            }
            report.WriteXml(Config.Report, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reads back what Save wrote, into this dataset and the extended tables.
        /// </summary>
        public void LoadFromReport()
        {
            DataSet report = new DataSet();
            report.ReadXml(Config.Report, XmlReadMode.ReadSchema);
            Clear();
            Merge(report, false, MissingSchemaAction.Ignore);
            if (ExtendedTables != null)
            {
                ExtendedTables.Clear();
                ExtendedTables.Merge(report, false, MissingSchemaAction.Ignore);
            }
        }

        public void Log(Severity severity, string message, params object[] args)
        {
            EventLog.AddEventLogRow(severity.ToString(), (args == null || args.Length == 0) ? message : string.Format(message, args));
        }

        public void ReportProgress(int progressValue, string progressInfo, params object[] args)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs(progressValue, String.Format(progressInfo, args)));
            }
        }

        /// <summary>
        /// The rows of table whose boolean column is true, typed as the table's rows.
        /// </summary>
        public static DataRow[] GetSelectedRows(DataTable table, DataColumn column)
        {
            return table.Select(string.Format("[{0}] = true", column.ColumnName));
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Fills the tool's tables from mConfigPath.
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        #endregion

        private bool HasEvents(Severity severity)
        {
            return EventLog.Select(string.Format("Severity = '{0}'", severity)).Length > 0;
        }

        #region Typed Tables

        public class TitleDataTable : TypedTable<TitleRow>
        {
            public TitleDataTable(string tableName)
                : base(tableName)
            {
                Columns.Add("Date", typeof(DateTime));
                Columns.Add("CustomerName", typeof(string));
                Columns.Add("Config", typeof(string));
            }

            public TitleRow AddTitleRow(DateTime date, string customerName, string config)
            {
                TitleRow row = (TitleRow)NewRow();
                row.ItemArray = new object[] { date, customerName, config };
                Rows.Add(row);
                return row;
            }
        }

        public class TitleRow : DataRow
        {
            internal TitleRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public DateTime Date
            {
                get { return (DateTime)this["Date"]; }
                set { this["Date"] = value; }
            }

            public string CustomerName
            {
                get { return this["CustomerName"] as string; }
                set { this["CustomerName"] = value; }
            }

            public string Config
            {
                get { return this["Config"] as string; }
                set { this["Config"] = value; }
            }
        }

        public class EventLogDataTable : TypedTable<EventLogRow>
        {
            public EventLogDataTable(string tableName)
                : base(tableName)
            {
                Columns.Add("Severity", typeof(string));
                Columns.Add("Message", typeof(string));
            }

            public EventLogRow AddEventLogRow(string severity, string message)
            {
                EventLogRow row = (EventLogRow)NewRow();
                row.ItemArray = new object[] { severity, message };
                Rows.Add(row);
                return row;
            }
        }

        public class EventLogRow : DataRow
        {
            internal EventLogRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string Severity
            {
                get { return this["Severity"] as string; }
                set { this["Severity"] = value; }
            }

            public string Message
            {
                get { return this["Message"] as string; }
                set { this["Message"] = value; }
            }
        }

        #endregion
    }
}
