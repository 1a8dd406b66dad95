/*
 * Checks that consolidating a counter's pending updates merges three increments, made under two
 * headers with different PCCs, into one update from 0 to 3.
 */
using System;
using System.Linq;
using Fenvato.Marketplace.Instrumentation;
using Fenvato.Marketplace.Instrumentation.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Marketplace
{
    public class SmartpointCounterTests
    {
        [Fact]
        public void Consolidating_keeps_every_increment_of_an_entry_extended_in_the_same_hour()
        {
            var counter = new SmartpointCounter(Guid.NewGuid(), "Searches");
            var first = new SmartpointCounterHeader { Pcc = "1AB" };
            var second = new SmartpointCounterHeader { Pcc = "2CD" };

            counter.Increment(first);
            counter.Increment(second);
            counter.Increment(second);
            counter.ConsolidateUpdates();

            // Single fails if consolidation left more than one update behind.
            var update = counter.Updates.Single();
            Assert.Equal(0, update.OldValue);
            Assert.Equal(3, update.NewValue);
        }
    }
}
