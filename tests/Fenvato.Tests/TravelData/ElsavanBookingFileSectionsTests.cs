using System;
using System.IO;
using System.Linq;
using Fenvato.Tests.Smartpoint;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using XmlSelectService;
using Xunit;

namespace Fenvato.Tests.TravelData
{
    /// <summary>
    /// The booking file sections that the PNR viewer (030), the booking file panel (126) and the
    /// car and hotel sell confirmations (039, 032) read, through the Elsavan web services factory
    /// against the XML Select stand-in.
    /// </summary>
    public class ElsavanBookingFileSectionsTests : IDisposable
    {
        private readonly XmlSelectServiceStandIn service = new XmlSelectServiceStandIn();

        public void Dispose()
        {
            service.Dispose();
        }

        private ElsavanWebServicesFactory CreateFactory()
        {
            return new ElsavanWebServicesFactory("PROFILE1", new Uri(service.Url));
        }

        [Fact]
        public void The_sample_booking_gives_its_ticketing_origin_car_hotel_and_supplementary_sections()
        {
            // The README's try: *JQ7P2M with the stand-in's sample folder.
            service.HoldAnswers(Path.Combine(SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs", "XmlSelectService", "sample"));

            BookingFile bookingFile = CreateFactory().RetrieveBookingFile("JQ7P2M");

            Assert.Equal("8VN3", bookingFile.OwningAgencyPcc);
            Assert.Equal("LON", bookingFile.OriginalBookingLocation.Substring(0, 3));
            Assert.Equal(TicketIssuance.Automatic, bookingFile.TicketIssue.IssuanceType);
            Assert.Equal(new[] { "8VN3", "TICKET BY 01JUN" }, new[] { bookingFile.TicketIssue.BranchPcc, bookingFile.TicketIssue.Text });
            Assert.Equal(new DateTime(2027, 6, 1), bookingFile.TicketIssue.ActionDateTime);
            Assert.False(bookingFile.TicketIssue.TicketHaveBeenIssued);
            Assert.Equal(new[] { 1, 2, 3, 4 }, bookingFile.Segments.Select(s => s.SegmentNumber));

            CarRentalSegment car = bookingFile.CarRentalSegments.Single();
            Assert.Equal("ZE - ICAR", car.ToString());
            Assert.Equal(new[] { "JFK", "K4471203" }, new[] { car.Location.Code, car.ConfirmationNumber });
            Assert.Equal(new DateTime(2027, 6, 19, 15, 0, 0), car.EndDateTime);
            Assert.Equal(1, car.SegmentNumberOfCars);

            HotelSegment hotel = bookingFile.HotelSegments.Single();
            Assert.Equal(new[] { "HI", "12345", "NYC", "H77120945" }, new[] { hotel.Vendor.Code, hotel.PropertyNumber, hotel.PropertyLocation.Code, hotel.ConfirmationNumber });
            Assert.Equal(new[] { 7, 1, 2 }, new[] { hotel.NumberOfNights, hotel.NumberOfRooms, hotel.NumberOfPersons });
            Assert.Equal("USD189.00", hotel.RateAmountCurrency + hotel.RateAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("SI HIGH FLOOR", hotel.OptionalData.Single().Code + " " + hotel.OptionalData.Single().Description);

            BookingFileOtherSupplementaryInformation osi = bookingFile.OtherSupplementaryInformationRemarks.Single();
            Assert.Equal("1 BA VIP PASSENGER WALKER/PETER MR", osi.Number + " " + osi.Carrier.Code + " " + osi.Message);
            BookingFileManualSsr ssr = bookingFile.ManualSsrs.Single();
            Assert.Equal("2 OTHS BA HK WHEELCHAIR AT GATE", string.Join(" ", ssr.Number, ssr.Code, ssr.VendorCode, ssr.StatusCode, ssr.Text));
            BookingFileRemark remark = bookingFile.ItineraryRemarks.Single();
            Assert.Equal(1, remark.SegmentNumber);
            Assert.Equal("CHECK IN THREE HOURS BEFORE DEPARTURE", remark.Text);
            SeatAllocation seat = bookingFile.SeatAllocations.Single();
            Assert.Same(bookingFile.AirSegments[0], seat.Segment);
            Assert.Same(bookingFile.Passengers[0], seat.Passenger);
            Assert.Equal("23A HK", seat.RowNumber + seat.SeatCode + " " + seat.StatusCode);
            Assert.True(seat.NonSmoking);
            BookingFileVendorRemark vendorRemark = bookingFile.VendorRemarks.Single();
            Assert.Equal(VendorType.Air, vendorRemark.VendorType);
            Assert.Equal("BA PLS ADV TKT NBR BY 01JUN", vendorRemark.VendorCode + " " + vendorRemark.Remark);
            BookingFileReminder reminder = bookingFile.Reminders.Single();
            Assert.Equal(new DateTime(2027, 6, 1, 9, 0, 0), reminder.ActionDateTime);
            Assert.Equal("1 8VN3 10*1 CONFIRM HOTEL RATE", reminder.Number + " " + reminder.Pcc + " " + reminder.QueueNumber + "*" + reminder.QueueCategory + " " + reminder.Remark);
        }

        [Fact]
        public void A_booking_without_a_ticketing_field_and_an_answer_without_a_booking_give_an_unknown_ticketing()
        {
            // The viewer and the panel read TicketIssue.IssuanceType of every booking they show.
            service.Hold("PNRBFManagement_59", "ABC123", "<PNRBFManagement_59><PNRBFRetrieve><GenPNRInfo><RecLoc>ABC123</RecLoc></GenPNRInfo></PNRBFRetrieve></PNRBFManagement_59>");

            Assert.Equal(TicketIssuance.Unknown, CreateFactory().RetrieveBookingFile("ABC123").TicketIssue.IssuanceType);
            BookingFile notFound = CreateFactory().RetrieveBookingFile("XYZ999");
            Assert.True(notFound.BookingFileContainsNoData);
            Assert.Equal(TicketIssuance.Unknown, notFound.TicketIssue.IssuanceType);
        }

        [Fact]
        public void A_request_for_the_current_booking_after_a_retrieve_by_locator_gets_that_booking()
        {
            // The panel's refresh and a typed *R ask for the current booking file, by no locator.
            service.Hold("PNRBFManagement_59", "ABC123", "<PNRBFManagement_59><PNRBFRetrieve><GenPNRInfo><RecLoc>ABC123</RecLoc></GenPNRInfo></PNRBFRetrieve></PNRBFManagement_59>");
            ElsavanWebServicesFactory factory = CreateFactory();
            Assert.True(factory.RetrieveCurrentBookingFile().BookingFileContainsNoData);

            factory.RetrieveBookingFile("ABC123");

            Assert.Equal("ABC123", factory.RetrieveCurrentBookingFile().RecordLocator);
        }

        [Fact]
        public void A_car_sell_finds_the_sold_car_in_the_booking_it_reads_again()
        {
            // 039 looks the sold car up in the re-read booking by its pick-up and return date and
            // time, car type and vendor, then shows that segment's cars, place, confirmation and
            // optional fields. The host books what the sell sends and gives it back.
            service.Hold("PNRBFManagement_59", "ZE", "<PNRBFManagement_59><CarSegSell><Status>HK</Status><ConfNum>K4471203</ConfNum></CarSegSell></PNRBFManagement_59>");
            service.Hold("PNRBFManagement_59", null, File.ReadAllText(Path.Combine(SmartpointProgram.OutputFolder(string.Empty), "..", "..", "..", "stubs", "XmlSelectService", "sample", "PNRBFManagement_59_JQ7P2M.xml")));
            ElsavanWebServicesFactory factory = CreateFactory();
            var sold = new CarRentalSegment(factory)
            {
                Vendor = new CarRentalVendor("ZE"),
                Location = new IataLocation("JFK"),
                CarType = new CarType("ICAR"),
                StartDateTime = new DateTime(2027, 6, 12, 12, 0, 0),
                EndDateTime = new DateTime(2027, 6, 19, 15, 0, 0)
            };

            BookingFileResponse response = factory.BookCarSegment(sold, new CarBookingParameters { CorporateDiscountNumber = "A12345" });

            Assert.Contains("<StartDt>20270612</StartDt><StartTm>1200</StartTm><EndDt>20270619</EndDt><EndTm>1500</EndTm><Type>ICAR</Type>", service.Requests.First());
            Assert.Contains("<OptFldID><ID>CD</ID><Contents>A12345</Contents></OptFldID>", service.Requests.First());
            Assert.True(response.CarSegmentSellSucceeded);
            Assert.Equal("CONF K4471203", response.InformationMessages.Single());
            CarRentalSegment lastSegment = response.BookingFile.CarRentalSegments.Single(c => c.StartDateTime == sold.StartDateTime
                && c.EndDateTime == sold.EndDateTime && c.CarType.PseudoTypeCode == sold.CarType.PseudoTypeCode && c.Vendor.Code == sold.Vendor.Code);
            Assert.Equal(new[] { "1", "JFK", "K4471203" }, new[] { lastSegment.SegmentNumberOfCars.ToString(), lastSegment.Location.Code, lastSegment.ConfirmationNumber });
            Assert.Equal("CD A12345", lastSegment.OptionalData.Single().Code + " " + lastSegment.OptionalData.Single().Description);
        }

        [Fact]
        public void A_car_sell_the_host_refuses_gives_its_message()
        {
            // The host answers a refused request with its own ErrText and no sell; 039 shows the
            // errors and, for an unsuccessful sell, refreshes no booking.
            service.Hold("PNRBFManagement_59", "ZE", "<PNRBFManagement_59><ErrText><Text>INVALID CAR TYPE</Text></ErrText></PNRBFManagement_59>");
            ElsavanWebServicesFactory factory = CreateFactory();
            var car = new CarRentalSegment(factory) { Vendor = new CarRentalVendor("ZE"), Location = new IataLocation("JFK"), CarType = new CarType("XXXX") };

            BookingFileResponse response = factory.BookCarSegment(car, new CarBookingParameters());

            Assert.Equal("INVALID CAR TYPE", response.ErrorMessages.Single());
            Assert.False(response.CarSegmentSellSucceeded || response.Successful);
        }
    }
}
