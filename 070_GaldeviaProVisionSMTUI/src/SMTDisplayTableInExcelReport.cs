using System.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// SMT version of DisplayTableInExcelReport
	/// </summary>
	public class SMTDisplayTableInExcelReport : DisplayTableInExcelReport
	{
		/// <summary>
		/// Constructor
		/// <param name="tableName">Table Name</param>
		/// <param name="ds">Dataset</param>
		/// </summary>
		public SMTDisplayTableInExcelReport(string tableName, DataSet ds) : base(tableName, ds)
		{
		}
		/// <summary>
		/// Points the base report at the SMT merge path instead of the base class's source
		/// location.
		/// </summary>
		protected override string SourcePath
		{
			get { return SMTConfig.SMTMergePath; }
		}

		protected override string EXCEL_FILE_TEMPLATE
		{
			get { return "SMTTemp.xls"; }
		}
	}
}
