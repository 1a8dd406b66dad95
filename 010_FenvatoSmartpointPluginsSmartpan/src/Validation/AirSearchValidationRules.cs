/*
 * Validates an air search form as a WPF binding-group rule before its values are accepted.
 * Validate takes the first item of the BindingGroup as the tab view model and checks its legs and
 * passengers in a fixed order. It checks that every leg has From and To, then the carrier choices,
 * then each leg's connection modifiers, then the passenger total and types. The first failing
 * check returns an invalid result carrying a resource message, and later checks do not run.
 */
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties;
using Fenvato.Smartpanel.Core.Helpers;
using System.Windows.Data;
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Validation
{
    public class AirSearchValidationRules : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            AirSearchTabViewModel source = null;
            if (value is BindingGroup bindingGroup)
            {
                if (bindingGroup.Items.Count > 0)
                {
                    // Only the first bound item is looked at; if it is not an
                    // AirSearchTabViewModel the cast yields null, every check is skipped and the
                    // result is valid.
                    source = bindingGroup.Items[0] as AirSearchTabViewModel;
                }

                if (source?.AirSearchParametersList != null)
                {
                    // Any single leg with an empty From or To fails the whole form, and this runs
                    // before the mode-specific checks.
                    if (source.AirSearchParametersList.Any(p => string.IsNullOrEmpty(p.From)) ||
                        source.AirSearchParametersList.Any(p => string.IsNullOrEmpty(p.To)))
                    {
                        return new ValidationResult(false, Resources.FROM_AND_TO_REQUIRED);
                    }

                    if (source.AirSearchParametersList != null && CommonHelper.IsApolloConnection() && source.CurrentSearchMode == AirSearchModes.AirAvailabilityMode)
                    {
                        // Fails only when every leg has more than one distinct carrier selected: a
                        // leg with AA and UA counts, while AA twice gives one distinct value and
                        // passes. With an empty leg list All is true, so this check returns the
                        // carrier error.
                        if (source.AirSearchParametersList.All(p =>
                            p.AirAvailabilityModifiers.SelectedCarrierValue != null
                            && p.AirAvailabilityModifiers.SelectedCarrierValue.Distinct().Count() > 1))
                        {
                            return new ValidationResult(false, Resources.SHOPPING_ERROR_INCLUDEEXCLUDECARRIERS);
                        }
                    }

                    foreach (var air in source.AirSearchParametersList)
                    {
                        // In shopping mode with time of day "ANY" (compared case-insensitively),
                        // either via location being filled rejects the form.
                        if (CommonHelper.IsApolloConnection() && source.CurrentSearchMode == AirSearchModes.AirShoppingMode && air.SelectedTimeOfDayValue.Equals("ANY", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!string.IsNullOrEmpty(air.AirAvailabilityModifiers.SingleViaLocation) || (!string.IsNullOrEmpty(air.AirAvailabilityModifiers.DoubleViaLocation)))
                            {
                                return new ValidationResult(false, Resources.AIRAVAILABILITY_ERROR_CONNECTION);
                            }
                        }
                        // With both Online and Interline off, Single or Double alone is rejected;
                        // Single is reported first when both are set.
                        if (air.AirAvailabilityModifiers.Interline == false && air.AirAvailabilityModifiers.Online == false)
                        {
                            if (air.AirAvailabilityModifiers.Single)
                            {
                                return new ValidationResult(false, Resources.ONLY_SINGLE_SELECTED_WARNING);
                            }

                            if (air.AirAvailabilityModifiers.Double)
                            {
                                return new ValidationResult(false, Resources.ONLY_DOUBLE_SELECTED_WARNING);
                            }
                        }

                        // With both Single and Double off, Interline or Online alone is rejected;
                        // Interline is reported first.
                        if (air.AirAvailabilityModifiers.Single == false && air.AirAvailabilityModifiers.Double == false)
                        {
                            if (air.AirAvailabilityModifiers.Interline)
                            {
                                return new ValidationResult(false, Resources.ONLY_INTERLINE_SELECTED_WARNING);
                            }

                            if (air.AirAvailabilityModifiers.Online)
                            {
                                return new ValidationResult(false, Resources.ONLY_ONLINE_SELECTED_WARNING);
                            }
                        }

                        // Catches the case where all six connection flags are off. Combinations
                        // such as Single plus Online pass both earlier checks and this one.
                        if (air.AirAvailabilityModifiers.Single == false && air.AirAvailabilityModifiers.Double == false
                            && air.AirAvailabilityModifiers.Online == false && air.AirAvailabilityModifiers.Interline == false
                            && air.AirAvailabilityModifiers.NoneStopDirectOnly == false && air.AirAvailabilityModifiers.StopDirectOnly == false)
                        {
                            return new ValidationResult(false, Resources.NO_CONNECTION_SELECTED_WARNING);
                        }
                    }

                    // Runs only after every leg passes. If the setting were 9, passenger counts of
                    // 5 and 5 sum to 10 and fail. The infant check runs only within the limit and
                    // fails when every row is "INF", which includes an empty passenger list.
                    if (source.PassengersSelectionViewModel.PassengerParametersList.Sum(p => p.NumPassengers) > Settings.Default.MaxPassengers)
                    {
                        return new ValidationResult(false, string.Format(Resources.MAXIMUM_NUMBER_OF_PASSENGER, Settings.Default.MaxPassengers));
                    }
                    else if (source.PassengersSelectionViewModel.PassengerParametersList.All(p => p.SelectedPassengerTypeValue == "INF"))
                    {
                        return new ValidationResult(false, Resources.INFANT_ALONE_MESSAGE);
                    }
                }
            }

            // Also reached when value is not a BindingGroup or the leg list is null.
            return new ValidationResult(true, "TRUE");
        }
    }
}
