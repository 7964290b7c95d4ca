/*
 * Each test rebuilds SEER.mdb and adds one manufacturer and three entries: two unsynced, one
 * pointing at manufacturer M9, which has no row, and one already synced. The tests check which
 * entries are listed and in what order, that UpdateEntriesSync reports changed rows and sets the
 * sync time, that this holds under a day-first culture, and that the ACE constructor opens
 * SEER.accdb.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using SEERSync.Data;
using Xunit;

namespace SEERSync.Tests
{
    /// <summary>The SEER database through the OLE DB stand-in, on the files App.config names.</summary>
    public class EntriesOLEDBDataProviderTests
    {
        private const string Acme = "6f9619ff-8b86-d011-b42d-00c04fc964ff";
        private const string Zeta = "0b5c3e7a-1d2f-4c6b-9a8e-2f1d3c4b5a69";

        public EntriesOLEDBDataProviderTests()
        {
            Db.Create("SEER.mdb", "SEER.sql");
            Db.Scalar("SEER.mdb", "INSERT INTO Meter_Manufacturers VALUES ('M1', 'Elster')");
            Db.Scalar("SEER.mdb", "INSERT INTO Meter_Entries (Entry_ID, Customer_Name, Meter_Manufacturer_ID, Synced) VALUES "
                + "(@p0, 'Zeta Water', 'M1', 0), (@p1, 'Acme Utilities', 'M9', 0), ('11111111-2222-3333-4444-555555555555', 'Beta', 'M1', 1)", Zeta, Acme);
        }

        [Fact]
        public void UnsyncedEntriesAreListedAndMarkedSynced()
        {
            EntriesOLEDBDataProvider provider = new EntriesOLEDBDataProvider();
            DataTable entries = provider.GetAllUnSyncedEntries().Tables[0];
            Assert.Equal(2, entries.Rows.Count);
            // Acme's row comes first although Zeta's was inserted first and has the lower id, so
            // neither insertion order nor ascending Entry_ID gives this order.
            Assert.Equal(Acme, entries.Rows[0]["Entry_ID"]);
            // M9 has no manufacturer row, yet the entry is still listed, with a null description.
            Assert.Equal(DBNull.Value, entries.Rows[0]["Meter_Manufacturer_Description"]);
            Assert.Equal("Zeta Water", entries.Rows[1]["Customer_Name"]);
            Assert.Equal("Elster", entries.Rows[1]["Meter_Manufacturer_Description"]);

            // One matching row gives 1; an unknown id gives 0 below, with no exception.
            Assert.Equal(1, provider.UpdateEntriesSync(Acme));
            DateTime synced = (DateTime)Db.Scalar("SEER.mdb", "SELECT Sync_Date_Time FROM Meter_Entries WHERE Entry_ID = @p0", Acme);
            Assert.InRange(synced, DateTime.Now.AddMinutes(-1), DateTime.Now);
            DataTable left = provider.GetAllUnSyncedEntries().Tables[0];
            Assert.Equal(Zeta, Assert.Single(left.Rows.Cast<DataRow>())["Entry_ID"]);

            Assert.Equal(0, provider.UpdateEntriesSync("00000000-0000-0000-0000-000000000000"));
        }

        [Fact]
        public void EntryIsMarkedSyncedOnADayFirstMachine()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // With the day first, 3 April shows as 03/04, which a month-first reading takes as 4
            // March; the range check then catches the wrong date.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                Assert.Equal(1, new EntriesOLEDBDataProvider().UpdateEntriesSync(Acme));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            DateTime synced = (DateTime)Db.Scalar("SEER.mdb", "SELECT Sync_Date_Time FROM Meter_Entries WHERE Entry_ID = @p0", Acme);
            Assert.InRange(synced, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void AceConstructorReadsTheAceDatabase()
        {
            // A separate file holding only this entry, so a single row shows the ACE constructor
            // did not open SEER.mdb.
            Db.Create("SEER.accdb", "SEER.sql");
            Db.Scalar("SEER.accdb", "INSERT INTO Meter_Entries (Entry_ID, Customer_Name) VALUES (@p0, 'Ace Customer')", Acme);
            DataTable entries = new EntriesOLEDBDataProvider(true).GetAllUnSyncedEntries().Tables[0];
            Assert.Equal("Ace Customer", Assert.Single(entries.Rows.Cast<DataRow>())["Customer_Name"]);
        }
    }
}
