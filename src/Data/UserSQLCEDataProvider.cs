/*
 * Reads and writes the single user record in the CheckDate table of a SQL Server Compact database,
 * named by the SEER.SQLCEConnectionString connection string. Each public method opens its own
 * connection inside using blocks, runs one statement and disposes everything before returning, so
 * no connection or transaction is shared between calls. The FIELD column is written only after
 * EncDec.Encrypt with the user's UserData. GetUser reads the row whose ID is 'primary' and hands
 * it to PopulateUserFromSQLCEDataReader, which decrypts FIELD with the UserData of a freshly built
 * User. Caught failures are rethrown as plain Exception objects.
 */
using System;
using System.Data.SqlServerCe;
using System.Configuration;

namespace SEERSync.Data
{
    /// <summary>
    /// Every member is static and nothing is kept between calls; an UpdateUser or UpdateRenewalDate
    /// for an ID that AddUser has not yet inserted matches no row and returns 0.
    /// </summary>
    public static class UserSQLCEDataProvider
    {
        /// <summary>
        /// Returns the 'primary' row as a User, or a default-constructed User when no such row
        /// exists; in that case PopulateUserFromSQLCEDataReader is not called, so UserExist keeps
        /// whatever the User constructor gives it.
        /// </summary>
        public static User GetUser()
        {
            User userReturn = new User();

            try
            {
                // If the connection string entry is absent, the indexer yields null and ToString
                // throws, which the catch below turns into a plain Exception; the same holds in
                // every method here.
                using (SqlCeConnection conn = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                {
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        String strSQL = "SELECT * ";
                               strSQL += "FROM CheckDate ";
                               // The ID is fixed text, so only the record keyed 'primary' is read
                               // here, whatever ID AddUser stored.
                               strSQL += "Where [ID] = 'primary'";

                        cmd.CommandText = strSQL;
                        conn.Open();

                        using (SqlCeDataReader dr = cmd.ExecuteReader())
                        {
                            // Only the first matching row is read; any further rows with the same
                            // ID are ignored.
                            if (dr.Read())
                            {
                                userReturn = PopulateUserFromSQLCEDataReader(dr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The new Exception's message is the whole ToString text of the original, stack
                // trace included, and the original is not attached as InnerException, so callers
                // cannot catch by the original exception type.
                throw new Exception(ex.ToString());
            }
            finally
            {}
            return userReturn;
        }

        /// <summary>
        /// Inserts one CheckDate row from the given user and returns the affected row count from
        /// ExecuteNonQuery, which is 1 when the row is written; the -1 starting value is only left
        /// in place if ExecuteNonQuery is never reached, and then an exception is thrown instead of
        /// a return.
        /// </summary>
        public static int AddUser(User user)
        {
            int intRetval = -1;

            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                {
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        String strSQL;

                        // Created is not in the column list, so this insert gives it no value of
                        // its own.
                        strSQL = "Insert into CheckDate (ID, FIELD, FirstName, LastName, EMail, Title, CompanyName, TypeOfCompany, CompanyTypeOther, WEBSite, Address1, Address2, City, St, Zip, Country, Phone, Fax, Mobile) values (@ID, @FIELD, @FirstName, @LastName, @EMail, @Title, @CompanyName, @TypeOfCompany, @CompanyTypeOther, @WEBSite, @Address1, @Address2, @City, @St, @Zip, @Country, @Phone, @Fax, @Mobile)";

                        cmd.CommandText = strSQL;
                        // Each property is read through ToString, so a null property throws
                        // NullReferenceException before the statement runs and no row is written.
                        cmd.Parameters.AddWithValue("@ID", user.ID.ToString());
                        // FIELD is stored as the output of EncDec.Encrypt keyed by this user's
                        // UserData; PopulateUserFromSQLCEDataReader decrypts with the UserData of
                        // a new User, so the two must agree for the value to read back.
                        cmd.Parameters.AddWithValue("@FIELD", Convert.ToString(EncDec.Encrypt(user.FIELD.ToString(), user.UserData)));
                        cmd.Parameters.AddWithValue("@FirstName", user.FirstName.ToString());
                        cmd.Parameters.AddWithValue("@LastName", user.LastName.ToString());
                        cmd.Parameters.AddWithValue("@EMail", user.EMail.ToString());
                        cmd.Parameters.AddWithValue("@Title", user.Title.ToString());
                        cmd.Parameters.AddWithValue("@CompanyName", user.CompanyName.ToString());
                        cmd.Parameters.AddWithValue("@TypeOfCompany", user.TypeOfCompany.ToString());
                        cmd.Parameters.AddWithValue("@CompanyTypeOther", user.CompanyTypeOther.ToString());
                        cmd.Parameters.AddWithValue("@WEBSite", user.WEBSite.ToString());
                        cmd.Parameters.AddWithValue("@Address1", user.Address1.ToString());
                        cmd.Parameters.AddWithValue("@Address2", user.Address2.ToString());
                        cmd.Parameters.AddWithValue("@City", user.City.ToString());
                        cmd.Parameters.AddWithValue("@St", user.St.ToString());
                        cmd.Parameters.AddWithValue("@Zip", user.Zip.ToString());
                        cmd.Parameters.AddWithValue("@Country", user.Country.ToString());
                        cmd.Parameters.AddWithValue("@Phone", user.Phone.ToString());
                        cmd.Parameters.AddWithValue("@Fax", user.Fax.ToString());
                        cmd.Parameters.AddWithValue("@Mobile", user.Mobile.ToString());
                        conn.Open();
                        intRetval = cmd.ExecuteNonQuery();
                        // UserExist is set on the caller's own object, and only when exactly one
                        // row was inserted.
                        if (intRetval == 1) user.UserExist = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original message and keeps the original as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {}

            return intRetval;
        }

        /// <summary>
        /// Overwrites every column AddUser writes, except ID, on the row whose ID equals user.ID,
        /// and returns how many rows matched; 0 means no such row and nothing changed, and no row
        /// is ever inserted here.
        /// </summary>
        public static int UpdateUser(User user)
        {
            int intRetval = -1;

            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                {
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        String strSQL;

                        strSQL = "Update CheckDate set FIELD = @FIELD" +
                                                                ", Firstname = @FirstName" + 
                                                                ", LastName = @LastName" + 
                                                                ", EMail = @EMail" + 
                                                                ", Title = @Title" +
                                                                ", CompanyName = @CompanyName" +
                                                                ", TypeOfCompany = @TypeOfCompany" +
                                                                ", CompanyTypeOther = @CompanyTypeOther" +
                                                                ", WEBSite = @WEBSite" +
                                                                ", Address1 = @Address1" +
                                                                ", Address2 = @Address2" +
                                                                ", City = @City" +
                                                                ", St = @St" +
                                                                ", Zip = @Zip" +
                                                                ", Country = @Country" +
                                                                ", Phone = @Phone" +
                                                                ", Fax = @Fax" +
                                                                ", Mobile = @Mobile" +
                                                                " where [ID] = @ID";
                        cmd.CommandText = strSQL;
                        cmd.Parameters.AddWithValue("@FIELD", Convert.ToString(EncDec.Encrypt(user.FIELD, user.UserData)));
                        cmd.Parameters.AddWithValue("@FirstName", user.FirstName.ToString());
                        cmd.Parameters.AddWithValue("@LastName", user.LastName.ToString());
                        cmd.Parameters.AddWithValue("@EMail", user.EMail.ToString());
                        cmd.Parameters.AddWithValue("@Title", user.Title.ToString());
                        cmd.Parameters.AddWithValue("@CompanyName", user.CompanyName.ToString());
                        cmd.Parameters.AddWithValue("@TypeOfCompany", user.TypeOfCompany.ToString());
                        cmd.Parameters.AddWithValue("@CompanyTypeOther", user.CompanyTypeOther.ToString());
                        cmd.Parameters.AddWithValue("@WEBSite", user.WEBSite.ToString());
                        cmd.Parameters.AddWithValue("@Address1", user.Address1.ToString());
                        cmd.Parameters.AddWithValue("@Address2", user.Address2.ToString());
                        cmd.Parameters.AddWithValue("@City", user.City.ToString());
                        cmd.Parameters.AddWithValue("@St", user.St.ToString());
                        cmd.Parameters.AddWithValue("@Zip", user.Zip.ToString());
                        cmd.Parameters.AddWithValue("@Country", user.Country.ToString());
                        cmd.Parameters.AddWithValue("@Phone", user.Phone.ToString());
                        cmd.Parameters.AddWithValue("@Fax", user.Fax.ToString());
                        cmd.Parameters.AddWithValue("@Mobile", user.Mobile.ToString());
                        // @ID is used only in the where clause, so a different user.ID targets a
                        // different row rather than renaming one.
                        cmd.Parameters.AddWithValue("@ID", user.ID.ToString());
                        conn.Open();
                        intRetval = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {}
            
            return intRetval;
        }

        /// <summary>
        /// Rewrites only the encrypted FIELD of the row with user.ID, leaving every other column as
        /// it is, and returns the number of rows changed (0 if the ID is absent). GetRenewalDate
        /// exposes this same column under the name RenewalDate.
        /// </summary>
        public static int UpdateRenewalDate(User user)
        {
            int intRetval = -1;
            
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                {
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        String strSQL;

                        strSQL = "Update CheckDate set FIELD = @FIELD where [ID] = @ID";
                        cmd.CommandText = strSQL;
                        cmd.Parameters.AddWithValue("@FIELD", Convert.ToString(EncDec.Encrypt(user.FIELD.ToString(), user.UserData)));
                        cmd.Parameters.AddWithValue("@ID", user.ID.ToString());
                        conn.Open();
                        intRetval = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is passed on; the inner exception and original type are
                // dropped.
                throw new Exception(ex.Message.ToString());
            }
            finally
            {}

            return intRetval;
        }
        /// <summary>
        /// Returns the number of CheckDate rows whose FIELD is not null, since COUNT over a column
        /// skips nulls; an empty table gives 0.
        /// </summary>
        public static int GetCount()
        {
            int intCount = 0;

            try
            { 
                using (SqlCeConnection conn = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                {
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        String strSQL = "SELECT Count(FIELD) as UserCount ";
                               strSQL += "FROM CheckDate ";

                        cmd.CommandText = strSQL;
                        conn.Open();
                        // The (int) cast unboxes the scalar, so it throws if the provider hands
                        // back any numeric type other than a boxed int.
                        intCount = (int)cmd.ExecuteScalar();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is passed on; the inner exception and original type are
                // dropped.
                throw new Exception(ex.Message.ToString());
            }
            finally
            {}

            return intCount;
        }

        /// <summary>
        /// Builds a two-column string DataTable named Config from the rows whose ID is 'primary':
        /// EMail and RenewalDate. The RenewalDate cell receives the FIELD column as it is stored,
        /// with no EncDec.Decrypt step, and DBNull values become empty strings through
        /// Convert.ToString.
        /// </summary>
        public static System.Data.DataTable GetRenewalDate()
        {
            System.Data.DataTable dtReturn = null;

            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConfigurationManager.ConnectionStrings["SEER.SQLCEConnectionString"].ToString()))
                {
                    using (SqlCeCommand cmd = conn.CreateCommand())
                    {
                        String strSQL = "Select * ";
                               strSQL += "from [CheckDate] ";
                               strSQL += "where [ID] = 'primary'";

                        cmd.CommandText = strSQL;
                        conn.Open();
                        using (SqlCeDataReader dr = cmd.ExecuteReader())
                        {
                            // The table is created before any row is read, so when nothing matches
                            // the caller gets an empty table with both columns, not null.
                            dtReturn = new System.Data.DataTable("Config");
                            dtReturn.Columns.Add("EMail", typeof(String));
                            dtReturn.Columns.Add("RenewalDate", typeof(String));

                            // Unlike GetUser, this loops over every matching row, so duplicate
                            // 'primary' IDs each add a row.
                            while (dr.Read())
                            {
                                dtReturn.Rows.Add(
                                            Convert.ToString(dr["EMail"]),
                                            Convert.ToString(dr["FIELD"]));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is passed on; the inner exception and original type are
                // dropped.
                throw new Exception(ex.Message.ToString());
            }
            finally
            {}

            return dtReturn;
        }

        /// <summary>
        /// Maps the reader's current row onto a new User; the caller must already have called Read
        /// and received true. Convert.ToString turns DBNull into an empty string, so null columns
        /// give "" rather than null.
        /// </summary>
        public static User PopulateUserFromSQLCEDataReader(SqlCeDataReader dr)
        {
          User  userReturn = new User();

            try
            {
                userReturn.FirstName = Convert.ToString(dr["FirstName"]);
                userReturn.LastName = Convert.ToString(dr["LastName"]);
                userReturn.EMail = Convert.ToString(dr["Email"]); 
                userReturn.Title = Convert.ToString(dr["Title"]);
                userReturn.CompanyName = Convert.ToString(dr["CompanyName"]);
                userReturn.TypeOfCompany = Convert.ToString(dr["TypeOfCompany"]);
                userReturn.CompanyTypeOther = Convert.ToString(dr["CompanyTypeOther"]);
                userReturn.WEBSite = Convert.ToString(dr["WEBSite"]);
                userReturn.Address1 = Convert.ToString(dr["Address1"]);
                userReturn.Address2  = Convert.ToString(dr["Address2"]);
                userReturn.City = Convert.ToString(dr["City"]);
                userReturn.St = Convert.ToString(dr["St"]);
                userReturn.Zip = Convert.ToString(dr["Zip"]);
                userReturn.Country = Convert.ToString(dr["Country"]);
                userReturn.Phone = Convert.ToString(dr["Phone"]);
                userReturn.Fax = Convert.ToString(dr["Fax"]);
                userReturn.Mobile = Convert.ToString(dr["Mobile"]);
                userReturn.Created = Convert.ToString(dr["Created"]);
                // Decryption is keyed by the UserData of this freshly built User, not by anything
                // in the row, so it depends on what the User constructor puts there.
                userReturn.FIELD = EncDec.Decrypt(Convert.ToString(dr["Field"]), userReturn.UserData);
                // Set whenever a row was mapped, which lets callers tell a found record from the
                // default User that GetUser returns when no row matches.
                userReturn.UserExist = true;
            }
            catch (Exception ex)
            {
                // Rethrows with the message only; the original exception is not attached.
                throw new Exception(ex.Message);
            }
            finally
            { }

            return userReturn;
        }
    }
}
