/*
 * Intercepts terminal entries before they are sent and answers filed fare display requests itself.
 * Execute hooks TerminalCommunication_TerminalPreSend, which uppercases the entry and asks a
 * conversion factory, picked by the current terminal's primary cryptic language, whether the entry
 * is a filed fare display request. A matching entry is cleared and marked handled, and then
 * ExecuteFiledFareDisplay runs. That method parses the command into a FiledFareSearch through
 * GetSearchObject and builds a FiledFareScreen from it. It then either puts the screen into the
 * terminal or writes a not-found message. Other plugins can call GetFiledFareDisplay to get only
 * the formatted span for quotes they already hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenvato.Smartpoint.Common;
using Fenvato.CrypticConverter.Search;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    /// <summary>
    /// Registers the class with the host as a plugin; the description text is metadata only, since
    /// which entries are captured is decided by the conversion factory in the pre-send handler.
    /// </summary>
    [SmartPointPlugin(Developer = "Sam Example",
        Company = "Fenvato",
        Description = "Captures entries beginning with *FF and and displays a Filed Fare",
        Version = "1.0",
        Build = "1")]
    public class FiledFareDisplay : HostPlugin
    {
        public override void Execute()
        {
            // Until this subscription is made, no entry is intercepted; nothing in this class
            // removes it again.
            Globals.App.HostContainer.TerminalCommunication.TerminalPreSend += 
                new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
        }

        /// <summary>
        /// Lets other plugins get the formatted filed fare span for quotes they already hold; the
        /// "FiledFares" parameter is any list of AirFiledFareQuote (a booking file's filed fares or
        /// a read-only copy of them).
        /// </summary>
        [PluginInvokedMethod(Command = "GetFiledFareDisplay")]
        public Dictionary<string, object> GetFiledFareDisplay(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> returnParameters = new Dictionary<string, object>();
            // A missing "FiledFares" key throws KeyNotFoundException and a value that is not an
            // IList<AirFiledFareQuote> throws InvalidCastException; the ReadOnlyCollection wraps
            // the caller's list rather than copying it.
            ReadOnlyCollection<AirFiledFareQuote> filedFares = new ReadOnlyCollection<AirFiledFareQuote>((IList<AirFiledFareQuote>)parameters["FiledFares"]);
            FiledFareScreen screen = new FiledFareScreen(this, filedFares);
                          
            // The caller reads the result under the "Span" key; this is the same span that
            // ExecuteFiledFareDisplay puts into a terminal.
            returnParameters["Span"]= screen.FiledFaresSpan;

            return returnParameters;
        }

        /// <summary>
        /// Parses a command into a search object; on success commandError is empty, and if the
        /// factory throws, the exception message goes into commandError and null is returned. A
        /// factory result of another type becomes null through the as-cast while commandError stays
        /// empty.
        /// </summary>
        private FiledFareSearch GetSearchObject(string command, out string commandError)
        {
            // The factory is chosen per call from the current terminal's cryptic language, so the
            // same command text is parsed by whichever language that terminal uses.
            string crypticSignature = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);
            ConversionFactory factory = ConversionFactory.CreateFactory(crypticSignature);
            FiledFareSearch searchObject = null;
            commandError = string.Empty;

            try
            {
                searchObject = factory.GetFiledFareSearch(command) as FiledFareSearch;
            }
            catch (Exception ex)
            {
                commandError = ex.Message;
                return null;
            }

            return searchObject;
        }

        private void ExecuteFiledFareDisplay(string command, TEControl terminal)
        {
            try
            {
                string commandError;
                FiledFareSearch searchObject = GetSearchObject(command, out commandError);
                // Failure is judged by the error text, not by a null search object.
                if (!string.IsNullOrEmpty(commandError))
                {
                    Globals.App.UIHelper.ShowUnsupportedMessage(terminal, command, commandError);
                    return;
                }

                FiledFareScreen screen = new FiledFareScreen(this, searchObject);
                // An empty span means no quote matched the search, so a message is shown instead
                // of the screen.
                if (screen.FiledFaresSpan.Inlines.Count > 0)
                {
                    Globals.App.UIHelper.SetTerminalContent(terminal, screen, true);
                }
                else
                {
                    string message = string.Empty;
                    // The message follows what was asked for: a request for the index or for all
                    // fares that finds nothing means no filed fares exist at all. A request naming
                    // passengers means that combination did not match, and anything else means the
                    // specific fare asked for is missing.
                    if (searchObject.ReturnIndexOnly || searchObject.ReturnAllFares)
                    {
                        message = "FILED FARES DO NOT EXIST";
                    }
                    else if (searchObject.Passengers.Count != 0)
                    {
                        message = "FILED FARE/PASSENGER COMBINATION NOT FOUND";
                    }
                    else
                    {
                        message = "SPECIFIED FILED FARE DOES NOT EXIST";
                    }

                    Globals.App.UIHelper.ShowMessageInTerminal(message, Globals.App.UIHelper.CurrentTEControl);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // The desktop exception types are logged and rethrown so the host sees them; only
                // other exceptions are caught below and shown in a dialog.
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in TerminalPreSend event handler");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is shown to the user and swallowed, so the pre-send handler
                // returns normally.
                Globals.App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Uppercasing first makes the request check and the later parse independent of how the
            // entry was typed.
            string command = e.TerminalEntry.ToUpper();
            string crypticSignature = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);
            ConversionFactory factory = ConversionFactory.CreateFactory(crypticSignature);
            if (factory.IsFiledFareDisplayRequest(command))
            {
                // The entry is cleared and marked handled before the display runs, so both hold
                // even when ExecuteFiledFareDisplay rethrows.
                e.TerminalEntry = "";
                e.Handled = true;
                ExecuteFiledFareDisplay(command, e.TEControl);
            }
        }

    }
}
