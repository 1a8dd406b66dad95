using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Marketplace.Instrumentation.Smartpoint
{
    /// <summary>
    /// Counter whose value starts again from 0 in each new UTC hour. Its history folds increments
    /// that share a header into one entry.
    /// </summary>
    public class SmartpointCounter : INamedItem
    {
        private readonly string name;
        private DateTime lastUpdateTime;
        private readonly List<SmartpointCounterUpdate> updates;
        private int value;
        private Guid ownerGuid;
        public Guid OwnerGuid
        {
            get
            {
                return ownerGuid;
            }
            internal set
            {
                ownerGuid = value;
            }
        }

        public SmartpointCounter(Guid owner, string name)
        {
            this.name = name;
            value = 0;
            OwnerGuid = owner;
            updates = new List<SmartpointCounterUpdate>();
            lastUpdateTime = DateTime.UtcNow;
        }

        public string Name { get { return name; } }

        public int Value
        {
            get { return value; }
        }

        internal void SetValue(int newValue)
        {
            value = newValue;
        }

        public IEnumerable<SmartpointCounterUpdate> Updates { get { return updates; } }

        internal SmartpointCounter(Guid owner, string name, IEnumerable<SmartpointCounterUpdate> updateHistory)
            : this(owner, name)
        {
            SetUpdates(updateHistory);
        }

        /// <summary>
        /// Clearing first makes the given history replace the old one. The value comes from the
        /// last entry's NewValue. Null or empty input leaves the value at 0.
        /// </summary>
        private void SetUpdates(IEnumerable<SmartpointCounterUpdate> counterUpdates)
        {
            updates.Clear();
            if (counterUpdates != null && counterUpdates.Any())
            {
                updates.AddRange(counterUpdates);
                value = updates.Last().NewValue;
            }
        }

        public void Increment(SmartpointCounterHeader header)
        {
            Increment(header, 1);
        }

        public void Increment(SmartpointCounterHeader header, int valueToAdd)
        {
            // Compares the UTC date and hour of day of the last change with the current ones; when they differ,
            // the count starts again from 0.
            var now = DateTime.UtcNow;
            var currentHour = now.Hour;
            if (lastUpdateTime.Hour != currentHour || lastUpdateTime.Date != now.Date)
            {
                //this counter has been updated in a different hour, so it will be reset
                value = 0;
            }

            var newValue = value + valueToAdd;
            var latestUpdate = updates.LastOrDefault();
            // A new entry opens when there is no history, the header differs from the last
            // entry's, or that entry is ancient. Otherwise the last entry is extended.
            if (latestUpdate == null || !header.Equals(latestUpdate.Header) || latestUpdate.IsAncient) //NOTE THAT NOW this is per-counter and not counter::header
            {
                //this is either the fist update, or the counter header has changed, or the reset was detected, or the last update was long time ago - this should be recorded in a new update history item
                GenerateNewUpdate(header, newValue);
            }
            else
            {
                //we have done some updates with the same header on the same counter - we can change the current value irrespectively of it's state (either (probably) serverside and replies from counter servers or clientside and locally sampled values have been merged so far)
                newValue = value + valueToAdd;

                latestUpdate.SetNewValueTo(newValue);
            }

            // Must run after GenerateNewUpdate, which records the current field as the entry's old
            // value.
            value = newValue;
            lastUpdateTime = DateTime.UtcNow;

        }

        private void GenerateNewUpdate(SmartpointCounterHeader header, int newValue)
        {
            var update = new SmartpointCounterUpdate(header, value, newValue);
            updates.Add(update);
        }

        /// <summary>
        /// Keeps the value, so the next Increment opens a fresh entry that starts from it.
        /// </summary>
        internal void Purge()
        {
            updates.Clear();
        }

        internal void AddUpdate(SmartpointCounterUpdate update)
        {
            updates.Add(update);
        }

        /// <summary>
        /// Adds the change of each later entry, in time order, onto the earliest entry. Example:
        /// entries 0→3, 3→5 and 0→2 give one entry 0→7, dated at the latest entry. An empty history
        /// still yields one entry with a null header and 0→0.
        /// </summary>
        public void ConsolidateUpdates()
        {
            var oldValue = 0;
            var upTo = 0;
            SmartpointCounterHeader sch = null;
            DateTime updateTime = DateTime.UtcNow;

            if (updates.Count == 1)
            {
                oldValue = 0;
                upTo = updates.FirstOrDefault().NewValue;
                updateTime = updates.FirstOrDefault().UpdateTimeUtc;
                sch = updates.FirstOrDefault().Header;
            }
            else if (updates.Count > 1)
            {
                var firstUpdate = updates.OrderBy(u => u.UpdateTimeUtc).FirstOrDefault();

                if (firstUpdate != null)
                {
                    oldValue = firstUpdate.OldValue;
                    upTo = firstUpdate.NewValue;
                    sch = firstUpdate.Header;

                    updates.Where(t => t != firstUpdate).OrderBy(t => t.UpdateTimeUtc).ToList().ForEach(u => upTo += u.NewValue - u.OldValue);
                }

                var lastUpdate = updates.OrderBy(u => u.UpdateTimeUtc).LastOrDefault();
                if (lastUpdate != null)
                {
                    updateTime = lastUpdate.UpdateTimeUtc;
                }
            }

            var consolidatedUpdate = new SmartpointCounterUpdate(sch, oldValue, upTo);
            consolidatedUpdate.UpdateTimeUtc = updateTime;

            updates.Clear();
            updates.Add(consolidatedUpdate);
        }

        public void Reset()
        {
            Purge();
            value = 0;
            lastUpdateTime = DateTime.UtcNow;
        }


    }
}
