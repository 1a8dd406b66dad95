/*
 * Intercepts terminal entries that begin with car availability prefixes before they reach the
 * host, turns them into car search objects, runs the search through the connection's communication
 * factory and shows the result as a terminal screen. State lives in static fields: one shared last
 * search and drop-off number, and per-terminal dictionaries of last searches, drop-off numbers and
 * displayed screens, so that follow-up entries (CAL*, CAU, CAV, CAD, CAD/) act on what an earlier
 * CAL entry displayed. The ShareFollowupEntry setting decides whether follow-ups read the shared
 * values or the current terminal's entries. Execute must run first, because it subscribes the
 * pre-send handler and creates the dictionaries that the handlers use. Two plugin-invoked methods
 * let other plugins start a search from a command string or from a ready search object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    [SmartPointPlugin(Developer = "J. Sample", Company = "Sample Travel Software", Description = "Car Availability", Version = "1.0", Build = "1")]
    public class CarAvailability : HostPlugin
    {
        /// <summary>
        /// Created in Execute; its Closing handler cancels the close, so this reference keeps
        /// pointing at a window that is hidden rather than disposed.
        /// </summary>
        public static SmartpointWindow AdvancedSell;
        /// <summary>
        /// Most recent search from any terminal, read by follow-up entries when ShareFollowupEntry
        /// is on; null until the first search and after a failed parse.
        /// </summary>
        public static CarAvailabilitySearch LastCarSearch;
        /// <summary>
        /// Per-terminal last search, read by follow-ups when sharing is off; a stored value can be
        /// null because GetCarAvailability stores whatever parsing returned.
        /// </summary>
        public static Dictionary<TEControl, CarAvailabilitySearch> LastSeachDictionary;
        /// <summary>
        /// Per-terminal drop-off location number taken from the last command, read by CAL* when
        /// sharing is off.
        /// </summary>
        public static Dictionary<TEControl, string> LastDropOffLocationDictionary;
        /// <summary>
        /// Shared counterpart of the dictionary above; it is also passed to the rate rules screen
        /// built by CAV.
        /// </summary>
        public static string LastDropOffLocationNumber { get; set; }

        // Providers Dictionaries
        private static Dictionary<TEControl, AvailabilityScreen> screensAvailability = new Dictionary<TEControl, AvailabilityScreen>();
        /// <summary>
        /// Index screen per terminal, set when a search answers with vendor locations instead of
        /// car segments.
        /// </summary>
        private static Dictionary<TEControl, CarIndexScreen> screensIndex = new Dictionary<TEControl, CarIndexScreen>();

        // RateRules Providers Dictionaries
        public static Dictionary<TEControl, LocationDescriptionScreen> screensLocationDescription = new Dictionary<TEControl, LocationDescriptionScreen>();

        // entry point after load assembly
        public override void Execute()
        {
            // Every terminal entry now passes through the handler before being sent; entries it
            // claims are emptied and marked handled so the host never receives them.
            App.HostContainer.TerminalCommunication.TerminalPreSend += TerminalCommunication_TerminalPreSend;

            AdvancedSell = SmartpointWindow.CreateControl("CarAvailability");
            // The handler cancels Closing and hides the window, so the single instance created
            // here is reused.
            AdvancedSell.Closing += BrowserWindow_Closing;
            App.UIHelper.RegisterUIElement((FrameworkElement)AdvancedSell);
            App.UIHelper.EmbedInDesktop((Window)AdvancedSell);

            // These dictionaries exist only after Execute runs; calling Execute again replaces
            // them and drops every stored search and drop-off number.
            LastSeachDictionary = new Dictionary<TEControl, CarAvailabilitySearch>();
            LastDropOffLocationDictionary = new Dictionary<TEControl, string>();

            // The program's car search command is enabled once it finds this flag.
            App.HostContainer.StoreValueInGeneralStorage(Fenvato.Smartpoint.Controls.Search.Helpers.FSConstants.CAR_PLUGIN_EXISTS_KEY, true);
        }

        /// <summary>
        /// Handles CAL* and CAU. CAL* re-runs the last search unchanged with its stored drop-off
        /// number; any other command is parsed with unset fields filled from the last search, then
        /// stored as the new last search and drop-off number and run. Without a last search the
        /// translated NEED_AVAILABILITY_DISPLAY message is shown instead.
        /// </summary>
        private void LastCarAvailabilityEntry(string command)
        {
            // On: the single shared LastCarSearch serves every terminal. Off: only the current
            // terminal's dictionary entry is used.
            if (SettingsHelper.ShareFollowupEntry)
            {
                if (LastCarSearch != null)
                {
                    // The pre-send handler passes the literal "CAL*" for every entry that starts
                    // with it, so text after the asterisk has no effect.
                    if (command.StartsWith("CAL*"))
                    {
                        GetSearch(App.UIHelper.CurrentTEControl, LastCarSearch, LastDropOffLocationNumber, null);
                    }
                    else
                    {
                        // Fields the modify entry leaves out are inherited from the last search.
                        var carSearch = GetSearchObject(LastCarSearch, command);

                        LastCarSearch = carSearch;
                        StoreLastSearchIntoDictionary(carSearch);

                        // Store Last Drop Off Location Number
                        var primaryLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
                        var factory = ConversionFactory.CreateFactory(primaryLanguage);
                        // The drop-off number is read from the raw command text by the parser for
                        // the terminal's primary cryptic language.
                        var dropOffLocationNumber = factory.GetDropOffLocationNumber(command);

                        LastDropOffLocationNumber = dropOffLocationNumber;
                        // Both the shared field and the per-terminal entry are written, so the
                        // value is found whichever setting is active.
                        StoreLastDropOffLocationNumberIntoDictionary(dropOffLocationNumber);

                        GetSearch(App.UIHelper.CurrentTEControl, carSearch, LastDropOffLocationNumber, null);
                    }

                }
                else
                {
                    App.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("NEED_AVAILABILITY_DISPLAY").ToString(), App.UIHelper.CurrentTEControl);
                }
            }
            else
            {
                var teControl = App.UIHelper.CurrentTEControl;
                // ContainsKey comes first because the indexer throws for an absent key; the null
                // check covers a terminal whose last parse failed.
                if (LastSeachDictionary.ContainsKey(teControl) && (LastSeachDictionary[teControl] != null))
                {
                    if (command.StartsWith("CAL*"))
                    {
                        // Uses this terminal's drop-off number, not the shared one.
                        GetSearch(teControl, LastSeachDictionary[teControl], LastDropOffLocationDictionary[teControl], null);
                    }
                    else
                    {
                        var carSearch = GetSearchObject(LastSeachDictionary[teControl], command);

                        // The shared field is updated too, so both stores hold this search.
                        LastCarSearch = carSearch;
                        StoreLastSearchIntoDictionary(carSearch);

                        // Store Last Drop Off Location Number
                        var primaryLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
                        var factory = ConversionFactory.CreateFactory(primaryLanguage);
                        var dropOffLocationNumber = factory.GetDropOffLocationNumber(command);

                        LastDropOffLocationNumber = dropOffLocationNumber;
                        StoreLastDropOffLocationNumberIntoDictionary(dropOffLocationNumber);

                        GetSearch(teControl, carSearch, LastDropOffLocationNumber, null);
                    }
                }
                else
                {
                    App.UIHelper.ShowMessageInTerminal(TranslationManager.Instance.Translate("NEED_AVAILABILITY_DISPLAY").ToString(), teControl);
                }

            }
        }
        /// <summary>
        /// Keys by the terminal that is current now, not by a control passed in; adds a new entry
        /// or overwrites the existing one.
        /// </summary>
        private static void StoreLastSearchIntoDictionary(CarAvailabilitySearch carSearch)
        {
            var teControl = App.UIHelper.CurrentTEControl;
            if (LastSeachDictionary.ContainsKey(teControl))
            {
                LastSeachDictionary[teControl] = carSearch;
            }
            else
            {
                LastSeachDictionary.Add(teControl, carSearch);
            }
        }
        /// <summary>
        /// Parses a full CAL command with the factory for the current terminal's primary cryptic
        /// language, fills in missing dates and validates the result. On any error other than
        /// sign-on it reports the command as unsupported, sets commandError to the message and
        /// returns null.
        /// </summary>
        private CarAvailabilitySearch GetSearchObject(string command, out string commandError)
        {
            var primaryLanguage = App.UIHelper.GetPrimaryCrypticLanguage(App.UIHelper.CurrentTEControl);
            var factory = ConversionFactory.CreateFactory(primaryLanguage);
            CarAvailabilitySearch carSearch = null;
            commandError = string.Empty;

            try
            {
                carSearch = factory.GetCarAvailabilitySearch(command);
                // A MinValue date means the command gave times but no pickup date. Example: pickup
                // 09:00, drop-off 17:00, today at the location is day D, giving pickup D 09:00 and
                // drop-off D+1 17:00.
                if (carSearch.PickupDateTime.Date == DateTime.MinValue.Date)
                {
                    var communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                    var pickupTime = carSearch.PickupDateTime.TimeOfDay;
                    var dropoffTime = carSearch.DropOffDateTime.TimeOfDay;
                    var currentDate = DateTime.MinValue;

                    IataLocation location = null;

                    // The command's own location is used if it carries a city code; otherwise the
                    // user's default availability origin city.
                    if (carSearch.Location != null && !string.IsNullOrEmpty(carSearch.Location.CityCode))
                    {
                        location = carSearch.Location;
                    }
                    else
                    {
                        location = App.UIHelper.CurrentTEControl.Connection.HostUserSettings.DefaultAvailabilityOriginCity;
                    }

                    if (location != null)
                    {
                        // The date comes from the host's local time at that location, not from
                        // this machine.
                        currentDate = communicationFactory.GetLocalDateTime(location);
                    }

                    // MinValue here means there was no location or the host returned no date, so
                    // the machine clock is used.
                    if (currentDate == DateTime.MinValue)
                    {
                        // Use local time
                        currentDate = DateTime.Now;
                    }
                    // Seconds are set to zero; only hours and minutes of the entered time are
                    // kept.
                    carSearch.PickupDateTime = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, pickupTime.Hours, pickupTime.Minutes, 0);

                    var nextDate = carSearch.PickupDateTime.AddDays(1);

                    carSearch.DropOffDateTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, dropoffTime.Hours, dropoffTime.Minutes, 0);
                }

                // Reached when a pickup date was entered without a drop-off date. Example: pickup
                // on day 10 at 08:00 with drop-off time 18:00 gives drop-off on day 11 at 18:00.
                if (carSearch.DropOffDateTime.Date == DateTime.MinValue.Date)
                {
                    var dropoffTime = carSearch.DropOffDateTime.TimeOfDay;
                    var nextDate = carSearch.PickupDateTime.AddDays(1);

                    carSearch.DropOffDateTime = new DateTime(nextDate.Year, nextDate.Month, nextDate.Day, dropoffTime.Hours, dropoffTime.Minutes, 0);
                }

                // Validate Vendors
                foreach (CarVendorLocation vendorLocation in carSearch.SpecificLocations)
                {
                    // Every specific location needs a vendor; the throw lands in the general
                    // catch, which reports "NEED VENDOR CODE" and returns null.
                    if (vendorLocation.Vendor == null)
                    {
                        throw new Exception("NEED VENDOR CODE");
                    }
                }

                // Exceptions from validation take the same catch path as parse errors.
                carSearch.ValidateSearchParameters();
            }
            catch (DesktopUserNotSignedOnException)
            {
                // In this branch commandError stays empty and the method falls through to return
                // carSearch as it stands.
                App.UIHelper.ShowMessageInTerminal("SIGN IN", App.UIHelper.CurrentTEControl);
            }
            catch (Exception exc)
            {
                // A non-empty commandError is what makes GetCarAvailability skip the search.
                commandError = exc.Message;
                App.UIHelper.ShowUnsupportedMessage(App.UIHelper.CurrentTEControl,
                                                    command,
                                                    exc.Message);
                return null;
            }
            return carSearch;
        }
        /// <summary>
        /// Normalizes each entry and dispatches it by prefix. Order matters: CAL* is tested before
        /// CAL because it also starts with CAL. CAV and CAD entries are claimed only when their
        /// pattern matches; anything else is left for the host unchanged.
        /// </summary>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Upper-casing and removing all whitespace let "cav 3" match as "CAV3".
            string command = e.TerminalEntry.ToUpper();

            // Remove spaces
            command = Regex.Replace(command, @"\s", string.Empty);

            try
            {
                if (command.StartsWith("CAL*")) // last car availability search
                {
                    e.TerminalEntry = string.Empty;
                    e.Handled = true;
                    LastCarAvailabilityEntry("CAL*");
                }
                else
                    if (command.StartsWith("CAL"))
                    {
                        e.TerminalEntry = string.Empty;
                        e.Handled = true;

                        // This path uses the control from the event arguments, while the follow-up
                        // paths use the current terminal.
                        GetCarAvailability(e.TEControl, command);
                    }
                    else
                        if (command.StartsWith("CAU"))
                        {
                            e.TerminalEntry = string.Empty;
                            e.Handled = true;
                            // CAU passes the full command so the modifying fields can be parsed.
                            LastCarAvailabilityEntry(command);
                        }
                        else
                            if (command.StartsWith("CAV"))
                            {
                                int line;
                                // A non-matching entry such as "CAVX" is not claimed and goes to
                                // the host as typed.
                                if (CheckCAVcommand(command, out line))
                                {
                                    e.TerminalEntry = string.Empty;
                                    e.Handled = true;

                                    ProcessCAVcommand(line);
                                }
                            }
                            else
                                if (command.StartsWith("CAD"))
                                {
                                    int menuItemNumber;
                                    if (CheckCADcommand(command, out menuItemNumber))
                                    {
                                        e.TerminalEntry = string.Empty;
                                        e.Handled = true;

                                        if (command.StartsWith("CAD/"))
                                        {
                                            ProcessCADSlashcommand(menuItemNumber);
                                        }
                                        else
                                        {
                                            ProcessCADcommand(menuItemNumber);
                                        }
                                    }

                                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Host-level exceptions are logged and rethrown to whoever raised the event; every
                // other exception stops at the last catch, which shows the command as unsupported.
                Trace.Write("User not sign-on on [" + this.ToString() + "]");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing RenderResults method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing RenderResults method");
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
            catch (Exception exc)
            {
                App.UIHelper.ShowUnsupportedMessage(App.UIHelper.CurrentTEControl,
                                                    command,
                                                    exc.Message);
            }
        }
        /// <summary>
        /// Opens the rate rules screen for one line of this terminal's current availability screen,
        /// which GetSearch registers only when a search returns car segments. The shared drop-off
        /// number is passed, whichever ShareFollowupEntry setting is active.
        /// </summary>
        private void ProcessCAVcommand(int lineNumber)
        {
            if (screensAvailability.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                var screen = screensAvailability[App.UIHelper.CurrentTEControl];

                // The rate rules screen receives a positioned view over the terminal's rich text
                // box.
                var position = new PositionedFlowDocument((System.Windows.Controls.RichTextBox)App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

                // Line numbers on screen start at 1, while lineNumber counts from 0 here. An entered
                // 0 stays at 0, which makes CAV0 the same as CAV1.
                if (lineNumber > 0)
                {
                    lineNumber--;
                }

                // A number past the last line is refused here. The lookup would otherwise throw.
                if (screen.Lines.Count <= lineNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("INVALID COLUMN REQUESTED", App.UIHelper.CurrentTEControl);
                    return;
                }

                // Worked mapping: CAV3 becomes 2 after the decrement and reads Lines[3]; CAV0 and
                // CAV1 both read Lines[1].
                var line = screen.Lines[lineNumber + 1];

                var screenRatesRules = new CarRateRulesScreen(line.Segment, screen, position, LastDropOffLocationNumber);

                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screenRatesRules, true);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }
        /// <summary>
        /// Opens the location description for one availability line, using the same number mapping
        /// as CAV, and records it per terminal so that a later CAD/ entry can use it.
        /// </summary>
        private void ProcessCADcommand(int lineNumber)
        {
            if (screensAvailability.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                var screen = screensAvailability[App.UIHelper.CurrentTEControl];

                // As with CAV, an entered 1 and an entered 0 both become 0.
                if (lineNumber > 0)
                {
                    lineNumber--;
                }

                if (screen.Lines.Count <= lineNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("INVALID COLUMN REQUESTED", App.UIHelper.CurrentTEControl);
                    return;
                }

                var line = screen.Lines[lineNumber + 1];
                // The screen receives the number after the decrement, so CAD3 passes 2.
                var locationScreen = new LocationDescriptionScreen(line.Segment, lineNumber, screen);
                // Stored before display; a later CAD/ on this terminal works from this screen.
                screensLocationDescription[App.UIHelper.CurrentTEControl] = locationScreen;

                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, locationScreen, true);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }
        /// <summary>
        /// Builds an item screen from the stored location description's cryptic command and the
        /// number as typed, with no decrement. Without an earlier CAD on the same terminal it shows
        /// "NO VALID ACTIVE DISPLAY".
        /// </summary>
        private void ProcessCADSlashcommand(int menuItemNumber)
        {
            if (screensLocationDescription.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                var locationScreen = screensLocationDescription[App.UIHelper.CurrentTEControl];

                var itemScreen = new LocationDescriptionItemScreen(locationScreen.CrypticCommand,
                                                                   menuItemNumber,
                                                                   locationScreen);

                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, itemScreen, true);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }
        /// <summary>
        /// Accepts CAV or CAVA followed by one to three digits and nothing else: "CAVA12" yields
        /// 12, "CAV1234" and "CAV12X" fail and set lineNumber to 0.
        /// </summary>
        private bool CheckCAVcommand(string command, out int lineNumber)
        {
            var pattern = @"(^(CAV|CAVA)([0-9]{1,3}))$";

            Regex rx = new Regex(pattern, RegexOptions.Compiled);
            Match match = rx.Match(command);
            if (match.Success)
            {
                // At most three digits, so the value is at most 999 and always fits an int.
                lineNumber = int.Parse(match.Groups[3].Captures[0].Value);
                return true;
            }
            else
            {
                lineNumber = 0;
                return false;
            }
        }
        /// <summary>
        /// Accepts CAD, CADA or CAD/ followed by one or two digits: "CAD/05" yields 5, while
        /// "CAD123" fails.
        /// </summary>
        private bool CheckCADcommand(string command, out int lineNumber)
        {
            var pattern = @"^(CAD|CADA|CAD\/)([0-9]{1,2})$";

            Regex rx = new Regex(pattern, RegexOptions.Compiled);
            Match match = rx.Match(command);
            if (match.Success)
            {
                lineNumber = int.Parse(match.Groups[2].Captures[0].Value);
                return true;
            }
            else
            {
                lineNumber = 0;
                return false;
            }
        }
        /// <summary>
        /// Handles a full CAL entry: parse, store, then search. The result is stored before the
        /// error check, so a failed parse leaves null as the last search and a following CAL* or
        /// CAU shows the need-availability message.
        /// </summary>
        private void GetCarAvailability(TEControl teControl, string command)
        {
            string commandError;
            var carSearch = GetSearchObject(command, out commandError);

            LastCarSearch = carSearch;
            StoreLastSearchIntoDictionary(carSearch);

            // Store Last Drop Off Location Number
            var primaryLanguage = App.UIHelper.GetPrimaryCrypticLanguage(App.UIHelper.CurrentTEControl);
            var factory = ConversionFactory.CreateFactory(primaryLanguage);
            // The drop-off number is taken from the raw command even when parsing failed.
            var dropOffLocationNumber = factory.GetDropOffLocationNumber(command);

            LastDropOffLocationNumber = dropOffLocationNumber;
            StoreLastDropOffLocationNumberIntoDictionary(dropOffLocationNumber);

            // The search runs only when parsing produced no error message.
            if (string.IsNullOrEmpty(commandError))
            {
                GetSearch(teControl, carSearch, LastDropOffLocationNumber, null);
            }

        }
        /// <summary>
        /// Keys by the current terminal and adds or overwrites, like StoreLastSearchIntoDictionary.
        /// </summary>
        private void StoreLastDropOffLocationNumberIntoDictionary(string dropOffLocationNumber)
        {
            var teControl = App.UIHelper.CurrentTEControl;
            if (LastDropOffLocationDictionary.ContainsKey(teControl))
            {
                LastDropOffLocationDictionary[teControl] = dropOffLocationNumber;
            }
            else
            {
                LastDropOffLocationDictionary.Add(teControl, dropOffLocationNumber);
            }
        }
        /// <summary>
        /// Sends the search through the current terminal's communication factory and shows the
        /// first non-empty part of the response, in this order: segments, vendor locations, similar
        /// place names, error messages, vendor alerts. If none of these is present, nothing is
        /// displayed. insertAfter is passed through to the screens that take it.
        /// </summary>
        private void GetSearch(TEControl teControl,
                               CarAvailabilitySearch carSearch,
                               string dropoffLocationNumber,
                               int? insertAfter)
        {
            var factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            var response = factory.GetCarAvailability(carSearch);

            if ((response != null)
                && (response.Segments != null)
                && (response.Segments.Count > 0))
            {
                var screen = new AvailabilityScreen(this,
                                                    teControl,
                                                    carSearch,
                                                    response,
                                                    dropoffLocationNumber,
                                                    insertAfter);
                // Only a segment result updates the last search and registers the screen that CAV
                // and CAD read.
                LastCarSearch = carSearch;
                StoreLastSearchIntoDictionary(carSearch);
                screensAvailability[teControl] = screen;
                App.UIHelper.SetTerminalContent(teControl, screen, true);
            }
            else if ((response != null)
                 && (response.VendorLocations != null)
                 && (response.VendorLocations.Count > 0))
            {
                var screen = new CarIndexScreen(this, teControl, carSearch, response, insertAfter);

                screensIndex[teControl] = screen;

                App.UIHelper.SetTerminalContent(teControl, screen, true);
            }
            else if ((response != null)
                 && (response.Places != null)
                 && (response.Places.Count > 0))
            {
                var screen = new SimilarNamesScreen(carSearch, response, insertAfter);
                // This screen and the next two are shown on the current terminal rather than on
                // the teControl argument.
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
            }
            else if ((response != null)
                 && (response.ErrorMessages != null)
                 && (response.ErrorMessages.Count > 0))
            {
                var screen = new AvailabilityErrorsScreen(response);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
            }
            else if ((response != null)
                && (response.VendorAlerts != null)
                && (response.VendorAlerts.Count > 0))
            {
                var screen = new AvailabilityVendorAlerts(response);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
            }
        }
        /// <summary>
        /// Parses a modify entry, then copies each field that is still at its unset value (null,
        /// empty string, zero, false, empty collection, DefaultForCity or NotSet) from
        /// lastCarSearch. Example: if the last search named vendors and car types and the entry
        /// changes only the dates, the vendors and car types carry over. lastCarSearch must not be
        /// null; both callers check this first.
        /// </summary>
        private CarAvailabilitySearch GetSearchObject(CarAvailabilitySearch lastCarSearch, string command)
        {
            var primaryLanguage = this.UIHelper.GetPrimaryCrypticLanguage(this.UIHelper.CurrentTEControl);
            var factory = ConversionFactory.CreateFactory(primaryLanguage);

            CarAvailabilitySearch carSearch = factory.GetCarAvailabilitySearch(command);

            if ((lastCarSearch.CarRentalVendors.Count > 0) && (carSearch.CarRentalVendors.Count == 0))
            {
                // ToList takes a snapshot of the old collection before its items are added to the
                // new one.
                lastCarSearch.CarRentalVendors.ToList().ForEach(item => carSearch.CarRentalVendors.Add(item));
            }

            if ((lastCarSearch.CarTypes.Count > 0) && (carSearch.CarTypes.Count == 0))
            {
                lastCarSearch.CarTypes.ToList().ForEach(item => carSearch.CarTypes.Add(item));
            }

            if (carSearch.Currency == null)
            {
                carSearch.Currency = lastCarSearch.Currency;
            }

            if (carSearch.DistanceSearch == null)
            {
                carSearch.DistanceSearch = lastCarSearch.DistanceSearch;
            }

            // Date and time parts are merged separately; see SetDateTime.
            carSearch.PickupDateTime = SetDateTime(carSearch.PickupDateTime, lastCarSearch.PickupDateTime);
            carSearch.DropOffDateTime = SetDateTime(carSearch.DropOffDateTime, lastCarSearch.DropOffDateTime);

            if (carSearch.DropOffLocation == null)
            {
                carSearch.DropOffLocation = lastCarSearch.DropOffLocation;
            }

            if ((lastCarSearch.FrequentRenterOrCorporateDiscountIdentifiers.Count > 0)
                && (carSearch.FrequentRenterOrCorporateDiscountIdentifiers.Count == 0))
            {
                lastCarSearch.FrequentRenterOrCorporateDiscountIdentifiers.ToList().ForEach(item => carSearch.FrequentRenterOrCorporateDiscountIdentifiers.Add(item));
            }

            // False counts as unset, so a true in the last search carries over.
            if (carSearch.GuaranteedRatesOnly == false)
            {
                carSearch.GuaranteedRatesOnly = lastCarSearch.GuaranteedRatesOnly;
            }

            // Zero counts as unset, so the last search's bound is reused.
            if (carSearch.HighestRate == 0)
            {
                carSearch.HighestRate = lastCarSearch.HighestRate;
            }

            if (carSearch.Location == null)
            {
                carSearch.Location = lastCarSearch.Location;
            }

            // DefaultForCity counts as unset and is replaced by the last search's type.
            if (carSearch.LocationType == CarPickupLocation.DefaultForCity)
            {
                carSearch.LocationType = lastCarSearch.LocationType;
            }

            if (carSearch.LowestRate == 0)
            {
                carSearch.LowestRate = lastCarSearch.LowestRate;
            }

            if (string.IsNullOrEmpty(carSearch.RateCategory))
            {
                carSearch.RateCategory = lastCarSearch.RateCategory;
            }

            if (carSearch.RateType == CarRateType.NotSet)
            {
                carSearch.RateType = lastCarSearch.RateType;
            }

            if (string.IsNullOrEmpty(carSearch.ReferencePoint))
            {
                carSearch.ReferencePoint = lastCarSearch.ReferencePoint;
            }

            if ((lastCarSearch.SpecificLocations.Count > 0)
                && (carSearch.SpecificLocations.Count == 0))
            {
                lastCarSearch.SpecificLocations.ToList().ForEach(item => carSearch.SpecificLocations.Add(item));
            }

            if (string.IsNullOrEmpty(carSearch.SpecificRateCode))
            {
                carSearch.SpecificRateCode = lastCarSearch.SpecificRateCode;
            }

            if (carSearch.UnlimitedMileageOnly == false)
            {
                carSearch.UnlimitedMileageOnly = lastCarSearch.UnlimitedMileageOnly;
            }

            if (carSearch.UnvalidatedRates == false)
            {
                carSearch.UnvalidatedRates = lastCarSearch.UnvalidatedRates;
            }


            return carSearch;
        }
        /// <summary>
        /// Takes the date from date1 unless it is 01/01/0001, and the time from date1 unless it is
        /// exactly 00:00:00; in either case the part comes from date2. Example: date1 with no date
        /// at 14:30 and date2 on day D at 09:00 give day D 14:30. A time of exactly midnight in
        /// date1 is always replaced by date2's time. On a parse error it shows a dialog and returns
        /// MinValue.
        /// </summary>
        private DateTime SetDateTime(DateTime date1, DateTime date2)
        {
            try
            {
                string dateString = string.Empty;
                if (date1.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US")) == "01/01/0001")
                {
                    dateString = date2.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                }
                else
                {
                    dateString = date1.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                }

                if (date1.ToString("HH:mm:ss", System.Globalization.CultureInfo.GetCultureInfo("en-US")) == "00:00:00")
                {
                    dateString = dateString + " " + date2.ToString("HH:mm:ss", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                }
                else
                {
                    dateString = dateString + " " + date1.ToString("HH:mm:ss", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                }

                // Formatting and parsing both use en-US, so the round trip does not depend on the
                // machine culture; fractions of a second are dropped.
                return DateTime.Parse(dateString, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            }
            catch (Exception exc)
            {
                App.UIHelper.ShowMessageDialog(exc.Message);
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Cancelling the close keeps the window alive for reuse; it is only hidden.
        /// </summary>
        private void BrowserWindow_Closing(object sender, CancelEventArgs e)
        {
            var window = sender as SmartpointWindow;

            if (window != null)
                window.Hide();

            e.Cancel = true;
        }
        #region plugin invoked methods
        /// <summary>
        /// Lets another plugin run a CAL command string through the same path as a typed entry. A
        /// missing "Command" key throws KeyNotFoundException, which the last catch shows in the
        /// terminal. It returns an empty dictionary unless a host exception is rethrown.
        /// </summary>
        [PluginInvokedMethodAttribute(Command = "GetCarSearch")]
        public Dictionary<string, object>
            GetCarSearch(IPlugin PluginSender,
                            Dictionary<string, object> parameters)
        {
            Dictionary<string, object> response = new Dictionary<string, object>();
            try
            {
                string command = (string)parameters["Command"];
                GetCarAvailability(App.UIHelper.CurrentTEControl, command);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not sign-on on [" + this.ToString() + "] executing GetCarSearch method ");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing GetCarSearch method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing GetCarSearch method");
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
            catch (Exception exc)
            {
                App.UIHelper.ShowMessageInTerminal(exc.Message, App.UIHelper.CurrentTEControl);
            }
            return response;
        }
        /// <summary>
        /// Runs a search from a ready search object under "CarSearch". An optional
        /// "DropoffVendorLocation" supplies the drop-off number, and an optional "SegmentNumber"
        /// supplies insertAfter. The shared drop-off number is not updated here; GetSearch stores
        /// the search only when it returns segments.
        /// </summary>
        [PluginInvokedMethodAttribute(Command = "GetCarSearchWithSearchObject")]
        public Dictionary<string, object>
            GetCarSearchWithSearchObject(IPlugin PluginSender,
                            Dictionary<string, object> parameters)
        {
            Dictionary<string, object> response = new Dictionary<string, object>();
            try
            {
                CarAvailabilitySearch search = (CarAvailabilitySearch)parameters["CarSearch"];
                string dropOffLocationNumber = null;
                CarVendorLocation dropoffVendorLocation = null;
                int? insertAfter = null;

                if (parameters.ContainsKey("DropoffVendorLocation"))
                {
                    dropoffVendorLocation = (CarVendorLocation)parameters["DropoffVendorLocation"];
                    // The number is padded to two digits after the category letter: 7 gives "07"
                    // and 12 gives "12".
                    dropOffLocationNumber = Common.LocationOneLetter(dropoffVendorLocation.Category) + dropoffVendorLocation.Number.ToString("00");
                }

                if (parameters.ContainsKey("SegmentNumber"))
                {
                    // The value must be a boxed int; any other type makes the unboxing cast throw,
                    // and the last catch shows that error in the terminal.
                    insertAfter = (int)parameters["SegmentNumber"];
                }

                GetSearch(App.UIHelper.CurrentTEControl, search, dropOffLocationNumber, insertAfter);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not sign-on on [" + this.ToString() + "] executing GetSearch method ");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing GetSearch method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing GetSearch method");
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
            catch (Exception exc)
            {
                App.UIHelper.ShowMessageInTerminal(exc.Message, App.UIHelper.CurrentTEControl);
            }
            return response;
        }
        #endregion plugin invoked methods
    }
}
