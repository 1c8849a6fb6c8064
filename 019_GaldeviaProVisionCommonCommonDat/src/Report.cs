namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This class is a container of report.
	/// </summary>
	public abstract class Report
	{
		/// <summary>
		/// The report type and report name constants share values, so a report type and a report
		/// name can hold the same string.
		/// </summary>
		public const string ESTIMATE_REPORT_TYPE = "Estimate Report";
		public const string OTHER_REPORT_TYPE = "Other Report";
		public const string MERGE_REPORT_TYPE = "Merge Report";

		public const string ESTIMATE_REPORT = "Estimate Report";
		public const string MERGE_REPORT = "Merge Report";
		public const string RENUMBERING_REPORT = "Renumbering Report";

		/// <summary>
		/// Merge report column headers, in the parameter order of AddMergeReportRow.
		/// </summary>
		public const string MERGE_REPORT_SWITCH_HEADER = "Device(Switch/CMS) Name";
		public const string MERGE_REPORT_FORM_HEADER = "Form Name";
		public const string MERGE_REPORT_FIELD_HEADER = "Field Name";
		public const string MERGE_REPORT_DESCRIPTION = "Description";

		/// <summary>
		/// Estimate report column headers comparing usage against a system capacity limit.
		/// </summary>
		public const string TOTAL_COL_HEADER    = "Total Used";
		public const string SYSTEM_LIMIT_COL_HEADER = "System Limit";

		/// <summary>
		///    The report name.
		/// </summary>
		public abstract string ReportName{get;}
		/// <summary>
		///    The count of rows in the report.
		/// </summary>
		public abstract int Count{get;}
		/// <summary>
		///    The count of columns of the report.
		/// </summary>
		public abstract int ColCount{get;}
		/// <summary>
		/// Determine sucessful or unsucessful report.
		/// </summary>
		public abstract bool Pass
		{
			get;
			set;
		}

		/// <summary>
		///    Clear all data in the report.
		/// </summary>
		public abstract void Clear();
		/// <summary>
		///    Accept changes.
		/// </summary>
		public abstract void AcceptChanges();
		/// <summary>
		///    Add a row to the report.
		/// </summary>
		/// <param name="row">An array of string representing the data of one row.</param>
		public abstract void AddRow(string[] row);

		/// <summary>
		///    Add a row to the Merge report.
		/// </summary>
		/// <param name="switchName"></param>
		/// <param name="formName"></param>
		/// <param name="fieldName"></param>
		/// <param name="desc"></param>
		public abstract void AddMergeReportRow(string switchName, string formName, string fieldName, string desc);

		/// <summary>
		/// Step delimiter for group merge.
		/// </summary>
		/// <param name="strStep">Step name</param>
		public abstract void AddMergeStepHeader(string strStep);

		/// <summary>
		///    Add an empty line to the report.
		/// </summary>
		public abstract void AddEmptyLine();

		/// <summary>
		///    Add a field to the specified row and column.
		/// </summary>
		/// <param name="val">The value.</param>
		/// <param name="row">The row number.</param>
		/// <param name="col">The column number.</param>
		public abstract void AddField(string val, int row, int col);

		/// <summary>
		///   The headder note for this report.
		/// </summary>
		public abstract string HeaderNote{get;}

		/// <summary>
		///   The footer note to this report.
		/// </summary>
		public abstract string FooterNote{get;}

		/// <summary>
		/// Holds one of the *_REPORT_TYPE constants.
		/// </summary>
		public abstract string ReportType{get;}
	}
}
