/*
 * Wraps one PVN table record, passing field access straight through, and keeps a sort key so
 * List.Sort can order a List<PVNRecord>. The key is the text of one field, the sort FID, read in
 * Read when both a sort FID and a sort type are set. CompareTo orders records by that key
 * according to the sort type. A record with no key sorts before every record that has one.
 */
using System;
using PVN;

namespace Galdevia.ProVision.ReportHub.Model
{
    public class PVNRecord
        : IComparable<PVNRecord>
    {
        #region VARIABLES
		/// <summary>
		/// Location key that sorts ahead of every numeric location.
		/// </summary>
		public const string ALL_LOCATIONS = "all";
		public enum SORT_TYPE { Extension, Numeric, Alphabetic, Location, Undefined };

		private TableRecord				m_record;
		private SORT_TYPE				m_sortType;
		private int						m_iSortFID;
		private string					m_sSortData;

		#endregion VARIABLES

        public bool End { get { return m_record.End; } }

        public int fid
        {
            get
            {
                return m_record.fid;
            }
        }

		#region CONSTRUCTORS
		public PVNRecord ( int iSortFid, SORT_TYPE sort )
		{
			m_record = new TableRecordClass();
			m_iSortFID = iSortFid;
			m_sortType = sort;
		}

		#endregion CONSTRUCTORS

		#region PUBLIC Properties
		public string SortData
		{
			get { return m_sSortData; }
		}

		public SORT_TYPE SortType
		{
			set { m_sortType = value; }
		}

		public int SortFID
		{
			set { m_iSortFID = value; }
		}

		#endregion PUBLIC Properties

		#region PUBLIC method
		/// <summary>
		/// Only exact, case-sensitive names match; null, empty or any other text gives Undefined,
		/// under which CompareTo treats all records as equal.
		/// </summary>
		public static SORT_TYPE GetSortType ( string sSortType )
		{
			if( !string.IsNullOrEmpty( sSortType ) )
			{
				if( sSortType == "Extension" )
					return SORT_TYPE.Extension;
				else if( sSortType == "Numeric" )
					return SORT_TYPE.Numeric;
				else if( sSortType == "Alphabetic" )
					return SORT_TYPE.Alphabetic;
				else if( sSortType == "Location" )
					return SORT_TYPE.Location;
			}
			return SORT_TYPE.Undefined;
		}
		/// <summary>
		/// The key is captured only here, using the sort FID and type current at this call; setting
		/// SortType or SortFID afterwards does not re-read it.
		/// </summary>
		public void Read( Table table )
		{
			table.Read( m_record );
            if (m_iSortFID != 0 && m_sortType != SORT_TYPE.Undefined)
                m_sSortData = m_record.GetUnicode(m_iSortFID, out _);
        }

		public void GetDisplayFids( ref object saRetFids )
		{
			m_record.GetDisplayFids( ref saRetFids );
		}

		public string GetUnicode( int iFid, out string sError )
		{
			return m_record.GetUnicode( iFid, out sError );
		}

		public string GetTitle( int iFid )
		{
			return m_record.GetTitle( iFid );
		}

		public int FieldCount()
		{
			return m_record.FieldCount();
		}

		public void ApplyFidConversions( string sPath )
		{
			m_record.ApplyFidConversions( sPath );
		}

		public void ForceUnicode( bool bForceUnicode )
		{
			m_record.ForceUnicode( bForceUnicode );
		}

		public void SetType( string sType )
		{
			m_record.SetType( sType );
		}

		public void SetTildeCharSet( string sPath )
		{
			m_record.SetTildeCharSet( sPath );
		}


        public void Begin()
        {
            m_record.Begin();
        }

        public void Next()
        {
            m_record.Next();
        }

        #endregion PUBLIC method

        public int CompareTo( PVNRecord recOther )
         {
             if (string.IsNullOrEmpty(SortData) && string.IsNullOrEmpty(recOther.SortData))
                 return 0;
             if (string.IsNullOrEmpty(SortData))
                 return -1;
             if (string.IsNullOrEmpty(recOther.SortData))
                 return 1;
             // In the numeric cases, any parse failure, such as "12a" or a value beyond long's
             // range, reaches the catch and counts as equal.
             try
             {
                 switch (m_sortType)
                 {
                     case SORT_TYPE.Alphabetic:
                         return SortData.CompareTo(recOther.SortData);
                     // Shorter keys sort first and equal lengths compare as strings, so "99"
                     // precedes "100" and "0100" precedes "0200".
                     case SORT_TYPE.Extension:
                         if (SortData.Length < recOther.SortData.Length)
                             return -1;
                         if (SortData.Length > recOther.SortData.Length)
                             return 1;
                         return SortData.CompareTo(recOther.SortData);
                     case SORT_TYPE.Numeric:
                         return long.Parse(SortData).CompareTo(long.Parse(recOther.SortData));
					 // The "all" marker sorts first; all other keys must parse as long.
					 case SORT_TYPE.Location:
						 if( SortData == ALL_LOCATIONS && recOther.SortData == ALL_LOCATIONS )
							 return 0;
						 if( SortData == ALL_LOCATIONS )
							 return -1;
						 if( recOther.SortData == ALL_LOCATIONS )
							 return 1;
						 return long.Parse(SortData).CompareTo(long.Parse(recOther.SortData));
                     // Undefined compares every pair as equal.
                     default:
                         return 0;
                 }
             }
             catch
             {
                 return 0;
             }
         }
         
     }
}
