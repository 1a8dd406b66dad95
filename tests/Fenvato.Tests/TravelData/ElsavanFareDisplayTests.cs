/*
 * Checks that fare lines whose tariffs carry no currency take it from the display's header line.
 * The held answer names GBP only in its second info message, yet both tariffs are expected in GBP.
 * The conversion factory parses the FD entry into a search, which is then sent to the service held
 * in the field. Each test disposes that service.
 */
using System;
using System.Linq;
using Fenvato.CrypticConverter;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// A fare display (021's FD entry) through the Elsavan web services factory against the
    /// loopback stand-in of the XML Select service: the fare lines' currency column.
    /// </summary>
    public class ElsavanFareDisplayTests : IDisposable
    {
        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        [Fact]
        public void The_fares_of_a_display_are_in_the_currency_its_header_line_names()
        {
            service.Hold("FareQuoteMultiDisplay_27", null,
                "<FareQuoteMultiDisplay_27><FareInfo>" +
                "<InfoMsg><Text>LON-NYC DEPART 15MAR</Text></InfoMsg>" +
                "<InfoMsg><Text>    GBP   FARE   MIN/MAX  AP   SEASONS</Text></InfoMsg>" +
                "<Tariff><UniqueKey>0001</UniqueKey><Type1>Y</Type1><Type1Qual><AirV>ZZ</AirV><Fare>450.00</Fare><FIC>YRT</FIC><Class>Y</Class><RTInd>R</RTInd></Type1Qual></Tariff>" +
                "<Tariff><UniqueKey>0002</UniqueKey><Type1>Y</Type1><Type1Qual><AirV>ZZ</AirV><Fare>120.00</Fare><FIC>MOW</FIC><Class>M</Class></Type1Qual></Tariff>" +
                "</FareInfo></FareQuoteMultiDisplay_27>");
            var search = ConversionFactory.CreateFactory("1G").GetFareDisplaySearch("FD15MARLONNYC", null, null);

            AirfareResponse fares = new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url)).GetFares(search);

            // The amount is formatted with the invariant culture so the expectation holds under
            // any locale.
            Assert.Equal(new[] { "ZZ 450.00 YRT", "ZZ 120.00 MOW" }, fares.Tariffs.Select(t => t.Carrier.Code + " " + t.FareAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + t.FareBasis));
            Assert.Equal(new[] { "GBP", "GBP" }, fares.Tariffs.Select(t => t.FareCurrency.Code));
        }
    }
}
