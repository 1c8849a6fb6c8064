/*
 * Holds the rows of the MIMETO report in one string-typed table called MimetoSet, inside a DataSet
 * named MIMETODataSet. The constructor registers the table once, and the MimetoSet property hands
 * that same instance back. AddMimetoSetRow fills a row by column position. The table overrides
 * give each new row the MimetoSetRow type, so the result of Rows.Add can be cast to it.
 */
using System.Data;

namespace Galdevia.ProVision.ReportHub.Data
{
    /// <summary>
    /// Typed DataSet of the MIMETO report: one MimetoSet row per agent matched to a station, its
    /// 18 columns in the order the report writes them.
    /// </summary>
    public class MIMETODataSet : DataSet
    {
        /// <summary>
        /// Created with the DataSet and added to Tables in the constructor, so MimetoSet always
        /// returns the table that belongs to this DataSet.
        /// </summary>
        private readonly MimetoSetDataTable m_mimetoSet = new MimetoSetDataTable();

        public MIMETODataSet()
        {
            DataSetName = "MIMETODataSet";
            Tables.Add(m_mimetoSet);
        }

        public MimetoSetDataTable MimetoSet { get { return m_mimetoSet; } }

        public class MimetoSetDataTable : DataTable
        {
            /// <summary>
            /// Columns are added in this order, and Rows.Add fills them by position, so the
            /// parameter order of AddMimetoSetRow must follow this array.
            /// </summary>
            private static readonly string[] s_columns =
            {
                "FirstName", "LastName", "LoginId", "GroupName", "Template", "UserName", "Domain", "LoginName",
                "Password", "ContactType", "Skill", "Level1", "Profile", "Phone", "SipUri", "StationPassword",
                "E164Phone", "Extension"
            };

            public MimetoSetDataTable()
                : base("MimetoSet")
            {
                foreach (string column in s_columns)
                {
                    Columns.Add(column, typeof(string));
                }
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes the table create MimetoSetRow instances
            /// instead of plain DataRow ones.
            /// </summary>
            protected override System.Type GetRowType()
            {
                return typeof(MimetoSetRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MimetoSetRow(builder);
            }

            public MimetoSetRow AddMimetoSetRow(string FirstName, string LastName, string LoginId, string GroupName, string Template,
                string UserName, string Domain, string LoginName, string Password, string ContactType, string Skill, string Level1,
                string Profile, string Phone, string SipUri, string StationPassword, string E164Phone, string Extension)
            {
                // The cast succeeds because NewRowFromBuilder builds every row of this table as a
                // MimetoSetRow.
                return (MimetoSetRow)Rows.Add(FirstName, LastName, LoginId, GroupName, Template, UserName, Domain, LoginName, Password,
                    ContactType, Skill, Level1, Profile, Phone, SipUri, StationPassword, E164Phone, Extension);
            }
        }

        public class MimetoSetRow : DataRow
        {
            internal MimetoSetRow(DataRowBuilder builder)
                : base(builder)
            {
            }
        }
    }
}
