// Stand-in for the string runtime that the obfuscator put into this assembly (classes A and W).
// The hidden strings are not decoded here: lookups give an empty text and the string table is
// handed on as the raw bytes of its resource.
using System.IO;

internal static class A
{
    internal static readonly HiddenStrings J = new HiddenStrings();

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

internal static class W
{
    /// <summary>
    /// Reads the string table resource as it is stored (no resource: no bytes).
    /// </summary>
    internal static byte[] RL(long key, Stream resource)
    {
        if (resource == null)
        {
            return new byte[0];
        }

        using (MemoryStream copy = new MemoryStream())
        {
            resource.CopyTo(copy);
            return copy.ToArray();
        }
    }
}
