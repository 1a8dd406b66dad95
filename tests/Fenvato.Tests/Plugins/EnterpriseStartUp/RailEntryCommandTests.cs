using System.Collections.Generic;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.EnterpriseStartUp;
using Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Properties;
using Xunit;

namespace Fenvato.Tests.Plugins.EnterpriseStartUp
{
    // The ISFSRAILENTRY command, which other plug-ins (the price-as-one-ticket panel) ask before
    // they take an FS entry for a fare shop: the plug-in remembers a rail search it rewrote to an
    // FS entry in the general storage, until the next plain fare search removes it.
    public class RailEntryCommandTests
    {
        [Fact]
        public void The_command_tells_a_rail_search_only_while_one_is_remembered()
        {
            var plugin = new Plugin();
            string key = NonLocalizableResources.RAIL_SEARCH_COMMAND_EXECUTED;
            CoreHelper.Instance.StoreValueInGeneralStorage(key, NonLocalizableResources.RAIL_SEARCH_COMMAND_IDENTIFIER + "LONPAR");
            try
            {
                Assert.Equal(true, plugin.IsFSRailEntry(null, new Dictionary<string, object>())["ISFSRAILENTRY"]);
            }
            finally
            {
                CoreHelper.Instance.RemoveGeneralStorageFor(key);
            }

            Assert.Equal(false, plugin.IsFSRailEntry(null, new Dictionary<string, object>())["ISFSRAILENTRY"]);
        }
    }
}
