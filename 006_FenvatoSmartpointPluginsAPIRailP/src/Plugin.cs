/*
 * Wires a host plugin that guards rail segments and their remarks. The constructor adds three
 * singleton services to the shared container builder, Execute only subscribes to the
 * plugins-loaded event, and that event's handler resolves the services and hooks the core events.
 * When the core is ready, and whenever a booking file is displayed, the notepad remarks buttons in
 * the PNR viewer are rewritten. Before each terminal entry is sent, it goes through the host
 * command checker chosen by the connection's GDS, and the returned text replaces the entry.
 */
using System;
using System.Linq;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Services;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager
{
    [SmartPointPlugin(
        Developer = "Alex Sample",
        Company = "Fenvato",
        Description = "Provides functionality to forbid deletion of non cancelled rail segments and its protected remarks. Also hides protected remarks from appearing on NP commands.",
        Version = "1.0",
        Build = "1"
        )]
    public class Plugin : HostPlugin
    {
        private ISmartpointCoreService smartpointCoreService;

        private IHostCommandChecker hostCommandChecker;

        private IBookingFileService bookingFileService;

        private IButtonRewriterService buttonRewriterService;

        public Plugin()
        {
            // Registrations are added while the container builder is still open; ResolveServices
            // later initializes the container if needed, so these types have to be on the builder
            // before that point.
            RegisterServices();
        }

        public override void Execute()
        {
            // Until this event fires the service fields stay null, so no core event is subscribed
            // from here.
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
        }

        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            // Has to run before the subscriptions below, which dereference the resolved core
            // service.
            ResolveServices();

            smartpointCoreService.OnSmartpointReady += OnSmartpointReady;
            smartpointCoreService.OnTerminalPreSend += OnTerminalPreSend;
            smartpointCoreService.OnBookingFileDisplayed += OnBookingFileDisplayed;
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            if (smartpointCoreService.SmartTerminalWindows.Any())
            {
                // Covers terminal windows already open when the core becomes ready; booking files
                // shown later are handled by OnBookingFileDisplayed.
                smartpointCoreService.SmartTerminalWindows.ToList().ForEach(buttonRewriterService.RewriteNotepadRemarksButtonsInPnrViewer);
            }
        }

        private void OnBookingFileDisplayed(object sender, Controls.Pnr.BookingFileDisplayedEventArgs e)
        {
            buttonRewriterService.RewriteNotepadRemarksButtonsInPnrViewer(e.BookingFile, e.ViewModel, e.Connection);
        }

        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // The cast yields null for a non-Elsavan factory; the checker methods tolerate a null
            // factory for X-prefixed entries.
            var factory = smartpointCoreService.CurrentTEControl.Connection.CommunicationFactory as Fenvato.TravelData.Factory.ElsavanFactory;
            if (smartpointCoreService.CurrentTEControl.Connection.ConnectionType.Gds == Fenvato.TravelData.Gds.Elsavan)
            {
                // A blocked entry comes back as an empty string and replaces the text that would
                // be sent.
                e.TerminalEntry = hostCommandChecker.CheckCommands_Elsavan(e.TerminalEntry, factory);
                return;

            }
            else
            {
                if (smartpointCoreService.CurrentTEControl.Connection.ConnectionType.Gds == Fenvato.TravelData.Gds.Apollo)
                {

                    // Apollo entries go through the same checks with the same factory type; a host
                    // that is neither Elsavan nor Apollo passes through unchanged.
                    e.TerminalEntry = hostCommandChecker.CheckCommands_Apollo(e.TerminalEntry, factory);
                }
            }
        }

        private void RegisterServices()
        {
            PnrAssistContainer.Builder.RegisterType<RemarksService>().As<IRemarksService>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<HostCommandCheckerService>().As<IHostCommandChecker>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<ButtonRewriterService>().As<IButtonRewriterService>().SingleInstance();
        }

        private void ResolveServices()
        {
            // The container may already have been initialized elsewhere; the guard avoids
            // initializing it twice.
            if (!PnrAssistContainer.IsInitialized)
            {
                PnrAssistContainer.Initialize();
            }

            smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            hostCommandChecker = PnrAssistContainer.Instance.Resolve<IHostCommandChecker>();
            buttonRewriterService = PnrAssistContainer.Instance.Resolve<IButtonRewriterService>();

            bookingFileService = PnrAssistContainer.Instance.Resolve<IBookingFileService>();
        }
    }
}
