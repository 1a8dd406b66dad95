using System;
using System.Linq;
using System.Reflection;
using Fenvato.Smartpoint.Helpers.Core;
using Xunit;
using PriceAsOneTicketPlugin = Fenvato.Quavanor.Plugins.Smartpanel.PriceAsOneTicket.Plugin;

namespace Fenvato.Tests.Smartpoint
{
    // The price-as-one-ticket plug-in (015) hooks itself on the entries sent once the program is
    // ready: it waits for the ready event the program raises at start (its Quavanor names stand
    // for the Smartpoint ones).
    public class ReadyEventTests
    {
        private const string Waits = "waits for the ready event";

        [Fact]
        public void The_price_as_one_ticket_plugin_waits_for_the_programs_ready_event()
        {
            // In a domain of its own: the plug-in registers its services in the container builder
            // that every plug-in shares.
            AppDomain domain = AppDomain.CreateDomain("PriceAsOneTicket", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(StartThePlugin);
                Assert.Equal(true, domain.GetData(Waits));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void StartThePlugin()
        {
            var plugin = new PriceAsOneTicketPlugin();
            plugin.Execute();
            object shared = typeof(CoreHelper).GetField("Shared", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var handlers = (Delegate)shared.GetType().GetField("SmartpointReady", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shared);
            AppDomain.CurrentDomain.SetData(Waits, handlers != null && handlers.GetInvocationList().Any(handler => handler.Target == plugin));
        }
    }
}
