/*
 * When the attached RadComboBox loses focus, the fare type of its row's air leg is copied to every
 * leg in the parent grid's AirPricingTabViewModel list that shares that leg's search group. The
 * leg is taken from the combo box's DataContext, and the list from the enclosing RadGridView's
 * DataContext. If the grid, the view model or the leg is missing, nothing changes.
 */
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Behaviours
{
    /// <inheritdoc />
    public class PricingFareTypeComboBoxBehavior : System.Windows.Interactivity.Behavior<RadComboBox>
    {
        /// <inheritdoc />
        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += OnLostFocus;
        }

        /// <summary>
        /// Copies the selected fare type to all legs of the same search group.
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
                    // Only legs whose SearchGroup equals the current leg's are changed. For
                    // example, with groups 1, 1 and 2, the two group-1 legs end up with the same
                    // fare type.
                    var lstAirLegs = airPricingTabViewModel.AirPricingParametersList.Where(a => a.SearchGroup.Equals(currentAirLeg.SearchGroup)).ToList();

                    if (lstAirLegs.Any())
                    {
                        // The fare type is captured before the loop, so the current leg's own
                        // entry in the group cannot change the value assigned to the legs after
                        // it.
                        FareType currentSelectedValue = currentAirLeg.FareType;
                        foreach (var airLegModel in lstAirLegs)
                        {
                            airLegModel.FareType = currentSelectedValue;
                        }
                    }
                }
            }
        }
    }
}
