/*
 * Fills the typed data set with two chains, HI and HX, and one relationship row HI→HX. The row
 * joins Hilton through the relation without the "1" suffix and Hampton through the relation ending
 * in "1". So the row's first column links to the first relation and its second column to the
 * other.
 */
using Fenvato.LocalData;
using Xunit;

namespace Fenvato.Tests.LocalData
{
    public class LocalDataSetTests
    {
        [Fact]
        public void Links_hotel_chains_to_their_super_and_sub_chain_relationships()
        {
            var data = new localdataDataSet();
            var hilton = data.hotels.Rows.Add("HI", "HILTON", "HILTON");
            data.hotels.Rows.Add("HX", "HAMPTON", "HAMPTON");
            data.hotel_relationship.Rows.Add("HI", "HX");

            Assert.Equal(2, data.hotels.Count);
            Assert.Single(hilton.GetChildRows("hotel_vendorshotel_relationship"));
            Assert.Empty(hilton.GetChildRows("hotel_vendorshotel_relationship1"));
            Assert.Equal("HAMPTON", data.hotel_relationship.Rows[0].GetParentRow("hotel_vendorshotel_relationship1")["Name"]);
        }
    }
}
