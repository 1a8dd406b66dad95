/*
 * Serves as the plugin entry point and holds the callbacks that supply menu items for air, hotel
 * and car results. Other plugins call the three invoked commands with a "CallBackFunction"
 * parameter, and each command appends the delegate to its static list. The air and hotel handlers
 * read their lists when they build a result line, so a callback takes effect only for lines built
 * after it is registered. Execute does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.CarAvailability.ViewModels.LocationDescription;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using Fenvato.Smartpoint.Plugins.HotelAvailability.ViewModels;

namespace Fenvato.Smartpoint.Plugins.MenuItemInjector
{
    [SmartPointPlugin(Developer = "Jordan Sample", Company = "Fenvato, Inc", Description = "Adds menu items into availability responses", Version = "1.0", Build = "1")]
    public class Plugin : HostPlugin
    {
        public delegate void DlgDocumentConfiguration();

        /// <summary>
        /// These lists are static, so every instance shares them and they keep their contents for
        /// the life of the process.
        /// </summary>
        internal static List<Func<ShoppingOptionViewModelBase, List<MenuItem>>> FuncsDocumentsList = new List<Func<ShoppingOptionViewModelBase, List<MenuItem>>>();
        internal static List<Func<HotelRoomRatesLineBaseViewModel, List<MenuItem>>> FuncsDocumentsListHotel = new List<Func<HotelRoomRatesLineBaseViewModel, List<MenuItem>>>();
        internal static List<Func<LocationDescriptionViewModel, List<MenuItem>>> FuncsDocumentsListCar = new List<Func<LocationDescriptionViewModel, List<MenuItem>>>();

        public override void Execute()
        {
            return;
        }
        /// <summary>
        /// Registers a callback for air shopping results and returns an empty dictionary.
        /// </summary>
        [PluginInvokedMethod(Command = "DocumentOptionsMenuItem")]
        public Dictionary<string, object> DocumentOptionsMenuItem(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            var returnValueParameters = new Dictionary<string, object>();

            // The callback is added only when the key exists and its value has exactly this
            // delegate type. A missing key or a different signature is skipped without any error.
            // Registering the same delegate twice adds it twice, so its items appear twice.
            if (parameters.ContainsKey("CallBackFunction") && parameters["CallBackFunction"] is Func<ShoppingOptionViewModelBase, List<MenuItem>> func)
            {
                FuncsDocumentsList.Add(func);
            }

            // The returned dictionary is always empty, so the caller cannot tell whether the
            // callback was stored.
            return returnValueParameters;
        }
        [PluginInvokedMethod(Command = "DocumentOptionsHotelMenuItem")]
        public Dictionary<string, object> DocumentOptionsHotelMenuItem(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            var returnValueParameters = new Dictionary<string, object>();

            if (parameters.ContainsKey("CallBackFunction") && parameters["CallBackFunction"] is Func<HotelRoomRatesLineBaseViewModel, List<MenuItem>> func)
            {
                FuncsDocumentsListHotel.Add(func);
            }

            return returnValueParameters;
        }
        [PluginInvokedMethod(Command = "DocumentOptionsCarMenuItem")]
        public Dictionary<string, object> DocumentOptionsCarMenuItem(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            var returnValueParameters = new Dictionary<string, object>();

            if (parameters.ContainsKey("CallBackFunction") && parameters["CallBackFunction"] is Func<LocationDescriptionViewModel, List<MenuItem>> func)
            {
                FuncsDocumentsListCar.Add(func);
            }

            return returnValueParameters;
        }
    }
}
