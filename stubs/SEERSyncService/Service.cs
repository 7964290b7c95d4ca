// Stand-in for the SEERSync SOAP web service (an .asmx service that cannot be had here): serves
// ProcessRecord, SOAP document/literal in http://www.garlarel.com/, on HttpListener, and stores
// each record it accepts as one tab-separated line in a file.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SEERSyncService
{
    public static class Service
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://www.garlarel.com/";
        private static readonly string[] Fields = { "entryid", "email", "hashvalue", "customername", "address1", "address2",
            "customerid", "country", "comments", "meterserialno", "meterage", "meterrevenue", "metertypeid",
            "metermanufacturerid", "metersizeid", "metermaintenancehistory", "metervolumeusage", "meterpredictedaccuracy",
            "meterpotentialgain", "meternetgain", "replacementmetercost", "replacementstrainercost",
            "replacementinstallationcost", "replacementtestrepaircost", "importedmetersize", "importedmetertype", "version" };

        /// <summary>SEERSyncService.exe records-file [prefix, http://127.0.0.1:8085/ by default]</summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: SEERSyncService.exe records-file [prefix]");
                return 2;
            }
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8085/";
            Start(prefix, args[0]);
            Console.WriteLine("Serving ProcessRecord on " + prefix + ", records in " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public static HttpListener Start(string prefix, string recordsFile)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        try
                        {
                            Serve(context, recordsFile);
                        }
                        catch (Exception)
                        {
                            context.Response.StatusCode = 400;
                            context.Response.Close();
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListenerContext context, string recordsFile)
        {
            XElement request = XDocument.Load(context.Request.InputStream).Descendants(Ns + "ProcessRecord").First();
            string[] values = Fields.Select(f => (string)request.Element(Ns + f) ?? "").ToArray();
            string result;
            if (values[0] == "" || values[1] == "")
                result = Reply("NACK", "Missing " + string.Join(" and ", Fields.Take(2).Where((f, i) => values[i] == "")));
            else
            {
                try
                {
                    File.AppendAllText(recordsFile, string.Join("\t", values) + Environment.NewLine);
                    result = Reply("ACK", "Entry " + values[0] + " stored");
                }
                catch (Exception ex)
                {
                    result = Reply("FAIL", ex.Message);
                }
            }
            XDocument reply = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", new XElement(Ns + "ProcessRecordResponse", new XElement(Ns + "ProcessRecordResult", result)))));
            byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static string Reply(string status, string message)
        {
            return "<rtnStatus>" + status + "</rtnStatus><rtnMessage>" + message + "</rtnMessage>";
        }
    }
}
