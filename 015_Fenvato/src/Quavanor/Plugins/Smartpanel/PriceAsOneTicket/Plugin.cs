using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Interfaces;
using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Services;
using Fenvato.Smartpoint.Helpers;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.Quavanor.Plugins.Smartpanel.PriceAsOneTicket
{
    /// <summary>
    /// This is the main class for the 0107.00.Smartpanel.PriceAsOneTicket plugin.
    /// </summary>
    [SmartPointPlugin(
        Id = "{C8953ABA-F472-46BE-8E41-1F5BB9C5C513}",
        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
        Developer = "Jordan Avery",
        Company = "Fenvato",
        Description = "Fenvato Quavanor Price as one ticket.",
        Version = "1.0",
        Build = "1")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Resolved once all plugins are loaded; the terminal handlers dereference it without a
        /// null check, so they rely on that event having fired first.
        /// </summary>
        private ISmartpointCoreService quavanorCoreService;
        private IPriceAsOneTicketService priceAsOneTicketService;

        /// <summary>
        /// Initializes a new instance of the Plugin class.
        /// </summary>
        public Plugin()
        {
            // The service registration has to reach the container builder from the constructor,
            // before OnPluginsLoaded can initialize the container and build it.
            RegisterServices();
        }

        /// <summary>
        /// Resolved lazily on first use and then cached, because the container may not be
        /// initialized yet when the plugin is constructed.
        /// </summary>
        internal IPriceAsOneTicketService PriceAsOneTicketService => priceAsOneTicketService ?? (priceAsOneTicketService = PnrAssistContainer.Instance.Resolve<IPriceAsOneTicketService>());

        /// <summary>
        /// Expects "CRYPTICENTRY" in the parameter dictionary, plus "TERMINALNUMBER" in the
        /// multi-window layout. A missing key throws KeyNotFoundException, and a null value throws
        /// on ToString. Always returns null.
        /// </summary>
        [PluginInvokedMethod(Command = "PRICE_AS_ONE_TICKET_SEARCH")]
        public Dictionary<string, object> PriceAsOneTicketSearch(IPlugin pluginSender, Dictionary<string, object> parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", "Invoked method without parameters");
            }

            // Resolved on every call instead of using the fields, so it works no matter whether
            // the plugin-loaded handler has already run.
            var quavanorCoreSvc = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            var priceAsOneTicketSvc = PnrAssistContainer.Instance.Resolve<IPriceAsOneTicketService>();

            string crypticEntry = parameter["CRYPTICENTRY"].ToString();
            if (quavanorCoreSvc.IsMultiWindowLayout)
            {
                DisplayPriceAsOneTicketForFlexWindows(parameter, crypticEntry, priceAsOneTicketSvc);
            }
            else
            {
                DisplayPriceAsOneTicketForClassicWindows(crypticEntry, priceAsOneTicketSvc);
            }
            return null;
        }

        /// <summary>
        /// This method is called by the host Plugins object after the plugin has been instantiated
        /// and you can use it to immediatly perform tasks just right after the plugin has been loaded
        /// or simply leave it empty.
        /// </summary>
        public override void Execute()
        {
            Fenvato.Smartpoint.Helpers.Tracing.LogInformation(NonLocalizableResources.PLUGIN_INITIALIZE);
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
            CoreHelper.Instance.OnSmartpointReady += OnQuavanorReady;
        }

        /// <summary>
        /// Called when when all plugins are loaded.
        /// </summary>
        /// <param name="sender">Calling object</param>
        /// <param name="e">Additional event data.</param>
        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            // Whichever plugin loads first initializes the shared container, and later plugins
            // reuse it.
            if (!PnrAssistContainer.IsInitialized)
            {
                PnrAssistContainer.Initialize();
            }
            quavanorCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();

            // An existing flag is removed before it is stored again, so the flag is always set to
            // true whatever any earlier load left behind.
            if (CoreHelper.Instance.GetObjectFromGeneralStorage(NonLocalizableResources.PRICE_AS_ONE_TICKET_LOADED_KEY) != null)
            {
                CoreHelper.Instance.RemoveGeneralStorageFor(NonLocalizableResources.PRICE_AS_ONE_TICKET_LOADED_KEY);
            }

            CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.PRICE_AS_ONE_TICKET_LOADED_KEY, true);
        }

        /// <summary>
        /// Called when when Quavanor is ready.
        /// </summary>
        /// <param name="sender">Calling object</param>
        /// <param name="e">Additional event data.</param>
        private void OnQuavanorReady(object sender, CoreHelperEventArgs e)
        {
            // These events are hooked only once the host is ready, after OnPluginsLoaded has
            // already set quavanorCoreService for the handlers to use.
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += OnTerminalPreSend;
            UIHelper.Instance.OnCurrentTEControlHasChanged += OnCurrentTeControlHasChanged;
            UIHelper.Instance.OnClearScreen += OnClearScreen;
        }

        /// <summary>
        /// Handler on OnTerminalPreSend event.
        /// </summary>
        /// <param name="sender">Calling object</param>
        /// <param name="e">Additional event data.</param>
        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            string currentEntry = e.TerminalEntry;
            // Any new shop entry, with rail entries excluded, makes the toolbar button from the
            // previous result out of date.
            if (IsLowFareShopEntry(currentEntry))
            {
                if (quavanorCoreService.IsMultiWindowLayout)
                {
                    PriceAsOneTicketService.RemoveButtonFromFlexToolbar();
                }
                else
                {
                    PriceAsOneTicketService.RemoveButtonFromClassicToolbar();
                }
            }
        }

        private void OnClearScreen(object sender, UIHelperArgs e)
        {
            if (quavanorCoreService.IsMultiWindowLayout)
            {
                PriceAsOneTicketService.RemoveButtonFromFlexToolbar();
            }
            else
            {
                PriceAsOneTicketService.RemoveButtonFromClassicToolbar();
            }
        }

        /// <summary>
        /// Only the multi-window layout refreshes its view here, and only when the newly active
        /// terminal control is the one showing the current result. The refresh passes false where
        /// the first display passes true.
        /// </summary>
        private void OnCurrentTeControlHasChanged(object sender, UIHelperArgs e)
        {
            if (quavanorCoreService.IsMultiWindowLayout)
            {
                if (PriceAsOneTicketService?.PriceAsOneTicketTeControl != null && sender == PriceAsOneTicketService.PriceAsOneTicketTeControl)
                {
                    PriceAsOneTicketService.DisplayPriceAsOneTicket(PriceAsOneTicketService.PriceAsOneTicketTeControl, null, false);
                }
            }
        }

        private void RegisterServices()
        {
            PnrAssistContainer.Builder.RegisterType<PriceAsOneTicketService>().As<IPriceAsOneTicketService>().SingleInstance();
        }

        /// <summary>
        /// Does nothing when there is no current tab. Otherwise it opens a new double-terminal tab,
        /// sends the entry to the top terminal and shows the result against that tab control.
        /// </summary>
        private void DisplayPriceAsOneTicketForClassicWindows(string crypticEntry, IPriceAsOneTicketService priceAsOneTicketService)
        {
            if (UIHelper.Instance.CurrentCloseableTabItem != null)
            {
                TETabControl teTabControl = UIHelper.Instance.CurrentCloseableTabItem.TETabControl;
                var priceAsOneTicketItem = UIHelper.Instance.CreateTabItemWithDoubleTE(teTabControl);

                priceAsOneTicketItem.Focus();

                // This will make us also see the TabItem we just made since it will be the last one in
                teTabControl.SelectedIndex = teTabControl.Items.Count - 1;
                teTabControl.SizingMethod(true, false, false, 0);
                priceAsOneTicketItem.UpdateLayout();

                // Focus is deferred until the dispatcher is idle, so it is applied only after the
                // layout update above has been processed.
                priceAsOneTicketItem.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    UIHelper.Instance.SetFocusToTopTEControl(priceAsOneTicketItem.DoubleTEControl, false);
                }));

                // Read synchronously, before the deferred focus change has run.
                TEControl topTeControl = UIHelper.Instance.GetTopTEControl(false);

                SendHostCommandWrapper(crypticEntry, topTeControl, true);
                priceAsOneTicketService.DisplayPriceAsOneTicket(topTeControl, teTabControl, true);
            }
        }

        private void DisplayPriceAsOneTicketForFlexWindows(Dictionary<string, object> parameter, string crypticEntry, IPriceAsOneTicketService priceAsOneTicketService)
        {
            var terminalNumber = parameter["TERMINALNUMBER"].ToString();
            if (string.IsNullOrEmpty(terminalNumber))
            {
                throw new ArgumentException("Incorrect arguments");
            }

            // TERMINALNUMBER is a zero-based index into the list of terminal controls. A
            // non-numeric value throws FormatException, and an index outside the list throws
            // ArgumentOutOfRangeException.
            TEControl teControl = UIHelper.Instance.GetAllTEControls().ToList()[Convert.ToInt32(terminalNumber)];
            SendHostCommandWrapper(crypticEntry, teControl, true);
            priceAsOneTicketService.DisplayPriceAsOneTicket(teControl, null, true);
        }

        private static void SendHostCommandWrapper(string hostCommand, TEControl teControl, bool showInTe)
        {
            try
            {
                // The flag is set before sending, which marks the entry that follows as one
                // launched from the side panel.
                CoreHelper.Instance.StoreValueInGeneralStorage(NonLocalizableResources.IS_LAUNCHED_FROM_SMARTPANEL_KEY, true);
                teControl.ClearScreen();
                CoreHelper.Instance.SendHostCommand(hostCommand, teControl, showInTe);
            }
            catch (InvalidCrypticEntryException ex)
            {
                Tracing.LogError(ex, "Exception launched by Quavanor when the cryptic is an invalid Entry.");
                UIHelper.Instance.AddMessageInTerminal(ex.Message, teControl, true);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "Exception launched by Quavanor when the cryptic entry is not supported.");
                // A wrapped invalid-entry error clears the terminal and shows the message. Any
                // other failure sends the entry again with ";" appended, using the four-argument
                // overload.
                if (ex.InnerException is InvalidCrypticEntryException)
                {
                    UIHelper.Instance.ClearContent(teControl);
                    UIHelper.Instance.AddMessageInTerminal(ex.InnerException.Message, teControl, true);
                }
                else
                {
                    CoreHelper.Instance.SendHostCommand(hostCommand + ";", teControl, false, false);
                }
            }
        }

        /// <summary>
        /// Check whether is a low fare shop entry or is rail entry.
        /// It returns true if entry is a low fare shop entry . It returns false if the entry is a rail entry .
        /// for e.g .FS entry means a low fare shop entry,FSZUCE,FJ and FD entries means a rail entry.
        /// </summary>
        /// <param name="currentEntry">Cryptic entry text.</param>
        /// <returns>Returns true if it's a FS command (in order to detect a pricing) ; return false otherwise.</returns>
        private bool IsLowFareShopEntry(string currentEntry)
        {
            const string IS_RAIL_ENTRY = "ISFSRAILENTRY";
            // Asks another plugin whether the entry is a rail entry. A null reply means not rail.
            // A non-null reply must contain a "true" or "false" value under this key, or
            // bool.Parse throws.
            var dictParams = CoreHelper.Instance.InvokePluginCommand(IS_RAIL_ENTRY, null, null);
            bool isRailCommand = dictParams != null && bool.Parse(dictParams[IS_RAIL_ENTRY].ToString());

            // Case-sensitive prefix test, so "FSLON" matches but "fslon" does not. A null entry
            // throws here.
            return currentEntry.StartsWith("FS") && !isRailCommand;
        }
    }
}
