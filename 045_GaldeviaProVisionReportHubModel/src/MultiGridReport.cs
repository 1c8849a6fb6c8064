/*
 * Builds an Excel workbook report through late-bound COM calls on sheet objects held by
 * BaseReport. The first existing sheet becomes a "details" sheet, and table sheets are added
 * around it. A cover block of report, project, run-time and table metadata is then written onto
 * the details sheet. CreateSpecial must run before OpenWorksheet and SetSpecial, because both read
 * the details sheet it stores. Without a cover page, the details sheet is handed over as table
 * sheet 0 and the field is cleared, so SetSpecial writes nothing and CloseSpecial has nothing to
 * release.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using PVN;

namespace Galdevia.ProVision.ReportHub.Model
{
	public class MultiGridReport : BaseReport
	{
		#region private member variables

		private object		m_objDetailsSheet;

		#endregion private member variables

		#region constructors and destructors

		public MultiGridReport( DetailsData detailsData ) : base( detailsData )
		{
		}

		#endregion constructors and destructors

		#region always overridden functions

		/// <summary>
		/// Resolves the template name against Config.DataPath and throws, naming the full path, if
		/// no file exists there.
		/// </summary>
		public override string GetTemplate( string sTemplate )
		{
			string sFilePath = Path.Combine( Config.DataPath, sTemplate );
			if( !File.Exists( sFilePath ) )
				throw new Exception( "Could not find Report template " + sFilePath );

			return sFilePath;
		}

		#endregion always overridden functions

		#region option overridden functions of base class

		public override void CreateSpecial()
		{
			object[] saParms = new object[1];
			saParms[0] = 1;
			// Excel collections are 1-based, so Item(1) is the workbook's first existing sheet,
			// which is kept and renamed "details".
			m_objDetailsSheet = m_objSheets.GetType().InvokeMember( "Item", BindingFlags.GetProperty, null, m_objSheets, saParms );
			saParms[0] =        "details";

			m_objDetailsSheet.GetType().InvokeMember( "Name", BindingFlags.SetProperty, null, m_objDetailsSheet, saParms );
		}

		public override void OpenWorksheet( int iIndex, string sTable )
		{
			object objNewSheets = null;
			object[] args = null;
			// Without a cover page, index 0 takes over the details sheet instead of adding a new
			// sheet.
			if( !m_detailsData.CoverPage && iIndex == 0 )
			{
				objNewSheets = m_objDetailsSheet;
				m_objDetailsSheet = null;
			}
			else
			{
				object objWorksheet = null;
				// Sheets must be opened in ascending index order, because index n > 0 places its
				// sheet after m_objTableSheets[n-1].
				if( iIndex == 0 )
					objWorksheet = m_objDetailsSheet;
				else
					objWorksheet = m_objTableSheets[iIndex-1];

				// Sheets.Add takes (Before, After, Count, Type). With CoverPageLast, sheet 0 is
				// added before details so details ends up last; otherwise each sheet goes after
				// the previous one.
				if( m_detailsData.CoverPageLast && iIndex == 0 )
					args = new object[]{ objWorksheet, Missing.Value, Missing.Value, Missing.Value };
				else
					args = new object[]{ Missing.Value, objWorksheet, Missing.Value, Missing.Value };

				objNewSheets = m_objSheets.GetType().InvokeMember( "Add", BindingFlags.InvokeMethod, null, m_objSheets, args );
			}
			m_objTableSheets[iIndex] = objNewSheets;
			m_dWorkSheetName.Add( sTable, m_objTableSheets[iIndex] );

			args = new object[1];
			args[0] = GetSheetName( sTable );
			objNewSheets.GetType().InvokeMember( "Name", BindingFlags.SetProperty, null, objNewSheets, args );
		}

		public override void SetSpecial( List<string> saTables )
		{
			SetDetailsWorksheet( saTables );
		}

		public override void CloseSpecial()
		{
			// After OpenWorksheet has taken over the details sheet the field is null, so the
			// release is skipped.
			if( m_objDetailsSheet != null )
			{
				RealeaseCOM( m_objDetailsSheet );
				m_objDetailsSheet = null;
			}
		}

		#endregion option overridden functions of base class

		#region private functions

		/// <summary>
		/// Writes the whole cover block as one string[rows,4] array: header rows, blank,
		/// Project/Device/Config, blank, run time, blank, then one row per table.
		/// </summary>
		private void SetDetailsWorksheet( List<string> saTables )
		{
			if( !m_detailsData.CoverPage )
				return;

			object objSheet = null;

			object[] args = new object[1];
			string stringParam = FIRST_CELL;

			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );

			// Header rows are the report name plus one each for a customer and a note. For
			// example, a note with no customer gives 2 rows, with the note on row index 1.
			int iRowOffsetForCustomerName = 1;
			if( !string.IsNullOrEmpty( m_detailsData.CustomerName ) )
				iRowOffsetForCustomerName++;
			if( !string.IsNullOrEmpty( m_detailsData.Note ) )
				iRowOffsetForCustomerName++;

			string [,] saRet = new string[iRowOffsetForCustomerName + 7 + saTables.Count, 4];

			int iRowWithNote = 0;
			// Row 1 is the customer only when one is set, and any other later row is the note.
			// iRowWithNote is kept 1-based to match Excel row numbers; 0 means there is no note.
			for( int iRow = 0; iRow < iRowOffsetForCustomerName; iRow++ )
			{
				if( iRow == 0 )
				{
					saRet[0,0] = "Report Name:";
					saRet[0,1] = m_detailsData.ReportName;
				}
				else if( iRow == 1 && !string.IsNullOrEmpty( m_detailsData.CustomerName ) )
				{
					saRet[1,0] = "Customer:";
					saRet[1,1] = m_detailsData.CustomerName;
				}
				else
				{
					saRet[iRow,0] = "Note:";
					saRet[iRow,1] = m_detailsData.Note;
					iRowWithNote = iRow + 1;
				}
			}

			char[] delimiters = new char[] { '\\', '/', ':' };
			// The last three segments become project, device and config, so the path needs at
			// least three segments. For example, "D:\p\Proj.prj\Dev\Cfg" gives Proj, Dev and Cfg
			// once extensions are stripped; a trailing separator leaves the last segment empty.
			string[] directories = PVNConfig.Split( delimiters );

			saRet[iRowOffsetForCustomerName,0] = "";
			saRet[iRowOffsetForCustomerName,1] = "";

			saRet[iRowOffsetForCustomerName + 1,0] = "Project:";
			saRet[iRowOffsetForCustomerName + 1,1] = Path.GetFileNameWithoutExtension( directories[directories.Length - 3] );
			saRet[iRowOffsetForCustomerName + 2,0] = "Device:";
			saRet[iRowOffsetForCustomerName + 2,1] = Path.GetFileNameWithoutExtension( directories[directories.Length - 2] );
			saRet[iRowOffsetForCustomerName + 3,0] = "Config:";
			saRet[iRowOffsetForCustomerName + 3,1] = Path.GetFileNameWithoutExtension( directories[directories.Length - 1] );

			saRet[iRowOffsetForCustomerName + 4,0] = "";
			saRet[iRowOffsetForCustomerName + 4,1] = "";

			saRet[iRowOffsetForCustomerName + 5,0] = "Date/time Run:";
			DateTime timeRun = System.DateTime.Now;
			saRet[iRowOffsetForCustomerName + 5,1] = timeRun.ToString();

			saRet[iRowOffsetForCustomerName + 6,0] = "";
			saRet[iRowOffsetForCustomerName + 6,1] = "";

			DirectoryInfo di = new DirectoryInfo( PVNConfig );
			for( int i = 0; i < saTables.Count; i++ )
			{
				if( i == 0 )
				{
					saRet[iRowOffsetForCustomerName + 7 + i,0] = "Tables:";
					saRet[iRowOffsetForCustomerName + 7 + i,2] = "Last Modified:";
				}
				else
					saRet[iRowOffsetForCustomerName + 7 + i,0] = "";
				saRet[iRowOffsetForCustomerName + 7 + i,1] = saTables[i];
				// Searches the config directory for <table>.tbl; when no file is found, the Last
				// Modified cell stays empty.
				FileInfo[] fileCollection = di.GetFiles( Path.GetFileName( saTables[i] + ".tbl" ) );
				if( fileCollection.Length > 0 )
				{
					saRet[iRowOffsetForCustomerName + 7 + i, 3] = fileCollection[0].LastWriteTime.ToString();
				}
			}
			// Grows the single first-cell range to the array's size, so one Value assignment fills
			// every cell.
			objSheet = ResizeRange( objSheet, iRowOffsetForCustomerName + 7 + saTables.Count, 4 );

			// COM_WORKAROUND:
			// Code provided by http://support.microsoft.com/kb/302084/en-ca
			// Also: http://support.microsoft.com/kb/317109/en-us
			args[0] = saRet;
			objSheet = objSheet.GetType().InvokeMember( "Value", BindingFlags.SetProperty, null, objSheet, args );

			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
			// Every width is a multiple of the first cell's width as read here. The first column
			// gets 3x (set twice), then the columns for 2, 3 and 4 get 5x, 3x and 5x.
			double dColumnWidth = ( double ) GetColumnWidth( objSheet );
			SetColumnWidth( objSheet, ( dColumnWidth * 3 ) );

			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
			SetColumnWidth( objSheet, ( dColumnWidth * 3 ) );

			stringParam = GetColumnName( 2 ) + "1";
			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
			SetColumnWidth( objSheet, ( dColumnWidth * 5 ) );

			stringParam = GetColumnName( 3 ) + "1";
			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
			SetColumnWidth( objSheet, ( dColumnWidth * 3 ) );

			stringParam = GetColumnName( 4 ) + "1";
			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
			SetColumnWidth( objSheet, ( dColumnWidth * 5 ) );

			stringParam = GetColumnName( 2 ) + "1";
			objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
			// Bolds the cell's full text by character range; an empty cell is skipped.
			int iTextLength = ( ( string ) GetRangeText( objSheet ) ).Length;
			if( iTextLength > 0 )
				SetRangeBold( objSheet, 0, iTextLength, true );

			if( iRowWithNote > 0 )
			{
				stringParam = GetColumnName( 1 ) + iRowWithNote.ToString();
				objSheet = GetRange( m_objDetailsSheet, stringParam, stringParam );
				SetCellsVerticalAlignment( objSheet, Microsoft.Office.Interop.Excel.Constants.xlTop );
			}
		}

		#endregion private functions

	}
}
