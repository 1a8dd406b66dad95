using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Xunit;

namespace Fenvato.Tests.Plugins.AutoBenchmarking
{
    /// <summary>
    /// The reason codes of an option of the Fare Reporting window (AutoBenchmarking, 025): Apply
    /// documents the options only when every reason code of a documented option is valid.
    /// </summary>
    public class ReasonCodeTests
    {
        [Fact]
        public void A_reason_code_is_valid_once_typed_or_chosen()
        {
            var typed = new ReasonCodeTxtVM(new ReasonCodeModel { Placeholder = "REASON=DESC", Title = "REASON" });
            var reasons = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(string.Empty, "--SELECT--"),
                new KeyValuePair<string, string>("BC", "BUSINESS CLASS")
            };
            var chosen = new ReasonCodeCmbVM(new ReasonCodeModel(reasons) { Placeholder = "REASON", Title = "REASON" });

            Assert.False(typed.Validate());
            Assert.False(chosen.Validate());
            Assert.Equal("Invalid ReasonCode: REASON", chosen.ErrorMessages.Single().Message);

            typed.TxtReasonCode = "CLIENT REQUEST";
            chosen.SelectedItem = chosen.CmbReasonCodes[1];

            Assert.True(typed.Validate());
            Assert.True(chosen.Validate());
            Assert.Empty(chosen.ErrorMessages);
            Assert.Equal("BC", chosen.GetValue);
        }
    }
}
