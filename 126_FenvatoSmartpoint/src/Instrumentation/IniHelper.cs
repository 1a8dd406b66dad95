/*
 * Thin wrapper that reads and writes keys in one INI file through the Windows profile-string
 * functions, using the path given at construction.
 */
using System.Text;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Instrumentation
{
    internal class IniHelper
    {
        private string path;

        internal IniHelper(string iniPath)
        {
            path = iniPath;
        }

        internal void IniWriteValue(string section, string key, string value)
        {
            long success = NativeMethods.WritePrivateProfileString(section, key, value, this.path);
        }



        internal string IniReadValue(string section, string key)
        {
            // The 255-character buffer caps the value returned; a missing key yields the empty
            // default passed in.
            StringBuilder strBuilder = new StringBuilder(255);
            int nSize = strBuilder.Capacity;
            int count = NativeMethods.GetPrivateProfileString(section, key, string.Empty, strBuilder, nSize, this.path);
            return strBuilder.ToString();
        }
    }
}
