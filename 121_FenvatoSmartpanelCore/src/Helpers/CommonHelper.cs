/*
 * Static helpers that work on the current terminal UI held by UIHelper.Instance and on booking air
 * data. Air segments from a booking file are mapped to a current and next segment, and air legs
 * are merged so each run of connected segments becomes one cloned leg. Cryptic entries go to the
 * multi-window layout in one call; in classic mode they go to the current tab's top terminal and
 * then to newly opened double-terminal tabs. Other helpers raise synthetic key presses, classify
 * keys, build location lists, copy leg locations and pick or focus terminals. A lazily created
 * command and two static terminal properties hold the shared state.
 */
namespace Fenvato.Smartpanel.Core.Helpers
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    using Fenvato.MvvmHelper;
    using Fenvato.Smartpanel.Interfaces;
    using Fenvato.Smartpanel.Interfaces.Models;
    using Fenvato.Smartpanel.Interfaces.Models.Air;
    using Fenvato.Smartpoint;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Enterprise.Extensions;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;

    #endregion
    public static class CommonHelper
    {
        /// <summary>
        /// Backing field for the command below; it is created on first read and reused by all later
        /// callers.
        /// </summary>
        private static RelayCommand changeToFocalShoppingTabCommand;

        public static RelayCommand ChangeToFocalShoppingTabCommand
        {
            get
            {
                // The first read binds a new RelayCommand to ChangeToFocalShoppingTab and stores
                // it, so every later read returns that same instance.
                return changeToFocalShoppingTabCommand ?? (changeToFocalShoppingTabCommand = new RelayCommand(ChangeToFocalShoppingTab));
            }
        }

        public static TEControl PriceAsOneTicketTEControl { get; set; } = null;
        public static TEControl FirstPriceAsOneTicketTEControl { get; set; } = null;

        /// <summary>
        /// The is apollo connection? method.
        /// </summary>
        /// <returns>True /False.</returns>
        public static bool IsApolloConnection()
        {
            // Stays false whenever the current terminal's connection type is not a GdConnection;
            // the GDS comparison is only reached after that type check passes.
            var isApolloConnection = false;
            if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType is GdConnection)
            {
                isApolloConnection = UIHelper.Instance.CurrentSmartpointUserControl.Connection.ConnectionType.Gds == Gds.Apollo;
            }
            return isApolloConnection;
        }

        /// <summary>         
        /// Get the initial current and next segments
        /// </summary>
        /// <param name="currentSegment">set the initial current segment</param>
        /// <param name="nextSegment">set the initial next segment</param>
        public static void GetInitialSegments(BookingFile currentBookingFile, out Segment currentSegment, out Segment nextSegment)
        {
            // Out parameters must be assigned on every path, so both start as null. Null is what
            // callers get for no booking file, no air segments, or no segment after the current
            // one.
            currentSegment = null;
            nextSegment = null;
            
            if (currentBookingFile != null)
            {
                // Create a list of All Air Segments only
                var airSegments = currentBookingFile.Segments.OfType<AirSegment>().ToList();

                // With exactly one air segment, it is the current segment and there is no next
                // segment.
                if (airSegments.Count == 1)
                {
                    currentSegment = airSegments.First();
                } 
                else if (airSegments.Count > 1) 
                {
                    // Each air segment becomes one search entry, in booking order, so that
                    // ItineraryHelper can compute the trip's destination.
                    var searches = new Collection<AirAvailabilitySearch>();
                    foreach (var airSegment in airSegments)
                    {
                        searches.Add(new AirAvailabilitySearch
                        {
                            Origin = airSegment.Origin,
                            Destination = airSegment.Destination,
                            DepartureDate = airSegment.StartDateTime,
                            Time = airSegment.Duration
                        });
                    }

                    var destinataion = ItineraryHelper.Instance.CalculateDestination(searches);
                    // Picks the first air segment whose destination metro code equals the computed
                    // destination's. For example, with JFK-LHR and LHR-JFK and a computed
                    // destination of LHR, the current segment is JFK-LHR (index 0). First throws
                    // InvalidOperationException when no segment matches.
                    var currentAirSegment = airSegments.First(p => p.Destination.MetroCode == new IataLocation(destinataion).MetroCode);
                    currentSegment = currentAirSegment;
                    var currentIndex = airSegments.IndexOf(currentAirSegment);
                    // A next segment is set only when the current one is not the last. In the
                    // example above, index 0 is less than 1, so LHR-JFK becomes the next segment.
                    if (currentIndex < airSegments.Count - 1)
                    {
                        nextSegment = airSegments[currentIndex + 1];
                    }
                }
            }
        }

        /// <summary>
        /// Can Create Initial Air Legs PerPnr
        /// </summary>
        /// <param name="currentAirLegs"></param>
        /// <param name="currentAirSegments"></param>
        /// <returns></returns>
        public static bool IsLowFareShopPerPnr(List<IAirLegModel> currentAirLegs, ReadOnlyCollection<AirSegment> currentAirSegments)
        {
            // True only when every leg has an equivalent segment. ToList evaluates all legs first,
            // and an empty leg list gives true. CreateAirLegsPerPnr relies on this check, because
            // it dereferences each equivalent segment.
            return currentAirLegs.Select(c => c.GetEquivalentAirSegment(currentAirSegments)).ToList().All(e => e != null);
        }

        /// <summary>
        /// Walks the legs in order. A leg whose segment does not connect from a segment in the list
        /// opens a group. A leg whose segment does not connect onward within the list, or the last
        /// leg, closes the group. Each closed group emits a clone of its opening leg with the
        /// closing segment's destination. For example, JFK-ORD connecting to ORD-LAX gives one leg,
        /// JFK-LAX, cloned from the first leg.
        /// </summary>
        public static List<IAirLegModel> CreateAirLegsPerPnr(List<IAirLegModel> currentAirLegs, ReadOnlyCollection<AirSegment> currentAirSegments)
        {
            var newAirlLegs = new List<IAirLegModel>();
            string origin = null;
            string destination = null;
            IAirLegModel originAirleg = null;

            foreach (var currentAirLeg in currentAirLegs)
            {
                AirSegment correspondentSegment = currentAirLeg.GetEquivalentAirSegment(currentAirSegments);
                if ((correspondentSegment.ConnectingFromSegment == null ||
                     !currentAirSegments.Contains(correspondentSegment.ConnectingFromSegment)))
                {
                    origin = correspondentSegment.Origin.Code;
                    originAirleg = currentAirLeg;
                }

                if ((correspondentSegment.ConnectingToSegment == null ||
    !currentAirSegments.Contains(correspondentSegment.ConnectingToSegment) || currentAirLeg == currentAirLegs.Last()))
                {
                    destination = correspondentSegment.Destination.Code;
                }

                // Origin and destination are cleared after each emitted leg, so the next group
                // starts fresh. A leg that both opens and closes a group is emitted alone.
                if (origin != null && destination != null)
                {
                    var currentNewAirleg = CreateAirLegPerPnr(originAirleg, destination);
                    newAirlLegs.Add(currentNewAirleg);
                    origin = null;
                    destination = null;
                    originAirleg = null;
                }
            }

            return newAirlLegs;
        }

        /// <summary>
        /// Recreate  the first tab as double TE tab
        /// </summary>
        private static void RecreateFirstTab()
        {
            // The current tab is captured before a new double-terminal tab is created, so the
            // original can then be removed from the same tab control.
            var initTabItem = UIHelper.Instance.CurrentCloseableTabItem;
            UIHelper.Instance.CreateTabItemWithDoubleTE(UIHelper.Instance.CurrentCloseableTabItem.TETabControl);
            UIHelper.Instance.CurrentCloseableTabItem.TETabControl.Items.Remove(initTabItem);
            // DoEvents lets pending UI work run after the swap and before the close button is
            // hidden on whichever tab is current at that point.
            CoreHelper.Instance.DoEvents();
            UIHelper.Instance.CurrentCloseableTabItem.CloseButtonVisibility = false;
        }

        #region Send Commands Methods

        /// <summary>
        /// Send Air Availibility Crypic Entries ToTerminal
        /// </summary>
        public static void SendAirAvailabilityCrypticEntriesToTerminal(IList<string> crypticEntries)
        {
            // The spinner and processing state are shown before any branch runs, and ShowReady
            // follows every branch that returns normally.
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowSpinner();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();

            // The multi-window layout takes all entries in one call. Classic mode with several
            // entries spreads them across tabs. Otherwise only the first entry is sent, so an
            // empty list throws InvalidOperationException from First.
            if (UIHelper.Instance.IsMultiWindowLayout)
            {
                PanelCoreHelper.SendCrypticEntriesToTerminal(crypticEntries, false);
            }
            else if (crypticEntries.Count > 1) 
            {
                HandleAvailablityInClassicMode(crypticEntries);
            }
            else 
            {
                var currentTEControl = UIHelper.Instance.CurrentTEControl;
                PanelCoreHelper.SendHostCommandWrapper(crypticEntries.First(), currentTEControl, true);
            }

            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
        }

        /// <summary>
        /// The first entry goes to the top terminal of the current tab. Each later entry opens its
        /// own new double-terminal tab on the tab control captured at the start.
        /// </summary>
        public static void HandleAvailablityInClassicMode(IList<string> crypticEntries)
        {
            var teTabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;
            var count = crypticEntries.Count;
            for (var i = 0; i < count; i++)
            {
                if (i == 0)
                {
                    PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], UIHelper.Instance.GetTopTEControl(), true);
                }
                else
                {
                    // The item count is re-read on every pass, and the method stops once the tab
                    // control holds 9 or more items, dropping the remaining entries. For example,
                    // with 7 tabs and 4 entries, entries 1 and 2 open tabs 8 and 9, and entry 3 is
                    // not sent.
                    if (teTabControl.Items.Count >= 9)
                    {
                        return;
                    }

                    var newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(teTabControl);
                    newItem.Focus();
                    teTabControl.SelectedIndex = teTabControl.Items.Count - 1;
                    teTabControl.SizingMethod();
                    newItem.UpdateLayout();
                    // Invoke is synchronous, and ApplicationIdle runs after pending layout and
                    // render work. Focus therefore reaches the new tab's top terminal before the
                    // entry on the next line is sent.
                    newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new System.Action(() => UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl)));
                    PanelCoreHelper.SendHostCommandWrapper(crypticEntries[i], UIHelper.Instance.GetTopTEControl(), true);
                }
            }
        }

        public static string RemoveCarrierModifier(string carrier)
        {
            if (!string.IsNullOrEmpty(carrier))
            {
                var carrierFirstChar = carrier.Substring(0, 1);
                switch (carrierFirstChar)
                {
                    case "@":
                    case "/":
                    case "+":
                        carrier = carrier.Remove(0, 1);
                        break;
                }
            }

            return carrier;
        }
        #endregion

        /// <summary>
        /// A null target is ignored. Only a KeyDown event is raised, with timestamp 0, and no KeyUp
        /// follows.
        /// </summary>
        public static void SendKey(Key key, UIElement target)
        {
            if (target == null)
            {
                return;
            }

            try
            {
                // FromVisual returns null for an element that is not connected to a presentation
                // source. Any exception from building or raising the event is swallowed, so
                // failures are silent.
                var keyEvent = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(target), 0, key)
                {
                    RoutedEvent = Keyboard.KeyDownEvent
                };
                target.RaiseEvent(keyEvent);
            }
            catch
            {
            }
        }

        public static bool IsSpecialKey(Key key)
        {
            // True for modifier, Windows, lock, arrow, Tab, Insert and Apps keys. The check is a
            // linear scan of this array.
            return new[]
                       {
                            Key.LeftShift, Key.RightShift, Key.LeftCtrl, Key.RightCtrl, Key.LeftAlt, Key.RightAlt,
                            Key.System, Key.LWin, Key.RWin, Key.Capital, Key.Capital, Key.NumLock, Key.Insert, Key.Apps,
                            Key.Up, Key.Down, Key.Left, Key.Right, Key.Tab
                       }.Any(k => k == key);
        }
        #region GetIataLocations
        public static List<IataLocation> GetIataLocations()
        {
            // Cities come first, then airports whose code matches no city, so a code shared by a
            // city and an airport appears once, as the city.
            var iataCities = IataLocation.Search(LocationType.City).ToList();
            var iataAirports = IataLocation.Search(LocationType.Airport).Where(a => iataCities.Find(c => c.Code == a.Code) == null).ToList();

            return iataCities.Concat(iataAirports).ToList();
        }
        #endregion

        /// <summary>
        /// Set the ITemplate Air Segments with the locations which are not exist on the Booking file.
        /// </summary>
        /// <param name="originalTemplete"></param>
        /// <param name="clonedTemplate"></param>
        public static void SetLocationsToClonedBookingFile(ITemplateModel originalTemplete, ITemplateModel clonedTemplate)
        {
            // Legs are paired by position, so the original itinerary needs at least as many legs
            // as the clone. IndexOf returns the first equal item, so equal legs all pair with the
            // first matching index.
            clonedTemplate.AirSearchItinerary.ForEach(ai =>
            {
                var index = clonedTemplate.AirSearchItinerary.IndexOf(ai);
                SetLocationsToAirlegCloned(originalTemplete.AirSearchItinerary[index], ai);
            });
        }

        /// <summary>
        /// Set the origin and destination locations to cloned airleg which are not exist on the Booking file.
        /// </summary>
        /// <param name="originalAirLeg"></param>
        /// <param name="clonedAirLeg"></param>
        public static void SetLocationsToAirlegCloned(IAirLegModel originalAirLeg, IAirLegModel clonedAirLeg)
        {
            // A non-null location on the original wins; otherwise the clone keeps its own.
            clonedAirLeg.FromLocation = originalAirLeg.FromLocation ?? clonedAirLeg.FromLocation;
            clonedAirLeg.ToLocation = originalAirLeg.ToLocation ?? clonedAirLeg.ToLocation;
        }

        /// <summary>
        /// Create AirLeg PerPnr
        /// </summary>
        /// <param name="originAirLeg"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        private static IAirLegModel CreateAirLegPerPnr(IAirLegModel originAirLeg, string destination)
        {
            // After the deep copy, locations are re-applied from the original. ToLocation is then
            // replaced by the destination code, so only FromLocation can come from the original.
            var clonedAirLeg = originAirLeg.DeepCopy<IAirLegModel>();
            SetLocationsToAirlegCloned(originAirLeg, clonedAirLeg);
            clonedAirLeg.ToLocation = new IataLocation(destination);
            return clonedAirLeg;
        }
        #region ChangeToFocalShoppingTab

        /// <summary>
        /// The parameter arrives from the RelayCommand, and anything that is not a TEControl is
        /// ignored. The terminal's tab is selected, resized, laid out and renamed before focus is
        /// moved at idle priority.
        /// </summary>
        private static void ChangeToFocalShoppingTab(object teControl)
        {
            if (teControl is TEControl currentTeControl)
            {
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.SelectedItem = currentTeControl.CloseableTabItem;
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.SizingMethod();
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.UpdateLayout();
                UIHelper.Instance.RenameAllTabItemsInTEControl(UIHelper.Instance.CurrentCloseableTabItem.TETabControl);
                UIHelper.Instance.CurrentCloseableTabItem.TETabControl.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle,
                    new System.Action(() => UIHelper.Instance.SetFocusToTopTEControl(currentTeControl.DoubleTEControl)));
            }
        }

        #endregion
        #region GetFirstTerminal
        /// <summary>
        /// Gets the first TE according the current up/down key selection
        /// </summary>
        /// <param name="isTop"></param>
        /// <returns></returns>
        private static TEControl GetFirstTerminal(bool isTop)
        {
            // Multi-window layout returns the current terminal whatever isTop is. Grid view
            // returns the top or bottom terminal of the current control.
            TEControl firstTeControl;
            if (UIHelper.Instance.IsMultiWindowLayout)
            {
                firstTeControl = UIHelper.Instance.CurrentTEControl;
            }
            else if (UIHelper.Instance.CurrentSmartpointUserControl.IsInGridView)
            {
                firstTeControl = isTop
                    ? UIHelper.Instance.CurrentTEControl.TopTEControl
                    : UIHelper.Instance.CurrentTEControl.BottomTEControl;
            }
            else
            {
                firstTeControl = isTop
                    ? UIHelper.Instance.CurrentTEControl.TopTEControl
                    : UIHelper.Instance.CurrentTEControl.BottomTEControl;

                // in classic mode, if the last tab is not a double TE tab - then a new double TE tab is created and selected
                if (UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Last().Content is DoubleTEControl == false)
                {
                    var teTabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;
                    var newItem = UIHelper.Instance.CreateTabItemWithDoubleTE(teTabControl);
                    newItem.Focus();
                    teTabControl.SelectedIndex = teTabControl.Items.Count - 1;
                    teTabControl.SizingMethod();
                    newItem.UpdateLayout();
                    newItem.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new System.Action(() => UIHelper.Instance.SetFocusToTopTEControl(newItem.DoubleTEControl)));

                    firstTeControl = isTop
                    ? UIHelper.Instance.CurrentTEControl.TopTEControl
                    : UIHelper.Instance.CurrentTEControl.BottomTEControl;
                }
                else
                {
                    // check whether the TE which is currently focused belongs to none of the tabs
                    if (isTop)
                    {
                        // Tabs whose content is not a DoubleTEControl are skipped. When the
                        // focused terminal belongs to no tab, the selected tab's terminal is used
                        // and focused.
                        if (!UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.Items.OfType<CloseableTabItem>().Any(c => (c.Content as DoubleTEControl)?.TopTEControl.Guid == firstTeControl.Guid))
                        {
                            // When the focused top terminal is in no tab, the selected tab's top
                            // terminal replaces it and takes focus. The cast throws
                            // InvalidCastException if the selected content is not a
                            // DoubleTEControl.
                            firstTeControl = ((DoubleTEControl)UIHelper.Instance.CurrentSmartpointUserControl.TETabControl.SelectedContent).TopTEControl;
                            UIHelper.Instance.SetFocusToTEControl(firstTeControl);
                        }
                    }
                    else
                    {
                        // Same fallback as the top branch, matched on bottom terminals.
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
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns the contextual toolbar of the numbered window. It returns null when there is no
        /// multi-terminal control or no window with that number.
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<SmartToolbarButtonBase> CheckContextualToolbarExist(int windowNumber)
        {
            if (UIHelper.Instance.CurrentSmartpointUserControl?.MultiTerminalControl != null)
            {
                var window = UIHelper.Instance.GetWindowFromMultiWindowControl(windowNumber);
                return window?.ContextualToolbar;
            }
            return null;
        }
        #endregion

    }
}
