namespace mshtml
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The base of <see cref="IHTMLDocument2"/>, embedded the same way (TypeIdentifier makes it
    /// equivalent to the interface with the same GUID); the code calls none of its members.
    /// </summary>
    [ComImport, Guid("626FC520-A41E-11CF-A731-00A0C9082637"), TypeIdentifier]
    public interface IHTMLDocument
    {
    }
}
