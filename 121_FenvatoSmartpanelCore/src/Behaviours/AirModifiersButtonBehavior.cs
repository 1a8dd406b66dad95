/*
 * Switches a button's style to show whether the air leg in its DataContext has any air modifier
 * that differs from a freshly built default. The behaviour watches DataContext changes on the
 * button. When a new IAirLegModel arrives, it subscribes to that leg's PropertyChanged, keeps it
 * in currentAirLeg and reevaluates. Later notifications for AirAvailabilityModifiers or
 * AirPricingModifiers run the same check. The check compares fields one by one against new
 * AirAvailabilityModifiersModel and AirPricingModifiersModel instances, then picks one of two
 * styles from a resource dictionary that each behaviour instance loads once.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Models.Air;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class AirModifiersButtonBehavior : Behavior<Button>
    {
        #region Fields

        /// <summary>
        /// Filled in the constructor and read on every restyle; CheckAirModifiersChanges looks up
        /// both button styles in it by key.
        /// </summary>
        private readonly ResourceDictionary smartPanelPlusResourceDictionary;
        /// <summary>
        /// The leg compared against the defaults. It is assigned only when the new DataContext is
        /// an IAirLegModel, so a DataContext of any other type leaves the previous leg here and the
        /// style unchanged.
        /// </summary>
        private IAirLegModel currentAirLeg;

        #endregion Fields

        #region Constructors

        public AirModifiersButtonBehavior()
        {
            // Setting Source loads the dictionary at once, so each behaviour instance parses its
            // own copy of the styles when it is constructed, and a resource that cannot be loaded
            // makes the constructor throw.
            smartPanelPlusResourceDictionary = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/0098.00.Smartpanel.Core;component/Styles/PrimaryStyle.xaml", System.UriKind.Absolute) };
        }

        #endregion Constructors

        #region Methods

        protected override void OnAttached()
        {
            // Only DataContextChanged is watched at attach time; the leg's own PropertyChanged
            // subscription is made later, once a leg arrives as DataContext.
            AssociatedObject.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // A new delegate over the same instance method compares equal to the one added in
            // OnAttached, so this removal matches that subscription.
            AssociatedObject.DataContextChanged -= new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Guard that lets only DataContext changes reach the leg handling.
            if (e.Property.Equals(FrameworkElement.DataContextProperty))
            {
                var currentAirLeg = e.NewValue as IAirLegModel;
                if (currentAirLeg != null)
                {
                    currentAirLeg.PropertyChanged +=  new PropertyChangedEventHandler(OnPropertyChanged);
                    this.currentAirLeg = currentAirLeg;
                    // Checking right after storing the leg sets the correct style as soon as the
                    // leg is bound, without waiting for a modifier to change.
                    CheckAirModifiersChanges();
                }

                var oldAirLeg = e.OldValue as IAirLegModel;
                if (oldAirLeg != null)
                {
                    // Releasing the previous leg stops its later modifier changes from restyling
                    // this button.
                    oldAirLeg.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only notifications under these two exact names trigger a check; changes to any other
            // leg property leave the style as it is.
            if (e.PropertyName.Equals("AirAvailabilityModifiers") || e.PropertyName.Equals("AirPricingModifiers"))
            {
                CheckAirModifiersChanges();
            }
        }

        private void CheckAirModifiersChanges()
        {
            // Without an attached button there is nothing to style, so the comparison is skipped.
            if (AssociatedObject == null)
            {
                return;
            }
            // Example: if only TaxExempt differs from its default, HaveAirModifiersChanged returns
            // true and the button gets SettingsModifiedImageButtonStyle; when every compared
            // member matches, it gets SettingsImageButtonStyle.
            bool changed = HaveAirModifiersChanged();
            AssociatedObject.Style = changed ? (Style)smartPanelPlusResourceDictionary["SettingsModifiedImageButtonStyle"] : (Style)smartPanelPlusResourceDictionary["SettingsImageButtonStyle"];
        }

        /// <summary>
        /// Reads the current leg's two modifier objects and compares each listed member with the
        /// value in a newly constructed default model, returning true at the first difference.
        /// Members not listed here never affect the result. Needs currentAirLeg to be set, which
        /// holds because CheckAirModifiersChanges is only called after a leg has been stored.
        /// </summary>
        private bool HaveAirModifiersChanged()
        {
            var currentAirPricingModifiers = currentAirLeg.AirPricingModifiers;
            var currentAirAvailabilityModifiers = currentAirLeg.AirAvailabilityModifiers;

            // Fresh default instances are built on every call, so whatever their constructors
            // assign is the baseline.
            var defaultAirPricingModifiers = new AirPricingModifiersModel();
            var defaultAirAvailabilityModifiers = new AirAvailabilityModifiersModel();

            // Availability modifiers are checked first. Each comparison calls Equals on the
            // current value, so value types and strings compare by value, and other types use
            // their own Equals.
            if (!currentAirAvailabilityModifiers.Double.Equals(defaultAirAvailabilityModifiers.Double)) { return true; }
            if (!currentAirAvailabilityModifiers.Interline.Equals(defaultAirAvailabilityModifiers.Interline)) { return true; }
            if (!currentAirAvailabilityModifiers.MultipleAirportConnections.Equals(defaultAirAvailabilityModifiers.MultipleAirportConnections)) { return true; }
            if (!currentAirAvailabilityModifiers.RemoveMultipleAirportConnections.Equals(defaultAirAvailabilityModifiers.RemoveMultipleAirportConnections)) { return true; }
            if (!currentAirAvailabilityModifiers.NoneStopDirectOnly.Equals(defaultAirAvailabilityModifiers.NoneStopDirectOnly)) { return true; }
            if (!currentAirAvailabilityModifiers.Online.Equals(defaultAirAvailabilityModifiers.Online)) { return true; }
            if (!currentAirAvailabilityModifiers.ReduceFlightTimesCheck.Equals(defaultAirAvailabilityModifiers.ReduceFlightTimesCheck)) { return true; }
            if (!currentAirAvailabilityModifiers.ReduceOvernightsCheck.Equals(defaultAirAvailabilityModifiers.ReduceOvernightsCheck)) { return true; }
            if (!currentAirAvailabilityModifiers.Single.Equals(defaultAirAvailabilityModifiers.Single)) { return true; }
            if (!currentAirAvailabilityModifiers.StopDirectOnly.Equals(defaultAirAvailabilityModifiers.StopDirectOnly)) { return true; }
            if (!currentAirAvailabilityModifiers.CarrierIncludeExclude.Equals(defaultAirAvailabilityModifiers.CarrierIncludeExclude)) { return true; }
            if (!currentAirAvailabilityModifiers.DoubleViaLocation.Equals(defaultAirAvailabilityModifiers.DoubleViaLocation)) { return true; }
            if (!currentAirAvailabilityModifiers.ReduceFlightTimesText.Equals(defaultAirAvailabilityModifiers.ReduceFlightTimesText)) { return true; }
            if (!currentAirAvailabilityModifiers.ReduceOvernightsText.Equals(defaultAirAvailabilityModifiers.ReduceOvernightsText)) { return true; }
            if (!currentAirAvailabilityModifiers.SelectedCarrierValue.Equals(defaultAirAvailabilityModifiers.SelectedCarrierValue)) { return true; }
            if (!currentAirAvailabilityModifiers.SingleViaLocation.Equals(defaultAirAvailabilityModifiers.SingleViaLocation)) { return true; }
            if (!currentAirAvailabilityModifiers.TimeWindow.Equals(defaultAirAvailabilityModifiers.TimeWindow)) { return true; }
            if (!currentAirAvailabilityModifiers.AirAvailabilityBooingCode.Equals(defaultAirAvailabilityModifiers.AirAvailabilityBooingCode)) { return true; }

            // Pricing modifiers are compared next, again stopping at the first difference.
            if (!currentAirPricingModifiers.AccountCodeOnly.Equals(defaultAirPricingModifiers.AccountCodeOnly)) { return true; }
            if (!currentAirPricingModifiers.AgencyPrivateOnly.Equals(defaultAirPricingModifiers.AgencyPrivateOnly)) { return true; }
            if (!currentAirPricingModifiers.AirlinePrivateOnly.Equals(defaultAirPricingModifiers.AirlinePrivateOnly)) { return true; }
            if (!currentAirPricingModifiers.CabinDowngrade.Equals(defaultAirPricingModifiers.CabinDowngrade)) { return true; }
            if (!currentAirPricingModifiers.NoAdvancedPurchase.Equals(defaultAirPricingModifiers.NoAdvancedPurchase)) { return true; }
            if (!currentAirPricingModifiers.NoMaximumStay.Equals(defaultAirPricingModifiers.NoMaximumStay)) { return true; }
            if (!currentAirPricingModifiers.NoMinimumStay.Equals(defaultAirPricingModifiers.NoMinimumStay)) { return true; }
            if (!currentAirPricingModifiers.NoRestrictions.Equals(defaultAirPricingModifiers.NoRestrictions)) { return true; }
            if (!currentAirPricingModifiers.PenaltyTolerance.Equals(defaultAirPricingModifiers.PenaltyTolerance)) { return true; }
            if (!currentAirPricingModifiers.PrivateFieldsEnabled.Equals(defaultAirPricingModifiers.PrivateFieldsEnabled)) { return true; }
            if (!currentAirPricingModifiers.TaxExempt.Equals(defaultAirPricingModifiers.TaxExempt)) { return true; }
            if (!currentAirPricingModifiers.DiscountCodeAmount.Equals(defaultAirPricingModifiers.DiscountCodeAmount)) { return true; }

            // The selected discount code is compared through four of its members instead of as one
            // object, so two distinct instances with equal IsPercentage, Description,
            // ValidationRegEx and Value count as unchanged.
            if (!currentAirPricingModifiers.SelectedDiscountCode.IsPercentage.Equals(defaultAirPricingModifiers.SelectedDiscountCode.IsPercentage)) { return true; }
            if (!currentAirPricingModifiers.SelectedDiscountCode.Description.Equals(defaultAirPricingModifiers.SelectedDiscountCode.Description)) { return true; }
            if (!currentAirPricingModifiers.SelectedDiscountCode.ValidationRegEx.Equals(defaultAirPricingModifiers.SelectedDiscountCode.ValidationRegEx)) { return true; }
            if (!currentAirPricingModifiers.SelectedDiscountCode.Value.Equals(defaultAirPricingModifiers.SelectedDiscountCode.Value)) { return true; }

            if (!currentAirPricingModifiers.SelectedPenaltyTolerance.Equals(defaultAirPricingModifiers.SelectedPenaltyTolerance)) { return true; }
            if (!currentAirPricingModifiers.ChannelId.Equals(defaultAirPricingModifiers.ChannelId)) { return true; }
            if (!currentAirPricingModifiers.Currency.Equals(defaultAirPricingModifiers.Currency)) { return true; }
            if (!currentAirPricingModifiers.ExcludeFeesAll.Equals(defaultAirPricingModifiers.ExcludeFeesAll)) { return true; }
            if (!currentAirPricingModifiers.ExcludePaymentFees.Equals(defaultAirPricingModifiers.ExcludePaymentFees)) { return true; }
            if (!currentAirPricingModifiers.ExcludeTicketingFees.Equals(defaultAirPricingModifiers.ExcludeTicketingFees)) { return true; }
            if (!currentAirPricingModifiers.SelectedAccountCode.Equals(defaultAirPricingModifiers.SelectedAccountCode)) { return true; }
            if (!currentAirPricingModifiers.SelectedDirectPaymentCarrierAccountCode.Equals(defaultAirPricingModifiers.SelectedDirectPaymentCarrierAccountCode)) { return true; }
            if (!currentAirPricingModifiers.SelectedDirectPaymentCarrierCode.Equals(defaultAirPricingModifiers.SelectedDirectPaymentCarrierCode)) { return true; }
            if (!currentAirPricingModifiers.SelectedDirectPaymentCarrierPromoCode.Equals(defaultAirPricingModifiers.SelectedDirectPaymentCarrierPromoCode)) { return true; }
            if (!currentAirPricingModifiers.SelectedDirectPaymentCarrierForPromoCode.Equals(defaultAirPricingModifiers.SelectedDirectPaymentCarrierForPromoCode)) { return true; }
            if (!currentAirPricingModifiers.ExcludeEconomyFares.Equals(defaultAirPricingModifiers.ExcludeEconomyFares)) { return true; }
            // Reached only when every compared member equals its default.
            return false;
        }
        #endregion Methods
    }
}
