// Stand-in for the Azure table storage service that the SDK reflector (parts 134, 135) reports
// to: a loopback HTTP server that keeps its tables in memory and answers the table REST calls of
// the WindowsAzure.Storage client in the service's JSON shape (create table, table exists,
// insert, insert-or-replace, query a whole table, and entity group transactions ($batch)).
// Every answer is built from the request it gets and the entities written before; request
// signatures are not checked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace AzureTableService
{
    public sealed class AzureTableServiceStandIn : IDisposable
    {
        public const string AccountName = "devstoreaccount1";
        // The well-known key of the local development storage account (the client signs with it).
        private const string AccountKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
        private const string JsonContentType = "application/json;odata=minimalmetadata;streaming=true;charset=utf-8";
        private static readonly Regex EntityAddress = new Regex(@"^(?<table>[^(/]+)\(PartitionKey='(?<pk>(?:[^']|'')*)',RowKey='(?<rk>(?:[^']|'')*)'\)$");

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Dictionary<string, JObject>> tables =
            new Dictionary<string, Dictionary<string, JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly object gate = new object();
        private readonly Thread thread;

        public AzureTableServiceStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get; }

        /// <summary>A storage connection string that points a client at this stand-in.</summary>
        public string ConnectionString =>
            $"DefaultEndpointsProtocol=http;AccountName={AccountName};AccountKey={AccountKey};TableEndpoint=http://127.0.0.1:{Port}/{AccountName};";

        /// <summary>The entities a table holds now (its JSON properties), or none when it does not exist.</summary>
        public IList<JObject> Entities(string table)
        {
            lock (gate)
            {
                return tables.TryGetValue(table, out var rows) ? rows.Values.Select(r => (JObject)r.DeepClone()).ToList() : new List<JObject>();
            }
        }

        public bool HasTable(string table)
        {
            lock (gate)
            {
                return tables.ContainsKey(table);
            }
        }

        public void Dispose()
        {
            try { listener.Stop(); } catch (ObjectDisposedException) { }
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }
                try { Answer(context); }
                catch (Exception e) { Send(context.Response, Reply.Error(500, "InternalError", e.Message)); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var resource = Resource(request.Url.AbsolutePath);
            if (resource == "$batch" && request.HttpMethod == "POST")
            {
                SendBatch(context.Response, request.ContentType, body);
                return;
            }

            Send(context.Response, Execute(request.HttpMethod, resource, request.Url.Query, body, request.Headers["Prefer"]));
        }

        /// <summary>The path after the account name, unescaped: "Tables", "t()", "t(PartitionKey='p',RowKey='r')".</summary>
        private static string Resource(string absolutePath)
        {
            var path = Uri.UnescapeDataString(absolutePath).TrimStart('/');
            var slash = path.IndexOf('/');
            return slash < 0 ? string.Empty : path.Substring(slash + 1);
        }

        private Reply Execute(string method, string resource, string query, string body, string prefer)
        {
            // "t()" and "t" both name the table t.
            if (resource.EndsWith("()"))
                resource = resource.Substring(0, resource.Length - 2);
            lock (gate)
            {
                // Any table name is accepted here, whereas Azure table storage refuses a name that
                // is not 3 to 63 letters and digits starting with a letter, answering 400.
                if (resource == "Tables" && method == "POST")
                {
                    var name = (string)JObject.Parse(body)["TableName"];
                    if (tables.ContainsKey(name))
                        return Reply.Error(409, "TableAlreadyExists", "The table specified already exists.");
                    tables[name] = new Dictionary<string, JObject>();
                    return Written(prefer, new JObject { ["odata.metadata"] = Metadata("Tables/@Element"), ["TableName"] = name }, null);
                }

                var tableAddress = Regex.Match(resource, @"^Tables\('(?<name>(?:[^']|'')*)'\)$");
                if (tableAddress.Success && method == "GET")
                {
                    var name = tableAddress.Groups["name"].Value.Replace("''", "'");
                    return tables.ContainsKey(name)
                        ? Reply.Json(200, new JObject { ["odata.metadata"] = Metadata("Tables/@Element"), ["TableName"] = name })
                        : Reply.Error(404, "ResourceNotFound", "The specified resource does not exist.");
                }

                var entityAddress = EntityAddress.Match(resource);
                // A PUT always stores the entity here, and If-Match is never read. An update of a
                // missing entity therefore creates it, and a stale etag is never refused. Azure
                // table storage treats a PUT with If-Match as an update, answering 404 for a
                // missing entity and 412 for a mismatched etag.
                if (entityAddress.Success && method == "PUT")
                {
                    var table = entityAddress.Groups["table"].Value;
                    if (!tables.TryGetValue(table, out var rows))
                        return Reply.Error(404, "TableNotFound", "The table specified does not exist.");
                    var entity = JObject.Parse(body);
                    entity["PartitionKey"] = entityAddress.Groups["pk"].Value.Replace("''", "'");
                    entity["RowKey"] = entityAddress.Groups["rk"].Value.Replace("''", "'");
                    return Written("return-no-content", null, Store(rows, entity));
                }

                var tableName = resource;
                // An entity address sent with DELETE, MERGE or PATCH also ends up here, because
                // the address holds '(', and is refused with 400. Azure table storage deletes or
                // merges that entity instead.
                if (tableName.Length == 0 || tableName.IndexOfAny(new[] { '(', '/', '$' }) >= 0)
                    return Reply.Error(400, "InvalidUri", "The requested URI does not represent any resource on the server.");
                if (!tables.TryGetValue(tableName, out var tableRows))
                    return Reply.Error(404, "TableNotFound", "The table specified does not exist.");

                if (method == "POST")
                {
                    var entity = JObject.Parse(body);
                    if (tableRows.ContainsKey(Key(entity)))
                        return Reply.Error(409, "EntityAlreadyExists", "The specified entity already exists.");
                    var etag = Store(tableRows, entity);
                    var echoed = (JObject)entity.DeepClone();
                    echoed.AddFirst(new JProperty("odata.metadata", Metadata(tableName + "/@Element")));
                    return Written(prefer, echoed, etag);
                }

                if (method == "GET")
                {
                    if (query.IndexOf("$filter", StringComparison.OrdinalIgnoreCase) >= 0)
                        return Reply.Error(501, "NotImplemented", "Filtered queries are not answered by this stand-in.");
                    // Query options such as $top and $select are ignored here, and the whole table
                    // comes back in one response. Azure table storage applies those options and
                    // returns at most 1000 entities per response, with continuation headers for
                    // the rest.
                    var value = new JArray(tableRows.Values.Select(r => (JObject)r.DeepClone()));
                    return Reply.Json(200, new JObject { ["odata.metadata"] = Metadata(tableName), ["value"] = value });
                }

                return Reply.Error(405, "UnsupportedHttpVerb", "The resource doesn't support the specified HTTP verb.");
            }
        }

        /// <summary>Keeps the entity with a fresh timestamp and etag; returns the etag.</summary>
        private static string Store(Dictionary<string, JObject> rows, JObject entity)
        {
            var now = DateTime.UtcNow;
            var etag = "W/\"datetime'" + Uri.EscapeDataString(now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture)) + "'\"";
            entity.Remove("odata.etag");
            entity.Remove("Timestamp");
            entity.Remove("Timestamp@odata.type");
            entity.AddFirst(new JProperty("odata.etag", etag));
            entity["Timestamp"] = now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", CultureInfo.InvariantCulture);
            rows[Key(entity)] = entity;
            return etag;
        }

        private static string Key(JObject entity) => (string)entity["PartitionKey"] + "\u0000" + (string)entity["RowKey"];

        private string Metadata(string what) => $"http://127.0.0.1:{Port}/{AccountName}/$metadata#{what}";

        private static Reply Written(string prefer, JObject content, string etag)
        {
            var reply = prefer != null && prefer.Contains("return-no-content") || content == null
                ? new Reply { Status = 204 }
                : Reply.Json(201, content);
            reply.ETag = etag;
            return reply;
        }

        /// <summary>
        /// An entity group transaction: a multipart/mixed body holding one changeset of requests
        /// in the HTTP message form; every request is answered in one changeset response.
        /// </summary>
        private void SendBatch(HttpListenerResponse response, string contentType, string body)
        {
            body = body.Replace("\r\n", "\n");
            var changesetBoundary = Regex.Match(body, @"boundary=(changeset_[^\s;]+)").Groups[1].Value;
            var answers = new List<Reply>();
            foreach (var part in body.Split(new[] { "--" + changesetBoundary }, StringSplitOptions.None).Skip(1))
            {
                if (part.StartsWith("--"))
                    break;
                var message = part.Substring(part.IndexOf("\n\n", StringComparison.Ordinal) + 2);
                var headEnd = message.IndexOf("\n\n", StringComparison.Ordinal);
                var head = message.Substring(0, headEnd).Split('\n');
                var content = message.Substring(headEnd + 2).Trim();
                var requestLine = head[0].Split(' ');
                var prefer = head.Skip(1).Where(h => h.StartsWith("Prefer:", StringComparison.OrdinalIgnoreCase))
                    .Select(h => h.Substring(7).Trim()).FirstOrDefault();
                var url = new Uri(requestLine[1]);
                var answer = Execute(requestLine[0], Resource(url.AbsolutePath), url.Query, content, prefer);
                // Operations before the failing one have already been stored by Execute and stay
                // stored. An entity group transaction in Azure table storage is atomic instead.
                // This stub also never checks that all entities share one partition key or that
                // the changeset holds at most 100 operations.
                if (answer.Status >= 400)
                {
                    // A failing operation fails the whole changeset: its error alone is returned,
                    // its message led by the operation's index.
                    answer.Body["odata.error"]["message"]["value"] = answers.Count + ":" + answer.Body["odata.error"]["message"]["value"];
                    answers = new List<Reply> { answer };
                    break;
                }
                answers.Add(answer);
            }

            var batch = "batchresponse_" + Guid.NewGuid();
            var changeset = "changesetresponse_" + Guid.NewGuid();
            var text = new StringBuilder();
            text.Append("--").Append(batch).Append("\r\n")
                .Append("Content-Type: multipart/mixed; boundary=").Append(changeset).Append("\r\n\r\n");
            foreach (var answer in answers)
            {
                text.Append("--").Append(changeset).Append("\r\n")
                    .Append("Content-Type: application/http\r\nContent-Transfer-Encoding: binary\r\n\r\n")
                    .Append("HTTP/1.1 ").Append(answer.Status).Append(' ').Append(StatusText(answer.Status)).Append("\r\n")
                    .Append("X-Content-Type-Options: nosniff\r\nCache-Control: no-cache\r\nDataServiceVersion: 3.0;\r\n");
                if (answer.ETag != null)
                    text.Append("ETag: ").Append(answer.ETag).Append("\r\n");
                if (answer.Body != null)
                    text.Append("Content-Type: ").Append(JsonContentType).Append("\r\n\r\n").Append(answer.Body.ToString(Newtonsoft.Json.Formatting.None)).Append("\r\n");
                else
                    text.Append("\r\n");
            }
            text.Append("--").Append(changeset).Append("--\r\n")
                .Append("--").Append(batch).Append("--\r\n");

            var bytes = Encoding.UTF8.GetBytes(text.ToString());
            response.StatusCode = 202;
            response.ContentType = "multipart/mixed; boundary=" + batch;
            response.Headers["DataServiceVersion"] = "1.0;";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void Send(HttpListenerResponse response, Reply reply)
        {
            response.StatusCode = reply.Status;
            response.Headers["DataServiceVersion"] = "3.0;";
            if (reply.ETag != null)
                response.Headers["ETag"] = reply.ETag;
            if (reply.Status == 204)
                response.Headers["Preference-Applied"] = "return-no-content";
            var bytes = reply.Body == null ? new byte[0] : Encoding.UTF8.GetBytes(reply.Body.ToString(Newtonsoft.Json.Formatting.None));
            if (reply.Body != null)
                response.ContentType = JsonContentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static string StatusText(int status)
        {
            switch (status)
            {
                case 201: return "Created";
                case 204: return "No Content";
                case 400: return "Bad Request";
                case 404: return "Not Found";
                case 405: return "Method Not Allowed";
                case 409: return "Conflict";
                case 501: return "Not Implemented";
                default: return "OK";
            }
        }

        private sealed class Reply
        {
            public int Status;
            public JObject Body;
            public string ETag;

            public static Reply Json(int status, JObject body) => new Reply { Status = status, Body = body };

            public static Reply Error(int status, string code, string message) => Json(status, new JObject
            {
                ["odata.error"] = new JObject
                {
                    ["code"] = code,
                    ["message"] = new JObject
                    {
                        ["lang"] = "en-US",
                        // The service's messages carry the request id and time on lines of their own.
                        ["value"] = message + "\nRequestId:" + Guid.NewGuid() + "\nTime:" + DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture)
                    }
                }
            });
        }
    }
}
