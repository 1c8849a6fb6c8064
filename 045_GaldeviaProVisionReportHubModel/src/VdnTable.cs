using System;

namespace Galdevia.ProVision.ReportHub.Model
{
	public class VdnTable : PvnTable
	{
		private const int iVDN_FID                  = unchecked((int)0x8005FF01);
		private const int iVDN_NAME_FID             = unchecked((int)0x8003FF02);
		private const int iVDN_DESTINATION_FID      = unchecked((int)0x7801FF00);
		private const int iVDN_DESTINATION_VALUE_FID = unchecked((int)0x807EFF05);

		public VdnTable( string sCofig ) : base( "vdn", sCofig )
		{
		}

		~VdnTable()
		{
		}

		/// <summary>
		/// Joins VDNs that forward to a vector with the vector rows in saRet1 (column 0 number,
		/// column 1 name). iRowCnt is the number of saRet1 rows on entry and the number of saRet2
		/// rows on return.
		/// </summary>
		public void SetVDNs( int iCount, ref string [,] saRet1, ref string [,] saRet2, ref int iRowCnt )
		{
			string sCheck = "Vector Number";

			// saRet2 needs at least 4 columns; rows whose vector is not found in saRet1 are
			// dropped.
			saRet2 = new string[m_records.Count, iCount];
	        
			int iRow = 0;
			foreach (PVNRecord rec in m_records)
			{
				string sError;
				string sForward   = rec.GetUnicode(iVDN_DESTINATION_FID, out sError);
				// need to save only rows that have forward value equal to "Vector Number"
				if (sForward.CompareTo(sCheck) == 0)
				{
					string sVdn   = rec.GetUnicode(iVDN_FID, out sError);
					string sName  = rec.GetUnicode(iVDN_NAME_FID, out sError);
					string sValue = rec.GetUnicode(iVDN_DESTINATION_VALUE_FID, out sError);
					if ((!String.IsNullOrEmpty(sVdn)) && (!String.IsNullOrEmpty(sValue)))     // need at least one value for dest.
					{
						// forward value of vdn is a vector no. and we need to find name of that vector
						bool bFound = false;
						for (int i = 0; i < iRowCnt; i++)               // one row per vector
						{
							if (saRet1[i, 0] == sValue)
							{
								saRet2[iRow, 0] = saRet1[i, 0];
								saRet2[iRow, 1] = saRet1[i, 1];
								bFound = true;
								break;
							}
						}
						if (bFound)
						{
							saRet2[iRow, 2] = sVdn;
							saRet2[iRow, 3] = sName;
							iRow++;
						}
					}
				}
			}
			iRowCnt = iRow;
		}
	}
}
