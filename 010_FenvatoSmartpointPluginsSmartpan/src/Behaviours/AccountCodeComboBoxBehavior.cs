/*
 * When the attached RadComboBox loses focus, this behavior copies the account code chosen on its
 * air leg to every leg in the same search group. OnAttached and OnDetaching add and remove the
 * OnLostFocus handler. OnLostFocus finds the enclosing RadGridView and takes the
 * AirSearchTabViewModel from its DataContext. It takes the current IAirLegModel from the combo
 * box's own DataContext and filters the view model's leg list by SearchGroup. SetAccountCode then
 * writes the code into each of those legs and into their pricing modifiers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Behaviours
{
    /// <summary>
    /// Provides behaviour for the AccountCodeComboBoxBehavior
    /// </summary>
    public class AccountCodeComboBoxBehavior : Behavior<RadComboBox>
    {
        #region "Overridden method"
        protected override void OnAttached()
        {
            this.AssociatedObject.LostFocus += this.OnLostFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // Removing the handler stops a detached behavior from changing any more legs.
            this.AssociatedObject.LostFocus -= this.OnLostFocus;
        }

        #endregion

        #region "Private methods
        /// <summary>
        /// Raises the <see cref="E:LostFocus" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // The tab view model is the DataContext of the grid, while the combo box's own
            // DataContext is the leg for its row.
            var radHtmlDatePickerControl = this.AssociatedObject.ParentOfType<RadGridView>();

            if (radHtmlDatePickerControl != null && radHtmlDatePickerControl.DataContext != null)
            {
                List<IAirLegModel> airLegs = null;

                var currentAirLeg = this.AssociatedObject.DataContext as IAirLegModel;

                if (currentAirLeg != null)
                {
                    // If the grid's context is not an AirSearchTabViewModel, or it has no leg
                    // list, airLegs stays null and SetAccountCode does nothing.
                    if (radHtmlDatePickerControl.DataContext is AirSearchTabViewModel viewModel &&
                    viewModel.AirSearchParametersList != null)
                    {
                        var searchGroup = currentAirLeg.SearchGroup;
                        // Example: legs in groups 1, 1 and 2, with the current leg in group 1,
                        // give a two-item list that includes the current leg itself.
                        airLegs = viewModel.AirSearchParametersList.Where(a => a.SearchGroup.Equals(searchGroup)).ToList();
                    }

                    SetAccountCode(airLegs, currentAirLeg);
                }
            }
        }
        
        private static void SetAccountCode(List<IAirLegModel> airLegsInGroup, IAirLegModel currentAirLeg)
        {
            // A null or empty selected code is never copied, so clearing the code on one leg
            // leaves the other legs' codes as they were.
            if (airLegsInGroup != null && airLegsInGroup.Any() && currentAirLeg != null && !string.IsNullOrEmpty(currentAirLeg.SelectedAccountCode))
            {
                string accountCode = currentAirLeg.SelectedAccountCode;

                foreach (IAirLegModel airLeg in airLegsInGroup)
                {
                    airLeg.SelectedAccountCode = accountCode;
                    // The guard above rules out an empty code, so this always sets
                    // AccountCodeEnabled to true here.
                    airLeg.AirPricingModifiers.AccountCodeEnabled = accountCode != string.Empty;
                    airLeg.AirPricingModifiers.SelectedAccountCode = accountCode;
                }
            }
        }
        #endregion
    }
}
