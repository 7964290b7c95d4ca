/*
 * Each test gets a fresh SEERSync.sdf built from its script and no records.txt, because xUnit
 * constructs the class anew for every test. Tests that need the service start it on port 8085, and
 * Dispose closes it so the next test can listen there again. Options rows are inserted straight
 * into the database before the export is made.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace SEERSync.Tests
{
    /// <summary>PostExport through the proxy class against the web service stand-in.</summary>
    public class DataExportTests : IDisposable
    {
        private const string UrlKey = "SEERSync_com_garlarel_www_SEERSync";
        private HttpListener m_Service;

        public DataExportTests()
        {
            Db.Create("SEERSync.sdf", "SEERSync.sql");
            File.Delete("records.txt");
        }

        public void Dispose()
        {
            if (m_Service != null) m_Service.Close();
        }

        private static DataExport Export(string entryid, string email)
        {
            // Same argument order as Program: entry id, e-mail, 23 row values, the version and a
            // final empty string.
            return new DataExport(entryid, email, "Acme", "1 Mill Road", "", "C1", "UK", "", "SN1", "3", "100", "T1", "M1", "S1",
                "", "", "0.9", "10", "5", "120", "15", "40", "25", "", "", "2.1.4.56", "");
        }

        [Fact]
        public void AcceptedEntryIsASuccess()
        {
            m_Service = SEERSyncService.Service.Start("http://127.0.0.1:8085/", "records.txt");
            DataExport export = Export("E1", "ann@example.com");
            Assert.Equal(DataExport.ExportStatus.Success, export.PostExport());
            Assert.True(export.Succeded);
            Assert.Equal("", export.ErrorDescription);
            // The service writes fields in its own order, with hashvalue third, so the line reads
            // entry id, e-mail, an empty hash value, then the customer name.
            Assert.StartsWith("E1\tann@example.com\t\tAcme\t1 Mill Road\t", File.ReadAllText("records.txt"));
        }

        [Fact]
        public void EntryWithoutEmailFailsWithTheServiceMessage()
        {
            m_Service = SEERSyncService.Service.Start("http://127.0.0.1:8085/", "records.txt");
            DataExport export = Export("E2", "");
            Assert.Equal(DataExport.ExportStatus.Fail, export.PostExport());
            Assert.False(export.Succeded);
            // This is the service's NACK message, built from the names of the empty required
            // fields; with both empty it would read "Missing entryid and email".
            Assert.Equal("Missing email", export.ErrorDescription);
            Assert.False(File.Exists("records.txt"));
        }

        [Fact]
        public void NetworkUserNameWithoutAProxyHostIsASuccess()
        {
            // An Options row with a user name and domain but no proxy host must not keep the post
            // from reaching the service.
            Db.Scalar("SEERSync.sdf", "INSERT INTO Options (Options, NWCUserName, NWCDomain) VALUES ('Options', 'ann', 'OFFICE')");
            m_Service = SEERSyncService.Service.Start("http://127.0.0.1:8085/", "records.txt");
            DataExport export = Export("E5", "ann@example.com");
            Assert.Equal(DataExport.ExportStatus.Success, export.PostExport());
            Assert.Equal("", export.ErrorDescription);
        }

        [Fact]
        public void ServiceNotRunningFailsWithTheErrorMessage()
        {
            // Nothing listens on 8085 here, so the connection fails, and PostExport reports Fail
            // with a message instead of throwing.
            DataExport export = Export("E3", "ann@example.com");
            Assert.Equal(DataExport.ExportStatus.Fail, export.PostExport());
            Assert.False(export.Succeded);
            Assert.NotEqual("", export.ErrorDescription);
        }

        [Fact]
        public async Task StoredProxyOnAPortAbove32767IsUsed()
        {
            // 40000 is above 32767, the largest signed 16-bit value, so the stored port does not
            // fit in a short.
            Db.Scalar("SEERSync.sdf", "INSERT INTO Options (Options, WebProxyHost, WebProxyPort) VALUES ('Options', '127.0.0.1', '40000')");
            // A request to a loopback address never goes through a proxy, so for this test the
            // service is named by a host name, and a listener on this machine takes the request.
            // The proxy class loads System.Web's configuration, which then holds the address.
            new com.garlarel.www.SEERSync();
            NameValueCollection settings = ConfigurationManager.AppSettings;
            // AppSettings is read-only at run time; clearing the private IsReadOnly flag lets the
            // test swap in the host name, and finally puts the old URL back.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false);
            string url = settings[UrlKey];
            settings[UrlKey] = "http://seersync.test/SEERSync.asmx";
            // This listener acts as the proxy: a client sending through an HTTP proxy names the
            // full URL in its request line, which the last assertion checks.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 40000);
            proxy.Start();
            try
            {
                Task<string> request = Task.Run(() =>
                {
                    using (TcpClient client = proxy.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        string requestLine = reader.ReadLine();
                        while (reader.ReadLine() != "") { }
                        // A 502 reply lets PostExport end with Fail without any real upstream
                        // server.
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        client.GetStream().Write(reply, 0, reply.Length);
                        return requestLine;
                    }
                });
                Assert.Equal(DataExport.ExportStatus.Fail, Export("E4", "ann@example.com").PostExport());
                // The 5-second delay turns a proxy that was never contacted into a failed
                // assertion instead of a hang.
                Assert.Same(request, await Task.WhenAny(request, Task.Delay(5000)));
                Assert.Equal("POST http://seersync.test/SEERSync.asmx HTTP/1.1", await request);
            }
            finally
            {
                settings[UrlKey] = url;
                proxy.Stop();
            }
        }
    }
}
