/*
 * Base for named counters: subclasses supply Type and Name, while this class holds the int count,
 * which starts at 0 and goes back to 0 on Reset.
 */
using System;
using Fenvato.Core.Services.Statistic;
using Fenvato.Core.Services.Statistic.Interfaces;

namespace Fenvato.HotelRetail.Statistic.Models
{
    internal abstract class CountTracker : ICountTracker
    {
        private int count;

        public abstract TrackingType Type { get; }
        public abstract string Name { get; }

        public int Count { get { return count; } }
        public void Increment()
        {
            count++;
        }

        public void Decrement()
        {
            // There is no floor, so Decrement at 0 yields -1.
            count--;
        }

        public void Reset()
        {
            count = 0;
        }
    }
}
