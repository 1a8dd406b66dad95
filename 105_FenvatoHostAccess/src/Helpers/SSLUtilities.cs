using System;

namespace Fenvato.HostAccess.Helpers
{
    /// <summary>
    /// Byte order helpers of the SSL tunnel packets (network order is big-endian).
    /// </summary>
    internal static class SSLUtilities
    {
        internal static int BytesToInt(byte[] data, int offset)
        {
            return HostAccessHelper.BytesToInt(data, offset);
        }

        internal static byte[] Int16ToBytes(int value)
        {
            return new byte[] { (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
        }

        internal static byte[] Int32ToBytes(int value)
        {
            return new byte[] { (byte)((value >> 24) & 0xFF), (byte)((value >> 16) & 0xFF), (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF) };
        }

        /// <summary>
        /// Returns the first <paramref name="length"/> bytes of a machine-order number in network order.
        /// </summary>
        internal static byte[] HostToNetwork(byte[] data, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(data, result, length);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(result);
            }

            return result;
        }

        internal static string GetHex(byte[] data, int length)
        {
            return HostAccessHelper.GetHex(data, length);
        }

        internal static uint GetKeepalivePeriod()
        {
            return HostAccessHelper.GetKeepalivePeriod();
        }

        /// <summary>
        /// The tunnel password used when the connection gives none: no password is configured
        /// here, so the tunnel is asked with an empty one.
        /// </summary>
        internal static string GetPwd()
        {
            return string.Empty;
        }
    }
}
