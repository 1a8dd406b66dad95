/*
 * Records one counter change from OldValue to NewValue, together with its header and a UTC time
 * stamped when the update is created.
 */
using System;

namespace Fenvato.Marketplace.Instrumentation.Smartpoint
{
	public class SmartpointCounterUpdate
	{
		/// <summary>
		/// Fixed at construction. SetNewValueTo changes the new value and the time, but never the
		/// header or OldValue.
		/// </summary>
		private readonly SmartpointCounterHeader header;
		private int oldValue;
		private int newValue;
		private DateTime updatedTimestampUtc;

		public SmartpointCounterUpdate(SmartpointCounterHeader header, int oldvalue, int newvalue)
		{
			OldValue = oldvalue;
			NewValue = newvalue;
			this.header = header;
			// The creation time is the default; the internal setter lets code in this assembly set
			// a different time.
			UpdateTimeUtc = DateTime.UtcNow;
		}

		public int OldValue
		{
			get { return oldValue; }
			private set { oldValue = value; }
		}

		public int NewValue
		{
			get { return newValue; }
			private set { newValue = value; }
		}

		public SmartpointCounterHeader Header
		{
			get { return header; }
		}

		public DateTime UpdateTimeUtc
		{
			get { return updatedTimestampUtc; }
			internal set { updatedTimestampUtc = value; }
		}

		public bool IsAncient
		{
			get
			{
				// Compares only the hour fields, so an update made at 10:59 counts as ancient at
				// 11:00 UTC.
				int currentHour = UpdateTimeUtc.Hour;
				int nowHour = DateTime.UtcNow.Hour;
				return currentHour != nowHour;
			}
		}

		/// <summary>
		/// Extends the update and keeps its old value. For example, an update 3→5 followed by
		/// SetNewValueTo(8) becomes 3→8, with the time refreshed.
		/// </summary>
		public void SetNewValueTo(int newvalue)
		{
			UpdateTimeUtc = DateTime.UtcNow;
			NewValue = newvalue;
		}
	}
}
