/*
 * Exposes three COM events, OnResponseChange, OnUnsolicitedData and OnStatusMessage, as add/remove
 * delegate pairs over one connection point. All three add methods share Init, the connection point
 * and one helper list, and each creates its own sink helper, advises it and assigns only the
 * delegate field for its event. Each remove scans the shared list for its own field, unadvises the
 * match and, if that was the last helper of any event, releases the connection point so the next
 * add runs Init again. Every method locks the instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace DravaLin
{
	/// <summary>
	///Event sink container for the _ITerminalEmulationEvents
	///</summary>
	internal sealed partial class _ITerminalEmulationEvents_EventProvider : _ITerminalEmulationEvents_Event, IDisposable
	{
		public _ITerminalEmulationEvents_EventProvider(Object objIn)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)objIn;
		}
		#region Event_Related
		private void Init()
		{
			IConnectionPoint pCP = null;
			// The source interface ID is built from a fixed 16-byte table and passed by reference
			// to FindConnectionPoint.
			Guid sourceIID = new Guid(new byte[] { 0x54, 0xd3, 0x13, 0x5e, 0x4, 0xb3, 0xd3, 0x11, 0xa7, 0xc4, 0x0, 0xc0, 0x4f, 0x57, 0x5, 0xd9 });
			IConnectionPointContainer pCPC = m_ConnectionPointContainer;

			pCPC.FindConnectionPoint(ref sourceIID, out pCP);

			m_ConnectionPoint = (IConnectionPoint)pCP;
			m_aEventSinkHelpers = new ArrayList();
		}
		//Delegate Helper function
		public void add_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Delegate)
		{
			lock(this)
			{
				// Init runs on the first add, and again after a remove has released the connection
				// point and nulled it.
				if (m_ConnectionPoint  == null) Init();
				
				_ITerminalEmulationEvents_SinkHelper EventSink = new _ITerminalEmulationEvents_SinkHelper();
				int cookie;
	
				m_ConnectionPoint.Advise(EventSink, out cookie);

				EventSink.m_dwCookie = cookie;
				EventSink.m_OnResponseChangeDelegate = Delegate;
				m_aEventSinkHelpers.Add(EventSink);
			}
		}
		//Delegate Helper function
		public void remove_OnResponseChange(_ITerminalEmulationEvents_OnResponseChangeEventHandler Delegate)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int Count = m_aEventSinkHelpers.Count;

					// The loop bound is the count read before any removal, and the method returns
					// right after its single RemoveAt, so shifted indexes are never read.
					for (int i = 0; i < Count; i++)
					{
						_ITerminalEmulationEvents_SinkHelper SinkHelper = (_ITerminalEmulationEvents_SinkHelper)m_aEventSinkHelpers[i];
						// The null check passes over helpers whose OnResponseChange field was
						// never assigned. Only the first equal delegate is removed, so a handler
						// added twice needs two removes, and a delegate that was never added
						// changes nothing.
						if ((SinkHelper.m_OnResponseChangeDelegate != null) && (SinkHelper.m_OnResponseChangeDelegate.Equals(Delegate)))
						{
							//Found a Match
							m_aEventSinkHelpers.RemoveAt(i);
							//Unhook this delegate.
							m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);							

							// Because the list is shared, Count includes helpers for all three
							// events. With one OnResponseChange and one OnStatusMessage handler,
							// the first removal sees 2 and keeps the connection point; the second
							// sees 1, releases it and nulls both fields.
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

		//Delegate Helper function
		public void add_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Delegate)
		{
			lock(this)
			{
				if (m_ConnectionPoint  == null) Init();
				
				_ITerminalEmulationEvents_SinkHelper EventSink = new _ITerminalEmulationEvents_SinkHelper();
				int cookie;
	
				m_ConnectionPoint.Advise(EventSink, out cookie);

				EventSink.m_dwCookie = cookie;
				// As in the other add methods, the cookie from Advise stays on the helper so the
				// matching remove can pass it to Unadvise.
				EventSink.m_OnUnsolicitedDataDelegate = Delegate;
				m_aEventSinkHelpers.Add(EventSink);
			}
		}
		//Delegate Helper function
		public void remove_OnUnsolicitedData(_ITerminalEmulationEvents_OnUnsolicitedDataEventHandler Delegate)
		{
			lock(this)
			{
				// Before any add, or after the last remove, the list is null and the call does
				// nothing.
				if (m_aEventSinkHelpers != null)
				{
					int Count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < Count; i++)
					{
						_ITerminalEmulationEvents_SinkHelper SinkHelper = (_ITerminalEmulationEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((SinkHelper.m_OnUnsolicitedDataDelegate != null) && (SinkHelper.m_OnUnsolicitedDataDelegate.Equals(Delegate)))
						{
							//Found a Match
							m_aEventSinkHelpers.RemoveAt(i);
							//Unhook this delegate.
							m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);							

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

		//Delegate Helper function
		public void add_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Delegate)
		{
			lock(this)
			{
				if (m_ConnectionPoint  == null) Init();
				
				_ITerminalEmulationEvents_SinkHelper EventSink = new _ITerminalEmulationEvents_SinkHelper();
				int cookie;
	
				m_ConnectionPoint.Advise(EventSink, out cookie);

				EventSink.m_dwCookie = cookie;
				EventSink.m_OnStatusMessageDelegate = Delegate;
				m_aEventSinkHelpers.Add(EventSink);
			}
		}
		//Delegate Helper function
		public void remove_OnStatusMessage(_ITerminalEmulationEvents_OnStatusMessageEventHandler Delegate)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int Count = m_aEventSinkHelpers.Count;

					for (int i = 0; i < Count; i++)
					{
						_ITerminalEmulationEvents_SinkHelper SinkHelper = (_ITerminalEmulationEvents_SinkHelper)m_aEventSinkHelpers[i];
						if ((SinkHelper.m_OnStatusMessageDelegate != null) && (SinkHelper.m_OnStatusMessageDelegate.Equals(Delegate)))
						{
							//Found a Match
							m_aEventSinkHelpers.RemoveAt(i);
							//Unhook this delegate.
							m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);							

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
			// Invokes Finalize on this instance through reflection, then asks the garbage
			// collector not to finalize it again.
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}
}
