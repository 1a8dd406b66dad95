/*
 * Connects a COM event source to .NET delegates. The first add_OnViewpointEvent call runs Init,
 * which finds the connection point and creates the helper list. Each add then advises a new sink
 * helper that holds the delegate and its cookie. Removing the last helper releases the connection
 * point and nulls both fields, so the next add starts over through Init. Both methods lock the
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace DravaLin
{
	/// <summary>
	///Event sink container for the _IServerEvents
	///</summary>
	internal sealed partial class _IServerEvents_EventProvider : _IServerEvents_Event, IDisposable
	{
		public _IServerEvents_EventProvider(Object objIn)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)objIn;
		}
		#region Event_Related
		private void Init()
		{
			IConnectionPoint pCP = null;
			// The source interface ID is built from a fixed 16-byte table and passed to
			// FindConnectionPoint to pick the connection point.
			Guid sourceIID = new Guid(new byte[] { 0x95, 0xa, 0xc6, 0xa2, 0x16, 0xe6, 0xd3, 0x11, 0xa8, 0x29, 0x0, 0xc0, 0x4f, 0x57, 0x5, 0xd9 });
			IConnectionPointContainer pCPC = m_ConnectionPointContainer;

			pCPC.FindConnectionPoint(ref sourceIID, out pCP);

			m_ConnectionPoint = (IConnectionPoint)pCP;
			m_aEventSinkHelpers = new ArrayList();
		}
		//Delegate Helper function
		public void add_OnViewpointEvent(_IServerEvents_OnViewpointEventEventHandler Delegate)
		{
			lock(this)
			{
				if (m_ConnectionPoint  == null) Init();
				
				_IServerEvents_SinkHelper EventSink = new _IServerEvents_SinkHelper();
				int cookie;
	
				// Advise gives the sink to the COM source and returns a cookie, which is stored
				// because Unadvise needs it to detach exactly this sink.
				m_ConnectionPoint.Advise(EventSink, out cookie);

				EventSink.m_dwCookie = cookie;
				EventSink.m_OnViewpointEventDelegate = Delegate;
				m_aEventSinkHelpers.Add(EventSink);
			}
		}
		//Delegate Helper function
		public void remove_OnViewpointEvent(_IServerEvents_OnViewpointEventEventHandler Delegate)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int Count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < Count; i++)
					{
						_IServerEvents_SinkHelper SinkHelper = (_IServerEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((SinkHelper.m_OnViewpointEventDelegate != null) && (SinkHelper.m_OnViewpointEventDelegate.Equals(Delegate)))
						{
							//Found a Match
							m_aEventSinkHelpers.RemoveAt(i);
							//Unhook this delegate.
							m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);							

							// Count was read before RemoveAt, so 1 means the list is now empty;
							// with two handlers, the first removal sees 2 and keeps the connection
							// point, the second sees 1 and releases it.
							if (Count == 1)
							{
								//This is the last event in the container.  Clean up the container
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							return;
						}
					}
				}
			}
		}

		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList	m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;
		#endregion
		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}
}
