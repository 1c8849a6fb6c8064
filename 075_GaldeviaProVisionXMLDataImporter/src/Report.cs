using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.XMLDataImporter.Model;

namespace Galdevia.ProVision.XMLDataImporter
{
    /// <summary>
    /// The log of an import (a table of Severity and Description) as a workbook, made from the
    /// tool's template in install\Data\XMLImporter.
    /// </summary>
    public class Report : DisplayTableInExcelReport
    {
        public Report(string sName, DataTable log, string sConfig)
            : base(sName, log.DataSet)
        {
            m_dataTable = log;
        }

        protected override string SourcePath
        {
            get { return Path.Combine(Config.pvBinPath, "..\\Data\\XMLImporter"); }
        }

        protected override string EXCEL_FILE_TEMPLATE
        {
            get { return "ReportTemp.xls"; }
        }
    }
}
