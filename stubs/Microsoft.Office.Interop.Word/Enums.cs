// Stands in for the Word enumerations the ProVision reports name (see Application.cs), with Word's values.
namespace Microsoft.Office.Interop.Word
{
	public enum WdParagraphAlignment
	{
		wdAlignParagraphLeft = 0,
		wdAlignParagraphCenter = 1,
		wdAlignParagraphRight = 2,
		wdAlignParagraphJustify = 3,
		wdAlignParagraphDistribute = 4,
	}

	/// <summary>
	/// Only portrait is defined in this stub; Word's WdOrientation also has wdOrientLandscape = 1.
	/// </summary>
	public enum WdOrientation
	{
		wdOrientPortrait = 0,
	}

	public enum WdBreakType
	{
		wdPageBreak = 7,
	}

	public enum WdSeekView
	{
		wdSeekMainDocument = 0,
		wdSeekCurrentPageFooter = 10,
	}

	public enum WdFieldType
	{
		wdFieldPage = 33,
	}

	public enum WdColorIndex
	{
		wdBlack = 1,
		wdGray50 = 16,
	}

	public enum WdExportFormat
	{
		wdExportFormatPDF = 17,
	}

	public enum WdExportOptimizeFor
	{
		wdExportOptimizeForPrint = 0,
	}

	public enum WdExportRange
	{
		wdExportAllDocument = 0,
	}

	public enum WdExportItem
	{
		wdExportDocumentContent = 0,
	}

	public enum WdExportCreateBookmarks
	{
		wdExportCreateNoBookmarks = 0,
	}
}
