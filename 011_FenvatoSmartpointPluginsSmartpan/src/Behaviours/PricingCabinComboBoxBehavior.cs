/*
 * When the attached RadComboBox loses focus, the cabin class of its row's air leg is copied to
 * every leg in the parent grid's AirPricingTabViewModel list that shares that leg's search group.
 * The leg comes from the combo box's DataContext, and the list comes from the enclosing
 * RadGridView's DataContext. If either one is missing, the handler does nothing.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Behaviours
{
    /// <inheritdoc />
    public class PricingCabinComboBoxBehavior : System.Windows.Interactivity.Behavior<RadComboBox>
    {
        /// <inheritdoc />
        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += OnLostFocus;
        }

        /// <summary>
        /// Copies the selected cabin class to all legs of the same search group.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            var gridView = AssociatedObject.ParentOfType<RadGridView>();
            if (gridView != null)
            {
                var currentAirLeg = AssociatedObject.DataContext as IAirLegModel;
                var airPricingTabViewModel = gridView.DataContext as AirPricingTabViewModel;

                if (airPricingTabViewModel != null && currentAirLeg != null)
                {
                    // Grouping uses SearchGroup equality, so legs in other search groups keep
                    // their cabin class.
                    var lstAirLegs = airPricingTabViewModel.AirPricingParametersList.Where(a => a.SearchGroup.Equals(currentAirLeg.SearchGroup)).ToList();

                    if (lstAirLegs.Any())
                    {
                        // The value is read once before the loop, so every matching leg gets the
                        // same value even when the current leg is itself one of the legs being
                        // set. Unlike the account code, this value is copied without any empty
                        // check.
                        ClassOfService currentSelectedValue = currentAirLeg.SelectedClassServiceValue;
                        foreach (var airLegModel in lstAirLegs)
                        {
                            airLegModel.SelectedClassServiceValue = currentSelectedValue;
                        }
                    }
                }
            }
        }
    }
}
