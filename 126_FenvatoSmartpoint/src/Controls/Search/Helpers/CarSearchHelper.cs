/*
 * Runs a car availability search from the car part of a FacilitiesSearchViewModel. It either hands
 * a search object to a plugin or sends the view model's cryptic entry to the current terminal
 * control. The plugin path also stores the cryptic text in that terminal's command history first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.CrypticConverter.Translation;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using System.Windows;

namespace Fenvato.Smartpoint.Controls.Search.Helpers
{
    public static class CarSearchHelper
    {
        /// <summary>
        /// Returns true once the plugin command has been invoked. Returns false when there is no
        /// car view model or GetCarSearch yields null, though in the second case the cryptic entry
        /// has already gone into history. The drop-off location is passed only when one is set.
        /// </summary>
        public static bool DoObjectCarSearchFunc(FacilitiesSearchViewModel viewModel)
        {
            if (viewModel != null)
            {
                Dictionary<string, object> pluginParameters = new Dictionary<string, object>();
                CarAvailabilitySearch carSearch = null;
                CarVendorLocation dropoffVendorLocation = null;
                CarSearchViewModel carSearchViewModel = viewModel.CarSearchViewModel;
                if (carSearchViewModel != null)
                {
                    string enteredCryptic = viewModel.CarSearchViewModel.BuildCarCrypticEntry();
                    UIHelper.Instance.CurrentTEControl.AddToCommandHistory(enteredCryptic, true);
                    carSearch = carSearchViewModel.GetCarSearch();
                    dropoffVendorLocation = carSearchViewModel.GetDropoffVendorLocation();

                    if (carSearch != null)
                    {
                        pluginParameters.Add(FSConstants.CAR_SEARCH_PROPERTY_NAME, carSearch);
                        if (dropoffVendorLocation != null)
                        {
                            pluginParameters.Add(FSConstants.DROPOFF_VENDOR_LOCATION_PROPERTY_NAME, dropoffVendorLocation);
                        }

                        Dictionary<string, object> pluginResults = CoreHelper.Instance.InvokePluginCommand(FSConstants.PLUGIN_INVOKE_CAR_AVAILABILITY_SEARCH, pluginParameters);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Labels the entry with the car search title while it is sent, then clears the label. Any
        /// exception from building or sending the entry is shown in an error message box, and the
        /// method returns false.
        /// </summary>
        public static bool DoCarSearchFunc(FacilitiesSearchViewModel viewModel)
        {
            if (viewModel != null)
            {
                try
                {
                    CarSearchViewModel carSearchViewModel = viewModel.CarSearchViewModel;
                    if (carSearchViewModel != null)
                    {
                        string entry = viewModel.CarSearchViewModel.BuildCarCrypticEntry();
                        UIHelper.Instance.CurrentTEControl.SourceUIForCrytpicEntry = Resources.CAR_AVAILABILITY_SEARCH_TITLE;
                        CoreHelper.Instance.SendHostCommand(entry, UIHelper.Instance.CurrentTEControl, true);
                        UIHelper.Instance.CurrentTEControl.SourceUIForCrytpicEntry = string.Empty;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
                }
            }
            return false;
        }

        /// <summary>
        /// Present only when the car key exists in general storage and holds true.
        /// </summary>
        public static bool IsCarAvailabilityPluginPresent()
        {
            ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
            return keys.Contains(FSConstants.CAR_PLUGIN_EXISTS_KEY) && (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(FSConstants.CAR_PLUGIN_EXISTS_KEY);
        }
    }
}
