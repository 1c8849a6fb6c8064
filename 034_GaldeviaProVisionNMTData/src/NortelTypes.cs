namespace Galdevia.ProVision.NMT.Data
{
    /// <summary>
    /// The fields of the CS1K set forms that NortelSet reads: "cs tnb" (the sets), "cs bri" (ISDN
    /// BRI sets) and "cs supl" (SPTYP). The real field IDs are not in the tree; they are named here
    /// once, by the rule of the CS1K field IDs the code names (field N is (N &lt;&lt; 16) | 0xFF00, its
    /// part i adds i): TYPE (0x11FF01) and the class (0x116FF01) are read by
    /// NortelCustConfig.AddSet too, the keys are 0x115FF00 on, the customer is 0x10FF00.
    /// </summary>
    public enum AttributeFidNumber
    {
        FLD1 = 0x11FF00,        // TN, "lll s cc uu"
        SDSS1 = 0x11FF01,       // set type, e.g. 1140
        NCOS = 0x12FF00,
        RNPG = 0x13FF00,        // pickup group, 0 for none
        COS = 0x14FF00,
        SCSA2MDL = 0x15FF00,    // MLNG, the language
        SSCPW = 0x16FF00,       // station control password
        KBM = 0x17FF00,         // key based modules
        DMM = 0x18FF00,         // display based modules
        OBO = 0x19FF00,         // add-on modules
        DN = 0x1AFF00,          // the DN of a 500 set
        TIMP = 0x1BFF00,
        BIMP = 0x1CFF00,
        HGD = 0x1DFF00,         // short hunt keys
        HGA = 0x1EFF00,         // hunt DN, "DN,..."
        ACDI = 0x1FFF00,        // agent position ID
        ACST2 = 0x20FF00,
        ACMAP = 0x21FF00,
        SSU2NEOV = 0x22FF00,    // system speed call list
        ISDNISSI = 0x23FF00,    // cs bri: TN
        ISDNCOS = 0x24FF00,     // cs bri: NCOS
        ISDNCLS = 0x25FF00,     // cs bri: class of service
        SPTYP = 0x26FF00,       // cs supl: type, e.g. PHANTOM
        CLS = 0x116FF00,        // class of service features, space separated
        DOT = 0x116FF01         // UEXT type (UXTY)
    }

    /// <summary>
    /// A short hunt group: the set whose keys hunt (RealSet), the set that takes its first ten
    /// appearances (SHset, the real set itself or a virtual one) with the DNs of the virtual sets
    /// for the others (SHset.aShDn), the key that opens the group and the DNB of its DN.
    /// </summary>
    public class SHclass
    {
        public NortelSet SHset { get; }
        public NortelSet RealSet { get; }
        public NortelKey ContactKey { get; }
        public NortelDnb ContactDnb { get; }

        public SHclass(NortelSet shSet, NortelSet realSet, NortelKey contactKey, NortelDnb contactDnb)
        {
            SHset = shSet;
            RealSet = realSet;
            ContactKey = contactKey;
            ContactDnb = contactDnb;
        }
    }

    /// <summary>
    /// A coverage path being built: its number (index), the path it links to, its first point and
    /// the conditions that send a call to it.
    /// </summary>
    public class CoveragePathObj
    {
        public string index = "";
        public string link = "";
        public string point1;
        public bool extFNA;
        public bool intFNA;
        public bool busy;
        public bool sac;

        public CoveragePathObj(string point, bool extFNA, bool intFNA, bool busy, bool sac)
        {
            point1 = point;
            this.extFNA = extFNA;
            this.intFNA = intFNA;
            this.busy = busy;
            this.sac = sac;
        }

        /// <summary>
        /// A path to the same point becomes part of this one: its conditions are added here and it
        /// is dropped (set to null).
        /// </summary>
        public void Merge(ref CoveragePathObj other)
        {
            if (other != null && other.point1 == point1)
            {
                extFNA |= other.extFNA;
                intFNA |= other.intFNA;
                busy |= other.busy;
                sac |= other.sac;
                other = null;
            }
        }
    }
}
