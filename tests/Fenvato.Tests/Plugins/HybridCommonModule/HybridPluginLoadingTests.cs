using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Extensions;
using Fenvato.Tests.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Plugins.HybridCommonModule
{
    /// <summary>
    /// The hybrid common module (part 073) as the program loads it from its plug-ins folder. Its
    /// terminal entries (#EMBEDDED-BROWSER-ON and -OFF) answer in the terminal window, so they are
    /// not run here.
    /// </summary>
    public class HybridPluginLoadingTests
    {
        [Fact]
        public void The_module_in_the_plugins_folder_is_found_created_and_started_by_the_host()
        {
            string folder = SmartpointProgram.NewPluginsFolderWith("Fenvato.Smartpoint.HybridCommonModule.dll");
            var container = new HostContainerClass();

            // The module has a marketplace Id and no licence here.
            using (SmartpointProgram.MarketplaceOff())
            {
                container.LoadPlugins(folder);
            }

            HostPlugin plugin = SmartpointProgram.LoadedFrom(container, folder);
            Assert.Equal("Hybrid Common Module", plugin.Description);
            Assert.Equal("Smartpoint Desktop Team", plugin.Developer);
        }

        [Fact]
        public void Two_packages_under_one_access_token_are_cached_in_two_files()
        {
            const string token = "?sv=2020-08-04&sig=Ab/Cd";
            using (new DownloadCacheFolder())
            {
                string runtime, app;
                using (var cached = CachedFile.CreateOrGet("http://127.0.0.1/plugins/runtime.zip" + token, "1.0"))
                {
                    runtime = cached.Name;
                }
                using (var cached = CachedFile.CreateOrGet("http://127.0.0.1/plugins/app.zip" + token, "1.0"))
                {
                    app = cached.Name;
                }

                Assert.NotEqual(runtime, app);
            }
        }

        [Fact]
        public async Task A_resumed_download_whose_server_sends_the_whole_file_again_ends_with_the_whole_file()
        {
            const string endpoint = "http://127.0.0.1/plugins/runtime.zip";
            var package = new byte[20000];
            new Random(7).NextBytes(package);
            using (new DownloadCacheFolder())
            {
                using (var cached = CachedFile.CreateOrGet(endpoint, "1.0"))
                {
                    cached.Write(package, 0, 5000);
                }

                using (var client = new HttpClient(new WholeFileServer(package)))
                {
                    var result = await client.DownloadInMultipleChunks(endpoint, "1.0");

                    Assert.Equal(package, File.ReadAllBytes(result.Content));
                }
            }
        }

        /// <summary>
        /// The web plug-ins' download cache is under the roaming app-data folder, which on Linux
        /// follows XDG_CONFIG_HOME, pointed here at a fresh folder.
        /// </summary>
        private sealed class DownloadCacheFolder : IDisposable
        {
            private readonly string folder = Path.Combine(Path.GetTempPath(), "hybrid-cache-" + Guid.NewGuid().ToString("N"));
            private readonly string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

            internal DownloadCacheFolder()
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>Answers every request with the whole file, as a server that ignores Range.</summary>
        private sealed class WholeFileServer : HttpMessageHandler
        {
            private readonly byte[] file;

            internal WholeFileServer(byte[] file)
            {
                this.file = file;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // A network body cannot seek: the file is read through a (non-seekable) decoding stream.
                var body = new CryptoStream(new MemoryStream(Encoding.ASCII.GetBytes(Convert.ToBase64String(file))), new FromBase64Transform(), CryptoStreamMode.Read);
                var content = new StreamContent(body);
                content.Headers.ContentLength = file.Length;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = content });
            }
        }
    }
}
