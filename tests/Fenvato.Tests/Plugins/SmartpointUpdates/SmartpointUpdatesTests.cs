using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Marketplace.Services.Interface.Authentication;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates;
using Fenvato.Smartpoint.Plugins.SmartpointUpdates.Helpers;
using Xunit;

namespace Fenvato.Tests.Plugins.SmartpointUpdates
{
    /// <summary>
    /// The Smartpoint updates plug-in asks the updates service for the incremental updates of the
    /// workstation; a stand-in on loopback answers from the request it gets.
    /// </summary>
    public class SmartpointUpdatesTests : IDisposable
    {
        /// <summary>
        /// A new GUID gives each test instance its own folder, so parallel or leftover runs do not
        /// collide.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "spupdates-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor changes the current directory, so Dispose can put it
        /// back.
        /// </summary>
        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly HttpListener listener;
        /// <summary>
        /// Written by the listener thread and read by the test, so all access goes through a lock
        /// on the list.
        /// </summary>
        private readonly List<HttpListenerRequest> requests = new List<HttpListenerRequest>();
        private readonly string baseUri;

        public SmartpointUpdatesTests()
        {
            // Loopback.Listen returns the base address that the config entries are built from.
            listener = Loopback.Listen("/", out baseUri);
            // A background thread does not keep the test process alive if the listener loop is
            // still waiting.
            new Thread(Serve) { IsBackground = true }.Start();

            // The plug-in reads its addresses from SmartpointUpdates.config in the program's folder.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "SmartpointUpdates.config"),
                "<configuration>" +
                "<SmartpointUpdatesRequestBaseUri url=\"" + baseUri + "api/updates/\" />" +
                "<SmartpointUpdatesPackagesUri url=\"" + baseUri + "packages/\" />" +
                "<GetMarketplaceStatusUri url=\"" + baseUri + "api/status\" />" +
                "</configuration>");
            // The current directory is process-wide, so it must be restored in Dispose.
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            listener.Close();
            // A folder still in use is left behind rather than failing the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void Update_query_names_the_workstation_and_reads_the_updates_the_service_lists()
        {
            // The host container loads the plug-in from its plug-ins folder and starts it.
            string plugins = Path.Combine(folder, "Plugins");
            Directory.CreateDirectory(plugins);
            // The plug-ins folder holds a copy of the plug-in assembly, so the container loads it
            // like an installed plug-in.
            File.Copy(typeof(Plugin).Assembly.Location, Path.Combine(plugins, Path.GetFileName(typeof(Plugin).Assembly.Location)));
            // The plug-in has a marketplace Id and no licence here.
            using (Fenvato.Tests.Smartpoint.SmartpointProgram.MarketplaceOff())
            {
                Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.LoadPlugins(plugins);
            }
            Assert.Contains(Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.Plugins, p => p.GetType() == typeof(Plugin));

            var request = new SmartpointIncrementalUpdateRequest
            {
                SmartpointUserInfo = new SmartpointUserInfo { SignOn = "65-66", ClientId = "CL1", Pcc = "7ZQ1", CountryCode = "US", CityCode = "DEN", GdsName = "Apollo" },
                SmartpointCurrentVersion = new Version(8, 1, 2, 0),
                GallaDorductGuid = new Guid("0F1E2D3C-4B5A-6978-8796-A5B4C3D2E1F0")
            };

            SmartpointIncrementalUpdateResponse response = GetSmartpointUpdateAccess.GetUpdatesWebClient(request.ToRequestString());

            // Starting the plug-in also asks the marketplace status; the update query is the other.
            HttpListenerRequest sent = Requests().Single(r => r.Url.AbsolutePath.StartsWith("/api/updates/"));
            // The GUID is written in lowercase, and the version is written with all four parts.
            Assert.Equal("/api/updates/0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0/8.1.2.0", sent.Url.AbsolutePath);
            Assert.Equal("7ZQ1", sent.QueryString["pcc"]);
            Assert.Equal("CL1", sent.QueryString["clientId"]);
            Assert.StartsWith("Basic ", sent.Headers["Authorization"]);

            // The service writes its field names with a leading underscore; the plug-in reads them
            // without it.
            IncrementalUpdatePackageInfo update = response.IncrementalUpdatesList.Single();
            Assert.Equal(new Version(8, 1, 3, 0), update.Version);
            Assert.Equal(2, update.OrderIndex);
            Assert.Equal(new Guid("11111111-2222-3333-4444-555555555555"), update.Guid);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener in Dispose makes GetContext throw, which ends the loop.
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }

                lock (requests)
                {
                    requests.Add(context.Request);
                }

                // Any other request, such as the status query made when the plug-in starts, gets a
                // JSON string true.
                string body = "\"true\"";
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                // api/updates/{guid}/{version} splits into four parts, with the version last.
                if (path.Length == 4 && path[1] == "updates")
                {
                    // One update: the version after the one the request names.
                    var current = new Version(path[3]);
                    var next = new Version(current.Major, current.Minor, current.Build + 1, current.Revision);
                    body = "{\"_IncrementalUpdatesList\":[{\"_Guid\":\"11111111-2222-3333-4444-555555555555\",\"_Version\":\"" + next + "\",\"_OrderIndex\":2}]}";
                }

                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private List<HttpListenerRequest> Requests()
        {
            lock (requests)
            {
                // Returns a copy taken under the lock, so the test can enumerate it while the
                // listener thread keeps adding.
                return requests.ToList();
            }
        }
    }
}
