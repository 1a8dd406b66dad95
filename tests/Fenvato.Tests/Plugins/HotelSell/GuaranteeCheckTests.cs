using Fenvato.Smartpoint.Plugins.HotelSell;
using Fenvato.TravelData;
using Xunit;

namespace Fenvato.Tests.Plugins.HotelSell
{
    // After a hotel sell, the response screen checks the sold segment's GT (guarantee) keyword
    // against the card the agent gave, in the host's masked form.
    public class GuaranteeCheckTests
    {
        [Fact]
        public void The_guarantee_looked_for_in_the_sold_segment_is_the_card_code_the_masked_number_and_the_expiry()
        {
            var card = new CreditCard(CreditCardIssuer.AmericanExpress, "378282246310005", 3, 27, "JOHN SMITH");

            Assert.Equal("AX300000000000005EXP0327", card.GetCardComprobationInformation());
            Assert.Equal("AX378282246310005EXP0327", card.GetCardInformation());
        }

        [Fact]
        public void An_air_travel_card_guarantee_is_sent_with_the_TP_code()
        {
            var card = new CreditCard(CreditCardIssuer.AirPlus, "122000000000003", 11, 29, "JOHN SMITH");

            Assert.Equal("TP122000000000003EXP1129", card.GetCardInformation());
        }
    }
}
