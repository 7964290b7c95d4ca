/*
 * Reads the single options row from a SQL Server Compact database, using the connection string
 * named "SEER.SQLCEConnectionString" in the application config, and maps it into an Options
 * object. GetOptions runs the query and hands the first row to PopulateOptionFromSQLCEDataReader,
 * which copies each column, decrypts the stored network password and sets OptionExist. When no row
 * matches, GetOptions returns a freshly constructed Options instead.
 */
using System;
using System.Configuration;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace SEERSync.Data
{
    public static class OptionsSQLCEDataProvider
    {
        /// <summary>
        /// GetOptions to return as a Options choiced list.
        /// </summary>
        /// <returns>Returns a Options Selectable list</returns>
        public static Options GetOptions()
        {
            // Returned unchanged when the query finds no row, so callers can check OptionExist.
            Options options = new Options();
            try
            {
                using (SqlCeConnection con = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                using (SqlCeCommand cmd = con.CreateCommand())
                {
                    string sql = "SELECT * ";
                    sql += "FROM Options ";
                    // Only rows whose Options column equals 'Options' are selected, and only the
                    // first one read is used.
                    sql += "Where [Options] = 'Options'";
                    cmd.CommandText = sql;
                    con.Open();
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {

                        if (dr.Read())
                        {
                            options = PopulateOptionFromSQLCEDataReader(dr);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Also covers a missing config entry, where the indexer yields null and ToString
                // throws. The original exception is kept as the inner exception.
                throw new System.Exception(ex.Message, ex);
            }
            finally
            {
            }
            return options;
        }

        /// <summary>
        /// Populates a Options Selectable list given a SqlCeDataReader object.
        /// </summary>
        /// <param name="dr">SqlCeDataReader object that contains the proper fields to populate the Options list.</param>
        /// <returns>Returns a Options object populated from dr</returns>
        public static Options PopulateOptionFromSQLCEDataReader(SqlCeDataReader dr)
        {
            Options options = new Options();
            try
            {
                // The CPU id is passed as the key when decrypting the password below.
                string _cpuId = new MachineInfo().GetCPUId();

                options.Country = System.Convert.ToString(dr["Country"]);
                // A DBNull in a boolean column makes Convert.ToBoolean throw, while
                // Convert.ToString turns DBNull into an empty string.
                options.UseDefaultProxySettings = System.Convert.ToBoolean(dr["UseDefaultProxySettings"]);
                options.WebProxyHost = System.Convert.ToString(dr["WebProxyHost"]);
                options.WebProxyPort = System.Convert.ToString(dr["WebProxyPort"]);
                options.UseDefaultNetworkCrendentials = System.Convert.ToBoolean(dr["UseDefaultNetworkCrendentials"]);
                options.NWCUserName = System.Convert.ToString(dr["NWCUserName"]);
                options.NWCPassword = System.Convert.ToString(dr["NWCPassword"]);

                //Decrypt password
                if (!String.IsNullOrEmpty(options.NWCPassword))
                    options.NWCPassword = System.Convert.ToString(EncDec.Decrypt(options.NWCPassword, _cpuId));

                options.NWCDomain = System.Convert.ToString(dr["NWCDomain"]);
                // Set only after every column has been read without error.
                options.OptionExist = true;

            }
            catch (Exception ex)
            {
                // A missing column or a failed decryption surfaces here with the same message.
                throw new System.Exception(ex.Message);
            }
            return options;
        }
    }
}
