/*
 * Works out the maximum number of entries a target switch may hold for a given form or feature.
 * Each public method starts from -1 and lets version-, platform- and flag-specific rules set a
 * value, with later rules overwriting earlier ones. When no rule applies it falls back to a
 * standard value: the form's MaxKey from the abstract dataset, or the platform's column in the
 * project's system-capacities table. Flags and customer-option fields are read from the project
 * switch that holds the core copy of each system-parameters form, found through its merge rule,
 * which is not necessarily the switch being checked.
 */
using System;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.SMT.Data;

namespace Galdevia.ProVision.SMT.Model
{
	/// <summary>
	/// Summary description for SMTSwitchCapacity.
	/// </summary>
	public class SMTSwitchCapacity
	{
		# region Constants for Check Capacity 10.012.4

		/// <summary>
		/// These feature names are compared against the featureName argument of GetFeatureCapacity;
		/// POLICY_ROUTING_TABLE_FEAT is also matched as a form name in GetFormCapacity.
		/// </summary>
		public const string INTERCOM_GROUP_PER_SYSTEM_FEAT = "Intercom Groups Per System";
		public const string BSR_APPLICATION_LOCATION_PAIRS_PER_SYSTEM_FEAT = "BSR Application-Location Pairs Per System";
		public const string POLICY_ROUTING_TABLE_FEAT = "policy-routing-table";
		public const string VECTOR_DIRECTORY_NUMBERS_FEAT = "Vector Directory Numbers (VDNs)";
		public const string ADMINISTERED_LOGICAL_AGENTS = "Administered Logical Agents";

		#endregion

		private SMTProject m_project;

		#region Constructor

		public SMTSwitchCapacity(SMTProject project)
		{
			m_project = project;
		}

		#endregion

		#region CM6.0 R11 check capacity changes SMT10.012.4
		// 1. more forms and features capacities changes
		// 2. may depend on CM dependency and enabled SPE flags

		public int GetFormCapacity(string formName, SMTSwitch aSwitch)
		{
			int capacity = -1;
			string[] digits = aSwitch.DeviceVersion.Split(new Char[] { '.' });
			// Rebuilds the version keeping only the first dot, so "5.1.2" becomes "5.12" and "6.0"
			// stays "6.0"; an empty DeviceVersion leaves an empty string, which Double.Parse
			// rejects.
			string version = "";
			foreach (string digit in digits)
			{
				if (!String.IsNullOrEmpty(version) && version.IndexOf('.') < 0)
				{
					version += ".";
				}
				version += digit;
			}

			double theVersion = Double.Parse(version);
			// For these four forms in 5.1 up to but not including 6.36, the flag being off sets
			// 100, while the flag being on leaves -1 so a later rule or the standard value
			// decides.
			if (theVersion >= 5.1 && theVersion < 6.36)
			{
				if (formName == "listed-directory-numbers" ||
					formName == "music-sources" ||
					formName == "tenant" ||
					formName == "cos-group")
				{
					if (!IsFlagOn("system-parameters special-applications", 2002059008))//if 31st is on, keep old behaviour
						capacity = 100;
				}
			}
			if (formName == "vector")
			{
				// For example, version 3.0 with the flag off gives 999, version 3.0 with the flag
				// on or version 5.1 gives 2000, and 6.0 or later gives 8000.
				if (theVersion < 3.1 && !IsFlagOn("system-parameters special-applications", 1912667904))
				{
					capacity = 999;
				}
				else if (theVersion < 6)
				{
					capacity = 2000;
				}
				else
				{
					capacity = 8000;
				}
			}//7.0 check capacity change when configuring a 7.0 system on CM5.1/5.1U/CM6.3 nothing to do here

			// This block needs DeviceVersion to be exactly "6.0" and runs after the rules above,
			// so for "tenant" its value replaces the 100 set earlier.
			if (aSwitch.DeviceVersion.CompareTo("6.0") == 0)//increases in 6.0 - Release 11.
			{
				// Both core-form values are read before any form name is tested, so those forms
				// must be readable even when the form being checked uses neither.
				double callCenterRelease = GetCallCenterRelease();
				string cmsVersion = GetCMSVersion();
				if (formName == "service-hours-table")
				{
					if (cmsVersion.Equals("R16.1", StringComparison.OrdinalIgnoreCase))
					{
						capacity = 999;
					}

				}
				else if (formName == "hunt-group")
				{
					// S8300D is matched by substring before the simplex and duplex lists are
					// checked; any other platform leaves -1, so the standard value is used.
					if (aSwitch.Platform.IndexOf("S8300D") >= 0)
					{
						capacity = 256;
					}
					else if (BaseSwitch.Simplex_PLATFORMS.Contains(aSwitch.Platform) || BaseSwitch.Duplex_PLATFORMS.Contains(aSwitch.Platform))
					{
						// Equality holds only when the customer-options field parses to exactly
						// 6.0, such as "6.0" or "6"; "6.1" gives 2000.
						if (callCenterRelease.Equals(6.0))
						{
							capacity = 8000;
						}
						else
						{
							capacity = 2000;
						}
					}
				}
				else if (formName == "vrt")
				{
					if (callCenterRelease.Equals(6.0))
					{
						capacity = 999;
					}
				}
				else if (formName == "holiday-table")
				{
					if (!IsFlagOn("system-parameters special-applications", 1946418944))
					{ //if 24st is on, keep old behaviour
						capacity = 99;
					}
					else
					{
						capacity = 999;
					}
				}
				else if (formName == POLICY_ROUTING_TABLE_FEAT)
				{
					if (callCenterRelease.Equals(6.0))
						capacity = 8000;
				}
				else if (formName == "coverage path")
				{
					if (aSwitch.Platform.IndexOf("S8300D") >= 0)
						capacity = 2000;
				}
				else if (formName == "coverage answer-group")
				{
					if (aSwitch.Platform.IndexOf("S8300D") >= 0)
						capacity = 200;
				}
				else if (formName == "trunk-group")
				{
					if (aSwitch.Platform.IndexOf("S8300D") >= 0)
						capacity = 99;
				}
				else if (formName == "route-pattern")
				{
					if (aSwitch.Platform.IndexOf("S8300D") >= 0)
						capacity = 254;
				}
				else if (formName == "tenant")
				{
					if (aSwitch.Platform.IndexOf("S8300D") >= 0)
					{
						capacity = 100;
					}
					else//8.0 Duplex/Simplex
					{
						capacity = 250;
					}
				}
			}
			// Any form with no matching rule, or whose rule left -1, takes the abstract dataset's
			// standard maximum.
			if (capacity < 0)
			{
				capacity = DoGetFormCapacity(formName);
			}
			return capacity;
		}

		public int GetFeatureCapacity(string featureName, SMTSwitch aSwitch)
		{
			int capacity = -1;//defined no max

			// This is an ordinal string comparison, so "10.0" sorts below "5.1" and "6.0" already
			// passes here; the "6.0" branch below is checked on its own as well.
			if (aSwitch.DeviceVersion.CompareTo("5.1") >= 0)
			{
				//changed check capacity spec for 5.1 5.1u CM6 SMT10.012.4
				if (featureName.Equals(INTERCOM_GROUP_PER_SYSTEM_FEAT))
				{
					if (IsFlagOn("system-parameters special-applications", 2002190080))
					{//if 32 is on then 1024
						capacity = 1024;
					}//else use CPE feature capacity from excel
				}
				else if (featureName.Equals(BSR_APPLICATION_LOCATION_PAIRS_PER_SYSTEM_FEAT))
				{
					// Needs both the exact platform name and the flag; otherwise the table value
					// for the platform applies.
					if (aSwitch.Platform.Equals("S87X0_XL") && IsFlagOn("system-parameters special-applications", 1963785984))//issue 17 22nd bit
					{
						capacity = 40000;
					}
				}
			}
			if (aSwitch.DeviceVersion.CompareTo("6.0") >= 0)
			{
				// Each rule in this block needs the customer-options release to parse to exactly
				// 6.0; otherwise capacity stays -1 and the table decides.
				double callCenterRelease = GetCallCenterRelease();
				if (featureName.Equals(POLICY_ROUTING_TABLE_FEAT))
				{
					if (callCenterRelease.Equals(6.0))
						capacity = 8000;
					//else use old behaviour
				}
				else if (featureName.Equals(VECTOR_DIRECTORY_NUMBERS_FEAT))
				{
					if (callCenterRelease.Equals(6.0))
						capacity = 30000;
				}
				else if (featureName.Equals(ADMINISTERED_LOGICAL_AGENTS))
				{
					if (callCenterRelease.Equals(6.0))
						capacity = 30000;
				}
			}

			// -1 means no rule applied, so the platform's column of the project's
			// system-capacities row is used instead.
			if (capacity < 0)
			{
				return DoGetFeatureCapacity(featureName, aSwitch.Platform);
			}
			return capacity;
		}

		#endregion

		#region Misc. Get Methods

		private int DoGetFeatureCapacity(string featureName, string platform)
		{
			int capacity = -1;
			// The row is looked up by its item name, which is the feature name passed in.
			SMTDataset.SystemCapacitiesRow systemCapacityRow = m_project.ProjectDS.SystemCapacities.FindBy_Item(featureName);
			// Platform checks use substring matching or list membership and the first match wins;
			// a platform matching none of them throws.
			if (platform.IndexOf("S87X0_XL") >= 0)
			{
				capacity = systemCapacityRow.S87X0_XL;
			}
			else if (platform.IndexOf("S8700") >= 0)
			{
				capacity = systemCapacityRow.S8700;
			}
			else if (platform.IndexOf("S8500") >= 0)
			{
				capacity = systemCapacityRow.S8500;
			}
			else if (platform.IndexOf("S8300D") >= 0)
			{
				capacity = systemCapacityRow.S8300D;
			}
			else if (BaseSwitch.Simplex_PLATFORMS.Contains(platform))
			{
				capacity = systemCapacityRow.S8800_Simplex;
			}
			else if (BaseSwitch.Duplex_PLATFORMS.Contains(platform))
			{
				capacity = systemCapacityRow.S8800_Duplex;
			}
			else
			{
				throw new Exception("The platform type is incorrect!");
			}

			return capacity;
		}

		private int DoGetFormCapacity(string formName)
		{
			//get the standard value from the abstract dataset
			Form form = AbstractDataset.Instance.GetForm(formName);

			try
			{
				// MaxKey is text; a non-integer value is logged with the form name, and the
				// exception is rethrown to the caller.
				return Int32.Parse(form.MaxKey);
			}
			catch (Exception ex)
			{
				Log.Instance().LogEvent(Severity.CONVERSION_TABLE, true,
					  "Max key {0} for form {1} should be integer",
					  form.MaxKey, formName);
				throw ex;
			}
		}

		private bool IsFlagOn(string formName, int fid)
		{
			return GetCoreFormSwitch(formName).IsFlagOn(formName, fid);
		}

		private String GetCoreFormField(string formName, int fid)
		{
			return GetCoreFormSwitch(formName).GetFieldFromForm(formName, fid);
		}

		/// <summary>
		/// The form's merge rule tells the project which switch holds the core copy, and that
		/// switch's own IsFlagOn or GetFieldFromForm reads it.
		/// </summary>
		private SMTSwitch GetCoreFormSwitch(string formName)
		{
			MergeRule mr = AbstractDataset.Instance.GetMergeRule(formName);
			return (SMTSwitch)m_project.FindSwitchWithCoreForm(mr);
		}

		private double GetCallCenterRelease()
		{
			// The field text must parse as a double; GetFormCapacity and GetFeatureCapacity
			// compare the result with 6.0.
			return Double.Parse(GetCoreFormField("system-parameters customer-options", 1711472384));
		}

		private String GetCMSVersion()
		{
			return GetCoreFormField("system-parameters features", 394395392); //FID of the"CMS Version" on system-parameters features-page 1
		}
		#endregion
	}
}
