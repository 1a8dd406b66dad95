/*
 * Retrieves a booking file through ElsavanWebServicesFactory from a local XML Select service. The
 * service answers PNRBFManagement_59 for locator ABC123 with the XML held in the fact. The one
 * rail segment is then passed to RailHelper for its departure and arrival times. xUnit makes a new
 * instance for each fact and calls Dispose afterwards, so every fact gets a fresh service.
 */
using System;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    /// <summary>
    /// The rail helper on the rail (TUR) segments of a booking file retrieved from the loopback
    /// stand-in of the XML Select service.
    /// </summary>
    public class RailHelperTests : IDisposable
    {
        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        [Fact]
        public void A_night_train_arriving_on_new_years_day_arrives_in_the_year_after_its_departure()
        {
            // The held reply has a single TUR non-air segment. Its text gives the departure time
            // TD-2230, the arrival day DTA-01JAN and the arrival time TA-0615, but no year.
            service.Hold("PNRBFManagement_59", "ABC123",
                "<PNRBFManagement_59><PNRBFRetrieve>" +
                "<GenPNRInfo><FileAddr>7F2A</FileAddr><RecLoc>ABC123</RecLoc><OwningAgncyPCC>1AB2</OwningAgncyPCC><CurrentAgncyPCC>1AB2</CurrentAgncyPCC><PriceDataExistInd>N</PriceDataExistInd></GenPNRInfo>" +
                "<NonAirSeg><SegNum>1</SegNum><Status>HK</Status><Type>TUR</Type><Vnd>2C</Vnd><Dt>20301231</Dt><StartPt>PAR</StartPt><NumPersons>1</NumPersons><Text>2C HK1 PAR 31DEC-/S1L1OD/CL-2/DEP-PARIS GARE DE LYON/TD-2230/DTA-01JAN/TA-0615/ARR-MILANO CENTRALE/CF-RL4X2B</Text></NonAirSeg>" +
                "</PNRBFRetrieve></PNRBFManagement_59>");

            BookingFile bookingFile = new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url)).RetrieveBookingFile("ABC123");
            OtherSegment train = bookingFile.Segments.OfType<OtherSegment>().Single();

            // Departure combines the segment date 20301231 with TD-2230.
            Assert.Equal(new DateTime(2030, 12, 31, 22, 30, 0), RailHelper.Instance.GetRailSegmentDepartureDateTime(train));
            // The arrival day 01JAN comes before the 31DEC departure day, so the arrival falls in
            // the following year, 2031.
            Assert.Equal(new DateTime(2031, 1, 1, 6, 15, 0), RailHelper.Instance.GetRailSegmentArrivalDateTime(train));
        }
    }
}
