/*
 * Shows the rail discount card page in a modal embedded browser dialog and returns the passenger
 * JSON as it stands afterward. InitializeChromium puts both JSON inputs on a data object resolved
 * from the container, hands that object to the browser, and reads MultiDiscountJSONModel back
 * after the dialog closes. GenerateAddress adds a language query to the endpoint address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CefSharp.Wpf;
using GallaDor.Environment;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.GallaDor.Container;
using Settings = Fenvato.Smartpoint.Properties.Settings;
using Resources = Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services
{
    public class MultidiscountViewService
    {
        public string InitializeChromium(string passengerByVendorJSON, string cardPopulationMultidiscountViewJson)
        {
            try
            {
                IMultiDiscountDesktopData multiDiscountDesktopData = PnrAssistContainer.Instance.Resolve<IMultiDiscountDesktopData>();
                multiDiscountDesktopData.MultiDiscountJSONModel = passengerByVendorJSON;
                multiDiscountDesktopData.CardPopulationJSONModel = cardPopulationMultidiscountViewJson;
                Dictionary<string, string> endpoints = EnvironmentHelper.Instance.Endpoints;

                if (!endpoints.ContainsKey("RailDiscountCards"))
                {
                    // Without the endpoint no dialog opens, and the method still returns the data
                    // object's current JSON.
                    UIHelper.Instance.ShowMessageBox("error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                else
                {
                    ChromiumWebBrowser browser = CefSharpHelper.Instance.CreateCefWebBrowser(this.GenerateAddress(endpoints["RailDiscountCards"]), multiDiscountDesktopData, false);
                    ISmartDialogWindow window = CefSharpHelper.Instance.CreateDialogWindowForCefSharp("DISCOUNT_CARDS", browser, Resources.DISCOUNT_CARDS_TITLE, 610, 600, System.Windows.ResizeMode.NoResize);
                    // The window is stored on the data object before it is shown, so code holding
                    // that object can reach the open dialog.
                    multiDiscountDesktopData.WindowBrowser = window;
                    // ShowDialog blocks until the window closes, so the return below reads the
                    // JSON after any change made while the dialog was open.
                    window.ShowDialog();
                }

                return multiDiscountDesktopData.MultiDiscountJSONModel;
            }
            catch (Exception)
            {
                // On any exception the caller gets back the input JSON exactly as it was passed
                // in.
                return passengerByVendorJSON;
            }
        }

        private string GenerateAddress(string endpoint)
        {
            // A stored language setting wins; otherwise the culture name is cut at the dash, so
            // "de-DE" gives "de" and the address "<endpoint>?lng=de". The invariant culture has an
            // empty name, which gives an empty language and the bare endpoint.
            string language = string.IsNullOrEmpty(Settings.Default.Language) ? System.Threading.Thread.CurrentThread.CurrentCulture.Name.Split(new char[] { '-' }).First() : Settings.Default.Language;

            if (string.IsNullOrEmpty(language))
            {
                return endpoint;
            }

            return $"{endpoint}?lng={language}";
        }
    }
}
