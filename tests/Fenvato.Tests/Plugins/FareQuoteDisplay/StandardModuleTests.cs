using System;
using Fenvato.Smartpoint.FareQuoteDisplay.Module.Std;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.Plugins.FareQuoteDisplay
{
    /// <summary>
    /// The standard fare quote display module (part 028, on part 027): the whole reply of a fare
    /// quote entry, gathered over the host's pages, as the branded-fare screen shows it.
    /// </summary>
    public class StandardModuleTests : IDisposable
    {
        private readonly XmlSelectServiceStandIn host = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void A_paged_fare_quote_is_gathered_whole_and_keeps_only_its_last_two_rules_and_payment_links()
        {
            host.HoldScreen("FQ", "FARE QUOTE 1 ADT\nRULES:>FN1\nFOP:>F*CA\n)>\n");
            // The next page starts again with the header the host repeats.
            host.HoldScreen("MD", "FARE QUOTE 1 ADT\nRULES:>FN2\nLAST DAY TO PURCHASE 12JUN\n");
            var factory = new ElsavanWebServicesFactory("PROFILE1", new Uri(host.Url));

            var lines = new ContentRetrieve().GetAllLinesFromResponse(factory, "FQ");

            Assert.Equal(new[] { "FARE QUOTE 1 ADT", "FOP:>F*CA", "RULES:>FN2", "LAST DAY TO PURCHASE 12JUN" }, lines);
        }
    }
}
