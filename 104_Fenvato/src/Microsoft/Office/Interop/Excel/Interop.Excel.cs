/*
 * Declares two Excel COM interfaces, Font and Interior, as dispatch-only interfaces, so calls go
 * through IDispatch using the DispId on each accessor rather than a vtable slot. The
 * TypeIdentifier attribute, together with the GUID, lets the runtime treat each interface as
 * equivalent to the Excel type with the same GUID. Every property is typed object and marshalled
 * as a VARIANT, so callers pass and receive boxed values.
 */
namespace Microsoft.Office.Interop.Excel
{

    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Only four font properties are declared, and the getter and setter of each property share one
    /// DispId.
    /// </summary>
    [TypeIdentifierAttribute()]
    [GuidAttribute("0002084D-0000-0000-C000-000000000046")]
    [ComImport()]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
    {

        object Bold
        {
            [DispIdAttribute(96)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            [DispIdAttribute(96)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }

        object Size
        {
            [DispIdAttribute(104)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            [DispIdAttribute(104)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Uses DispId 99, the same id that Interior.Color declares. Dispatch ids are resolved per
        /// object, so the two do not clash.
        /// </summary>
        object Color
        {
            [DispIdAttribute(99)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            [DispIdAttribute(99)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }

        object Name
        {
            [DispIdAttribute(110)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            [DispIdAttribute(110)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Exposes only Color, through the same IDispatch path as Font.
    /// </summary>
    [TypeIdentifierAttribute()]
    [GuidAttribute("00020870-0000-0000-C000-000000000046")]
    [ComImport()]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Interior
    {

        object Color
        {
            [DispIdAttribute(99)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
            // The value is marked In, so the VARIANT is only sent to Excel and is not copied back.
            [DispIdAttribute(99)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.Struct)]
            set;
        }
    }

}
