/*
 * Sends hotel availability searches from a hotel search view model to a terminal control. The
 * search goes either as a host command built from cryptic text or as a search object passed to a
 * plugin command. DoHotelSearchFunc is the search callback that runs the host-command path on the
 * current terminal, and IsHotelAvailabilityPluginPresent reads a flag from general storage. The
 * search methods show exceptions in a message box instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.Helpers.Core;
using System.Windows;
using Fenvato.Smartpoint.Helpers.UI;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Controls.Search.Helpers
{
	/// <summary>
	/// Helper class for handling hotel availability search
	/// </summary>
	public static class HotelSearchHelper
	{
		/// <summary>
		/// Implements the Custom Search Function property. Can be used to override the default search implementation.
		/// </summary>
		/// <param name="viewModel"></param>
		/// <returns></returns>
		public static bool DoHotelSearchFunc(FacilitiesSearchViewModel viewModel)
		{
            try
            {
                // A null view model gives false without touching any terminal.
                return viewModel != null ? HotelSearch(viewModel.HotelSearchViewModel, UIHelper.Instance.CurrentTEControl) : false;
			}
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
                return true;
            }
		}

		/// <summary>
		/// Checks if the plugin is present
		/// </summary>
		/// <returns></returns>
		public static bool IsHotelAvailabilityPluginPresent()
		{
			ReadOnlyCollection<object> keys = CoreHelper.Instance.GetAllKeysFromGeneralStorage();
			// This is true only when the key exists and its stored value unboxes to true; a stored
			// value that is not a bool makes the cast throw.
			return keys.Contains(CommandPluginConstants.IsHotelAvailabilityPluginPresent) &&
				(bool)CoreHelper.Instance.GetObjectFromGeneralStorage(CommandPluginConstants.IsHotelAvailabilityPluginPresent);
		}

		/// <summary>
		/// Returns false for a null view model, a null search object or a null plugin result.
		/// Otherwise it returns true, unless the result carries a non-null ByPassSearch flag, which
		/// is returned negated: ByPassSearch true gives false.
		/// </summary>
		internal static bool ObjectHotelSearch(HotelSearchViewModel hotelViewModel, TEControl terminal)
		{
            try
            {
                if (hotelViewModel != null)
                {
                    // Get input information for hotel avail search.
                    var paramters = new Dictionary<string, object>();
                    HotelSearch search = hotelViewModel.GetHotelSearch();
                    string commandString = hotelViewModel.BuildHotelCrypticEntry();
                    // The entry is added to the command history and the terminal is shown before
                    // the search object is checked, so both happen even when no plugin call
                    // follows.
                    terminal.AddToCommandHistory(commandString, true);
                    UIHelper.Instance.EnsureTEControlIsVisible(terminal);

                    if (search != null)
                    {
                        paramters.Add(CommandPluginConstants.TEControl, terminal);
                        paramters.Add(CommandPluginConstants.HotelSearch, search);
                        var returnData = CoreHelper.Instance.InvokePluginCommand(CommandPluginConstants.HotelAvailCommand, paramters, null);
                        if (returnData != null)
                        {
                            if (returnData.ContainsKey(CommandPluginConstants.ByPassSearch) &&
                                returnData[CommandPluginConstants.ByPassSearch] != null)
                            {
                                return !(bool)returnData[CommandPluginConstants.ByPassSearch];
                            }

                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {

                UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
                return false;
            }
		}

		internal static bool HotelSearch(HotelSearchViewModel hotelViewModel, TEControl terminal)
		{
            try
            {
                if (hotelViewModel != null)
                {
                    var commandString = hotelViewModel.BuildHotelCrypticEntry();
                    // The hotel title is filled in only when the caller left the field empty, so a
                    // title set by a combined search is kept.
                    if (string.IsNullOrEmpty(terminal.SourceUIForCrytpicEntry))
                    {
                        terminal.SourceUIForCrytpicEntry = Resources.HOTEL_AVAILABILITY_SEARCH_TITLE;
                    }
 
                    CoreHelper.Instance.SendHostCommand(commandString, terminal, true);
                    UIHelper.Instance.EnsureTEControlIsVisible(terminal);
                    // The field is reset after the send so that the empty check above sees an
                    // empty value again on the next call.
                    terminal.SourceUIForCrytpicEntry = string.Empty;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {

                UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
                return false;
            }
		}
	}
}
