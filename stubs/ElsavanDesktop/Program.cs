// Stand-in for Elsavan Desktop (see ElsavanDesktopStandIn): runs the desktop API on this machine
// until Enter is pressed (or, without a console input, until the process is ended).
//   ElsavanDesktop.StandIn.exe [--port 27001] [--son SON] [--pcc PCC] [--data folder]
using System;
using System.Threading;

namespace ElsavanDesktop
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 27001;
            string son = string.Empty, pcc = string.Empty, data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--son": son = args[i + 1]; break;
                    case "--pcc": pcc = args[i + 1]; break;
                    case "--data": data = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i]);
                        return 2;
                }
            }

            using (ElsavanDesktopStandIn desktop = new ElsavanDesktopStandIn(port))
            {
                desktop.SignOn = son;
                desktop.Pcc = pcc;
                desktop.Log = Console.Out;
                if (data != null)
                    desktop.LoadRecords(data);
                Console.WriteLine("Elsavan Desktop (stand-in) listening on 127.0.0.1:" + desktop.Port + "; signed on: " + (son == string.Empty ? "nobody" : son + " in " + pcc));
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
