// Stand-in for the XML Select web service (see XmlSelectServiceStandIn): serves on this machine, by
// default at http://127.0.0.1:19963/XmlSelect/ where the program's host web services connection
// (ConnectionTypes.xml) points, until Enter is pressed (or, without a console input, until the
// process is ended), with the answers of the data folder (HoldAnswers).
//   XmlSelectService.StandIn.exe [--port 19963] [--data folder]
using System;
using System.Threading;

namespace XmlSelectService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 19963;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i]);
                        return 2;
                }
            }

            using (var service = new XmlSelectServiceStandIn(port))
            {
                if (data != null)
                    service.HoldAnswers(data);

                Console.WriteLine("XML Select service (stand-in) listening on " + service.Url);
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
