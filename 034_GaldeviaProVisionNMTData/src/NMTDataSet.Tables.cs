/*
 * Defines the typed tables and rows of NMTDataSet and wires them into the data set. InitClass
 * creates one instance of each of the eighteen tables, stores each in its field and adds them to
 * Tables. InitVars later rebinds the same fields by looking each table up by its name, and
 * SchemaChanged calls it when a table is removed. Every table derives from TextTable, which
 * creates string columns in the order given. The Add methods pass values by position, so column
 * order and argument order must stay in step. Row classes read their columns by name and cast the
 * value to string or bool.
 */
using System.ComponentModel;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.NMT.Data
{
    /// <summary>
    /// The tables half of NMTDataSet: the sets to migrate and their buttons, the lists, groups and
    /// coverage paths built from the CS1K config, the CM models, the log and the reports.
    /// </summary>
    public partial class NMTDataSet
    {
        /// <summary>
        /// Where a call not answered is forwarded (the RDR settings FNAL and FNAD): the hunt DN,
        /// the attendant or the set's FDN.
        /// </summary>
        public enum eFNAtype { HNT, IXNOTIA, FDN }

        /// <summary>
        /// Members take the implicit values 0, 1 and 2 in the order written, so reordering them
        /// changes the result of any cast to or from int.
        /// </summary>
        public enum eAbbrDialListType { TYPE_GROUP, TYPE_PERSONAL, TYPE_ENHANCED }

        public enum eDnbProperties { DNB_TYPE, DNB_BRIDGING }

        /// <summary>
        /// Must run only once per data set: a second call would add tables whose names already
        /// exist in Tables, which throws DuplicateNameException.
        /// </summary>
        private void InitClass()
        {
            // The data set name is also the root element name when the data set is written to or
            // read from XML.
            DataSetName = "NMTDataSet";
            // Each field is assigned inside the array initializer, so all fields are set before
            // AddRange runs. Tables keeps the tables in this order, starting with Log and ending
            // with ACD.
            Tables.AddRange(new DataTable[] { tableLog = new LogDataTable(), tableSet = new SetDataTable(), tableModel = new ModelDataTable(),
                tableSummary = new SummaryDataTable(), tableButtons = new ButtonsDataTable(), tableSubscribers = new SubscribersDataTable(),
                tableAbbrDialUser = new AbbrDialUserDataTable(), tableAbbrDialList = new AbbrDialListDataTable(),
                tableAbbrDialString = new AbbrDialStringDataTable(), tablePickupGroup = new PickupGroupDataTable(),
                tableCovAnsGroup = new CovAnsGroupDataTable(), tableCovAnsGrpMember = new CovAnsGrpMemberDataTable(),
                tableIntercom = new IntercomDataTable(), tableDIG = new DIGDataTable(), tableMultiSort = new MultiSortDataTable(),
                tableCoveragePath = new CoveragePathDataTable(), tableCoverageRemote = new CoverageRemoteDataTable(), tableACD = new ACDDataTable() });
        }

        /// <summary>
        /// Convenience overload that passes true and performs the same by-name rebinding.
        /// </summary>
        internal void InitVars()
        {
            InitVars(true);
        }

        /// <summary>
        /// Rebinds every field from Tables by name. The names must match the names the table
        /// constructors pass to TextTable, for example "Set" in SetDataTable. A name that is
        /// missing gives null, and the cast of null leaves the field null. A table with that name
        /// but another class throws InvalidCastException.
        /// </summary>
        internal void InitVars(bool initTable)
        {
            tableLog = (LogDataTable)Tables["Log"];
            tableSet = (SetDataTable)Tables["Set"];
            tableModel = (ModelDataTable)Tables["Model"];
            tableSummary = (SummaryDataTable)Tables["Summary"];
            tableButtons = (ButtonsDataTable)Tables["Buttons"];
            tableSubscribers = (SubscribersDataTable)Tables["Subscribers"];
            tableAbbrDialUser = (AbbrDialUserDataTable)Tables["AbbrDialUser"];
            tableAbbrDialList = (AbbrDialListDataTable)Tables["AbbrDialList"];
            tableAbbrDialString = (AbbrDialStringDataTable)Tables["AbbrDialString"];
            tablePickupGroup = (PickupGroupDataTable)Tables["PickupGroup"];
            tableCovAnsGroup = (CovAnsGroupDataTable)Tables["CovAnsGroup"];
            tableCovAnsGrpMember = (CovAnsGrpMemberDataTable)Tables["CovAnsGrpMember"];
            tableIntercom = (IntercomDataTable)Tables["Intercom"];
            tableDIG = (DIGDataTable)Tables["DIG"];
            tableMultiSort = (MultiSortDataTable)Tables["MultiSort"];
            tableCoveragePath = (CoveragePathDataTable)Tables["CoveragePath"];
            tableCoverageRemote = (CoverageRemoteDataTable)Tables["CoverageRemote"];
            tableACD = (ACDDataTable)Tables["ACD"];
        }

        /// <summary>
        /// Only a Remove rebinds the fields. After the rebind, a removed table's name no longer
        /// resolves, so its field and property become null instead of pointing at a table that is
        /// detached from this data set.
        /// </summary>
        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
            {
                InitVars();
            }
        }

        /// <summary>
        /// These accessors return the fields directly. They can therefore return null once a table
        /// has been removed and SchemaChanged has rebound the fields.
        /// </summary>
        public AbbrDialListDataTable AbbrDialList { get { return tableAbbrDialList; } }
        public AbbrDialStringDataTable AbbrDialString { get { return tableAbbrDialString; } }
        public PickupGroupDataTable PickupGroup { get { return tablePickupGroup; } }
        public CovAnsGroupDataTable CovAnsGroup { get { return tableCovAnsGroup; } }
        public CovAnsGrpMemberDataTable CovAnsGrpMember { get { return tableCovAnsGrpMember; } }
        public IntercomDataTable Intercom { get { return tableIntercom; } }
        public DIGDataTable DIG { get { return tableDIG; } }
        public MultiSortDataTable MultiSort { get { return tableMultiSort; } }
        public CoveragePathDataTable CoveragePath { get { return tableCoveragePath; } }
        public CoverageRemoteDataTable CoverageRemote { get { return tableCoverageRemote; } }
        public ACDDataTable ACD { get { return tableACD; } }

        /// <summary>
        /// A table of text columns whose rows are TRow.
        /// </summary>
        public class TextTable<TRow> : TypedTable<TRow> where TRow : DataRow
        {
            /// <summary>
            /// Columns are created in the order of the arguments, so the first name gets ordinal 0.
            /// The positional Rows.Add calls below depend on that order. Passing the same column
            /// name twice throws DuplicateNameException, and passing no names gives a table with no
            /// columns.
            /// </summary>
            public TextTable(string name, params string[] columns)
                : base(name)
            {
                foreach (string column in columns)
                {
                    // Every column starts as string. A table that needs another type, such as the
                    // bool CLBAllowed of Set, changes it afterwards while the table is still
                    // empty.
                    Columns.Add(column, typeof(string));
                }
            }
        }

        public class LogDataTable : TextTable<DataRow>
        {
            /// <summary>
            /// Both columns are free text, so any severity string is accepted and nothing checks
            /// it.
            /// </summary>
            public LogDataTable() : base("Log", "Severity", "Description") { }
            /// <summary>
            /// Builds the same empty schema as the public constructor.
            /// </summary>
            internal LogDataTable(DataTable table) : this() { }

            public DataRow AddLogRow(string Severity, string Description)
            {
                // Rows.Add(params object[]) assigns the values by ordinal, so Severity goes to
                // column 0 and Description to column 1. A null argument is stored as DBNull.
                return Rows.Add(Severity, Description);
            }
        }

        public class SummaryDataTable : TextTable<DataRow>
        {
            /// <summary>
            /// Holds name and value pairs; nothing makes ItemName unique, so the same item can
            /// appear twice.
            /// </summary>
            public SummaryDataTable() : base("Summary", "ItemName", "ItemValue") { }
            internal SummaryDataTable(DataTable table) : this() { }

            public DataRow AddSummaryRow(string ItemName, string ItemValue)
            {
                return Rows.Add(ItemName, ItemValue);
            }
        }

        /// <summary>
        /// The CM models of the target config: the model's name and its set type.
        /// </summary>
        public class ModelDataTable : TextTable<DataRow>
        {
            public ModelDataTable() : base("Model", "Name", "Type") { }
            internal ModelDataTable(DataTable table) : this() { }

            public DataRow AddModelRow(string Name, string Type)
            {
                // Returns the new row. Model names are not keyed, so the same name can be added
                // twice.
                return Rows.Add(Name, Type);
            }
        }

        public class MultiSortDataTable : TextTable<DataRow>
        {
            /// <summary>
            /// Has no typed Add method; rows go in through Rows.Add with the name first and the
            /// value second.
            /// </summary>
            public MultiSortDataTable() : base("MultiSort", "Name", "Value") { }
            internal MultiSortDataTable(DataTable table) : this() { }
        }

        /// <summary>
        /// The sets to migrate, one an extension (the key); Model and Domain are given in the map
        /// dialog, NewTN by the TN replacement.
        /// </summary>
        public class SetDataTable : TextTable<SetRow>
        {
            /// <summary>
            /// The column list has 29 names, and their order matches the argument order of
            /// AddSetRow up to SSU. Domain is last and has no argument.
            /// </summary>
            public SetDataTable()
                : base("Set", "Extension", "OldSet", "Model", "Name1", "Name2", "COS", "TN", "CallRestriction", "Category",
                      "DCFWExt", "DCFWFlag", "IFDN", "EFDN", "OrigDN", "ACDType", "CoveragePath1", "KEM", "FMI", "COR",
                      "NewExtension", "SCPW", "MsgLampExt", "UserType", "Language", "CFW", "NewTN", "CLBAllowed", "SSU", "Domain")
            {
                // Changing a column's type is allowed only while it holds no data, so this must
                // stay in the constructor before any row is added.
                Columns["CLBAllowed"].DataType = typeof(bool);
                // The primary key makes Extension unique and non-null. Adding a duplicate
                // extension throws ConstraintException, and a null one throws
                // NoNullAllowedException. The key also lets Rows.Find look a set up by its
                // extension.
                PrimaryKey = new DataColumn[] { Columns["Extension"] };
            }

            internal SetDataTable(DataTable table) : this() { }

            /// <summary>
            /// Takes 28 values for the 29 columns, so Domain starts as DBNull and IsDomainNull
            /// returns true until something sets it. CLBAllowed must be a bool, because its column
            /// was retyped.
            /// </summary>
            public SetRow AddSetRow(string Extension, string OldSet, string Model, string Name1, string Name2, string COS, string TN,
                string CallRestriction, string Category, string DCFWExt, string DCFWFlag, string IFDN, string EFDN, string OrigDN,
                string ACDType, string CoveragePath1, string KEM, string FMI, string COR, string NewExtension, string SCPW,
                string MsgLampExt, string UserType, string Language, string CFW, string NewTN, bool CLBAllowed, string SSU)
            {
                // The cast to SetRow succeeds only if this table creates its rows as SetRow.
                return (SetRow)Rows.Add(Extension, OldSet, Model, Name1, Name2, COS, TN, CallRestriction, Category, DCFWExt, DCFWFlag,
                    IFDN, EFDN, OrigDN, ACDType, CoveragePath1, KEM, FMI, COR, NewExtension, SCPW, MsgLampExt, UserType, Language,
                    CFW, NewTN, CLBAllowed, SSU);
            }
        }

        /// <summary>
        /// Every getter casts the stored value directly. On a column holding DBNull, for example a
        /// null argument given to AddSetRow, the cast throws InvalidCastException, so check the
        /// matching Is...Null method first where one exists.
        /// </summary>
        public class SetRow : DataRow
        {
            internal SetRow(DataRowBuilder builder) : base(builder) { }

            public string Extension { get { return (string)this["Extension"]; } }
            public string OldSet { get { return (string)this["OldSet"]; } }
            public string Model { get { return (string)this["Model"]; } }
            public string Name1 { get { return (string)this["Name1"]; } }
            public string Name2 { get { return (string)this["Name2"]; } }
            public string COS { get { return (string)this["COS"]; } }
            public string CallRestriction { get { return (string)this["CallRestriction"]; } }
            public string Category { get { return (string)this["Category"]; } }
            public string DCFWExt { get { return (string)this["DCFWExt"]; } }
            public string DCFWFlag { get { return (string)this["DCFWFlag"]; } }
            public string IFDN { get { return (string)this["IFDN"]; } }
            public string EFDN { get { return (string)this["EFDN"]; } }
            public string OrigDN { get { return (string)this["OrigDN"]; } }
            public string CoveragePath1 { get { return (string)this["CoveragePath1"]; } }
            public string KEM { get { return (string)this["KEM"]; } }
            public string COR { get { return (string)this["COR"]; } }
            public string NewExtension { get { return (string)this["NewExtension"]; } }
            public string SCPW { get { return (string)this["SCPW"]; } }
            public string MsgLampExt { get { return (string)this["MsgLampExt"]; } }
            public string UserType { get { return (string)this["UserType"]; } }
            public string Language { get { return (string)this["Language"]; } }
            public string NewTN { get { return (string)this["NewTN"]; } }
            /// <summary>
            /// Reads the bool column. A row added with AddSetRow always has a value here, because
            /// the bool argument cannot be null.
            /// </summary>
            public bool CLBAllowed { get { return (bool)this["CLBAllowed"]; } }
            public string SSU { get { return (string)this["SSU"]; } }
            /// <summary>
            /// Right after AddSetRow this column is DBNull, so this getter throws until Domain is
            /// set; test IsDomainNull before reading it.
            /// </summary>
            public string Domain { get { return (string)this["Domain"]; } }

            /// <summary>
            /// IsNull compares the stored value with DBNull, so it is the guard to use before
            /// calling the Model getter.
            /// </summary>
            public bool IsModelNull() { return IsNull("Model"); }
            public bool IsDomainNull() { return IsNull("Domain"); }
            public bool IsSSUNull() { return IsNull("SSU"); }
        }

        /// <summary>
        /// The CM buttons of the sets, by the set's extension and the key they come from.
        /// </summary>
        public class ButtonsDataTable : TextTable<ButtonsRow>
        {
            /// <summary>
            /// The column constants set the ordinals in this order, Extension through Label, and
            /// AddButtonsRow passes its arguments in the same order.
            /// </summary>
            public ButtonsDataTable() : base("Buttons", EXT_COLUMN, FEATURE_COLUMN, DATA1_COLUMN, DATA2_COLUMN, DATA3_COLUMN, KEYNUM_COLUMN, LABEL_COLUMN) { }
            internal ButtonsDataTable(DataTable table) : this() { }

            public ButtonsRow AddButtonsRow(string Extension, string Feature, string Data1, string Data2, string Data3, string KeyNum, string Label)
            {
                // Nothing makes Extension or KeyNum unique here, so the same key of one set can be
                // added twice.
                return (ButtonsRow)Rows.Add(Extension, Feature, Data1, Data2, Data3, KeyNum, Label);
            }
        }

        public class ButtonsRow : DataRow
        {
            internal ButtonsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The setter writes through the row indexer. This raises the table's change events,
            /// and a row that was already accepted becomes Modified.
            /// </summary>
            public string Data1 { get { return (string)this[DATA1_COLUMN]; } set { this[DATA1_COLUMN] = value; } }
        }

        public class SubscribersDataTable : TextTable<SubscribersRow>
        {
            /// <summary>
            /// TerminalNumber is plain text, and neither it nor Extension is a key.
            /// </summary>
            public SubscribersDataTable() : base("Subscribers", "Extension", "TerminalNumber", "Type") { }
            internal SubscribersDataTable(DataTable table) : this() { }

            public SubscribersRow AddSubscribersRow(string Extension, string TerminalNumber, string Type)
            {
                return (SubscribersRow)Rows.Add(Extension, TerminalNumber, Type);
            }
        }

        public class SubscribersRow : DataRow
        {
            internal SubscribersRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The setter makes it possible to replace a subscriber's terminal number in place,
            /// without removing the row and adding a new one.
            /// </summary>
            public string TerminalNumber { get { return (string)this["TerminalNumber"]; } set { this["TerminalNumber"] = value; } }
        }

        /// <summary>
        /// The speed call, hotline and private line keys of the sets (Type SCU, SSC, HOTD, ...).
        /// </summary>
        public class AbbrDialUserDataTable : TextTable<AbbrDialUserRow>
        {
            /// <summary>
            /// The arguments of AddAbbrDialUserRow follow this column order: Extension, ListNum,
            /// KeyNum, Type, HotLineEntry.
            /// </summary>
            public AbbrDialUserDataTable() : base("AbbrDialUser", "Extension", "ListNum", "KeyNum", "Type", "HotLineEntry") { }
            internal AbbrDialUserDataTable(DataTable table) : this() { }

            public AbbrDialUserRow AddAbbrDialUserRow(string Extension, string ListNum, string KeyNum, string Type, string HotLineEntry)
            {
                return (AbbrDialUserRow)Rows.Add(Extension, ListNum, KeyNum, Type, HotLineEntry);
            }
        }

        public class AbbrDialUserRow : DataRow
        {
            internal AbbrDialUserRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A null value given to AddAbbrDialUserRow is stored as DBNull, and reading that
            /// column through these getters throws InvalidCastException.
            /// </summary>
            public string Extension { get { return (string)this["Extension"]; } }
            public string ListNum { get { return (string)this["ListNum"]; } }
            public string KeyNum { get { return (string)this["KeyNum"]; } }
            public string Type { get { return (string)this["Type"]; } }
            public string HotLineEntry { get { return (string)this["HotLineEntry"]; } }
        }

        public class AbbrDialListDataTable : TextTable<AbbrDialListRow>
        {
            /// <summary>
            /// ListNum is not a primary key, so nothing prevents two rows for the same list.
            /// </summary>
            public AbbrDialListDataTable() : base("AbbrDialList", "ListNum", "ListType", "ProgramExt", "Privileged", "ListSize", "CMListNum") { }
            internal AbbrDialListDataTable(DataTable table) : this() { }

            public AbbrDialListRow AddAbbrDialListRow(string ListNum, string ListType, string ProgramExt, string Privileged, string ListSize, string CMListNum)
            {
                return (AbbrDialListRow)Rows.Add(ListNum, ListType, ProgramExt, Privileged, ListSize, CMListNum);
            }
        }

        public class AbbrDialListRow : DataRow
        {
            internal AbbrDialListRow(DataRowBuilder builder) : base(builder) { }

            public string ListNum { get { return (string)this["ListNum"]; } }
            public string ListType { get { return (string)this["ListType"]; } }
            /// <summary>
            /// ProgramExt and CMListNum are the only writable columns of a list row, so they can be
            /// changed after the row is added; the other columns are read-only through the typed
            /// row.
            /// </summary>
            public string ProgramExt { get { return (string)this["ProgramExt"]; } set { this["ProgramExt"] = value; } }
            public string Privileged { get { return (string)this["Privileged"]; } }
            public string ListSize { get { return (string)this["ListSize"]; } }
            public string CMListNum { get { return (string)this["CMListNum"]; } set { this["CMListNum"] = value; } }
        }

        public class AbbrDialStringDataTable : TextTable<AbbrDialStringRow>
        {
            /// <summary>
            /// Each row holds one dial string of a list, identified by ListNum and its position
            /// ListIdx. Both are text, so sorting them compares characters, not numbers.
            /// </summary>
            public AbbrDialStringDataTable() : base("AbbrDialString", "ListNum", "ListIdx", "DialStr") { }
            internal AbbrDialStringDataTable(DataTable table) : this() { }

            public AbbrDialStringRow AddAbbrDialStringRow(string ListNum, string ListIdx, string DialStr)
            {
                return (AbbrDialStringRow)Rows.Add(ListNum, ListIdx, DialStr);
            }
        }

        public class AbbrDialStringRow : DataRow
        {
            internal AbbrDialStringRow(DataRowBuilder builder) : base(builder) { }

            public string ListNum { get { return (string)this["ListNum"]; } }
            public string ListIdx { get { return (string)this["ListIdx"]; } }
            public string DialStr { get { return (string)this["DialStr"]; } }
        }

        public class PickupGroupDataTable : TextTable<PickupGroupRow>
        {
            /// <summary>
            /// GroupNum is column 0 and the extension column is column 1, matching the argument
            /// order of AddPickupGroupRow.
            /// </summary>
            public PickupGroupDataTable() : base("PickupGroup", "GroupNum", EXT_COLUMN) { }
            internal PickupGroupDataTable(DataTable table) : this() { }

            public PickupGroupRow AddPickupGroupRow(string GroupNum, string Extension)
            {
                return (PickupGroupRow)Rows.Add(GroupNum, Extension);
            }
        }

        public class PickupGroupRow : DataRow
        {
            /// <summary>
            /// Has no typed accessors, so columns are read with the row indexer by name, for
            /// example "GroupNum".
            /// </summary>
            internal PickupGroupRow(DataRowBuilder builder) : base(builder) { }
        }

        public class CovAnsGroupDataTable : TextTable<CovAnsGroupRow>
        {
            /// <summary>
            /// Has no typed Add method, so rows are added through Rows.Add in column order:
            /// GroupNum, Name, Extension.
            /// </summary>
            public CovAnsGroupDataTable() : base("CovAnsGroup", "GroupNum", "Name", "Extension") { }
            internal CovAnsGroupDataTable(DataTable table) : this() { }
        }

        public class CovAnsGroupRow : DataRow
        {
            internal CovAnsGroupRow(DataRowBuilder builder) : base(builder) { }

            public string GroupNum { get { return (string)this["GroupNum"]; } }
            public string Name { get { return (string)this["Name"]; } }
            public string Extension { get { return (string)this["Extension"]; } }
        }

        public class CovAnsGrpMemberDataTable : TextTable<CovAnsGrpMemberRow>
        {
            /// <summary>
            /// Each row links one member extension to a group number. A group with several members
            /// has several rows, and the column order is GroupNum, then MemberExtension.
            /// </summary>
            public CovAnsGrpMemberDataTable() : base("CovAnsGrpMember", "GroupNum", "MemberExtension") { }
            internal CovAnsGrpMemberDataTable(DataTable table) : this() { }
        }

        public class CovAnsGrpMemberRow : DataRow
        {
            internal CovAnsGrpMemberRow(DataRowBuilder builder) : base(builder) { }

            public string MemberExtension { get { return (string)this["MemberExtension"]; } }
        }

        public class IntercomDataTable : TextTable<IntercomRow>
        {
            /// <summary>
            /// Has no typed Add method, so values go to Rows.Add in the order GroupNum, MemNum,
            /// Extension, AlertType.
            /// </summary>
            public IntercomDataTable() : base("Intercom", "GroupNum", "MemNum", "Extension", "AlertType") { }
            internal IntercomDataTable(DataTable table) : this() { }
        }

        public class IntercomRow : DataRow
        {
            internal IntercomRow(DataRowBuilder builder) : base(builder) { }

            public string MemNum { get { return (string)this["MemNum"]; } }
            public string Extension { get { return (string)this["Extension"]; } }
            public string AlertType { get { return (string)this["AlertType"]; } }
        }

        public class DIGDataTable : TextTable<DIGRow>
        {
            /// <summary>
            /// DialCodeLen is stored as text, so a caller that needs a number must parse it.
            /// </summary>
            public DIGDataTable() : base("DIG", "GroupNum", "DialCodeLen") { }
            internal DIGDataTable(DataTable table) : this() { }
        }

        public class DIGRow : DataRow
        {
            internal DIGRow(DataRowBuilder builder) : base(builder) { }

            public string GroupNum { get { return (string)this["GroupNum"]; } }
            public string DialCodeLen { get { return (string)this["DialCodeLen"]; } }
        }

        /// <summary>
        /// The coverage paths: number, next path, the conditions ("True"/"False") and up to six
        /// points.
        /// </summary>
        public class CoveragePathDataTable : TextTable<CoveragePathRow>
        {
            /// <summary>
            /// Has 12 columns; AddCoveragePathRow passes all of them in this order, so an unused
            /// point is stored as whatever the caller passes, and null is stored as DBNull.
            /// </summary>
            public CoveragePathDataTable()
                : base("CoveragePath", "Number", "Link", "ExtNoAnswer", "IntNoAnswer", "Busy", "SAC", "Point1", "Point2", "Point3", "Point4", "Point5", "Point6") { }

            internal CoveragePathDataTable(DataTable table) : this() { }

            public CoveragePathRow AddCoveragePathRow(string Number, string Link, string ExtNoAnswer, string IntNoAnswer, string Busy, string SAC,
                string Point1, string Point2, string Point3, string Point4, string Point5, string Point6)
            {
                // The cast to CoveragePathRow succeeds only if this table creates its rows as that
                // type.
                return (CoveragePathRow)Rows.Add(Number, Link, ExtNoAnswer, IntNoAnswer, Busy, SAC, Point1, Point2, Point3, Point4, Point5, Point6);
            }
        }

        public class CoveragePathRow : DataRow
        {
            internal CoveragePathRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// As with the other rows, each getter throws InvalidCastException on a DBNull column,
            /// for example a point the caller passed as null.
            /// </summary>
            public string Number { get { return (string)this["Number"]; } }
            public string Link { get { return (string)this["Link"]; } }
            public string ExtNoAnswer { get { return (string)this["ExtNoAnswer"]; } }
            public string IntNoAnswer { get { return (string)this["IntNoAnswer"]; } }
            public string Busy { get { return (string)this["Busy"]; } }
            public string SAC { get { return (string)this["SAC"]; } }
            public string Point1 { get { return (string)this["Point1"]; } }
            public string Point2 { get { return (string)this["Point2"]; } }
            public string Point3 { get { return (string)this["Point3"]; } }
            public string Point4 { get { return (string)this["Point4"]; } }
            public string Point5 { get { return (string)this["Point5"]; } }
            public string Point6 { get { return (string)this["Point6"]; } }
        }

        public class CoverageRemoteDataTable : TextTable<CoverageRemoteRow>
        {
            /// <summary>
            /// Index and Number are both text; Index is not a key, so duplicate indexes are
            /// accepted.
            /// </summary>
            public CoverageRemoteDataTable() : base("CoverageRemote", "Index", "Number") { }
            internal CoverageRemoteDataTable(DataTable table) : this() { }

            public CoverageRemoteRow AddCoverageRemoteRow(string Index, string Number)
            {
                return (CoverageRemoteRow)Rows.Add(Index, Number);
            }
        }

        public class CoverageRemoteRow : DataRow
        {
            internal CoverageRemoteRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Index has a setter, so an existing row's index can be renumbered in place.
            /// </summary>
            public string Index { get { return (string)this["Index"]; } set { this["Index"] = value; } }
            public string Number { get { return (string)this["Number"]; } }
        }

        public class ACDDataTable : TextTable<ACDRow>
        {
            /// <summary>
            /// Seven text columns, and AddACDRow passes its arguments in the same order.
            /// </summary>
            public ACDDataTable() : base("ACD", "Extension", "Type", "SPID", "PRI", "AST", "ACDN", "ACID") { }
            internal ACDDataTable(DataTable table) : this() { }

            public ACDRow AddACDRow(string Extension, string Type, string SPID, string PRI, string AST, string ACDN, string ACID)
            {
                return (ACDRow)Rows.Add(Extension, Type, SPID, PRI, AST, ACDN, ACID);
            }
        }

        public class ACDRow : DataRow
        {
            internal ACDRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Every column has a read-only getter, and none of them guards against DBNull.
            /// </summary>
            public string Extension { get { return (string)this["Extension"]; } }
            public string Type { get { return (string)this["Type"]; } }
            public string SPID { get { return (string)this["SPID"]; } }
            public string PRI { get { return (string)this["PRI"]; } }
            public string AST { get { return (string)this["AST"]; } }
            public string ACDN { get { return (string)this["ACDN"]; } }
            public string ACID { get { return (string)this["ACID"]; } }
        }
    }
}
