/*
 * Fills a hotel search view model from the newest hotel availability command recorded by the
 * terminal control. Adapt finds that command with GetLastHotelAvailabilityUsedCommand and turns it
 * into a HotelSearch through a ConversionFactory built for the current control's primary cryptic
 * language. When the command refers to a segment and yields no check-in date,
 * PopulateSearchObjectFromSegment takes the dates from that air segment of the current booking
 * file. PopulateReservationDetail and then PopulateAddtionalSearchOptions copy the search onto the
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common
{
    internal static class HotelSearchViewModelAdapter
    {
        /// <summary>
        /// Returns true only after both populate steps have run. It returns false when no command
        /// was used, no availability command is found, or any step throws. An exception midway
        /// leaves the view model partly filled.
        /// </summary>
        internal static bool Adapt(HotelSearchViewModel hotelSearchViewModel)
        {
           

            try
            {
              
                // With no recorded commands, the block is skipped and the method falls through to
                // the final return false.
                if (TEControl.NumberOfUsedCommands > 0)
                {
                    string lastHotelAvailabilityUsedCommand = GetLastHotelAvailabilityUsedCommand();
                    if (string.IsNullOrEmpty(lastHotelAvailabilityUsedCommand))
                        return false;

                    // The same command text can be read differently per cryptic language, so the
                    // factory follows the current control's primary language.
                    string primaryLanguage = UIHelper.Instance.GetPrimaryCrypticLanguage(UIHelper.Instance.CurrentTEControl);
                    ConversionFactory factory = ConversionFactory.CreateFactory(primaryLanguage);
                    HotelSearch hotelSearch = factory.GetHotelAvailabilitySearch(lastHotelAvailabilityUsedCommand);

                    // The pattern is HA, then optional "//" or letters, optional digits, then one
                    // or more ";digit" or ";Pdigit" parts. For example, "HALON;2" matches as L, O,
                    // N, no digits, then ";2". The segment path is used only when conversion
                    // produced no check-in date.
                    if (System.Text.RegularExpressions.Regex.IsMatch(lastHotelAvailabilityUsedCommand, @"HA(//|[A-Z])*\d*(;([0-9]|P[0-9]))+") && hotelSearch.CheckInDate == System.DateTime.MinValue)
                    {
                        // A repeated named group's Value holds its last capture. For "HA;1;P3" the
                        // captures are 1 and then 3, so segment 3 is used. Only single-digit
                        // segment numbers can be read.
                        hotelSearch = PopulateSearchObjectFromSegment(int.Parse(System.Text.RegularExpressions.Regex.Match(lastHotelAvailabilityUsedCommand, @"HA(//|[A-Z])*\d*(;((?<SegmentNumber>[0-9])|P(?<SegmentNumber>[0-9])))+").Groups["SegmentNumber"].Value),hotelSearch);
                    }
                    PopulateReservationDetail(hotelSearchViewModel, hotelSearch);
                    PopulateAddtionalSearchOptions(hotelSearchViewModel, hotelSearch);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }
        internal static string GetLastHotelAvailabilityUsedCommand()
        {
            // Stays empty when no entry matches, which Adapt treats as no availability command.
            string lastHotelAvailabilityUsedCommand = string.Empty;
            // Finds "HA" at a word start, followed by the characters an availability command may
            // contain (the Command group read below). The match ignores case.
            string regExptocheckHotelAvailabilityCommand = @"\s*\b(?<Command>HA[A-Z0-9\s,.&*/+\-=\\\[\]-]*)";
            Regex regex = new Regex(regExptocheckHotelAvailabilityCommand, RegexOptions.IgnoreCase);
            // Null, empty and whitespace-only entries are skipped before matching.
            IEnumerable<string> commandStrings = from c in TEControl.UsedCommands
                                                 where !string.IsNullOrEmpty(c) && c.Trim().Length > 0
                                                 select c;
            // Walking the list from its end makes the first match the last matching entry in
            // UsedCommands.
            foreach (string commandString in commandStrings.Reverse())
            {
                Match match = regex.Match(commandString);
                if (match.Success)
                {
                    // Only the Command group is kept, so leading whitespace and any text before HA
                    // are dropped.
                    lastHotelAvailabilityUsedCommand = match.Groups["Command"].ToString();
                    break;
                }
            }
            return lastHotelAvailabilityUsedCommand;
        }
        /// <summary>
        /// Sets dates, adult count, city, reference point, distance, postal code, hotel location,
        /// country, vendor and street on the view model.
        /// </summary>
        static void PopulateReservationDetail(HotelSearchViewModel hotelSearchViewModel, HotelSearch hotelSearch)
        {
            // A missing check-in date becomes the current time.
            DateTime arrivalDate = hotelSearch.CheckInDate == DateTime.MinValue ? DateTime.Now : hotelSearch.CheckInDate;
            hotelSearchViewModel.ArrivalDate = arrivalDate;
            // Departure must fall after arrival. For example, arrival on the 10th with check-out
            // MinValue gives a departure on the 11th.
            hotelSearchViewModel.DepartureDate = hotelSearch.CheckOutDate > arrivalDate ? hotelSearch.CheckOutDate : arrivalDate.AddDays(1);
            // The adult collection index is zero-based: 2 adults gives index 1.
            hotelSearchViewModel.AdultCollectionIndex = hotelSearch.NumberOfAdults - 1;
            if (hotelSearch.Location != null)
            {
                hotelSearchViewModel.CityComboControlVM.SelectedCity = Fenvato.Smartpoint.CommonLibrary.Helpers.Common.FindLocation(hotelSearch.Location.CityCode, hotelSearchViewModel.CityComboControlVM.LocationsCollection);
                // The selected city's IataCode is overwritten with the search's city code.
                hotelSearchViewModel.CityComboControlVM.SelectedCity.IataCode = hotelSearch.Location.CityCode;
                hotelSearchViewModel.LoadReferencePoint(hotelSearch.Location.CityCode);
                if (hotelSearch.HotelAddress != null)
                {
                    // The address city becomes CityName only when it differs from the city code,
                    // compared without case.
                    if (!string.Equals(hotelSearch.Location.CityCode,hotelSearch.HotelAddress.City,StringComparison.InvariantCultureIgnoreCase))
                    {
                        hotelSearchViewModel.CityName = string.IsNullOrEmpty(hotelSearch.HotelAddress.City) ? string.Empty : hotelSearch.HotelAddress.City;
                    }
                   
                }
               
                if (hotelSearch.HotelAddress != null) hotelSearchViewModel.State = hotelSearch.HotelAddress.State;
            }
            else
            {
                // && binds tighter than ||, so this holds when an address has a postal code, or
                // when a property identifier is present. In that case the city combo is rebuilt
                // from the cached collection.
                if (hotelSearch.HotelAddress != null && !string.IsNullOrEmpty(hotelSearch.HotelAddress.PostalCode) || !string.IsNullOrEmpty(hotelSearch.PropertyIdentifier))
                {
                    hotelSearchViewModel.CityComboControlVM = new CityComboControlViewModel(TravelDataCacheHelper.Instance.UbietyModelObservableCollection)
                    {
                        MaxWidth = 250,
                        MinWidth = 250,
                        ShowFullText = true
                    };
                }
                // Without an address city, the reference point is shown as the city name.
                hotelSearchViewModel.CityName = hotelSearch.HotelAddress == null || string.IsNullOrEmpty(hotelSearch.HotelAddress.City) ? hotelSearch.ReferencePoint : hotelSearch.HotelAddress.City;
                if (hotelSearch.HotelAddress != null) hotelSearchViewModel.State = hotelSearch.HotelAddress.State;
            }
            // Both branches need a non-null list and a non-empty reference point. A known point is
            // selected by index, and an unknown one replaces CityName.
            if (hotelSearchViewModel.ReferencePointComboList != null && !string.IsNullOrEmpty(hotelSearch.ReferencePoint) && hotelSearchViewModel.ReferencePointComboList.Contains(hotelSearch.ReferencePoint))
            {
                hotelSearchViewModel.ReferencePointComboIndexSelected = hotelSearchViewModel.ReferencePointComboList.IndexOf(hotelSearch.ReferencePoint);
            }
            else if (hotelSearchViewModel.ReferencePointComboList != null && !string.IsNullOrEmpty(hotelSearch.ReferencePoint) && !hotelSearchViewModel.ReferencePointComboList.Contains(hotelSearch.ReferencePoint))
            {
                hotelSearchViewModel.CityName = hotelSearch.ReferencePoint;
                if (hotelSearch.HotelAddress != null) hotelSearchViewModel.State = hotelSearch.HotelAddress.State;

            }
            // Without a distance search, Distance is null and the unit defaults to the kilometers
            // text.
            hotelSearchViewModel.Distance = hotelSearch.DistanceSearch != null ? Convert.ToString(hotelSearch.DistanceSearch.MaximumDistance) : null;
            hotelSearchViewModel.SelectedMeasurementUnit = hotelSearch.DistanceSearch != null ? Convert.ToString(hotelSearch.DistanceSearch.Unit) : Convert.ToString(DistanceUnit.Kilometers);
            hotelSearchViewModel.PostalCode = hotelSearch.HotelAddress != null ? hotelSearch.HotelAddress.PostalCode : null;
            if (hotelSearch.HotelLocations != null) if(hotelSearch.HotelLocations.Any())
            {
                // Compares the first search location's string form with each description, ignoring
                // case. With no match, HotelSelected becomes null.
                HotelLocationModel hotelLocation = hotelSearchViewModel.HotelLocations.FirstOrDefault(x => string.Compare(x.Description, hotelSearch.HotelLocations.First().ToString(), StringComparison.InvariantCultureIgnoreCase) == 0);
                hotelSearchViewModel.HotelSelected = hotelLocation;
            }
            // The country is matched by ISO alpha-2 code, ignoring case. It is null without an
            // address or a country list.
            hotelSearchViewModel.SelectedCountry = hotelSearch.HotelAddress != null && hotelSearchViewModel.Countries != null ? hotelSearchViewModel.Countries.FirstOrDefault(x => string.Compare(x.IsoCodeAlpha2, hotelSearch.HotelAddress.CountryCode, StringComparison.InvariantCultureIgnoreCase) == 0) : null;
            // Only the first chain is shown.
            if (hotelSearch.Chains != null && hotelSearch.Chains.Any())
                hotelSearchViewModel.SelectedVendor = hotelSearch.Chains.First().Description;
            hotelSearchViewModel.StreetAddress = hotelSearch.HotelAddress != null ? hotelSearch.HotelAddress.Street : null;
        }
        /// <summary>
        /// Returns the same search object with dates filled in, or null when the segment number
        /// exceeds the booking file's segment count.
        /// </summary>
        static HotelSearch PopulateSearchObjectFromSegment(int segmentNo, HotelSearch hotelSearch)
        {
            BookingFile bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            if (segmentNo > bookingFile.Segments.Count)
            {
                return null;
            }
            else
            {
                // Only air segments are searched. Another segment type with this number leaves
                // airSegment null.
                AirSegment airSegment = bookingFile.AirSegments.Where(s => s.SegmentNumber == segmentNo).SingleOrDefault();
                if (airSegment != null && hotelSearch.CheckInDate == DateTime.MinValue)
                {
                    // Check-in is taken as the air segment's end time.
                    hotelSearch.CheckInDate = airSegment.EndDateTime;
                }

                if (hotelSearch.CheckOutDate == DateTime.MinValue)
                {
                    // With no air segment found, check-in stays MinValue and check-out becomes
                    // MinValue plus one day. PopulateReservationDetail then moves arrival to now
                    // and departure to now plus one day.
                    hotelSearch.CheckOutDate = hotelSearch.CheckInDate.AddDays(1);
                }
                return hotelSearch;
            }          
        }



        /// <summary>
        /// Copies frequent guest, property, rating, rate access code and rate category options.
        /// </summary>
        static void PopulateAddtionalSearchOptions(HotelSearchViewModel hotelSearchViewModel, HotelSearch hotelSearch)
        {
            // Only the first frequent guest identifier is used.
            if (hotelSearch.FrequentGuestIdentifiers != null && hotelSearch.FrequentGuestIdentifiers.Any())
            {
                hotelSearchViewModel.SelectedHotelChain = hotelSearch.FrequentGuestIdentifiers.First().Vendor.Description;
                hotelSearchViewModel.FrequentGuestNumber = hotelSearch.FrequentGuestIdentifiers.First().GuestNumber;
            }
            hotelSearchViewModel.PropertyNumber = hotelSearch.PropertyIdentifier;
            hotelSearchViewModel.PropertyName = hotelSearch.HotelNames == null || !hotelSearch.HotelNames.Any() ? null : hotelSearch.HotelNames.First();
            // A rating of zero counts as unset, so the view model keeps whatever rating it already
            // held.
            if (hotelSearch.NtmMaximumRating != 0)
            {
                hotelSearchViewModel.NtmMaximumRating = hotelSearch.NtmMaximumRating.ToString();
            }
            if (hotelSearch.NtmMinimumRating != 0)
            {
                hotelSearchViewModel.NtmMinimumRating = hotelSearch.NtmMinimumRating.ToString();
            }
            if (hotelSearch.AaaMaximumRating != 0)
            {
                hotelSearchViewModel.AaaMaximumRating = hotelSearch.AaaMaximumRating.ToString();
            }
            if (hotelSearch.AaaMinimumRating != 0)
            {
                hotelSearchViewModel.AaaMinimumRating = hotelSearch.AaaMinimumRating.ToString();
            }
            // Up to four rate access codes map by position. Missing positions are set to null,
            // clearing earlier values.
            hotelSearchViewModel.RateAccessCode1 = hotelSearch.MultiLevelRateAccessCodes == null || hotelSearch.MultiLevelRateAccessCodes.Count() < 1 ? null : hotelSearch.MultiLevelRateAccessCodes[0];
            hotelSearchViewModel.RateAccessCode2 = hotelSearch.MultiLevelRateAccessCodes == null || hotelSearch.MultiLevelRateAccessCodes.Count() < 2 ? null : hotelSearch.MultiLevelRateAccessCodes[1];

            hotelSearchViewModel.RateAccessCode3 = hotelSearch.MultiLevelRateAccessCodes == null || hotelSearch.MultiLevelRateAccessCodes.Count() < 3 ? null : hotelSearch.MultiLevelRateAccessCodes[2];

            hotelSearchViewModel.RateAccessCode4 = hotelSearch.MultiLevelRateAccessCodes == null || hotelSearch.MultiLevelRateAccessCodes.Count() < 4 ? null : hotelSearch.MultiLevelRateAccessCodes[3];

            // Runs only when both the view model's category list and the search's categories are
            // non-empty. Otherwise all three RateCategory values are left unchanged.
            if (hotelSearchViewModel.HotelRateCategoryList != null && hotelSearchViewModel.HotelRateCategoryList.Any() && hotelSearch.RateCategories != null && hotelSearch.RateCategories.Any())
            {
                List<string> rateCategoryList = new List<string>();
                foreach (string s in hotelSearch.RateCategories)
                {
                    // Each category is turned into the code used in HotelRateCategoryList.
                    rateCategoryList.Add(Converters.GetRateCategoryCode(s));
                }

                if (rateCategoryList != null && rateCategoryList.Any())
                {
                    // Up to three codes map by position to list entries. A code with no entry
                    // gives null, and codes beyond the third are ignored.
                    hotelSearchViewModel.RateCategory1 = rateCategoryList.Count >= 1 ? hotelSearchViewModel.HotelRateCategoryList.FirstOrDefault(x => x.Code == rateCategoryList[0]) : null;
                    hotelSearchViewModel.RateCategory2 = rateCategoryList.Count >= 2 ? hotelSearchViewModel.HotelRateCategoryList.FirstOrDefault(x => x.Code == rateCategoryList[1]) : null;
                    hotelSearchViewModel.RateCategory3 = rateCategoryList.Count >= 3 ? hotelSearchViewModel.HotelRateCategoryList.FirstOrDefault(x => x.Code == rateCategoryList[2]) : null;
                }
            }

        }
    }
}
