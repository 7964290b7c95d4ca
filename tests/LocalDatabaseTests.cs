/*
 * Tests the local SQL CE store for the user profile and options, and the EncDec cipher that
 * protects their secret fields. xUnit creates a new instance for each test, so the constructor
 * rebuilds the database before every test. Each test therefore starts with no user row and no
 * options row. Stored values are read back into arrays, so one assertion checks every field in
 * order.
 */
using System;
using System.Security.Cryptography;
using SEERSync.Data;
using Xunit;

namespace SEERSync.Tests
{
    public class LocalDatabaseTests
    {
        public LocalDatabaseTests()
        {
            // This rebuilds SEERSync.sdf from its script before each test.
            // NoUserRowGivesAnEmptyUser depends on that, because it expects a count of 0.
            Db.Create("SEERSync.sdf", "SEERSync.sql");
        }

        [Fact]
        public void UserProfileIsAddedReadAndUpdated()
        {
            // FIELD holds the renewal date, which the test later reads back under the RenewalDate
            // column.
            User user = new User { FIELD = "2027-06-30", FirstName = "Ann", LastName = "Lee", EMail = "ann@example.com", City = "Leeds" };
            Assert.Equal(1, UserSQLCEDataProvider.AddUser(user));
            Assert.True(user.UserExist);
            Assert.Equal(1, UserSQLCEDataProvider.GetCount());

            User stored = UserSQLCEDataProvider.GetUser();
            Assert.True(stored.UserExist);
            // Zip is never set, so it comes back as an empty string, not null.
            Assert.Equal(new[] { "2027-06-30", "Ann", "Lee", "ann@example.com", "Leeds", "" },
                new[] { stored.FIELD, stored.FirstName, stored.LastName, stored.EMail, stored.City, stored.Zip });
            Assert.NotEqual("", stored.Created);

            stored.EMail = "ann.lee@example.com";
            Assert.Equal(1, UserSQLCEDataProvider.UpdateUser(stored));
            stored.FIELD = "2028-06-30";
            Assert.Equal(1, UserSQLCEDataProvider.UpdateRenewalDate(stored));

            User updated = UserSQLCEDataProvider.GetUser();
            Assert.Equal("ann.lee@example.com", updated.EMail);
            Assert.Equal("2028-06-30", updated.FIELD);

            // The renewal row stores RenewalDate encrypted with drive C's volume serial as the
            // key. The raw value differs from the plain date, and decrypting it with that serial
            // gives the date back.
            System.Data.DataRow renewal = UserSQLCEDataProvider.GetRenewalDate().Rows[0];
            Assert.Equal("ann.lee@example.com", renewal["EMail"]);
            Assert.NotEqual("2028-06-30", renewal["RenewalDate"]);
            Assert.Equal("2028-06-30", EncDec.Decrypt((string)renewal["RenewalDate"], new MachineInfo().GetVolumeSerial("C")));
        }

        [Fact]
        public void NoUserRowGivesAnEmptyUser()
        {
            Assert.False(UserSQLCEDataProvider.GetUser().UserExist);
            Assert.Equal(0, UserSQLCEDataProvider.GetCount());
            Assert.Equal(0, UserSQLCEDataProvider.GetRenewalDate().Rows.Count);
        }

        [Fact]
        public void OptionsComeFromTheStoredRowWithThePasswordDecrypted()
        {
            // With no stored row, GetOptions returns an object marked as absent whose strings are
            // empty, not null.
            Options none = OptionsSQLCEDataProvider.GetOptions();
            Assert.False(none.OptionExist);
            Assert.Equal("", none.WebProxyHost);

            // The password column is written already encrypted with the CPU id, the same key
            // GetOptions uses to decrypt it. The other columns are stored as plain text.
            Db.Scalar("SEERSync.sdf", "INSERT INTO Options (Options, Country, WebProxyHost, WebProxyPort, NWCUserName, NWCPassword, NWCDomain) VALUES ('Options', @p0, @p1, @p2, @p3, @p4, @p5)",
                "UK", "proxy.local", "8080", "ann", EncDec.Encrypt("secret", new MachineInfo().GetCPUId()), "CORP");
            Options options = OptionsSQLCEDataProvider.GetOptions();
            Assert.True(options.OptionExist);
            // UseDefaultProxySettings comes out false for this row, which names a proxy host and
            // port.
            Assert.False(options.UseDefaultProxySettings);
            Assert.Equal(new[] { "UK", "proxy.local", "8080", "ann", "secret", "CORP" },
                new[] { options.Country, options.WebProxyHost, options.WebProxyPort, options.NWCUserName, options.NWCPassword, options.NWCDomain });
        }

        [Fact]
        public void DecryptWithAnotherKeyThrows()
        {
            string encrypted = EncDec.Encrypt("2027-06-30", "key one");
            Assert.Equal("2027-06-30", EncDec.Decrypt(encrypted, "key one"));
            // Decrypting with the wrong key throws CryptographicException rather than returning
            // text, and an empty input decrypts to an empty string.
            Assert.Throws<CryptographicException>(() => EncDec.Decrypt(encrypted, "key two"));
            Assert.Equal("", EncDec.Decrypt("", "key one"));
        }
    }
}
