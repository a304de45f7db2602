// Stand-in for the Elasticsearch server that JobSettingsRetriever and CallServiceElastic search through NEST. It
// listens on http://127.0.0.1:<port>/ (port given, or 0 for a free one), prints "port <n>" on its first output line
// and holds in memory the documents it is sent, until it is ended. It answers what NEST sends for these calls:
//   GET /                            the server's name and version, with the X-Elastic-Product header NEST checks
//   PUT|POST /<index>/_doc[/<id>]    stores the document (a new id when none is given)
//   GET|POST /<index>/_search        {"query": {"match"|"term": {<field>: ...}}, "size": n}: the stored documents
//                                    of the index that match, at most n (10 when not given)
// A match compares the words of the query with the words of the field, in lower case; a term compares its value
// with the field's words, or with its whole value when the field ends in ".keyword". A search of an index that
// holds no documents answers 404 (index_not_found_exception).
//   ElasticsearchServer.exe [port, default 0]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ElasticsearchServer
{
    internal static class Program
    {
        private static readonly Dictionary<string, List<KeyValuePair<string, JObject>>> Indexes =
            new Dictionary<string, List<KeyValuePair<string, JObject>>>();

        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("port " + port);
            Console.Out.Flush();
            while (true)
            {
                var context = listener.GetContext();
                int status;
                JObject answer;
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    answer = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, body, out status);
                }
                catch (Exception ex)
                {
                    status = 400;
                    answer = Error("parsing_exception", ex.Message, status);
                }

                var bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=UTF-8";
                context.Response.AddHeader("X-Elastic-Product", "Elasticsearch");
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static JObject Answer(string method, string path, string body, out int status)
        {
            status = 200;
            var parts = path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            if (parts[0] == "")
                return new JObject
                {
                    ["name"] = "stand-in",
                    ["cluster_name"] = "stand-in",
                    ["version"] = new JObject {["number"] = "7.17.5", ["build_flavor"] = "default"},
                    ["tagline"] = "You Know, for Search"
                };

            if (parts.Length >= 2 && parts[1] == "_doc" && (method == "PUT" || method == "POST"))
            {
                List<KeyValuePair<string, JObject>> docs;
                if (!Indexes.TryGetValue(parts[0], out docs))
                    Indexes[parts[0]] = docs = new List<KeyValuePair<string, JObject>>();
                var id = parts.Length > 2 ? parts[2] : Guid.NewGuid().ToString("N");
                var replaced = docs.RemoveAll(d => d.Key == id) > 0;
                docs.Add(new KeyValuePair<string, JObject>(id, JObject.Parse(body)));
                status = replaced ? 200 : 201;
                return new JObject
                {
                    ["_index"] = parts[0], ["_type"] = "_doc", ["_id"] = id, ["_version"] = 1,
                    ["result"] = replaced ? "updated" : "created",
                    ["_shards"] = new JObject {["total"] = 1, ["successful"] = 1, ["failed"] = 0},
                    ["_seq_no"] = docs.Count - 1, ["_primary_term"] = 1
                };
            }

            if (parts.Length == 2 && parts[1] == "_search")
            {
                List<KeyValuePair<string, JObject>> docs;
                if (!Indexes.TryGetValue(parts[0], out docs))
                {
                    status = 404;
                    return Error("index_not_found_exception", "no such index [" + parts[0] + "]", status);
                }

                var search = body.Trim().Length == 0 ? new JObject() : JObject.Parse(body);
                var size = (int?) search["size"] ?? 10;
                var query = (JObject) search["query"];
                var hits = docs.Where(d => query == null || Matches(query, d.Value)).Take(size)
                    .Select(d => new JObject
                    {
                        ["_index"] = parts[0], ["_type"] = "_doc", ["_id"] = d.Key, ["_score"] = 1.0,
                        ["_source"] = d.Value
                    }).ToList();
                return new JObject
                {
                    ["took"] = 0, ["timed_out"] = false,
                    ["_shards"] = new JObject {["total"] = 1, ["successful"] = 1, ["skipped"] = 0, ["failed"] = 0},
                    ["hits"] = new JObject
                    {
                        ["total"] = new JObject {["value"] = hits.Count, ["relation"] = "eq"},
                        ["max_score"] = hits.Count > 0 ? (JToken) 1.0 : JValue.CreateNull(),
                        ["hits"] = new JArray(hits)
                    }
                };
            }

            status = 400;
            return Error("illegal_argument_exception", "not supported: " + method + " " + path, status);
        }

        /// <summary>
        /// A match or term query on one field: {"match": {"f": {"query": "v"}}}, {"term": {"f": {"value": "v"}}}
        /// or their short forms {"f": "v"}.
        /// </summary>
        private static bool Matches(JObject query, JObject doc)
        {
            var clause = query.Properties().Single();
            var onField = ((JObject) clause.Value).Properties().Single();
            var value = onField.Value is JObject
                ? (string) (onField.Value["query"] ?? onField.Value["value"])
                : (string) onField.Value;
            var field = onField.Name;
            var keyword = field.EndsWith(".keyword");
            if (keyword)
                field = field.Substring(0, field.Length - ".keyword".Length);
            var stored = doc.SelectToken(field);
            if (stored == null)
                return false;
            var storedValues = stored is JArray ? stored.Select(t => (string) t) : new[] {(string) stored};

            switch (clause.Name)
            {
                case "match":
                    var words = Words(value);
                    return storedValues.Any(s => Words(s).Intersect(words).Any());
                case "term":
                    return storedValues.Any(s => keyword ? s == value : Words(s).Contains(value));
                default:
                    throw new NotSupportedException("query [" + clause.Name + "] is not supported");
            }
        }

        private static string[] Words(string text)
        {
            return Regex.Split((text ?? "").ToLowerInvariant(), @"[^\p{L}\p{N}]+").Where(w => w.Length > 0).ToArray();
        }

        private static JObject Error(string type, string reason, int status)
        {
            return new JObject
            {
                ["error"] = new JObject
                {
                    ["root_cause"] = new JArray(new JObject {["type"] = type, ["reason"] = reason}),
                    ["type"] = type, ["reason"] = reason
                },
                ["status"] = status
            };
        }
    }
}
