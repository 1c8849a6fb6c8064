/*
 * Builds an Excel report by copying a template to a timestamped file, opening it through
 * late-bound COM calls and filling named worksheets with string grids. InitializeExcel must run
 * first: it creates the file, starts Excel, opens the workbook and caches the Sheets collection
 * that every later call depends on. Callers then size the sheet slot array with SetWorkSheets,
 * register sheets with OpenWorksheet or DuplicatetWorkSheet, and write data in 333-row blocks
 * through PopulateSpreadsheet. The slot array and the name dictionary together track every sheet
 * object handed out. CloseExcel releases those COM objects in reverse order, quits Excel and also
 * runs from the finalizer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;

using Microsoft.Office.Interop.Excel; // Object, Worksheet e.t.c

namespace Galdevia.ProVision.ReportHub.Model
{
    /// <summary>
    /// Owns one Excel instance and one workbook; derived classes hook in through CreateSpecial,
    /// SetSpecial, CloseSpecial, GetExcelExtension, GetTemplate, OpenWorksheet and
    /// ConfigureSpreadsheet.
    /// </summary>
    public class BaseReport
    {
        /// <summary>
        /// Stores the details only; Excel is not started until InitializeExcel is called.
        /// </summary>
        public BaseReport( DetailsData detailsData )
        {
            m_detailsData = detailsData;
        }

        /// <summary>
        /// Runs CloseExcel when the object is collected, so Excel is shut down even if the caller
        /// never closes it; CloseExcel returns at once if it already ran.
        /// </summary>
        ~BaseReport()
        {
            CloseExcel();
        }

        /// <summary>
        /// Any failure inside, including a missing template or a file copy error, is rethrown as a
        /// new Exception whose message starts with "Error starting Excel.".
        /// </summary>
        public void InitializeExcel( string sTemplate )
        {
            try
            {
                // Copies the template into the PVNConfig folder and returns the new file's full
                // path; the workbook is opened from that copy and never from the template itself.
                m_sReportFile = GetFileName( sTemplate );
                if( m_sReportFile == null )
                {
                    throw new Exception( "Excel file name not defined." );
                }
                // start excel and get application object
                m_exc = new Microsoft.Office.Interop.Excel.Application(); // excel instance
                if( m_exc == null )
                {
                    throw new Exception( "Excel could not be started" );
                }
                // Workbooks.Open is called by reflection with only the file name, so Excel uses
                // its defaults for every other argument.
                m_objBooks = m_exc.GetType().InvokeMember( "Workbooks", System.Reflection.BindingFlags.GetProperty, null, m_exc, null );
                object[] parameters = new object[ 1 ];
                parameters[ 0 ] = m_sReportFile;
                m_objBook = m_objBooks.GetType().InvokeMember( "Open", System.Reflection.BindingFlags.InvokeMethod, null, m_objBooks, parameters );

                // sets the caption of the Excel Application and worksheet
                char[] delimiterCharacters = { '\\', '/', ':' };
                // PVNConfig is split on slashes and colon and its last three parts form the
                // caption, so it must hold at least three such parts or the index goes out of
                // range.
                string[] acsConfig = PVNConfig.Split( delimiterCharacters );
                // Window 1 of the opened workbook gets a caption made of the report name and the
                // last three path parts of PVNConfig, each without extension.
                object objCaption = m_objBook.GetType().InvokeMember( "Windows", System.Reflection.BindingFlags.GetProperty, null, m_objBook, null );
                parameters[ 0 ] = 1;
                object objCaption1 = objCaption.GetType().InvokeMember( "Item", System.Reflection.BindingFlags.GetProperty, null, objCaption, parameters );
                // parameters[0] is reused here to hold the caption string; it is still unchanged
                // when the workbook Title is set below, so the window caption and the Title are
                // the same text.
                parameters[ 0 ] = m_detailsData.ReportName + " - [" + System.IO.Path.GetFileNameWithoutExtension( acsConfig[ acsConfig.Length - 3 ] ) +
                                  "\\" + System.IO.Path.GetFileNameWithoutExtension( acsConfig[ acsConfig.Length - 2 ] ) + "\\" + System.IO.Path.GetFileNameWithoutExtension( acsConfig[ acsConfig.Length - 1 ] ) + "]";
                objCaption1.GetType().InvokeMember( "Caption", System.Reflection.BindingFlags.SetProperty, null, objCaption1, parameters );

                // get Sheets collection object
                m_objSheets = m_objBook.GetType().InvokeMember( "Sheets", System.Reflection.BindingFlags.GetProperty, null, m_objBook, null );

                // CreateSpecial runs after Sheets is cached, so an override can already reach
                // worksheets by name.
                CreateSpecial();

                m_objBook.GetType().InvokeMember( "Title", System.Reflection.BindingFlags.SetProperty, null, m_objBook, parameters );
            }
            catch( Exception ex )
            {
                // Excel raises this message when its language does not match the regional
                // settings; that case alone gets an explanatory message, and the original
                // exception is not kept as the inner exception in either branch.
                if( ex.Message.Contains( "Old format or invalid type library." ) || ( ( ex.InnerException != null ) && ex.InnerException.Message.Contains( "Old format or invalid type library." ) ) )
                {
                    throw new Exception( "Error starting Excel.\n\nYou are trying to run an English version of Excel but the regional settings for your computer are configured for a non-English language.\n\nPlease install the Multilingual User Interface Pack for your version of MS Office." );
                }
                else
                {
                    throw new Exception( "Error starting Excel.\n\n" + ex.Message );
                }
            }
        }

        /// <summary>
        /// Six specific ReportType values produce ".xlsx"; every other value, null included,
        /// produces ".xls". The result becomes the extension of the copied report file.
        /// </summary>
        public virtual string GetExcelExtension()
        {
            if( m_detailsData.ReportType == "IPO Config Report for ACO" ||
                m_detailsData.ReportType == "Multi Grid Report" ||
                m_detailsData.ReportType == "IPO Config Report for Galdevia OneCloud Private Label" ||
                m_detailsData.ReportType == "IPO Config Report for OCPL Hunt Group Creation" ||
                m_detailsData.ReportType == "IPO Config Report for OCPL Hunt Group Create Member" ||
                m_detailsData.ReportType == "Agent Skill Usage by Skill Report" )
            {
                return EXCEL_FILE_EXTENSION_XLSX;
            }
            else
            {
                return EXCEL_FILE_EXTENSION_XLS;
            }
        }

        /// <summary>
        /// Looks a sheet up by name in the workbook and stores it both in slot iIndex and in the
        /// name dictionary. SetWorkSheets must have made the slot array large enough beforehand.
        /// </summary>
        public virtual void OpenWorksheet( int iIndex, string sName )
        {
            int iSheetPosition = iIndex;

            // for Excel update
            if( iIndex < 0 )
            {
                // A negative index appends: the slot is the number of sheets registered so far, so
                // with two registered sheets the new one goes into slot 2.
                iSheetPosition = m_dWorkSheetName.Count;
            }
            // A name that is already registered is skipped entirely, so the slot passed in is left
            // untouched.
            if( m_dWorkSheetName.ContainsKey( sName ) == false )
            {
                object[] parameters = new object[ 1 ];
                parameters[ 0 ] = sName;
                m_objTableSheets[ iSheetPosition ] = m_objSheets.GetType().InvokeMember( "Item", System.Reflection.BindingFlags.GetProperty, null, m_objSheets, parameters );

                m_dWorkSheetName.Add( sName, m_objTableSheets[ iSheetPosition ] );
            }
        }

        // for special reports
        public virtual void CreateSpecial()
        {

        }

        /// <summary>
        /// Hook with no behaviour in this class.
        /// </summary>
        public virtual void SetSpecial( List<string> saTables )
        {

        }

        public virtual void CloseSpecial()
        {

        }

        // generic implementation
        public void SetWorkSheets( int iCnt )
        {
            // Replaces the slot array, so any sheet objects stored before this call drop out of it
            // without being released.
            m_objTableSheets = new object[ iCnt ];
        }

        /// <summary>
        /// duplicates worksheet sName + iName
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="iColumn"></param>
        /// <returns></returns>
        public string DuplicatetWorkSheet( string sName, int iColumn, int iFirstRow, int iColumnCnt, int iLastRow ) // iColumn starts at 1
        {
            // allocate space for the copy
            object[] objTableSheets = m_objTableSheets;
            // Grows the slot array by one, so a copy can always be placed even when every existing
            // slot is filled.
            m_objTableSheets = new object[ objTableSheets.Length + 1 ];
            int iEmpty = -1;
            int iSource = -1;
            // Scans every old slot: iSource ends up as the last sheet whose name starts with
            // sName, and iEmpty as the first null slot.
            for( int i = 0; i < objTableSheets.Length; i++ )
            {
                m_objTableSheets[ i ] = objTableSheets[ i ];
                if( null != m_objTableSheets[ i ] )
                {
                    string sWorkSheetName = GetName( m_objTableSheets[ i ] );
                    if( ( false == string.IsNullOrEmpty( sWorkSheetName ) ) && ( sWorkSheetName.StartsWith( sName ) ) )
                    {
                        iSource = i;
                    }
                }
                if( ( iEmpty < 0 ) && ( null == m_objTableSheets[ i ] ) )
                {
                    iEmpty = i;
                }
            }
            if( iEmpty < 0 )
            {
                // With no free slot, the copy takes the extra slot added above; for an old length
                // of 3 that is slot 3.
                iEmpty = objTableSheets.Length;
            }

            // copy the worksheet
            object[] parameters1 = new object[ 1 ];
            parameters1[ 0 ] = m_objTableSheets[ iSource ];
            // The source sheet is passed to its own Copy as the Before argument, so Excel inserts
            // the copy directly in front of the source.
            parameters1[ 0 ].GetType().InvokeMember( "Copy", System.Reflection.BindingFlags.InvokeMethod, null, parameters1[ 0 ], parameters1 );

            // get the copied worksheet
            parameters1[ 0 ] = iEmpty;
            // Sheets is indexed by the integer iEmpty here, and whatever sheet sits at that
            // workbook position is stored in the new slot.
            m_objTableSheets[ iEmpty ] = m_objSheets.GetType().InvokeMember( "Item", System.Reflection.BindingFlags.GetProperty, null, m_objSheets, parameters1 );

            // clear the content of the copied worksheet
            string sColumn = GetColumnName( iColumn ) + Convert.ToString( iFirstRow );
            // The cleared block runs from column iColumn to iColumnCnt columns further right;
            // iColumn 1, iColumnCnt 3 and rows 2 to 10 give A2:D10. Header rows above iFirstRow
            // keep their content.
            string sColumnLastCell = GetColumnName( iColumn + iColumnCnt ) + Convert.ToString( iLastRow );
            object objRange = null;
            objRange = GetRange( m_objTableSheets[ iEmpty ], sColumn, sColumnLastCell );
            object objEmptyRange = objRange.GetType().InvokeMember( "ClearContents", System.Reflection.BindingFlags.InvokeMethod, null, objRange, null );

            // get the name of the new tab
            object objName = GetName( m_objTableSheets[ iEmpty ] );

            // move the copied worksheet after its source
            parameters1[ 0 ] = m_objTableSheets[ iEmpty ];
            // Moving the source in front of the copy leaves the copy placed after its source.
            m_objTableSheets[ iSource ].GetType().InvokeMember( "Move", System.Reflection.BindingFlags.InvokeMethod, null, m_objTableSheets[ iSource ], parameters1 );

            // update the dictionay
            m_dWorkSheetName.Add( objName.ToString(), m_objTableSheets[ iEmpty ] );

            return objName.ToString();
        }

        /// <summary>
        /// Registers the sheet, writes the grid from A1, then styles header row 1; the write comes
        /// before the styling, so ConfigureSpreadsheet formats a row that already holds the header
        /// values.
        /// </summary>
        public void DisplayTable( int iIndex, string sTable, int iColumnCnt, int iRowCnt, string[ , ] saRet )
        {
            OpenWorksheet( iIndex, sTable );

            PopulateSpreadsheet( iIndex, FIRST_CELL, iColumnCnt, iRowCnt, saRet );

            ConfigureSpreadsheet( iIndex, iColumnCnt, iRowCnt, sTable );
        }

        /// <summary>
        /// Writes into the sheet stored in slot iSheetIndex, which must already be filled by
        /// OpenWorksheet or DuplicatetWorkSheet.
        /// </summary>
        public void PopulateSpreadsheet( int iSheetIndex, string sCell, int iColumnCnt, int iRowCnt, string[ , ] saRet )
        {
            PopulateSpreadsheet( m_objTableSheets[ iSheetIndex ], sCell, iColumnCnt, iRowCnt, saRet );
        }

        /// <summary>
        /// Looks up the sheet by its registered name; a name never registered throws
        /// KeyNotFoundException.
        /// </summary>
        public int PopulateSpreadsheet( string sName, string sCell, int iColumnCnt, int iRowCnt, string[ , ] saRet )
        {
            return PopulateSpreadsheet( m_dWorkSheetName[ sName ], sCell, iColumnCnt, iRowCnt, saRet );
        }

        /// <summary>
        /// Writes saRet in blocks of ROWS_AT_ONCE rows, each block being one Value assignment on a
        /// resized range, and returns the number of rows written. It stops early and returns the
        /// partial count if a block's range cannot be obtained or resized.
        /// </summary>
        public int PopulateSpreadsheet( object worksheet, string sFirstCell, int iColumnCnt, int iRowCnt, string[ , ] saRet )
        {
            // Rounds up the block count: 700 rows give 700 / 333 = 2 with remainder 34, so 3
            // blocks of 333, 333 and 34 rows. Zero rows give no blocks and a result of 0.
            int Rc = iRowCnt / ROWS_AT_ONCE;
            if( 0 != iRowCnt % ROWS_AT_ONCE )
            {
                Rc++;
            }

            int iCnt = 0;
            object objMainRange = null;
            object[] parameters = new object[ 1 ];
            string sMainCell = sFirstCell;
            char[] delims = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            // Removes the digits to split the address: "A1" gives column "A" and row 1; the row is
            // parsed from whatever follows the column letters.
            string sFirstColumn = sFirstCell.Trim( delims );
            int iRow = int.Parse( sFirstCell.Substring( sFirstColumn.Length ) );

            for( int j = 0; j < Rc; j++ )
            {
                // Each block starts ROWS_AT_ONCE rows below the previous one: from A1 the blocks
                // start at A1, A334 and A667.
                sMainCell = sFirstColumn + Convert.ToString( iRow + ( ROWS_AT_ONCE ) * j );
                objMainRange = GetRange( worksheet, sMainCell, sMainCell );
                if( objMainRange == null )
                {
                    break;
                }
                // The last block holds only the remaining rows, 700 - 2 * 333 = 34 in the example
                // above.
                int iRc = System.Math.Min( ROWS_AT_ONCE, iRowCnt - j * ROWS_AT_ONCE );
                string[ , ] sata = new string[ iRc, iColumnCnt ];
                for( int i = 0; i < iRc; i++ )
                {
                    for( int k = 0; k < iColumnCnt; k++ )
                    {
                        sata[ i, k ] = saRet[ j * ( ROWS_AT_ONCE ) + i, k ];
                    }
                }
                // Resize keeps the block's top-left cell and stretches it to iRc rows by
                // iColumnCnt columns, matching the shape of sata.
                objMainRange = ResizeRange( objMainRange, iRc, iColumnCnt );
                if( objMainRange == null )
                {
                    break;
                }
                parameters[ 0 ] = sata;
                // Assigning a 2-D array to Value fills the whole range in one COM call instead of
                // one call per cell.
                objMainRange = objMainRange.GetType().InvokeMember( "Value", System.Reflection.BindingFlags.SetProperty, null, objMainRange, parameters );
                iCnt += iRc;
            }

            return iCnt;
        }

        public void SaveExcel()
        {
            // Saves to the copied report file opened in InitializeExcel.
            m_objBook.GetType().InvokeMember( "Save", System.Reflection.BindingFlags.InvokeMethod, null, m_objBook, null );
        }

        /// <summary>
        /// Releases every COM reference the class holds, sheets first and the application last, so
        /// Excel can exit instead of staying in the background.
        /// </summary>
        public void CloseExcel()
        {
            if( m_exc == null )
            {
                return;
            }

            // CloseSpecial runs before anything is released, so an override can still use the
            // sheets and the workbook.
            CloseSpecial();

            // release com objects to fully kill excel process from running in the background
            if( null != m_objTableSheets )
            {
                foreach( var objTableSheet in m_objTableSheets )
                {
                    if( null != objTableSheet )
                    {
                        RealeaseCOM( objTableSheet );
                    }
                }
                m_objTableSheets = null;
            }
            if( null != m_objSheets )
            {
                RealeaseCOM( m_objSheets );
                m_objSheets = null;
            }

            if( m_objBook != null )
            {
                try
                {
                    // The first argument of Workbook.Close is SaveChanges; false discards unsaved
                    // changes, so SaveExcel must be called before closing to keep the data.
                    m_parameters = new object[] { false, System.Reflection.Missing.Value, System.Reflection.Missing.Value };
                    m_objBook.GetType().InvokeMember( "Close", System.Reflection.BindingFlags.InvokeMethod, null, m_objBook, m_parameters );
                }
                catch
                {

                }
                RealeaseCOM( m_objBook );
                m_objBook = null;
            }
            if( m_objBooks != null )
            {
                RealeaseCOM( m_objBooks );
                m_objBooks = null;
            }
            if( null != m_exc )
            {
                // close the excel
                m_exc.GetType().InvokeMember( "Quit", System.Reflection.BindingFlags.InvokeMethod, null, m_exc, null );
                RealeaseCOM( m_exc );
                m_exc = null;
            }
            // need to take a rest in order for Excel to flush out
            Thread.Sleep( 1000 );
        }

        /// <summary>
        /// Resolves the template name under the ReportHub folder of Config.DataPath and throws if
        /// the file does not exist there.
        /// </summary>
        public virtual string GetTemplate( string sTemplate )
        {
            string sPath = Path.Combine( Path.Combine( Config.DataPath, "ReportHub" ), sTemplate );
            if( !File.Exists( sPath ) )
            {
                throw new Exception( "Could not find Report template " + sPath );
            }
            return sPath;
        }

        #region to set multi-grid data for printing

        /// <summary>
        /// Turns a row layout where each FidData owns TotalInstances consecutive columns into one
        /// output row per grid instance, with one column per FidData; saRet and iRowCnt are
        /// replaced with the result.
        /// </summary>
        public void SetMultiData( List<FidData> listDisplayFids, ref string[ , ] saRet, ref int iRowCnt )
        {
            // With no FidData or only zero instance counts this is 0, so no rows are produced and
            // iRowCnt becomes 0.
            int iMaxTotalInstances = GetMaxTotalInstances( listDisplayFids );

            List<List<string>> ListDocument = new List<List<string>>();
            for( int iRow = 0; iRow < iRowCnt; iRow++ )
            {
                bool bHaveData = false;
                List<string> ListEmpty = null; // just in case

                for( int iGrid = 0; iGrid < iMaxTotalInstances; iGrid++ )
                {
                    // For FidData A with 2 instances and B with 1, instance 0 reads columns [0, 2]
                    // and instance 1 reads [1, 2]; B has only one instance, so both rows repeat
                    // its single value.
                    List<int> ListPositions = GetDataPositions( listDisplayFids, iGrid ); // ordered list of grid column's data positions
                    List<string> listData = GetDataRow( ListPositions, iRow, saRet );     // ordered list of grid column's data for a row
                    if( true == IsEmpty( listDisplayFids, listData ) )
                    {
                        ListEmpty = listData;
                    }
                    else
                    {
                        ListDocument.Add( listData );
                        bHaveData = true; // no need to store an empty one if we have data
                    }
                }

                // An input row whose instances are all empty still yields one row, the last empty
                // one, so no source row disappears from the output.
                if( ( false == bHaveData ) && ( null != ListEmpty ) )
                {
                    ListDocument.Add( ListEmpty );
                }
            }

            // Output width is the FidData count, since each output row picks exactly one column
            // per FidData.
            saRet = new string[ ListDocument.Count, listDisplayFids.Count ];
            for( int i = 0; i < ListDocument.Count; i++ )
            {
                for( int j = 0; j < listDisplayFids.Count; j++ )
                {
                    saRet[ i, j ] = ListDocument[ i ][ j ];
                }
            }
            iRowCnt = ListDocument.Count;
        }

        #endregion //to set multi-grid data for printing

        /// <summary>
        /// Sort using the Excel built-in sorting function
        /// </summary>
        /// <param name="sWorkSheetName"></param>
        /// <param name="iColumn"></param>
        public void SortByColumn( string sWorkSheetName, int iColumn )
        {
            // An unregistered sheet name makes the call do nothing.
            if( false == m_dWorkSheetName.ContainsKey( sWorkSheetName ) )
            {
                return;
            }
            // Sorts the sheet's UsedRange ascending on the given column, numbered from 1 within
            // that range, and keeps the range's first row in place as a header.
            Range objRange = (Microsoft.Office.Interop.Excel.Range)( ( (Worksheet)m_dWorkSheetName[ sWorkSheetName ] ).UsedRange );
            // http://msdn.microsoft.com/en-us/library/wss56bz7(VS.80).aspx
            // http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.range.sort.aspx
            objRange.Sort( objRange.Columns[ iColumn ], XlSortOrder.xlAscending, Header: XlYesNoGuess.xlYes );
        }

        /// <summary>
        /// Sort using the Excel built-in sorting function
        /// </summary>
        /// <param name="sWorkSheetName"></param>
        /// <param name="iColumn"></param>
        public void MultiSortByColumn( string sWorkSheetName, int iColumn1, int iColumn2, int iColumn3 )
        {
            // Same as SortByColumn with up to three keys; a second or third column of 0 or less
            // leaves that key unset.
            if( false == m_dWorkSheetName.ContainsKey( sWorkSheetName ) )
            {
                return;
            }
            Range objRange = (Microsoft.Office.Interop.Excel.Range)( ( (Worksheet)m_dWorkSheetName[ sWorkSheetName ] ).UsedRange );
            // http://msdn.microsoft.com/en-us/library/wss56bz7(VS.80).aspx
            // http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.range.sort.aspx
            objRange.Sort( objRange.Columns[ iColumn1 ], XlSortOrder.xlAscending,
                           Key2: iColumn2 > 0 ? objRange.Columns[ iColumn2 ] : Type.Missing, Order2: XlSortOrder.xlAscending,
                           Key3: iColumn3 > 0 ? objRange.Columns[ iColumn3 ] : Type.Missing, Order3: XlSortOrder.xlAscending,
                           Header: XlYesNoGuess.xlYes );
        }

        /// <summary>
        /// Auto-fits columns A through column iColumnCnt over rows 1 to rowIndex on the sheet in
        /// slot sheetIndex; the objRange argument is replaced by that range before use.
        /// </summary>
        public void AutoFitColWidth( int rowIndex, int iColumnCnt, object objRange, int sheetIndex = 0 )
        {
            string sColumn = GetColumnName( iColumnCnt );
            string sCell = FIRST_CELL;
            string sCellLast = sColumn + rowIndex.ToString();
            objRange = GetRange( m_objTableSheets[ sheetIndex ], sCell, sCellLast );
            AutoFitColumns( objRange );
        }

        /// <summary>
        /// Calls AutoFit on the range's Columns, so each column's width follows the content of the
        /// cells in this range.
        /// </summary>
        public void AutoFitColumns( object objRange )
        {
            // auto width cell
            object objColumns = objRange.GetType().InvokeMember( "Columns", System.Reflection.BindingFlags.GetProperty, null, objRange, null );
            objColumns.GetType().InvokeMember( "AutoFit", System.Reflection.BindingFlags.InvokeMethod, null, objColumns, null );
        }

        public const string EXCEL_FILE_EXTENSION_XLS = ".xls";
        public const string EXCEL_FILE_EXTENSION_XLSX = ".xlsx";

        /// <summary>
        /// Folder where report files are created; InitializeExcel also splits it for the window
        /// caption.
        /// </summary>
        public string PVNConfig
        {
            get { return m_sPVNConfig; }
            set { m_sPVNConfig = value; }
        }

        /// <summary>
        /// not nulll only if report is created - full path to the created report file
        /// </summary>
        public string ReportFile
        {
            // Set only by InitializeExcel, so it is null until a report file has been created.
            get { return m_sReportFile; }
        }

        /// <summary>
        /// Returns a sheet name of at most 31 characters that this instance has not handed out
        /// before, and remembers it.
        /// </summary>
        protected string GetSheetName( string sName )
        {
            string sRet = sName;

            // shorten each word to its first four letters
            if( sRet.Length > ( 31 ) )
            {
                // Each space-separated word is cut to its first four letters, so "Agent Skill
                // Usage" becomes "Agen Skil Usag"; if the result is still over 31 characters, its
                // first 28 plus "..." are kept, exactly 31.
                char[] delims = { ' ' };
                string[] sa = sRet.Split( delims );
                sRet = "";
                foreach( string s in sa )
                {
                    string sSplit = s + " ";
                    if( s.Length > 4 )
                    {
                        sSplit = s.Substring( 0, 4 ) + " ";
                    }
                    sRet += sSplit;
                }
                sRet = sRet.TrimEnd( delims );
                if( sRet.Length > ( 31 ) )
                {
                    sRet = sRet.Substring( 0, 28 ) + "...";
                }
            }
            // avoid duplication
            int i = 1;

            // On a clash the last characters are replaced by a numbered suffix: with "Calls"
            // taken, i is 1, one character is dropped and "Call(1)" is produced. Names of 29 or
            // more characters are first cut so the result stays within 31.
            while( m_worksheetNames.Contains( sRet ) )
            {
                // get room for the bracket
                if( sRet.Length < 29 ) /* 31 - ( iString.ToString().Length + 2 ) */
                {
                    sRet = sRet.Substring( 0, sRet.Length - i.ToString().Length ) + "(" + i.ToString() + ")";
                }
                else
                {
                    sRet = sRet.Substring( 0, 29 - i.ToString().Length ) + "(" + i.ToString() + ")";  /* 31 - ( iString.ToString().Length + 2 ) */
                }
                i++;
            }
            m_worksheetNames.Add( sRet );
            return sRet;
        }

        /// <summary>
        /// Exceptions from ReleaseComObject are swallowed, so cleanup keeps going when an object is
        /// not a COM object.
        /// </summary>
        protected void RealeaseCOM( object oCOM )
        {
            // just in case the object is not in use
            try
            {
                Marshal.ReleaseComObject( oCOM );
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the sheet's Range between two addresses, or null when Excel rejects them; the
        /// error is only written to the console.
        /// </summary>
        protected object GetRange( object objSheet, object param1, object param2 )
        {
            object[] parameters = new object[ 2 ];
            parameters[ 0 ] = param1;
            parameters[ 1 ] = param2;
            try
            {
                return objSheet.GetType().InvokeMember( "Range", System.Reflection.BindingFlags.GetProperty, null, objSheet, parameters );
            }
            catch( TargetInvocationException e )
            {
                System.Console.WriteLine( string.Format( "TargetInvocationException GetRange::'{0}'", e ) );
                return null;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the Name property cannot be read.
        /// </summary>
        protected string GetName( object objSheet )
        {
            try
            {
                return objSheet.GetType().InvokeMember( "Name", System.Reflection.BindingFlags.GetProperty, null, objSheet, null ).ToString();
            }
            catch( TargetInvocationException e )
            {
                System.Console.WriteLine( string.Format( "TargetInvocationException GetRange::'{0}'", e ) );
                return null;
            }
        }

        /// <summary>
        /// The value comes back as object because Excel returns a variant, which is not a number
        /// when the range's columns have different widths.
        /// </summary>
        protected object GetColumnWidth( object objRange )
        {
            return objRange.GetType().InvokeMember( "ColumnWidth", System.Reflection.BindingFlags.GetProperty, null, objRange, null );
        }

        protected object SetColumnWidth( object objRange, object param )
        {
            object[] parameters = new object[ 1 ];
            parameters[ 0 ] = param;
            return objRange.GetType().InvokeMember( "ColumnWidth", System.Reflection.BindingFlags.SetProperty, null, objRange, parameters );
        }

        /// <summary>
        /// column name for columnd id: 1 => A, 26 => Z, 27 => AA e.t.c
        /// </summary>
        /// <param name="iColumnId"></param>
        /// <returns></returns>
        protected string GetColumnName( int iColumnId )
        {
            // Counts up from the character before 'A' like an odometer of up to three letters: 26
            // steps give "Z", step 27 rolls to "AA", and 703 gives "AAA". Zero or negative input
            // skips the loop and returns that character before 'A'.
            char ch3 = 'A';
            char ch2 = 'A';
            char ch1 = 'A';
            ch3--;
            ch2--;
            ch1--;
            for( int i = 0; i < iColumnId; i++ )
            {
                if( ( ch3 == 'Z' ) && ( ch2 == 'Z' ) )
                {
                    ch1++;
                    ch3 = 'A';
                    ch2 = 'A';
                }
                else if( ch3 == 'Z' )
                {
                    ch2++;
                    ch3 = 'A';
                }
                else
                {
                    ch3++;
                }
            }
            // Leading letters still below 'A' were never used and are left out, so 27 returns "AA"
            // and not a three-letter string.
            if( ch1 >= 'A' )
            {
                return ch1.ToString() + ch2.ToString() + ch3.ToString();
            }
            if( ch2 >= 'A' )
            {
                return ch2.ToString() + ch3.ToString();
            }
            return ch3.ToString();
        }

        /// <summary>
        /// sets text in range to bold/non-bold
        /// </summary>
        /// <param name="objRange"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="bold"></param>
        protected void SetRangeBold( object objRange, object startIndex, object endIndex, object bold )
        {
            // The two index values are passed unchanged as the Start and Length arguments of
            // Excel's Characters, and only that part of the cell text gets its Bold set.
            object[] parameters = new object[ 2 ];
            parameters[ 0 ] = startIndex;
            parameters[ 1 ] = endIndex;
            object objText = objRange.GetType().InvokeMember( "Characters", System.Reflection.BindingFlags.GetProperty, null, objRange, parameters );
            object objFont = objText.GetType().InvokeMember( "Font", System.Reflection.BindingFlags.GetProperty, null, objText, null );
            parameters = new object[ 1 ];
            parameters[ 0 ] = bold;
            objText = objFont.GetType().InvokeMember( "Bold", System.Reflection.BindingFlags.SetProperty, null, objFont, parameters );
        }

        protected void SetCellsVerticalAlignment( object objRange, object param )
        {
            object[] parameters = new object[ 1 ];
            parameters[ 0 ] = param;
            object objValue = objRange.GetType().InvokeMember( "VerticalAlignment", System.Reflection.BindingFlags.SetProperty, null, objRange, parameters );
        }

        protected object GetRangeText( object objRange )
        {
            return objRange.GetType().InvokeMember( "Text", System.Reflection.BindingFlags.GetProperty, null, objRange, null );
        }

        /// <summary>
        /// A null range yields null, which lets PopulateSpreadsheet and ConfigureSpreadsheet pass
        /// along a failed GetRange result without checking it first.
        /// </summary>
        protected object ResizeRange( object objRange, int iRowCnt, object iColumnCnt )
        {
            object[] parameters = new object[ 2 ];
            parameters[ 0 ] = iRowCnt;
            parameters[ 1 ] = iColumnCnt;
            if( null == objRange )
            {
                return null;
            }

            try
            {
                return objRange.GetType().InvokeMember( "Resize", System.Reflection.BindingFlags.GetProperty, null, objRange, parameters );
            }
            catch( TargetInvocationException e )
            {
                System.Console.WriteLine( string.Format( "TargetInvocationException ResizeRange::'{0}'", e ) );
                return null;
            }
        }

        /// <summary>
        /// Styles header row 1 across iColumnCnt columns: the whole row gets one fill colour index,
        /// then each cell gets continuous right and bottom borders.
        /// </summary>
        protected virtual void ConfigureSpreadsheet( int iSheetIndex, int iColumnCnt, int iRowCnt, string sName )
        {
            object objRange = null;
            string sMainCell = FIRST_CELL;
            string sColumn;
            object[] parameters = new object[ 2 ];

            objRange = GetRange( m_objTableSheets[ iSheetIndex ], FIRST_CELL, FIRST_CELL );
            objRange = ResizeRange( objRange, 1, iColumnCnt );

            object objInterior = objRange.GetType().InvokeMember( "Interior", System.Reflection.BindingFlags.GetProperty, null, objRange, null );
            parameters = new object[ 1 ];
            parameters[ 0 ] = 19;
            objInterior.GetType().InvokeMember( "ColorIndex", System.Reflection.BindingFlags.SetProperty, null, objInterior, parameters );

            // Borders are set cell by cell, so every header cell gets its own right edge line and
            // not just the outer edge of the block.
            for( int i = 0; i < iColumnCnt; i++ )
            {
                sColumn = GetColumnName( i + 1 ) + "1";
                objRange = GetRange( m_objTableSheets[ iSheetIndex ], sColumn, sColumn );
                object objBorders = objRange.GetType().InvokeMember( "Borders", System.Reflection.BindingFlags.GetProperty, null, objRange, null );
                parameters[ 0 ] = XlBordersIndex.xlEdgeRight;
                object objBorder = objBorders.GetType().InvokeMember( "Item", System.Reflection.BindingFlags.GetProperty, null, objBorders, parameters );
                parameters[ 0 ] = XlLineStyle.xlContinuous;
                objBorder.GetType().InvokeMember( "LineStyle", System.Reflection.BindingFlags.SetProperty, null, objBorder, parameters );
                parameters[ 0 ] = XlBordersIndex.xlEdgeBottom;
                objBorder = objBorders.GetType().InvokeMember( "Item", System.Reflection.BindingFlags.GetProperty, null, objBorders, parameters );
                parameters[ 0 ] = XlLineStyle.xlContinuous;
                objBorder.GetType().InvokeMember( "LineStyle", System.Reflection.BindingFlags.SetProperty, null, objBorder, parameters );
            }
        }

        /// <summary>
        /// Builds a unique file name from the report name and the current time, copies the template
        /// there and returns the path; GetTemplate runs outside the try, so a missing template
        /// keeps its own message.
        /// </summary>
        private string GetFileName( string sTemplate )
        {
            string sFile = null;
            // The template path is looked up only once per instance and reused on later calls.
            if( m_xlsTemplate == null )
            {
                m_xlsTemplate = GetTemplate( sTemplate );
            }
            try
            {
                string sName = m_detailsData.ReportName;

                // Path separators and wildcard-like characters become '_', so the report name
                // cannot create subfolders or an invalid file name.
                sName = sName.Replace( '/', '_' );
                sName = sName.Replace( '?', '_' );
                sName = sName.Replace( '*', '_' );
                sName = sName.Replace( ':', '_' );
                sName = sName.Replace( ';', '_' );
                sName = sName.Replace( '{', '_' );
                sName = sName.Replace( '}', '_' );
                sName = sName.Replace( '\\', '_' );

                // A name made only of spaces, or a null-free empty one, becomes "Report", so the
                // file never starts with just the date.
                sName = sName.TrimStart( new char[] { ' ' } );
                if( string.IsNullOrEmpty( sName ) )
                {
                    sName = "Report";
                }

                DateTime now = System.DateTime.Now;
                // The format ends with tenths of a second, so two reports with the same name made
                // within the same tenth give the same path and the copy throws.
                string sDate = now.ToString( "yyyyMMdd-HHmmssf" );
                sFile = Path.Combine( PVNConfig, sName + " " + sDate + GetExcelExtension() );

                // File.Copy without the overwrite flag throws if the target already exists; the
                // catch turns that into a "Cannot create" message.
                System.IO.File.Copy( m_xlsTemplate, sFile );
                // Resetting the attributes clears a read-only flag inherited from the template, so
                // Excel can save the copy.
                System.IO.File.SetAttributes( sFile, FileAttributes.Normal );
            }
            catch( Exception e )
            {
                throw new Exception( string.Format( "Cannot create {0} file.\n\n{1}", sFile, e.Message ) );
            }

            return sFile;
        }

        #region support methods

        // for multi-grid report
        private int GetMaxTotalInstances( List<FidData> listDisplayFids )
        {
            // The largest instance count decides how many grid rows SetMultiData builds per input
            // row.
            int iMaxInstances = 0;
            foreach( FidData fd in listDisplayFids )
            {
                if( iMaxInstances < fd.TotalInstances() )
                {
                    iMaxInstances = fd.TotalInstances();
                }
            }
            return iMaxInstances;
        }

        /// <summary>
        /// get positions in the array with data for a grid with iRow
        /// </summary>
        /// <param name="listDisplayFids"></param>
        /// <param name="iRow"></param>
        /// <returns></returns>
        private List<int> GetDataPositions( List<FidData> listDisplayFids, int iRow )
        {
            // The offset of each FidData's first column is the sum of the instance counts before
            // it, so with counts 2, 1 and 3 the offsets are 0, 2 and 3.
            List<int> ListPositions = new List<int>();
            int iTotal = 0;
            foreach( FidData fd in listDisplayFids )
            {
                int iTotalInstances = fd.TotalInstances();
                // A FidData with fewer instances than iRow falls back to its first instance, so
                // its single value repeats on every grid row.
                if( iRow < fd.TotalInstances() )
                {
                    // iRow-th instance
                    ListPositions.Add( iTotal + iRow );
                }
                else
                {
                    // first instance
                    ListPositions.Add( iTotal );
                }
                iTotal += iTotalInstances;
            }
            return ListPositions;
        }

        /// <summary>
        /// Reads one input row at the given column positions, in order, giving one value per
        /// FidData.
        /// </summary>
        private List<string> GetDataRow( List<int> listPositions, int iRow, string[ , ] saRet )
        {
            List<string> ListData = new List<string>();
            foreach( int i in listPositions )
            {
                ListData.Add( saRet[ iRow, i ] );
            }
            return ListData;
        }

        /// <summary>
        /// A grid row counts as empty when every FidData marked CheckForEmpty has a null or empty
        /// value; if none is marked, every row counts as empty.
        /// </summary>
        private bool IsEmpty( List<FidData> listDisplayFids, List<string> listData )
        {
            for( int i = 0; i < listDisplayFids.Count; i++ )
            {
                if( ( listDisplayFids[ i ].CheckForEmpty ) && ( false == string.IsNullOrEmpty( listData[ i ] ) ) )
                {
                    return false;
                }
            }
            return true;
        }
        #endregion //support methods

        /// <summary>
        /// Block size for PopulateSpreadsheet; a larger value means fewer COM calls but larger
        /// arrays per call.
        /// </summary>
        public const int ROWS_AT_ONCE = 333;

        public const string FIRST_CELL = "A1";
        public const string FIRST_COLUMN = "A";
        public const int FIRST_ROW = 1;

        /// <summary>
        /// Cached template path filled by GetFileName on its first call.
        /// </summary>
        public string m_xlsTemplate;

        /// <summary>
        /// Late-bound COM objects, all released and nulled by CloseExcel; m_exc being null is what
        /// marks the instance as closed.
        /// </summary>
        protected object m_exc = null;
        protected object m_objBooks = null;
        protected object m_objBook = null;
        protected object m_objSheets = null;
        /// <summary>
        /// Sheet objects by slot number; slots can be null until a sheet is opened there.
        /// </summary>
        protected object[] m_objTableSheets = null;

        /// <summary>
        /// Sheet objects by registered name; adding an existing name throws, so DuplicatetWorkSheet
        /// fails if the copy's name is already registered.
        /// </summary>
        protected Dictionary<string, object> m_dWorkSheetName = new Dictionary<string, object>();
        /// <summary>
        /// Every name GetSheetName has returned, used only for its clash check.
        /// </summary>
        private List<string> m_worksheetNames = new List<string>();

        /// <summary>
        /// Holds the arguments of the last Workbook.Close call.
        /// </summary>
        protected object[] m_parameters;
        protected DetailsData m_detailsData;

        /// <summary>
        /// Backing field of PVNConfig; must be set before InitializeExcel, which needs it for both
        /// the file path and the caption.
        /// </summary>
        private string m_sPVNConfig;

        /// <summary>
        /// Path of the copied report file, left null if InitializeExcel never succeeded in creating
        /// it.
        /// </summary>
        private string m_sReportFile = null;
    }
}
