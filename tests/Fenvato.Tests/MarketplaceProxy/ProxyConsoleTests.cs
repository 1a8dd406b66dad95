/*
 * Runs the marketplace proxy console program as a separate process from a temp bin folder,
 * together with the assemblies it references. A generated config points its package base URL at an
 * HttpListener in the test and its cache into the temp folder. The constructor collects standard
 * output into a locked buffer and waits for the ready line. Tests then download through the
 * proxy's download service on localhost:12345. They check the body the listener built from the
 * request path, that a repeated request is served from the proxy cache, and that a 404 gives a
 * communication fault and leaves no cache folder. Dispose kills the process if it is still
 * running, closes the listener and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Fenvato.Smartpoint.Marketplace.Core.Downloader;
using Xunit;

namespace Fenvato.Tests.MarketplaceProxy
{
    /// <summary>
    /// The marketplace proxy program (part 080) as it runs: started with its own configuration,
    /// it opens its services on localhost:12345, serves a client on this machine the package it
    /// fetches from the package server (a loopback stand-in the test starts) and exits on Enter.
    /// </summary>
    public class ProxyConsoleTests : IDisposable
    {
        private const string ExeName = "Fenvato.Marketplace.Proxy.ConsoleApp.exe";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "mpproxy-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener packageServer;
        /// <summary>
        /// Every path the listener received. It is guarded by its own lock because the listener
        /// thread and the tests both use it.
        /// </summary>
        private readonly List<string> packageRequests = new List<string>();
        /// <summary>
        /// Paths the listener answers with 404. It is guarded by the packageRequests lock.
        /// </summary>
        private readonly List<string> unknownPackages = new List<string>();
        /// <summary>
        /// Output arrives on a reader thread, so every read and write locks the builder.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();
        private readonly Process proxy;

        public ProxyConsoleTests()
        {
            string bin = Path.Combine(folder, "bin");
            Directory.CreateDirectory(bin);
            // The program runs from the bin copy so that it reads the config file written next to
            // it below.
            CopyWithDependencies(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExeName), bin);

            // packages is the URL prefix the listener serves; it becomes the proxy's
            // PackagesBaseUrl.
            packageServer = Loopback.Listen("/Package/", out string packages);
            // A background thread, so it never keeps the test process alive; it ends when Dispose
            // closes the listener.
            new Thread(ServePackages) { IsBackground = true }.Start();

            new XDocument(new XElement("configuration", new XElement("appSettings",
                Setting("PackagesBaseUrl", packages),
                Setting("ProxyCacheFolder", Path.Combine(folder, "cache"))))).Save(Path.Combine(bin, ExeName + ".config"));

            // On Mono the program is started through the mono runtime with its path quoted as the
            // argument.
            bool onMono = Type.GetType("Mono.Runtime") != null;
            proxy = Process.Start(new ProcessStartInfo
            {
                FileName = onMono ? "mono" : Path.Combine(bin, ExeName),
                Arguments = onMono ? "\"" + Path.Combine(bin, ExeName) + "\"" : string.Empty,
                WorkingDirectory = bin,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            // At end of stream e.Data is null, which appends only a line break.
            proxy.OutputDataReceived += (s, e) => { lock (output) { output.AppendLine(e.Data); } };
            proxy.BeginOutputReadLine();
            // Tests start only after the proxy reports ready; WaitForOutput fails if it exits or
            // takes over 30 seconds.
            WaitForOutput("Fenvato Marketplace Proxy is ready.");
        }

        public void Dispose()
        {
            // The first test makes the proxy exit on its own, so Kill is only called on a process
            // still running.
            if (!proxy.HasExited)
            {
                proxy.Kill();
            }

            packageServer.Close();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void A_client_on_this_machine_gets_the_package_through_the_proxy_which_exits_on_enter()
        {
            var guid = Guid.NewGuid();

            byte[] package = Download(guid, "1.2.0.0");

            Assert.Equal("zip of /Package/" + guid.ToString("D") + "/1.2.0.0", Encoding.ASCII.GetString(package));
            Assert.Contains("Proxy CallbackHome service is ready at http://localhost:12345/cbh", Output);
            Assert.Contains(" " + guid + " 1.2.0.0 OK", Output);

            proxy.StandardInput.WriteLine();
            // Each of its two services may wait out its close timeout (10 s) for a connection to end.
            Assert.True(proxy.WaitForExit(60000));
            Assert.Equal(0, proxy.ExitCode);
            Assert.Contains("Exiting...", Output);
            // Exactly one OK line for this GUID, so the download was logged once.
            Assert.Single(Regex.Matches(Output, guid + " 1.2.0.0 OK").Cast<Match>());
        }

        [Fact]
        public void A_package_asked_for_again_is_served_from_the_proxy_cache()
        {
            var guid = Guid.NewGuid();

            byte[] first = Download(guid, "2.0.0.0");
            byte[] second = Download(guid, "2.0.0.0");

            Assert.Equal(first, second);
            // One request reached the listener, so the second download came from the proxy cache.
            Assert.Single(packageRequests);
        }

        [Fact]
        public void A_package_the_server_refuses_leaves_nothing_in_the_proxy_cache()
        {
            var guid = Guid.NewGuid();
            // Locked because ServePackages reads this list on its own thread.
            lock (packageRequests)
            {
                unknownPackages.Add("/Package/" + guid.ToString("D") + "/3.0.0.0");
            }

            Assert.ThrowsAny<CommunicationException>(() => Download(guid, "3.0.0.0"));
            // The refused download leaves no folder named by the GUID in the proxy cache.
            Assert.False(Directory.Exists(Path.Combine(folder, "cache", guid.ToString("D"))));
        }

        private string Output
        {
            get { lock (output) { return output.ToString(); } }
        }

        private static byte[] Download(Guid guid, string version)
        {
            // A new factory per call; Abort in the finally block tears it down without a graceful
            // close, also after a fault.
            var factory = new ChannelFactory<IProxyDownloadService>(new BasicHttpBinding(), "http://localhost:12345/proxydownload");
            try
            {
                return factory.CreateChannel().DownloadPackage(guid, version);
            }
            finally
            {
                factory.Abort();
            }
        }

        private void ServePackages()
        {
            while (packageServer.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Dispose closes the listener, which ends the loop.
                    context = packageServer.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                bool unknown;
                lock (packageRequests)
                {
                    packageRequests.Add(context.Request.Url.AbsolutePath);
                    // The path is recorded before the 404 check, so refused requests are counted
                    // too.
                    unknown = unknownPackages.Contains(context.Request.Url.AbsolutePath);
                }

                if (unknown)
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }

                byte[] body = Encoding.ASCII.GetBytes("zip of " + context.Request.Url.AbsolutePath);
                // The length is set before writing, so the response is sent with a fixed size.
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private void WaitForOutput(string text)
        {
            var watch = Stopwatch.StartNew();
            while (!Output.Contains(text))
            {
                Assert.False(proxy.HasExited, "The proxy ended: " + Output);
                // Each pass checks both the exit and the 30-second limit, then waits 100 ms before
                // reading the output again.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "The proxy did not start: " + Output);
                Thread.Sleep(100);
            }
        }

        private static XElement Setting(string key, string value)
        {
            return new XElement("add", new XAttribute("key", key), new XAttribute("value", value));
        }

        /// <summary>
        /// The program and the assemblies of this output folder that it loads.
        /// </summary>
        private static void CopyWithDependencies(string file, string target)
        {
            // The recursion copies each referenced assembly found beside the file together with
            // its own references. The check on the target stops repeats and cycles. References not
            // found in the source folder are skipped.
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            foreach (AssemblyName reference in Assembly.LoadFrom(file).GetReferencedAssemblies())
            {
                string dependency = Path.Combine(Path.GetDirectoryName(file), reference.Name + ".dll");
                if (File.Exists(dependency) && !File.Exists(Path.Combine(target, reference.Name + ".dll")))
                {
                    CopyWithDependencies(dependency, target);
                }
            }
        }
    }
}
