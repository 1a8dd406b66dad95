/*
 * Exposes events from a COM object by wrapping its connection point container. The constructor
 * only stores the container. Init must run before the connection point or sink list is used, since
 * it finds the connection point for a fixed interface id and creates the list.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace EMAILLib
{
    internal sealed partial class _IEmailObjEvents_EventProvider : _IEmailObjEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private void Init()
        {
            IConnectionPoint pCP;
            Guid g = new Guid(new byte[] { 0x83, 0x8e, 0x08, 0xd6, 0x14, 0xaf, 0xd3, 0x11, 0xab, 0x91, 0x00, 0xc0, 0x4f, 0x5b, 0x51, 0x5a });
            // The interface id is passed by ref because the interop signature requires it.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            m_ConnectionPoint = (IConnectionPoint)pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        public _IEmailObjEvents_EventProvider(object RCWObj)
        {
            // The cast throws InvalidCastException if RCWObj lacks IConnectionPointContainer.
            m_ConnectionPointContainer = (IConnectionPointContainer)RCWObj;
        }
        public void Dispose()
        {
            // Invoking Finalize through reflection runs this object's finalizer override.
            // Suppressing finalization afterwards stops it from running a second time.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
