/*
 * Keeps a counter store and a value store together so they can be loaded, merged, split and purged
 * as one. For counters, MergeWith copies only each counter's current value, while the history
 * variants append every update. Where values are merged, clones of the other instance's values are
 * used. SplitByHours sorts one instance into two new ones by update hour and modification hour.
 */
using System;

namespace Fenvato.Marketplace.Instrumentation
{
	public class InstrumentationData
	{
		#region Fields

		private readonly Counters myCounters;

		private readonly InstrumentationValues myValues;

		#endregion

		#region Constructor

		public InstrumentationData()
		{
			myCounters = new Counters();
			myValues = new InstrumentationValues();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the data from the disk
		/// </summary>
		/// <param name="folder"></param>
		public void Initialize(string folder)
		{
			// The serializer is given this instance to read the folder's data into.
			InstrumentationSerializer serializer = new InstrumentationSerializer(folder);
			serializer.ReadData(this);
		}

		#endregion

		#region Properties

		public Counters Counters
		{
			get { return myCounters; }
		}

		public InstrumentationValues Values
		{
			get { return myValues; }
		}

		#endregion

		#region Methods

		public void MergeWith(InstrumentationData other)
		{
			Counters.MergeWith(other.Counters);
			Values.MergeWith(other.Values);
		}

		public void MergeWithHistory(InstrumentationData other)
		{
			Counters.MergeWithHistory(other.Counters);
			Values.MergeWith(other.Values);
		}

		public void MergeCountersWithHistory(InstrumentationData other)
		{
			// Only counter history is merged here; values are left as they are.
			Counters.MergeWithHistory(other.Counters);
		}

		public static InstrumentationData[] SplitByHours(InstrumentationData dataToSplit, DateTime now)
		{
			InstrumentationData firstData = new InstrumentationData();
			InstrumentationData secondData = new InstrumentationData();

			// For example, now 00:30 gives firstTime 23. Any update outside that hour, including
			// one in the current hour, goes to secondData.
			int firstTime = now.Subtract(new TimeSpan(1, 0, 0)).Hour;
			int secondTime = now.Hour;

			foreach (var counter in dataToSplit.Counters.AsFlatEnumerable())
			{
				foreach (var update in counter.Updates)
				{
					InstrumentationData data = update.UpdateTimeUtc.Hour == firstTime ? firstData : secondData;
					var ourCounter = data.Counters.GetOrCreateCounter(counter.OwnerGuid, counter.Name);
					ourCounter.AddUpdate(update);
					// Setting the value after each update leaves every split counter holding the
					// NewValue of its last update, in iteration order.
					ourCounter.SetValue(update.NewValue);
				}
			}

			foreach (var value in dataToSplit.Values.All)
			{
				InstrumentationData data = value.ModifiedDateTime.Hour == firstTime ? firstData : secondData;
				data.Values.Add(value);
			}

			// Index 0 holds the previous hour and index 1 holds everything else.
			return new[]{firstData,secondData};
		}

		public void Purge()
		{
			foreach (var counter in Counters.AsFlatEnumerable())
			{
				counter.Purge();
			}
		}

		public bool Empty
		{
			get { return Counters.Empty && Values.Empty; }
		}

		#endregion
	}
}
