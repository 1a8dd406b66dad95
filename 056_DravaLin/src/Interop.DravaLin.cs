/*
 * Declares the managed COM interop surface for two components: a terminal emulation object and a
 * server object. For each one there are dispatch interfaces, a creatable class whose extern
 * members the runtime forwards to the COM object, and an IDispatch event interface. Events are
 * delivered through a sealed sink helper that implements the event interface. COM invokes the
 * helper's methods, and each one passes its arguments unchanged to the matching public delegate
 * field, if one has been assigned. The string arguments cross the boundary as BSTRs, while the
 * server event carries a raw pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DravaLin
{
	/// <summary>
	/// Each delegate mirrors an event method parameter for parameter, so a sink helper can forward
	/// its arguments unchanged; ComVisible(false) keeps these delegates hidden from COM clients.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IServerEvents_OnViewpointEventEventHandler([In][Out] IntPtr xmlEvent);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ITerminalEmulationEvents_OnResponseChangeEventHandler([In][MarshalAs(UnmanagedType.BStr)] string bstrResponseXML);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ITerminalEmulationEvents_OnUnsolicitedDataEventHandler([In][MarshalAs(UnmanagedType.BStr)] string bstrResponseXML);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _ITerminalEmulationEvents_OnStatusMessageEventHandler([In] int nStatus, [In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML);

	/// <summary>
	/// Each event method checks its delegate field for null and ignores the event when no handler
	/// is set. For example, a status message with no m_OnStatusMessageDelegate assigned is dropped
	/// without error.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ITerminalEmulationEvents_SinkHelper : _ITerminalEmulationEvents
	{
		public _ITerminalEmulationEvents_OnResponseChangeEventHandler m_OnResponseChangeDelegate;

		public _ITerminalEmulationEvents_OnUnsolicitedDataEventHandler m_OnUnsolicitedDataDelegate;

		public _ITerminalEmulationEvents_OnStatusMessageEventHandler m_OnStatusMessageDelegate;

		/// <summary>
		/// The constructor sets this to zero, and no code here assigns it another value.
		/// </summary>
		public int m_dwCookie;

		public void OnResponseChange(string a)
		{
			if (this.m_OnResponseChangeDelegate != null)
			{
				this.m_OnResponseChangeDelegate(a);
				return;
			}
		}

		public void OnUnsolicitedData(string a)
		{
			if (this.m_OnUnsolicitedDataDelegate != null)
			{
				this.m_OnUnsolicitedDataDelegate(a);
				return;
			}
		}

		public void OnStatusMessage(int a, string b)
		{
			if (this.m_OnStatusMessageDelegate != null)
			{
				this.m_OnStatusMessageDelegate(a, b);
				return;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can create a sink; it starts with no handlers,
		/// so every event is ignored until a delegate field is assigned.
		/// </summary>
		internal _ITerminalEmulationEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnResponseChangeDelegate = null;
			this.m_OnUnsolicitedDataDelegate = null;
			this.m_OnStatusMessageDelegate = null;
		}
	}

	/// <summary>
	/// This interface is dispatch-only, so events arrive through IDispatch and are matched to
	/// OnResponseChange, OnUnsolicitedData and OnStatusMessage by DispIds 1 to 3, not by name or
	/// declaration order.
	/// </summary>
	[ComImport, Guid("5e13d354-b304-11d3-a7c4-00c04f5705d9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _ITerminalEmulationEvents
	{
		/// <summary>
		/// PreserveSig keeps the method signature exactly as declared instead of turning a returned
		/// HRESULT into an exception.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[PreserveSig]
		void OnResponseChange([In][MarshalAs(UnmanagedType.BStr)] string bstrResponseXML);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[PreserveSig]
		void OnUnsolicitedData([In][MarshalAs(UnmanagedType.BStr)] string bstrResponseXML);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[PreserveSig]
		void OnStatusMessage([In] int nStatus, [In][MarshalAs(UnmanagedType.BStr)] string bstrStatusXML);
	}

	/// <summary>
	/// The extern members have no managed body; the runtime routes each call to the created COM
	/// object. ComSourceInterfaces names the event interface this object raises, as a
	/// null-separated list.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("DravaLin._ITerminalEmulationEvents\0\0"), Guid("15fa6c84-af33-11d3-a7bf-00c04f5705d9")]
	public class TerminalEmulationClass : ITerminalEmulation2, TerminalEmulation, _ITerminalEmulationEvents_Event
	{
		/// <summary>
		/// These DispIds (1, 2, 5, 7, 8, 9) must match those on ITerminalEmulation and
		/// ITerminalEmulation2, because calls through either interface reach the same slots.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void MakeEntry([In][MarshalAs(UnmanagedType.BStr)] string bstrXmlFormat);

		/// <summary>
		/// Only a getter is declared, so the response can be read but not set; the BSTR result is
		/// marshaled into a managed string.
		/// </summary>
		[DispId(2)]
		public virtual extern string ResponseXML { [DispId(2)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Notify([In][MarshalAs(UnmanagedType.BStr)] string bstr1, [In][MarshalAs(UnmanagedType.BStr)] string bstr2, [In] int l);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetMore([In] int append, [In] int bIgnore1stLine);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Open();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Close();
	}

	/// <summary>
	/// Every ITerminalEmulation member is redeclared here with new and the same DispId, so a
	/// late-bound call by id reaches the same entry through either interface.
	/// </summary>
	[ComImport, Guid("763efa59-accd-4edd-b11e-be300292688c"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ITerminalEmulation2 : ITerminalEmulation
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void MakeEntry([In][MarshalAs(UnmanagedType.BStr)] string bstrXmlFormat);

		[DispId(2)]
		new string ResponseXML { [DispId(2)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Notify([In][MarshalAs(UnmanagedType.BStr)] string bstr1, [In][MarshalAs(UnmanagedType.BStr)] string bstr2, [In] int l);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void GetMore([In] int append, [In] int bIgnore1stLine);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Open();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Close();
	}

	[ComImport, Guid("5e13d353-b304-11d3-a7c4-00c04f5705d9"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ITerminalEmulation
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void MakeEntry([In][MarshalAs(UnmanagedType.BStr)] string bstrXmlFormat);

		[DispId(2)]
		string ResponseXML { [DispId(2)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Notify([In][MarshalAs(UnmanagedType.BStr)] string bstr1, [In][MarshalAs(UnmanagedType.BStr)] string bstr2, [In] int l);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetMore([In] int append, [In] int bIgnore1stLine);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Open();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close();
	}

	[ComImport, Guid("a2c60a93-e616-11d3-a829-00c04f5705d9"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IServer
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void About();
	}

	/// <summary>
	/// Follows the same pattern as TerminalEmulationClass, with About as its only member at DispId
	/// 1.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("a2c60a94-e616-11d3-a829-00c04f5705d9"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("DravaLin._IServerEvents\0\0")]
	public class ServerClass : IServer, Server, _IServerEvents_Event
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void About();
	}

	/// <summary>
	/// ComConversionLoss marks that some type information was lost when these definitions were
	/// converted. The event argument stays a raw IntPtr, so handlers receive a pointer rather than
	/// a marshaled string and must interpret it themselves.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("a2c60a95-e616-11d3-a829-00c04f5705d9"), ComConversionLoss]
	public interface _IServerEvents
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[PreserveSig]
		void OnViewpointEvent([In][Out] IntPtr xmlEvent);
	}

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IServerEvents_SinkHelper : _IServerEvents
	{
		public _IServerEvents_OnViewpointEventEventHandler m_OnViewpointEventDelegate;

		public int m_dwCookie;

		/// <summary>
		/// The pointer is passed through unchanged, and this method neither reads nor releases the
		/// memory it refers to.
		/// </summary>
		public void OnViewpointEvent(IntPtr a)
		{
			if (this.m_OnViewpointEventDelegate != null)
			{
				this.m_OnViewpointEventDelegate(a);
				return;
			}
		}

		/// <summary>
		/// As with the terminal sink, the cookie starts at zero and there is no handler, so
		/// OnViewpointEvent does nothing until m_OnViewpointEventDelegate is set.
		/// </summary>
		internal _IServerEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnViewpointEventDelegate = null;
		}
	}
}
