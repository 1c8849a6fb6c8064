/*
 * Builds the data set's eight tables with their typed row access, and holds the lookups the
 * migration fills. The constructor creates each table and adds it to Tables, so the properties
 * hand back the very tables the data set holds. Seven tables are string-column tables made by
 * TextDataTable, whose Add methods pass their values by position; the Station table adds typed
 * getters on its rows. The abbreviated-dialing range tables give, for a range of dial codes, the
 * field where that range starts. The ship key is read through the registry key on each get.
 */
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.HSMT.Data
{
    /// <summary>
    /// The tables half of HSMTDataSet: the stations, models, buttons and labels the loads fill,
    /// the log and the reports, and the source records the migration reads back.
    /// </summary>
    public partial class HSMTDataSet
    {
        private const string SHIP_KEY_FIELD = "StationCredentialsShipKey";

        // Source records by key: personal lists by "<extension>List<n>", group lists by number,
        // enhanced lists by "<start digits>List<n>", stations by extension.
        private readonly Dictionary<string, NetTableRecord> m_AbbrDialPersonal = new Dictionary<string, NetTableRecord>();
        private readonly Dictionary<string, NetTableRecord> m_AbbrDialGroup = new Dictionary<string, NetTableRecord>();
        private readonly Dictionary<string, NetTableRecord> m_AbbrDialEnhanced = new Dictionary<string, NetTableRecord>();
        private readonly Dictionary<string, NetTableRecord> m_StationAllData = new Dictionary<string, NetTableRecord>();
        // Alias set type to the type it stands for; unsupported station extension to its type.
        private readonly Dictionary<string, string> m_Alias = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_StationNotSupported = new Dictionary<string, string>();
        private string m_ListDialingStartAt01;
        // Folders of the unpacked phone backup that hold the station files.
        private readonly List<string> finalDirectory = new List<string>();

        /// <summary>
        /// Dial codes fromIdx to toIdx of an abbreviated-dialing list sit from field Fid on (NMT's lists too).
        /// </summary>
        public struct abbr_dial_fids
        {
            /// <summary>
            /// First and last dial code of the range, both included, as the tables below use them:
            /// 1 to 15, then 16 to 30.
            /// </summary>
            public int fromIdx;
            public int toIdx;
            public int Fid;

            public abbr_dial_fids(int from, int to, int fid)
            {
                fromIdx = from;
                toIdx = to;
                Fid = fid;
            }
        }

        /// <summary>
        /// Personal lists cover codes 1 to 100 in three ranges with no gap. For example, code 20
        /// falls in the second entry (16 to 30), whose fields start at 0xA0410, and codes 31 to 100
        /// all fall in the third. The ranges differ in width, so a lookup must check both bounds.
        /// </summary>
        public static readonly abbr_dial_fids[] personalFidInfo =
        {
            new abbr_dial_fids(1, 15, 0xA0301),
            new abbr_dial_fids(16, 30, 0xA0410),
            new abbr_dial_fids(31, 100, 0xAFF1F),
        };

        /// <summary>
        /// Group lists cover the same codes 1 to 100 in seven ranges: six of fifteen codes and a
        /// last one of ten (91 to 100). For example, code 46 is the first of the fourth range,
        /// which starts at 0xA022E.
        /// </summary>
        public static readonly abbr_dial_fids[] groupFidInfo =
        {
            new abbr_dial_fids(1, 15, 0xA0101),
            new abbr_dial_fids(16, 30, 0xA0210),
            new abbr_dial_fids(31, 45, 0xA011F),
            new abbr_dial_fids(46, 60, 0xA022E),
            new abbr_dial_fids(61, 75, 0xA013D),
            new abbr_dial_fids(76, 90, 0xA024C),
            new abbr_dial_fids(91, 100, 0xA015B),
        };

        public HSMTDataSet()
        {
            DataSetName = "HSMTDataSet";
            tableLog = new LogDataTable();
            tableSummary = new SummaryDataTable();
            tableModel = new ModelDataTable();
            tableButtons = new ButtonsDataTable();
            tableMultiSort = new MultiSortDataTable();
            tableStation = new StationDataTable();
            tableSubscribers = new SubscribersDataTable();
            tableButtonLabel = new ButtonLabelDataTable();
            // The fields are set before this call, so each property below returns the same table
            // object that the data set holds in Tables.
            Tables.AddRange(new DataTable[] { tableLog, tableSummary, tableModel, tableButtons, tableMultiSort, tableStation, tableSubscribers, tableButtonLabel });
        }

        public LogDataTable Log { get { return tableLog; } }
        public SummaryDataTable Summary { get { return tableSummary; } }
        public ModelDataTable Model { get { return tableModel; } }
        public ButtonsDataTable Buttons { get { return tableButtons; } }
        public MultiSortDataTable MultiSort { get { return tableMultiSort; } }
        public StationDataTable Station { get { return tableStation; } }
        public SubscribersDataTable Subscribers { get { return tableSubscribers; } }
        public ButtonLabelDataTable ButtonLabel { get { return tableButtonLabel; } }

        /// <summary>
        /// The key (32 hex digits, AES-128) that protects the station security codes shipped in
        /// StationSecurityCodes.txt: value StationCredentialsShipKey of the tool's registry key.
        /// </summary>
        private string StationCredentialsShipKey
        {
            // The as cast gives null instead of throwing when the value read is null or is not a
            // string. HSMTCrypto.EncryptString turns a null key into an empty one, gets zero key
            // bytes and throws an ArgumentException, because zero bits is not 128.
            get { return HSMTConfig.Instance.RegKey.GetValue(SHIP_KEY_FIELD) as string; }
        }

        /// <summary>
        /// A table of text columns, one Add row method a table.
        /// </summary>
        public abstract class TextDataTable : DataTable
        {
            protected TextDataTable(string name, params string[] columns)
                : base(name)
            {
                foreach (string column in columns)
                {
                    // The order of the names is the column order, so it is also the order in which
                    // each Add method must pass its values.
                    Columns.Add(column, typeof(string));
                }
            }

            public int Count
            {
                get { return Rows.Count; }
            }
        }

        public class LogDataTable : TextDataTable
        {
            public LogDataTable() : base("Log", "Severity", "Description") { }

            public DataRow AddLogRow(string Severity, string Description)
            {
                // Rows.Add fills the columns by position. Passing more values than the table has
                // columns throws an ArgumentException.
                return Rows.Add(Severity, Description);
            }
        }

        public class SummaryDataTable : TextDataTable
        {
            public SummaryDataTable() : base("Summary", "ItemName", "ItemValue") { }

            public DataRow AddSummaryRow(string ItemName, string ItemValue)
            {
                return Rows.Add(ItemName, ItemValue);
            }
        }

        public class ModelDataTable : TextDataTable
        {
            public ModelDataTable() : base("Model", "Name", "Type") { }

            public DataRow AddModelRow(string Name, string Type)
            {
                return Rows.Add(Name, Type);
            }
        }

        public class ButtonsDataTable : TextDataTable
        {
            /// <summary>
            /// Seven columns, matching the seven arguments of AddButtonsRow in the same order;
            /// adding or moving a column here means changing that call too.
            /// </summary>
            public ButtonsDataTable() : base("Buttons", "Extension", FEATURE_COLUMN, DATA1_COLUMN, DATA2_COLUMN, DATA3_COLUMN, KEYNUM_COLUMN, LABEL_COLUMN) { }

            public DataRow AddButtonsRow(string Extension, string Feature, string Data1, string Data2, string Data3, string KeyNum, string Label)
            {
                return Rows.Add(Extension, Feature, Data1, Data2, Data3, KeyNum, Label);
            }
        }

        public class MultiSortDataTable : TextDataTable
        {
            public MultiSortDataTable() : base("MultiSort", "Name", "Value") { }
        }

        public class SubscribersDataTable : TextDataTable
        {
            public SubscribersDataTable() : base("Subscribers", "Extension", "Type") { }

            public DataRow AddSubscribersRow(string Extension, string Type)
            {
                return Rows.Add(Extension, Type);
            }
        }

        public class ButtonLabelDataTable : TextDataTable
        {
            public ButtonLabelDataTable() : base("ButtonLabel", "Extension", "Type", KEYNUM_COLUMN, LABEL_COLUMN) { }

            public DataRow AddButtonLabelRow(string Extension, string Type, string KeyNum, string Label)
            {
                return Rows.Add(Extension, Type, KeyNum, Label);
            }
        }

        /// <summary>
        /// The H.323 stations to migrate; Model and Domain are given in the map dialog.
        /// </summary>
        public class StationDataTable : TypedTable<StationRow>
        {
            public StationDataTable()
                : base("Station")
            {
                // The column name Security Code contains a space, and the SecurityCode getter
                // reads it with exactly this spelling.
                foreach (string column in new string[] { "Extension", "Type", "FirstName", "LastName", "Model", "Domain", "Security Code" })
                {
                    Columns.Add(column, typeof(string));
                }
            }

            public StationRow AddStationRow(string Extension, string Type, string FirstName, string LastName, string Model, string Domain, string SecurityCode)
            {
                // Values go in by position in the column order above, so SecurityCode lands in the
                // Security Code column. The cast throws an InvalidCastException if the row the
                // table made is not a StationRow.
                return (StationRow)Rows.Add(Extension, Type, FirstName, LastName, Model, Domain, SecurityCode);
            }
        }

        public class StationRow : DataRow
        {
            /// <summary>
            /// The owning table passes the DataRowBuilder when it makes a new row; a StationRow
            /// cannot be made without one.
            /// </summary>
            internal StationRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Each getter casts the stored value to string, so a column holding DBNull throws an
            /// InvalidCastException. Call IsModelNull or IsDomainNull before reading Model or
            /// Domain.
            /// </summary>
            public string Extension { get { return (string)this["Extension"]; } }
            public string FirstName { get { return (string)this["FirstName"]; } }
            public string LastName { get { return (string)this["LastName"]; } }
            public string Model { get { return (string)this["Model"]; } }
            public string Domain { get { return (string)this["Domain"]; } }
            public string SecurityCode { get { return (string)this["Security Code"]; } }

            public bool IsModelNull()
            {
                // IsNull looks the column up by name on each call. The name must match the one the
                // constructor added, or DataRow throws an ArgumentException.
                return IsNull("Model");
            }

            public bool IsDomainNull()
            {
                return IsNull("Domain");
            }
        }
    }
}
