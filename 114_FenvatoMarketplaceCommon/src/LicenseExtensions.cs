/*
 * Stores a core flag on a license as the text "True" under the isCore key and reads it back; a
 * missing, empty or unparsable value reads as false.
 */
using System.Globalization;

namespace Fenvato.Marketplace.Common
{
    public static class LicenseExtensions
    {
        private const string CoreKey = "isCore";

        public static bool IsCore(this License license)
        {
            string isCoreValue = license.GetValueByKey(CoreKey);
            if (string.IsNullOrEmpty(isCoreValue))
                return false;

            bool loadedValue;
            // bool.TryParse ignores case and surrounding whitespace, so "true" also counts.
            if (!bool.TryParse(isCoreValue, out loadedValue))
                return false;

            return loadedValue;
        }

        public static void MakeCore(this License license)
        {
            license.SetValueByKey(CoreKey, true.ToString(CultureInfo.InvariantCulture));
        }
    }
}
