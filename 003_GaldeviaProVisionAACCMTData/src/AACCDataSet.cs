using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.AACCMT.Data
{
    /// <summary>
    /// The agent stations of a CM config (Station), the station models it offers (Model) and the log, with the
    /// work of each task: Load and Read fill Station, LoadModel fills Model, CreatePvnTable writes the stations
    /// into the config's station table and Check checks the marked stations' names.
    /// </summary>
    [DesignerCategory("code")]
    public class AACCDataSet : DataSet
    {
        public static event LogEventDelegate LogEvent;
        public static event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// The station and model form fields, as HSMTDataSet and AMTDataSet read them.
        /// </summary>
        private const int GENERATED_FID = 1;
        private const int MODEL_FID = 3;
        private const int EXTENSION_FID = -2147090688;
        private const int NAME_FID = -2147221760;
        private const int TYPE_FID = 5242624;

        private const string STATION_FORM = "station.tbl";
        private const string MODEL_FORM = "model.tbl";

        /// <summary>
        /// The agent-name rule of the SIP Config Tool workbook (ExcelSIPConfig): two words, with a comma, a
        /// comma and a space, or a space between them.
        /// </summary>
        private const string AGENT_NAME_REGEX = "^([A-Za-z0-9]+)(\\,|\\,\\s|\\s)([A-Za-z0-9]+)$";

        private readonly LogDataTable tableLog = new LogDataTable();
        private readonly ModelDataTable tableModel = new ModelDataTable();
        private readonly StationDataTable tableStation = new StationDataTable();
        private bool m_bCanceled = false;

        public AACCDataSet()
        {
            DataSetName = "AACCDataSet";
            Tables.Add(tableLog);
            Tables.Add(tableModel);
            Tables.Add(tableStation);
        }

        public LogDataTable Log
        {
            get { return tableLog; }
        }

        public ModelDataTable Model
        {
            get { return tableModel; }
        }

        public StationDataTable Station
        {
            get { return tableStation; }
        }

        /// <summary>
        /// Set from the dialog's thread while the worker polls it.
        /// </summary>
        public bool Canceled
        {
            get { lock (this) { return m_bCanceled; } }
            set { lock (this) { m_bCanceled = value; } }
        }

        /// <summary>
        /// SIP workbook options the map dialog sets: first name before last name, the first login ID of a
        /// counted run (empty for none), and the extension as login ID.
        /// </summary>
        public bool SIPnameArrange { get; set; }
        public string SIPloginID { get; set; }
        public bool SIPappendExt { get; set; }

        public void DoLog(string sLvl, string sDesc)
        {
            if (LogEvent != null)
                LogEvent(sLvl, sDesc);
        }

        public static void ReportProgress(int progressValue, string progressInfo)
        {
            if (ProgressChanged != null)
                ProgressChanged(null, new ProgressChangedEventArgs(progressValue, progressInfo));
        }

        /// <summary>
        /// Progress of work done outside the data set, such as filling the SIP workbook.
        /// </summary>
        public void ReportExternalProgress(int progressValue, string progressInfo)
        {
            ReportProgress(progressValue, progressInfo);
        }

        public string getExtFromStation(DataRow row)
        {
            return row["Extension"].ToString();
        }

        public string getModelFromstation(DataRow row)
        {
            return row["Model"].ToString();
        }

        public string getNameFromstation(DataRow row)
        {
            return row["Name"].ToString();
        }

        /// <summary>
        /// A new agent station, without name or model, for each extension.
        /// </summary>
        public void Load(List<string> extensions)
        {
            ReportProgress(0, "Creating agent stations");
            foreach (string extension in extensions)
            {
                Station.AddStationRow(extension, "", "");
            }
            DoLog("Info", extensions.Count + " agent station(s) to create.");
            ReportProgress(99, "Agent stations created");
        }

        /// <summary>
        /// The config's stations, read from its station table.
        /// </summary>
        public void Read(string sConfig)
        {
            ReportProgress(0, "Reading stations");
            DoLog("Info", "Reading the stations of " + sConfig);
            List<NetTableRecord> records = OpenForm(Path.Combine(sConfig, STATION_FORM));
            if (records == null)
            {
                DoLog("Error", "Table station cannot be opened (either already opened or not there).");
                ReportProgress(100, "Reading stations failed");
                return;
            }
            foreach (NetTableRecord record in records)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                Station.AddStationRow(record.Get(EXTENSION_FID), record.Get(NAME_FID), "");
            }
            DoLog("Info", "Read " + Station.Count + " station(s).");
            ReportProgress(100, "Stations read");
        }

        /// <summary>
        /// The station models of the config's model table.
        /// </summary>
        public void LoadModel(string sConfig)
        {
            ReportProgress(0, "Loading models");
            List<NetTableRecord> records = OpenForm(Path.Combine(sConfig, MODEL_FORM));
            if (records == null)
            {
                DoLog("Error", "Table model cannot be opened (either already opened or not there).");
                ReportProgress(100, "Loading models failed");
                return;
            }
            foreach (NetTableRecord record in records)
            {
                if (record.Get(MODEL_FID) != string.Empty)
                    Model.AddModelRow(record.Get(MODEL_FID));
            }
            DoLog("Info", "Loaded " + Model.Count + " model(s).");
            ReportProgress(100, "Models loaded");
        }

        /// <summary>
        /// Writes the stations into the config's station table: a station with a model gets the model's
        /// fields, its extension and its name (the extension when it has none); a station of the table that
        /// has no model keeps its fields and takes the new name.
        /// </summary>
        public void CreatePvnTable(string sConfig)
        {
            ReportProgress(0, "Writing the station table");
            string sFormPath = Path.Combine(sConfig, STATION_FORM);
            List<NetTableRecord> models = OpenForm(Path.Combine(sConfig, MODEL_FORM)) ?? new List<NetTableRecord>();
            List<NetTableRecord> stations = File.Exists(sFormPath) ? OpenForm(sFormPath) : new List<NetTableRecord>();
            if (stations == null)
            {
                DoLog("Error", "Table station cannot be opened (either already opened or not there).");
                ReportProgress(100, "Writing the station table failed");
                return;
            }

            int nWritten = 0;
            foreach (DataRow row in Station.Rows)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                string sExtension = getExtFromStation(row), sModel = getModelFromstation(row), sName = getNameFromstation(row);
                NetTableRecord model = models.Find(r => r.Get(MODEL_FID) == sModel);
                int i = stations.FindIndex(r => r.Get(EXTENSION_FID) == sExtension);
                NetTableRecord station;
                if (model != null)
                {
                    station = new NetTableRecord();
                    foreach (int fid in model.Keys())
                    {
                        if (fid != MODEL_FID && fid != GENERATED_FID)
                            station.Set(fid, model.Get(fid));
                    }
                    station.Set(EXTENSION_FID, sExtension);
                }
                else if (i >= 0)
                {
                    station = stations[i];
                }
                else
                {
                    DoLog("Warning", "Station " + sExtension + " has no model and is not created.");
                    continue;
                }
                station.Set(NAME_FID, sName.Length > 0 ? sName : sExtension);
                if (i >= 0)
                    stations[i] = station;
                else
                    stations.Add(station);
                nWritten++;
            }

            if (BaseDevice.SaveForm(stations, sFormPath))
            {
                DoLog("Info", nWritten + " station(s) written to " + sFormPath + ".");
                ReportProgress(100, "Station table written");
            }
            else
            {
                DoLog("Error", "Cannot save the station table " + sFormPath + ".");
                ReportProgress(100, "Writing the station table failed");
            }
        }

        /// <summary>
        /// Logs each station marked for checking whose name fails the agent-name rule.
        /// </summary>
        public void Check(string sConfig)
        {
            ReportProgress(0, "Checking agent names");
            Regex agentName = new Regex(AGENT_NAME_REGEX);
            int nChecked = 0, nFailed = 0;
            foreach (DataRow row in Station.Rows)
            {
                if (getModelFromstation(row) != "Check_Me")
                    continue;
                nChecked++;
                if (!agentName.IsMatch(getNameFromstation(row)))
                {
                    DoLog("Warning", "Station " + getExtFromStation(row) + " name '" + getNameFromstation(row) + "' is not a valid agent name (\"First Last\" or \"Last, First\").");
                    nFailed++;
                }
            }
            DoLog("Info", nChecked + " station(s) checked in " + sConfig + ", " + nFailed + " with an invalid agent name.");
            ReportProgress(100, "Check complete");
        }

        /// <summary>
        /// The records of a table file, or null when it is not there or cannot be read.
        /// </summary>
        private static List<NetTableRecord> OpenForm(string sFormPath)
        {
            try
            {
                return BaseDevice.LoadForm(sFormPath);
            }
            catch
            {
                return null;
            }
        }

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

            public DataRow AddLogRow(string Severity, string Description)
            {
                return Rows.Add(Severity, Description);
            }
        }

        public class ModelDataTable : DataTable
        {
            public ModelDataTable()
            {
                TableName = "Model";
                Columns.Add("Name", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public DataRow AddModelRow(string Name)
            {
                return Rows.Add(Name);
            }
        }

        public class StationDataTable : DataTable
        {
            public StationDataTable()
            {
                TableName = "Station";
                Columns.Add("Extension", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Model", typeof(string));
            }

            public int Count
            {
                get { return Rows.Count; }
            }

            public DataRow AddStationRow(string Extension, string Name, string Model)
            {
                return Rows.Add(Extension, Name, Model);
            }
        }
    }
}
