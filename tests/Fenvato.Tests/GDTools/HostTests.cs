/*
 * Tests the static Host and Utilities members against a desktop reached through DesktopSession.
 * The cases cover sending a terminal entry, reading the open booking into a PNR, fetching the
 * sign-on and PCC, and telling whether the desktop runs. xUnit builds a new class instance for
 * each test, so each test gets its own session, and Dispose closes it afterwards. Host keeps
 * UserSON and PCC in static members, so the values read come from the last call made.
 */
using System;
using System.Linq;
using Fenvato.GDTools;
using Xunit;

namespace Fenvato.Tests.GDTools
{
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Created per test. Its Desktop records entries and requests, and it holds the record,
        /// sign-on and PCC values the tests set.
        /// </summary>
        private readonly DesktopSession session = new DesktopSession();

        public void Dispose()
        {
            session.Dispose();
        }

        /// <summary>
        /// One passenger and one flight leaving LHR on 10 March at 20:40 and landing a day later
        /// (DayChg 1) at 06:40, with a form of payment whose ID is 1.
        /// </summary>
        internal const string Booking =
            "<PNRRetrieve><RecLoc>K7X2PQ</RecLoc>" +
            "<Psgr><AbsNameNum>1</AbsNameNum><LNameNum>1</LNameNum><FNameNum>1</FNameNum><LName>JONES</LName><FName>ANNA MRS</FName><PTC>ADT</PTC></Psgr>" +
            "<AirSeg><SegNum>1</SegNum><Status>HK</Status><AirV>EK</AirV><FltNum>8</FltNum><BIC>Y</BIC><StartDt>20250310</StartDt>" +
            "<StartAirp>LHR</StartAirp><EndAirp>DXB</EndAirp><StartTm>2040</StartTm><EndTm>0640</EndTm><DayChg>1</DayChg></AirSeg>" +
            "<FOP><ID>1</ID></FOP></PNRRetrieve>";

        [Fact]
        public void A_terminal_entry_is_sent_to_the_desktop_and_its_answer_read()
        {
            string answer = Host.MakeTerminalEntry("*ALL");

            // The desktop answers with the entry itself, so the answer equals what was sent, and
            // the entry is recorded once.
            Assert.Equal("*ALL", answer);
            Assert.Equal(new[] { "*ALL" }, session.Desktop.Entries);
        }

        [Fact]
        public void The_booking_open_on_the_desktop_is_read_with_its_passengers_and_flights()
        {
            session.Desktop.SetRecord("PNRRetrieve", null, Booking);

            // false asks for the booking without filed fares, so FiledFares stays null and the
            // request sent to the desktop carries N.
            PNR pnr = Host.GetCurrentPnr(false);

            Assert.Equal("K7X2PQ", pnr.RecordLocator);
            Passenger passenger = Assert.Single(pnr.Passengers);
            Assert.Equal("JONES", passenger.LastName);
            AirSegment flight = Assert.Single(pnr.AirSegments);
            Assert.Equal("EK", flight.Vendor);
            // StartDt 20250310 plus StartTm 2040 gives 10 March at 20:40. DayChg 1 moves the end
            // date to 11 March, and EndTm 0640 comes back formatted as 06:40.
            Assert.Equal(new DateTime(2025, 3, 10, 20, 40, 0), flight.StartDateTime);
            Assert.Equal(new DateTime(2025, 3, 11), flight.GetEndDate());
            Assert.Equal("06:40", flight.EndTime);
            Assert.Equal(FOPType.Cash, pnr.FormOfPayment.PaymentType);
            Assert.Null(pnr.FiledFares);
            Assert.Contains("<FiledFares>N</FiledFares>", session.Desktop.Requests.Single());
        }

        [Fact]
        public void Reading_the_booking_fails_when_none_is_open()
        {
            // No record was set on this session's desktop, so the read fails with
            // DesktopApiException.
            Assert.Throws<DesktopApiException>(() => Host.GetCurrentPnr(false));
        }

        [Fact]
        public void The_sign_on_and_pcc_come_from_the_desktop()
        {
            session.Desktop.SignOn = "AB12CD";
            session.Desktop.Pcc = "7XK1";

            Host.RetrievePccAndUserSON();

            Assert.Equal("AB12CD", Host.UserSON);
            Assert.Equal("7XK1", Host.PCC);
        }

        [Fact]
        public void The_desktop_counts_as_running_only_while_it_answers()
        {
            Assert.True(Utilities.IsGDRunning);

            // Disposing only the desktop, before the session, is enough to turn IsGDRunning false.
            session.Desktop.Dispose();

            Assert.False(Utilities.IsGDRunning);
        }
    }
}
