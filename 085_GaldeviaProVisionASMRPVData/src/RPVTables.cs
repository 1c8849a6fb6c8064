using System;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.ASM_RPV.Data
{
    /// <summary>
    /// The Session Manager tables the viewer reads from a .smi config, one table per form, read
    /// through PVN as 076's CM tables are (each column's FID by the same rule: the Nth field of a
    /// form is N &lt;&lt; 16). The tables keep this order, which the report's grids follow.
    /// </summary>
    public class RPVTables : CMTableSet
    {
        /// <summary>
        /// The location a SIP entity without one is listed and chosen under.
        /// </summary>
        public const string NO_LOCATION = "Sip Entities without Location";

        public RPVTables()
        {
            DataSetName = "RPVTables";
            Add(SipEntity, "sip entity", null, "Sip_Entity_Name", "FQDN_or_IP_Address", "Type", "Adaptation", "Location");
            Add(SipEntityLink, "sip entity link", null, "Name", "Sip_Entity_1", "Protocol", "Port_1", "Sip_Entity_2", "Port_2");
            Add(SipAdapConversion, "sip adaptation conversion", null, "Adaptation_Name", "Direction", "Matching_Pattern", "Min", "Max",
                "Delete_Digits", "Insert_Digits", "Address_to_Modify");
            // Field for field as 028's import rules write a dial pattern (sipdialpattern).
            Add(SipDialPattern, "sip dial pattern", null, "Pattern", "Min", "Max", "Sip_Domain", "Emergency_Call", "Notes",
                "Originating_Location", "Routing_Policy_Name");
            Add(SipRoutingPolicy, "sip routing policy", null, "Routing_Policy_Name", "Disabled", "Retries", "Sip_Entity_as_Destination", "Notes");
            Add(CMRange, "cm range", null, "Name", "Full_Number", "Range");
        }

        /// <summary>
        /// Reads the tables from the forms of the config (config\form.tbl); a form the config does
        /// not have leaves its table empty.
        /// </summary>
        public void Load(string configPath)
        {
            LoadForms(configPath);
        }

        #region Tables

        public readonly SipEntityDataTable SipEntity = new SipEntityDataTable("SipEntity");
        public readonly TypedTable<SipEntityLinkRow> SipEntityLink = new TypedTable<SipEntityLinkRow>("SipEntityLink");
        public readonly DataTable SipAdapConversion = new DataTable("SipAdapConversion");
        public readonly TypedTable<SipDialPatternRow> SipDialPattern = new TypedTable<SipDialPatternRow>("SipDialPattern");
        public readonly TypedTable<SipRoutingPolicyRow> SipRoutingPolicy = new TypedTable<SipRoutingPolicyRow>("SipRoutingPolicy");
        public readonly DataTable CMRange = new DataTable("CMRange");

        public class SipEntityDataTable : TypedTable<SipEntityRow>
        {
            public SipEntityDataTable(string tableName) : base(tableName) { }
        }

        #endregion

        #region Rows

        public class SipEntityRow : CMRow
        {
            internal SipEntityRow(DataRowBuilder builder) : base(builder) { }
            public string Sip_Entity_Name { get { return GetText("Sip_Entity_Name"); } }
            public string Type { get { return GetText("Type"); } }
            public string Location
            {
                get { return GetText("Location"); }
                set { this["Location"] = value; }
            }
        }

        public class SipEntityLinkRow : CMRow
        {
            internal SipEntityLinkRow(DataRowBuilder builder) : base(builder) { }
            public string Sip_Entity_1 { get { return GetText("Sip_Entity_1"); } }
            public string Sip_Entity_2 { get { return GetText("Sip_Entity_2"); } }
        }

        public class SipDialPatternRow : CMRow
        {
            internal SipDialPatternRow(DataRowBuilder builder) : base(builder) { }
            public string Pattern { get { return GetText("Pattern"); } }
            public string Min { get { return GetText("Min"); } }
            public string Max { get { return GetText("Max"); } }
            public string Originating_Location { get { return GetText("Originating_Location"); } }
            public string Routing_Policy_Name { get { return GetText("Routing_Policy_Name"); } }
        }

        public class SipRoutingPolicyRow : CMRow
        {
            internal SipRoutingPolicyRow(DataRowBuilder builder) : base(builder) { }
            public string Routing_Policy_Name { get { return GetText("Routing_Policy_Name"); } }
            public string Sip_Entity_as_Destination { get { return GetText("Sip_Entity_as_Destination"); } }
        }

        #endregion
    }
}
