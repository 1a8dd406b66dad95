using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Fenvato.HostAccess.Helpers
{
    /// <summary>
    /// Byte, wait and trace helpers of the host connection.
    /// </summary>
    internal static class HostAccessHelper
    {
        private const string KeepAlivePeriodSetting = "KeepAlivePeriod";
        private const uint DefaultKeepAlivePeriod = 60000;

        /// <summary>
        /// Waits until <paramref name="keepWaiting"/> turns false or the timeout passes; true when
        /// the condition turned false in time. Host replies arrive on pool threads, so a plain
        /// sleep lets them in while the calling thread waits.
        /// </summary>
        internal static bool WaitFor(int timeoutMilliseconds, Func<bool> keepWaiting, bool entryWait)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (keepWaiting())
            {
                if (watch.ElapsedMilliseconds >= timeoutMilliseconds)
                {
                    return false;
                }

                Thread.Sleep(10);
            }

            return true;
        }

        /// <summary>
        /// The LDV of a terminal is the low byte of its hexadecimal GTID (00ABC1 gives 0xC1); a GTID
        /// that is not hexadecimal gives 0.
        /// </summary>
        internal static byte CalculateLDV(string gtid)
        {
            uint value;
            if (string.IsNullOrEmpty(gtid) || !uint.TryParse(gtid, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return 0;
            }

            return (byte)(value & 0xFF);
        }

        /// <summary>
        /// Reads a two-byte big-endian (network order) number.
        /// </summary>
        internal static int BytesToInt(byte[] data, int offset)
        {
            return (data[offset] << 8) | data[offset + 1];
        }

        /// <summary>
        /// Copies the ASCII bytes of a string into a buffer from the given offset.
        /// </summary>
        internal static void StringToBytes(string text, ref byte[] buffer, int offset)
        {
            Encoding.ASCII.GetBytes(text, 0, text.Length, buffer, offset);
        }

        internal static string GetHex(byte[] data, int length)
        {
            if (data == null)
            {
                return string.Empty;
            }

            StringBuilder hex = new StringBuilder(length * 3);
            for (int i = 0; i < length && i < data.Length; i++)
            {
                hex.Append(data[i].ToString("X2", CultureInfo.InvariantCulture)).Append(' ');
            }

            return hex.ToString().TrimEnd();
        }

        /// <summary>
        /// Keep-alive period of host sockets in milliseconds, from the KeepAlivePeriod setting.
        /// </summary>
        internal static uint GetKeepalivePeriod()
        {
            uint period;
            return uint.TryParse(ConfigurationManager.AppSettings[KeepAlivePeriodSetting], out period) ? period : DefaultKeepAlivePeriod;
        }

        /// <summary>
        /// Traces the bytes of an entry or reply: the format gets the connection name and the hex.
        /// </summary>
        internal static void TraceSendingReceivingBytes(string messageFormat, string data, string connectionId)
        {
            byte[] bytes = Encoding.GetEncoding(1252).GetBytes(data ?? string.Empty);
            HostAccessTracing.WriteVerbose(string.Format(messageFormat, connectionId, GetHex(bytes, bytes.Length)));
        }
    }
}
