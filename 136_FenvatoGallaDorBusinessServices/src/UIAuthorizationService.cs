/*
 * The constructor only waits for Smartpoint to be ready. On that event, every terminal window gets
 * its buttons, and the handlers for tenant, record locator, work area, connection, emulation and
 * window activation are attached. Each later event rebuilds the buttons of one window. The status
 * button is removed and re-added only if PNR assist is authorised, and the unused tickets and
 * recent trips buttons are removed and re-added only while their provider is configured. In
 * multi-window layout, buttons go to the left toolbar; otherwise they go to the PNR custom
 * toolbar.
 */
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Business.Managers;
using Fenvato.GallaDor.Business.ViewModels;
using Fenvato.GallaDor.Business.Views;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Utils.Events;
using Fenvato.GallaDor.Utils.Proxies;
using Fenvato.GallaDor.Utils.ViewModels;
using Fenvato.GallaDor.Utils.Views;
using Fenvato.RecentTripGateway.Models;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.RecentTripGateway.Models.TravellerStatistics;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.TravelData;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Controls;
using System;
using System.Collections.Generic;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// Keeps the PNR assist status button in each terminal window's toolbar in step with whether
    /// the product is authorised, and the unused tickets and recent trips buttons in step with the
    /// providers of the tenant.
    /// </summary>
    public class UIAuthorizationService : IUIAuthorizationService
    {
        private IPnrAssistCoreService pnrAssistCoreService;
        private ISmartpointCoreService smartpointCoreService;
        private PnrAssistStatusManager pnrAssistStatusManager;
        /// <summary>
        /// One proxy is created here and shared by every unused tickets button. A tenant change
        /// replaces its provider configuration, and existing buttons see that change.
        /// </summary>
        private UnusedTicketsProxy unusedTicketsProxy = new UnusedTicketsProxy();

        public UIAuthorizationService(IPnrAssistCoreService pnrAssistCoreService, ISmartpointCoreService smartpointCoreService, PnrAssistStatusManager pnrAssistStatusManager)
        {
            this.pnrAssistCoreService = pnrAssistCoreService;
            this.smartpointCoreService = smartpointCoreService;
            this.pnrAssistStatusManager = pnrAssistStatusManager;
            // Every other subscription waits until Smartpoint reports it is ready.
            this.smartpointCoreService.OnSmartpointReady += OnSmartpointReady;            
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // The buttons of all open windows are built first. Events raised before the handlers
            // below are attached cause no refresh.
            SetPnrAssistStatusButtonOnSmartPanelToolBar();
            pnrAssistCoreService.OnTenantChanged += OnTenantChanged;
            pnrAssistCoreService.OnRecordLocatorChangedEvent += OnRecordLocatorChangedEvent;
            smartpointCoreService.OnWorkareaChanged += OnWorkareaChanged;
            smartpointCoreService.OnTerminalConnectionChanged += OnTerminalConnectionChanged;
            smartpointCoreService.OnUserEmulated += OnUserEmulated;
            smartpointCoreService.OnTerminalWindowActivated += OnTerminalWindowActivated;           
        }

        private void OnTerminalWindowActivated(object sender, EventArgs e)
        {
            // Only the activated window is refreshed, with no PCC, so the authorisation check
            // without a PCC is used.
            SetPnrAssistStatusButton((ISmartTerminalWindow)sender);
        }

        private void OnTenantChanged(object sender, TenantChangedEventArgs e)
        {
            var newTenant = e.NewTenant;           
            // The tenant's unused ticket and recent trip providers answer the buttons set below.
            unusedTicketsProxy.ProviderConfiguration = newTenant?.UTTProvider;
            RecentTripGateway.RecentTripGateway.Instance.ProviderConfiguration = newTenant?.RecentTripProvider;
            // Providers are set before the refresh because SetTravellerButtons asks them whether
            // they are configured. A null tenant sets both configurations to null.
            SetPnrAssistStatusButtonOnSmartPanelToolBar();
        }

        private void OnRecordLocatorChangedEvent(object sender, RecordLocatorEventArgs e)
        {
            // Only the current window is refreshed. Nothing happens when it is not a terminal
            // window.
            ISmartTerminalWindow window = smartpointCoreService.CurrentSmartpointWindow as ISmartTerminalWindow;
            if (window is null)
            {
                return;
            }

            SetPnrAssistStatusButton(window);
        }

        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            // The window is read from the sender, taken to be the core service, not from the
            // stored field.
            ISmartTerminalWindow senderWindow = ((ISmartpointCoreService)sender).CurrentSmartpointWindow as ISmartTerminalWindow;
            if (senderWindow is null)
            {
                return;
            }
            SetPnrAssistStatusButton(senderWindow);
        }

        private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            // Same refresh as the work area handler, triggered by a terminal connection change.
            ISmartTerminalWindow senderWindow = ((ISmartpointCoreService)sender).CurrentSmartpointWindow as ISmartTerminalWindow;
            if (senderWindow is null)
            {
                return;
            }
            SetPnrAssistStatusButton(senderWindow);
        }

        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            // Same refresh, triggered when a user is emulated.
            ISmartTerminalWindow senderWindow = ((ISmartpointCoreService)sender).CurrentSmartpointWindow as ISmartTerminalWindow;
            if (senderWindow is null)
            {
                return;
            }
            SetPnrAssistStatusButton(senderWindow);
        }

        /// <summary>
        /// Each window is checked against its own PCC, taken from its first TE control and
        /// left-padded with zeros to four characters ("12A" gives "012A"). A window without TE
        /// controls passes null and gets the check without a PCC.
        /// </summary>
        private void SetPnrAssistStatusButtonOnSmartPanelToolBar()
        {
            foreach (ISmartTerminalWindow currentWindow in UIHelper.Instance.SmartTerminalWindows)
            {
                string pcc = null;
                if (currentWindow.GetTEControls() != null && currentWindow.GetTEControls().Count()>0)
                {
                    pcc = currentWindow.GetTEControls().First().Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0');
                }
                SetPnrAssistStatusButton(currentWindow,pcc);                            
            }
        }

        private void SetPnrAssistStatusButton(ISmartTerminalWindow window, string pcc = null)
        {                                    
            // Removing first keeps repeated refreshes from stacking duplicate status buttons. It
            // also clears the button when authorisation is lost.
            RemoveNotConfiguredButtons<StatusToolbarButtonView>(window);

            // A null or empty PCC falls back to the overload without a PCC.
            bool isCurrentProductAuthorized = string.IsNullOrEmpty(pcc)==true ? pnrAssistCoreService.IsPnrAssistProductAuthorized() : pnrAssistCoreService.IsPnrAssistProductAuthorized(pcc);

            if (isCurrentProductAuthorized)
            {
                StatusToolbarButtonView pnrAssistStatusButton = CreateStatusToolbarButton(window);

                if (smartpointCoreService.IsMultiWindowLayout)
                {
                    window.LeftToolbar.Add(pnrAssistStatusButton);
                }
                else
                {
                    window.PnrCustomToolbar.Add(pnrAssistStatusButton);
                    // The status button should sit just after the smart panel button. Example:
                    // smart panel at index 2 gives target 3. If the smart panel button is absent,
                    // the target is Count - 1, the last slot, where Add has already put the
                    // button.
                    int smartPanelButtonIndex = GetButtonPositionInToolbar(window, "SmartPanelPlusPnrToolbarButtonView");
                    smartPanelButtonIndex = smartPanelButtonIndex == -1 ? window.PnrCustomToolbar.Count - 1 : smartPanelButtonIndex + 1;
                    window.PnrCustomToolbar.Move(window.PnrCustomToolbar.IndexOf(pnrAssistStatusButton), smartPanelButtonIndex);
                }
            }

            // Traveller buttons are refreshed whether or not the product is authorised.
            SetTravellerButtons(window);
        }

        /// <summary>
        /// The unused tickets and recent trips buttons, each only while its provider is configured.
        /// </summary>
        private void SetTravellerButtons(ISmartTerminalWindow window)
        {
            // Both button types are cleared before re-adding, so a provider that is no longer
            // configured loses its button.
            RemoveNotConfiguredButtons<UnusedTicketsToolbarButtonView>(window);
            RemoveNotConfiguredButtons<TripsStatsToolbarButtonView>(window);

            if (unusedTicketsProxy.IsProviderConfigured())
            {
                // The view model gets the shared proxy, so it uses the provider set at the last
                // tenant change.
                AddToolbarButton(window, new UnusedTicketsToolbarButtonView { DataContext = new UnusedTicketsToolbarButtonViewModel(smartpointCoreService.IsMultiWindowLayout, false) { UnusedTicketsProxy = unusedTicketsProxy } });
            }

            if (RecentTripGateway.RecentTripGateway.Instance.IsProviderConfigured())
            {
                // The two callbacks open booking history and traveller statistics in the container
                // area.
                AddToolbarButton(window, new TripsStatsToolbarButtonView { DataContext = new TripsStatsToolbarButtonViewModel(ShowRecentTrips, ShowTravellerStatistics, smartpointCoreService.IsMultiWindowLayout, true) });
            }
        }

        /// <summary>
        /// Same toolbar choice as the status button. The button is appended at the end with no
        /// repositioning.
        /// </summary>
        private void AddToolbarButton(ISmartTerminalWindow window, SmartPnrCustomToolbarButton button)
        {
            if (smartpointCoreService.IsMultiWindowLayout)
            {
                window.LeftToolbar.Add(button);
            }
            else
            {
                window.PnrCustomToolbar.Add(button);
            }
        }

        private void ShowRecentTrips()
        {
            // The gateway's view for the current traveller becomes the container area content.
            SetContentInSmartContainerArea(RecentTripGateway.RecentTripGateway.Instance.ShowBookingHistory(CreateTravellerRequest<BookingHistoryRequestModel>()));
        }

        private void ShowTravellerStatistics()
        {
            SetContentInSmartContainerArea(RecentTripGateway.RecentTripGateway.Instance.DisplayTravellerStatistics(CreateTravellerRequest<TravellerStatisticsRequestModel>()));
        }

        /// <summary>
        /// The traveller of the current booking file: the pseudo city and the client file's agency,
        /// business and personal titles.
        /// </summary>
        private T CreateTravellerRequest<T>() where T : BaseRecentTripRequestModel, new()
        {
            // With no client file, the title fields are null and only the PCC is filled. This PCC
            // comes from the current connection and is not zero-padded, unlike the toolbar path.
            ClientFileAssociation file = BookingFileHelper.Instance.GetClientFileFromBookingFile();
            return new T { PCC = smartpointCoreService.CurrentConnection.HostUserSettings.CurrentPcc, MAR = file?.AgencyTitle, BAR = file?.BusinessTitle, PAR = file?.PersonalTitle };
        }

        private static void SetContentInSmartContainerArea(UIElement content)
        {
            // The content is handed to the container area through a plugin command and marked as
            // not the default content.
            CoreHelper.Instance.InvokePluginCommand("SMARTCONTAINERAREA_SETCONTENT", new Dictionary<string, object> { { "CONTENT", content }, { "ISDEFAULTCONTENT", false } });
        }

        /// <summary>
        /// Removes every button of the given type from the toolbar of the current layout. Matches
        /// are copied to a list first because removing while enumerating the live toolbar
        /// collection would break the enumeration.
        /// </summary>
        private void RemoveNotConfiguredButtons<TType>(ISmartTerminalWindow window) where TType : SmartPnrCustomToolbarButton
        {
            if (smartpointCoreService.IsMultiWindowLayout)
            {
                List<TType> list = new List<TType>(window.LeftToolbar.OfType<TType>());
                foreach (TType tb in list)
                {
                    window.LeftToolbar.Remove(tb);
                }
            }
            else
            {
                List<TType> list = new List<TType>(window.PnrCustomToolbar.OfType<TType>());
                foreach (TType tb in list)
                {
                    window.PnrCustomToolbar.Remove(tb);
                }
            }            
        }

        private StatusToolbarButtonView CreateStatusToolbarButton(ISmartTerminalWindow window)
        {            
            StatusToolbarButtonView pnrAssistStatusButton = new StatusToolbarButtonView();
            // The view model is bound to this window and to the shared status manager.
            StatusToolbarButtonViewModel statusButtonViewModel = new StatusToolbarButtonViewModel(smartpointCoreService.IsMultiWindowLayout, false, pnrAssistStatusManager, smartpointCoreService, window);
            pnrAssistStatusButton.DataContext = statusButtonViewModel;
            return pnrAssistStatusButton;
        }

        /// <summary>
        /// Finds the first button whose runtime type name matches, ignoring case, and only in the
        /// PNR custom toolbar. Returns -1 when there is no match.
        /// </summary>
        private int GetButtonPositionInToolbar( ISmartTerminalWindow window, string buttonClassName)
        {
            int position = -1;
            SmartPnrCustomToolbarButton smartToolbarButton = window.PnrCustomToolbar.FirstOrDefault(tb => tb.GetType().Name.Equals(buttonClassName, StringComparison.InvariantCultureIgnoreCase));
            if(smartToolbarButton != null)
            {
                position= window.PnrCustomToolbar.IndexOf(smartToolbarButton);
            }
            return position;
        }
    }
}
