namespace Fenvato.Smartpoint.Plugins.SecondaryCrypticLanguage
{
    using System;
    using System.Text.RegularExpressions;
    using Fenvato.CrypticConverter.Translation;
    using Fenvato.Smartpoint.Common;
    using Fenvato.TravelData;

    [SmartPointPluginAttribute(Developer = "Alex Morgan", Company = "Fenvato", Description = "Monitors host cryptic entries and translates them from the secondary cryptic language to the primary cryptic language", Version = "1.0", Build = "1")]
    public class SecondaryCrypticLanguage : HostPlugin
    {
        /// <summary>
        /// Each call subscribes again, so calling Execute twice runs the handler twice per entry.
        /// </summary>
        public override void Execute()
        {
            // Add an event handler for service terminal pre send events 
            App.HostContainer.TerminalCommunication.TerminalPreSend += this.TerminalCommunication_TerminalPreSend;
        }

        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            var hostFromTag = Gds.None;
            var hostToTag = Gds.None;
            var tagged = false;

            // if the entry is tagged #1G: bla bla bla
            var entry = e.TerminalEntry.ToUpper();
            var tagRegex = new Regex(@"^#(1[AGVS]):(.*)$", RegexOptions.IgnoreCase);
            var tagMatch = tagRegex.Match(entry);
            if (tagMatch.Success)
            {
                tagged = true;
                hostFromTag = CrypticTranslator.GetHost(tagMatch.Groups[1].ToString());
                // Only the text after the tag is passed on for translation.
                entry = tagMatch.Groups[2].ToString();
            }

            // get the secondary cryptic language
            var secondaryLanguage = App.UIHelper.GetSecondaryCrypticLanguage(App.UIHelper.CurrentTEControl);

            // if we're not tagged, and the secondary cryptic language is not set, return
            if (!tagged && string.IsNullOrEmpty(secondaryLanguage))
            {
                return;
            }

            // get the primary cryptic language
            var primaryLanguage = App.UIHelper.GetPrimaryCrypticLanguage(App.UIHelper.CurrentTEControl);

            // if we're not tagged, and the from language is not set, or we're sending from the secondary cryptic language to the secondary cryptic language, return
            // this could happen if we're in a toBeLogged session where the cryptic from languages would normally be reversed
            if (!tagged && string.IsNullOrEmpty(primaryLanguage) || string.Equals(secondaryLanguage, primaryLanguage, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // The from host comes from the tag when one was given, otherwise from the secondary
            // cryptic language; the to host comes from the primary cryptic language.
            if (!tagged)
            {
                hostFromTag = CrypticTranslator.GetHost(secondaryLanguage);
            }
            hostToTag = CrypticTranslator.GetHost(primaryLanguage);

            var currentHost = CrypticTranslator.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            // if working in switchable mode, swap the host
            if (App.UIHelper.IsInSwitchableAccess(App.UIHelper.CurrentTEControl))
            {
                if (currentHost == Gds.Elsavan)
                {
                    currentHost = Gds.Worldspan;
                }
                else if (currentHost == Gds.Worldspan)
                {
                    currentHost = Gds.Elsavan;
                }
            }

            // if the from host and the to host are the same (which shouldn't happen) or the current host is already the from host then return
            if (((hostFromTag == hostToTag) || (hostFromTag == currentHost)))
            {
                return;
            }

            var isApolloSpecialCharactersModeEnabled = App.UIHelper.CurrentTEControl.IsApolloSpecialCharactersModeEnabled;

            var result = CrypticTranslator.CheckIfTranslationExists(entry, hostFromTag, hostToTag, tagged, isApolloSpecialCharactersModeEnabled);

            // if the command was translated successfully then execute it, otherwise just do nothing
            if (!string.IsNullOrEmpty(result) && result != entry)
            {
                // A translated sign-on must bypass the normal send path. The entry is emptied and
                // marked handled so the typed text is not sent as well.
                if (result.ToUpper().StartsWith("SON/"))
                {
                    e.TerminalEntry = string.Empty;
                    e.Handled = true;

                    // we're trying to send a naked SON command - use SendHostCommand to send it regardless of logged state
                    App.HostContainer.SendHostCommand(result, e.TEControl, true);
                    return;
                }

                // set the event item to the translated string and clear and redisplay the screen
                e.TerminalEntry = result;
                App.UIHelper.ClearContent(e.TEControl);
                App.UIHelper.CurrentTEControl.AddToCommandHistory(result, false);
                App.UIHelper.SetTerminalTabItemText(App.UIHelper.CurrentTEControl, result);
                App.UIHelper.CurrentTEControl.StoreLastEntry(result);
                App.UIHelper.ShowMessageInTerminal(result, e.TEControl);
                App.HostContainer.DoEvents();
            }
        }
    }
}
