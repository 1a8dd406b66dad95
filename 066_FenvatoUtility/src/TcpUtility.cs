/*
 * Finds TCP ports not used by active connections or listeners, and tests whether a loopback port
 * can be bound. Both give a snapshot of the moment they run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Fenvato.Utility
{
	public static class TcpUtility
	{

		public static List<int> GetFreeTcpPorts(int startingFrom, int portsCount)
		{
			var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

			var tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();
			var busyPorts = tcpConnInfoArray.Select(c => c.LocalEndPoint.Port);

			var tcpEndPointsArray = ipGlobalProperties.GetActiveTcpListeners();
			var listeningPorts = tcpEndPointsArray.Select(c => c.Port);

			busyPorts = busyPorts.Concat(listeningPorts);

			// Connection and listener ports are merged into a set for quick lookup.
			var busyPortsSet = new HashSet<int>(busyPorts);
			var res = new List<int>(portsCount);

			// Port 0 is mapped to 1, as 0 would ask the system for any port.
			startingFrom = startingFrom == 0 ? 1 : startingFrom;
			// The scan stops at 65535, so fewer than portsCount may return, e.g. starting at 65534
			// with count 5 yields at most 2.
			for (var i = startingFrom; i <= IPEndPoint.MaxPort; ++ i)
			{
				if (!busyPortsSet.Contains(i))
				{
					res.Add(i);

					if (res.Count == portsCount)
					{
						break;
					}
				}
			}

			return res;
		}


		public static bool CheckLocalTcpPort(int port)
		{
			try
			{
				var tcpListener = new TcpListener(IPAddress.Loopback, port);
				// Start succeeds only if no other socket holds the port on loopback; the listener
				// is then stopped at once.
				tcpListener.Start();
				tcpListener.Stop();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}
	}
}
