/*
 * Loads a block of length-prefixed UTF-16 strings once, from a manifest resource of the executing
 * assembly, and returns single strings by byte offset, as the settings class does with a fixed
 * offset.
 */
using System;
using System.Reflection;
using System.Text;
using System.IO;
using System.Security.Permissions;

namespace Fenvato.HostAccess.Resources
{
    internal class StringTable
    {
        internal static readonly byte[] StringData;

        static StringTable()
        {
            if (StringData == null)
            {
                string str = "VHJhdmVscG9ydC5Ib3N0QWNjZXNzJA==";
                // The resource name is kept Base64-encoded and turned into text before the lookup.
                byte[] arrB = System.Convert.FromBase64String(str);
                str = System.Text.Encoding.UTF8.GetString(arrB, 0, arrB.Length);
                Stream strM = Assembly.GetExecutingAssembly().GetManifestResourceStream(str);
                StringData = W.RL(97L, strM);
            }
        }

        /// <summary>
        /// offset must point at a length prefix whose top bits set its width: high bit clear gives
        /// one byte (0–127), bits 10 give two bytes, bits 11 give four.
        /// </summary>
        internal static string ReadString(int offset)
        {
            int intNameLength = 0;

            if ((StringData[offset] & 0x80) == 0)
            {
                intNameLength = StringData[offset];
                offset++;
            }
            else if ((StringData[offset] & 0x40) == 0)
            {
                // Example: bytes 0x81 0x02 give (0x01 << 8) | 0x02 = 258.
                intNameLength = (StringData[offset] & ~0x80) << 8;
                intNameLength |= StringData[offset + 1];
                offset += 2;
            }
            else
            {
                intNameLength = (StringData[offset] & ~0xC0) << 24;
                intNameLength |= StringData[offset + 1] << 16;
                intNameLength |= StringData[offset + 2] << 8;
                intNameLength |= StringData[offset + 3];
                offset += 4;
            }

            // The length counts bytes, so 258 bytes decode to 129 characters.
            if (intNameLength < 1)
                return string.Empty;

            string encodedString = System.Text.Encoding.Unicode.GetString(StringData, offset, intNameLength);
            // Interning makes repeated reads of one offset return the same instance.
            return string.Intern(encodedString);
        }
    }
}
