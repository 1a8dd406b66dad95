using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fenvato.Core.Helpers
{
    /// <summary>
    /// Extension methods for secure strings.
    /// </summary>
    public static class SecureStringHelper
    {
        /// <summary>
        /// Converts a string to a read-only secure string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SecureString ToSecureString(this string value)
        {
            // Null in, null out, so callers can chain this without a separate check.
            if (value == null)
            {
                return null;
            }

            var secure = new SecureString();

            foreach (var c in value)
            {
                secure.AppendChar(c);
            }

            // Made read-only so later AppendChar or Clear calls on the result throw.
            secure.MakeReadOnly();

            return secure;
        }

        /// <summary>
        /// Converts from a Secure String to a regular string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToRegularString(this SecureString value)
        {
            if (value == null)
            {
                return null;
            }

            // Starts at zero so the finally block still runs safely if the marshal call throws
            // before it assigns.
            IntPtr valuePtr = IntPtr.Zero;

            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                // Zeroes the unmanaged copy before freeing it; the returned managed string remains
                // in memory as normal.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }
    }
}
