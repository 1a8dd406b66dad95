/*
 * Console entry point that hosts the marketplace proxy's two WCF services on local port 12345. It
 * first routes proxy log and progress callbacks to the console, then starts the proxy context,
 * then opens the download and callback-home hosts. The main thread then blocks until Enter is
 * pressed, and both hosts are closed and disposed.
 */
using System;
using System.ServiceModel;
using Fenvato.Smartpoint.Marketplace.Core.Downloader;

namespace Fenvato.Marketplace.Proxy.ConsoleApp
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("Fenvato Marketplace Proxy");
            Console.WriteLine("\tIf not reserved, remember to reserve port 12345 for use in Windows.");
            Console.WriteLine("\tUsing an administrator command prompt type:");
            Console.WriteLine("\tnetsh http add urlacl url=http://+:12345/ user=DOMAIN\\user");
            Console.WriteLine();
            Console.WriteLine("Initializing WCF services");

            // The callbacks are assigned before the context starts and the hosts open, so any log
            // or progress raised from then on reaches the console.
            ProxyUIContext.Context.ProgressChangedCallback = UIContext_ProgressChangedCallback;
            ProxyUIContext.Context.MessageLogCallback = UIContext_MessageLogCallback;

            ProxyContext.StartProxyContext();

            var proxyDownloadHost = InitDownloadServiceHost("http://localhost:12345/proxydownload");
            var callbackHomeHost = InitCallBackHome("http://localhost:12345/cbh");

            // The using blocks dispose both hosts even if an exception escapes, while the explicit
            // Close calls handle a normal exit.
            using (proxyDownloadHost)
            using (callbackHomeHost)
            {
                Console.WriteLine();
                Console.WriteLine("WCF services ready. Configuring UI Context");
                Console.WriteLine("Everything done.");
                Console.WriteLine("Fenvato Marketplace Proxy is ready.");
                Console.WriteLine();
                Console.WriteLine("Press enter at any moment to <exit>");
                // This blocks the main thread while the opened hosts serve requests on their own
                // threads.
                Console.ReadLine();
                Console.WriteLine("Exiting...");
                proxyDownloadHost.Close();
                callbackHomeHost.Close();
            }
        }

        private static void UIContext_MessageLogCallback(string msg)
        {
            Console.WriteLine(">{0}", msg);
        }

        private static void UIContext_ProgressChangedCallback(DownloadRequestProgressData info)
        {
            // Progress prints inline, for example ".10.55.100". Only an exact 100 ends the line
            // with the guid and version.
            Console.Write(".{0}", info.Percent);
            if (info.Percent == 100)
            {
                Console.Write(" {0} {1} OK", info.Guid, info.Version);
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Returns an already opened host. The caller owns closing and disposing it.
        /// </summary>
        private static ServiceHost InitDownloadServiceHost(string uri)
        {
            var baseAddress = new Uri(uri);
            var host = new ServiceHost(typeof(ProxyDownloadService), baseAddress);
            host.Open();
            Console.WriteLine("Proxy Download service is ready at {0}", baseAddress);
            return host;
        }

        private static ServiceHost InitCallBackHome(string uri)
        {
            var baseAddress = new Uri(uri);
            var host = new ServiceHost(typeof(CallbackHomeService), baseAddress);
            host.Open();
            Console.WriteLine("Proxy CallbackHome service is ready at {0}", baseAddress);
            return host;
        }
    }
}
