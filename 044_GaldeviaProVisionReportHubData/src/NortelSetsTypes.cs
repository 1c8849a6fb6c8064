/*
 * Provides a fixed table of set type strings, each tagged with a category and a boolean flag. The
 * enum names the categories, the struct is one table row, and GetSets hands out the whole table.
 */
using System;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class NortelSetsTypes
    {
        /// <summary>
        /// Values run in sequence from NORTEL_ANALOG at 0 to NORTEL_VIRTUAL at 12, with
        /// NORTEL_UNKNOWN set apart at -1. Inserting a member in the middle renumbers every member
        /// after it, which matters wherever these values are stored or compared as integers.
        /// </summary>
        public enum eSetCategory
        {
            NORTEL_UNKNOWN = -1,
            NORTEL_ANALOG = 0,
            NORTEL_DIGITAL,
            NORTEL_IP,
            NORTEL_IP_ACD_AGN,
            NORTEL_IP_ACD_SPV,
            NORTEL_UEXT,
            NORTEL_PC_CLIENT,
            NORTEL_BRI,
            NORTEL_UEXT_SIP,
            NORTEL_UEXT_MOBX,
            NORTEL_UEXT_MOB,
            NORTEL_UEXT_OCS,
            NORTEL_VIRTUAL
        }

        /// <summary>
        /// A mutable value type with public fields. Reading an element out of the array copies it,
        /// so changes to that copy do not reach the table.
        /// </summary>
        public struct m_Set
        {
            /// <summary>
            /// Sets all three fields. The boolean argument is stored in bDeviceAdaperMigration.
            /// </summary>
            public m_Set(String sType, eSetCategory eCategory, Boolean bDeviceAdaper)
            {
                sSetType = sType;
                setCategory = eCategory;
                bDeviceAdaperMigration = bDeviceAdaper;
            }
            public String sSetType;
            public eSetCategory setCategory;
            public Boolean bDeviceAdaperMigration;
        }

        /// <summary>
        /// Each NortelSetsTypes instance gets its own array, built in declaration order with 60
        /// entries. Only the ANALOG, DIGITAL, IP, PC_CLIENT and UEXT categories appear, so a search
        /// by any other category finds nothing. Each type string appears once, but some are
        /// prefixes of others (CARD, CARDSLT, CARDMLT), so lookups need whole-string comparison.
        /// </summary>
        private m_Set[] m_sets = new m_Set[]{
            new m_Set("500", eSetCategory.NORTEL_ANALOG, true),
            new m_Set("CARDSLT", eSetCategory.NORTEL_ANALOG, false),
            new m_Set("OOSSLT", eSetCategory.NORTEL_ANALOG, false),
            new m_Set("2006", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("2008", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("2016", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("2216", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("2317", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("2616", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("3000", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("3901", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("3902", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("3903", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("3904", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("3905", eSetCategory.NORTEL_DIGITAL, true),
            new m_Set("1110", eSetCategory.NORTEL_IP, true),
            new m_Set("1120", eSetCategory.NORTEL_IP, true),
            new m_Set("1130", eSetCategory.NORTEL_IP, false),
            new m_Set("1140", eSetCategory.NORTEL_IP, true),
            new m_Set("1145", eSetCategory.NORTEL_IP, false),
            new m_Set("1150", eSetCategory.NORTEL_IP, true),
            new m_Set("1160", eSetCategory.NORTEL_IP, false),
            new m_Set("1165", eSetCategory.NORTEL_IP, true),
            new m_Set("1210", eSetCategory.NORTEL_IP, true),
            new m_Set("1220", eSetCategory.NORTEL_IP, true),
            new m_Set("1230", eSetCategory.NORTEL_IP, true),
            new m_Set("1535", eSetCategory.NORTEL_IP, false),
            new m_Set("2001", eSetCategory.NORTEL_IP, true),
            new m_Set("2002", eSetCategory.NORTEL_IP, true),
            new m_Set("2004", eSetCategory.NORTEL_IP, true),
            new m_Set("2007", eSetCategory.NORTEL_IP, true),
            new m_Set("2033", eSetCategory.NORTEL_IP, false),
            new m_Set("2050", eSetCategory.NORTEL_IP, true),
            new m_Set("2210", eSetCategory.NORTEL_IP, false),
            new m_Set("2211", eSetCategory.NORTEL_IP, false),
            new m_Set("2212", eSetCategory.NORTEL_IP, false),
            new m_Set("6120", eSetCategory.NORTEL_IP, false),
            new m_Set("6140", eSetCategory.NORTEL_IP, false),
            new m_Set("2001P2", eSetCategory.NORTEL_IP, true),
            new m_Set("2002P1", eSetCategory.NORTEL_IP, true),
            new m_Set("2002P2", eSetCategory.NORTEL_IP, true),
            new m_Set("2004P1", eSetCategory.NORTEL_IP, true),
            new m_Set("2004P2", eSetCategory.NORTEL_IP, true),
            new m_Set("I2001", eSetCategory.NORTEL_IP, true),
            new m_Set("I2002", eSetCategory.NORTEL_IP, true),
            new m_Set("I2004", eSetCategory.NORTEL_IP, true),
            new m_Set("I2050", eSetCategory.NORTEL_IP, true),
            new m_Set("2050PC", eSetCategory.NORTEL_PC_CLIENT, true),
            new m_Set("IPACD", eSetCategory.NORTEL_IP, false),
            new m_Set("UEXT", eSetCategory.NORTEL_UEXT, false),
            new m_Set("MPORTBL", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("DCS", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("CARD", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("CARDMLT", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("MCU", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("OOSMLT", eSetCategory.NORTEL_DIGITAL, false),
            new m_Set("PCA", eSetCategory.NORTEL_IP, false),
	        new m_Set("R232", eSetCategory.NORTEL_DIGITAL, false),
	        new m_Set("R422", eSetCategory.NORTEL_DIGITAL, false),
	        new m_Set("VOLO", eSetCategory.NORTEL_IP, false)
        };

        /// <summary>
        /// Returns the instance's own array, not a copy. Element assignments by a caller therefore
        /// change what later GetSets calls on the same instance return.
        /// </summary>
        public m_Set[] GetSets()
        {
            return (m_sets);
        }
    }
}
