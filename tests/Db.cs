using System.IO;
using Mono.Data.Sqlite;

namespace SEERSync.Tests
{
    /// <summary>
    /// Makes the databases that App.config's connection strings name, in the folder the tests run
    /// in, from the schema scripts, and adds or reads their rows directly.
    /// </summary>
    static class Db
    {
        public static void Create(string file, string script)
        {
            File.Delete(file);
            using (SqliteConnection con = new SqliteConnection("Data Source=" + file))
            using (SqliteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = File.ReadAllText(script);
                cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string file, string sql, params object[] values)
        {
            using (SqliteConnection con = new SqliteConnection("Data Source=" + file))
            using (SqliteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }
    }
}
