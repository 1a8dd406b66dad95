using System;
using System.IO;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.FareRules;
using Fenvato.TravelData.Search;
using Xunit;

namespace Fenvato.Tests.Plugins.FareRules
{
    /// <summary>
    /// The fare rules plug-in (part 022) takes the fare rules entries of the host (FN* on Elsavan,
    /// $V on Apollo) and asks for the rules of the fare line they name through the converter of
    /// the host the terminal is connected to.
    /// </summary>
    public class FareRulesEntryTests
    {
        [Fact]
        public void A_fare_rules_entry_asks_for_the_rules_of_its_fare_line()
        {
            // The host container finds the plug-in in its plug-ins folder and starts it.
            string plugins = Path.Combine(Path.GetTempPath(), "farerules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(plugins);
            File.Copy(typeof(Plugin).Assembly.Location, Path.Combine(plugins, Path.GetFileName(typeof(Plugin).Assembly.Location)));
            // The plug-in has a marketplace Id and no licence here.
            using (Fenvato.Tests.Smartpoint.SmartpointProgram.MarketplaceOff())
            {
                CoreHelper.Instance.LoadPlugins(plugins);
            }

            Assert.Contains(CoreHelper.Instance.Plugins, p => p.GetType() == typeof(Plugin));
            try { Directory.Delete(plugins, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }

            FareRulesRequest categories = ConversionFactory.CreateFactory("1G").ParseFareRulesCrypticRequest("FN*2/ADV.16");
            Assert.Equal("2", categories.LineNumber);
            Assert.Equal("ADV.16", categories.Categories);
            Assert.False(categories.AllParagraphRequested);
            Assert.False(categories.SummaryRuleDisplayRequested);

            FareRulesRequest all = ConversionFactory.CreateFactory("1V").ParseFareRulesCrypticRequest("$v12/all");
            Assert.Equal("12", all.LineNumber);
            Assert.True(all.AllParagraphRequested);
            Assert.Equal(string.Empty, all.Categories);

            Assert.True(ConversionFactory.CreateFactory("1G").ParseFareRulesCrypticRequest("FN*1/S").SummaryRuleDisplayRequested);
        }

        [Fact]
        public void A_rules_entry_without_a_fare_line_is_refused_and_another_hosts_entry_is_not_taken()
        {
            ConversionFactory elsavan = ConversionFactory.CreateFactory("1G");

            Assert.Throws<UnsupportedCrypticEntryException>(() => elsavan.ParseFareRulesCrypticRequest("FN*/16"));
            Assert.Null(elsavan.ParseFareRulesCrypticRequest("$V1/16"));
        }
    }
}
