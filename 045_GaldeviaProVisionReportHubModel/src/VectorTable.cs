/*
 * Scans each loaded vector record's steps, up to 99, where each step's fields sit at a base FID
 * plus the step offset, and flattens chosen step arguments into string tables.
 * SetVariablesInVectorValues lists steps whose argument is a short token starting with a letter,
 * giving one row per token with vector name, number, step number and action. SetVectorValues
 * cross-references announcement, collect and disconnect arguments against a lookup table the
 * caller supplies. Both methods size their output for the worst case and return the number of rows
 * used through iRowCnt.
 */
using System;
using System.Linq;

namespace Galdevia.ProVision.ReportHub.Model
{
	public class VectorTable : PvnTable
	{
		private const int iVECTOR_NUMBER_FID = unchecked((int)0x8003FF01);
		private const int iVECTOR_NAME_FID   = unchecked((int)0x0001FF01);
		private const int iVECTOR_ACTION_FID = unchecked((int)0x0006FF01);

		/// <summary>
		/// These equal iVECTOR_VAR_ANN_FID and iVECTOR_VAR_COLL1_FID, so both methods read
		/// announcement and collect arguments from the same fields.
		/// </summary>
		private const int iVECTOR_ANN_VALUE_FID  = unchecked((int)0x8024FF01);
		private const int iVECTOR_COLL_VALUE_FID = unchecked((int)0x0010FF01);
		private const int iVECTOR_DISC_VALUE_FID = unchecked((int)0x0011FF01);

		private const int iVECTOR_VAR_COLL1_FID  = unchecked((int)0x0010FF01);
		private const int iVECTOR_VAR_COLL2_FID  = unchecked((int)0x7002FF01);
		private const int iVECTOR_VAR_ROU_FID    = unchecked((int)0x0028FF01);
		private const int iVECTOR_VAR_ANN_FID    = unchecked((int)0x8024FF01);
		private const int iVECTOR_VAR_GOTO_FID   = unchecked((int)0x0014FF01);
		private const int iVECTOR_VAR_SET_FID1   = unchecked((int)0x7201FF01);
		private const int iVECTOR_VAR_SET_FID2   = unchecked((int)0x7202FF01);
		private const int iVECTOR_VAR_SET_FID3   = unchecked((int)0x7204FF01);
		private const int iVECTOR_VAR_DIGITS_VAL_FID = unchecked((int)0x001BFF01);
		private const int iVECTOR_VAR_ANI_VAL_FID    = unchecked((int)0x4A39FF01);
		private const int iVECTOR_VAR_SAG_VAL_FID    = unchecked((int)0x8086FF01);
		private const int iVECTOR_VAR_WT_FID      = unchecked((int)0x4A3BFF01);
		private const int iVECTOR_VAR_MSG_FID     = unchecked((int)0x0024FF01);
		private const int iVECTOR_VAR_CONVON_FID1 = unchecked((int)0x3E83FF01);
		private const int iVECTOR_VAR_CONVON_FID2 = unchecked((int)0x3E85FF01);
		private const int iVECTOR_VAR_ADJUNCT_FID = unchecked((int)0x0007FF01);

		/// <summary>
		/// Goto arguments that name a kind of value; the step's matching value field is read in
		/// their place.
		/// </summary>
		private string STR_DIGITS        = "digits";
		private string STR_ANI           = "ani";
		private string STR_SAGENTS       = "staffed-agents";
	    
		#region ALWAYS OVERRIDEN from Base
		public VectorTable( string sCofig ) : base("vector", sCofig )
		{
		}

		~VectorTable()
		{
		}

		#endregion ALWAYS OVERRIDEN from Base

		#region other functions

		public void SetVariablesInVectorValues( ref string [,] saRet, ref int iRowCnt )
		{
			// The worst case is 297 rows per vector: 99 steps times up to three tokens, and only
			// set steps produce three.
			saRet = new string [m_records.Count * 297, 5];
			int lRow = 0;
			foreach (PVNRecord rec in m_records)
			{
				string sError;
				string sVectorNo = rec.GetUnicode(iVECTOR_NUMBER_FID, out sError);
				string sVectorNa = rec.GetUnicode(iVECTOR_NAME_FID, out sError);
				string[] sAction = {	"collect", "route-to", "announcement", "set",
				                        "goto", "disconnect", "wait-time", "messaging",
										"converse-on", "adjunct" };
				
				// Step i reads base FID + i. Every base ends in 0x01, so step i's low byte is i +
				// 1 and never carries while i < 99. sIndex masks that byte back out as the 1-based
				// step number; for example, i = 4 gives low byte 0x05 and "5".
				for (int i = 0; i < 99; i++)
				{
					string sActionStep   = rec.GetUnicode(iVECTOR_ACTION_FID + i, out sError);
					string sStep         = "";
					string sStep2        = "";
					string sTemp1        = "";
					string sTemp2        = "";
					string sWhichAction  = "";
					int    iVal          = 0;

					// A numeric first collect argument, or "none", is replaced by the second
					// collect field, which is then tested instead.
					if (sActionStep.CompareTo(sAction[0]) == 0)
					{
						// collect
						sStep = rec.GetUnicode(iVECTOR_VAR_COLL1_FID + i, out sError);
						if (Double.TryParse(sStep, out double TempNum))
						{
							sStep = rec.GetUnicode(iVECTOR_VAR_COLL2_FID + i, out sError);
						}
						else if (sStep == "none")
						{
							sStep = rec.GetUnicode(iVECTOR_VAR_COLL2_FID + i, out sError);
						}
						iVal = iVECTOR_VAR_COLL1_FID + i;
						sWhichAction = sAction[0];
					}

					else if (sActionStep.CompareTo(sAction[1]) == 0)
					{
						// route-to
						sStep = rec.GetUnicode(iVECTOR_VAR_ROU_FID + i, out sError);
						iVal = (iVECTOR_VAR_ROU_FID + i);
						sWhichAction = sAction[1];
					}

					else if (sActionStep.CompareTo(sAction[2]) == 0)
					{
						// announcement
						sStep = rec.GetUnicode(iVECTOR_VAR_ANN_FID + i, out sError);
						iVal = (iVECTOR_VAR_ANN_FID + i);
						sWhichAction = sAction[2];
					}

					else if (sActionStep.CompareTo(sAction[3]) == 0)
					{
						// set
						sTemp1 = rec.GetUnicode(iVECTOR_VAR_SET_FID1 + i, out sError);
						sTemp2 = rec.GetUnicode(iVECTOR_VAR_SET_FID2 + i, out sError);
						sStep2 = rec.GetUnicode(iVECTOR_VAR_SET_FID3 + i, out sError);
						iVal = (iVECTOR_VAR_SET_FID1 + i);
						sWhichAction = sAction[3];
					}

					else if (sActionStep.CompareTo(sAction[4]) == 0)
					{
						// goto
						sStep = rec.GetUnicode(iVECTOR_VAR_GOTO_FID + i, out sError);
			              
						// digits, ani and staffed-agents are swapped for their value field. Any
						// other non-numeric token moves to sTemp1, with the digits value in
						// sTemp2, and sStep is cleared so both get tested. A numeric argument
						// stays in sStep and is filtered out below.
						if (sStep == STR_DIGITS)
							sStep = rec.GetUnicode(iVECTOR_VAR_DIGITS_VAL_FID + i, out sError);
						else if (sStep == STR_ANI)
							sStep = rec.GetUnicode(iVECTOR_VAR_ANI_VAL_FID + i, out sError);
						else if (sStep == STR_SAGENTS)
							sStep = rec.GetUnicode(iVECTOR_VAR_SAG_VAL_FID + i, out sError);
		                
						else if (!Double.TryParse(sStep, out _))
						{
							// step 2
							sTemp1 = sStep;
							sTemp2 = rec.GetUnicode(iVECTOR_VAR_DIGITS_VAL_FID + i, out sError);
							sStep = "";
						}

						iVal = (iVECTOR_VAR_GOTO_FID + i);
						sWhichAction = sAction[4];
					}

					else if (sActionStep.CompareTo(sAction[5]) == 0)
					{
						// disconnect
						sStep = rec.GetUnicode(iVECTOR_DISC_VALUE_FID + i, out sError);
						iVal = (iVECTOR_DISC_VALUE_FID + i);
						sWhichAction = sAction[5];
						
					}

					else if (sActionStep.CompareTo(sAction[6]) == 0)
					{
						// wait-time
						sStep = rec.GetUnicode(iVECTOR_VAR_WT_FID + i, out sError);
						iVal = (iVECTOR_VAR_WT_FID + i);
						sWhichAction = sAction[6];
					}

					else if (sActionStep.CompareTo(sAction[7]) == 0)
					{
						// messaging   -- should be an extension number
						sStep = rec.GetUnicode(iVECTOR_VAR_MSG_FID + i, out sError);
						iVal = (iVECTOR_VAR_MSG_FID + i);
						sWhichAction = sAction[7];
					}

					else if (sActionStep.CompareTo(sAction[8]) == 0)
					{
						// converse-on
						sTemp1 = rec.GetUnicode(iVECTOR_VAR_CONVON_FID1 + i, out sError);
						sTemp2 = rec.GetUnicode(iVECTOR_VAR_CONVON_FID2 + i, out sError);
						iVal = (iVECTOR_VAR_CONVON_FID1 + i);
						sWhichAction = sAction[8];
					}

					else if( sActionStep.CompareTo( sAction[9] ) == 0 )
					{
						// adjunct
						sStep = rec.GetUnicode(iVECTOR_VAR_ADJUNCT_FID + i, out sError);
						iVal = (iVECTOR_VAR_ADJUNCT_FID + i);
						sWhichAction = sAction[9];
					}

					// iVal stays 0 only when the action is none of the ten listed, because every
					// base FID plus i is non-zero.
					if (iVal != 0)
					{
						string sIndex = (iVal & 0x00ff).ToString();

						if( !string.IsNullOrEmpty( sStep ) )
						{
							// A token qualifies when it is not a number, has one or two characters
							// and starts with a letter. For example, "A" and "v1" pass, while "12"
							// and "abc" do not.
							if( !Double.TryParse(sStep, out _) )        // only 'a'-'z'
							{
								if( sStep.Length <= 2 && char.IsLetter( sStep[0] ) )
								{
									saRet[lRow, 0] = sVectorNa;
									saRet[lRow, 1] = sVectorNo;
									saRet[lRow, 2] = sIndex;
									saRet[lRow, 3] = sWhichAction;
									saRet[lRow, 4] = sStep;
									lRow++;
								}
							}
						}
						else
						{
							// With sStep empty, sTemp1, sTemp2 and sStep2 are each tested by the
							// same rule, in that order, and each may add its own row.
							if( !string.IsNullOrEmpty( sTemp1 ) )
							{
								if( !Double.TryParse( sTemp1, out _ ) )                                // only 'a'-'z'
								{
									if (sTemp1.Length <= 2 && char.IsLetter(sTemp1[0]))
									{
										saRet[lRow, 0] = sVectorNa;
										saRet[lRow, 1] = sVectorNo;
										saRet[lRow, 2] = sIndex;
										saRet[lRow, 3] = sWhichAction;
										saRet[lRow, 4] = sTemp1;
										lRow++;
									}
								}
							}
							if( !string.IsNullOrEmpty( sTemp2 ) )
							{
								if( !Double.TryParse( sTemp2, out _ ) )
								{
									if( sTemp2.Length <= 2 && char.IsLetter(sTemp2[0]))
									{
										saRet[lRow, 0] = sVectorNa;
										saRet[lRow, 1] = sVectorNo;
										saRet[lRow, 2] = sIndex;
										saRet[lRow, 3] = sWhichAction;
										saRet[lRow, 4] = sTemp2;
										lRow++;
									}
								}
							}
							if (!string.IsNullOrEmpty(sStep2))
							{
								if (!Double.TryParse(sStep2, out _))
								{
									if (sStep2.Length <= 2 && char.IsLetter(sStep2[0]))
									{
										saRet[lRow, 0] = sVectorNa;
										saRet[lRow, 1] = sVectorNo;
										saRet[lRow, 2] = sIndex;
										saRet[lRow, 3] = sWhichAction;
										saRet[lRow, 4] = sStep2;
										lRow++;
									}
								}
							}
						}
					}
				}
			}
			iRowCnt = lRow;
		}
	    
		/// <summary>
		/// On entry, saRet1 holds iRowCnt lookup rows keyed by column 0 with a value in column 1.
		/// Each step argument equal to a key yields one row: key, value, vector name, vector number
		/// and step number. iRowCnt is then overwritten with the number of rows written.
		/// </summary>
		public void SetVectorValues( ref string [,] saRet1, ref string [,] saRet2, ref int iRowCnt )
		{
			// A step adds at most one row because the lookup stops at its first match, so 99 rows
			// per vector suffice.
			saRet2 = new string [m_records.Count * 99, 5];
			int lRow = 0;
			foreach (PVNRecord rec in m_records)
			{
				string sError;
				string sVectorNo = rec.GetUnicode(iVECTOR_NUMBER_FID, out sError);
				string sVectorNa = rec.GetUnicode(iVECTOR_NAME_FID, out sError);
				string[] sAction = {	"announcement", "collect", "disconnect" };
				for (int i = 0; i < 99; i++)
				{
					string sActionStep   = rec.GetUnicode(iVECTOR_ACTION_FID + i, out sError);
					string sStep         = "";
					int    iVal          = 0;

					if (sActionStep.CompareTo(sAction[0]) == 0)
					{
						// announcement
						sStep = rec.GetUnicode(iVECTOR_ANN_VALUE_FID + i, out sError);
						iVal = iVECTOR_ANN_VALUE_FID + i;
					}
					else if (sActionStep.CompareTo(sAction[1]) == 0)
					{
						// collect
						sStep = rec.GetUnicode(iVECTOR_COLL_VALUE_FID + i, out sError);
						iVal = iVECTOR_COLL_VALUE_FID + i;
					}
					else if (sActionStep.CompareTo(sAction[2]) == 0)
					{
						// disconnect
						sStep = rec.GetUnicode(iVECTOR_DISC_VALUE_FID + i, out sError);
						iVal = iVECTOR_DISC_VALUE_FID + i;
					}

					if (!string.IsNullOrEmpty(sStep))
					{
						string sIndex = (iVal & 0x00ff).ToString();
						for (int j = 0; j < iRowCnt; j++)                                 // announcement number is the only identifier
						{
							if (sStep.CompareTo(saRet1[j, 0]) == 0)
							{
								saRet2[lRow, 0] = saRet1[j, 0];
								saRet2[lRow, 1] = saRet1[j, 1];
								saRet2[lRow, 2] = sVectorNa;
								saRet2[lRow, 3] = sVectorNo;
								saRet2[lRow, 4] = sIndex;
								lRow++;
								break;
							}
						}
					}
				}
			}
			iRowCnt = lRow;
		}
		#endregion other functions 
	}
}
