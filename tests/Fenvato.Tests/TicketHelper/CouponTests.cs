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
            session.Desktop.SetRecord("TicketRetrieval", "1761234567890",
                "<TicketRetrieval><ETicket><TktNum>1761234567890</TktNum>" +
                "<Coupon><CpnNum>1</CpnNum><Status>O</Status><AirV>EK</AirV><FltNum>8</FltNum><BIC>Y</BIC><StartDt>10MAR</StartDt>" +
                "<StartAirp>LHR</StartAirp><EndAirp>DXB</EndAirp><StartTm>2040</StartTm></Coupon>" +
                "<Coupon><CpnNum>2</CpnNum><Status>F</Status><AirV>EK</AirV><FltNum>1</FltNum><BIC>Y</BIC><StartDt>20MAR</StartDt>" +
                "<StartAirp>DXB</StartAirp><EndAirp>LHR</EndAirp><StartTm>0745</StartTm></Coupon>" +
                "</ETicket></TicketRetrieval>");

            var coupons = Fenvato.TicketHelper.Helper.FindCoupons("176 1234567890", false);

            Assert.Equal(new[] { "EK 8 Y 10MAR LHRDXB 2040", "EK 1 Y 20MAR DXBLHR 0745" }, coupons.Select(c => c.Coupon));
            Assert.Equal(new[] { "O", "F" }, coupons.Select(c => c.Status));
            Assert.All(coupons, c => Assert.False(c.Selected));
            Assert.Contains("<TktNum>1761234567890</TktNum>", session.Desktop.Requests.Last());
        }

        [Fact]
        public void A_ticket_the_host_does_not_hold_gives_no_coupons()
        {
            Assert.Empty(Fenvato.TicketHelper.Helper.FindCoupons("1769999999999", true));
        }
    }
}
