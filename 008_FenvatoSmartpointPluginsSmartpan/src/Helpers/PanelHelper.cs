using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Fenvato.MvvmHelper;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.MultiWindow;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Segment = Fenvato.TravelData.Segment;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Helpers
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using TETabControl = Fenvato.Smartpoint.Controls.TETabControl;

    /// <summary>
    /// Class containing helper methods for UI controls.
    /// </summary>
    public static class PanelHelper
    {
        /// <summary>
        /// Field for ChangeToFocalShoppingTab command
        /// </summary>
        private static RelayCommand changeToFocalShoppingTabCommand;

        /// <summary>
        /// Gets the change to focal shopping tab command.
        /// </summary>
        /// <value>
        /// The change to focal shopping tab command.
        /// </value>
        public static RelayCommand ChangeToFocalShoppingTabCommand
        {
            // Created lazily on first read and reused, so every binding shares one command
            // instance.
            get
            {
                // The command parameter is expected to be a TEControl. Anything else is ignored by
                // ChangeToFocalShoppingTab.
                return changeToFocalShoppingTabCommand ?? (changeToFocalShoppingTabCommand = new RelayCommand(ChangeToFocalShoppingTab));
            }
        }

        /// <summary>
        /// Indicates if terminal is Apollo
        /// </summary>
        public static bool IsApolloConnection()
        {
            bool result = false;
            if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType is GdConnection)
            {
                result = UIHelper.Instance.CurrentSmartpointUserControl.Connection.ConnectionType.Gds == Gds.Apollo;
            }

            return result;
        }

        /// <summary>
        /// Gets the current segment and the following segment.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        public static void GetInitialSegments(BookingFile currentBookingFile, out Segment currentSegment, out Segment nextSegment)
        {
            currentSegment = null;
            nextSegment = null;

            if (currentBookingFile != null)
            {
                // Only air segments count. With none, or with a null booking file, both outputs
                // stay null. With exactly one, there is no next segment.
                List<AirSegment> airSegments = currentBookingFile.Segments.OfType<AirSegment>().ToList();

                if (airSegments.Count == 1)
                {
                    currentSegment = airSegments.First();
                }
                else if (airSegments.Count > 1)
                {
                    // Each air segment becomes one search entry, so the destination is worked out
                    // from the whole air itinerary in booking order.
                    Collection<AirAvailabilitySearch> collection = new Collection<AirAvailabilitySearch>();
                    foreach (AirSegment segment in airSegments)
                    {
                        collection.Add(new AirAvailabilitySearch
                        {
                            Origin = segment.Origin,
                            Destination = segment.Destination,
                            DepartureDate = segment.StartDateTime,
                            Time = segment.Duration
                        });
                    }

                    string destination = ItineraryHelper.Instance.CalculateDestination(collection);
                    // Matching is on metro code, so a destination given as a city still finds a
                    // segment that lands at one of that city's airports. The first matching
                    // segment wins.
                    AirSegment airSegment = airSegments.First(p => p.Destination.MetroCode == new IataLocation(destination, LocationType.Airport).MetroCode);
                    currentSegment = airSegment;
                    // The next segment is the one after the matched segment in booking order. It
                    // stays null when the matched segment is the last one.
                    int curentIndex = airSegments.IndexOf(airSegment);
                    if (curentIndex < airSegments.Count - 1)
                    {
                        nextSegment = airSegments[curentIndex + 1];
                    }
                }
            }
        }

        /// <summary>
        /// Creates the air legs per pnr.
        /// </summary>
        /// <param name="currentAirLegs">The current air legs.</param>
        /// <param name="currentAirSegments">The current air segments.</param>
        /// <returns>List of air legs</returns>
        public static List<IAirLegModel> CreateAirLegsPerPnr(List<IAirLegModel> currentAirLegs, ReadOnlyCollection<AirSegment> currentAirSegments)
        {
            // Consecutive connected segments merge into one leg. For example, with A-B connecting
            // to B-C, and C-D standing alone, the result is two legs, A-C and C-D.
            List<IAirLegModel> airLegs = new List<IAirLegModel>();
            string origin = null;
            string destination = null;
            IAirLegModel tempAirLeg = null;
            foreach (IAirLegModel currentAirLeg in currentAirLegs)
            {
                AirSegment segmentPerLeg = currentAirLeg.GetEquivalentAirSegment(currentAirSegments);
                // A leg starts at a segment with no inbound connection inside this booking.
                // Connections to segments outside currentAirSegments count as breaks.
                if (segmentPerLeg.ConnectingFromSegment == null || !currentAirSegments.Contains(segmentPerLeg.ConnectingFromSegment))
                {
                    origin = segmentPerLeg.Origin.Code;
                    tempAirLeg = currentAirLeg;
                }

                // A leg ends where the onward connection leaves this booking. The last input leg
                // always closes the open leg, so a chain that is still connecting is not dropped.
                if (segmentPerLeg.ConnectingToSegment == null || !currentAirSegments.Contains(segmentPerLeg.ConnectingToSegment) || currentAirLeg == currentAirLegs.Last())
                {
                    destination = segmentPerLeg.Destination.Code;
                }

                if (origin != null && destination != null)
                {
                    // The new leg is a copy of the leg that started the group, with only its
                    // destination replaced.
                    IAirLegModel newAirLeg = CreateAirLegPerPnr(tempAirLeg, destination);
                    airLegs.Add(newAirLeg);
                    origin = null;
                    destination = null;
                    tempAirLeg = null;
                }
            }

            return airLegs;
        }

        /// <summary>
        /// Sends the cryptic to terminal.
        /// </summary>
        /// <param name="crypticEntries">The cryptic entries.</param>
        /// <param name="searchInNewTab">if set to <c>true</c> [search in new tab].</param>
        public static void SendCrypticEntriesToTerminal(IList<string> crypticEntries, bool searchInNewTab = false)
        {
            // The spinner and processing state stay shown until every entry has been dispatched,
            // and ShowReady is only reached if no call throws.
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowSpinner();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();

            TEControl firstTeControl;
            // A single entry always goes to the first terminal. Only two or more entries are split
            // across terminals.
            if (crypticEntries.Count > 1)
            {
                if (UIHelper.Instance.IsMultiWindowLayout)
                {
                    firstTeControl = UIHelper.Instance.GetAllTEControls()?.FirstOrDefault();
                    SplitTicketFlexMode(crypticEntries, searchInNewTab, firstTeControl);
                }
                else
                {
                    //// Get the first terminal of Smartpanel
                    firstTeControl = GetFirstTerminal(true);

                    SplitTicketClassicMode(crypticEntries, searchInNewTab, firstTeControl);
                }
            }
            else
            {
                //// Get the first terminal of Smartpanel
                firstTeControl = GetFirstTerminal(true);
                PanelCoreHelper.SendHostCommandWrapper(crypticEntries.First(), firstTeControl);
            }

            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
        }

        /// <summary>
        /// Splits the ticket classic mode.
        /// </summary>
        /// <param name="crypticEntries">The cryptic entries.</param>
        /// <param name="searchInNewTab">if set to <c>true</c> [search in new tab].</param>
        /// <param name="firstTeControl">The first te control.</param>
        private static void SplitTicketClassicMode(IList<string> crypticEntries, bool searchInNewTab, TEControl firstTeControl)
        {
            TETabControl currentTabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;

            // The bottom terminal is expanded first so that odd-numbered entries have a visible
            // terminal to go to.
            if (UIHelper.Instance.GetBottomTEControl().ActualHeight == 0)
            {
                UIHelper.Instance.GetTopTEControl().TerminalExpanderControl.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }

            int crypticEntriesCount = crypticEntries.Count;
            // Entries are placed two per tab. For example, entries 0 and 1 go to the top and
            // bottom of the current tab, and entries 2 and 3 go to a new tab. When searchInNewTab
            // is set, the last entry goes to the price-as-one-ticket plugin command instead of a
            // terminal.
            for (int i = 0; i < crypticEntriesCount; i++)
            {
                if (searchInNewTab && i == crypticEntriesCount - 1)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        { "CRYPTICENTRY", crypticEntries[i] }
                    };
                    CoreHelper.Instance.InvokePluginCommand("PRICE_AS_ONE_TICKET_SEARCH", parameters);
                }
                else if (i == 0)
                {
                    //// We want to reuse the existing terminals and send cryptic entries to them. No new tabs are necessary.
                    PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], firstTeControl);
                }
                else if (i % 2 == 0)
                {
                    //// Check if we already have 10 tabs
                    if (currentTabControl.Items.Count >= 9)
                    {
                        break;
                    }

                    // DoEvents lets the new tab be created and rendered before it is focused and
                    // selected, because the following steps read its layout.
                    CoreHelper.Instance.DoEvents();
                    CloseableTabItem newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(currentTabControl);
                    CoreHelper.Instance.DoEvents();

                    newItem.Focus();
                    CoreHelper.Instance.DoEvents();
                    currentTabControl.SelectedIndex = currentTabControl.Items.Count - 1;
                    currentTabControl.SizingMethod(true, false, false);

                    newItem.UpdateLayout();
                    // Focus is set at ApplicationIdle priority so it runs after the new tab's
                    // layout has completed.
                    newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl)));

                    // Even entries go to the top terminal of the tab that was just created and
                    // selected.
                    PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], UIHelper.Instance.GetTopTEControl());
                }
                else if (i % 2 != 0)
                {
                    if (UIHelper.Instance.GetBottomTEControl().ActualHeight == 0)
                    {
                        UIHelper.Instance.GetTopTEControl().TerminalExpanderControl.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
                    }

                    // Odd entries go to the bottom terminal of whichever tab is current, which is
                    // the tab opened for the preceding even entry.
                    PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], GetFirstTerminal(false));
                }
            }
        }

        /// <summary>
        /// Splits the ticket flex mode.
        /// </summary>
        /// <param name="crypticEntries">The cryptic entries.</param>
        /// <param name="searchInNewTab">if set to <c>true</c> [search in new tab].</param>
        /// <param name="firstTeControl">The first te control.</param>
        private static void SplitTicketFlexMode(IList<string> crypticEntries, bool searchInNewTab, TEControl firstTeControl)
        {
            var currentPanel = UIHelper.Instance.CurrentTEControl;
            List<TEControl> teControls = UIHelper.Instance.GetAllTEControls().ToList();
            int crypticEntriesCount = crypticEntries.Count;
            bool addWindows;

            // Windows are added one per pass until there are at least as many terminals as
            // entries. After that, entry i always goes to terminal window i.
            addWindows = crypticEntriesCount > teControls.Count;
            for (int i = 0; i < crypticEntriesCount; i++)
            {
                if (addWindows)
                {
                    UIHelper.Instance.AddWindowToMultiWindowControl(SmartTileViewItemType.TerminalOnlyWindow);
                    teControls = UIHelper.Instance.GetAllTEControls().ToList();
                    addWindows = crypticEntriesCount > teControls.Count;
                }

                TEControl currentTeControl = teControls[i];
                if (searchInNewTab && i == crypticEntriesCount - 1)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        { "TERMINALNUMBER", i },
                        { "CRYPTICENTRY", crypticEntries[i] }
                    };
                    // DoEvents lets any window added in this pass finish loading before the plugin
                    // command runs.
                    CoreHelper.Instance.DoEvents();
                    CoreHelper.Instance.InvokePluginCommand("PRICE_AS_ONE_TICKET_SEARCH", parameters);
                }
                else
                {
                    PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], currentTeControl);
                }
            }
        }

        /// <summary>
        /// Recreates the first tab.
        /// </summary>
        private static void RecreateFirstTab()
        {
            var currentTabItem = UIHelper.Instance.CurrentCloseableTabItem;
            // The replacement tab is created before the old tab is removed, so the tab control is
            // never left empty.
            UIHelper.Instance.CreateTabItemWithDoubleTE(UIHelper.Instance.CurrentCloseableTabItem.TETabControl);
            UIHelper.Instance.CurrentCloseableTabItem.TETabControl.Items.Remove(currentTabItem);
            CoreHelper.Instance.DoEvents();
            // The recreated first tab cannot be closed by the user.
            UIHelper.Instance.CurrentCloseableTabItem.CloseButtonVisibility = false;
        }

        /// <summary>
        /// Sends the air availability cryptic to terminal.
        /// </summary>
        /// <param name="crypticEntries">The cryptic entries.</param>
        public static void SendAirAvailabilityCrypticEntriesToTerminal(IList<string> crypticEntries)
        {
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowSpinner();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();

            //// Get the first terminal of Smartpanel
            TEControl firstTeControl = GetFirstTerminal(true);

            if (crypticEntries.Count > 1)
            {
                TETabControl currentTabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;

                int crypticEntriesCount = crypticEntries.Count;
                for (int i = 0; i < crypticEntriesCount; i++)
                {
                    // Unlike the split-ticket mode, every entry after the first opens its own tab
                    // and uses only that tab's top terminal.
                    if (i == 0)
                    {
                        //// We want to reuse the existing terminals and send cryptic entries to them. No new tabs are necessary
                        PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], UIHelper.Instance.GetTopTEControl());
                    }
                    else
                    {
                        //// Check if we already have 10 tabs
                        if (currentTabControl.Items.Count >= 9)
                        {
                            break;
                        }

                        CloseableTabItem newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(currentTabControl);

                        newItem.Focus();
                        currentTabControl.SelectedIndex = currentTabControl.Items.Count - 1;
                        currentTabControl.SizingMethod(true, false, false);

                        newItem.UpdateLayout();
                        newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl)));

                        PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], UIHelper.Instance.GetTopTEControl());
                    }
                }
            }
            else
            {
                PanelCoreHelper.SendHostCommandWrapper(crypticEntries.First(), firstTeControl);
            }

            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
        }

        /// <summary>
        /// Removes the carrier modifier.
        /// </summary>
        /// <param name="carrier">The carrier.</param>
        /// <returns>carrier without modifier</returns>
        public static string RemoveCarrierModifier(string carrier)
        {
            // Null or empty input is returned unchanged.
            if (!string.IsNullOrEmpty(carrier))
            {
                var firstLetter = carrier.Substring(0, 1);
                // Only one leading @, / or + is removed. For example, "@AA" becomes "AA", and
                // "+@AA" becomes "@AA".
                if (firstLetter == NonLocalizableResources.AT || firstLetter == NonLocalizableResources.SLASH || firstLetter == NonLocalizableResources.PLUS)
                {
                    carrier = carrier.Remove(0, 1);
                }
            }

            return carrier;
        }

        /// <summary>
        /// Sends the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="target">The target.</param>
        public static void SendKey(Key key, UIElement target)
        {
            if (target != null)
            {
                // Any failure is swallowed, for example when the target has no presentation
                // source, so a key that cannot be delivered is simply lost.
                try
                {
                    // A synthetic key-down with timestamp 0 is raised directly on the target
                    // element. It is not routed through the real keyboard input.
                    KeyEventArgs e = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(target), 0, key);
                    e.RoutedEvent = Keyboard.KeyDownEvent;
                    target.RaiseEvent(e);
                }
                catch
                {
                    //// ignore exceptions in this method
                }
            }
        }

        /// <summary>
        /// Determines whether key is one on systems keys - control, alt, shift, etc.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if the key is a system key; otherwise, <c>false</c>.</returns>
        public static bool IsSpecialKey(Key key)
        {
            // Modifier, lock, navigation and Tab keys count as special here. Callers use this to
            // separate them from keys that produce text.
            Key[] systemKeys = new Key[] { Key.LeftShift, Key.RightShift, Key.LeftCtrl, Key.RightCtrl, Key.LeftAlt, Key.RightAlt, Key.System, Key.LWin, Key.RWin, Key.Capital, Key.Capital, Key.NumLock, Key.Insert, Key.Apps, Key.Up, Key.Down, Key.Left, Key.Right, Key.Tab };

            return systemKeys.Any(k => k == key);
        }

        /// <summary>
        /// Gets all IataLocations
        /// </summary>
        /// <returns>The cities followed by the airports whose code is not a city code.</returns>
        public static List<IataLocation> GetIataLocations()
        {
            List<IataLocation> iataCities = IataLocation.Search(LocationType.City).ToList();
            // When an airport shares its code with a city, only the city is kept, so each code
            // appears once, with cities listed first.
            List<IataLocation> iataAirport = IataLocation.Search(LocationType.Airport).Where(a => iataCities.Find(c => c.Code == a.Code) == null).ToList();

            return iataCities.Concat(iataAirport).ToList();
        }

        /// <summary>
        /// Sets the locations to cloned BookingFile.
        /// </summary>
        /// <param name="originalTemplete">The originat templete.</param>
        /// <param name="clonedTemplate">The cloned template.</param>
        public static void SetLocationsToClonedBookingFile(ITemplateModel originalTemplete, ITemplateModel clonedTemplate)
        {
            clonedTemplate.AirSearchItinerary.ForEach(ai =>
            {
                // Cloned and original legs are paired by position, so both itineraries must have
                // the same order and at least as many original legs.
                var index = clonedTemplate.AirSearchItinerary.IndexOf(ai);
                SetLocationsToAirlegCloned(originalTemplete.AirSearchItinerary[index], ai);
            });
        }

        /// <summary>
        /// Sets the locations to airleg cloned.
        /// </summary>
        /// <param name="originalAirLeg">The original air leg.</param>
        /// <param name="clonedAirLeg">The cloned air leg.</param>
        public static void SetLocationsToAirlegCloned(IAirLegModel originalAirLeg, IAirLegModel clonedAirLeg)
        {
            // An original location that is null leaves the clone's own location in place rather
            // than clearing it.
            clonedAirLeg.FromLocation = originalAirLeg.FromLocation != null ? originalAirLeg.FromLocation : clonedAirLeg.FromLocation;
            clonedAirLeg.ToLocation = originalAirLeg.ToLocation != null ? originalAirLeg.ToLocation : clonedAirLeg.ToLocation;
        }

        /// <summary>
        /// Adds the selected city to the available locations when its iata code is not available.
        /// </summary>
        /// <param name="customVM">The item.</param>
        public static void AddInvalidLocation(CustomCityComboControlViewModel customVM)
        {
            // A city whose IATA code is marked as not available is added so the combo box can
            // still show it as the selection. RemoveInvalidLocation undoes this.
            if (customVM.LocationsCollection != null && customVM.SelectedCity != null && customVM.SelectedCity.IataCode.Equals(NonLocalizableResources.IATA_CODE_NOT_AVAILABLE, StringComparison.InvariantCultureIgnoreCase))
            {
                customVM.LocationsCollection.Add(customVM.SelectedCity);
            }
        }

        /// <summary>
        /// Removes the locations whose iata code is not available.
        /// </summary>
        /// <param name="customVM">The item.</param>
        public static void RemoveInvalidLocation(CustomCityComboControlViewModel customVM)
        {
            // ToList takes a snapshot before removing, because removing from a collection while
            // enumerating it would throw.
            customVM.LocationsCollection.Where(l => l.IataCode.Equals(NonLocalizableResources.IATA_CODE_NOT_AVAILABLE, StringComparison.InvariantCultureIgnoreCase)).ToList()
                .ForEach(iata => customVM.LocationsCollection.Remove(iata));
        }

        /// <summary>
        /// Creates the new air leg with the same attributes and destination for pnr.
        /// </summary>
        /// <param name="originAirLeg">The origin air leg.</param>
        /// <param name="destination">The destination.</param>
        private static IAirLegModel CreateAirLegPerPnr(IAirLegModel originAirLeg, string destination)
        {
            // The deep copy keeps the source leg unchanged. Locations are then copied back from
            // the source so the clone shares its location objects rather than separate copies,
            // before the destination replaces the To location.
            IAirLegModel newAirLeg = originAirLeg.DeepCopy<IAirLegModel>();
            SetLocationsToAirlegCloned(originAirLeg, newAirLeg);
            newAirLeg.ToLocation = new IataLocation(destination);
            return newAirLeg;
        }

        /// <summary>
        /// Changes to focal shopping tab.
        /// </summary>
        /// <param name="teControl">The te control.</param>
        private static void ChangeToFocalShoppingTab(object teControl)
        {
            TEControl currentTeControl = teControl as TEControl;
            if (currentTeControl != null)
            {
                // The tab that owns the given terminal is selected before resizing and renaming,
                // so those steps act on the visible tab.
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.SelectedItem = currentTeControl.CloseableTabItem;
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.SizingMethod(true, false, false);

                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.UpdateLayout();
                UIHelper.Instance.RenameAllTabItemsInTEControl(UIHelper.Instance.CurrentCloseableTabItem.TETabControl);

                // Focus moves at ApplicationIdle so it happens after the layout update and tab
                // renaming have been applied.
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => UIHelper.Instance.SetFocusToTopTEControl(currentTeControl.DoubleTEControl)));
            }
        }

        /// <summary>
        /// Gets the first terminal.
        /// </summary>
        /// <param name="isTop">if the terminal is top or bottom.</param>
        /// <returns>the first terminal</returns>
        private static TEControl GetFirstTerminal(bool isTop)
        {
            TEControl firstTeControl;
            // In multi-window layout the current terminal is used as is, and the isTop argument is
            // ignored.
            if (UIHelper.Instance.IsMultiWindowLayout)
            {
                firstTeControl = UIHelper.Instance.CurrentTEControl;
            }
            else
            {
                firstTeControl = isTop ? UIHelper.Instance.CurrentTEControl.TopTEControl : UIHelper.Instance.CurrentTEControl.BottomTEControl;

                // When the last tab does not hold a double terminal, a new double-terminal tab is
                // opened and selected, and its top or bottom terminal is returned.
                if (!(UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Last().Content is DoubleTEControl))
                {
                    TETabControl currentTabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;
                    CloseableTabItem newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(currentTabControl);

                    newItem.Focus();
                    currentTabControl.SelectedIndex = currentTabControl.Items.Count - 1;
                    currentTabControl.SizingMethod(true, false, false);

                    newItem.UpdateLayout();
                    newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() => UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl)));

                    firstTeControl = isTop ? UIHelper.Instance.CurrentTEControl.TopTEControl : UIHelper.Instance.CurrentTEControl.BottomTEControl;
                }
                else
                {
                    if (isTop)
                    {
                        // When the current terminal belongs to no tab in this control, the
                        // selected tab's terminal is used instead and receives focus.
                        if (!UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Any(c => (c.Content as DoubleTEControl)?.TopTEControl.Guid == firstTeControl.Guid))
                        {
                            firstTeControl = ((DoubleTEControl)UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.SelectedContent).TopTEControl;
                            UIHelper.Instance.SetFocusToTEControl(firstTeControl);
                        }
                    }
                    else
                    {
                        if (!UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Any(c => (c.Content as DoubleTEControl)?.BottomTEControl.Guid == firstTeControl.Guid))
                        {
                            firstTeControl = ((DoubleTEControl)UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.SelectedContent).BottomTEControl;
                            UIHelper.Instance.SetFocusToTEControl(firstTeControl);
                        }
                    }
                }
            }

            return firstTeControl;
        }

        /// <summary>
        /// Checks the contextual toolbar exist.
        /// </summary>
        /// <param name="windowNumber">The window number.</param>
        /// <returns>The contextual toolbar of the window, or null when there is no multi terminal control.</returns>
        private static ObservableCollection<SmartToolbarButtonBase> CheckContextualToolbarExist(int windowNumber)
        {
            // Returns null when there is no multi terminal control, or when no window matches
            // windowNumber.
            return UIHelper.Instance.CurrentSmartpointUserControl?.MultiTerminalControl != null ? UIHelper.Instance.GetWindowFromMultiWindowControl(windowNumber)?.ContextualToolbar : null;
        }
    }
}
