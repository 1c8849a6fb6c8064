/*
 * Translates between internal table keys and the display names shown for them, and pairs one table
 * name with a selection flag. A private static dictionary holds the pairs. GetDisplayTable looks a
 * key up directly, and GetTable searches the values to go the other way. Either method returns its
 * input unchanged when there is no match, so a name that is already translated, or unknown, passes
 * through.
 */
namespace Galdevia.ProVision.SuperTool.Model
{
    using System.Collections.Generic;

    public class Tables
    {
        /// <summary>
        /// Holds the value as given, which may be a raw key or a display name; the getter
        /// translates it on each read.
        /// </summary>
        private string m_Tables;

        private bool m_bSelected;

        private static Dictionary<string, string> TABLES = new Dictionary<string, string>()
        {
            { "localizedName", "Sip user localized names" },
            { "contactList", "Sip user Associated contacts" },
            { "address", "Sip user address" },
            { "contact", "Sip user privte contacts" },
            { "handle", "Sip user communication profile address" },
        };

        /// <summary>
        /// Reads give the display name, but writes store the value untranslated, so setting
        /// "address" and then reading gives "Sip user address".
        /// </summary>
        public string Table
        {
            get
            {
                return GetDisplayTable(m_Tables);
            }
            set
            {
                m_Tables = value;
            }
        }

        public bool Selected
        {
            get
            {
                return m_bSelected;
            }
            set
            {
                m_bSelected = value;
            }
        }

        public Tables(string sTables, bool bSelected)
        {
            m_Tables = sTables;
            m_bSelected = bSelected;
        }

        /// <summary>
        /// For example, "contact" gives "Sip user privte contacts" and "foo" gives "foo". A null
        /// key makes the Dictionary throw ArgumentNullException.
        /// </summary>
        public static string GetDisplayTable(string sTable)
        {
            if (TABLES.ContainsKey(sTable)) 
            {
                return TABLES[sTable];
            }

            return sTable;
        }

        /// <summary>
        /// This is a linear scan over the values, and the first matching key in enumeration order
        /// wins. For example, "Sip user address" gives "address".
        /// </summary>
        public static string GetTable(string sDisplayTable)
        {
            if (TABLES.ContainsValue(sDisplayTable))
            {
                foreach (KeyValuePair<string, string> entry in TABLES)
                {
                    if (sDisplayTable == entry.Value)
                    {
                        return entry.Key;
                    }
                }
            }

            return sDisplayTable;
        }
    }
}
