/*
 * When the attached RadComboBox loses focus, this behavior copies the fare type of its air leg to
 * every leg that shares that leg's SearchGroup. OnLostFocus gets the AirSearchTabViewModel from
 * the DataContext of the enclosing RadGridView. It reads the current leg from the combo box's own
 * DataContext. It then overwrites FareType on each matching leg, including the current one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Behaviours
{
    /// <summary>
    /// Provides behaviour for the SearchFareTypeComboBoxBehavior
    /// </summary>
    public class SearchFareTypeComboBoxBehavior : Behavior<RadComboBox>
    {
        #region "Overridden method"
        protected override void OnAttached()
        {
            // The handler is added in OnAttached and removed in OnDetaching, so it runs only while
            // the behavior is attached.
            this.AssociatedObject.LostFocus += this.OnLostFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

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
            var radHtmlDatePickerControl = this.AssociatedObject.ParentOfType<RadGridView>();

            if (radHtmlDatePickerControl != null)
            {
                // Nothing changes unless the grid's context is an AirSearchTabViewModel and the
                // combo box's context is an IAirLegModel.
                if (radHtmlDatePickerControl.DataContext is AirSearchTabViewModel viewModel)
                {
                    var currentAirLeg = this.AssociatedObject.DataContext as IAirLegModel;

                    if (currentAirLeg != null)
                    {
                        var searchGroup = currentAirLeg.SearchGroup;
                        // Example: legs in groups A, A and B, with the current leg in group A,
                        // select two legs, one of which is the current leg.
                        List<IAirLegModel> airLegs = viewModel.AirSearchParametersList.Where(a => a.SearchGroup.Equals(searchGroup)).ToList();

                        if (airLegs.Any())
                        {
                            // Unlike the account code, any value is copied here, including the
                            // enum's default.
                            FareType fareType = currentAirLeg.FareType;

                            foreach (IAirLegModel airLeg in airLegs)
                            {
                                airLeg.FareType = fareType;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
