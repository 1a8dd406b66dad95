using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Models.Air;
using Xunit;

namespace Fenvato.Tests.Smartpanel
{
    /// <summary>
    /// The fare type list of the smart panel's air search and pricing: each entry shows the host
    /// code the search sends and the fare type's description.
    /// </summary>
    public class FareTypeListTests
    {
        [Fact]
        public void A_fare_type_entry_shows_its_host_code_and_description()
        {
            Assert.Equal("PPN - Published and private", new FareTypeModel { FareType = FareType.PublishedAndPrivate }.ToString());
            Assert.Equal("NET - Net only", new FareTypeModel { FareType = FareType.NetOnly }.ToString());
        }

        [Fact]
        public void Published_private_and_net_fares_ask_for_all_fares()
        {
            Assert.Equal("ALL", new FareTypeModel { FareType = FareType.PublishedAndPrivateAndNet }.FareCode);
        }
    }
}
