namespace LocalDataUpdate
{
    using System.Runtime.InteropServices;

    // Completes the interop declarations of the LocalDataUpdate type library that the event
    // provider's file holds only in part: the event interface, its delegate and its sink.

    /// <summary>
    /// Receives the component's status changes: a status code and its text.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ILocalDataUpdateEvents_OnStatusChangeEventHandler([In] int nStatus, [In][MarshalAs(UnmanagedType.BStr)] string bstrStatus);

    /// <summary>
    /// The source interface whose connection point the event provider looks up (same IID).
    /// </summary>
    [ComImport, Guid("ec320b27-b2bf-4bcb-8215-55be70b943e9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ILocalDataUpdateEvents
    {
        [DispId(1)]
        [PreserveSig]
        void OnStatusChange([In] int nStatus, [In][MarshalAs(UnmanagedType.BStr)] string bstrStatus);
    }

    /// <summary>
    /// The .NET-side event interface, implemented by <see cref="_ILocalDataUpdateEvents_EventProvider"/>.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILocalDataUpdateEvents_Event
    {
    }

    /// <summary>
    /// One advised sink: forwards each status change to the handler it was made for.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ILocalDataUpdateEvents_SinkHelper : _ILocalDataUpdateEvents
    {
        public _ILocalDataUpdateEvents_OnStatusChangeEventHandler m_OnStatusChangeDelegate;

        public int m_dwCookie;

        public void OnStatusChange(int nStatus, string bstrStatus)
        {
            if (m_OnStatusChangeDelegate != null)
                m_OnStatusChangeDelegate(nStatus, bstrStatus);
        }

        internal _ILocalDataUpdateEvents_SinkHelper()
        {
        }
    }

    internal sealed partial class _ILocalDataUpdateEvents_EventProvider
    {
        /// <summary>
        /// Run by Dispose (or by the collector): unadvises every sink still connected and releases
        /// the connection point, as remove_OnStatusChange does for the last one.
        /// </summary>
        ~_ILocalDataUpdateEvents_EventProvider()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) return;
                foreach (_ILocalDataUpdateEvents_SinkHelper sink in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
