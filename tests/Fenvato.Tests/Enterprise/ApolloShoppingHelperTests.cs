using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    /// <summary>
    /// The joining of the stored fare display lines that the original price entries are read from.
    /// </summary>
    public class ApolloShoppingHelperTests
    {
        [Fact]
        public void An_atfq_line_with_no_fq_line_after_it_keeps_its_price_entry()
        {
            List<string> lines = ApolloShoppingHelper.Instance.EnsureAtfqLinesIntegrity(new List<string>
            {
                "ATFQ-OK/$B/:A/Z0/ET", "FQ-USD 500.00", "2/ATFQ-OK/$B/:A/Z0/ET/TA7XK1"
            });

            Assert.Equal(new[] { "ATFQ-OK/$B/:A/Z0/ET", "FQ-USD 500.00", "2/ATFQ-OK/$B/:A/Z0/ET/TA7XK1" }, lines);
        }
    }
}
