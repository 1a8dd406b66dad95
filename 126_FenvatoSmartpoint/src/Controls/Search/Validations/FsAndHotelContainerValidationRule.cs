/*
 * Validates a WPF BindingGroup that may hold an air availability view model, a hotel search view
 * model, or both, and returns the message of the first check that fails. Air checks come before
 * hotel checks. Within each group, the order of the ifs decides which message is shown when
 * several fields are wrong. Once every check passes, the rule also rewrites the hotel's NTM and
 * AAA rating fields in place, so validating changes the view model.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.Properties;
using CommonResources = Fenvato.Smartpoint.CommonLibrary.Properties.Resources;

namespace Fenvato.Smartpoint.Controls.Search.Validations
{
    public class FsAndHotelContainerValidationRule : ValidationRule
    {
        public FsAndHotelContainerValidationRule()
        {
        }

        /// <summary>
        /// A value that is not a BindingGroup, or one with no items, fails with the general
        /// container message. A group holding neither view model passes.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            BindingGroup bindingGroup = value as BindingGroup;
            if (bindingGroup != null
                && bindingGroup.Items != null
                && bindingGroup.Items.Count >= 1)
            {
                AirAvailabilityAndFsViewModel airAvailabilityAndFsViewModel = null;
                HotelSearchViewModel hotelSearchViewModel = null;
                if (bindingGroup.Items != null)
                {
                    // Scans the items for a view model of each type and stops once both are found.
                    foreach (var item in bindingGroup.Items)
                    {
                        if (item is AirAvailabilityAndFsViewModel)
                        {
                            airAvailabilityAndFsViewModel = item as AirAvailabilityAndFsViewModel;
                        }
                        if (item is HotelSearchViewModel)
                        {
                            hotelSearchViewModel = item as HotelSearchViewModel;
                        }
                        if (airAvailabilityAndFsViewModel != null && hotelSearchViewModel != null)
                        {
                            break;
                        }
                    }
                }
                if (airAvailabilityAndFsViewModel != null)
                {
                    // The origin is checked before the destination, so with both missing only the
                    // origin message is shown.
                    if (airAvailabilityAndFsViewModel.CityComboControlVmOrigin.SelectedCity == null)
                    {
                        return new ValidationResult(false, CommonResources.ORIGIN_REQUIRED_MESSAGE);
                    }
                    if (airAvailabilityAndFsViewModel.CityComboControlVMDestination.SelectedCity == null)
                    {
                        return new ValidationResult(false, CommonResources.DESTINATION_REQUIRED_MESSAGE);
                    }
                    // Origin and destination must differ, compared with == on the selected city
                    // objects.
                    if (airAvailabilityAndFsViewModel.CityComboControlVmOrigin.SelectedCity != null
                        && airAvailabilityAndFsViewModel.CityComboControlVMDestination.SelectedCity != null
                        && airAvailabilityAndFsViewModel.CityComboControlVmOrigin.SelectedCity == airAvailabilityAndFsViewModel.CityComboControlVMDestination.SelectedCity)
                    {
                        return new ValidationResult(false, Resources.SAME_ORIGIN_AND_DESTINATION_ERROR_MESSAGE);
                    }
                    // Only date parts are compared, so a departure later today passes and
                    // yesterday fails. The return date may equal the departure date and is checked
                    // only for round trips.
                    if (airAvailabilityAndFsViewModel.StartDate.Date < DateTime.Now.Date)
                    {
                        return new ValidationResult(false, Resources.INVALID_DEPARTURE_DATE_ERROR_MESSAGE);
                    }
                    if (!airAvailabilityAndFsViewModel.OneWayIsChecked)
                    {
                        if (airAvailabilityAndFsViewModel.EndDate.Date < airAvailabilityAndFsViewModel.StartDate.Date)
                        {
                            return new ValidationResult(false, Resources.INVALID_RETURN_DATE_ERROR_MESSAGE);
                        }
                    }
                }
                if (hotelSearchViewModel != null)
                {
                    // A street address with no state and no selected city needs both a typed city
                    // name and a country. The combined message is given when both are missing.
                    if (hotelSearchViewModel.CityComboControlVM.SelectedCity == null
                        && !string.IsNullOrEmpty(hotelSearchViewModel.StreetAddress)
                        && string.IsNullOrEmpty(hotelSearchViewModel.State))
                    {
                        if (string.IsNullOrEmpty(hotelSearchViewModel.CityName) && hotelSearchViewModel.SelectedCountry == null)
                        {
                            return new ValidationResult(false, Resources.RequiredCityNameAndCountry);
                        }
                        if (string.IsNullOrEmpty(hotelSearchViewModel.CityName))
                        {
                            return new ValidationResult(false, Resources.RequiredCityName);
                        }
                        if (hotelSearchViewModel.SelectedCountry == null)
                        {
                            return new ValidationResult(false, Resources.RequiredCountry);
                        }
                    }
                    // Once a state is given, street address, city name and country are all
                    // required.
                    if (!string.IsNullOrEmpty(hotelSearchViewModel.State)
                        && ((string.IsNullOrEmpty(hotelSearchViewModel.CityName) 
                        || string.IsNullOrEmpty(hotelSearchViewModel.StreetAddress)) 
                        || hotelSearchViewModel.SelectedCountry == null))
                    {
                        return new ValidationResult(false, Resources.RequiredAddressCityNameAndCountry);
                    }
                    // Without a selected city, a postal code is the only other accepted location.
                    if (hotelSearchViewModel.CityComboControlVM.SelectedCity == null
                        && string.IsNullOrEmpty(hotelSearchViewModel.PostalCode))
                    {
                        return new ValidationResult(false, Resources.REQUIRED_CITY_HOTEL);
                    }
                    
                    // Check-in may be today; check-out may equal check-in but not come before it.
                    if (hotelSearchViewModel.ArrivalDate.Date < DateTime.Now.Date)
                    {
                        return new ValidationResult(false, Resources.INVALID_CHECK_IN_DATE_ERROR_MESSAGE);
                    }
                    if (hotelSearchViewModel.DepartureDate.Date < hotelSearchViewModel.ArrivalDate.Date)
                    {
                        return new ValidationResult(false, Resources.INVALID_CHECK_OUT_DATE_ERROR_MESSAGE);
                    }
                    // A postal code is accepted only with a country selected.
                    if (!string.IsNullOrEmpty(hotelSearchViewModel.PostalCode))
                    {
                        if (hotelSearchViewModel.SelectedCountry == null)
                        {
                            return new ValidationResult(false, Resources.INVALID_POSTAL_CODE_ERROR_MESSAGE);
                        }
                    }
                    // Hotel chain and frequent guest number must be given together or both left
                    // empty.
                    if ((!string.IsNullOrEmpty(hotelSearchViewModel.SelectedHotelChain)
                        && (string.IsNullOrEmpty(hotelSearchViewModel.FrequentGuestNumber)))
                        || (string.IsNullOrEmpty(hotelSearchViewModel.SelectedHotelChain)
                        && (!string.IsNullOrEmpty(hotelSearchViewModel.FrequentGuestNumber))))
                    {
                        return new ValidationResult(false, Resources.REQUIRED_HOTEL_LOYALITY_WITH_LOYALITY_NUMBER);
                    }

                    // Normalises the NTM rating range. An inverted pair is swapped (min 4, max 2
                    // becomes min 2, max 4), and an equal pair keeps only the minimum (3 and 3
                    // become 3 and empty). A lone maximum moves into the minimum, while a lone
                    // minimum is left unchanged. Both values must be numeric text, as
                    // Convert.ToInt16 throws FormatException otherwise.
                    if (!string.IsNullOrEmpty(hotelSearchViewModel.NtmMinimumRating) && !string.IsNullOrEmpty(hotelSearchViewModel.NtmMaximumRating))
                    {
                        if (Convert.ToInt16(hotelSearchViewModel.NtmMinimumRating) > Convert.ToInt16(hotelSearchViewModel.NtmMaximumRating))
                        {
                            string temp = hotelSearchViewModel.NtmMinimumRating;
                            hotelSearchViewModel.NtmMinimumRating = hotelSearchViewModel.NtmMaximumRating;
                            hotelSearchViewModel.NtmMaximumRating = temp;
                        }
                        if (Convert.ToInt16(hotelSearchViewModel.NtmMinimumRating) == Convert.ToInt16(hotelSearchViewModel.NtmMaximumRating))
                        {
                            hotelSearchViewModel.NtmMinimumRating = hotelSearchViewModel.NtmMaximumRating;
                            hotelSearchViewModel.NtmMaximumRating = string.Empty;
                        }
                    }
                    else if (!string.IsNullOrEmpty(hotelSearchViewModel.NtmMaximumRating))
                    {
                        hotelSearchViewModel.NtmMinimumRating = hotelSearchViewModel.NtmMaximumRating;
                        hotelSearchViewModel.NtmMaximumRating = string.Empty;

                    }

                    // The AAA ratings follow the NTM steps: swap when inverted, clear the maximum
                    // when equal, and move a lone maximum into the minimum.
                    if (!string.IsNullOrEmpty(hotelSearchViewModel.AaaMinimumRating) && !string.IsNullOrEmpty(hotelSearchViewModel.AaaMaximumRating))
                    {
                        if (Convert.ToInt16(hotelSearchViewModel.AaaMinimumRating) > Convert.ToInt16(hotelSearchViewModel.AaaMaximumRating))
                        {
                            string temp = hotelSearchViewModel.AaaMinimumRating;
                            hotelSearchViewModel.AaaMinimumRating = hotelSearchViewModel.AaaMaximumRating;
                            hotelSearchViewModel.AaaMaximumRating = temp;
                        }
                        if (Convert.ToInt16(hotelSearchViewModel.AaaMinimumRating) == Convert.ToInt16(hotelSearchViewModel.AaaMaximumRating))
                        {
                            // Only the maximum is cleared here, since the minimum already holds
                            // the same value.
                            hotelSearchViewModel.AaaMaximumRating = string.Empty;
                        }
                    }
                    else if (!string.IsNullOrEmpty(hotelSearchViewModel.AaaMaximumRating))
                    {
                        hotelSearchViewModel.AaaMinimumRating = hotelSearchViewModel.AaaMaximumRating;
                        hotelSearchViewModel.AaaMaximumRating = string.Empty;

                    }
                }
                // Reached only when no check failed, after the rating fields have been normalised.
                return ValidationResult.ValidResult;
            }
            else
            {
                return new ValidationResult(false, Resources.AIR_AVAILABILITY_AND_FS_VALIDATION_RULE_ERROR_MESSAGE);
            }
        }
    }
}
