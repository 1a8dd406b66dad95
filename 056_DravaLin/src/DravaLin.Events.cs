using System.Runtime.InteropServices;

namespace DravaLin
{
    // The interfaces below complete the interop declarations of the DravaLin type library that
    // Interop.DravaLin.cs holds only in part. They carry only what this code uses.

    /// <summary>
    /// The .NET-side event interface of the Server coclass; its event provider is
    /// <see cref="_IServerEvents_EventProvider"/>.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IServerEvents_Event
    {
    }

    /// <summary>
    /// The .NET-side event interface of the TerminalEmulation coclass; its event provider is
    /// <see cref="_ITerminalEmulationEvents_EventProvider"/>.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITerminalEmulationEvents_Event
    {
    }

    /// <summary>
    /// The coclass interface: <c>new Server()</c> creates a <see cref="ServerClass"/>.
    /// </summary>
    [ComImport, Guid("a2c60a93-e616-11d3-a829-00c04f5705d9"), CoClass(typeof(ServerClass))]
    public interface Server : IServer, _IServerEvents_Event
    {
    }

    /// <summary>
    /// The coclass interface: <c>new TerminalEmulation()</c> creates a
    /// <see cref="TerminalEmulationClass"/>.
    /// </summary>
    [ComImport, Guid("763efa59-accd-4edd-b11e-be300292688c"), CoClass(typeof(TerminalEmulationClass))]
    public interface TerminalEmulation : ITerminalEmulation2, _ITerminalEmulationEvents_Event
    {
    }

    internal sealed partial class _IServerEvents_EventProvider
    {
        /// <summary>
        /// Run by Dispose (or by the collector): unadvises every sink still connected and releases
        /// the connection point, as the remove method does for the last one.
        /// </summary>
        ~_IServerEvents_EventProvider()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) return;
                foreach (_IServerEvents_SinkHelper sink in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }

    internal sealed partial class _ITerminalEmulationEvents_EventProvider
    {
        /// <summary>
        /// Run by Dispose (or by the collector): unadvises every sink still connected and releases
        /// the connection point, as the remove methods do for the last one.
        /// </summary>
        ~_ITerminalEmulationEvents_EventProvider()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) return;
                foreach (_ITerminalEmulationEvents_SinkHelper sink in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
