// Stand-in for the reservation host that Fenvato.HostAccess (part 105) reaches over its IPC link:
// a loopback TCP server that accepts the terminal's registration and answers each terminal entry
// plainly by sending the entry back as the reply line. Frames are read and written in the layout
// that 105's IpcHandler uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ReservationHost
{
    public sealed class ReservationHostStandIn : IDisposable
    {
        private const byte RegistrationFlag = 0x01;
        private const byte ControlMessage = 0;
        private const byte TerminalFormat = 1;
        private const byte WriteAtLineCommand = 16;
        private const byte NextLine = 12;
        private static readonly Encoding HostEncoding = Encoding.GetEncoding(1252);

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<string> entries = new List<string>();
        private readonly List<string> terminals = new List<string>();
        private volatile bool stopping;

        public ReservationHostStandIn()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>Port on 127.0.0.1 the host listens on.</summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>Terminal entries received, in order.</summary>
        public IList<string> Entries
        {
            get { lock (entries) { return entries.ToList(); } }
        }

        /// <summary>GTIDs of the terminals that registered.</summary>
        public IList<string> Terminals
        {
            get { lock (terminals) { return terminals.ToList(); } }
        }

        public void Dispose()
        {
            stopping = true;
            listener.Stop();
        }

        private void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (!stopping)
                    {
                        byte[] lengthBytes = ReadExactly(stream, 2);
                        if (lengthBytes == null)
                        {
                            return;
                        }

                        int length = (lengthBytes[0] << 8) | lengthBytes[1];
                        byte[] rest = ReadExactly(stream, length - 2);
                        if (rest == null)
                        {
                            return;
                        }

                        byte[] reply = Answer(rest);
                        stream.Write(reply, 0, reply.Length);
                        stream.Flush();
                    }
                }
                catch (System.IO.IOException)
                {
                }
            }
        }

        /// <summary>
        /// Reads a request frame (without its length) and builds the reply: a registration is
        /// acknowledged with a control message; an entry is answered with itself.
        /// </summary>
        private byte[] Answer(byte[] frame)
        {
            int i = 0;
            byte flags = frame[i++];
            byte ldv = frame[i++];
            byte[] destination = ReadTarget(frame, ref i);
            byte[] origin = ReadTarget(frame, ref i);
            byte format = frame[i++];
            i++; // function indicator
            byte blockFlags = frame[i++];
            if ((blockFlags & 0x01) != 0)
            {
                i += 2;
            }

            i += 4; // stopwatch
            string gtid = Encoding.ASCII.GetString(origin);
            if ((flags & RegistrationFlag) != 0)
            {
                lock (terminals)
                {
                    terminals.Add(gtid);
                }

                return Frame(ldv, origin, ControlMessage, new byte[0]);
            }

            string entry = HostEncoding.GetString(frame, i, frame.Length - i);
            lock (entries)
            {
                entries.Add(entry);
            }

            List<byte> data = new List<byte> { WriteAtLineCommand, NextLine };
            data.AddRange(HostEncoding.GetBytes(entry));
            return Frame(ldv, origin, format == ControlMessage ? TerminalFormat : format, data.ToArray());
        }

        private static byte[] Frame(byte ldv, byte[] terminal, byte format, byte[] data)
        {
            List<byte> body = new List<byte> { 0, ldv };
            body.Add(1); // destination: the terminal's GTID address
            body.Add((byte)terminal.Length);
            body.AddRange(terminal);
            body.Add(0); // origin: the host complex
            body.Add(0);
            body.Add(format);
            body.Add(0); // function indicator
            body.Add(0); // no block numbering
            body.AddRange(new byte[4]);
            body.AddRange(data);
            int total = body.Count + 2;
            body.Insert(0, (byte)(total & 0xFF));
            body.Insert(0, (byte)((total >> 8) & 0xFF));
            return body.ToArray();
        }

        private static byte[] ReadTarget(byte[] frame, ref int i)
        {
            i++; // target type
            int length = frame[i++];
            byte[] value = frame.Skip(i).Take(length).ToArray();
            i += length;
            return value;
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return null;
                }

                read += n;
            }

            return buffer;
        }
    }
}
