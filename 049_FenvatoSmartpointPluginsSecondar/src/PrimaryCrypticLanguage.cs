using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.SecondaryCrypticLanguage
{
    [SmartPointPlugin(Developer = "Alex Morgan", Company = "Fenvato", Description = "Monitors host cryptic terminal entries and translates them from the primary cryptic language to the host cryptic language", Version = "1.0", Build = "1")]
    public class PrimaryCrypticLanguage : HostPlugin
    {
        /// <summary>
        /// Registers for every terminal entry before it is sent to the host.
        /// </summary>
        public override void Execute()
        {
            App.HostContainer.TerminalCommunication.TerminalPreSend += TerminalCommunication_TerminalPreSend;
        }

        private string LastTranslatedEntry { get; set; }

        #region event handlers    
        private void TerminalCommunication_TerminalPreSend(object sender, Fenvato.Smartpoint.Common.TerminalEventArgs e)
        {
            var inputGds = default(Gds);
            var getGds = default(Gds);
            //Uppercase the entry, cryptic is a case insensitive language
            var entry = e.TerminalEntry.ToUpper();

            //Have we already translated it (and then sent it to the host?)
            if (                
                !string.IsNullOrEmpty(this.LastTranslatedEntry) && this.LastTranslatedEntry.Equals(entry, System.StringComparison.OrdinalIgnoreCase)
                )
            {
                // An entry matching the last translation is passed on unchanged, which also stops
                // a translated command being translated again.
                return;
            }

            var primaryHostLanguage = App.UIHelper.GetPrimaryCrypticLanguage(App.UIHelper.CurrentTEControl);

            if (string.IsNullOrEmpty(primaryHostLanguage))
            {
                return;
            }

            var currentHostLanguage = App.UIHelper.CurrentTEControl.CurrentGds;
            if (string.IsNullOrEmpty(currentHostLanguage))
            {
                return;
            }

            //If we are in a switchable configuration then the current gds reported will be a combination of the values in the config element
            //We need to check for this and report the value you would have if you were in a non switchable configuration.
            if (App.UIHelper.IsInSwitchableAccess(App.UIHelper.CurrentTEControl))
            {
                // In switchable access the reported code is swapped between 1G and 1V, so it is
                // swapped back before comparing with the preferred dialect.
                if (currentHostLanguage.Equals("1G", System.StringComparison.OrdinalIgnoreCase)) { currentHostLanguage = "1V"; }
                else if (currentHostLanguage.Equals("1V", System.StringComparison.OrdinalIgnoreCase)) { currentHostLanguage = "1G"; }
            }

            // Nothing to translate when the agent's dialect already matches the host's.
            if (currentHostLanguage.Equals(primaryHostLanguage, System.StringComparison.OrdinalIgnoreCase))
            {
                return;
            }


            inputGds = CrypticConverter.Translation.CrypticTranslator.GetHost(primaryHostLanguage);
            getGds = CrypticConverter.Translation.CrypticTranslator.GetHost(currentHostLanguage);


            bool spcharsEnabled = App.UIHelper.CurrentTEControl.IsApolloSpecialCharactersModeEnabled;
            var translatedCommand = CrypticConverter.Translation.CrypticTranslator.CheckIfTranslationExists(entry, inputGds, getGds, false, spcharsEnabled);

            // An empty result means no translation exists, and a result equal to the entry needs
            // no resend; either way the original entry goes to the host unchanged.
            if (!string.IsNullOrEmpty(translatedCommand) && translatedCommand != entry)
            {
                // Clearing the entry and marking it handled keeps the untranslated command from
                // reaching the host alongside the translated one.
                e.TerminalEntry = string.Empty;
                e.Handled = true;//Prevents the original entry being sent to the Host
                this.LastTranslatedEntry = translatedCommand;
                // The resent translation raises this event again; LastTranslatedEntry holds it so
                // the check above lets it through instead of translating it a second time.
                Smartpoint.App.HostContainer.SendHostCommand(translatedCommand, e.TEControl, true);
            }            
        }
        #endregion
    }
}
