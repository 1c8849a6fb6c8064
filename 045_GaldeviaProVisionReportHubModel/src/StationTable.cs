using System;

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

		#endregion other functions
	}
}
