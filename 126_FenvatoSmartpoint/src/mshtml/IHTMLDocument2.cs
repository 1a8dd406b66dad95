/*
 * Declares a COM interop view of an HTML document that adds a read-write title.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        [DispId(0x3f4)]
        string title
        {
            // The getter and setter share the property's dispatch id and marshal the string as a
            // BSTR in both directions.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f4)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
