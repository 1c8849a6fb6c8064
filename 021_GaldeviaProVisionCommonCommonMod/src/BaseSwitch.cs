/*
 * Adds switch-level data to BaseDevice: shared lists of simplex and duplex platform names, version
 * and release constants, and properties that read single values by form name and numeric field id
 * through GetFieldFromForm. The yes/no properties are true only for an exact "y", while the
 * release properties log an error and return a sentinel when the value is missing. Form, Platform
 * and GetAvailableExtRanges throw in this base and are left to concrete switches.
 */
using System;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonModel
{
    public abstract class BaseSwitch: BaseDevice
    {
        /// <summary>
        /// Static lists shared by every switch instance, so a change to one is seen by all of them.
        /// </summary>
        public static ArrayList Simplex_PLATFORMS = new ArrayList()
        {
            "S8800_Simplex",
            "S8510_Simplex",
            "DL360_G7_Simplex",
            "R610_Simplex",
            "DL360_G8_Simplex",
            "R620_Simplex",
        };

        public static ArrayList Duplex_PLATFORMS = new ArrayList()
        {
            "S8800_Duplex",
            "DL360_G7_Duplex",
            "R610_Duplex",
            "DL360_G8_Duplex",
            "R620_Duplex",
        };

        public const int EARLIEST_SOFTWARE_LOAD_SUPPORTED = 10;
 
        public const string CM_3_1_VERSION = "3.1";
        public const string CM_5_1_VERSION = "5.1";
        public const string CM_6_0_VERSION = "6.0";
        public const string CM_6_3_VERSION = "6.3";
        public const string CM_6_3_6_VERSION = "6.3.6";

        /// <summary>
        /// Numeric forms of the release strings; "6.3.6" becomes 6.36, which keeps numeric order
        /// 6.0 &lt; 6.3 &lt; 6.36.
        /// </summary>
        public const Double CM_3_1_VERSION_D = 3.1;
        public const Double CM_5_1_VERSION_D = 5.1;
        public const Double CM_6_0_VERSION_D = 6.0;
        public const Double CM_6_3_VERSION_D = 6.3;
        public const Double CM_6_3_6_VERSION_D = 6.36;

        /// <summary>
        /// HuntGroupLength compares these by exact equality against a release value.
        /// </summary>
        public const Double CALL_CENTER_REL_3 = 3;
        public const Double CALL_CENTER_REL_4 = 4;
        public const Double CALL_CENTER_REL_5 = 5;
        public const Double CALL_CENTER_REL_6 = 6;
        public const Double CALL_CENTER_REL_12 = 12;
        public const string S87X0_XL_PLATFORM = "S87X0_XL";
        public const string S8700_PLAFTORM = "S8700";
        public const string S8500_PLATFORM = "S8500";
        public const string S8300D_PLATFORM = "S8300D";

        /// <summary>
        /// R15 and R16 share one value, "R15/R16".
        /// </summary>
        public const string CMS_RELEASE_12 = "R12";
        public const string CMS_RELEASE_13 = "R13";
        public const string CMS_RELEASE_13_1 = "R13.1";
        public const string CMS_RELEASE_14 = "R14";
        public const string CMS_RELEASE_14_1 = "R14.1";
        public const string CMS_RELEASE_15_OR_16 = "R15/R16";
        public const string CMS_RELEASE_16_1 = "R16.1";

        /// <summary>
        /// Constructor for the BaseSwitch class.
        /// </summary>
        	public BaseSwitch()
       	{
       	}

		/// <summary>
        /// Gets/Sets the underlying data form for the object.
        /// </summary>
        public virtual Galdevia.ProVision.Common.CommonData.Form Form 
        {
            get 
            {
                 throw new NotImplementedException();
            }
            set 
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// True only when the field reads exactly "y"; "Y", "n", an empty string or null all give
        /// false. EAS below works the same way on another form.
        /// </summary>
        public bool EAS_FEAT 
        {
            get 
            {
                string value = GetFieldFromForm("system-parameters features", 
                    268304128);

                return value == "y";
            }
        }

        public bool EAS 
        {
            get 
            {
                string value = GetFieldFromForm("system-parameters customer-options", 
                    262602496);

                return value == "y";
            }
        }
        /// <summary>
        /// Returns -1 after logging an error when the field is null or empty; otherwise
        /// Double.Parse uses the current culture and throws FormatException on text that is not a
        /// number, while "6" gives 6.0.
        /// </summary>
        public double CallCenterRelease 
        {
            get 
            {
                string value = GetFieldFromForm("system-parameters customer-options", 
                    1711472384);

                if ((value == null) || (value.Length == 0)) 
                {
                    Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.Error, 
                        true, "Call Center Release is not defined in switch {0}.", 
                        this.DeviceName);

                    return -1;
                }
                return Double.Parse(value);
            }
        }
        /// <summary>
        /// Returns the text as read, with no mapping to the CMS_RELEASE constants, or null after
        /// logging an error when it is null or empty.
        /// </summary>
        public string CMSRelease 
        {
            get 
            {
                string value = GetFieldFromForm("system-parameters features", 
                    394395392);
                if ((value == null) || (value.Length == 0)) 
                {
                    Log.Instance().LogEvent(Galdevia.ProVision.Common.CommonData.Severity.
                        Error, true, "CMS version is not defined in " + 
                        "system-parameters features for switch {0}.", 
                        this.DeviceName);

                    return null;
                }
				return value;
            }
        }

        /// <summary>
        /// Gets the Platform type.
        /// </summary>
        public virtual string Platform 
        {
            get 
            {
                throw new NotImplementedException();
            }
        }

		public virtual ArrayList GetAvailableExtRanges()
		{
			throw new Exception("GetAvailableExtRanges is not implemented");
		}

		/// <summary>
        /// Returns the length of a switch's hunt group field, based on call center release.
        /// </summary>
        /// <param name="callCenterRel">The hunt group's call center release.</param>
        /// <returns>An int representing the length of a switch's hunt group field, based on call center release.</returns>
        public static int HuntGroupLength(double callCenterRel)
        {
            // Exact double comparison: releases 3, 4, 5 and 12 give 4, and every other value,
            // including 6 and the -1 from CallCenterRelease when the release is missing, gives 3.
            if (callCenterRel == CALL_CENTER_REL_3 || 
                callCenterRel == CALL_CENTER_REL_4 || 
                callCenterRel == CALL_CENTER_REL_5 || 
                callCenterRel == CALL_CENTER_REL_12)
            {
                return 4;
            }
            return 3;
        }
    }
}
