using Fenvato.EMDGenerator;
using Xunit;

namespace Fenvato.Tests.EMD
{
    // The EMD generator's entries (UIHelper, UIHelperApolo) and the quota rules of 100 live in
    // WPF classes; what runs without WPF is the carrier swap of the BSP country.
    public class EMDGeneratorTests
    {
        [Fact]
        public void For_a_French_or_Dutch_BSP_AF_and_KL_swap_on_the_way_to_the_host_and_back()
        {
            BSPHandler.SelectCountry = "France";
            Assert.Equal("KL", BSPHandler.GetCarrierNameToHost("AF"));
            Assert.Equal("AF", BSPHandler.GetCarrierNameFromApplication("KL"));

            BSPHandler.SelectCountry = "Netherlands";
            Assert.Equal("AF", BSPHandler.GetCarrierNameToHost("KL"));
            Assert.Equal("KL", BSPHandler.GetCarrierNameFromApplication("AF"));

            BSPHandler.SelectCountry = "Germany";
            Assert.Equal("AF", BSPHandler.GetCarrierNameToHost("AF"));
            Assert.Equal("KL", BSPHandler.GetCarrierNameFromApplication("KL"));
        }
    }
}
