using System;
using System.Collections.Generic;
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{
	/// <summary>
	/// The station table, with fids for type, subtype, extension and name.
	/// </summary>
	public class StationTable : PvnTable
	{
		private const int iTYPE_FID        = unchecked((int)0x004FFF00);
		private const int iSUB_TYPE_FID    = unchecked((int)0x4654FF00);
		private const int iEXTENSION_FID   = unchecked((int)0x8005FF00);
		private const int iNAME_FID        = unchecked((int)0x8003FF00);

		#region ALWAYS OVERRIDEN from Base

		public StationTable( string sCofig ) : base( "station", sCofig )
		{
		}

		~StationTable()
		{
		}
		#endregion ALWAYS OVERRIDEN from Base
		#region other functions
		///<summary>
		/// This function reads types and sub_types from the pvn station table.
		/// For types that have aliases, the alias is used as display name.
		/// Sub-types are appended with a space, e.g. 'analog trunk'
		/// <param name="aliases">Aliases of the types</param>
		/// <param name="listValues">List of the values that describe the telephone type</param>
		///</summary>
		public void GetStationDisplayTypes( System.Collections.Generic.Dictionary<string, string> aliases,
											System.Collections.Generic.List<string> listValues)
		{
			// Appends one entry per record in sorted order, so listValues lines up with the
			// records. The alias lookup uses the raw type, and the subtype is appended after
			// aliasing.
			foreach (PVNRecord rec in m_records)
			{
				string sError;
				string sStationType = rec.GetUnicode(iTYPE_FID, out sError);
				string sStationSubType = rec.GetUnicode(iSUB_TYPE_FID, out sError);

				if (aliases.ContainsKey(sStationType))
					sStationType = aliases[sStationType];

				if (sError.Length > 0)
				{
				}
				if (!String.IsNullOrEmpty(sStationSubType))        // has subtype
				{
					sStationType += " ";
					sStationType += sStationSubType;
				}

				listValues.Add(sStationType);
			}
		}

		///<summary>
		/// Fills data with the stations whose display type (see GetStationDisplayTypes) has the
		/// button layout named displayType: two title rows (Extension, Name and Type, then each
		/// section's name over its buttons' names), then a row per station. A button cell holds the
		/// feature on the button's FID and the data fields ButtonChanger.txt names for it (the
		/// n-th at FID + 0x100 * n), e.g. "brdg-appr Btn:1 Ext:1001"; an empty button shows the
		/// layout's fixed feature, if it names one.
		///</summary>
		public void SetButtonData( string displayType, Dictionary<string, string> aliases, ref string[,] data, ref int iColumnCnt, ref int iRowCnt )
		{
			List<string> types = new List<string>();
			GetStationDisplayTypes( aliases, types );
			ButtonDisplay display = ButtonsAdapter.Instance().GetDisplayFromName( displayType );
			List<int> stations = new List<int>();
			for( int i = 0; i < types.Count; i++ )
			{
				if( ButtonsAdapter.Instance().GetDisplayFromType( types[i] ) == display )
					stations.Add( i );
			}

			iColumnCnt = display.GetColumnCount();
			iRowCnt = stations.Count + 2;
			data = new string[iRowCnt, iColumnCnt];
			data[0, 0] = "Extension";
			data[0, 1] = "Name";
			data[0, 2] = "Type";
			for( int iCol = 3; iCol < iColumnCnt; iCol++ )
			{
				data[0, iCol] = display.GetSectionName( iCol - 3 );
				data[1, iCol] = display.GetButtonName( iCol - 3 );
			}

			int iRow = 2;
			foreach( int i in stations )
			{
				string sError;
				PVNRecord rec = m_records[i];
				data[iRow, 0] = rec.GetUnicode( iEXTENSION_FID, out sError );
				data[iRow, 1] = rec.GetUnicode( iNAME_FID, out sError );
				data[iRow, 2] = types[i];
				for( int iCol = 3; iCol < iColumnCnt; iCol++ )
				{
					int iFid = display.GetButtonFid( iCol - 3 );
					string sFeature = rec.GetUnicode( iFid, out sError );
					if( String.IsNullOrEmpty( sFeature ) )
					{
						data[iRow, iCol] = display.GetButtonFeature( iCol - 3 );
						continue;
					}
					string[] asAuxFields = FeaturesAdapter.Instance().GetAuxFields( sFeature );
					for( int n = 0; asAuxFields != null && n < asAuxFields.Length; n++ )
					{
						string sValue = rec.GetUnicode( iFid + 0x100 * ( n + 1 ), out sError );
						if( !String.IsNullOrEmpty( asAuxFields[n] ) && !String.IsNullOrEmpty( sValue ) )
							sFeature += " " + asAuxFields[n] + ":" + sValue;
					}
					data[iRow, iCol] = sFeature;
				}
				iRow++;
			}
		}

		#endregion other functions
	}
}
