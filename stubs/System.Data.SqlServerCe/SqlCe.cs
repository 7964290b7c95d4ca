// Stand-in for SQL Server Compact (System.Data.SqlServerCe), whose native engine runs only on
// Windows: the members SEERSync calls, over Mono.Data.Sqlite, on the file that the connection
// string's Data Source names.
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Connection;

        public SqlCeConnection(string connectionString)
        {
            // Like SQL CE, opening a database file that is not there fails instead of creating it.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Connection = new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
        }

        public void Open() { Connection.Open(); }

        public SqlCeCommand CreateCommand() { return new SqlCeCommand(Connection.CreateCommand()); }

        public void Dispose() { Connection.Dispose(); }
    }

    public class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand m_Command;

        internal SqlCeCommand(SqliteCommand command) { m_Command = command; }

        public string CommandText
        {
            get { return m_Command.CommandText; }
            set { m_Command.CommandText = value; }
        }

        public SqliteParameterCollection Parameters { get { return m_Command.Parameters; } }

        public SqlCeDataReader ExecuteReader() { return new SqlCeDataReader(m_Command.ExecuteReader()); }

        public int ExecuteNonQuery() { return m_Command.ExecuteNonQuery(); }

        /// <summary>SQL CE gives COUNT as an Int32 where SQLite gives an Int64.</summary>
        public object ExecuteScalar()
        {
            object value = m_Command.ExecuteScalar();
            return value is long ? (object)Convert.ToInt32(value) : value;
        }

        public void Dispose() { m_Command.Dispose(); }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader m_Reader;

        internal SqlCeDataReader(SqliteDataReader reader) { m_Reader = reader; }

        public bool Read() { return m_Reader.Read(); }

        /// <summary>Column names match without regard to case, as in SQL CE.</summary>
        public object this[string name] { get { return m_Reader[m_Reader.GetOrdinal(name)]; } }

        public void Dispose() { m_Reader.Dispose(); }
    }
}
