/*
 * Maps raw communication profile type codes to display names and back, and carries one type with a
 * selection flag. A lookup in either direction returns its input unchanged when no entry matches,
 * so unknown types pass through as they are.
 */
using System.Collections.Generic;

namespace Galdevia.ProVision.SuperTool.Model
{
    public class ProfileType
    {
        /// <summary>
        /// Keys are raw type codes as read from commProfileType, and values are the names stored in
        /// DTProfile rows.
        /// </summary>
        protected static Dictionary<string, string> PROFILE_TYPES = new Dictionary<string, string>
        {
            { "CM", "CM Endpoint Profile" },
            { "B5800 Branch Gateway", "B5800 Branch Gateway Profile" },
            { "mmcsCommProfile", "MMCS Profile" },
            { "SessionManager", "Session Manager Profile" },
            { "Messaging", "Messaging Profile" },
            { "PS", "Presence Profile" },
            { "CP", "Conferencing Profile" },
            { "CS1K", "CS1K Profile" },
            { "scopiaProfile", "Equinox Profile" },
            { "officelinx", "Officelinx Comm Profile" },
            { "AUS", "Galdevia Breeze Profile" }
        };

        protected string m_Type = "";
        protected bool m_bSelected = false;

        /// <summary>
        /// Stores the raw code but returns the display name, so a value reads back differently from
        /// how it was set; for example, setting "CM" reads back "CM Endpoint Profile".
        /// </summary>
        public string Type
        {
            get { return GetDisplayType(m_Type); }
            set { m_Type = value; }
        }

        public bool Selected
        {
            get { return m_bSelected; }
            set { m_bSelected = value; }
        }


        public ProfileType(string sType, bool bSelected)
        {
            m_Type = sType;
            m_bSelected = bSelected;
        }

        public static string GetDisplayType(string sType)
        {
            if( PROFILE_TYPES.ContainsKey(sType) )
            {
                return  PROFILE_TYPES[sType];
            }

            return sType;
        }

        /// <summary>
        /// Searches the entries in order for the given display name; for example, "Messaging
        /// Profile" gives "Messaging", and an unmapped name such as "Other" comes back unchanged.
        /// </summary>
        public static string GetType(string sDisplayType)
        {
            if (PROFILE_TYPES.ContainsValue(sDisplayType) )
            {
                foreach (KeyValuePair<string, string> kvp in PROFILE_TYPES)
                {

                    if (sDisplayType == kvp.Value)
                    {
                        return kvp.Key;
                    }
                }
            }

            return sDisplayType;
        }
    }
}
