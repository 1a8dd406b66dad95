/*
 * Builds the filter button for the current terminal's contextual toolbar. AddFilterIcon first
 * removes an earlier ButtonFiltersView, then creates a new one. When the sibling terminal is in
 * fare shopping mode, it asks a plugin command for a modify-fare command and its button text. The
 * commands are loaded into the button's view model in an order set by whether the current terminal
 * is the top control, and the view is added at the end of the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Enumerators;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Helpers.Filters
{
    public class FiltersHelper
    {
        #region Constructor and initializations
        /// <summary>
        /// Initializes a new instance of the <see cref="FiltersHelper"/> class.
        /// </summary>
        public FiltersHelper()
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Adds the filter icon.
        /// </summary>
        /// <param name="showFilterCommand">The show filter command.</param>
        /// <param name="commandButtonText">The command button text.</param>
        /// <returns></returns>
        public static bool AddFilterIcon(ICommand showFilterCommand, string commandButtonText)
        {
            //Check if already set
            if (UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar != null &&
                UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar.Any(i => i is ButtonFiltersView))
            {
                // Only the first ButtonFiltersView found is removed, so each call replaces at most
                // one earlier filter button.
                UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar.Remove(
                    UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar.FirstOrDefault(i => i is ButtonFiltersView));
            }

            ButtonFiltersView buttonFiltersView = new ButtonFiltersView();
            // The view model comes from the view's DataContext. If that is not a
            // ButtonFiltersViewModel, no commands are loaded, but the button is still added to the
            // toolbar.
            ButtonFiltersViewModel buttonFilterViewModel = buttonFiltersView.DataContext as ButtonFiltersViewModel;

            buttonFiltersView.ToolTip = Properties.Resources.TOOLTIP_ICON_FILTER;

            ICommand modifyFareCommand = null;
            string modifyFareButtonText = string.Empty;

            // The modify-fare command is fetched only when a sibling terminal exists and is in
            // fare shopping mode, and the plugin is given that sibling as its terminal control.
            if (UIHelper.Instance.CurrentTEControl.Sibling != null
                && UIHelper.Instance.CurrentTEControl.Sibling.TerminalMode == Common.TerminalMode.FareShopping)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add(TerminalContextProperties.TERMINAL_CONTROL, UIHelper.Instance.CurrentTEControl.Sibling);
                Dictionary<string, object> returnValue = 
                    CoreHelper.Instance.InvokePluginCommand(SmartpointCommandIds.RETIRE_FARE_OPTIONS, parameters);
                // If the returned dictionary has no launch command, modifyFareCommand stays null
                // and only the filter command is loaded below.
                if (returnValue.ContainsKey(ReturnParameterIdNames.LaunchCommand))
                {
                    modifyFareCommand = (ICommand)returnValue[ReturnParameterIdNames.LaunchCommand];
                    modifyFareButtonText = returnValue[ReturnParameterIdNames.CommandForButton].ToString();
                }
            }

            if (buttonFilterViewModel != null)
            {
                if (modifyFareCommand == null)
                {
                    buttonFilterViewModel.LoadData(showFilterCommand, commandButtonText);
                }
                else
                {
                    // Load order sets the order of the entries. The top terminal lists the filter
                    // command and then modify fare, and any other terminal lists modify fare
                    // first.
                    if (UIHelper.Instance.CurrentTEControl.TEControlType
                                    == Controls.Enumerators.TEControlTypes.Top)
                    {
                        buttonFilterViewModel.LoadData(showFilterCommand, commandButtonText);
                        buttonFilterViewModel.LoadData(modifyFareCommand, modifyFareButtonText);
                    }
                    else
                    {
                        buttonFilterViewModel.LoadData(modifyFareCommand, modifyFareButtonText);
                        buttonFilterViewModel.LoadData(showFilterCommand, commandButtonText);
                    }
                }
            }

            // Inserting at index Count appends the button as the last toolbar item.
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar.Insert(
                        UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ContextualToolbar.Count, buttonFiltersView);

            // Every call that reaches this point returns true.
            return true;
        }
        #endregion
    }
}
