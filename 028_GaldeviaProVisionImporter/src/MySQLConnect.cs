/*
 * Writes rows into the portal's MySQL tables. Each Insert_ method hands its row's values, in
 * column order, to Execute, which binds them by position as @p0, @p1 and so on and runs the
 * statement on a new connection. ConnectionString is read from the registry again for every
 * statement, so a changed setting takes effect on the next call. No connection is kept between
 * calls, so the calls need no order.
 */
using Microsoft.Win32;
using MySqlConnector;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Importer
{
    /// <summary>
    /// Client of the customer portal's MySQL database. Its tables and their columns:
    /// orgastruktur (producer_number, name, publish_number), standort (booth_code, name, area_code,
    /// data_center), stammdaten (email, first_name, last_name, phone, template, type),
    /// berechtigungen (phone, profile, cos, cor), vdn (extension, destination, vector, name).
    /// The connection string is the setting MySQLConnection under the ProVision key's
    /// PVNConfigImporter key; without it, the database custportal on this machine.
    /// </summary>
    public class MySQLConnect
    {
        public const string CONNECTION_SETTING = "MySQLConnection";
        public const string DEFAULT_CONNECTION = "Server=localhost;Database=custportal;User ID=ccp;Password=ccp";

        /// <summary>
        /// A row's values, in the order of its table's columns.
        /// </summary>
        public abstract class Row
        {
            public readonly string[] Values;

            /// <summary>
            /// Because of params, each subclass passes its constructor arguments straight through
            /// as one array.
            /// </summary>
            protected Row(params string[] values)
            {
                Values = values;
            }
        }

        public class Orgastruktur : Row
        {
            public Orgastruktur(string producerNumber, string name, string publishNumber)
                : base(producerNumber, name, publishNumber) { }
        }

        public class Standort : Row
        {
            public Standort(string boothCode, string name, string areaCode, string dataCenter)
                : base(boothCode, name, areaCode, dataCenter) { }
        }

        public class Stammdaten : Row
        {
            public Stammdaten(string email, string firstName, string lastName, string phone, string template, string type)
                : base(email, firstName, lastName, phone, template, type) { }
        }

        public class Berechtigungen : Row
        {
            public Berechtigungen(string phone, string profile, string cos, string cor)
                : base(phone, profile, cos, cor) { }
        }

        public class Vdn : Row
        {
            public Vdn(string extension, string destination, string vector, string name)
                : base(extension, destination, vector, name) { }
        }

        public string ConnectionString
        {
            get
            {
                // CreateSubKey opens the key and creates it if it is missing, so the first read
                // does not fail on an absent key.
                using (RegistryKey key = BaseConfig.PVRegKey.CreateSubKey("PVNConfigImporter"))
                {
                    string sValue = key.GetValue(CONNECTION_SETTING, null) as string;
                    // An empty string counts as missing. So does a value that is not a string,
                    // such as a DWORD, because the as cast gives null.
                    return string.IsNullOrEmpty(sValue) ? DEFAULT_CONNECTION : sValue;
                }
            }
        }

        public void Insert_Orgastruktur(Orgastruktur org)
        {
            // For example, Orgastruktur("100", "Sales", "200") binds @p0="100", @p1="Sales" and
            // @p2="200".
            Execute("INSERT INTO orgastruktur (producer_number, name, publish_number) VALUES (@p0, @p1, @p2)", org.Values);
        }

        public void Insert_Standort(Standort loc)
        {
            Execute("INSERT INTO standort (booth_code, name, area_code, data_center) VALUES (@p0, @p1, @p2, @p3)", loc.Values);
        }

        public void Insert_Stammdaten(Stammdaten person)
        {
            Execute("INSERT INTO stammdaten (email, first_name, last_name, phone, template, type) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", person.Values);
        }

        public void Insert_Berechtigungen(Berechtigungen perms)
        {
            Execute("INSERT INTO berechtigungen (phone, profile, cos, cor) VALUES (@p0, @p1, @p2, @p3)", perms.Values);
        }

        public void Insert_Vdn(Vdn vdn)
        {
            Execute("INSERT INTO vdn (extension, destination, vector, name) VALUES (@p0, @p1, @p2, @p3)", vdn.Values);
        }

        /// <summary>
        /// Deletes every row of the table.
        /// </summary>
        public void SrubTable(string table)
        {
            Execute("DELETE FROM `" + table + "`");
        }

        private void Execute(string sql, params string[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                // Names follow the index, so three values give @p0, @p1 and @p2, matching the
                // placeholders of each INSERT. SrubTable passes no values, so no parameters are
                // added.
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                // The connection is opened only after all parameters are bound. The using blocks
                // close it and dispose the command even when ExecuteNonQuery throws.
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
