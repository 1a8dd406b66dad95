// Stand-in for the marketplace server (see MarketplaceServiceStandIn): serves on this machine, by
// default at 127.0.0.1:8733 where marketplaceServices.config points the marketplace programs,
// until Enter is pressed (or, without a console input, until the process is ended).
//   Fenvato.Marketplace.Services.StandIn.exe [--port 8733]
using System;
using System.Threading;

namespace Fenvato.Marketplace.Services.StandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8733;
            if (args.Length == 2 && args[0] == "--port")
            {
                port = int.Parse(args[1]);
            }
            else if (args.Length != 0)
            {
                Console.Error.WriteLine("Usage: Fenvato.Marketplace.Services.StandIn.exe [--port 8733]");
                return 2;
            }

            using (var marketplace = new MarketplaceServiceStandIn(port))
            {
                Console.WriteLine("Marketplace (stand-in) listening on " + marketplace.BaseUrl);
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
