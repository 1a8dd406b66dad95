/*
 * Tests the internal event provider for the DravaLin terminal-emulation events without a real COM
 * component. A test double acts as both the connection-point container and the connection point.
 * Adding a handler makes the provider ask for the event interface and advise a sink. Firing the
 * sink calls the handler, and removing the handler unadvises its sink by cookie.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using DravaLin;
using Xunit;

namespace Fenvato.Tests.DravaLin
{
    public class TerminalEmulationEventsTests
    {
        /// <summary>Test double of the component's connection point: records what is advised.</summary>
        private sealed class ConnectionPoint : IConnectionPointContainer, IConnectionPoint
        {
            public Guid Requested;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            /// <summary>
            /// Cookies start at 101 and rise with each Advise, so every sink gets its own key in
            /// Sinks.
            /// </summary>
            private int nextCookie = 100;

            /// <summary>
            /// Records the interface id that was asked for and returns this same object as the
            /// connection point.
            /// </summary>
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Requested = riid; ppCP = this; }
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++nextCookie; Sinks.Add(pdwCookie, pUnkSink); }
            public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); }
            /// <summary>
            /// Members the provider does not use in this fact throw if called.
            /// </summary>
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
        }

        [Fact]
        public void Connects_handlers_to_the_terminal_emulation_events_and_disconnects_them()
        {
            var component = new ConnectionPoint();
            // The provider is internal: the runtime creates it for the component's RCW.
            Type providerType = typeof(TerminalEmulationClass).Assembly.GetType("DravaLin._ITerminalEmulationEvents_EventProvider");
            // The constructor that takes the container is not public, so NonPublic must be among
            // the binding flags.
            object provider = Activator.CreateInstance(providerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { component }, null);
            var responses = new List<string>();
            _ITerminalEmulationEvents_OnResponseChangeEventHandler first = xml => responses.Add("first " + xml);
            _ITerminalEmulationEvents_OnStatusMessageEventHandler second = (status, xml) => responses.Add("status " + status);

            // The add and remove accessors are called through reflection because the provider type
            // cannot be named at compile time.
            providerType.GetMethod("add_OnResponseChange").Invoke(provider, new object[] { first });
            providerType.GetMethod("add_OnStatusMessage").Invoke(provider, new object[] { second });
            // Each added handler got its own sink that holds only its delegate. Firing both events
            // on every sink therefore records one entry per handler.
            foreach (_ITerminalEmulationEvents sink in component.Sinks.Values)
            {
                sink.OnResponseChange("<R/>");
                sink.OnStatusMessage(3, "<S/>");
            }
            // Removing the response handler unadvises only its own sink, leaving the status sink
            // in place.
            providerType.GetMethod("remove_OnResponseChange").Invoke(provider, new object[] { first });

            Assert.Equal(typeof(_ITerminalEmulationEvents).GUID, component.Requested);
            Assert.Equal(new[] { "first <R/>", "status 3" }, responses);
            var left = Assert.Single(component.Sinks);
            // The one remaining sink is the SinkHelper whose status delegate is the second
            // handler.
            Assert.Same(second, ((_ITerminalEmulationEvents_SinkHelper)left.Value).m_OnStatusMessageDelegate);
        }
    }
}
