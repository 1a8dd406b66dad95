// Stand-in for the string runtime that the obfuscator put into this assembly (HollywoodChase.A,
// Properties.A and StringTable). The hidden strings are not decoded here: HollywoodChase gives an
// empty text; the resource classes (Properties.A) and StringTable give an opaque token per id (the
// id itself, not its text), so that names built from them stay distinct and the program's resource
// sets, keyed by those tokens (Properties/*.resx), are found.
using System.Globalization;

namespace HollywoodChase
{
    internal static class A
    {
        internal static readonly HiddenStrings FL = new HiddenStrings();

        internal sealed class HiddenStrings
        {
            private readonly string tokenPrefix;

            internal HiddenStrings()
            {
            }

            /// <summary>
            /// Hidden strings given as opaque tokens: <paramref name="tokenPrefix"/> and the id.
            /// </summary>
            internal HiddenStrings(string tokenPrefix)
            {
                this.tokenPrefix = tokenPrefix;
            }

            /// <summary>
            /// Text of hidden string <paramref name="id"/>; not decoded, so empty, or its opaque token.
            /// </summary>
            internal string B(int id)
            {
                return this.tokenPrefix == null ? string.Empty : this.tokenPrefix + id.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}

namespace Fenvato.Smartpoint.Properties
{
    internal static class A
    {
        /// <summary>
        /// The resource classes' hidden strings (their base names and keys): opaque tokens "R" + id.
        /// </summary>
        internal static readonly HollywoodChase.A.HiddenStrings FL = new HollywoodChase.A.HiddenStrings("R");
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
