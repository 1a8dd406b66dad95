/*
 * Tests the ticket helper's coupon and filed-fare reads against a desktop session whose records
 * each test sets by request type and key. xUnit builds a new CouponTests for every test and
 * disposes it afterwards. Each test therefore starts with a fresh DesktopSession and its own list
 * of sent requests.
 */
using System;
using System.Linq;
using Fenvato.TicketHelper;
using Fenvato.Tests.GDTools;
using Xunit;

namespace Fenvato.Tests.TicketHelper
{
    public class CouponTests : IDisposable
    {
        private readonly DesktopSession session = new DesktopSession();

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void A_ticket_number_as_typed_is_read_into_its_coupons()
        {
            // The record is keyed by the ticket number without spaces, the form the helper must
            // send however the number was typed.
            session.Desktop.SetRecord("TicketRetrieval", "1761234567890",
                "<TicketRetrieval><ETicket><TktNum>1761234567890</TktNum>" +
                "<Coupon><CpnNum>1</CpnNum><Status>O</Status><AirV>EK</AirV><FltNum>8</FltNum><BIC>Y</BIC><StartDt>10MAR</StartDt>" +
                "<StartAirp>LHR</StartAirp><EndAirp>DXB</EndAirp><StartTm>2040</StartTm></Coupon>" +
                "<Coupon><CpnNum>2</CpnNum><Status>F</Status><AirV>EK</AirV><FltNum>1</FltNum><BIC>Y</BIC><StartDt>20MAR</StartDt>" +
                "<StartAirp>DXB</StartAirp><EndAirp>LHR</EndAirp><StartTm>0745</StartTm></Coupon>" +
                "</ETicket></TicketRetrieval>");

            // Typed with a space after the first three digits; the request check below shows the
            // space dropped.
            var coupons = Fenvato.TicketHelper.Helper.FindCoupons("176 1234567890", false);

            // Each coupon text joins carrier, flight number, booking class, start date, the two
            // airports run together and the start time, separated by spaces.
            Assert.Equal(new[] { "EK 8 Y 10MAR LHRDXB 2040", "EK 1 Y 20MAR DXBLHR 0745" }, coupons.Select(c => c.Coupon));
            Assert.Equal(new[] { "O", "F" }, coupons.Select(c => c.Status));
            Assert.All(coupons, c => Assert.False(c.Selected));
            Assert.Contains("<TktNum>1761234567890</TktNum>", session.Desktop.Requests.Last());
        }

        [Fact]
        public void A_conjunctive_ticket_gives_the_coupons_of_each_of_its_tickets()
        {
            session.Desktop.SetRecord("TicketRetrieval", "1761234567005",
                "<TicketRetrieval><ETicket><TktNum>1761234567005</TktNum><Coupon><CpnNum>1</CpnNum><Status>O</Status></Coupon>" +
                "<Coupon><CpnNum>2</CpnNum><Status>O</Status></Coupon><Coupon><CpnNum>3</CpnNum><Status>O</Status></Coupon>" +
                "<Coupon><CpnNum>4</CpnNum><Status>O</Status></Coupon></ETicket></TicketRetrieval>");
            session.Desktop.SetRecord("TicketRetrieval", "1761234567006",
                "<TicketRetrieval><ETicket><TktNum>1761234567006</TktNum><Coupon><CpnNum>1</CpnNum><Status>O</Status></Coupon>" +
                "</ETicket></TicketRetrieval>");

            // The suffix 006 replaces the last three digits of 1761234567005, giving
            // 1761234567006. The coupons of both tickets come back in ticket order.
            var coupons = Fenvato.TicketHelper.Helper.FindCoupons("1761234567005-006", true);

            // These coupons carry only a number and a status, so the test expects their number as
            // the coupon text.
            Assert.Equal(new[] { "1", "2", "3", "4", "1" }, coupons.Select(c => c.Coupon));
        }

        [Fact]
        public void A_filed_fare_over_several_segments_gives_one_fare_with_its_segments_in_runs()
        {
            // PNR and stored fare records are keyed by null, as they are read without a ticket or
            // PCC.
            session.Desktop.SetRecord("PNRRetrieve", null,
                "<PNRRetrieve><RecLoc>K7X2PQ</RecLoc>" +
                "<Psgr><AbsNameNum>1</AbsNameNum><LNameNum>1</LNameNum><FNameNum>1</FNameNum><LName>JONES</LName><FName>ANNA MRS</FName><PTC>ADT</PTC></Psgr>" +
                "<FiledFare><FareNum>1</FareNum><PsgrAry><AbsNameNum>1</AbsNameNum></PsgrAry>" +
                "<SegAry><SegNum>1</SegNum><SegNum>2</SegNum><SegNum>4</SegNum></SegAry>" +
                "<BaseFareCurrency>GBP</BaseFareCurrency><TotalCurrency>GBP</TotalCurrency></FiledFare></PNRRetrieve>");
            session.Desktop.SetRecord("StoredFareDisplay", null,
                "<StoredFareDisplay><PlatingAirV>EK</PlatingAirV><PsgrFare><UniqueKey>1</UniqueKey><PsgrAry><AbsNameNum>1</AbsNameNum></PsgrAry>" +
                "<BaseFareAmt>500.00</BaseFareAmt><TotalAmt>620.00</TotalAmt></PsgrFare></StoredFareDisplay>");

            var fares = Fenvato.TicketHelper.Helper.FindFiledFares(null);

            // For segments 1, 2 and 4, the consecutive 1 and 2 form the run "1-2", and 4 stands
            // alone after a comma.
            Assert.Equal("1-2,4", Assert.Single(fares).SegmentNumberForDisplay);
        }

        [Fact]
        public void A_ticket_the_host_does_not_hold_gives_no_coupons()
        {
            // No record is set for this number, so the lookup is expected to give an empty list
            // rather than throw.
            Assert.Empty(Fenvato.TicketHelper.Helper.FindCoupons("1769999999999", true));
        }
    }
}
