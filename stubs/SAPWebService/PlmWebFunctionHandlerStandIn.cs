// Stand-in for the SAP PLM web service "plmservicefunction" (outside code: a service of an SAP system that
// can't be had here). It answers on 127.0.0.1 the way the job server's client proxy
// (DSC_SAPWebService.PlmWebFunctionHandlerService) talks to it: GET of the service address (the availability
// check) gives the service description, a SOAP POST of "execute" with a DSCData request (FUNCTION element,
// process attribute) gives the DSCData answer. It does the service's part from its input for the document
// existence check (addplm.proc.service.PlmServiceFunctionDocExistsCheck) against the documents it is given
// (SAP key and check-in date). Given a document store (a folder holding each document's original file in a
// sub-folder named after its SAP key, and "<SAP key>.lock" while it is checked out with status), it also serves
// the check-out (the file and its DIS info folder "<name>,<ext>" with "<name>.di" copied into CHECKOUTDIR, locked
// when CHECKOUT_SET is X), the check-in (FILENAME back into the store, check-in date now, lock removed) and the
// cancel of a check-out (lock removed); a document it cannot serve gets a row in OBJECT_MESSAGES. Any other
// process is answered with an error in PROCESS_MESSAGES.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs.SAPWebService
{
    public sealed class PlmWebFunctionHandlerStandIn : IDisposable
    {
        private const string ServiceNamespace = "http://service.proc.addplm/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread serveThread;
        private readonly Dictionary<string, DateTime> documents;
        private readonly string documentStore_DP;

        /// <param name="port_p">port on 127.0.0.1</param>
        /// <param name="documents_p">the documents the SAP system holds: SAP key and check-in date</param>
        public PlmWebFunctionHandlerStandIn(int port_p, IDictionary<string, DateTime> documents_p)
        {
            documents = new Dictionary<string, DateTime>(documents_p, StringComparer.OrdinalIgnoreCase);
            Url = string.Format("http://127.0.0.1:{0}/plmservicefunction?wsdl", port_p);
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port_p));
            listener.Start();
            serveThread = new Thread(Serve) { IsBackground = true };
            serveThread.Start();
        }

        /// <param name="documentStore_DP_p">the folder of the documents' files: "&lt;SAP key&gt;/&lt;file&gt;"</param>
        public PlmWebFunctionHandlerStandIn(int port_p, IDictionary<string, DateTime> documents_p, string documentStore_DP_p)
            : this(port_p, documents_p)
        {
            documentStore_DP = documentStore_DP_p;
        }

        /// <summary>
        /// The service address, as the site's SAP settings name it.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// The DSCData requests received, in order.
        /// </summary>
        public List<string> Requests { get; } = new List<string>();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try
                {
                    if (context.Request.HttpMethod == "GET")
                        Reply(context, "text/xml", string.Format("<definitions xmlns=\"http://schemas.xmlsoap.org/wsdl/\" targetNamespace=\"{0}\" name=\"PlmWebFunctionHandlerService\"/>", ServiceNamespace));
                    else
                        Reply(context, "text/xml; charset=utf-8", Execute(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()));
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private static void Reply(HttpListenerContext context_p, string contentType_p, string body_p)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body_p);
            context_p.Response.ContentType = contentType_p;
            context_p.Response.ContentLength64 = bytes.Length;
            context_p.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context_p.Response.Close();
        }

        private string Execute(string soapRequest_p)
        {
            XNamespace soap = SoapNamespace;
            XNamespace service = ServiceNamespace;
            string request = XDocument.Parse(soapRequest_p).Descendants(service + "execute").Single().Element("arg0").Value;
            lock (Requests) Requests.Add(request);

            XElement function = XDocument.Parse(request).Root;
            string process = (string)function.Attribute("process");
            var answer = new XElement("FUNCTION", new XAttribute("process", process), new XAttribute("version", (string)function.Attribute("version") ?? "1"),
                new XElement("PARAMETERS"), new XElement("TABLES"));

            if (process == "addplm.proc.service.PlmServiceFunctionDocExistsCheck")
            {
                List<string> keys = TableRows(function, "DOCUMENTS").Select(row => row[0]).ToList();
                answer.Element("TABLES").Add(Table("DOCUMENT_EXISTENCE", new[] { "SAPKEY", "EXISTS" },
                    keys.Select(key => new[] { key, documents.ContainsKey(key) ? "X" : "" })));
                if (Parameter(function, "GET_CHECKINDATES") == "X")
                    answer.Element("TABLES").Add(Table("CHECKINDATES", new[] { "SAPKEY", "CHECKINDATE" },
                        keys.Where(documents.ContainsKey).Select(key => new[] { key, documents[key].ToString("yyyyMMddHHmmss") })));
                answer.Element("TABLES").Add(Table("PROCESS_MESSAGES", new[] { "MESSAGE_TYPE", "MESSAGE_KEY", "MESSAGE" },
                    new[] { new[] { "S", "DSC000", string.Format("{0} documents checked", keys.Count) } }));
            }
            else if (documentStore_DP != null && process == "addplm.proc.service.PlmServiceFunctionDocCheckout")
            {
                var checkedOut = new List<string[]>();
                var messages = new List<string[]>();
                foreach (string[] row in TableRows(function, "DOCUMENTS_CHECKOUT"))
                {
                    string file = DocumentFile(row[0]);
                    if (file == null)
                        messages.Add(new[] { row[0], "E", "DSC010", "document not found" });
                    else if (Parameter(function, "CHECKOUT_SET") == "X" && File.Exists(LockFile(row[0])))
                        messages.Add(new[] { row[0], "E", "DSC011", "document is checked out: " + File.ReadAllText(LockFile(row[0])) });
                    else
                    {
                        string checkOut_DPNE = Path.Combine(row[1], Path.GetFileName(file));
                        Directory.CreateDirectory(row[1]);
                        File.Copy(file, checkOut_DPNE, true);
                        string name = Path.GetFileNameWithoutExtension(file);
                        string di_DP = Directory.CreateDirectory(Path.Combine(row[1], name + "," + Path.GetExtension(file).TrimStart('.'))).FullName;
                        File.WriteAllText(Path.Combine(di_DP, name + ".di"), string.Format("SAPKEY={0}\nFILENAME={1}\nCHECKINDATE={2:yyyyMMddHHmmss}\n", row[0], Path.GetFileName(file), documents[row[0]]));
                        if (Parameter(function, "CHECKOUT_SET") == "X")
                            File.WriteAllText(LockFile(row[0]), row[1]);
                        checkedOut.Add(new[] { row[0], checkOut_DPNE, "" });
                    }
                }
                answer.Element("TABLES").Add(Table("DOCUMENTS_CHECKOUT_INFO", new[] { "SAPKEY", "CHECKOUTPATH", "ATTRIBUTE_FILE" }, checkedOut));
                if (messages.Count > 0)
                    answer.Element("TABLES").Add(Table("OBJECT_MESSAGES", new[] { "SAPKEY", "MESSAGE_TYPE", "MESSAGE_KEY", "MESSAGE" }, messages));
            }
            else if (documentStore_DP != null && process == "addplm.proc.service.PlmServiceFunctionDocCheckin")
            {
                var messages = new List<string[]>();
                foreach (string[] row in TableRows(function, "DOCUMENTS_CHECKIN"))
                {
                    string file = DocumentFile(row[0]);
                    if (file == null)
                        messages.Add(new[] { row[0], "E", "DSC010", "document not found" });
                    else if (!File.Exists(row[1]))
                        messages.Add(new[] { row[0], "E", "DSC020", "file not found: " + row[1] });
                    else
                    {
                        File.Delete(file);
                        File.Copy(row[1], Path.Combine(Path.GetDirectoryName(file), Path.GetFileName(row[1])));
                        documents[row[0]] = DateTime.Now;
                        File.Delete(LockFile(row[0]));
                    }
                }
                if (messages.Count > 0)
                    answer.Element("TABLES").Add(Table("OBJECT_MESSAGES", new[] { "SAPKEY", "MESSAGE_TYPE", "MESSAGE_KEY", "MESSAGE" }, messages));
            }
            else if (documentStore_DP != null && process == "addplm.proc.service.PlmServiceFunctionDocCheckoutCancel")
            {
                var messages = new List<string[]>();
                foreach (string[] row in TableRows(function, "DOCUMENTS"))
                {
                    if (!documents.ContainsKey(row[0]))
                        messages.Add(new[] { row[0], "E", "DSC010", "document not found" });
                    else
                        File.Delete(LockFile(row[0]));
                }
                if (messages.Count > 0)
                    answer.Element("TABLES").Add(Table("OBJECT_MESSAGES", new[] { "SAPKEY", "MESSAGE_TYPE", "MESSAGE_KEY", "MESSAGE" }, messages));
            }
            else
            {
                answer.Element("TABLES").Add(Table("PROCESS_MESSAGES", new[] { "MESSAGE_TYPE", "MESSAGE_KEY", "MESSAGE" },
                    new[] { new[] { "E", "DSC001", "process not served: " + process } }));
            }

            return new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", SoapNamespace),
                new XElement(soap + "Body", new XElement(service + "executeResponse", new XAttribute(XNamespace.Xmlns + "ns2", ServiceNamespace),
                    new XElement("return", answer.ToString(SaveOptions.DisableFormatting)))))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The document's file in the store, null for a document SAP does not hold.
        /// </summary>
        private string DocumentFile(string sapKey_p)
        {
            string document_DP = Path.Combine(documentStore_DP, sapKey_p);
            if (!documents.ContainsKey(sapKey_p) || !Directory.Exists(document_DP)) return null;
            return Directory.GetFiles(document_DP).FirstOrDefault();
        }

        private string LockFile(string sapKey_p)
        {
            return Path.Combine(documentStore_DP, sapKey_p + ".lock");
        }

        private static string Parameter(XElement function_p, string name_p)
        {
            return function_p.Elements("PARAMETERS").Elements("PARAMETER")
                .Where(p => (string)p.Element("NAME") == name_p).Select(p => (string)p.Element("VALUE")).FirstOrDefault();
        }

        private static IEnumerable<string[]> TableRows(XElement function_p, string tableName_p)
        {
            XElement table = function_p.Elements("TABLES").Elements("TABLE").FirstOrDefault(t => (string)t.Element("NAME") == tableName_p);
            if (table == null) yield break;
            foreach (XElement row in table.Elements("ROWS").Elements("ROW"))
                yield return row.Elements("VALUE").OrderBy(v => (int)v.Attribute("idx")).Select(v => v.Value).ToArray();
        }

        private static XElement Table(string name_p, string[] header_p, IEnumerable<string[]> rows_p)
        {
            return new XElement("TABLE", new XElement("NAME", name_p),
                new XElement("HEADER", header_p.Select((h, i) => new XElement("NAME", new XAttribute("idx", i), h))),
                new XElement("ROWS", rows_p.Select(r => new XElement("ROW", r.Select((v, i) => new XElement("VALUE", new XAttribute("idx", i), v))))));
        }

        public void Dispose()
        {
            listener.Close();
            serveThread.Join(2000);
        }
    }
}
