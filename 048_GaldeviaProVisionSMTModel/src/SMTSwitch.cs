/*
 * Wraps one row of the project's switches table as a BaseSwitch, deriving the display name,
 * Communication Manager version, platform and configuration paths from that row's columns.
 * Extension ranges come from the project dataset cached in the constructor. Flag and software
 * checks read form tables stored under ConfigPath through OpenForm and ExtractSingleField.
 * SMTSwitchCapacity reads its flags through IsFlagOn on whichever project switch holds the core
 * copy of a form.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.SMT.Model
{
	/// <summary>
	///   Summary description for SMTSwitch.
	///   SMT specific Switch class, it holds SMT specific data.
	/// </summary>
	public class SMTSwitch : BaseSwitch
	{
		// Cache
		private SMTProjectDataset m_projectDataset;
		protected SMTDataset.SwitchesRow m_switchesRow;

		public SMTSwitch(SMTProject project, SMTDataset.SwitchesRow row)
		{
			m_projectDataset = project.ProjectDS;
			m_switchesRow = row;
		}

		#region Property Overrides

		public override string DeviceName
		{
			get
			{
				// Joins the project and switch names with " - ", so project P1 and switch S2 give
				// "P1 - S2".
				return m_switchesRow.ProjectName + " - " + m_switchesRow.SwitchName;
			}
		}

		public override string DeviceVersion
		{
			get
			{
				// e.g. Communication Manager X 2.1 (340) for G700/G600
				// e.g. Communication Manager X 1.3 for Trial Upgrade procedure
				int startCMSubString = m_switchesRow.CMVersion.IndexOf(' ', "Communication Manager".Length);  // index of space before the version
				int endCMSubString = m_switchesRow.CMVersion.IndexOf(' ', startCMSubString + 1);              // index of space after the version
				// For "Communication Manager 2.1 (340)", the search from index 21 finds the space
				// at 21 and the next one at 25, so the result is "2.1"; with no space after the
				// version an empty string is returned.
				if (startCMSubString >= 0 && endCMSubString > startCMSubString)
				{
					return m_switchesRow.CMVersion.Substring(startCMSubString + 1, endCMSubString - startCMSubString - 1);
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public override string Platform
		{
			get
			{
				return m_switchesRow.Platform;
			}
		}

		public override Galdevia.ProVision.Common.CommonData.PlatformType DevicePlatformType
		{
			get
			{
				// Enum.Parse is case-sensitive here and throws if the stored platform text is not
				// a PlatformType member name.
				return (PlatformType)Enum.Parse(typeof(PlatformType), m_switchesRow.Platform);
			}
		}

		public override string ConfigPath
		{
			get
			{
				// Resolves the row's relative path against the projects root; RelativeConfigPath
				// returns the same column unchanged.
				return Path.Combine(BaseConfig.PVProjectsPath, m_switchesRow.ConfigPath);
			}
		}

		public override string RelativeConfigPath
		{
			get
			{
				return m_switchesRow.ConfigPath;
			}
		}

		#endregion

		public override ArrayList GetAvailableExtRanges()
		{
			//database table
			ArrayList extArray = new ArrayList();
			if (m_projectDataset.ExtRanges.Count != 0)
			{
				foreach (SMTDataset.ExtRangesRow extRangeRow in m_projectDataset.ExtRanges.Rows)
				{
					// Rows marked deleted but not yet accepted stay in the table and their column
					// values cannot be read, so they are skipped.
					if (extRangeRow.RowState != DataRowState.Deleted)
					{
						Pair aRange = new Pair(extRangeRow.Start, extRangeRow.End);
						extArray.Add(aRange);
					}
				}
			}

			// Callers get null rather than an empty list when no usable range exists, after a
			// warning is logged.
			if (extArray.Count == 0)
			{
				Log.Instance().LogEvent(Severity.Warning, true, "Extension Ranges table is empty!");
				return null;
			}

			return extArray;
		}

		#region Software Check

		public override bool IsFlagOn(string formName, int fid)
		{
			TableRecords trs = OpenForm(Path.Combine(ConfigPath, (formName + ".tbl")));
			if (trs != null && trs.Count > 0)
			{
				// Only the first record of the form's .tbl file is read, and the field counts as
				// on when its value is "y" in either case.
				return (trs[0].Get(fid).ToLower() == "y");
			}
			else
			{
				throw new Exception(string.Format("Cannot check the flag. {0} form is empty or does not exist", formName));
			}
		}

		public override bool IsSoftwareSupported()
		{
			SortedList slDisplayCapacity = null;
			try
			{
				slDisplayCapacity = ExtractSingleField("display capacity", "0x4a50ff00");
				if (slDisplayCapacity == null)
				{
					throw new Exception("display-capacity form does not exist!\nPlease follow instructions in step \"Verify lack of corrupt translations\"");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// Characters 2 and 3 of the first key are read as a number, so a key whose third and
			// fourth characters are "09" returns false and "12" returns true.
			if (int.Parse(((string)slDisplayCapacity.GetKey(0)).Substring(2, 2)) < 10) //software version {PQ/PR}10 or above is supported
			{
				return false;
			}
			return true;
		}

		#endregion
	}
}
