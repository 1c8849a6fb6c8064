using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.DALDENIX.Data
{
    /// <summary>
    /// The log and summary of a tenant migration, with the migration itself: the tenants of a source CM config,
    /// the chosen tenant's records (kept in DALDENIXConfig.TenantData) and their writing into the target config.
    /// </summary>
    [DesignerCategory("code")]
    public class DALDENIXDataSet : DataSet
    {
        public static event LogEventDelegate LogEvent;
        public static event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// The fields of the tenant form that the tool reads. The real FIDs are not known here: the Nth field's
        /// FID is N &lt;&lt; 16, the rule CommonDiagramData uses for CM forms.
        /// </summary>
        public const int TENANT_NUMBER_FID = 1 << 16;
        public const int TENANT_DESCRIPTION_FID = 2 << 16;

        private readonly LogDataTable tableLog = new LogDataTable();
        private readonly SummaryDataTable tableSummary = new SummaryDataTable();
        private bool m_bCanceled = false;

        public DALDENIXDataSet()
        {
            DataSetName = "DALDENIXDataSet";
            Tables.Add(tableLog);
            Tables.Add(tableSummary);
        }

        public LogDataTable Log
        {
            get { return tableLog; }
        }

        public SummaryDataTable Summary
        {
            get { return tableSummary; }
        }

        /// <summary>
        /// Set from the dialog's thread while the worker polls it.
        /// </summary>
        public bool Canceled
        {
            get { lock (this) { return m_bCanceled; } }
            set { lock (this) { m_bCanceled = value; } }
        }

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
        /// The tenants of a config as "N - Description"; false when its tenant table cannot be read.
        /// </summary>
        public bool LoadSourceTenant(string sConfigPath, out List<string> tenants)
        {
            tenants = null;
            List<NetTableRecord> records = OpenForm(sConfigPath);
            if (records == null)
                return false;

            tenants = new List<string>();
            foreach (NetTableRecord record in records)
            {
                tenants.Add(record.Get(TENANT_NUMBER_FID) + " - " + record.Get(TENANT_DESCRIPTION_FID));
            }
            return true;
        }

        /// <summary>
        /// Keeps the records of the given tenant in DALDENIXConfig.TenantData, by key, and lists them in the
        /// Site Estimate Report.
        /// </summary>
        public bool ParseSourceConfig(string sSourceConfig, string sTenant)
        {
            DALDENIXConfig config = DALDENIXConfig.Instance;
            config.TenantData = null;
            ReportProgress(0, "Loading tenant " + sTenant);
            DoLog("Info", "Loading tenant " + sTenant + " from source config " + sSourceConfig);

            List<NetTableRecord> records = OpenForm(sSourceConfig);
            if (records == null)
            {
                DoLog("Error", "Table tenant cannot be opened (either already opened or not there).");
                ReportProgress(100, "Loading tenant failed");
                return false;
            }

            Summary.AddSummaryRow("Tenant", "Description", "");
            foreach (NetTableRecord record in records)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return false;
                }
                if (record.Get(TENANT_NUMBER_FID) == sTenant)
                {
                    config.TenantData[sTenant] = record;
                    Summary.AddSummaryRow(sTenant, record.Get(TENANT_DESCRIPTION_FID), "");
                }
            }

            Summary.AddSummaryRow("", "", "");
            Summary.AddSummaryRow("No. of tenant record/s in source config", config.TenantData.Count.ToString(), "");
            DoLog("Info", "Loaded " + config.TenantData.Count + " record/s of tenant " + sTenant + ".");
            ReportProgress(100, "Tenant loaded");
            return true;
        }

        /// <summary>
        /// Writes the kept tenant records into the target config's tenant table, by DALDENIXConfig.Replace:
        /// all target records deleted first, a record of the same key replaced, or only new keys added.
        /// </summary>
        public void CreatePvnTable(string sTargetConfig)
        {
            DALDENIXConfig config = DALDENIXConfig.Instance;
            ReportProgress(0, "Writing tenant data");
            List<NetTableRecord> target = OpenForm(sTargetConfig) ?? new List<NetTableRecord>();
            if (config.Replace == DALDENIXConfig.REPLACE.DeleteAll)
            {
                DoLog("Info", "Deleting " + target.Count + " tenant record/s of the target config.");
                target.Clear();
            }

            int nAdded = 0, nReplaced = 0, nKept = 0;
            foreach (KeyValuePair<string, NetTableRecord> tenant in config.TenantData)
            {
                if (Canceled)
                {
                    DoLog("Warning", "Operation Canceled");
                    ReportProgress(100, "Operation Canceled");
                    return;
                }
                int i = target.FindIndex(r => r.Get(TENANT_NUMBER_FID) == tenant.Key);
                if (i < 0)
                {
                    target.Add(tenant.Value);
                    nAdded++;
                }
                else if (config.Replace == DALDENIXConfig.REPLACE.ReplaceExisiting)
                {
                    target[i] = tenant.Value;
                    nReplaced++;
                }
                else
                {
                    DoLog("Warning", "Tenant " + tenant.Key + " is defined in the target config and is kept.");
                    nKept++;
                }
            }

            if (!BaseDevice.SaveForm(target, TenantForm(sTargetConfig)))
            {
                DoLog("Error", "Cannot save the tenant table of " + sTargetConfig + ".");
                Canceled = true;
                return;
            }
            Summary.AddSummaryRow("Tenant records added", nAdded.ToString(), "");
            Summary.AddSummaryRow("Tenant records replaced", nReplaced.ToString(), "");
            Summary.AddSummaryRow("Tenant records kept", nKept.ToString(), "");
        }

        public void CompleteMigrationReport()
        {
            Summary.AddSummaryRow("", "", "");
            Summary.AddSummaryRow("Number of tenant records migrated", DALDENIXConfig.Instance.TenantData.Count.ToString(), "");
            DoLog("Info", "Done");
            ReportProgress(100, "Migration complete!");
        }

        private static string TenantForm(string sConfigPath)
        {
            return Path.Combine(sConfigPath, Form.TENANT + ".tbl");
        }

        /// <summary>
        /// The records of the config's tenant table, or null when it is not there or cannot be read.
        /// </summary>
        private static List<NetTableRecord> OpenForm(string sConfigPath)
        {
            try
            {
                return BaseDevice.LoadForm(TenantForm(sConfigPath));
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

        public class SummaryDataTable : DataTable
        {
            public SummaryDataTable()
            {
                TableName = "Summary";
                Columns.Add("ItemName", typeof(string));
                Columns.Add("ItemValue", typeof(string));
                Columns.Add("ItemValue2", typeof(string));
            }

            public DataRow AddSummaryRow(string ItemName, string ItemValue, string ItemValue2)
            {
                return Rows.Add(ItemName, ItemValue, ItemValue2);
            }
        }
    }
}
