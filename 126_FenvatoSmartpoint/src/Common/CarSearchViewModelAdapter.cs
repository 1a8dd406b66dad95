/*
 * Rebuilds the car search form from the most recent car availability command entered in the
 * cryptic session. Adapt finds the last used command that matches the car availability pattern and
 * converts it into a CarAvailabilitySearch with a ConversionFactory for the session's primary
 * cryptic language. When the command named a segment, missing pickup data is filled from the
 * booking file's air segments. The search then fills cities, dates, vendor locations, vehicle
 * type, rate category, rate list, supplier and rate code, in that order, because the rate steps
 * read values set earlier. Any exception makes Adapt return false.
 */
namespace Fenvato.Smartpoint.Common
{
    using Fenvato.CrypticConverter;
    using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
    using Fenvato.Smartpoint.CommonLibrary.Helpers;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Search;
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Adapts Car search to View Model Search Data.
    /// </summary>
    internal class CarSearchViewModelAdapter
    {
        /// <summary>
        /// Instantiates an instance of adapter.
        /// </summary>
        public CarSearchViewModelAdapter()
        {
        }

        /// <summary>
        /// Adapts latest Car cryptic command to corresponding view model for Car module
        /// </summary>
        /// <param name="carSearchViewModel">Car search view control view model object.</param>
        /// <returns>Bool
        ///         true - if view model is adapted from cryptic search
        ///         false  - If view model is not adapted from cryptic search or error occured</returns>
        internal bool Adapt(CarSearchViewModel carSearchViewModel)
        {
            // Every failure from parsing, booking file lookup or view model updates lands in the
            // catch below, so callers only ever see false, never an exception.
            try
            {
                // With no used commands recorded there is nothing to adapt, and the method falls
                // through to the final false.
                if (TEControl.NumberOfUsedCommands > 0)
                {
                    Int32 segmentNo;
                    // segmentNo is set to the one or two digit number from a leading "1*" prefix,
                    // or stays 0 when the command has no prefix.
                    string cryptic = GetLastCarAvailabilityUsedCommand(out segmentNo);

                    // An empty result means no used command matched the car availability pattern.
                    if (string.IsNullOrEmpty(cryptic))
                    {
                        return false;
                    }

                    // The converter is picked by the primary cryptic language of the current TE
                    // control, so the same text is parsed by that language's rules.
                    string crypticLanguage = UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl);
                    ConversionFactory crypticSessionConverter = ConversionFactory.CreateFactory(crypticLanguage);
                    CarAvailabilitySearch carAvailabilitySearch = crypticSessionConverter.GetCarAvailabilitySearch(cryptic);

                    // Because && binds tighter than ||, the segment lookup runs whenever the
                    // pickup date is missing, or when the location is missing and a segment number
                    // was given. A null from the lookup makes the next calls throw, which the
                    // catch turns into false.
                    if (carAvailabilitySearch.PickupDateTime == DateTime.MinValue || carAvailabilitySearch.Location == null && segmentNo > 0)
                    {
                        carAvailabilitySearch = PopulateSearchObjectFromSegment(segmentNo, carAvailabilitySearch);
                    }

                    // Reservation details must come first, because PopulateRateList later reads
                    // CarLocationSelected, and the supplier step reads IsRateEnabled set by the
                    // rate list.
                    PopulateReservationDetail(carSearchViewModel, carAvailabilitySearch);

                    PopulateAddtionalSearchOptions(carSearchViewModel, carAvailabilitySearch);

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Walks the used commands from the last entry backward and returns the first one that
        /// matches, trimmed. When it matched with a segment prefix, "CARD." is replaced by "CAR."
        /// and the prefix number is placed in segmentNo. Returns an empty string when nothing
        /// matches.
        /// </summary>
        internal static string GetLastCarAvailabilityUsedCommand(out int segmentNo)
        {
            string command = string.Empty;
            // The command part starts with either "R-" or "CARD", then an optional comma, letters
            // ending in a letter from L to Z, and "@". After that come three letters and optional
            // pickup date and time, drop-off date and time, a country code, repeated qualifiers,
            // and, only when a pickup date was captured, an AIR, AIRHTL or HTL flag.
            string pattern = @"^(?>1\*(?<sno>\d{1,2})\s*)?(?<cardcarcmd>(?>R\-|(?>CARD)\,?[A-Z]*[L-Z]\@)([A-Z]{3})(?>\/(?<pickup_Date>\d{1,2}\w{3}(?>\d{2})?))?(?>\/(?<pickup_Time>\d{1,4}))?(?>\-(?<dropOff_Date>\d{1,2}\w{3}))?(?>\/(?<dropOff_Time>\d{1,4}))?(?>\/\.?(?<country_Code>[A-Z]{2}|(?>PR)))?(?>\/[A-Z]?(?<additionalQual>[A-Z]\D{2,4})(?>\-\w{2})?(?>[\/\.](?<additionalQualValue>\w{3,9}))?)*(?(pickup_Date)(?>\/(?>(?<specResFlagInd1>AIR)|(?<specResFlagInd2>AIRHTL)|(?<specResFlagInd3>HTL)))?))";
            // IgnoreCase lets lowercase input match too. The Replace on the captured text stays
            // case sensitive.
            Regex cardCarAvailRegex = new Regex(pattern, RegexOptions.IgnoreCase);
            segmentNo = 0;
            // Blank and whitespace-only commands are dropped before the search, so they never
            // count as the latest command.
            var list = TEControl.UsedCommands.Where(c => !string.IsNullOrEmpty(c) && c.Trim().Length > 0);

            // Reverse makes the latest entry win, and the break below stops at the first match.
            foreach (var cryptic in list.Reverse())
            {
                Match cardCarAvailMatch = cardCarAvailRegex.Match(cryptic);
                if (cardCarAvailMatch.Success)
                {
                    // The sno group is only non-empty when the "1*" prefix was present. Only then
                    // is the segment number parsed. The one or two digit limit keeps Int32.Parse
                    // within range.
                    if (!string.IsNullOrEmpty(cardCarAvailMatch.Groups["sno"].ToString()))
                    {
                        // Only the command group is kept, so the "1*n" prefix is stripped before
                        // conversion.
                        command = cardCarAvailMatch.Groups["cardcarcmd"].ToString().Replace("CARD.", "CAR.");
                        segmentNo = Int32.Parse(cardCarAvailMatch.Groups["sno"].Value);
                    }
                    else
                    {
                        command = cardCarAvailMatch.Groups["cardcarcmd"].ToString();
                    }

                    command = command.Trim();

                    break;
                }
            }

            return command;
        }

        /// <summary>
        /// Populate Car Reservation details from parsed Cryptic Search
        /// </summary>
        /// <param name="carSearchViewModel">Car Search view control view model object.</param>
        /// <param name="carAvailabilitySearch">parsed Cryptic Search</param>
        private void PopulateReservationDetail(CarSearchViewModel carSearchViewModel, CarAvailabilitySearch carAvailabilitySearch)
        {
            if (carAvailabilitySearch.Location != null)
            {
                // Each location step runs only when the parsed search has a pickup location, so an
                // unset pickup leaves the origin fields as they were.
                carSearchViewModel.PickUpCityLostFocus(carAvailabilitySearch.Location.Code);
            }

            if (carAvailabilitySearch.Location != null)
            {
                // FindLocation looks the code up in the origin combo's own LocationsCollection, so
                // the selection is one of that control's items.
                carSearchViewModel.CityComboControlVMOrigin.SelectedCity = CommonLibrary.Helpers.Common.FindLocation(carAvailabilitySearch.Location.Code, carSearchViewModel.CityComboControlVMOrigin.LocationsCollection);
            }

            // Without a separate drop-off location, the pickup city is reused, as in a round trip.
            // If the pickup location is null here as well, this line throws and Adapt returns
            // false.
            string dropOffCitycode = carAvailabilitySearch.DropOffLocation != null ? carAvailabilitySearch.DropOffLocation.Code : carAvailabilitySearch.Location.Code;

            carSearchViewModel.DropOffCityLostFocus(dropOffCitycode);
            // The destination combo searches its own LocationsCollection, separate from the origin
            // one.
            carSearchViewModel.CityComboControlVMDestination.SelectedCity = CommonLibrary.Helpers.Common.FindLocation(dropOffCitycode, carSearchViewModel.CityComboControlVMDestination.LocationsCollection);

            // Dates go before vendor locations. Vendor locations are skipped entirely when profile
            // data is present.
            PopulatePickupAndDropOffDateTime(carSearchViewModel, carAvailabilitySearch);
            PopulatePickupAndDropOffLocation(carSearchViewModel, carAvailabilitySearch);
        }

        /// <summary>
        /// Populates pickup and drop off date times
        /// </summary>
        /// <param name="carSearchViewModel">Car Search view control view model object.</param>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        private static void PopulatePickupAndDropOffDateTime(CarSearchViewModel carSearchViewModel, CarAvailabilitySearch carAvailabilitySearch)
        {
            // The pickup date box gets the date alone. The time fields keep the full DateTime
            // values, including a MinValue drop-off when none was parsed.
            carSearchViewModel.Date_TextBox = carAvailabilitySearch.PickupDateTime.Date;
            carSearchViewModel.PickupTime = carAvailabilitySearch.PickupDateTime;
            carSearchViewModel.DropOffTime = carAvailabilitySearch.DropOffDateTime;
            var dropOffDateTime = carAvailabilitySearch.DropOffDateTime;

            // A drop-off date equal to DateTime.MinValue's date counts as not given. For example,
            // a pickup on 12 Mar at 09:00 gives a drop-off date box of 13 Mar.
            if (DateTime.Compare(carAvailabilitySearch.DropOffDateTime.Date, DateTime.MinValue.Date) == 0)
            {
                dropOffDateTime = carAvailabilitySearch.PickupDateTime.AddDays(1);
            }

            carSearchViewModel.Date_DropOff_TextBox = dropOffDateTime.Date;
        }

        /// <summary>
        /// Polpulates pickup and drop off locations
        /// </summary>
        /// <param name="carSearchViewModel">Car Search view control view model object.</param>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        private void PopulatePickupAndDropOffLocation(CarSearchViewModel carSearchViewModel, CarAvailabilitySearch carAvailabilitySearch)
        {
            // Profile-filled rate rows take priority, so the parsed specific locations never
            // override them.
            if (IsDataFromProfile(carSearchViewModel))
            {
                return;
            }

            // Only the first specific location is used. The match needs the same city, number,
            // category and vendor code, and a Main type item. FirstOrDefault sets the selection to
            // null when nothing matches.
            if (carAvailabilitySearch.SpecificLocations != null && carAvailabilitySearch.SpecificLocations.Any())
            {
                carSearchViewModel.CarLocationSelected = carSearchViewModel.CarLocations.FirstOrDefault(x => x.VendorLocation != null && x.VendorLocation.Vendor != null &&
                                                        x.VendorLocation.City.Equals(carAvailabilitySearch.SpecificLocations[0].City) && x.VendorLocation.Number == carAvailabilitySearch.SpecificLocations[0].Number &&
                                                        x.VendorLocation.Category == carAvailabilitySearch.SpecificLocations[0].Category && x.VendorLocation.Vendor.Code == carAvailabilitySearch.SpecificLocations[0].Vendor.Code
                                                        && x.TypeItem == CommonLibrary.Model.EnumLibrary.TypeItem.Main);
            }

            // The drop-off list is matched by the same rules against CarLocationDropOff,
            // independently of the pickup selection.
            if (carAvailabilitySearch.SpecificDropOffLocations != null && carAvailabilitySearch.SpecificDropOffLocations.Any())
            {
                carSearchViewModel.CarLocationDropOffSelected = carSearchViewModel.CarLocationDropOff.FirstOrDefault(x => x.VendorLocation != null && x.VendorLocation.Vendor != null &&
                                                                 x.VendorLocation.City.Equals(carAvailabilitySearch.SpecificDropOffLocations[0].City) && x.VendorLocation.Number == carAvailabilitySearch.SpecificDropOffLocations[0].Number &&
                                                                 x.VendorLocation.Category == carAvailabilitySearch.SpecificDropOffLocations[0].Category && x.VendorLocation.Vendor.Code == carAvailabilitySearch.SpecificDropOffLocations[0].Vendor.Code
                                                                 && x.TypeItem == CommonLibrary.Model.EnumLibrary.TypeItem.Main);
            }
        }

        /// <summary>
        /// Populate additional search options
        /// </summary>
        /// <param name="carSearchViewModel">Car Search view control view model object</param>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        private void PopulateAddtionalSearchOptions(CarSearchViewModel carSearchViewModel, CarAvailabilitySearch carAvailabilitySearch)
        {
            // The first parsed car type selects the matching vehicle type by PseudoTypeCode. The
            // pseudo type text is set even when no collection item matched.
            if (carAvailabilitySearch.CarTypes != null && carAvailabilitySearch.CarTypes.Any())
            {
                carSearchViewModel.VehicleType.SelectedVehicleType = carSearchViewModel.VehicleType.VehicleTypeCollection.FirstOrDefault(x => x.CarType.PseudoTypeCode == carAvailabilitySearch.CarTypes[0].PseudoTypeCode);
                carSearchViewModel.VehicleType.VehiclePseudoTypeText = carAvailabilitySearch.CarTypes[0].PseudoTypeCode;
            }

            if (!string.IsNullOrEmpty(carAvailabilitySearch.RateCategory))
            {
                // The rate category is only touched when the search parsed one. Otherwise the
                // current selection is kept.
                carSearchViewModel.SelectedCarRateCategory = carSearchViewModel.CarRateCategory.FirstOrDefault(x => x.Code == carAvailabilitySearch.RateCategory);
            }

            // PopulateRateList sets IsRateEnabled, which the supplier and rate code step reads
            // next, so this order must hold.
            this.PopulateRateList(carSearchViewModel, carAvailabilitySearch);

            PopulateRateCodeAndSupplierSelected(carSearchViewModel, carAvailabilitySearch);
        }

        /// <summary>
        /// Populate Rate Code and Supplier selected
        /// </summary>
        /// <param name="carSearchViewModel">Car search view model object</param>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        private static void PopulateRateCodeAndSupplierSelected(CarSearchViewModel carSearchViewModel, CarAvailabilitySearch carAvailabilitySearch)
        {
            // Supplier and rate code are only applied when rates are enabled and at most one
            // discount identifier remains. A null identifier list skips the whole step.
            if (carSearchViewModel.IsRateEnabled && carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers != null && carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Count <= 1)
            {
                // A current supplier whose code differs from the first parsed vendor is replaced.
                // The result is null if CarRentalCompanies has no company with that code.
                if (carAvailabilitySearch.CarRentalVendors != null && carAvailabilitySearch.CarRentalVendors.Any() && carSearchViewModel.SupplierSelected != null && !carSearchViewModel.SupplierSelected.Code.Equals(carAvailabilitySearch.CarRentalVendors[0].Code))
                {
                    carSearchViewModel.SupplierSelected = carSearchViewModel.CarRentalCompanies.FirstOrDefault(x => x.Code == carAvailabilitySearch.CarRentalVendors[0].Code);
                }

                // This also fills an empty supplier with the first parsed vendor, so both a
                // differing and a missing supplier end up pointing at that vendor.
                if (carAvailabilitySearch.CarRentalVendors != null && carAvailabilitySearch.CarRentalVendors.Any() && carSearchViewModel.SupplierSelected == null)
                {
                    carSearchViewModel.SupplierSelected = carSearchViewModel.CarRentalCompanies.FirstOrDefault(x => x.Code == carAvailabilitySearch.CarRentalVendors[0].Code);
                }

                // The rate code is copied only once a supplier is selected, so a vendor missing
                // from CarRentalCompanies leaves the rate code unchanged.
                if (carSearchViewModel.SupplierSelected != null && carAvailabilitySearch.SpecificRateCode != null)
                {
                    carSearchViewModel.RateCode = carAvailabilitySearch.SpecificRateCode;
                }
            }
        }

        /// <summary>
        /// Populates Rate with corporate identity numbers for each car vendor.
        /// </summary>
        /// <param name="carSearchViewModel">Car search view model object</param>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        private void PopulateRateList(CarSearchViewModel carSearchViewModel, CarAvailabilitySearch carAvailabilitySearch)
        {
            // Existing profile rate rows are left untouched, and IsRateEnabled keeps its current
            // value.
            if (IsDataFromProfile(carSearchViewModel))
            {
                return;
            }

            if (carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers != null && carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Any())
            {
                // Identifiers for vendors other than the selected pickup location's vendor are
                // collected. If no pickup location is selected, the predicate is false for all of
                // them and nothing is removed.
                var frequentRenterDiscounts = carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Where(x => x.Vendor != null && carSearchViewModel.CarLocationSelected != null &&
                                                                 carSearchViewModel.CarLocationSelected.VendorLocation != null && x.Vendor.Code != carSearchViewModel.CarLocationSelected.VendorLocation.Vendor.Code).ToList();

                // The removal changes the parsed search object itself, so later steps see only the
                // remaining identifiers.
                frequentRenterDiscounts.ForEach(frequentRenter => carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Remove(frequentRenter));

                carSearchViewModel.AddItemsToRateList(carAvailabilitySearch);

                // One or zero remaining identifiers keeps rates enabled. Two or more disable them,
                // which also skips the supplier and rate code step.
                carSearchViewModel.IsRateEnabled = carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Count <= 1;
            }
            else if (carAvailabilitySearch.CarRentalVendors != null && carAvailabilitySearch.CarRentalVendors.Any())
            {
                // This branch runs when no identifiers were parsed but vendors were. A null list
                // returns here, so only an existing empty list is filled.
                if (carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers == null)
                {
                    return;
                }

                foreach (var vendor in carAvailabilitySearch.CarRentalVendors)
                {
                    // One identifier with no number is added per vendor. For example, two parsed
                    // vendors give a count of 2, so IsRateEnabled becomes false.
                    carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Add(new FrequentCarRenterOrCorporateDiscount { Vendor = vendor });
                }

                carSearchViewModel.AddItemsToRateList(carAvailabilitySearch);

                carSearchViewModel.IsRateEnabled = carAvailabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Count <= 1;
            }
        }

        /// <summary>
        /// Populates car availability object from PNR.
        /// </summary>
        /// <param name="segmentNo">Segment number.</param>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        private static CarAvailabilitySearch PopulateSearchObjectFromSegment(int segmentNo, CarAvailabilitySearch carAvailabilitySearch)
        {
            // Pickup data is filled from the current booking file. A missing booking file, or a
            // segment number above the segment count, returns null instead of the search.
            var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();

            if (bookingFile == null)
            {
                return null;
            }

            if (segmentNo > bookingFile.Segments.Count)
            {
                return null;
            }

            // SingleOrDefault throws if two air segments share the number, and Adapt then returns
            // false. A segment number with no air segment leaves the location and pickup unset.
            var segment = bookingFile.AirSegments.Where(s => s.SegmentNumber == segmentNo).SingleOrDefault();

            // The air segment numbered right after the given one, if any, supplies the drop-off
            // date.
            var nextSegment = bookingFile.AirSegments.Where(s => s.SegmentNumber == segmentNo + 1).SingleOrDefault();

            // The arriving segment's destination becomes the pickup location, and its end time the
            // pickup time. Values already parsed from the command are kept.
            if (segment != null && carAvailabilitySearch.Location == null)
            {
                carAvailabilitySearch.Location = segment.Destination;
            }

            if (segment != null && carAvailabilitySearch.PickupDateTime == DateTime.MinValue)
            {
                carAvailabilitySearch.PickupDateTime = segment.EndDateTime;
            }

            if (carAvailabilitySearch.DropOffDateTime.Date == DateTime.MinValue.Date)
            {
                // Only the drop-off date is replaced. The time of day parsed from the command is
                // kept.
                TimeSpan time = carAvailabilitySearch.DropOffDateTime.TimeOfDay;
                if (nextSegment != null && carAvailabilitySearch.DropOffDateTime.Date == DateTime.MinValue.Date)
                {
                    // For example, a next segment starting on 15 Mar with a parsed time of 10:00
                    // gives a drop-off of 15 Mar 10:00.
                    carAvailabilitySearch.DropOffDateTime = new DateTime(nextSegment.StartDateTime.Year, nextSegment.StartDateTime.Month, nextSegment.StartDateTime.Day, time.Hours, time.Minutes, time.Seconds);
                }
                else
                {
                    // Without a next segment, the drop-off falls one day after the pickup and
                    // keeps the parsed time of day.
                    var nextDay = carAvailabilitySearch.PickupDateTime.AddDays(1);
                    carAvailabilitySearch.DropOffDateTime = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, time.Hours, time.Minutes, time.Seconds);
                }
            }

            return carAvailabilitySearch;
        }

        /// <summary>
        /// Returns boolean value interpreting whether data is auto populated from profile details.
        /// </summary>
        /// <param name="carSearchViewModel">Car search view model object.</param>
        /// <returns>Returns true if data is getting populated from profile details.</returns>
        private bool IsDataFromProfile(CarSearchViewModel carSearchViewModel)
        {
            // Profile data is assumed when any rate row has a corporate discount, loyalty number,
            // promotional code or tour number. A null or empty list counts as no profile data.
            if (carSearchViewModel.RateSearchList != null && carSearchViewModel.RateSearchList.Any(x => !string.IsNullOrEmpty(x.CorporateDiscount) || !string.IsNullOrEmpty(x.LoyaltyNumber) || !string.IsNullOrEmpty(x.PromotionalCode) || !string.IsNullOrEmpty(x.TourNumber)))
            {
                return true;
            }

            return false;
        }
    }
}
