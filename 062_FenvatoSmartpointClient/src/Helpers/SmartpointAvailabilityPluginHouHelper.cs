/*
 * Turns "HOU" terminal entries into a modified hotel search by reflecting into the Hotel
 * Availability plugin's non-public GetSearchObject(HotelSearch, string) and by editing the
 * caller's search parameters. The constructor locates the plugin and method once.
 * SetInitialCommandRacs and SaveInitialSearchParameters then record the baseline search, its
 * parameters and coordinates, which GetHotelSearchObject, ModifySearchParameters and
 * RestoreSearchParameters all read. GetHotelSearchObject throws until a baseline is saved. The
 * clear-RAC value built from PillowCharacter and the CustomHandleFor set are static, so every
 * instance writes to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fenvato.Core.Domain;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.SmartpointClient.Helpers
{
    public class SmartpointAvailabilityPluginHouHelper
    {
        private const string NoActiveHotelAvailabilityMessage = "NO ACTIVE HOTEL AVAILABILITY";
        private const string HouClearQueryRACs = "HOU/@";
        private const string HouClearCurrency = "HOU/$";
        private const string RateCategoryIndicator = "/C-";
        private const string HouCommandBody = "HOU";
        /// <summary>
        /// Static and mutable: each constructor call sets this to "HOU/" plus the pillow character
        /// and adds that to the shared set as well.
        /// </summary>
        private static string HouClearQueryRACsPillow = "HOU/";

        /// <summary>
        /// Anchored and case-insensitive: "hou/pc-12345" matches, but "HOU/XPC-1" does not.
        /// </summary>
        private static readonly Regex HouPostalCode = new Regex(@"^HOU/PC-.+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex HouRefPoint = new Regex(@"^HOU/R-.+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Entries that match one of these exactly, with case-sensitive string comparison, skip the
        /// plugin's parsing of the entry text and go through CustomHouHadle.
        /// </summary>
        private static readonly HashSet<string> CustomHandleFor = new HashSet<string>(new[]
        {
            HouClearQueryRACs,
            HouClearCurrency
        });

        /// <summary>
        /// Client-file RACs kept across HOU entries. They are replaced when an entry names its own
        /// RACs and are otherwise re-inserted unchanged.
        /// </summary>
        private readonly List<IRateAccessCode> searchCommandRACs;
        private readonly ILocationDescriptionService locationDescriptionService;

        private object hotelAvailabilityPlugin;
        /// <summary>
        /// Null when no plugin has the "Hotel Availability" description or no method with exactly
        /// these parameter types exists; GetHotelSearchObject then returns null.
        /// </summary>
        private MethodInfo houProcessingMethod;
        private HotelSearch lastHotelSearch;
        private ISearchParameters lastHotelSearchParameters;
        private IGeoCoordinates lastGeoCoordinates;

        public SmartpointAvailabilityPluginHouHelper(ILocationDescriptionService locationDescriptionService, IDesktopFactory desktopFactory, ISmartpointCoreHelper coreHelper)
        {
            // Adding a repeated value does nothing, but a different PillowCharacter adds a further
            // entry and replaces the shared clear-RAC value for all instances.
            HouClearQueryRACsPillow = "HOU/" + desktopFactory.PillowCharacter;
            CustomHandleFor.Add(HouClearQueryRACsPillow);
            this.locationDescriptionService = locationDescriptionService;
            this.searchCommandRACs = new List<IRateAccessCode>();

            List<IPlugin> activePlugins = coreHelper.GetPlugins();
            if (activePlugins != null)
            {
                foreach (var plugin in activePlugins)
                {
                    // The attribute lookup includes inherited attributes, and the first plugin
                    // with a matching Description wins.
                    if (plugin.GetType().GetCustomAttribute<SmartPointPluginAttribute>(true)?.Description == "Hotel Availability")
                    {
                        this.hotelAvailabilityPlugin = plugin;
                        break;
                    }
                }
            }
            if (hotelAvailabilityPlugin != null)
            {
                this.houProcessingMethod = hotelAvailabilityPlugin.GetType().GetMethod(
                    "GetSearchObject",
                    BindingFlags.NonPublic | BindingFlags.Instance,
                    null,
                    new[] {
                        typeof(HotelSearch),
                        typeof(string)
                    },
                    null);
            }

        }

        public void SetInitialCommandRacs(ISearchParameters searchParameters)
        {
            this.searchCommandRACs.Clear();
            // Keeps only codes sourced from the client file and replaces any earlier set.
            this.searchCommandRACs.AddRange(searchParameters.NegotiatedCodes.Where(c => c.Source == RateAccessCodeSource.ClientFile));
        }

        public void SaveInitialSearchParameters(HotelSearch hotelSearch, ISearchParameters searchParameters)
        {
            this.lastHotelSearch = hotelSearch;
            this.lastHotelSearchParameters = searchParameters.GetShallowCopy();
            // Saved so that RestoreSearchParameters can put the coordinates back after an HOU
            // entry has cleared them.
            this.lastGeoCoordinates = this.locationDescriptionService.SearchCoordinates;
        }

        public bool IsHouCommand(string terminalEntry)
        {
            if (string.IsNullOrEmpty(terminalEntry)) { return false; }
            // A prefix test that ignores case, so "hou/$" and any other entry beginning with "HOU"
            // count.
            return terminalEntry.StartsWith(HouCommandBody, StringComparison.InvariantCultureIgnoreCase);
        }

        public HotelSearch GetHotelSearchObject(string houCommand)
        {
            // Checked before the baseline, so a missing plugin returns null even when no search
            // has been saved.
            if (this.houProcessingMethod == null)
            {
                return null;
            }
            if (this.lastHotelSearch == null)
            {
                throw new SmartpointClientException(NoActiveHotelAvailabilityMessage);
            }
            // Case-sensitive: "HOU/$" takes the custom path, while "hou/$" goes to the plugin as
            // typed.
            if (CustomHandleFor.Contains(houCommand))
            {
                return this.CustomHouHadle(this.lastHotelSearch, houCommand);
            }
            return this.CallGetSearchObject(this.lastHotelSearch, houCommand);
        }

        public void ModifySearchParameters(string terminalEntry, HotelSearch newHotelSearch,
            ISearchParameters searchParameters, IConversionFactory convFactory)
        {
            // These entries drop all client-file RACs and add none back.
            var isCommandWithoutRacs = terminalEntry == HouClearQueryRACs || terminalEntry == HouClearQueryRACsPillow;
            var searchRacCodes = searchParameters.NegotiatedCodes;
            if (isCommandWithoutRacs)
            {
                searchRacCodes.RemoveAll(c => c.Source == RateAccessCodeSource.ClientFile);
            }
            else
            {
                // If the entry's RACs cannot be parsed, it counts as naming none, so the
                // remembered set stays.
                var commandRacs = this.GetCommandRacs(terminalEntry, convFactory).ToList();

                if (commandRacs.Any())
                {
                    this.searchCommandRACs.Clear();
                    this.searchCommandRACs.AddRange(commandRacs.Select(c => new RateAccessCode(c, RateAccessCodeSource.ClientFile,
                        SearchParametersPopulator.IsMasterCode(c))));
                }

                // Missing remembered codes are inserted at the front in their remembered order.
                // Example: remembered [A, B] and list [B, X] put A at index 0 and skip B, giving
                // [A, B, X].
                int insertIndex = 0;
                foreach (var code in this.searchCommandRACs)
                {
                    if (!searchRacCodes.Contains(code))
                    {
                        searchRacCodes.Insert(insertIndex, code);
                        ++insertIndex;
                    }
                }
            }

            // A postal-code entry clears the reference point everywhere it is held, and the
            // coordinates too. A reference-point entry clears only the coordinates. Any other
            // entry with an empty address reuses the baseline's address parameters.
            if (HouPostalCode.IsMatch(terminalEntry))
            {
                newHotelSearch.ReferencePoint = null;
                if (this.lastHotelSearch != null)
                {
                    this.lastHotelSearch.ReferencePoint = null;
                }

                if (searchParameters.HotelAddressParameters != null)
                {
                    searchParameters.HotelAddressParameters.ReferencePoint = null;
                }

                this.locationDescriptionService.SearchCoordinates = null;
            }
            else if (HouRefPoint.IsMatch(terminalEntry))
            {
                this.locationDescriptionService.SearchCoordinates = null;
            }
            else if (this.IsAddressEmpty(searchParameters.HotelAddressParameters))
            {
                searchParameters.HotelAddressParameters = lastHotelSearchParameters?.HotelAddressParameters;
            }

            // Unless the entry contains "/C-", the caller's OtherCodes are replaced by the
            // baseline's; a null caller list is left null.
            if (!terminalEntry.Contains(RateCategoryIndicator))
            {
                searchParameters.OtherCodes?.Clear();
                if (this.lastHotelSearchParameters.OtherCodes != null)
                {
                    searchParameters.OtherCodes?.AddRange(this.lastHotelSearchParameters.OtherCodes);
                }
            }
        }

        public void RestoreSearchParameters(ISearchParameters searchParametersToRestore)
        {
            // Without a saved baseline nothing is restored, not even the coordinates.
            if (this.lastHotelSearchParameters == null)
            {
                return;
            }
            searchParametersToRestore.CheckinDate = this.lastHotelSearchParameters.CheckinDate;
            searchParametersToRestore.CheckoutDate = this.lastHotelSearchParameters.CheckoutDate;
            searchParametersToRestore.NumberOfAdults = this.lastHotelSearchParameters.NumberOfAdults;
            searchParametersToRestore.NumberOfChildren = this.lastHotelSearchParameters.NumberOfChildren;
            searchParametersToRestore.NumberOfNights = this.lastHotelSearchParameters.NumberOfNights;
            searchParametersToRestore.NumberOfRooms = this.lastHotelSearchParameters.NumberOfRooms;
            searchParametersToRestore.Currency = this.lastHotelSearchParameters.Currency;

            this.locationDescriptionService.SearchCoordinates = this.lastGeoCoordinates;
        }

        private HotelSearch CustomHouHadle(HotelSearch hotelSearch, string command)
        {
            // Every custom entry starts from the plugin's result for a bare "HOU", so the entry's
            // own text is never parsed.
            var hotelSearchRes = CallGetSearchObject(hotelSearch, HouCommandBody);
            // The clear-RAC value is a static field rather than a constant, so it cannot be a
            // switch case and is tested first.
            if (command == HouClearQueryRACsPillow)
            {
                return hotelSearchRes;
            }

            switch (command)
            {
                case HouClearQueryRACs:
                    return hotelSearchRes;
                case HouClearCurrency:
                    // "HOU/$" is the only custom entry that changes the plugin result, by clearing
                    // Currency.
                    hotelSearchRes.Currency = null;
                    return hotelSearchRes;
                default:
                    // Any other entry discards the plugin result and returns the baseline search
                    // unchanged.
                    return hotelSearch;
            }
        }

        private HotelSearch CallGetSearchObject(HotelSearch hotelSearch, string command)
        {
            // The plugin receives the baseline object itself, and its dates are written back
            // afterwards so it keeps them whatever the call does to them.
            var checkInDate = hotelSearch.CheckInDate;
            var checkOutDate = hotelSearch.CheckOutDate;

            // Invoke wraps any exception thrown inside the plugin method in a
            // TargetInvocationException.
            var hotelSearchRes = Tracker.TrackDependency(
                TrackingDependencyTypes.UI.ToString(),
                "Smartpoint SDK: Call HOU processing routine",
                () => (HotelSearch) this.houProcessingMethod.Invoke(this.hotelAvailabilityPlugin, new object[] {
                    hotelSearch,
                    command
                }));
            hotelSearch.CheckInDate = checkInDate;
            hotelSearch.CheckOutDate = checkOutDate;

            // Leaves the result with no multi-level RACs from the plugin.
            hotelSearchRes.MultiLevelRateAccessCodes?.Clear();

            AdditionalMergeForHotelSearchObjects(hotelSearchRes, hotelSearch, command);

            return hotelSearchRes;
        }

        private static void AdditionalMergeForHotelSearchObjects(
            HotelSearch newHotelSearch,
            HotelSearch lastHotelSearch,
            string command)
        {
            // Zero counts as unset. With a baseline minimum rating of 3 and a new rating of 0, the
            // new search gets 3; a non-zero new value is kept.
            if (lastHotelSearch.NtmMinimumRating > 0 && newHotelSearch.NtmMinimumRating == 0)
            {
                newHotelSearch.NtmMinimumRating = lastHotelSearch.NtmMinimumRating;
            }

            if (lastHotelSearch.NtmMaximumRating > 0 && newHotelSearch.NtmMaximumRating == 0)
            {
                newHotelSearch.NtmMaximumRating = lastHotelSearch.NtmMaximumRating;
            }

            if (lastHotelSearch.NtmPriorityOrder > 0 && newHotelSearch.NtmPriorityOrder == 0)
            {
                newHotelSearch.NtmPriorityOrder = lastHotelSearch.NtmPriorityOrder;
            }

            // When the new search has a Location, the baseline had a reference point and the entry
            // contains no "R-", the new search's reference point is cleared.
            if (newHotelSearch.Location != null && lastHotelSearch.ReferencePoint != null && !command.Contains("R-"))
            {
                newHotelSearch.ReferencePoint = null;
            }
        }

        private IEnumerable<string> GetCommandRacs(string terminalEntry, IConversionFactory convFactory)
        {
            try
            {
                return convFactory.GetHotelAvailabilitySearch(terminalEntry).MultiLevelRateAccessCodes;
            }
            catch
            {
                // Any failure, including a null search from the factory, yields no RACs.
                return new List<string>(0);
            }
        }

        private bool IsAddressEmpty(IAddressParameters addressParams)
        {
            if (addressParams == null)
            {
                return true;
            }

            // City and postal code must be null or empty, while the address line may also be
            // whitespace, so a city of " " counts as present.
            return string.IsNullOrEmpty(addressParams.City)
                   && string.IsNullOrEmpty(addressParams.PostalCode)
                   && string.IsNullOrWhiteSpace(addressParams.AddressLine);
        }
    }
}
