using System.Collections.Generic;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Helpers;
using Xunit;

namespace Fenvato.Tests.Plugins.APIRailPNRManager
{
    // Which segments a cancel entry (X...) and which passengers a name change (N.P...@) name: the
    // rail PNR manager blocks the entry when they include an active rail segment or a passenger of
    // a Trainline booking.
    public class EntryNumbersTests
    {
        [Fact]
        public void A_cancel_entry_names_its_single_segments_and_ranges()
        {
            Assert.Equal(new List<int> { 1, 2, 3, 5 }, ElsavanNumberService.ConvertElsavanFormatIntoListOfNumbers("X1-3.5"));
            Assert.Equal(new List<int> { 2 }, ElsavanNumberService.ConvertElsavanFormatIntoListOfNumbers("X2"));
            Assert.Null(ElsavanNumberService.ConvertElsavanFormatIntoListOfNumbers("XI"));
        }

        [Fact]
        public void A_name_change_names_rising_passenger_numbers_before_the_at_sign_or_none()
        {
            Assert.Equal(new List<int> { 2, 4, 5, 6 }, ElsavanNumberService.GetNumbersFromExpression("2.4-6@SMITH/ANNA"));
            Assert.Null(ElsavanNumberService.GetNumbersFromExpression("1..2@"));
            Assert.Null(ElsavanNumberService.GetNumbersFromExpression("3.1@"));
        }
    }
}
