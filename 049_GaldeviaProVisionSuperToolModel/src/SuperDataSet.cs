/*
 * Holds six tables of entries that a user can tick for removal, in one DataSet named SuperDataSet.
 * Each table derives from SelectDataTable, which always creates a bool Select column and a string
 * User column, followed by the table's own string columns. The constructor registers all six
 * tables. Each typed property returns its field. Each Add method passes its arguments straight to
 * Rows.Add by position, so the argument order must match the column order: Select, User, and then
 * the columns given to the base constructor.
 */
using System.Data;

namespace Galdevia.ProVision.SuperTool.Model
{
    /// <summary>
    /// Typed DataSet of the entries a user may remove: one table per kind, each with a Select
    /// check column first and the user's login name, then what identifies the entry in the user.
    /// </summary>
    public class SuperDataSet : DataSet
    {
        private readonly DTProfileDataTable m_dtProfile = new DTProfileDataTable();
        private readonly DTHandleDataTable m_dtHandle = new DTHandleDataTable();
        private readonly DTAddressDataTable m_dtAddress = new DTAddressDataTable();
        private readonly DTContactDataTable m_dtContact = new DTContactDataTable();
        private readonly DTContactListDataTable m_dtContactList = new DTContactListDataTable();
        private readonly DTLocalizedNamesDataTable m_dtLocalizedNames = new DTLocalizedNamesDataTable();

        public SuperDataSet()
        {
            DataSetName = "SuperDataSet";
            // Each table is created with its field and registered here once, so every property
            // returns the table that belongs to this DataSet.
            Tables.AddRange(new DataTable[] { m_dtProfile, m_dtHandle, m_dtAddress, m_dtContact, m_dtContactList, m_dtLocalizedNames });
        }

        public DTProfileDataTable DTProfile { get { return m_dtProfile; } }
        public DTHandleDataTable DTHandle { get { return m_dtHandle; } }
        public DTAddressDataTable DTAddress { get { return m_dtAddress; } }
        public DTContactDataTable DTContact { get { return m_dtContact; } }
        public DTContactListDataTable DTContactList { get { return m_dtContactList; } }
        public DTLocalizedNamesDataTable DTLocalizedNames { get { return m_dtLocalizedNames; } }

        /// <summary>
        /// Columns Select (bool) and User, then the table's own text columns.
        /// </summary>
        public abstract class SelectDataTable : DataTable
        {
            /// <summary>
            /// Select is always column 0 and User column 1, and the params names follow from index
            /// 2 on, all typed string.
            /// </summary>
            protected SelectDataTable(string name, params string[] columns)
                : base(name)
            {
                Columns.Add("Select", typeof(bool));
                Columns.Add("User", typeof(string));
                foreach (string column in columns)
                {
                    // A table constructed with no extra names still has the two leading columns.
                    Columns.Add(column, typeof(string));
                }
            }

            /// <summary>
            /// Counts every row in the table, ticked or not, including rows marked deleted but not
            /// yet accepted.
            /// </summary>
            public int Count
            {
                get { return Rows.Count; }
            }
        }

        public class DTProfileDataTable : SelectDataTable
        {
            /// <summary>
            /// Gives the columns Select, User, Set and Type, matching the parameters of
            /// AddDTProfileRow.
            /// </summary>
            public DTProfileDataTable() : base("DTProfile", "Set", "Type") { }

            public DataRow AddDTProfileRow(bool Select, string User, string Set, string Type)
            {
                // Values are matched to columns by position, so a call such as
                // AddDTProfileRow(true, "u1", "s", "t") puts true in Select and "t" in Type.
                return Rows.Add(Select, User, Set, Type);
            }
        }

        public class DTHandleDataTable : SelectDataTable
        {
            /// <summary>
            /// Uses the same Set column as DTProfile, followed by Name.
            /// </summary>
            public DTHandleDataTable() : base("DTHandle", "Set", "Name") { }

            public DataRow AddDTHandleRow(bool Select, string User, string Set, string Name)
            {
                return Rows.Add(Select, User, Set, Name);
            }
        }

        public class DTAddressDataTable : SelectDataTable
        {
            /// <summary>
            /// Has one column of its own, so each row holds three values.
            /// </summary>
            public DTAddressDataTable() : base("DTAddress", "Address") { }

            public DataRow AddDTAddressRow(bool Select, string User, string Address)
            {
                return Rows.Add(Select, User, Address);
            }
        }

        public class DTContactDataTable : SelectDataTable
        {
            public DTContactDataTable() : base("DTContact", "Contact") { }

            public DataRow AddDTContactRow(bool Select, string User, string Contact)
            {
                return Rows.Add(Select, User, Contact);
            }
        }

        public class DTContactListDataTable : SelectDataTable
        {
            /// <summary>
            /// Has the same three columns as DTContact but is a separate table with its own name,
            /// so its rows are kept apart.
            /// </summary>
            public DTContactListDataTable() : base("DTContactList", "Contact") { }

            public DataRow AddDTContactListRow(bool Select, string User, string Contact)
            {
                return Rows.Add(Select, User, Contact);
            }
        }

        public class DTLocalizedNamesDataTable : SelectDataTable
        {
            public DTLocalizedNamesDataTable() : base("DTLocalizedNames", "Locale") { }

            /// <summary>
            /// Uses the same positional order as the other Add methods: Select, User, Locale.
            /// </summary>
            public DataRow AddDTLocalizedNamesRow(bool Select, string User, string Locale)
            {
                return Rows.Add(Select, User, Locale);
            }
        }
    }
}
