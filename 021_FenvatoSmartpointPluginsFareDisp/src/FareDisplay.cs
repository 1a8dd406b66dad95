using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Fenvato.CrypticConverter;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// Plugin extension for the FD transaction
    /// </summary>
    [SmartPointPlugin(Developer = "Sam Carter", Company = "Fenvato", Description = "Captures entries beginning with FD and executes and displays a Fare Display", Build = "1", Version = "1.0")]
    public class FareDisplay : HostPlugin
    {
        #region Fields
        /// <summary>
        /// Last search per terminal window, so follow-up and redisplay entries in one window do not
        /// pick up another window's search.
        /// </summary>
        public static Dictionary<TEControl, AirfareSearch> LastSeachDictionary;

        /// <summary>
        /// Last search from any terminal; used for redisplay when follow-up entries are shared
        /// across windows.
        /// </summary>
        public static AirfareSearch LastSearch;

        #endregion // Fields

        #region Plugin implementation...

        /// <summary>
        /// Execute method implementation from the Plugin SDK
        /// This method gets called every time we load the plugin DLL
        /// </summary>
        public override void Execute()
        {
            // Subscribing every time Execute runs would add the handler more than once and process
            // one entry several times.
            App.HostContainer.TerminalCommunication.TerminalPreSend += TerminalCommunication_TerminalPreSend;

            // Execute replaces the dictionary, so any stored searches are lost when it runs again.
            LastSeachDictionary = new Dictionary<TEControl, AirfareSearch>();

            // Add allowed match expression to PLugin match list
            AddTerminalEntryAllowedExpression(@"^(FD).*");
            // Add not allowed match expression to the plugin disallow list
            AddTerminalEntryDisallowedExpression(@"^(FDC\*).'*");
            // Add another not allowed match expression to the plugin disallow list
            AddTerminalEntryDisallowedExpression(@"^FD(((\*)(\d{1,}(.*)))|([A-Z]{5}([/:\*].*)*))$");
            // Add "*$D" for command recall
            AddTerminalEntryAllowedExpression(@"^(\*\$D)$");
            // Add "$D" for command recall
            AddTerminalEntryAllowedExpression(@"^(\$D).*");
        }

        /// <summary>
        /// Invocation method called when plug-in is invoked by another plug-in
        /// </summary>
        /// <param name="PluginSender">The calling plug-in</param>
        /// <param name="parameters">Name/value pairs if optional custom parameters are defined</param>
        [PluginInvokedMethod(Command = "DisplayFares")]
        public Dictionary<String, Object> DisplayFares(IPlugin PluginSender, Dictionary<String, Object> parameters)
        {
            Dictionary<String, Object> returnValue = new Dictionary<String, Object>();
            try
            {
                // Throws KeyNotFoundException or InvalidCastException if the caller sends no
                // proper search; the catch below shows that in the terminal.
                AirfareSearch search = (AirfareSearch)parameters["SearchCriteria"];

                if (search.PrivateOrNetFaresIncluded)
                {
                    // An empty private-fare PCC falls back to the PCC the agent is currently
                    // working in.
                    if (String.IsNullOrEmpty(search.PrivateFarePcc))
                    {
                        search.PrivateFarePcc = App.UIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
                    }
                }

                FareDisplayScreen fareDisplayScreen = new FareDisplayScreen(this, search);

                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, fareDisplayScreen, true);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }

            // Always an empty dictionary; callers get no result data back.
            return returnValue;
        }

        /// <summary>
        /// The back link of the fare rules screen (022): shows the last fare display again.
        /// </summary>
        [PluginInvokedMethod(Command = "ShowLastFareDisplayResponse")]
        public Dictionary<String, Object> ShowLastFareDisplayResponse(IPlugin PluginSender, Dictionary<String, Object> parameters)
        {
            RedisplayLastRequest();
            return new Dictionary<String, Object>();
        }
        #endregion // Plugin implementation

        #region Private methods
        /// <summary>
        /// Parse all the FD display entries and create an Air fare search object
        /// </summary>
        /// <param name="command">The FD entry to parse</param>
        /// <param name="previousSearch">Previous air ffare search object used in follow-up entries</param>
        /// <param name="commandError">Error if parsing fails, null if value is returned</param>
        internal AirfareSearch GetSearchObject(string command, AirfareSearch previousSearch, out Exception commandError)
        {
            // Get the primary cryptic language from host user settings of the connected host
            string primaryCrypticLanguage = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);

            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(primaryCrypticLanguage);

            AirfareSearch search = null;

            commandError = null;

            try
            {
                // The previous search lets the converter fill in parts a follow-up entry leaves
                // out.
                search = conversionFactory.GetFareDisplaySearch(command, previousSearch, App.UIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation);
            }
            catch (Exception ex)
            {
                commandError = ex;
                // On a parse error the last search is not updated, so a later follow-up still
                // builds on the last good search.
                return null;
            }

            HostUserSettings setting = App.UIHelper.CurrentTEControl.Connection.HostUserSettings;

            if (search.PrivateOrNetFaresIncluded)
            {
                LoadPrivateFareSearchData(setting, ref search);
            }

            if (search.Origin == null)
            {
                // An entry with no origin uses the agent's default fare-display city; this must
                // come before the date step, which needs the origin's local time.
                search.Origin = setting.DefaultFareDisplayOriginCity;
            }

            if (search.OutboundDate == DateTime.MinValue)
            {
                CommunicationFactory cf = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                DateTime originLocalTime = cf.GetLocalDateTime(search.Origin);

                // With no date given, the search uses today as seen at the origin, not the local
                // clock.
                search.OutboundDate = originLocalTime;
            }
            else
            {
                // A date more than 338 days ahead is rejected; for example a date 340 days ahead
                // gives TotalDays 340 and the error.
                if (search.OutboundDate.Subtract(DateTime.Now).TotalDays > 338)
                {
                    commandError = new Exception("DATE OUTSIDE SYSTEM RANGE - ENTER DATE WITH YEAR");
                    return null;
                }
            }

            // Only searches that passed every check are stored for redisplay and follow-ups.
            LastSearch = search;

            StoreLastSearchIntoDictionary(search);
            
            return search;
        }

        /// <summary>
        /// Fills up to three private-fare slots from the PCC list in order, then falls back to the
        /// current PCC for the first slot.
        /// </summary>
        private void LoadPrivateFareSearchData(HostUserSettings settings, ref AirfareSearch search)
        {
            List<string> pccList = settings.PrivateFaresPccList;

            if (String.IsNullOrEmpty(search.PrivateFarePcc) && pccList.Count > 0)
            {
                string pcc = pccList[0];
                // RemoveAt works on the list held in the settings, so each search uses up PCCs
                // from it; later searches see a shorter list.
                pccList.RemoveAt(0);

                search.PrivateFarePcc = pcc;
            }

            // Slots already set by the entry keep their values; only empty slots take the next
            // PCC.
            if (search.PrivateFareCriteria2 == null && pccList.Count > 0)
            {
                String pcc = pccList[0];
                pccList.RemoveAt(0);

                PrivateFareCriteria criteria = new PrivateFareCriteria();
                criteria.Pcc = pcc;

                search.PrivateFareCriteria2 = criteria;
            }

            if (search.PrivateFareCriteria3 == null && pccList.Count > 0)
            {
                String pcc = pccList[0];
                pccList.RemoveAt(0);

                PrivateFareCriteria criteria = new PrivateFareCriteria();
                criteria.Pcc = pcc;

                search.PrivateFareCriteria3 = criteria;
            }

            // Runs last so the current PCC is used only when the list gave none.
            if (String.IsNullOrEmpty(search.PrivateFarePcc))
            {
                search.PrivateFarePcc = settings.CurrentPcc;
            }
        }

        private void RedisplayLastRequest()
        {
            // When follow-up entries are shared, the last search from any terminal is redisplayed.
            if (Fenvato.Smartpoint.Helpers.SettingsHelper.ShareFollowupEntry)
            {
                if (LastSearch != null)
                {
                    FareDisplayScreen screen = new FareDisplayScreen(this, LastSearch);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                }
                else
                {
                    // Show the error message
                    App.UIHelper.ShowMessageDialog(TranslationManager.Instance.Translate("NO_ACTIVE_FARE_MESSAGE").ToString());

                    // Indicate status with progress text
                    App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());

                    // The spinner is hidden here because no fare screen will replace it.
                    App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();

                }
            }
            else //shares previous entry but if in the Dictionary then that entry is valid
            {
                TEControl terminal = App.UIHelper.CurrentTEControl;

                // A terminal may be stored with a null search, so both the key and the value are
                // checked.
                if (LastSeachDictionary.ContainsKey(terminal) && LastSeachDictionary[terminal] != null)
                {
                    FareDisplayScreen screen = new FareDisplayScreen(this, LastSeachDictionary[terminal]);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                }
                else
                {
                    // Show the error message
                    App.UIHelper.ShowMessageDialog(TranslationManager.Instance.Translate("NO_ACTIVE_FARE_MESSAGE").ToString());

                    // Indicate status with progress text
                    App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());

                    App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();

                }
            }
        }

        private void ExecuteFareDisplay(String command, TEControl terminal)
        {
            // Null for a terminal with no stored search; the converter then parses the entry
            // alone.
            AirfareSearch previousSearch = GetPreviousSearch(terminal);

            Exception parseErrorException;

            AirfareSearch search = GetSearchObject(command, previousSearch, out parseErrorException);

            if (parseErrorException != null)
            {
                // Unsupported entries get their own message, separate from ordinary parse errors.
                if (parseErrorException is UnsupportedCrypticEntryException)
                {
                    App.UIHelper.ShowUnsupportedMessage(terminal, command, parseErrorException.Message);
                    return;
                }

                App.UIHelper.ShowMessageInTerminal(parseErrorException.Message, terminal);
                return;
            }

            FareDisplayScreen viewer = new FareDisplayScreen(this, search);

            App.UIHelper.SetTerminalContent(terminal, viewer, true);
        }

        private static void StoreLastSearchIntoDictionary(AirfareSearch fareSearch)
        {
            // The key is the current terminal, not the one that raised the event; the two are
            // taken to be the same.
            TEControl terminal = App.UIHelper.CurrentTEControl;

            if (LastSeachDictionary.ContainsKey(terminal))
            {
                LastSeachDictionary[terminal] = fareSearch;
            }
            else
            {
                LastSeachDictionary.Add(terminal, fareSearch);
            }
        }

        private AirfareSearch GetPreviousSearch(TEControl terminal)
        {
            AirfareSearch search = null;

            if (LastSeachDictionary.ContainsKey(terminal))
            {
                search = LastSeachDictionary[terminal];
            }
          return search;
        }
        #endregion // Private methods

        #region Event handlers

        /// <summary>
        /// Event handler for the TerminalPreSend event fired from the SmartPoint core
        /// Captures the FD Send and displays the Fare Display screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            if (!TerminalEntryIsMatch(e.TerminalEntry))
            {
                return;
            }

            // Entries are upper-cased so the converter sees one form whatever the agent typed.
            String terminalEntry = e.TerminalEntry.ToUpper();

            //Ignore this event
            e.TerminalEntry = String.Empty;
            // Clearing the entry and marking it handled stop it from going to the host; this
            // happens before parsing, so even a failed parse is never sent.
            e.Handled = true;

            try
            {
                // Get the primary cryptic language from host user settings of the connected host
                String primaryCrypticLanguage = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);

                ConversionFactory conversionFactory = ConversionFactory.CreateFactory(primaryCrypticLanguage);

                // Redisplay entries bring back a stored search instead of parsing a new one.
                if (conversionFactory.IsRedisplayFaresRequest(terminalEntry))
                {
                    RedisplayLastRequest();
                }
                else
                {
                    ExecuteFareDisplay(terminalEntry, e.TEControl);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in TerminalPreSend event handler.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] in TerminalPreSend event handler.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] in TerminalPreSend event handler.");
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
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
        #endregion
    }
}
