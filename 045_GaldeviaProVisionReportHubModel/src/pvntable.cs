/*
 * Loads every record of one PVN table file, <config>/<name>.tbl, into a sorted list and lays field
 * values out as string grids for spreadsheet sheets. Columns come from the record type's display
 * FIDs (grid mode) or, when that lookup fails, from the FIDs actually seen while reading, merged
 * into one order. GetGridData must settle the mode before LoadData, because ReadData collects FIDs
 * only when there is no grid. Close, which the finalizer also runs, closes the file and empties
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PVN;

namespace Galdevia.ProVision.ReportHub.Model
{
	public class PvnTable
	{
		/// <summary>
		/// ReadData rejects more than MAX_EXCEL_ROW - 1 records, leaving room for the title row
		/// that SetData adds.
		/// </summary>
		protected const int MAX_EXCEL_ROW = 65536;
		protected const int MAX_EXCEL_COLUMN = 16384;

		#region VARIABLES
		private string                   m_sConfig;
		private string                   m_sFile;
		private string                   m_sTableName;
		private PVN.Table                m_table;
		protected List<PVNRecord>        m_records = new List<PVNRecord>();
        private List<int>                m_fids = new List<int>();

		public int RecordCount { get { return m_records.Count; } }
		public string Name { get { return m_sTableName; } }

		/// <summary>
		/// Starts true, so a LoadData call that is not preceded by GetGridData reads only each
		/// record's first field and collects no FIDs.
		/// </summary>
		private bool m_bHasGrid = true;

		#endregion VARIABLES

		#region CONS/DESTRUCTOR
		public PvnTable( string sTableName, string sCofig )
		{
			m_sConfig          = sCofig;
			m_sFile            = Path.Combine( sCofig, sTableName + ".tbl" );
			m_sTableName       = sTableName;
		}


		~PvnTable()
		{
			Close();
		}

		#endregion CONS/DESTRUCTOR

		#region METHODS

		/// <summary>
		/// Probes for a grid layout: any exception from GetDisplayFids means the record type has
		/// none. The probe record is discarded, and SetData builds its own.
		/// </summary>
		public void GetGridData( ref int iColumnCnt, ref int iRowCnt, ref string [,] saRet )
		{
			// if Grid is undefined then m_bHasGrid => false

			try
			{
				PVNRecord record = NewRecord( 0, PVNRecord.SORT_TYPE.Alphabetic );
				object objFids = null;
				objFids = new Array[MAX_EXCEL_COLUMN];
				record.GetDisplayFids( ref objFids );
				m_bHasGrid = true;
			}
			catch
			{
				m_bHasGrid = false;
			}

			LoadData( null, 0 );
			if( !m_bHasGrid && m_records.Count == 0 )
				throw new Exception( string.Format(
					"There is no data in the {0} table you have selected and ProVision does not recognize the object type, so it cannot display any columns.\n\nTo continue, you can attempt to retrieve the object from the switch (it may still be empty) or copy the populated object from another Config.",
					m_sTableName ) );
			SetData( ref iColumnCnt, ref iRowCnt, ref saRet );
		}

		/// <summary>
		/// Records from repeated calls are appended, because only Close empties m_records.
		/// </summary>
		public void LoadData( string sSortType, int iSortFID )
		{
			if( !OpenTable() )
				throw new Exception( string.Format( "Cannot open {0} table. Check that table is not open by ProVision or another application.",
					m_sTableName ) );

			ReadData( sSortType, iSortFID );
		}
		/// <summary>
		/// Fills one row per record in the caller's FID order, with no title row. An empty FID list
		/// returns with saRet and iRowCnt untouched.
		/// </summary>
		public void SetData( List<int> FIDs, ref string[,] saRet, ref int iRowCnt )
		{
			int iColumnCnt = FIDs.Count;
			if( iColumnCnt == 0 )
				return ;
			if( iColumnCnt > MAX_EXCEL_COLUMN )
				throw new Exception( "Table has too many columns.\nExcel limits number of columns to 256." );

			saRet = new string[m_records.Count, iColumnCnt];
			int iRow = 0;
			foreach (PVNRecord rec in m_records)
			{
				long i = 0;
				foreach (int fid in FIDs)
				{
					string sError;
					saRet[iRow, i] = rec.GetUnicode(fid, out sError);
					if (sError.Length > 0)
					{
					}
					i++;
				}
				iRow++;
			}
			iRowCnt = iRow;
		}


		public void Close()
		{
			CloseTable();
			m_records.Clear();
		}

		#endregion METHODS

		#region HELPER FUNCTIONS
		private void ReadData( string sSortType, int iSortFID )
		{
			PVNRecord.SORT_TYPE sortType = PVNRecord.GetSortType( sSortType );

			m_table.First();
			while( !m_table.Eof )
			{
				PVNRecord record = NewRecord( iSortFID, sortType );

				record.Read( m_table );
				record.ApplyFidConversions( m_sFile );

				int fid = 0;
				record.Begin();
				while( !record.End )
				{
					// With no sort type given, each record's first field becomes the sort field
					// and refines, through FindSortType, a sort type carried across records. The
					// last record's first FID ends up as the sort FID.
					if( string.IsNullOrEmpty( sSortType ) && fid == 0 )
					{
						string sError;
						string sValue = record.GetUnicode( record.fid, out sError );
						sortType = FindSortType( sValue, sortType );
						iSortFID = record.fid;
					}

					// In grid mode the columns come from the display FIDs, so only the first field
					// is visited.
					if( m_bHasGrid )
					{
						break;
					}

					// Each unseen FID is inserted just after the FID that preceded it in this
					// record, which merges field orders. For example, records with A,B,D then
					// A,C,D give A,C,B,D; an unseen first field is appended at the end.
					if( !m_fids.Contains( record.fid ) )
					{
						if( fid == 0 )
							m_fids.Add( record.fid );
						else
						{
							int iIndex = m_fids.IndexOf( fid );
							m_fids.Insert( iIndex + 1, record.fid );
						}
					}

					fid = record.fid;
					record.Next();
				}
				m_records.Add( record );
			}

			if( MAX_EXCEL_COLUMN < m_fids.Count )
				throw new Exception( string.Format( "Table has too many columns.\nExcel limits number of columns to {0}", MAX_EXCEL_COLUMN ) );

			if( m_records.Count > ( MAX_EXCEL_ROW - 1 ) )
				throw new Exception( string.Format( "Too many records in table {0}.", m_sTableName ) );

			// When the sort type was inferred, it and the sort FID are applied to every record
			// before sorting with PVNRecord.CompareTo.
			if( string.IsNullOrEmpty( sSortType ) )
			{
				foreach( PVNRecord record in m_records )
				{
					record.SortType = sortType;
					record.SortFID  = iSortFID;
				}
			}
			m_records.Sort();
		}

		private PVNRecord NewRecord( int iSortFID, PVNRecord.SORT_TYPE eSortType )
		{
			PVNRecord record   = new PVNRecord( iSortFID, eSortType );
			record.ForceUnicode( true );
			record.SetType( m_sTableName );
			record.SetTildeCharSet( m_sConfig );
			return record;
		}

		private void SetData( ref int iColumnCnt, ref int iRowCnt, ref string[,] saRet )
		{
			object objFids = null;
			PVNRecord record = NewRecord( 0, PVNRecord.SORT_TYPE.Alphabetic );

			if( m_bHasGrid )
			{
				objFids = new Array[ MAX_EXCEL_COLUMN ];
				record.GetDisplayFids( ref objFids );
			}
			else
			{
				objFids = Array.CreateInstance( typeof( int ), m_fids.Count );
				for( int i = 0; i < m_fids.Count; i++ )
				{
					int iFID = m_fids[i];
					( ( Array )objFids ).SetValue( iFID, i );
				}
			}

			iColumnCnt = ( ( Array )objFids ).Length;
			if( iColumnCnt == 0 )
				return ; // no title bar and no records, nothing to show
			if( iColumnCnt > MAX_EXCEL_COLUMN )
				throw new Exception( "Table has too many columns.\nExcel limits number of columns to 256." );

			// One title row plus one row per record, so iRowCnt ends as the record count + 1.
			saRet = new string[m_records.Count + 1, iColumnCnt];

			long lColumn = 0;
			foreach( int iFID in ( Array )objFids )
			{
				if( m_bHasGrid )
				{
					saRet[0, lColumn] = record.GetTitle( iFID );
				}
				else
				{
					int iNamedID = iFID;
					// Without grid titles, the FID itself is the heading, as 8 lowercase hex
					// digits; for example, 0x8005FF00 gives "8005ff00".
					saRet[0, lColumn] = iNamedID.ToString("x8");
				}
				lColumn++;
			}


			int iRow = 1;
			foreach( PVNRecord rec in m_records )
			{
				lColumn = 0;
				foreach( int iFID in ( Array )objFids )
				{
					string sError;
					saRet[iRow, lColumn] = rec.GetUnicode( iFID, out sError );
					if( sError.Length > 0 )
					{
					}
					lColumn++;
				}
				iRow++;
			}

			iRowCnt = iRow;
		}

		private void CloseTable()
		{
			if( m_table != null )
				m_table.Close();
		}

		private bool OpenTable()
		{
			DirectoryInfo di = new DirectoryInfo( m_sConfig );

			// A missing file throws its own message here. A false from Open is returned, and
			// LoadData turns it into an exception.
			FileInfo[] fi = di.GetFiles( Path.GetFileName( m_sFile ) );
			if( fi.Length == 0 )
				throw new Exception( string.Format( "Table {0} does not exist.", m_sTableName ) );

			m_table = new Table();

			bool bReturn = m_table.Open( m_sTableName, m_sFile );
			return bReturn;
		}

		/// <summary>
		/// The result chains across records. An empty value keeps the current type, and Alphabetic
		/// never changes. An all-digit value keeps Extension; otherwise a leading 0 gives Extension
		/// and anything else gives Numeric. Any non-digit gives Alphabetic. For example, "100",
		/// "0123", "abc" yield Numeric, Extension, Alphabetic in turn.
		/// </summary>
		private PVNRecord.SORT_TYPE FindSortType( string sValue, PVNRecord.SORT_TYPE eCurrentSortType )
		{
			if( string.IsNullOrEmpty( sValue ) )
				return eCurrentSortType;

			if( eCurrentSortType == PVNRecord.SORT_TYPE.Alphabetic )
				return eCurrentSortType;

			bool bNumeric = true;
			foreach( char c in sValue )
			{
				if( !Char.IsDigit( c ) )
				{
					bNumeric = false;
					break;
				}
			}
			if( bNumeric )
			{
				if( eCurrentSortType == PVNRecord.SORT_TYPE.Extension )
					return eCurrentSortType;
				else
				{
					// if first char is "0" then it is an Extension
					// if first char is "1"-"9" then it is stored as a Numeric
					if( sValue.StartsWith( "0" ) )
						return PVNRecord.SORT_TYPE.Extension;
					else
						return PVNRecord.SORT_TYPE.Numeric;
				}
			}

			// Alphabetic
			return PVNRecord.SORT_TYPE.Alphabetic;
		}
		#endregion HELPER FUNCTIONS
	}
}
