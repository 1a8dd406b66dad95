// Stand-in for the Application Insights ingestion service, which is not rebuilt. It answers on
// loopback the track call of the telemetry channel: it takes the posted items (JSON, one item a
// line, gzip-compressed when the request says so), keeps them, and answers with the count of items
// received and accepted. Items without an instrumentation key are refused (answered as errors).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ApplicationInsightsService
{
    public sealed class TrackServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public TrackServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }

        /// <summary>The address of the track call, as the channel's endpoint setting takes it.</summary>
        public string TrackEndpoint => $"http://127.0.0.1:{Port}/v2/track";

        /// <summary>Each accepted telemetry item, as sent.</summary>
        public List<JObject> Items { get; } = new List<JObject>();

        /// <summary>The accepted items of one kind ("Event", "Exception", "PageView", ...).</summary>
        public List<JObject> ItemsOf(string baseType)
        {
            lock (Items)
            {
                return Items.Where(i => (string)i["data"]?["baseType"] == baseType + "Data").ToList();
            }
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch
                {
                    return;
                }

                Stream input = context.Request.InputStream;
                if (string.Equals(context.Request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                {
                    input = new GZipStream(input, CompressionMode.Decompress);
                }

                string body;
                using (var reader = new StreamReader(input, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var answer = new JObject();
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/v2/track", StringComparison.OrdinalIgnoreCase))
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    var lines = body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    var errors = new JArray();
                    var accepted = 0;
                    for (var index = 0; index < lines.Length; index++)
                    {
                        var item = JObject.Parse(lines[index]);
                        if (string.IsNullOrEmpty((string)item["iKey"]))
                        {
                            errors.Add(new JObject { ["index"] = index, ["statusCode"] = 400, ["message"] = "Invalid instrumentation key" });
                            continue;
                        }

                        lock (Items)
                        {
                            Items.Add(item);
                        }

                        accepted++;
                    }

                    answer["itemsReceived"] = lines.Length;
                    answer["itemsAccepted"] = accepted;
                    answer["errors"] = errors;
                    context.Response.StatusCode = errors.Count == 0 ? 200 : 206;
                }

                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
