/*
 * Turns .NET add and remove calls for the status-change event into COM connection-point
 * subscriptions. The connection point is looked up on the first add, and each handler gets its own
 * sink helper, advised under its own cookie. Removing a handler unadvises its helper, and removing
 * the last one releases the connection point so that the next add looks it up again. Every change
 * to the list and the connection point happens under a lock on the instance.
 */
namespace LocalDataUpdate
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    internal sealed partial class _ILocalDataUpdateEvents_EventProvider : _ILocalDataUpdateEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Interface ID of the outgoing event interface, passed by ref to FindConnectionPoint.
            Guid tmp = new Guid(new byte[] { 0x27, 0xB, 0x32, 0xEC, 0xBF, 0xB2, 0xCB, 0x4B, 0x82, 0x15, 0x55, 0xBE, 0x70, 0xB9, 0x43, 0xE9 });
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_OnStatusChange(_ILocalDataUpdateEvents_OnStatusChangeEventHandler Handler)
        {
            _ILocalDataUpdateEvents_SinkHelper sinkHelper;
            int cookie = 0;

            lock (this)
            {
                // The field is null before the first add and again after the last remove, so Init
                // runs again in both cases.
                if (m_ConnectionPoint == null)
                    this.Init();
                sinkHelper = new _ILocalDataUpdateEvents_SinkHelper();
                cookie = 0;
                // Unadvise needs the cookie from Advise later, so it is stored on the helper.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnStatusChangeDelegate = Handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        public void remove_OnStatusChange(_ILocalDataUpdateEvents_OnStatusChangeEventHandler Handler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int i;
                    int limit;

                    // Only the first matching helper is removed, because the loop breaks after one
                    // RemoveAt, even if the same handler was added twice.
                    for (i = 0, limit = m_aEventSinkHelpers.Count; i < limit; i++)
                    {
                        _ILocalDataUpdateEvents_SinkHelper sinkHelper = (_ILocalDataUpdateEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if ((sinkHelper.m_OnStatusChangeDelegate != null) && (sinkHelper.m_OnStatusChangeDelegate.Equals(Handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // limit holds the count from before the removal, so a value of 1 means
                            // the list is now empty.
                            if (limit <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        public _ILocalDataUpdateEvents_EventProvider(Object objInterface)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            m_ConnectionPointContainer = (IConnectionPointContainer)objInterface;
        }

        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
