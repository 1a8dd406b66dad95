/*
 * Intercepts hotel terminal entries before they are sent, turns them into hotel searches, and
 * shows the results as terminal screens. It also answers hotel commands that other plugins invoke.
 * Execute must run first, because it hooks the pre-send event, builds the shared browser window
 * and creates the per-terminal last-search map. The pre-send handler chooses a branch by the
 * entry's prefix or pattern, blanks the entry and marks it handled when it takes it, and then
 * builds a new search, merges a follow-up entry onto a stored search, or opens a detail screen
 * from a line of a screen stored earlier. Searches and screens are kept in static fields, some
 * keyed by terminal control and some shared by every terminal, so each step reads what an earlier
 * entry left behind.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

using Fenvato.CrypticConverter;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    [SmartPointPluginAttribute(Developer = "Alex Sample",
            Company = "Fenvato",
            Description = "Hotel Availability",
            Version = "1.0",
            Build = "1")]
    public class HotelAvailability : HostPlugin  
    {
        /// <summary>
        /// One window is reused for every hotel image display. Closing it only hides it (see
        /// BrowserWindow_Closing), so the same instance stays valid for later ShowHotelBrowser
        /// calls.
        /// </summary>
        public static SmartpointWindow BrowserWindow;
        /// <summary>
        /// The most recent search across all terminals. HOU follow-ups read it when
        /// SettingsHelper.ShareFollowupEntry is set, and HOA*n entries overwrite its location and
        /// reference point in place before searching again.
        /// </summary>
        public static HotelSearch LastHotelSearch;
        /// <summary>
        /// Description screen last opened by HOD on each terminal; HOD/ entries pick their keyword
        /// lines from it. Every new HOA-style search and HOA*R clear the whole map, so HOD/ then
        /// reports no active display until HOD runs again.
        /// </summary>
        public static Dictionary<TEControl, HotelDescriptionScreen> screensHotelDescriptionScreen = new Dictionary<TEControl, HotelDescriptionScreen>();
        /// <summary>
        /// Room-rates screen last opened by HOC on each terminal; HOV entries pick a room line from
        /// it. It is cleared together with the description map.
        /// </summary>
        public static Dictionary<TEControl, HotelRoomRatesScreen> screensHotelRoomRatesScreen = new Dictionary<TEControl, HotelRoomRatesScreen>();
        /// <summary>
        /// Per-terminal last search, used for HOU follow-ups when the follow-up setting is off. It
        /// stays null until Execute creates it, so StoreLastSearchIntoDictionary must not run
        /// before Execute.
        /// </summary>
        public static Dictionary<TEControl, HotelSearch> LastSeachDictionary;
        /// <summary>
        /// Availability screen per terminal, set only when a search returns properties. HOD and HOC
        /// pick their lines from it. It is not cleared by a new search, only replaced by the next
        /// successful availability result.
        /// </summary>
        private static Dictionary<TEControl, AvailabilityScreen> screensAvailability = new Dictionary<TEControl, AvailabilityScreen>();
        /// <summary>
        /// Similar-place list from the latest search that returned places instead of properties;
        /// HOA*n picks a place from it. It is shared by all terminals, and every GetSearch resets
        /// it to null before searching.
        /// </summary>
        private static SimilarNamesScreen similarNamesScreen = null;
        /// <summary>
        /// Index list from the latest HOI entry that returned properties; HOA followed only by
        /// digits picks a property from it. GetSearch also resets it to null, so the pick works
        /// only before another availability search runs.
        /// </summary>
        private static HotelIndexScreen hotelIndexScreen = null;
        
        /// <summary>
        /// Hooks entry interception, prepares the browser window, and creates the shared state that
        /// the command handlers rely on.
        /// </summary>
        public override void Execute()
        {
            // From here on, every terminal entry passes through
            // TerminalCommunication_TerminalPreSend before it is sent, so that handler decides
            // which entries this plugin takes over.
            App.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
            BrowserWindow = SmartpointWindow.CreateControl("HotelAvailabilityBrowser");
            BrowserWindow.WindowStyle = System.Windows.WindowStyle.None;
            BrowserWindow.AllowsTransparency = false;
            BrowserWindow.Title = "Hotel Info";
            BrowserWindow.NoClose = false;
            BrowserWindow.AllowWidthResize = true;
            // The window spans the full primary screen width; its height and position are left to
            // the window and desktop helpers.
            BrowserWindow.Width = System.Windows.SystemParameters.FullPrimaryScreenWidth;
            // Closing is cancelled and the window hidden instead, which keeps the static
            // BrowserWindow usable for the next hotel display.
            BrowserWindow.Closing += new System.ComponentModel.CancelEventHandler(BrowserWindow_Closing);
            BrowserWindow.ContentRendered += BrowserWindow_ContentRendered;
            App.UIHelper.RegisterUIElement(BrowserWindow);
            App.UIHelper.EmbedInDesktop(BrowserWindow);
            // Created here and not at declaration, so any search stored before Execute has run
            // would fail on a null dictionary.
            LastSeachDictionary = new Dictionary<TEControl, HotelSearch>();
            // The program's hotel search commands are enabled once they find this flag.
            App.HostContainer.StoreValueInGeneralStorage(Fenvato.Smartpoint.Controls.Search.Helpers.CommandPluginConstants.IsHotelAvailabilityPluginPresent, true);
            // Registers entries that begin with HOA, HOC, HOD, HOI, HOU or HOV; the pre-send
            // handler acts only when TerminalEntryIsMatch accepts the entry.
            this.AddTerminalEntryAllowedExpression("^(HO[ACDIUV]).*");
        }

        private void BrowserWindow_ContentRendered(object sender, EventArgs e)
        {
            // FindName returns null when the window template has no element of that name, and the
            // as-cast yields null for a non-button, so the null check covers both cases.
            var copyButton = BrowserWindow.Template.FindName("uiCopy", BrowserWindow) as System.Windows.Controls.Button;
            if (copyButton != null)
            {
                copyButton.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #region PluginMethods

        [PluginInvokedMethod(Command = "GetHotelAvailabilitySegments")]
        public Dictionary<string, object> GetHotelAvailabilitySegments(IPlugin PluginSender, Dictionary<string, object> _params)
        {
            Dictionary<string, object> returns = new Dictionary<string, object>();
            // Both parameters must be present and of these types, otherwise the indexer or the
            // cast throws before any result dictionary is returned.
            TEControl te = (TEControl)_params["Terminal"];
            Collection<int> segments = (Collection<int>)_params["SegmentNumbers"];

            Collection<HotelSegment> hotelSegments = new Collection<HotelSegment>();

            bool availabilityExists = false;

            returns.Add("AvailabilityExists", availabilityExists);
            returns.Add("Segments", hotelSegments);

            return returns;
        }

        /// <summary>
        /// Shows the hotel image viewer for one hotel in the shared browser window. It returns an
        /// empty dictionary, and throws ArgumentException when no HotelId is given.
        /// </summary>
        [PluginInvokedMethod(Command = "ShowHotelBrowser")]
        public Dictionary<string, object> ShowHotelBrowser(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> returnParams = new Dictionary<string, object>();

            if (parameters.ContainsKey("HotelId"))
            {
                string hotelId = (string)parameters["HotelId"];

                HotelImageViewer control = new HotelImageViewer(hotelId);

                // Replaces whatever viewer the window held before, so only the latest requested
                // hotel is shown.
                HotelAvailability.BrowserWindow.Content = control;
                HotelAvailability.BrowserWindow.Show();
            }
            else
            {
                throw new ArgumentException("HotelId is not specified");
            }

            return returnParams;
        }

        /// <summary>
        /// Runs a hotel availability search handed over by another plugin, recording it as the last
        /// search exactly like a typed HOA entry. InsertAfter is optional and is passed through to
        /// the screen that shows the result.
        /// </summary>
        [PluginInvokedMethod(Command = "GetHotelSearch")]
        public Dictionary<string, object> GetHotelSearch(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> returns = new Dictionary<string, object>();
            
            try
            {
                var hotelSearch = (HotelSearch)parameters["HotelSearch"];
                int? insertAfter = null;
                // A key that is present but null counts as absent. A non-null value must be a
                // boxed int, or the cast throws and the general catch below shows the message in a
                // dialog.
                if (parameters.ContainsKey("InsertAfter") && parameters["InsertAfter"] != null)
                {
                    insertAfter = (int)parameters["InsertAfter"];
                }
                // The search is stored before it is sent, so even a failed request leaves it as
                // the base for later HOU follow-ups.
                LastHotelSearch = hotelSearch;
                StoreLastSearchIntoDictionary(hotelSearch);
                GetSearch(hotelSearch, insertAfter);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing GetHotelSearch method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing GetHotelSearch method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing GetHotelSearch method");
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
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }

            return returns;
        }
        /// <summary>
        /// Opens the hotel description screen for one hotel and stay on the current terminal.
        /// Errors are handled the same way as in GetHotelSearch.
        /// </summary>
        [PluginInvokedMethod(Command = "GetHotelDescriptionScreen")]
        public Dictionary<string, object> GetHotelDescriptionScreen(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> returns = new Dictionary<string, object>();
            try
            {
                // All three keys are required. If any is missing, nothing is shown and the empty
                // dictionary is returned without an error.
                if (parameters.ContainsKey("HotelId") && parameters.ContainsKey("CheckInDate") && parameters.ContainsKey("CheckOutDate"))
                {
                    string hotelId = (string)parameters["HotelId"];
                    DateTime checkInDate = (DateTime)parameters["CheckInDate"];
                    DateTime checkOutDate = (DateTime)parameters["CheckOutDate"];

                    var terminalHotelDescription = new HotelDescriptionScreen(hotelId, checkInDate, checkOutDate);

                    // This screen is not recorded in screensHotelDescriptionScreen, so HOD/
                    // entries that follow cannot pick keyword lines from it.
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, terminalHotelDescription);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing GetHotelSearch method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing GetHotelSearch method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing GetHotelSearch method");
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
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }

            return returns;
        }
        /// <summary>
        /// Records the search for whichever terminal is current at the moment of the call,
        /// replacing that terminal's previous search if it had one.
        /// </summary>
        static private void StoreLastSearchIntoDictionary(HotelSearch hotelSearch)
        {
            TEControl current = App.UIHelper.CurrentTEControl;
            if (LastSeachDictionary.ContainsKey(current))
            {
                LastSeachDictionary[current] = hotelSearch;
            }
            else
            {
                LastSeachDictionary.Add(current, hotelSearch);
            }
        }
        #endregion PluginMethods

        /// <summary>
        /// Handles a fresh availability entry: parses it with defaults applied, stores it as both
        /// the global and the per-terminal last search, then runs it.
        /// </summary>
        private void HotelAvailabilityEntry(String command)
        {
            HotelSearch hotelSearch = GetSearchObject(command);
            LastHotelSearch = hotelSearch;
            StoreLastSearchIntoDictionary(hotelSearch);
            GetSearch(hotelSearch);
        }

        private void GetSearch(HotelSearch hotelSearch)
        {
            GetSearch(hotelSearch, null);
        }

        /// <summary>
        /// Sends the availability request on the current terminal's connection and shows one of
        /// four outcomes. insertAfter is only passed to the availability and similar-names screens.
        /// </summary>
        private void GetSearch(HotelSearch hotelSearch, int? insertAfter)
        {
            // Clearing both pick lists first means HOA*n and HOA-digit picks refer only to the
            // result of the search that follows, never to an older one.
            similarNamesScreen = null;
            hotelIndexScreen = null;

            CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            HotelResponse response = communicationFactory.GetHotelAvailability(hotelSearch);
            // The checks run in a fixed order: properties win over places, and places win over
            // error messages. A null response, or one with all three lists empty, falls through to
            // the failure message.
            if (response != null && response.Properties != null && response.Properties.Count > 0)
            {
                AvailabilityScreen availabilityScreen = new AvailabilityScreen(this, App.UIHelper.CurrentTEControl, hotelSearch, response, insertAfter);
                // Registering the screen per terminal is what lets HOD and HOC entries later find
                // the line that the user picks.
                screensAvailability[App.UIHelper.CurrentTEControl] = availabilityScreen;
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, availabilityScreen);
            }
            else if (response != null && response.Places != null && response.Places.Count > 0)
            {
                // Kept in the static field so a following HOA*n entry can choose one of the listed
                // places.
                similarNamesScreen = new SimilarNamesScreen(hotelSearch, response, true, insertAfter);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, similarNamesScreen);
            }
            else if (response != null && response.ErrorMessages != null && response.ErrorMessages.Count > 0)
            {
                // Shown when the response carries only error messages; this screen is not recorded
                // anywhere for follow-up entries.
                AvailabilityErrorsScreen availabilityScreen = new AvailabilityErrorsScreen(response);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, availabilityScreen);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("HOTEL AVAILABILITY REQUEST FAILED", App.UIHelper.CurrentTEControl);
            }
        }
        /// <summary>
        /// Handles an HOI entry: it parses the entry the same way as HOA, but asks for a hotel list
        /// rather than availability, and does not record the search as the last search.
        /// </summary>
        private void HotelIndexEntry(String command)
        {
            HotelSearch hotelSearch = GetSearchObject(command);

            CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            HotelResponse response = communicationFactory.GetHotelList(hotelSearch);
            if (response != null && response.Properties != null && response.Properties.Count > 0)
            {
                // Stored in the shared field so an HOA entry made only of digits can turn a listed
                // property into a new availability search.
                hotelIndexScreen = new HotelIndexScreen(response);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, hotelIndexScreen);
        }
            else if (response != null && response.Places != null && response.Places.Count > 0)
            {
                // Held only in a local variable, unlike the similar-names screen from GetSearch,
                // so HOA*n entries do not pick from this list.
                SimilarNamesScreen screen = new SimilarNamesScreen(hotelSearch, response, false);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen);
            }
            else if (response != null && response.ErrorMessages != null && response.ErrorMessages.Count > 0)
            {
                AvailabilityErrorsScreen availabilityScreen = new AvailabilityErrorsScreen(response);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, availabilityScreen);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("AVAILABILITY REQUEST FAILED", App.UIHelper.CurrentTEControl);
            }
        }
        /// <summary>
        /// Handles HOU follow-ups by merging the entry onto a stored search. The setting chooses
        /// whether the base is the last search from any terminal or the last one made on the
        /// current terminal.
        /// </summary>
        private void LastHotelAvailabilityEntry(String command)
        {
            if (SettingsHelper.ShareFollowupEntry)
            {
            if (LastHotelSearch != null)
            {
                // The merged search is run but not stored back, so successive HOU entries each
                // start from the same stored base search.
                HotelSearch searchObject = GetSearchObject(LastHotelSearch, command);
                GetSearch(searchObject);
            }
            else
            {
                string message = TranslationManager.Instance.Translate("NO_ACTIVE_HOTEL_AVAILABILITY_MESSAGE").ToString();
                App.UIHelper.ShowMessageInTerminal(message.ToUpper(), App.UIHelper.CurrentTEControl);
            }
            }
            else
            {
                var current = App.UIHelper.CurrentTEControl;
                // A terminal with no stored search, or with a null entry, gets the translated
                // no-active-availability message in upper case.
                if (LastSeachDictionary.ContainsKey(current) && LastSeachDictionary[current] != null)
                {
                    HotelSearch searchObject = GetSearchObject(LastSeachDictionary[current], command);
                    GetSearch(searchObject);
                }
                else
                {
                    string message = TranslationManager.Instance.Translate("NO_ACTIVE_HOTEL_AVAILABILITY_MESSAGE").ToString();
                    App.UIHelper.ShowMessageInTerminal(message.ToUpper(), App.UIHelper.CurrentTEControl);
                }
            }
        }

        /// <summary>
        /// Parses a follow-up entry and fills every criterion it leaves out from lastHotelSearch. A
        /// criterion that is only copied keeps the old priority order. A newly typed criterion
        /// keeps the old priority order if the old search had it, and otherwise goes to the end.
        /// Unlike the single-argument overload, it adds no default distance and does not call
        /// ValidateSearchParameters.
        /// </summary>
        private HotelSearch GetSearchObject(HotelSearch lastHotelSearch, string command)
        {
            
            // The parser is chosen by the primary cryptic language of the current terminal, so the
            // same entry may parse differently on terminals set to different languages.
            string galCryptics = base.UIHelper.GetPrimaryCrypticLanguage(base.UIHelper.CurrentTEControl);
            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(galCryptics);

            HotelSearch hotelSearch = conversionFactory.GetHotelAvailabilitySearch(command);
            // An entry without a location inherits the old one; a reference point, if any, is
            // handled further down.
            if (hotelSearch.Location == null)
            {
                hotelSearch.Location = lastHotelSearch.Location;
            }
            // Without a typed check-in date, both dates come from the old search, replacing any
            // typed check-out date as well.
            if (hotelSearch.CheckInDate == DateTime.MinValue)
            {
                hotelSearch.CheckInDate = lastHotelSearch.CheckInDate;
                hotelSearch.CheckOutDate = lastHotelSearch.CheckOutDate;
            }
            // Example: the old search had check-in on day D and no check-out, so check-out becomes
            // day D plus one.
            if (hotelSearch.CheckOutDate == DateTime.MinValue)
            {
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(1);
            }

            //Hotel Names
            if (lastHotelSearch.HotelNames.Count > 0 && hotelSearch.HotelNames.Count == 0)
            {
                //If no alphabetic characters in command input, copy property name and 
                //priority order from last hotel availability command. Otherwise, use typed in property name. 
                lastHotelSearch.HotelNames.ToList().ForEach(i => hotelSearch.HotelNames.Add(i));
                // Copied names keep their old rank, so the order of the criteria in the merged
                // search matches the previous search.
                hotelSearch.PropertyNamePriorityOrder = lastHotelSearch.PropertyNamePriorityOrder;
            }
            else if (hotelSearch.HotelNames.Count > 0)
            {
                if (lastHotelSearch.HotelNames.Count > 0)
                {
                    hotelSearch.PropertyNamePriorityOrder = lastHotelSearch.PropertyNamePriorityOrder;
                }
                else
                {
                    // A newly typed criterion is ranked after every existing one; for example, if
                    // MaximumPriorityOrderNumber of the old search is 3, the names get priority 4.
                    hotelSearch.PropertyNamePriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.PropertyTypes
            if (lastHotelSearch.PropertyTypes.Count > 0 && hotelSearch.PropertyTypes.Count == 0)
            {
                //If no hotel property types in command input, copy property types and 
                //priority order from last entry. Otherwise, use typed hotel property types. 
                lastHotelSearch.PropertyTypes.ToList().ForEach(i => hotelSearch.PropertyTypes.Add(i));
                // Same copy rule as for hotel names, applied to property types.
                hotelSearch.PropertyTypePriorityOrder = lastHotelSearch.PropertyTypePriorityOrder;
            }
            else if (hotelSearch.PropertyTypes.Count > 0)
            {
                if (lastHotelSearch.PropertyTypes.Count > 0)
                {
                    hotelSearch.PropertyTypePriorityOrder = lastHotelSearch.PropertyTypePriorityOrder;
                }
                else
                {
                    // Same ranking rule: the new property types go one past the old search's
                    // highest priority number.
                    hotelSearch.PropertyTypePriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.RoomAndBedTypeCode
            if (!String.IsNullOrEmpty(lastHotelSearch.RoomAndBedTypeCode) && String.IsNullOrEmpty(hotelSearch.RoomAndBedTypeCode))
            {
                //If no single digit 0 - 9 in command input use from last availability command. 
                //Otherwise, use typed single digit 0 - 9. 
                hotelSearch.RoomAndBedTypeCode = lastHotelSearch.RoomAndBedTypeCode;
                // The room type priority travels with the code, so a copied code keeps its old
                // rank.
                hotelSearch.RoomTypePriorityOrder = lastHotelSearch.RoomTypePriorityOrder;
            }
            else if (!String.IsNullOrEmpty(hotelSearch.RoomAndBedTypeCode))
            {
                if (!String.IsNullOrEmpty(lastHotelSearch.RoomAndBedTypeCode))
                {
                    hotelSearch.RoomTypePriorityOrder = lastHotelSearch.RoomTypePriorityOrder;
                }
                else
                {
                    hotelSearch.RoomTypePriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.RateCategories
            if (lastHotelSearch.RateCategories.Count > 0 && hotelSearch.RateCategories.Count == 0)
            {
                //If no single digit 1 and/or 2 in command input use from last availability command. 
                //Otherwise, use typed single digit 1 and/or 2. 
                lastHotelSearch.RateCategories.ToList().ForEach(i => hotelSearch.RateCategories.Add(i));
                hotelSearch.RateCategoryPriorityOrder = lastHotelSearch.RateCategoryPriorityOrder;
            }
            else if (hotelSearch.RateCategories.Count > 0)
            {
                if (lastHotelSearch.RateCategories.Count > 0)
                {
                    hotelSearch.RateCategoryPriorityOrder = lastHotelSearch.RateCategoryPriorityOrder;
                }
                else
                {
                    // A rate category typed for the first time is placed after all criteria of the
                    // old search.
                    hotelSearch.RateCategoryPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //Hotel Amenities
            if (lastHotelSearch.Amenities.Count > 0 && hotelSearch.Amenities.Count == 0)
            {
                //If no amenities in command input, copy hotel amenities 
                //from last hotel availability command. Otherwise, use typed amenities. 
                lastHotelSearch.Amenities.ToList().ForEach(i => hotelSearch.Amenities.Add(i));
                hotelSearch.AmenityPriorityOrder = lastHotelSearch.AmenityPriorityOrder;
            }
            else if (hotelSearch.Amenities.Count > 0)
            {
                if (lastHotelSearch.Amenities.Count > 0)
                {
                    hotelSearch.AmenityPriorityOrder = lastHotelSearch.AmenityPriorityOrder;
                }
                else
                {
                    hotelSearch.AmenityPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.DistanceSearch
            if (lastHotelSearch.DistanceSearch != null && hotelSearch.DistanceSearch == null)
            {
                //If no distance search information in command input, use from last hotel 
                //availability command. Otherwise, use typed distance search parameters. 
                hotelSearch.DistanceSearch = lastHotelSearch.DistanceSearch;
                // The whole DistanceSearch object is shared with the old search, not rebuilt, so
                // both searches refer to the same distance indication.
                hotelSearch.DistancePriorityOrder = lastHotelSearch.DistancePriorityOrder;
            }
            else if (hotelSearch.DistanceSearch != null)
            {
                if (lastHotelSearch.DistanceSearch != null)
                {
                    hotelSearch.DistancePriorityOrder = lastHotelSearch.DistancePriorityOrder;
                }
                else
                {
                    hotelSearch.DistancePriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.MinimumRateAmount
            if (lastHotelSearch.MinimumRateAmount > 0 && hotelSearch.MinimumRateAmount == 0)
            {
                //If no minimum rate amount in command input use from last availability command. 
                //Otherwise, use typed min rate amount. 
                hotelSearch.MinimumRateAmount = lastHotelSearch.MinimumRateAmount;
            }

            //.MaximumRateAmount
            if (lastHotelSearch.MaximumRateAmount > 0 && hotelSearch.MaximumRateAmount == 0)
            {
                //If no maximum rate amount in command input use from last availability command. 
                //Otherwise, use typed max rate amount. 
                hotelSearch.MaximumRateAmount = lastHotelSearch.MaximumRateAmount;
            }

            //.Currency
            if (lastHotelSearch.Currency != null && hotelSearch.Currency == null)
            {
                //If no currency code in command input, use from last availability command. 
                //Otherwise, use typed currency code. 
                hotelSearch.Currency = lastHotelSearch.Currency;
            }

            //.MultiLevelRateAccessCodes
            if (lastHotelSearch.MultiLevelRateAccessCodes.Count > 0 && hotelSearch.MultiLevelRateAccessCodes.Count == 0)
            {
                //If no access code(s) in command input, use from last availability command. 
                //Otherwise, use typed access code(s). 
                lastHotelSearch.MultiLevelRateAccessCodes.ToList().ForEach(i => hotelSearch.MultiLevelRateAccessCodes.Add(i));
                hotelSearch.MultiLevelRatePriorityOrder = lastHotelSearch.MultiLevelRatePriorityOrder;
            }
            else if (hotelSearch.MultiLevelRateAccessCodes.Count > 0)
            {
                if (lastHotelSearch.MultiLevelRateAccessCodes.Count > 0)
                {
                    hotelSearch.MultiLevelRatePriorityOrder = lastHotelSearch.MultiLevelRatePriorityOrder;
                }
                else
                {
                    hotelSearch.MultiLevelRatePriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //HotelTransportation
            if (lastHotelSearch.TransportationOptions.Count > 0 && hotelSearch.TransportationOptions.Count == 0)
            {
                //If no transportation option(s) in command input, use from last availability command. 
                //Otherwise, use typed transportation option(s). 
                lastHotelSearch.TransportationOptions.ToList().ForEach(i => hotelSearch.TransportationOptions.Add(i));
                hotelSearch.TransportationTypePriorityOrder = lastHotelSearch.TransportationTypePriorityOrder;
            }
            else if (hotelSearch.TransportationOptions.Count > 0)
            {
                if (lastHotelSearch.TransportationOptions.Count > 0)
                {
                    hotelSearch.TransportationTypePriorityOrder = lastHotelSearch.TransportationTypePriorityOrder;
                }
                else
                {
                    hotelSearch.TransportationTypePriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.ReferencePoint
            if (!String.IsNullOrEmpty(lastHotelSearch.ReferencePoint) && String.IsNullOrEmpty(hotelSearch.ReferencePoint))
            {
                //If no reference point in command input, use from last availability command
                hotelSearch.ReferencePoint = lastHotelSearch.ReferencePoint;
            }

            //.CorporateDiscountNumber
            if (!String.IsNullOrEmpty(lastHotelSearch.CorporateDiscountNumber) && String.IsNullOrEmpty(hotelSearch.CorporateDiscountNumber))
            {
                //If no corporate rate discount identifier in command input, use from last availability command. 
                hotelSearch.CorporateDiscountNumber = lastHotelSearch.CorporateDiscountNumber;
            }

            //.AAAMinimumRating
            if (lastHotelSearch.AaaMinimumRating > 0 && hotelSearch.AaaMinimumRating == 0)
            {
                //If no AAA diamond rating in command input, use from last availability command. 
                //Otherwise, use typed AAA diamond rating. 
                hotelSearch.AaaMinimumRating = lastHotelSearch.AaaMinimumRating;
                // Minimum and maximum ratings share AaaPriorityOrder; the maximum-rating block
                // runs afterwards, so its assignment is the one kept when both apply.
                hotelSearch.AaaPriorityOrder = lastHotelSearch.AaaPriorityOrder;
            }
            else if (hotelSearch.AaaMinimumRating > 0)
            {
                if (lastHotelSearch.AaaMinimumRating > 0)
                {
                    hotelSearch.AaaPriorityOrder = lastHotelSearch.AaaPriorityOrder;
                }
                else
                {
                    // A first-time minimum rating is ranked one past the old search's highest
                    // priority number.
                    hotelSearch.AaaPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.AAAMaximumRating
            if (lastHotelSearch.AaaMaximumRating > 0 && hotelSearch.AaaMaximumRating == 0)
            {
                //If no AAA diamond rating in command input, use from last availability command. 
                //Otherwise, use typed AAA diamond rating. 
                hotelSearch.AaaMaximumRating = lastHotelSearch.AaaMaximumRating;
                hotelSearch.AaaPriorityOrder = lastHotelSearch.AaaPriorityOrder;
            }
            else if (hotelSearch.AaaMaximumRating > 0)
            {
                if (lastHotelSearch.AaaMaximumRating > 0)
                {
                    hotelSearch.AaaPriorityOrder = lastHotelSearch.AaaPriorityOrder;
                }
                else
                {
                    // When the old search had no maximum rating, this overwrites whatever order
                    // the minimum-rating block just set.
                    hotelSearch.AaaPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.PostalCode
            if (!String.IsNullOrEmpty(lastHotelSearch.PostalCode) && String.IsNullOrEmpty(hotelSearch.PostalCode))
            {
                //If no postal code in command input, use from last availability command. 
                hotelSearch.PostalCode = lastHotelSearch.PostalCode;
            }

            // Frequent Guest Identifiers
            if (lastHotelSearch.FrequentGuestIdentifiers.Count > 0 && hotelSearch.FrequentGuestIdentifiers.Count == 0)
            {
                //If no frequent guest program since command input, use from last availability 
                //command. Otherwise, use typed frequent guest hotel information. 
                lastHotelSearch.FrequentGuestIdentifiers.ToList().ForEach(i => hotelSearch.FrequentGuestIdentifiers.Add(i));
                // Copied identifiers keep the priority order they had in the old search.
                hotelSearch.FrequentGuestPriorityOrder = lastHotelSearch.FrequentGuestPriorityOrder;
            }
            else if (hotelSearch.FrequentGuestIdentifiers.Count > 0)
            {
                if (lastHotelSearch.FrequentGuestIdentifiers.Count > 0)
                {
                    hotelSearch.FrequentGuestPriorityOrder = lastHotelSearch.FrequentGuestPriorityOrder;
                }
                else
                {
                    hotelSearch.FrequentGuestPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.Chains
            if (lastHotelSearch.Chains.Count > 0 && hotelSearch.Chains.Count == 0)
            {
                //Chain codes.If no chain codes in command input, use from last availability command. 
                //Otherwise, use typed chain codes. 
                lastHotelSearch.Chains.ToList().ForEach(i => hotelSearch.Chains.Add(i));
                hotelSearch.ChainsPriorityOrder = lastHotelSearch.ChainsPriorityOrder;
            }
            else if (hotelSearch.Chains.Count > 0)
            {
                if (lastHotelSearch.Chains.Count > 0)
                {
                    hotelSearch.ChainsPriorityOrder = lastHotelSearch.ChainsPriorityOrder;
                }
                else
                {
                    // A chain list typed for the first time is ranked after all criteria of the
                    // old search.
                    hotelSearch.ChainsPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.HotelLocations
            if (lastHotelSearch.HotelLocations.Count > 0 && hotelSearch.HotelLocations.Count == 0)
            {
                //HotelLocation.If no location(s) in command input, use from last availability command. 
                //Otherwise, use typed location(s). 
                lastHotelSearch.HotelLocations.ToList().ForEach(i => hotelSearch.HotelLocations.Add(i));
                hotelSearch.LocationPriorityOrder = lastHotelSearch.LocationPriorityOrder;
            }
            else if (hotelSearch.HotelLocations.Count > 0)
            {
                if (lastHotelSearch.HotelLocations.Count > 0)
                {
                    hotelSearch.LocationPriorityOrder = lastHotelSearch.LocationPriorityOrder;
                }
                else
                {
                    // A location list typed for the first time is ranked after all criteria of the
                    // old search.
                    hotelSearch.LocationPriorityOrder = lastHotelSearch.MaximumPriorityOrderNumber + 1;
                }
            }

            //.NumberOfAdults
            if (lastHotelSearch.NumberOfAdults > 0 && hotelSearch.NumberOfAdults == 0)
            {
                //If no adult quantity in command input, use from last availability command. 
                //Otherwise, use typed adult quantity. 
                hotelSearch.NumberOfAdults = lastHotelSearch.NumberOfAdults;
            }

            //Property identifier
            if (!String.IsNullOrEmpty(lastHotelSearch.PropertyIdentifier) && String.IsNullOrEmpty(hotelSearch.PropertyIdentifier))
            {
                //If no property identifier in command input, use from last availability command.
                hotelSearch.PropertyIdentifier = lastHotelSearch.PropertyIdentifier;
            }

            // lastHotelSearch is only read, apart from the item-by-item copies into the new
            // search's own collections, so the stored base search stays as it was.
            return hotelSearch;
        }
        
        /// <summary>
        /// Parses a fresh entry and fills the defaults the entry leaves out: origin city, dates,
        /// and a distance window. The result is then validated.
        /// </summary>
        private HotelSearch GetSearchObject(string command)
        {
            string galCryptics = base.UIHelper.GetPrimaryCrypticLanguage(base.UIHelper.CurrentTEControl);
            ConversionFactory conversionFactory = ConversionFactory.CreateFactory(galCryptics);

            var hotelUserSettings = App.UIHelper.CurrentTEControl.Connection.HostUserSettings;

            HotelSearch hotelSearch = null;

            hotelSearch = conversionFactory.GetHotelAvailabilitySearch(command);
            // The host user's default origin city is used only when neither a location nor a
            // reference point was typed; a reference point alone leaves Location null.
            if (hotelSearch.Location == null && string.IsNullOrEmpty(hotelSearch.ReferencePoint)) 
            {
                hotelSearch.Location = hotelUserSettings.DefaultAvailabilityOriginCity;
            }

            if (hotelSearch.CheckInDate == DateTime.MinValue)
            {
                // A typed night count sets the stay length, and zero means one night; for example,
                // 3 nights and check-in on day D give check-out on day D plus three.
                int nights = hotelSearch.NumberOfNights == 0 ? 1 : hotelSearch.NumberOfNights;
                DateTime checkin = DateTime.MinValue;

                IataLocation location = null;

                // A location object without a city code is treated like no location, and the
                // default origin city is used for the local-time lookup.
                if (hotelSearch.Location != null && !String.IsNullOrEmpty(hotelSearch.Location.CityCode))
                {
                    location = hotelSearch.Location;
                }
                else
                {
                    location = hotelUserSettings.DefaultAvailabilityOriginCity;
                }

                if (location != null)
                {
                    CommunicationFactory cFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                    // Check-in is today as seen at the searched location, taken from the
                    // connection, not from this machine's clock.
                    checkin = cFactory.GetLocalDateTime(location);
                }

                // If the lookup returns no value, the local machine time is used instead.
                if (checkin == DateTime.MinValue)
                {
                    checkin = DateTime.Now;
                }

                hotelSearch.CheckInDate = checkin;
                hotelSearch.CheckOutDate = checkin.AddDays(nights);
            }
            // Covers entries that typed a check-in date but no check-out date: the stay becomes
            // one night.
            if (hotelSearch.CheckOutDate == DateTime.MinValue)
            {
                hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(1);
            }
            // Only a null postal code counts as missing here. Without one and without a typed
            // distance, the search covers 0 to 30 miles.
            if(hotelSearch.DistanceSearch == null && hotelSearch.PostalCode == null)
            {
                DistanceIndication di = new DistanceIndication();
                di.MinimumDistance = 0;
                di.MaximumDistance = 30;
                di.Unit = DistanceUnit.Miles;
                hotelSearch.DistanceSearch = di;
            }
            
            // Validation runs last, after all defaults are filled, so it checks the complete
            // search that will be sent.
            hotelSearch.ValidateSearchParameters();
            return hotelSearch;
        }

        /// <summary>
        /// Reports an entry the plugin could not process, on the current terminal, using the
        /// exception's message.
        /// </summary>
        private void ShowUnsupportedEntryMessage(Exception ex, string command)
        {
            TEControl current = App.UIHelper.CurrentTEControl;
            string message = ex.Message;
            App.UIHelper.ShowUnsupportedMessage(current, command, message);
        }

        /// <summary>
        /// Opens the description of one hotel from the current terminal's availability screen and
        /// records it as that terminal's description screen for HOD/ entries.
        /// </summary>
        private void ProcessHODcommand(int lineNumber)
        {
            App.UIHelper.CurrentTEControl.HideButtonBar();            
            if (screensAvailability.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                AvailabilityScreen screen = screensAvailability[App.UIHelper.CurrentTEControl];
                PositionedFlowDocument flowDocument = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
                // With this decrement and the plus one below, HOD3 reads Lines[3], while HOD0 and
                // HOD1 both read Lines[1]; Lines[0] is never picked here.
                if (lineNumber > 0)
                {
                    lineNumber--;
                }

                if (screen.Lines.Count <= lineNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("INVALID COLUMN REQUESTED", App.UIHelper.CurrentTEControl);
                    return;
                }

                AvailabilityLine line = screen.Lines[lineNumber + 1];
                // The availability screen and a flow document on the terminal's rich text box go
                // with the new screen, together with the chosen property.
                HotelDescriptionScreen terminalHotelDescription = new HotelDescriptionScreen(line.Property, screen, flowDocument);
                screensHotelDescriptionScreen[App.UIHelper.CurrentTEControl] = terminalHotelDescription;
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, terminalHotelDescription);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }
        /// <summary>
        /// Opens one keyword item of the current description screen. The number is used as a
        /// zero-based index with no decrement, so HOD/0 picks the first keyword line and HOD/2 the
        /// third.
        /// </summary>
        private void ProcessHODSlashcommand(int lineNumber)
        {
            if (screensHotelDescriptionScreen.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                App.UIHelper.CurrentTEControl.HideButtonBar();
                HotelDescriptionScreen screen = screensHotelDescriptionScreen[App.UIHelper.CurrentTEControl];
                PositionedFlowDocument flowDocument = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
                // Only KeywordLine inlines count, so other inlines in the span do not shift the
                // numbering.
                IEnumerable<KeywordLine> keywordLines = screen.KeywordsSpan.Inlines.Where(i => i is KeywordLine).Cast<KeywordLine>();
                if (keywordLines.Count() <= lineNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("INVALID COLUMN REQUESTED", App.UIHelper.CurrentTEControl);
                    return;
                }

                KeywordLine keyworLine = keywordLines.ElementAt(lineNumber);

                // The item screen is not recorded in any map, so the next HOD/ still numbers
                // against the description screen.
                HotelDescriptionItemScreen terminalHotelDescription = new HotelDescriptionItemScreen(keyworLine.Hotel, keyworLine.Keyword, lineNumber, screen, flowDocument);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, terminalHotelDescription);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Opens the room-rates screen for one hotel line of the current availability screen, using
        /// the same line mapping as HOD, and records it for HOV entries.
        /// </summary>
        private void ProcessHOCcommand(int lineNumber)
        {
            if (screensAvailability.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                App.UIHelper.CurrentTEControl.HideButtonBar();
                AvailabilityScreen screen = screensAvailability[App.UIHelper.CurrentTEControl];
                PositionedFlowDocument flowDocument = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
                if (lineNumber > 0)
                {
                    lineNumber--;
                }

                if (screen.Lines.Count <= lineNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("INVALID COLUMN REQUESTED", App.UIHelper.CurrentTEControl);
                    return;
                }

                AvailabilityLine line = screen.Lines[lineNumber + 1];
                // Passes the search parameters stored on that line, so the rates are asked for
                // with the criteria of the search that produced the line.
                HotelRoomRatesScreen terminalHotelDescription = new HotelRoomRatesScreen(line.Property, line.SearchParameters, screen, flowDocument);
                screensHotelRoomRatesScreen[App.UIHelper.CurrentTEControl] = terminalHotelDescription;
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, terminalHotelDescription);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Opens the rate rules for one room of the current rates screen. After the decrement, HOV1
        /// and HOV0 both pick the first room inline and HOV3 the third.
        /// </summary>
        private void ProcessHOVcommand(int lineNumber)
        {
            if (screensHotelRoomRatesScreen.ContainsKey(App.UIHelper.CurrentTEControl))
            {
                App.UIHelper.CurrentTEControl.HideButtonBar();
                HotelRoomRatesScreen screen = screensHotelRoomRatesScreen[App.UIHelper.CurrentTEControl];
                PositionedFlowDocument flowDocument = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
                if (lineNumber > 0)
                {
                    lineNumber--;
                }

                if (screen.RoomsSpan.Inlines.Count <= lineNumber)
                {
                    App.UIHelper.ShowMessageInTerminal("INVALID COLUMN REQUESTED", App.UIHelper.CurrentTEControl);
                    return;
                }

                // Every inline of RoomsSpan is cast to HotelRoomRatesLine, so the span is expected
                // to hold only room lines.
                HotelRoomRatesLine line = (HotelRoomRatesLine)screen.RoomsSpan.Inlines.ElementAt(lineNumber);
                HotelRateRulesScreen terminalHotelDescription = new HotelRateRulesScreen(line.SearchParameters, line.Room, screen, flowDocument);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, terminalHotelDescription);
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Cancelling and hiding keeps the shared window alive for later hotel displays, and the
        /// user can still dismiss it.
        /// </summary>
        private void BrowserWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var wnd = sender as SmartpointWindow;
            if (wnd != null)
            {
                wnd.Hide();
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Takes over matching hotel entries before they reach the host. A taken entry is blanked
        /// and marked handled; an entry that no branch takes stays unchanged and unhandled, so it
        /// is sent as typed.
        /// </summary>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            
            if (TerminalEntryIsMatch(e.TerminalEntry))
            {
                // An HOA entry ending in a slash is returned at once and left to the host, before
                // any branch below can claim it.
                if (e.TerminalEntry.StartsWith("HOA") && e.TerminalEntry.EndsWith("/"))
                {
                    return;
                }
                
                string capital = e.TerminalEntry.ToUpper();
                // The conversion factory follows the current terminal's primary cryptic language
                // and is used only by the HOD, HOC and HOV checks.
                string galCrypticsPrimary = base.UIHelper.GetPrimaryCrypticLanguage(base.UIHelper.CurrentTEControl);
                ConversionFactory conversionFactory = ConversionFactory.CreateFactory(galCrypticsPrimary);
                // This pattern is not anchored, so any upper-cased entry containing HOA* followed
                // by digits matches, for example HOA*2.
                Regex regexMatchTextBetweenQuotes = new Regex(@"HOA\*([0-9]+)");
                // Matches HOA followed only by digits, for example HOA3, which picks from the
                // hotel index list.
                Regex regexMatchAnyClassCode = new Regex(@"^HOA([0-9]+)$");
                string expresion = @"^HOA";
                expresion += @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}";
                //next - to avoid collision with
                //city codes and restaurant options
                expresion += @"(?!([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1})";
                expresion += @"(-";
                expresion += @"(";
                expresion += @"(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))";
                expresion += @"|";
                expresion += @"(([0-9]{1,2})NT)";
                expresion += @")";
                expresion += @"){0,1}";
                expresion += @"(?![A-Z]{3,})";
                expresion += @"(.*)";
                // Examples: HOA12JUN-3NT matches. HOALON does not match, because three letters
                // follow HOA, and HOA12JUNLON does not match either. Entries that do not match
                // fall through to the plain HOA branch below.
                Regex regexHotelIndexWithDateRange = new Regex(expresion);
                try
                {                    
                    // Checked before the other branches; it clears the HOD and HOC screen maps and
                    // reruns the stored search through the HOU merge path.
                    if (e.TerminalEntry.ToUpper().StartsWith("HOA*R"))
                    {
                        e.TerminalEntry = "";
                        e.Handled = true;
                        screensHotelDescriptionScreen.Clear();
                        screensHotelRoomRatesScreen.Clear();
                        this.LastHotelAvailabilityEntry("HOU");
                    }
                    else if (regexMatchTextBetweenQuotes.IsMatch(capital))
                    {
                        e.TerminalEntry = "";
                        e.Handled = true;
                        Match match = regexMatchTextBetweenQuotes.Match(capital);
                        int index = 0;
                        int.TryParse(match.Groups[1].Value, out index);
                        // HOA*2 picks index 1, the second place. HOA*0, or digits too long to
                        // parse into an int, give -1 and show the no-display message.
                        index--;
                        if (index >= 0 && similarNamesScreen != null)
                        {
                            // Changes the stored global search in place and reruns it. The
                            // per-terminal map still refers to the same search object as when it
                            // was stored.
                            LastHotelSearch.Location = similarNamesScreen.Response.Places[index].Location;
                            LastHotelSearch.ReferencePoint = similarNamesScreen.Response.Places[index].Name;
                            this.GetSearch(LastHotelSearch);
                        }
                        else
                        {
                            App.UIHelper.ShowMessageInTerminal("NO VALID ACTIVE DISPLAY", e.TEControl, true);
                        }
                    }
                    else if (regexMatchAnyClassCode.IsMatch(capital))
                    {
                        Match match = regexMatchAnyClassCode.Match(capital);
                        int index = 0;
                        int.TryParse(match.Groups[1].Value, out index);
                        index--;
                        // HOA3 picks Properties[2]. With no index list or an index of -1, the
                        // entry is neither blanked nor handled, and the later branches are
                        // skipped.
                        if (index >= 0 && hotelIndexScreen != null)
                        {
                            e.TerminalEntry = "";
                            e.Handled = true;
                            // The property's dates, identifier and adult count form the new
                            // search; it is not stored as the last search.
                            HotelSearch hotelSearch = GetSearchObject(hotelIndexScreen.Response.Properties[index]);
                            this.GetSearch(hotelSearch);
                        }
                    }
                    else if (regexHotelIndexWithDateRange.IsMatch(e.TerminalEntry))
                    {
                        // Fetched before the entry is blanked, so an exception here leaves the
                        // entry as typed when the catch blocks report it.
                        BookingFile bookingFile = RetrieveCurrentBookingFile();
                        e.TerminalEntry = "";
                        e.Handled = true;

                        //if there is no booking file or if it doesn't contain air segments, skip these steps
                        if (bookingFile != null && bookingFile.AirSegments != null && bookingFile.AirSegments.Count > 0)
                        {
                            // With air segments in the booking file, the arrival of the last
                            // flight supplies the base location and check-in date for the merge.
                            this.HotelAvailabilityWithBookingInfo(capital, bookingFile);
                        }
                        else
                        {

                            screensHotelDescriptionScreen.Clear();
                            screensHotelRoomRatesScreen.Clear();
                            this.HotelAvailabilityEntry(capital);
                        }
                    }
                    else if (e.TerminalEntry.ToUpper().StartsWith("HOA"))
                    {
                        e.TerminalEntry = "";
                        e.Handled = true;
                        screensHotelDescriptionScreen.Clear();
                        screensHotelRoomRatesScreen.Clear();
                        this.HotelAvailabilityEntry(capital);
                    }
                    else if (e.TerminalEntry.ToUpper().StartsWith("HOI"))
                    {
                        e.TerminalEntry = "";
                        e.Handled = true;
                        this.HotelIndexEntry(capital);
                    }
                    else if (e.TerminalEntry.ToUpper().StartsWith("HOU"))
                    {
                        e.TerminalEntry = "";
                        e.Handled = true;
                        this.LastHotelAvailabilityEntry(capital);
                    }
                    else if (e.TerminalEntry.ToUpper().StartsWith("HOD/"))
                    {
                        int lineNumber;
                        // The entry is taken only when the factory accepts it and the returned
                        // number parses as an int; otherwise it goes to the host unchanged.
                        if (conversionFactory.CheckHODcommand(capital, out string hodNumber, out _) && int.TryParse(hodNumber, out lineNumber))
                        {
                            e.TerminalEntry = "";
                            e.Handled = true;
                            this.ProcessHODSlashcommand(lineNumber);
                        }
                    }
                    else if (e.TerminalEntry.ToUpper().StartsWith("HOD"))
                    {
                        int lineNumber;
                        if (conversionFactory.CheckHODcommand(capital, out string hodNumber, out _) && int.TryParse(hodNumber, out lineNumber))
                        {
                            e.TerminalEntry = "";
                            e.Handled = true;
                            this.ProcessHODcommand(lineNumber);
                        }
                    }
                    else if (e.TerminalEntry.ToUpper().StartsWith("HOC"))
                    {
                        int lineNumber;
                        // As with HOD, an HOC entry the factory rejects is left for the host.
                        if (conversionFactory.CheckHOCcommand(capital, out lineNumber))
                        {
                            e.TerminalEntry = "";
                            e.Handled = true;
                            this.ProcessHOCcommand(lineNumber);
                        }
                    }
                    else
                    {
                        int lineNumber;
                        // HOV is the last prefix checked; other registered entries that reach this
                        // point are left unhandled.
                        if (e.TerminalEntry.ToUpper().StartsWith("HOV") && conversionFactory.CheckHOVcommand(capital, out lineNumber))
                        {
                            e.TerminalEntry = "";
                            e.Handled = true;
                            this.ProcessHOVcommand(lineNumber);
                        }
                    }
                }
                catch (DesktopUserNotSignedOnException)
                {
                    Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing HotelAvailabilityWithBookingInfo method");
                    throw;
                }
                catch (DesktopGeneralException)
                {
                    Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing HotelAvailabilityWithBookingInfo method");
                    throw;
                }
                catch (DesktopKeyboardLockedException)
                {
                    Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing HotelAvailabilityWithBookingInfo method");
                    throw;
                }
                catch (DesktopInvalidXmlOrVersionException)
                {
                    Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing HotelAvailabilityWithBookingInfo method");
                    throw;
                }
                catch (DesktopResponseNullException)
                {
                    Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing HotelAvailabilityWithBookingInfo method");
                    throw;
                }
                catch (InvalidCrypticEntryException ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                    App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                    this.ShowUnsupportedEntryMessage(ex, capital);
                }
            }
        }

        /// <summary>
        /// Merges the typed entry onto a base search built from the booking file, so typed values
        /// override the flight's arrival city and date. It then records and runs the result like a
        /// fresh HOA.
        /// </summary>
        private void HotelAvailabilityWithBookingInfo(String command, BookingFile bookingFile)
        {
            HotelSearch searchInfo = GetSearchInfoFromBookingFile(bookingFile);
            HotelSearch hotelSearch = GetSearchObject(searchInfo, command);
            LastHotelSearch = hotelSearch;
            StoreLastSearchIntoDictionary(hotelSearch);
            GetSearch(hotelSearch);
        }

        /// <summary>
        /// Builds a search for one listed property. Criteria not set here keep whatever defaults
        /// HotelSearch gives them.
        /// </summary>
        private HotelSearch GetSearchObject(HotelProperty hotelProperty)
        {
            return new HotelSearch
                {
                    CheckInDate = hotelProperty.CheckInDate,
                    CheckOutDate = hotelProperty.CheckOutDate,
                    PropertyIdentifier = hotelProperty.PropertyIdentifier,
                    NumberOfAdults = (byte)(hotelProperty.NumberOfAdults),
                    
                };
        }


        /// <summary>
        /// Gets the booking file in one of two ways: first by asking another plugin to refresh it,
        /// and only if that call throws, through the connection's own retrieval.
        /// </summary>
        private BookingFile RetrieveCurrentBookingFile()
        {
            BookingFile bookingFile = null;

            //if connecting to an appserver where the booking file is already retrieved,
            //use the refreshed booking file instead of retrieving it again.

            //otherwise, continue to express continuation cryptic as it was already part of the hotel availability feature
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();

                // A missing plugin or any other failure raised by this call sends control to the
                // fallback below.
                var returnParameters = App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", parameters, null);

                // If the call succeeds but returns no BookingFile, the result stays null and the
                // fallback is not tried; the caller then searches without booking data.
                if (returnParameters != null && returnParameters.ContainsKey("BookingFile"))
                {
                    bookingFile = returnParameters["BookingFile"] as BookingFile;
                }
            }
            catch (Exception)
            {
                //ORIGINAL IMPLEMENTATION - CONTINUE TO USE - CONTINUATION METHOD.
                try
                {
                    // For the web-services variant of the factory, all requests go in one session
                    // before the booking file is retrieved.
                    var elsavanFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as Fenvato.TravelData.Factory.ElsavanFactory;
                    if (elsavanFactory is ElsavanWebServicesFactory)
                    {
                        ((ElsavanWebServicesFactory)elsavanFactory).SendAllRequestsInASession = true;
                    }

                    // Exceptions from this retrieval are rethrown to the pre-send handler's catch
                    // blocks.
                    bookingFile = elsavanFactory.RetrieveCurrentBookingFile();
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return bookingFile;
        }

        /// <summary>
        /// Turns the last air segment into a base search, with the destination as location and the
        /// arrival time as check-in. The result is null only when there is no last segment.
        /// </summary>
        private HotelSearch GetSearchInfoFromBookingFile(BookingFile bookingFile)
        {
            AirSegment lastAirSegment = bookingFile.AirSegments.LastOrDefault();

            HotelSearch search = null;
            if (lastAirSegment != null)
            {
                search = new HotelSearch();
                search.Location = lastAirSegment.Destination;
                // No check-out is set, so after the merge an entry without its own dates gets a
                // one-night stay from the arrival date.
                search.CheckInDate = lastAirSegment.EndDateTime;
            }

            return search;
        }
    }
}
