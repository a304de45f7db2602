// Stand-in for the long-term archive's web service (the Teamcenter Enterprise http connector) that
// LongTermArchivement_2014_02 calls in LTIngestTC and LTRetrieveTC with a GET of
// <-TC_ENT_WEB_CONNECTION><-HTTP_REQUEST_BASE_STRG(_RETRIEVE)><item revision puid>.
//   LtArchiveService -Url http://127.0.0.1:<port>/<path>/ -Ingest_DP <dir> -Retrieval_DP <dir> -Store_DP <dir>
// A request whose path or query names "retrieve" is a retrieval, any other request an ingest; the puid is the
// text after the last '=' or '/' of the request.
//   Ingest:    takes every file of <Ingest_DP>/<puid> into the archive store <Store_DP>/<puid> (the upload folder
//              is left empty, as the archive leaves it) and answers <div>Passed</div>. Without an upload folder
//              or files in it, it answers <div>Failed</div><pre>404:no files to ingest for <puid></pre>.
//   Retrieval: copies the archived files of <puid> into <Retrieval_DP>/<puid> and answers <div>Passed</div>, or
//              <div>Failed</div><pre>404:<puid> is not archived</pre>.
// It prints "Listening on <url>" once it accepts requests and runs until it is stopped.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LtArchiveService
{
    public static class Program
    {
        static string Ingest_DP, Retrieval_DP, Store_DP;

        public static int Main(string[] args)
        {
            string url = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i].ToUpperInvariant())
                {
                    case "-URL": url = args[i + 1]; break;
                    case "-INGEST_DP": Ingest_DP = args[i + 1]; break;
                    case "-RETRIEVAL_DP": Retrieval_DP = args[i + 1]; break;
                    case "-STORE_DP": Store_DP = args[i + 1]; break;
                }
            }
            if (url == null || Ingest_DP == null || Retrieval_DP == null || Store_DP == null)
            {
                Console.Error.WriteLine("usage: LtArchiveService -Url <prefix> -Ingest_DP <dir> -Retrieval_DP <dir> -Store_DP <dir>");
                return 2;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            listener.Start();
            Console.WriteLine("Listening on " + url);
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string request = Uri.UnescapeDataString(context.Request.Url.PathAndQuery);
                string puid = request.Substring(Math.Max(request.LastIndexOf('='), request.LastIndexOf('/')) + 1);
                bool retrieve = request.IndexOf("retrieve", StringComparison.OrdinalIgnoreCase) >= 0;
                string error = retrieve ? Retrieve(puid) : Ingest(puid);
                Console.WriteLine((retrieve ? "Retrieve " : "Ingest ") + puid + ": " + (error ?? "Passed"));

                string body = "<html><body><div>" + (error == null ? "Passed" : "Failed") + "</div>"
                    + (error == null ? "" : "<pre>" + error + "</pre>") + "</body></html>";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/html";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Ingest(string puid)
        {
            string upload_DP = Path.Combine(Ingest_DP, puid);
            string[] files = Directory.Exists(upload_DP) ? Directory.GetFiles(upload_DP) : new string[0];
            if (puid.Length == 0 || files.Length == 0)
            {
                return "404:no files to ingest for " + puid;
            }
            string archive_DP = Directory.CreateDirectory(Path.Combine(Store_DP, puid)).FullName;
            foreach (string file in files)
            {
                string target = Path.Combine(archive_DP, Path.GetFileName(file));
                File.Copy(file, target, true);
                File.Delete(file);
            }
            return null;
        }

        static string Retrieve(string puid)
        {
            string archive_DP = Path.Combine(Store_DP, puid);
            string[] files = puid.Length > 0 && Directory.Exists(archive_DP) ? Directory.GetFiles(archive_DP) : new string[0];
            if (files.Length == 0)
            {
                return "404:" + puid + " is not archived";
            }
            string download_DP = Directory.CreateDirectory(Path.Combine(Retrieval_DP, puid)).FullName;
            foreach (string file in files)
            {
                File.Copy(file, Path.Combine(download_DP, Path.GetFileName(file)), true);
            }
            return null;
        }
    }
}
