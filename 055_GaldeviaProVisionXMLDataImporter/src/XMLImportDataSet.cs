using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Galdevia.ProVision.Importer;
using Galdevia.ProVision.XMLDataImporter.Model;

namespace Galdevia.ProVision.XMLDataImporter.Data
{
    /// <summary>
    /// Typed DataSet of one import: the log of its steps, the commands of the loaded files with
    /// the table chosen for each (Selection), and the files' records. Load reads a folder of data
    /// files, Import writes the chosen commands' records into a config's tables by the model.
    /// Both tell their progress and log through the static events; the last progress is 100.
    /// </summary>
    public class XMLImportDataSet : System.Data.DataSet
    {
        /// <summary>
        /// Value of Config.GENERATED_FID that marks a record to be sent.
        /// </summary>
        private const string MARK_TO_SEND = "n";

        private readonly LogDataTable m_log = new LogDataTable();
        private readonly SelectionDataTable m_selection = new SelectionDataTable();
        // The records of each loaded file, by file name.
        private readonly Dictionary<string, DataSet> m_files = new Dictionary<string, DataSet>();

        public static event LogEventDelegate LogEvent;
        public static event ProgressChangedEventHandler ProgressChanged;

        public XMLImportDataSet()
        {
            DataSetName = "XMLImportDataSet";
            Tables.AddRange(new DataTable[] { m_log, m_selection });
        }

        public LogDataTable Log { get { return m_log; } }
        public SelectionDataTable Selection { get { return m_selection; } }

        public string Type { get; set; }
        /// <summary>
        /// Import empties each table before it writes into it.
        /// </summary>
        public bool Override { get; set; }
        public bool Complete { get; set; }
        public bool Canceled { get; set; }
        public bool Cancelling { get; set; }

        /// <summary>
        /// Reads each XML data file of the folder, expanding its scrolling records, and lists its
        /// commands in Selection with the model's table. A file that cannot be read is logged as an
        /// error and left out.
        /// </summary>
        public void Load(string sConfig, string sDirectory)
        {
            Cancelling = false;
            Canceled = false;
            Selection.Clear();
            m_files.Clear();
            OnProgress(0, "Loading...");
            OnLog("Info", string.Format("Loading the XML files of {0} for {1}.", sDirectory, sConfig));

            string[] files = Directory.GetFiles(sDirectory, "*.xml");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
            for (int i = 0; i < files.Length; i++)
            {
                if (Cancelling)
                {
                    Canceled = true;
                    OnLog("Warning", "Load canceled.");
                    break;
                }
                string sFile = Path.GetFileName(files[i]);
                OnProgress(i * 100 / files.Length, "Loading " + sFile);
                try
                {
                    DataSet data;
                    using (StreamReader reader = new StreamReader(files[i]))
                    {
                        data = (DataSet)serializer.Deserialize(reader);
                    }
                    data.TrimCommands();
                    data.ProcessRecords();
                    foreach (string sCommand in data.Commands)
                    {
                        Selection.AddSelectionRow(sFile, sCommand, Config.DefaultTable(sCommand, Type));
                    }
                    m_files[sFile] = data;
                    OnLog("Info", string.Format("{0}: {1} records loaded.", sFile, data.Count));
                }
                catch (Exception e)
                {
                    OnLog("Error", string.Format("{0} cannot be loaded: {1}", sFile, e.InnerException == null ? e.Message : e.InnerException.Message));
                }
            }
            OnProgress(100, Canceled ? "Load canceled." : "Load complete.");
        }

        /// <summary>
        /// Writes the records of each command that has a table in Selection into that table of
        /// the config (config\table.tbl). A record whose key data is in the table already replaces
        /// that record's values; with Override the table is emptied first.
        /// </summary>
        public void Import(string sConfig)
        {
            Cancelling = false;
            Canceled = false;
            Complete = false;
            OnProgress(0, "Importing...");

            List<string> written = new List<string>();
            for (int i = 0; i < Selection.Count; i++)
            {
                if (Cancelling)
                {
                    Canceled = true;
                    OnLog("Warning", "Import canceled.");
                    break;
                }
                // The grid may still hold its last edit as the proposed version, which the indexer reads.
                DataRow row = Selection.Rows[i];
                string sTable = row["Table"] as string;
                if (string.IsNullOrEmpty(sTable))
                {
                    continue;
                }
                string sCommand = (string)row["Command"];
                OnProgress(i * 100 / Selection.Count, string.Format("Importing {0} into {1}", sCommand, sTable));
                try
                {
                    ImportTable(sConfig, (string)row["File"], sCommand, sTable, Override && !written.Contains(sTable));
                    written.Add(sTable);
                }
                catch (Exception e)
                {
                    OnLog("Error", string.Format("{0} cannot be imported into {1}: {2}", sCommand, sTable, e.Message));
                }
            }
            Complete = !Canceled;
            OnProgress(100, Complete ? "Import complete." : "Import canceled.");
        }

        /// <summary>
        /// A table other than the command's model table takes the records as they are (simple).
        /// </summary>
        private void ImportTable(string sConfig, string sFile, string sCommand, string sTable, bool bEmpty)
        {
            bool bSimple = sTable != Config.DefaultTable(sCommand, Type);
            PVN.Table table = new PVN.TableClass();
            if (!table.Open(sTable, Path.Combine(sConfig, sTable + ".tbl")))
            {
                throw new IOException(string.Format("Cannot open '{0}' table. Check that table is not open by ProVision or another application.", sTable));
            }
            try
            {
                List<PvnRecord> records = new List<PvnRecord>();
                table.First();
                while (!bEmpty && !table.Eof)
                {
                    PvnRecord old = new PvnRecord();
                    old.Read(table);
                    records.Add(old);
                }

                int iAdded = 0, iReplaced = 0, iSkipped = 0;
                foreach (Record record in m_files[sFile].Records)
                {
                    if (Config.GetDisplayCommand(record.Command) != sCommand)
                    {
                        continue;
                    }
                    List<string> errors = new List<string>();
                    Dictionary<int, string> data = Config.SetData(record.Command, record.GetFields(ref errors), ref errors, bSimple);
                    foreach (string sError in errors)
                    {
                        OnLog("Warning", string.Format("{0}, {1}: {2}", sFile, record.Command, sError));
                    }
                    // An empty record is one the model's conditions leave out.
                    if (data.Count == 0)
                    {
                        iSkipped++;
                        continue;
                    }
                    foreach (KeyValuePair<int, string> key in Config.SetKeyData(record.Command))
                    {
                        data[key.Key] = key.Value;
                    }
                    data[Config.GENERATED_FID] = MARK_TO_SEND;

                    PvnRecord rec = new PvnRecord();
                    foreach (KeyValuePair<int, string> field in data)
                    {
                        rec.Append(field.Key, field.Value);
                    }
                    PvnRecord existing = FindRecord(records, Config.GetKeyData(record.Command, data));
                    if (existing == null)
                    {
                        records.Add(rec);
                        iAdded++;
                    }
                    else
                    {
                        existing.Replace(rec);
                        iReplaced++;
                    }
                }

                table.RemoveAll();
                foreach (PvnRecord rec in records)
                {
                    rec.AddToTable(table);
                }
                OnLog("Info", string.Format("{0}, {1}: {2} records added to {3}, {4} replaced, {5} left out.", sFile, sCommand, iAdded, sTable, iReplaced, iSkipped));
            }
            finally
            {
                table.Close();
            }
        }

        /// <summary>
        /// The record holding every key value; none where the model gives no key.
        /// </summary>
        private static PvnRecord FindRecord(List<PvnRecord> records, Dictionary<int, string> key)
        {
            if (key.Count == 0)
            {
                return null;
            }
            foreach (PvnRecord rec in records)
            {
                bool bMatch = true;
                foreach (KeyValuePair<int, string> field in key)
                {
                    bMatch &= rec.Get(field.Key) == field.Value;
                }
                if (bMatch)
                {
                    return rec;
                }
            }
            return null;
        }

        private void OnProgress(int iPercent, string sState)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs(iPercent, sState));
            }
        }

        private static void OnLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
            {
                LogEvent(sLvl, sDesc);
            }
        }

        public class LogDataTable : DataTable
        {
            public LogDataTable() : base("Log")
            {
                Columns.Add("Severity", typeof(string));
                Columns.Add("Description", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public DataRow AddLogRow(string Severity, string Description)
            {
                return Rows.Add(Severity, Description);
            }
        }

        public class SelectionDataTable : DataTable
        {
            public SelectionDataTable() : base("Selection")
            {
                Columns.Add("File", typeof(string));
                Columns.Add("Command", typeof(string));
                Columns.Add("Table", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public DataRow AddSelectionRow(string File, string Command, string Table)
            {
                return Rows.Add(File, Command, Table);
            }
        }
    }
}
