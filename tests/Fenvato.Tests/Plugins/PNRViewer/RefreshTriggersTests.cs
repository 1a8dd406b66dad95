using System;
using System.IO;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Plugins.PNRViewer;
using Xunit;

namespace Fenvato.Tests.Plugins.PNRViewer
{
    /// <summary>
    /// The PNR Viewer reads the current record again after the entries of its refresh triggers
    /// (PNRRefreshTriggers.xml in the program folder): the trigger collection builds one pattern
    /// per event, and the first group that matched names the trigger, as the viewer's terminal
    /// handlers pick it.
    /// </summary>
    public class RefreshTriggersTests
    {
        [Fact]
        public void Record_changing_entries_refresh_the_viewer_and_the_ignore_entry_clears_it()
        {
            PNRTriggerCollection triggers = LoadShippedTriggers();
            var response = new Regex(triggers.GetRegularExpresion("Response"), RegexOptions.IgnoreCase);

            Assert.Equal("I", MatchedTrigger(triggers, "Response", response, "I").Entry);
            Assert.Equal("N\\.", MatchedTrigger(triggers, "Response", response, "N.SMITH/JOHN MR").Entry);
            Assert.False(response.IsMatch("A15MARATLDEN"));
            Assert.False(response.IsMatch("NP"));

            var preResponse = new Regex(triggers.GetRegularExpresion("PreResponse"), RegexOptions.IgnoreCase);
            Trigger endAndRetrieve = MatchedTrigger(triggers, "PreResponse", preResponse, "ER");
            Assert.True(endAndRetrieve.ClearResponseIfPnr);
        }

        [Fact]
        public void A_trigger_is_skipped_when_its_entry_is_followed_by_an_excluded_text()
        {
            var trigger = new Trigger { Entry = "R.", NotFollowedBy = "P|AG" };
            var triggers = LoadShippedTriggers();

            Assert.True(triggers.IsNotFollowedBy(trigger, "R.AGENT"));
            Assert.True(triggers.IsNotFollowedBy(trigger, "R.PSMITH"));
            Assert.False(triggers.IsNotFollowedBy(trigger, "R.SMITH"));
        }

        private static PNRTriggerCollection LoadShippedTriggers()
        {
            // The collection reads the file from the current folder, as the program does from its
            // own folder; the plug-in project ships it beside the tests.
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                return new PNRTriggerCollection();
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
        }

        private static Trigger MatchedTrigger(PNRTriggerCollection triggers, string typeEvent, Regex pattern, string entry)
        {
            Match match = pattern.Match(entry);
            Assert.True(match.Success, entry);
            int group = 2;
            while (group < match.Groups.Count && !match.Groups[group].Success)
            {
                group++;
            }

            return triggers.GetTriggerMatched(typeEvent, group - 2);
        }
    }
}
