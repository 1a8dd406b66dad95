/*
 * Shows a sort selector, source filter checkboxes and a map icon above shopping results, and turns
 * the user's choices into parameter dictionaries for the ShoppingScreen commands. The caller sets
 * the four search flags and then calls LoadFilters again to shape the panel, because the
 * constructor runs it while every flag is still false. Sort changes go to ShoppingScreen.Order and
 * checkbox clicks go to ShoppingScreen.Filter. Both send the current state of the filter
 * checkboxes, so the results screen always gets the full set of options.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Fenvato.Smartpoint.Helpers;

    using Fenvato.Smartpoint.Common;

    /// <summary>
    /// Interaction logic for ShoppingOptionFilter.xaml
    /// </summary>
    public partial class ShoppingOptionFilter : UserControl
    {
        /// <summary>
        /// At construction every flag is false, so LoadFilters removes the ground time sort item
        /// and collapses the filter panel until the caller sets the flags and calls it again.
        /// </summary>
        public ShoppingOptionFilter()
            {
                this.InitializeComponent();
                this.LoadFilters();
                this.LoadButtonMaps();
            }

        public bool IsGroundTimeSearch { get; set; }

        public bool IsElsavanSearch { get; set; }

        public bool IsLCCSearch { get; set; }

        public bool IsRailwaySearch { get; set; }

        /// <summary>
        /// The map icon stays visible only when the host's general storage holds the key checked
        /// here. Otherwise it is collapsed, so its click handler cannot be reached.
        /// </summary>
        private void LoadButtonMaps()
            {
                    if (!App.HostContainer.GetAllKeysFromGeneralStorage().Contains("IsMapsFocalpointShoppingPluginPressent"))
                        {
                            this.MapImage.Visibility = System.Windows.Visibility.Collapsed;
                        }
            }

        /// <summary>
        /// This can be called many times. The Contains checks add or remove the ground time sort
        /// item only when needed, so repeated calls never duplicate it.
        /// </summary>
        public void LoadFilters()
            {
                    if (!IsGroundTimeSearch)
                        {
                            if (this.OrdenationCombo.Items.Contains(this.GroundTimeItem))
                                {
                                    this.OrdenationCombo.Items.Remove(this.GroundTimeItem);
                                }
                        }

                            else if (!this.OrdenationCombo.Items.Contains(this.GroundTimeItem))
                                {
                                    this.OrdenationCombo.Items.Add(this.GroundTimeItem);
                                }

                    // The panel is hidden and the method returns early when the plugin check fails
                    // or fewer than two sources were searched. In that case the checkbox states
                    // are left as they were.
                    if (!Common.IsLccUapiPluginPresent())
                        {
                            this.FilterPanel.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }

                    if (!this.ThereAreMoreThanOneSource())
                        {
                            this.FilterPanel.Visibility = System.Windows.Visibility.Collapsed;
                            return;
                        }
                    else
                        {
                            this.FilterPanel.Visibility = System.Windows.Visibility.Visible;
                        }

                    // Each source checkbox can be used only for a source that was actually
                    // searched. The Elsavan and LCC boxes also start checked to match, while the
                    // railway box only has its enabled state set.
                    this.ElsavanFilter.IsEnabled = this.IsElsavanSearch;
                    this.ElsavanFilter.IsChecked = this.IsElsavanSearch;

                    this.LccFilter.IsEnabled = this.IsLCCSearch;
                    this.LccFilter.IsChecked = this.IsLCCSearch;

                    this.RailwayFilter.IsEnabled = this.IsRailwaySearch;
            }

        /// <summary>
        /// Counts the searched sources. For example, Elsavan and LCC both set gives 2, which
        /// returns true; only Railway set gives 1, which returns false.
        /// </summary>
        private bool ThereAreMoreThanOneSource()
            {
                int sources = 0;

                if(this.IsElsavanSearch)
                    sources++;

                if(this.IsLCCSearch)
                    sources++;

                if(this.IsRailwaySearch)
                    sources++;

                return sources > 1;

            }

        /// <summary>
        /// OrderBy is the trimmed content of the newly selected item. The null checks cover a
        /// selection event raised during InitializeComponent, before the checkbox fields are
        /// assigned; in that case both filters are sent as false.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                var parameters = new Dictionary<string, object>();

                    parameters.Add("OrderBy", ((ComboBoxItem)e.AddedItems[0]).Content.ToString().Trim());

                    if (LccFilter != null)
                        {
                            parameters.Add("FilterByACH", LccFilter.IsChecked.Value);
                        }

                            else
                                {
                                    parameters.Add("FilterByACH", false);
                                }

                    if (RailwayFilter != null)
                        {
                            parameters.Add("FilterByRCH", RailwayFilter.IsChecked.Value);
                        }

                            else
                                {
                                    parameters.Add("FilterByRCH", false);
                                }

                    ShoppingScreen.Order.Execute(parameters, this);

                    //This line need to be placed since this plugin have two kind of dependencies, and the screen will not be able to recieve the
                    //the command SHOPPING_COMMAND_HANDLED by G1, cos this class handdle the command before.
                    FocalpointShopping.SendShoppingCommandHandledEvent();
            }

        /// <summary>
        /// Runs on any checkbox click. It sends the current sort together with all three checkbox
        /// states, and the Elsavan box is sent under the FilterByG1 key. IsChecked.Value needs each
        /// box to have a definite checked state.
        /// </summary>
        private void Filter_Click(object sender, RoutedEventArgs e)
            {
                    var parameters = new Dictionary<string, object>();

                    // The Elsavan filter is sent only on a checkbox click; a sort change does not
                    // include it.
                    parameters.Add("OrderBy", this.OrdenationCombo.SelectedValue.ToString().Trim());
                    parameters.Add("FilterByG1", this.ElsavanFilter.IsChecked.Value);
                    parameters.Add("FilterByACH", this.LccFilter.IsChecked.Value);
                    parameters.Add("FilterByRCH", this.RailwayFilter.IsChecked.Value);

                    ShoppingScreen.Filter.Execute(parameters, this);
            }

        /// <summary>
        /// Asks the shopping screen to show maps; no parameter is passed.
        /// </summary>
        private void MapImage_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                ShoppingScreen.ShowMaps.Execute(null, this);
            }
    }
}
