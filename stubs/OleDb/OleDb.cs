// Stand-in for the Jet/ACE OLE DB provider (Microsoft Access's engine, System.Data.OleDb), which
// Mono does not have: the members EntriesOLEDBDataProvider calls, over Mono.Data.Sqlite, on the
// file that the connection string's Data Source names (the Provider is not looked at). Access SQL
// runs as it is, but for its #date# and '{guid}' literals, which become SQLite text literals.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Connection = new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
        }

        public ConnectionState State { get { return Connection.State; } }

        public void Open() { Connection.Open(); }

        public void Close() { Connection.Close(); }

        /// <summary>
        /// Access's #date# and '{guid}' literals as SQLite reads them; other text stays. Access reads
        /// a date literal month first, whatever the machine's regional settings.
        /// </summary>
        internal static string Translate(string sql)
        {
            return Regex.Replace(sql, @"'\{([^'{}]*)\}'|'(?:[^']|'')*'|#([^#']*)#", m =>
                m.Groups[1].Success ? "'" + m.Groups[1].Value + "'"
                : m.Groups[2].Success ? "'" + DateTime.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss") + "'"
                : m.Value);
        }
    }

    public class OleDbCommand
    {
        private readonly string m_CommandText;

        public OleDbCommand(string commandText) { m_CommandText = commandText; }

        public OleDbConnection Connection { get; set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Connection.Connection.CreateCommand())
            {
                command.CommandText = OleDbConnection.Translate(m_CommandText);
                return command.ExecuteNonQuery();
            }
        }
    }

    public class OleDbDataAdapter
    {
        private readonly SqliteDataAdapter m_Adapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            m_Adapter = new SqliteDataAdapter(OleDbConnection.Translate(selectCommandText), selectConnection.Connection);
        }

        /// <summary>
        /// SQLite names a column that a nested join holds twice "Name:1"; the table gets the plain
        /// names the query selects.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            int rows = m_Adapter.Fill(dataSet);
            foreach (DataTable table in dataSet.Tables)
                foreach (DataColumn column in table.Columns)
                    column.ColumnName = Regex.Replace(column.ColumnName, @":\d+$", "");
            return rows;
        }
    }
}
