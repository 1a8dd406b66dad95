// Stand-in for the string runtime that the obfuscator put into this assembly (HollywoodChase.A,
// Properties.A and StringTable). The hidden strings are not decoded here: HollywoodChase and the
// resource classes get an empty text; StringTable gives an opaque token per id (the id itself, not
// its text) so that names registered from it stay distinct.
using System.Globalization;

namespace HollywoodChase
{
    internal static class A
    {
        internal static readonly HiddenStrings FL = new HiddenStrings();

        internal sealed class HiddenStrings
        {
            /// <summary>
            /// Text of hidden string <paramref name="id"/>; not decoded, so empty.
            /// </summary>
            internal string B(int id)
            {
                return string.Empty;
            }
        }
    }
}

namespace Fenvato.Smartpoint.Properties
{
    internal static class A
    {
        internal static readonly HollywoodChase.A.HiddenStrings FL = HollywoodChase.A.FL;
    }
}

namespace Fenvato.Smartpoint.Controls
{
    internal static class StringTable
    {
        /// <summary>
        /// Hidden string <paramref name="id"/>, not decoded: an opaque token made from the id.
        /// </summary>
        internal static string Get(int id)
        {
            return "S" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
