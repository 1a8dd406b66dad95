/*
 * Keeps the account code the same across a search group. When the attached RadComboBox loses
 * focus, its row's air leg is found through the combo box's DataContext. Every leg in the parent
 * grid's AirPricingTabViewModel list that shares that leg's search group then gets the leg's
 * account code. The handler is hooked when the behavior attaches and unhooked when it detaches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Behaviours
{
    /// <inheritdoc />
    public class AccountCodeComboBoxBehavior : System.Windows.Interactivity.Behavior<RadComboBox>
    {
        /// <inheritdoc />
        protected override void OnAttached()
        {
            // The copy runs only when the user leaves the combo box, not on every selection
            // change.
            AssociatedObject.LostFocus += OnLostFocus;
        }

        /// <inheritdoc />
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.LostFocus -= OnLostFocus;
        }

        /// <summary>
        /// Copies the selected account code to all legs of the same search group.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // ParentOfType walks up the visual tree. If the combo box is not inside a RadGridView,
            // or the grid has no DataContext, nothing is copied.
            var gridView = AssociatedObject.ParentOfType<RadGridView>();
            if (gridView?.DataContext != null)
            {
                var currentAirLeg = AssociatedObject.DataContext as IAirLegModel;

                List<IAirLegModel> lstAirLegs = null;
                if (currentAirLeg != null)
                {
                    var airPricingTabViewModel = gridView.DataContext as AirPricingTabViewModel;
                    if (airPricingTabViewModel?.AirPricingParametersList != null)
                    {
                        // The filter matches by SearchGroup equality, so the current leg is also
                        // included when it is in the list. For example, with legs A, B and C in
                        // groups 1, 1 and 2, leaving A's box with code "X" sets "X" on A and B,
                        // while C keeps its own code.
                        lstAirLegs = airPricingTabViewModel.AirPricingParametersList.Where(a => a.SearchGroup.Equals(currentAirLeg.SearchGroup)).ToList();
                    }

                    if (lstAirLegs != null && lstAirLegs.Any())
                    {
                        var currentSelectedValue = currentAirLeg.SelectedAccountCode;

                        // Get the current selected account code value and use it to update all other segments
                        if (!string.IsNullOrEmpty(currentSelectedValue))
                        {
                            foreach (var airLegModel in lstAirLegs)
                            {
                                airLegModel.SelectedAccountCode = currentSelectedValue;
                                airLegModel.AirPricingModifiers.AccountCodeEnabled = currentSelectedValue != string.Empty;
                            }
                        }
                    }
                }
            }
        }
    }
}
