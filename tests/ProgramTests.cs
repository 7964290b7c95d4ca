/*
 * Runs the whole sync through Program.Main. Before each test it rebuilds the local SQL CE store
 * and the SEER.mdb entries database with two meter entries, deletes the records file, and starts
 * an HTTP listener that writes the records it receives to records.txt. Console output is
 * redirected so the closing summary line can be checked. Dispose restores the console and closes
 * the listener.
 */
using System;
using System.IO;
using System.Net;
using SEERSync.Data;
using Xunit;

namespace SEERSync.Tests
{
    /// <summary>The sync through Program's Main, with the web service stand-in running.</summary>
    public class ProgramTests : IDisposable
    {
        private const string Acme = "6f9619ff-8b86-d011-b42d-00c04fc964ff";
        private const string Zeta = "0b5c3e7a-1d2f-4c6b-9a8e-2f1d3c4b5a69";
        private readonly HttpListener m_Service;
        private readonly TextWriter m_Console = Console.Out;
        private readonly StringWriter m_Output = new StringWriter();

        public ProgramTests()
        {
            Db.Create("SEERSync.sdf", "SEERSync.sql");
            Db.Create("SEER.mdb", "SEER.sql");
            // Zeta is inserted before Acme, yet Acme's record is the first line in the file.
            Db.Scalar("SEER.mdb", "INSERT INTO Meter_Entries (Entry_ID, Customer_Name, Meter_Manufacturer_ID) VALUES (@p0, 'Zeta Water', 'M2'), (@p1, 'Acme Utilities', 'M1')", Zeta, Acme);
            File.Delete("records.txt");
            m_Service = SEERSyncService.Service.Start("http://127.0.0.1:8085/", "records.txt");
            Console.SetOut(m_Output);
        }

        public void Dispose()
        {
            Console.SetOut(m_Console);
            m_Service.Close();
        }

        private static int Unsynced()
        {
            // Counts the rows the OLE DB provider still reports as unsynced, taken from the first
            // table of the returned DataSet.
            return new EntriesOLEDBDataProvider().GetAllUnSyncedEntries().Tables[0].Rows.Count;
        }

        [Fact]
        public void EntriesAreSentWithTheUsersEmailAndMarkedSynced()
        {
            UserSQLCEDataProvider.AddUser(new User { EMail = "ann@example.com" });
            Assert.Equal(0, Program.Main(new string[0]));
            string[] records = File.ReadAllLines("records.txt");
            Assert.Equal(2, records.Length);
            string[] first = records[0].Split('\t');
            // Columns 0 to 3 hold the entry ID, the user's email, an empty field and the customer
            // name. Column 13 holds the manufacturer ID and column 26 a fixed value.
            Assert.Equal(new[] { Acme, "ann@example.com", "", "Acme Utilities", "M1", "2.1.4.56" },
                new[] { first[0], first[1], first[2], first[3], first[13], first[26] });
            Assert.Equal(0, Unsynced());
            Assert.EndsWith("2 synced, 0 not synced" + Environment.NewLine, m_Output.ToString());
        }

        [Fact]
        public void WithoutAUserTheEntriesAreReportedAndStayUnsynced()
        {
            // Main still returns 0 when entries are skipped for a missing email. Each skipped
            // entry is reported by its ID and remains unsynced.
            Assert.Equal(0, Program.Main(new string[0]));
            Assert.Contains(Acme + ": Missing email", m_Output.ToString());
            Assert.EndsWith("0 synced, 2 not synced" + Environment.NewLine, m_Output.ToString());
            Assert.Equal(2, Unsynced());
        }

        [Fact]
        public void AMissingDatabaseEndsTheRunWithAnError()
        {
            File.Delete("SEER.mdb");
            // Deleting SEER.mdb makes Main return a nonzero code, unlike entries that are merely
            // skipped.
            Assert.NotEqual(0, Program.Main(new string[0]));
        }
    }
}
