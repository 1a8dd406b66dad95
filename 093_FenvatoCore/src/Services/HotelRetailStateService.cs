/*
 * Keeps a hotel retail UI's window layout, pane heights and option flags in two per-user registry
 * subkeys, and loads them once, in the constructor, into InitialState, CurrentState and
 * PersistentState. Callers change CurrentState. Each Save method writes one part of it back and
 * resets InitialState to a shallow copy of it. Every registry read or write goes through the
 * private helpers, which act only while a CurrentRegistryKey block has pointed currentRegistryKey
 * at a key; outside such a block, reads return their fallbacks and writes do nothing. Registry
 * errors in key creation, reads and writes are caught and logged or replaced by fallbacks, not
 * thrown.
 */
using System;

using Microsoft.Win32;

using Fenvato.Core.Domain;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Core.Services
{
    public class HotelRetailStateService : IHotelRetailStateService
    {
        #region Constants

        /// <summary>
        /// Both subkeys live under HKEY_CURRENT_USER, so each Windows user has their own saved
        /// state.
        /// </summary>
        private const string StateRegistryKeyName = @"Software\Fenvato\Hotel Retail\SavedState";
        private const string PersistentRegistryKeyName = @"Software\Fenvato\Hotel Retail\PersistentState";
        /// <summary>
        /// These value names are what is stored on disk: changing any string here makes values
        /// saved earlier unreadable, and loading then falls back to the defaults.
        /// </summary>
        private const string IsMaximizedValueName = "Window.IsMaximized";
        private const string HeightValueName = "Window.Height";
        private const string WidthValueName = "Window.Width";
        private const string LeftPositionValueName = "Window.X";
        private const string TopPositionValueName = "Window.Y";
        private const string TerminalHeightValueName = "Terminal.Height";
        private const string RateListHeightValueName = "RateList.Height";
        private const string RatesIsNonRefundableName = "RateList.IsNonRefundableIncluded";
        private const string HotelRefundableFilterName = "HotelRefundableVAlueIncluded";
        private const string CloseWindowAfterBookingName = "Booking.CloseAfterBooking";
        private const string SupressResolutionWarningPopupName = "App.SupressResolutionWarningPopup";
        private const string ShowAverageRatesName = "App.ShowAverageRates";

        private const string RoomsAndMoreWindowIsMaximizedValueName = "RoomsAndMoreWindow.IsMaximized";
        private const string RoomsAndMoreWindowHeightValueName = "RoomsAndMoreWindow.Height";
        private const string RoomsAndMoreWindowWigthValueName = "RoomsAndMoreWindow.Width";
        private const string RoomsAndMoreWindowLeftPositionValueName = "RoomsAndMoreWindow.X";
        private const string RoomsAndMoreWindowTopPositionValueName = "RoomsAndMoreWindow.Y";

        private const string HelpDocWindowIsMaximizedValueName = "HelpDocWindow.IsMaximized";
        private const string HelpDocWindowHeightValueName = "HelpDocWindow.Height";
        private const string HelpDocWindowWigthValueName = "HelpDocWindow.Width";
        private const string HelpDocWindowLeftPositionValueName = "HelpDocWindow.X";
        private const string HelpDocWindowTopPositionValueName = "HelpDocWindow.Y";

        private const string PersistentHotelRetailEnabled = "HotelRetailEnabled";
        #endregion

        /// <summary>
        /// Null when CreateSubKey failed in the constructor; every load and save checks for that
        /// and skips the registry.
        /// </summary>
        private RegistryKey windowStateRegistryKey;
        private RegistryKey persistentRegistryKey;

        /// <summary>
        /// The key the Get/Set helpers use. It is set only for the span of a CurrentRegistryKey
        /// block and is null otherwise; while it is null, reads give their fallbacks and writes are
        /// skipped.
        /// </summary>
        [ThreadStatic]
        private RegistryKey currentRegistryKey;

        private readonly ILoggingService loggingService;

        /// <summary>
        /// The baseline from the last load or save; each Save method replaces it with a shallow
        /// copy of CurrentState, even when nothing is written.
        /// </summary>
        public Domain.HotelRetailState InitialState { get; private set; }
        /// <summary>
        /// Built once as a copy of the loaded state and never reassigned; callers mutate it and the
        /// Save methods persist its parts.
        /// </summary>
        public Domain.HotelRetailState CurrentState { get; }
        public HotelRetailPersistentState PersistentState { get; private set; }

        public HotelRetailStateService(ILoggingService loggingService)
        {
            this.loggingService = loggingService;

            try
            {
                // CreateSubKey opens the subkey or creates it if it is missing. If the first call
                // throws, both keys stay null; if the second throws, only the persistent key is
                // null.
                windowStateRegistryKey = Registry.CurrentUser.CreateSubKey(StateRegistryKeyName);
                persistentRegistryKey = Registry.CurrentUser.CreateSubKey(PersistentRegistryKeyName);
            }
            catch (Exception e)
            {
                this.loggingService.LogError(e);
            }

            // Loading needs the keys, so it runs after they are opened; InitialState is null when
            // the window-state key could not be opened.
            InitialState = GetWindowState();
            CurrentState = new Domain.HotelRetailState(InitialState);
            PersistentState = GetPersistentState();
        }

        public void SaveMainWindowCurrentState()
        {
            loggingService.LogInfo();

            SaveWindowState(CurrentState);
        }

        public void SaveRoomsAndMoreCurrentState()
        {
            loggingService.LogInfo();

            SaveRoomsAndMoreWindowState(CurrentState);
        }

        public void SaveHelpDocumentCurrentState()
        {
            loggingService.LogInfo();

            SaveHelpDocumentWindowState(CurrentState);
        }

        public void SavePersistentState()
        {
            loggingService.LogInfo();

            // Nothing is written when there is no persistent state or the persistent key could not
            // be opened.
            if (this.PersistentState == null || persistentRegistryKey == null)
            {
                return;
            }

            // The using block points currentRegistryKey at the persistent key for the write and
            // clears it on exit.
            using (var registryKey = new CurrentRegistryKey(persistentRegistryKey, this))
            {
                SetRegistryValue(PersistentHotelRetailEnabled, PersistentState.HotelRetailEnabled);
            }
        }

        private Domain.HotelRetailState GetWindowState()
        {
            loggingService.LogInfo();

            // Without the key, no state object is built and null is returned.
            if (windowStateRegistryKey == null)
            {
                return null;
            }

            double height, width, x, y;

            bool shouldShowWarningPopup;
            using (var registryKey = new CurrentRegistryKey(windowStateRegistryKey, this))
            {
                // Single & instead of && keeps every read running, so all four out values are
                // assigned. The flag is true only when all four reads fail, for example on a first
                // run with nothing saved.
                shouldShowWarningPopup = !GetDoubleFromRegistry(HeightValueName, out height) &
                                         !GetDoubleFromRegistry(WidthValueName, out width) &
                                         !GetDoubleFromRegistry(LeftPositionValueName, out x) &
                                         !GetDoubleFromRegistry(TopPositionValueName, out y);

                var showAverageRates = GetBooleanFromRegistry(ShowAverageRatesName);
                var ratesIsNonRefundableIncluded = GetBooleanFromRegistry(RatesIsNonRefundableName);
                var hotelRefundableIncluded = GetBooleanFromRegistry(HotelRefundableFilterName);
                // CloseAfterBooking defaults to true when no value is stored; the other flags
                // default to false.
                var closeWindowAfterBookingName = GetBooleanFromRegistry(CloseWindowAfterBookingName, true);
                var supressResolutionWarningPopup = GetBooleanFromRegistry(SupressResolutionWarningPopupName);
                // The all-missing flag becomes the default for IsMaximized: with no saved geometry
                // the main window loads maximized, while a stored "False" overrides that.
                shouldShowWarningPopup = GetBooleanFromRegistry(IsMaximizedValueName, shouldShowWarningPopup);

                // Return values are ignored here: a missing or unparsable height leaves 0, or NaN
                // if the read threw.
                GetDoubleFromRegistry(RateListHeightValueName, out double rateListHeight);
                GetDoubleFromRegistry(TerminalHeightValueName, out double terminalHeight);

                // The same all-missing test sets this window's default maximized state; the four
                // values fill its height, width, X and Y below.
                var roomsAndMoreShouldShowWarningPopup = !GetDoubleFromRegistry(RoomsAndMoreWindowHeightValueName, out double roomsAndMoreRateListHeight) &
                    !GetDoubleFromRegistry(RoomsAndMoreWindowWigthValueName, out double roomsAndMoreTerminalHeight) &
                    !GetDoubleFromRegistry(RoomsAndMoreWindowLeftPositionValueName, out double roomsAndMoreX) &
                    !GetDoubleFromRegistry(RoomsAndMoreWindowTopPositionValueName, out double roomsAndMoreY);

                var roomsAndMoreWindowIsMaximized = GetBooleanFromRegistry(RoomsAndMoreWindowIsMaximizedValueName, roomsAndMoreShouldShowWarningPopup);

                bool helpDocShouldShowWarningPopup = !GetDoubleFromRegistry(HelpDocWindowHeightValueName, out double helpDocRateListHeight) &
                        !GetDoubleFromRegistry(HelpDocWindowWigthValueName, out double helpDocTerminalHeight) &
                        !GetDoubleFromRegistry(HelpDocWindowLeftPositionValueName, out double helpDocX) &
                        !GetDoubleFromRegistry(HelpDocWindowTopPositionValueName, out double helpDocY);
                // As for the main window, a stored IsMaximized value wins over the all-missing
                // default.
                helpDocShouldShowWarningPopup = GetBooleanFromRegistry(HelpDocWindowIsMaximizedValueName, helpDocShouldShowWarningPopup);


                var hotelRetailState = new Domain.HotelRetailState
                {
                    RateListHeight = rateListHeight,
                    TerminalHeight = terminalHeight,
                    RatesIsNonRefundableIncluded = ratesIsNonRefundableIncluded,
                    HotelRefundableFilterIncluded = hotelRefundableIncluded,
                    CloseAfterBooking = closeWindowAfterBookingName,
                    SupressResolutionWarningPopup = supressResolutionWarningPopup,
                    ShowAverageRates = showAverageRates
                };

                // These dictionary keys are the ones the three Save methods read back, so they
                // must stay in step with those lookups.
                hotelRetailState.WindowStates["MainWindowState"] =
                     new HotelRetailWindowState
                     {
                         WindowX = x,
                         WindowY = y,
                         WindowHeight = height,
                         WindowWidth = width,
                         WindowIsMaximized = shouldShowWarningPopup
                     };

                hotelRetailState.WindowStates["RoomsAndMoreWindowState"] =
                    new HotelRetailWindowState
                    {
                        WindowX = roomsAndMoreX,
                        WindowY = roomsAndMoreY,
                        WindowHeight = roomsAndMoreRateListHeight,
                        WindowWidth = roomsAndMoreTerminalHeight,
                        WindowIsMaximized = roomsAndMoreWindowIsMaximized
                    };

                hotelRetailState.WindowStates["HelpDocWindowState"] =
                    new HotelRetailWindowState
                    {
                        WindowX = helpDocX,
                        WindowY = helpDocY,
                        WindowHeight = helpDocRateListHeight,
                        WindowWidth = helpDocTerminalHeight,
                        WindowIsMaximized = helpDocShouldShowWarningPopup
                    };

                loggingService.LogInfo("Hotel retail state *Attached", obj: hotelRetailState);

                return hotelRetailState;
            }
        }

        private HotelRetailPersistentState GetPersistentState()
        {
            loggingService.LogInfo();

            // Without the key the feature reads as disabled.
            if (persistentRegistryKey == null)
            {
                return new HotelRetailPersistentState
                {
                    HotelRetailEnabled = false
                };
            }

            using (var registryKey = new CurrentRegistryKey(persistentRegistryKey, this))
            {
                // A missing or unparsable value falls back to false.
                var hotelRetailEnabled = GetBooleanFromRegistry(PersistentHotelRetailEnabled);

                return new HotelRetailPersistentState
                {
                    HotelRetailEnabled = hotelRetailEnabled
                };
            }
        }

        private void SaveWindowState(Domain.HotelRetailState state)
        {
            loggingService.LogInfo();

            // InitialState is re-based before the null checks, so it changes even when nothing
            // reaches the registry.
            this.InitialState = CurrentState.GetShallowCopy();

            if (state == null || windowStateRegistryKey == null)
            {
                return;
            }

            using (var registryKey = new CurrentRegistryKey(windowStateRegistryKey, this))
            {
                // Only the MainWindowState entry is written here; the other two windows have their
                // own Save methods.
                var hotelRetailWindowState = state.WindowStates["MainWindowState"];

                SetRegistryValue(IsMaximizedValueName, hotelRetailWindowState.WindowIsMaximized);
                SetRegistryValue(LeftPositionValueName, hotelRetailWindowState.WindowX);
                SetRegistryValue(TopPositionValueName, hotelRetailWindowState.WindowY);
                SetRegistryValue(WidthValueName, hotelRetailWindowState.WindowWidth);
                SetRegistryValue(HeightValueName, hotelRetailWindowState.WindowHeight);

                // Pane heights are written only when IsManuallyDragged is set; otherwise the
                // stored heights are left as they were.
                if (state.IsManuallyDragged)
                {
                    SetRegistryValue(TerminalHeightValueName, state.TerminalHeight);
                    SetRegistryValue(RateListHeightValueName, state.RateListHeight);
                }

                SetRegistryValue(HotelRefundableFilterName, state.HotelRefundableFilterIncluded);
                SetRegistryValue(RatesIsNonRefundableName, state.RatesIsNonRefundableIncluded);
                SetRegistryValue(ShowAverageRatesName, state.ShowAverageRates);
                SetRegistryValue(CloseWindowAfterBookingName, state.CloseAfterBooking);
                SetRegistryValue(SupressResolutionWarningPopupName, state.SupressResolutionWarningPopup);
            }
        }

        private void SaveRoomsAndMoreWindowState(Domain.HotelRetailState state)
        {
            loggingService.LogInfo();

            // As in SaveWindowState, the baseline moves even if the write below is skipped.
            this.InitialState = CurrentState.GetShallowCopy();

            if (state == null || windowStateRegistryKey == null)
            {
                return;
            }

            using (var registryKey = new CurrentRegistryKey(windowStateRegistryKey, this))
            {
                // Only the geometry of this window is written; flags and pane heights are saved by
                // SaveWindowState.
                var hotelRetailWindowState = state.WindowStates["RoomsAndMoreWindowState"];

                SetRegistryValue(RoomsAndMoreWindowIsMaximizedValueName, hotelRetailWindowState.WindowIsMaximized);
                SetRegistryValue(RoomsAndMoreWindowHeightValueName, hotelRetailWindowState.WindowHeight);
                SetRegistryValue(RoomsAndMoreWindowWigthValueName, hotelRetailWindowState.WindowWidth);
                SetRegistryValue(RoomsAndMoreWindowLeftPositionValueName, hotelRetailWindowState.WindowX);
                SetRegistryValue(RoomsAndMoreWindowTopPositionValueName, hotelRetailWindowState.WindowY);
            }
        }

        private void SaveHelpDocumentWindowState(Domain.HotelRetailState state)
        {
            loggingService.LogInfo();

            // As in SaveWindowState, the baseline moves even if the write below is skipped.
            this.InitialState = CurrentState.GetShallowCopy();

            if (state == null || windowStateRegistryKey == null)
            {
                return;
            }

            using (var registryKey = new CurrentRegistryKey(windowStateRegistryKey, this))
            {
                var hotelRetailWindowState = state.WindowStates["HelpDocWindowState"];

                SetRegistryValue(HelpDocWindowIsMaximizedValueName, hotelRetailWindowState.WindowIsMaximized);
                SetRegistryValue(HelpDocWindowHeightValueName, hotelRetailWindowState.WindowHeight);
                SetRegistryValue(HelpDocWindowWigthValueName, hotelRetailWindowState.WindowWidth);
                SetRegistryValue(HelpDocWindowLeftPositionValueName, hotelRetailWindowState.WindowX);
                SetRegistryValue(HelpDocWindowTopPositionValueName, hotelRetailWindowState.WindowY);
            }
        }

        /// <summary>
        /// Returns true only when a value was read and parsed as a double in the current culture.
        /// The result is NaN if GetValue threw, and 0 if the value was missing or unparsable. With
        /// no current key the value is null, so parsing fails.
        /// </summary>
        private bool GetDoubleFromRegistry(string registryKey, out double result)
        {
            object registryValue = null;
            try
            {
                registryValue = currentRegistryKey?.GetValue(registryKey);
            }
            catch (Exception)
            {
                result = double.NaN;

                return false;
            }

            return double.TryParse(registryValue?.ToString(), out result);
        }

        /// <summary>
        /// Same contract as GetDoubleFromRegistry, but 0 is the fallback on every failure.
        /// </summary>
        private bool GetIntFromRegistry(string registryKey, out int result)
        {
            object registryValue = null;
            try
            {
                registryValue = currentRegistryKey?.GetValue(registryKey);
            }
            catch (Exception)
            {
                result = 0;

                return false;
            }

            return int.TryParse(registryValue?.ToString(), out result);
        }

        /// <summary>
        /// Passing defaultValue to GetValue makes a missing value come back as that bool, whose
        /// text parses again. A missing, unreadable or unparsable value, or no current key,
        /// therefore yields defaultValue.
        /// </summary>
        private bool GetBooleanFromRegistry(string registryKey, bool defaultValue = false)
        {
            object registryValue = null;

            bool result = defaultValue;
            try
            {
                registryValue = currentRegistryKey?.GetValue(registryKey, defaultValue);
            }
            catch (Exception)
            {
                return result;
            }

            if (registryValue != null && bool.TryParse(registryValue.ToString(), out bool parseResult))
            {
                result = parseResult;
            }

            return result;
        }

        /// <summary>
        /// Logs the name and value before writing. With no current key the write is skipped without
        /// error; a failing write is logged, not thrown.
        /// </summary>
        private void SetRegistryValue(string registryKey, object value)
        {
            loggingService.LogInfo($"{registryKey}: {value}");

            try
            {
                currentRegistryKey?.SetValue(registryKey, value);
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
            }
        }

        /// <summary>
        /// Scopes currentRegistryKey: the constructor points the service at a key and Dispose
        /// clears it, so helper calls must sit inside a using block. Nesting two blocks would clear
        /// the key when the inner one ends.
        /// </summary>
        private class CurrentRegistryKey : IDisposable
        {
            private HotelRetailStateService stateService;

            public CurrentRegistryKey(RegistryKey key, HotelRetailStateService stateService)
            {
                this.stateService = stateService;
                this.stateService.currentRegistryKey = key;
            }

            public void Dispose()
            {
                stateService.currentRegistryKey = null;
            }
        }
    }
}
