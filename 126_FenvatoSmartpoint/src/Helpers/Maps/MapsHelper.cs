/*
 * Rebuilds the map button on the current terminal window's contextual toolbar. AddMapIcon removes
 * an existing ButtonMapView and creates a new one. When the sibling terminal is in fare-shopping
 * or hotel-availability mode, it asks the plugin layer for a second map command on that sibling's
 * behalf. The button's view model is then loaded with the caller's command alone, or with both
 * commands in an order set by whether the current terminal control is the Top one. Finally, the
 * button is appended at the end of the toolbar.
 */
namespace Fenvato.Smartpoint.Helpers.Maps
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls.Enumerators;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Properties;    

    public static class MapsHelper
    {

        public static bool AddMapIcon(ICommand showMapCommand, string commandButtonText, TerminalMode mode)
        {
            var toolbar = UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar;
            // Only the first ButtonMapView found is removed before the new one is added.
            if (toolbar != null && toolbar.Any(i => i is ButtonMapView))
            {
                var deletedOk = toolbar.Remove(
                    toolbar.FirstOrDefault(i => i is ButtonMapView));

            }

            var view = new ButtonMapView();
            var vm = view.DataContext as ButtonMapViewModel;
            view.ToolTip = Fenvato.Smartpoint.Properties.Resources.TOOLTIP_ICON_MAP;

            ////This section look for other controls in other Mode Panels. don't erase please

            ICommand sibblingMapAction = null;
            string sibblingText = string.Empty;
            TerminalMode siblingMode = TerminalMode.Unknown;

            // The sibling is passed to the plugin under PARAM_SIBBLING. A show-map command in the
            // returned dictionary becomes the second command, together with its MAP_TITLE text and
            // the FareShopping mode.
            if (UIHelper.Instance.CurrentTEControl.Sibling != null &&
                UIHelper.Instance.CurrentTEControl.Sibling.TerminalMode == TerminalMode.FareShopping)
            {
                var argument = new Dictionary<string, object>();
                argument.Add(Resources.PARAM_SIBBLING, UIHelper.Instance.CurrentTEControl.Sibling);
                var siblingMap = CoreHelper.Instance.InvokePluginCommand(Resources.CRYPTIC_PLUGIN_CALL, argument);

                if (siblingMap.ContainsKey(Resources.SHOW_MAP_COMMAND))
                {
                    sibblingMapAction = (ICommand)siblingMap[Resources.SHOW_MAP_COMMAND];
                    sibblingText = siblingMap[Resources.MAP_TITLE].ToString();
                    siblingMode = TerminalMode.FareShopping;
                }
            }

            // The same lookup for a hotel-availability sibling, through a different plugin call
            // and command key. Because the sibling's mode is compared against two different
            // values, at most one of the two blocks matches.
            if (UIHelper.Instance.CurrentTEControl.Sibling != null &&
                UIHelper.Instance.CurrentTEControl.Sibling.TerminalMode == TerminalMode.HotelAvailabity)
            {
                var argument = new Dictionary<string, object>();
                argument.Add(Resources.PARAM_SIBBLING, UIHelper.Instance.CurrentTEControl.Sibling);
                var siblingHotelMap = CoreHelper.Instance.InvokePluginCommand(Resources.SABRE_HOTEL_MAP_PLUGIN_CALL, argument);

                if (siblingHotelMap.ContainsKey(Resources.HOTEL_SHOW_MAP_COMMAND))
                {
                    sibblingMapAction = (ICommand)siblingHotelMap[Resources.HOTEL_SHOW_MAP_COMMAND];
                    sibblingText = siblingHotelMap[Resources.MAP_TITLE].ToString();
                    siblingMode = TerminalMode.HotelAvailabity;
                }
            }

            // If the view's DataContext is not a ButtonMapViewModel, no command is loaded, but the
            // button is still inserted.
            if (vm != null)
            {
                //// The sibling control doesn't exist.
                if (sibblingMapAction == null)
                {
                    vm.LoadData(showMapCommand, commandButtonText, mode);
                }
                else // Supporting two Map commands
                {
                    //// Determinates the priority for each Icon availability.
                    if (UIHelper.Instance.CurrentTEControl.TEControlType == TEControlTypes.Top)
                    {
                        vm.LoadData(showMapCommand, commandButtonText, mode);
                        vm.LoadData(sibblingMapAction, sibblingText, siblingMode);
                    }
                    else
                    {
                        vm.LoadData(sibblingMapAction, sibblingText, siblingMode);
                        vm.LoadData(showMapCommand, commandButtonText, mode);
                    }
                }
            }

            // Inserting at the toolbar's Count appends the button as the last item.
            toolbar.Insert(
                    UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar.Count, view);

            // The result is true whenever the method returns.
            return true;
        }
    }
}
