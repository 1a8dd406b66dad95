namespace Fenvato.Smartpoint.Plugins.FareQuoteAlternative {
    using System;
    using System.Collections.ObjectModel;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// Plugin class
    /// </summary>
    [SmartPointPlugin(
        Developer = "Jane Doe",
        Company = "Example Corp",
        Description = "Fare Quote Alternative",
        Version = "1.0",
        Build = "1")]
    public class FareQuoteAlternative : HostPlugin {
        /// <summary>
        /// Execute the plugin, typically just hook up host events
        /// </summary>
        public override void Execute() {

            // Hook up the Host's events
            App.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(this.TerminalCommunication_TerminalPreSend);

            // Takes over every entry that starts with FQA. It also takes FF followed by one or two
            // digits from 1 to 9, so FF10 and FF20 are not matched.
            this.AddTerminalEntryAllowedExpression(@"(^FQA.*)|(^FF[1-9]{1,2}$)");

        }

        /// <summary>
        /// This will occur when a terminal entry is about to be sent
        /// </summary>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e) {

            // is this the message we are interested in
            if (!this.TerminalEntryIsMatch(e.TerminalEntry)) {
                return;
            }

            // The entry is sent here directly. The original entry is then cleared, so the host
            // only gets this one request.
            try {

                //send the command to the host & display the result
                CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                string terminalEntry = e.TerminalEntry;
                ReadOnlyCollection<string> response = factory.SendTerminalCommand(terminalEntry, "MD", String.Empty, ")>", String.Empty, true);                

                // FQA replies get the numbered fare list. Matched FF entries get the fare detail
                // screen.
                if (terminalEntry.StartsWith("FQA")) {
                    //create an alternative fare quote alternative screen
                    FareQuoteAlternativeScreen farequoteAlternativeScreen = new FareQuoteAlternativeScreen(response);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, farequoteAlternativeScreen, true);
                } else {
                    //create alternative fares screen
                    FaresScreen faresScreen = new FaresScreen(response);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, faresScreen, true);
                }
                
                // stop the entry from being sent to the host
                e.TerminalEntry = String.Empty;

                // this handles the sent message so it is not passed on to other handlers
                e.Handled = true;

            } catch (DesktopUserNotSignedOnException) {
                Tracing.LogVerbose("User not signed-on in [" + ToString() + "] in TerminalPreSend event handler");
                throw;
            } catch (DesktopGeneralException) {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            } catch (DesktopKeyboardLockedException) {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            } catch (DesktopInvalidXmlOrVersionException) {
                // The "*****" in the log text is literal.
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            } catch (DesktopResponseNullException) {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            } catch (Exception ex) {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.ToString());
            }
        }
    }
}
