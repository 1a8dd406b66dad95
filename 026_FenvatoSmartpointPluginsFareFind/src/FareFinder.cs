/*
 * Opens the fare finder as a child window of a Smartpoint window whenever the host invokes the
 * ShowFareFinder command. The handler reads the search criteria and the parent window from the
 * parameter dictionary. It wraps a FareFinderForm built from those criteria in a new window and
 * shows it, then closes any window opened by an earlier call. The static CurrentWindow holds that
 * one window between calls, and Execute clears it.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using System.Windows.Controls;
using System.Windows;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FareFinder
{
    [SmartPointPlugin(
 Developer = "Alex Sample",
Company = "Example Travel Co",
Description = "Launches dialog which executes a search for a fare based on certain parameters",
Version = "1.0",
Build = "1")]
    public class FareFinder : HostPlugin
    {
        /// <summary>
        /// Shared by every instance of the plugin. Execute sets it to null, and each successful
        /// ShowFareFinder call replaces it with the window it just opened.
        /// </summary>
        public static SmartpointWindow CurrentWindow;

        public override void Execute()
        {
            CurrentWindow = null;
        }

        [PluginInvokedMethod(Command = "ShowFareFinder")]
        public Dictionary<string, object> ShowFareFinder(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> responseDictionary = new Dictionary<string, object>();

            try
            {
                // Both keys must be present with these types. A missing key or a wrong type throws
                // here, ends up as a terminal message, and no window is created.
                AirfareSearch searchCriteria = (AirfareSearch)parameters["SearchCriteria"];
                SmartpointWindow parentWindow = (SmartpointWindow)parameters["ParentWindow"];

                FareFinderForm control = new FareFinderForm(searchCriteria);

                SmartpointWindow window = SmartpointWindow.CreateControl("Fare_Finder");
                App.UIHelper.RegisterUIElement(window);
                window.ResizeMode = System.Windows.ResizeMode.NoResize;
                window.Title = TranslationManager.Instance.Translate("FARE_FINDER_WINDOW_TITLE").ToString ();
                window.Content = control;
                window.Width = control.Width;
                // The window takes its size from the form, which the form constructor sets from
                // GridContainer, with 60 added to the height.
                window.Height = control.Height + 60;
                window.Owner = parentWindow;
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                //NOTE: We make the window topmost then not topmost, which has the effect of putting it on top
                //of everything else for all intents and purposes  (without compromising the modality of it!!)
                window.Topmost = true;
                window.Show();
                window.Topmost = false;

                // The earlier window is closed only after the new one is shown, so exactly one
                // fare finder is left open and tracked.
                if (CurrentWindow != null)
                {
                    CurrentWindow.Close();
                }

                CurrentWindow = window;
                

            }
            catch (Exception ex)
            {
                //Let's just pop a message into the terminal... less risky than popping dialogs in this scenario
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }


            // Always empty, whether the window opened or an exception was caught.
            return responseDictionary;

        }


    }
}
