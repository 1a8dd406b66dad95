using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Marketplace.Instrumentation.Smartpoint;

namespace Fenvato.Marketplace.Instrumentation
{
	/// <summary>
	/// Counters kept in one named collection per owner guid. An owner key can exist with no
	/// counters under it, and a counter can exist with no updates.
	/// </summary>
	public class Counters
	{
		#region Fields

		private readonly Dictionary<Guid, NamedItemCollection<SmartpointCounter>> counters;

		#endregion

		#region Constructor

		internal Counters()
		{
			counters= new Dictionary<Guid, NamedItemCollection<SmartpointCounter>>();
		}

		#endregion

		#region Properties

		public bool Empty
		{
			get
			{
				if (!counters.Keys.Any())
				{
					return true;
				}
				// True when there are no owners, or when no counter in any group has an update.
				// Counters with no updates count as empty.
				return counters.Values.All(countersCollection => !countersCollection.Any(counter => counter.Updates.Any()));
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets all the owners of all the counter stored
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Guid> GetAllOwners()
		{
			foreach (Guid guid in counters.Keys)
			{
				yield return guid;
			}
		}

		/// <summary>
		/// Gets the counters for the specified owner
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public NamedItemCollection<SmartpointCounter> All(Guid guid)
		{
			// Returns null for an unknown owner rather than an empty collection, so callers must
			// check.
			return counters.ContainsKey(guid) ?
				counters[guid]
				: null;
		}

		/// <summary>
		/// Enumerates all the counter groups
		/// </summary>
		public IEnumerable<Guid> CounterGroups
		{
			get { return counters.Keys; }
		}

		/// <summary>
		/// Gets the specified counter based on it's owner guid and its name.
		/// </summary>
		/// <param name="guid"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public SmartpointCounter this[Guid guid, string name] 
		{
			get
			{
				NamedItemCollection<SmartpointCounter> collection = All(guid);
				// Null when the owner has no group; otherwise the lookup is left to TryGet.
				return collection!=null ?
					collection.TryGet(name)
					: null;
			}
		}

		/// <summary>
		/// Adds a new counter with the specific name and with the specified owner.
		/// </summary>
		/// <param name="guid">Owner guid</param>
		/// <param name="name">Counter name (Avarage,Max,Min,etc.)</param>
		public SmartpointCounter Add(Guid guid, string name)
		{
			SmartpointCounter counter = new SmartpointCounter(guid, name);
			return InsertCounter(counter);
		}

		/// <summary>
		/// Adds a counter (deep insert of a counters that already exist on another counter holder class).
		/// </summary>
		/// <param name="counter"></param>
		private SmartpointCounter InsertCounter(SmartpointCounter counter)
		{
			// The owner's group is created on its first counter.
			if (!counters.ContainsKey(counter.OwnerGuid))
			{
				counters.Add(counter.OwnerGuid, new NamedItemCollection<SmartpointCounter>());
			}

			return counters[counter.OwnerGuid].Add(counter);
		}

		/// <summary>
		/// Converts the counters to a flat enumerable, removing the group hierarchy.
		/// </summary>
		/// <returns></returns>
		internal IEnumerable<SmartpointCounter> AsFlatEnumerable()
		{
			foreach (NamedItemCollection<SmartpointCounter> counterGroup in counters.Values)
			{
				// Null groups are skipped.
				if (counterGroup != null)
				{
					foreach (SmartpointCounter counter in counterGroup)
					{
						yield return counter;
					}
				}
			}
		}

		/// <summary>
		/// When we get the counters from a client. We would want to bulk insert them.
		/// </summary>
		/// <param name="allCounters"></param>
		internal void InsertRange(IEnumerable<SmartpointCounter> allCounters)
		{
			foreach (SmartpointCounter counter in allCounters)
			{
				InsertCounter(counter);
			}
		}

		/// <summary>
		/// Merges the current values of the other counters into these counters.
		/// </summary>
		/// <param name="otherCounters"></param>
		internal void MergeWith(Counters otherCounters)
		{
			// Only the current value is carried over; the other counter's update list is not read
			// here.
			foreach (SmartpointCounter counter in otherCounters.AsFlatEnumerable())
			{
				SmartpointCounter ourCounter = GetOrCreateCounter(counter.OwnerGuid, counter.Name);
				ourCounter.SetValue(counter.Value);
			}
		}

		/// <summary>
		/// true merger
		/// </summary>
		internal void MergeWithHistory(Counters otherCounters)
		{
			// Each update of the other counter is appended to ours. The value is not set directly
			// here.
			foreach (SmartpointCounter counter in otherCounters.AsFlatEnumerable())
			{
				SmartpointCounter ourCounter = GetOrCreateCounter(counter.OwnerGuid, counter.Name);

				foreach (SmartpointCounterUpdate update in counter.Updates)
				{
					ourCounter.AddUpdate(update);
				}
			}
		}

		/// <summary>
		/// Gets a counter from the specified owner and with the specified name, from the counentr holder and if it isn't
		/// found creates a new one.
		/// It's a helper method and saves us a check everytime we want to add an update.
		/// </summary>
		/// <param name="guid"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public SmartpointCounter GetOrCreateCounter(Guid guid, string name)
		{
			if (!counters.ContainsKey(guid))
			{
				counters.Add(guid, new NamedItemCollection<SmartpointCounter>());
			}

			// Names match with ==, so the match is ordinal and case-sensitive. Reusing an existing
			// counter keeps repeated merges from adding a second counter with the same name.
			SmartpointCounter existingCounter = counters[guid].FirstOrDefault(x => x.Name == name);
			if (existingCounter != null)
			{
				return existingCounter;
			}

			SmartpointCounter newCounter = new SmartpointCounter(guid, name);
			counters[guid].Add(newCounter);
			return newCounter;
		}

		/// <summary>
		/// After we have send them to the sever (or anywhere else) we don't need them anymore.
		/// </summary>
		public void ResetAll()
		{
			// Owner groups and counters stay in place; only each counter's Reset is called.
			foreach (SmartpointCounter counter in AsFlatEnumerable())
			{
				counter.Reset();
			}
		}

		#endregion
	}
}
