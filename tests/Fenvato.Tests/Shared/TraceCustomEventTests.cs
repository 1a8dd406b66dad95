/*
 * Checks what TraceCustomEvent hands to the trace listeners by capturing it with a listener added
 * around each action. Run registers the listener, runs the action and removes it again. It then
 * requires exactly one object write, which must be a string-to-object dictionary that the tests
 * inspect by key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fenvato.Logging;
using Xunit;

namespace Fenvato.Tests.Shared
{
    public class TraceCustomEventTests
    {
        /// <summary>
        /// Keeps only object writes and their category; the string writes are overridden as no-ops
        /// because TraceListener requires them.
        /// </summary>
        private class CapturingListener : TraceListener
        {
            public readonly List<KeyValuePair<object, string>> Written = new List<KeyValuePair<object, string>>();

            public override void Write(object o, string category)
            {
                Written.Add(new KeyValuePair<object, string>(o, category));
            }

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
            }
        }

        private static IDictionary<string, object> Run(Action execute)
        {
            var listener = new CapturingListener();
            Trace.Listeners.Add(listener);
            try
            {
                execute();
            }
            finally
            {
                // Removed in finally, so a failing action never leaves the listener on the
                // process-wide Trace.Listeners.
                Trace.Listeners.Remove(listener);
            }

            // Exactly one object write is required; a second write from the event fails the test.
            var written = Assert.Single(listener.Written);
            return Assert.IsAssignableFrom<IDictionary<string, object>>(written.Key);
        }

        [Fact]
        public void An_event_goes_to_the_trace_listeners_as_a_dictionary_under_its_category()
        {
            var properties = Run(() =>
            {
                var custom = new TraceCustomEvent("ANALYTICS_CREATE_SSR", TraceCustomEvent.EventType.Trace, "SSR");
                custom.AddProperty("Source", "APIS");
                // Added properties sit beside the fixed Message, Message Type and Category entries
                // in the same dictionary.
                custom.Execute();
            });

            Assert.Equal("ANALYTICS_CREATE_SSR", properties["Message"]);
            Assert.Equal("Trace", properties["Message Type"]);
            Assert.Equal("SSR", properties["Category"]);
            Assert.Equal("APIS", properties["Source"]);
        }

        [Fact]
        public void An_exception_event_is_an_error_that_carries_the_exception()
        {
            var failure = new InvalidOperationException("no host");

            var properties = Run(() => new TraceCustomEvent(failure, "SmartCopy").Execute());

            // Compared upper-cased, so any casing of Error passes.
            Assert.Equal("ERROR", ((string)properties["Message Type"]).ToUpperInvariant());
            Assert.Same(failure, properties["Event Data"]);
            Assert.Equal("no host", properties["Message"]);
        }
    }
}
