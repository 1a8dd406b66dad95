using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Enumerations;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// The PNR screen shows each email address of a booking file on a line of its own
    /// (CurrentPNRSections builds a PnrEmailAddressLineVM for it): a To address is shown as plain
    /// text, a From address as a link, each with its own word.
    /// </summary>
    public class PnrEmailAddressLineTests
    {
        [Fact]
        public void A_to_address_is_shown_as_plain_text_with_the_to_word()
        {
            var line = new PnrEmailAddressLineVM(null, new BookingFileEmailAddress("JOHN@EXAMPLE.COM", false), false, false, EmailAddressType.None);

            Assert.True(line.ToSmartRunVisible);
            Assert.False(line.FromLinkVisible);
            Assert.Equal("TO-", line.FromToType);
        }
    }
}
