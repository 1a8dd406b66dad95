/*
 * Wraps the Win32 private-profile functions to read and write INI files. Single values are read
 * through a fixed 255-character buffer. Whole sections are read into a buffer that doubles until
 * the data fits. The raw null-separated section text is split into entries, and IniReadSection
 * turns the "key=value" entries into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;  //must be using this for the DLL import

namespace Fenvato.TravelData.Helpers
{
    public static class IniHelper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetPrivateProfileSection(string section, IntPtr keyValue, int size, string filePath);

        [DllImport("kernel32")]
        internal static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        internal static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        internal static void IniWriteValue(string section, string key, string value, string path)
        {
            WritePrivateProfileString(section, key, value, path);
        }

        internal static string IniReadValue(string section, string key, string path)
        {
            // The buffer holds at most 255 characters, so longer values come back truncated; a
            // missing key yields the empty default.
            StringBuilder temp = new StringBuilder(255);
            int i = GetPrivateProfileString(section, key, String.Empty, temp, 255, path);
            return temp.ToString();
        }

        #region IniReadKeyValuePairs

        /// <summary>
        /// Returns the section's raw "key=value" entries, or null when the section is missing or
        /// empty because the API then reports zero characters.
        /// </summary>
        internal static string[] IniReadKeyValuePairs(string section, string path)
        {
            int maxsize = 512;
            while (true)
            {
                // The size is counted in characters, so the allocation takes two bytes per
                // character for the wide-character API.
                IntPtr pReturnedString = Marshal.AllocCoTaskMem(maxsize * 2);
                int bytesReturned = GetPrivateProfileSection(section, pReturnedString, maxsize, path);
                if (bytesReturned == 0)
                {
                    Marshal.FreeCoTaskMem(pReturnedString);
                    return null;
                }

                // The API reports size minus two when the buffer is too small, so only a smaller
                // count proves the whole section fitted; otherwise the loop retries with 1024,
                // 2048 and so on.
                if (bytesReturned < maxsize - 2)
                {
                    // The count excludes only the final terminator, so dropping one more character
                    // removes the last entry's null; for example "a=1\0b=2\0" gives 8, seven
                    // characters are kept, and Split yields ["a=1","b=2"] with no trailing empty
                    // entry.
                    string local = Marshal.PtrToStringAuto(pReturnedString, bytesReturned - 1);
                    Marshal.FreeCoTaskMem(pReturnedString);
                    string[] tmp = local.Split('\0');
                    return tmp;
                }
                else
                {
                    Marshal.FreeCoTaskMem(pReturnedString);
                    maxsize *= 2;
                }
            }
        }

        internal static IDictionary<string, string> IniReadSection(string section, string path)
        {
            string[] result = IniReadKeyValuePairs(section, path);
            IDictionary<string, string> output = new Dictionary<string, string>();
            if (result != null)
            {
                foreach (string str in result)
                {
                    // Entries without '=' or with more than one '=' split into a part count other
                    // than two and are skipped; a repeated key makes Add throw ArgumentException.
                    string[] keyValuePair = str.Split('=');
                    if (keyValuePair.Length == 2)
                    {
                        output.Add(keyValuePair[0], keyValuePair[1]);
                    }
                }
            }

            return output;
        }
        #endregion
    }
}
