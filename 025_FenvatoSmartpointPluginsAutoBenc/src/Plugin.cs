/*
 * Wires the auto-benchmarking plugin into the host. The constructor registers its types on the
 * shared container builder, and Execute subscribes to the host's plugins-loaded event. That
 * event's handler initializes the container if needed and resolves the services, so resolution
 * always comes after registration. A host-invokable command sets a static rebooking flag on
 * BenchmarkingLauncher.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

using Autofac;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Interfaces;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Container;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking
{
	[SmartPointPlugin(Id = "{C58FC7E6-2851-48E4-9541-CE3BC23CED63}", 
		Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}", 
		Developer = "Jordan Sample", 
		Company = "Fenvato", 
		Description = "Provides an autobenchmarking from a book or rebook air segment.", 
		Version = "1.0",
		Build = "1")]
	public class Plugin : HostPlugin
	{
		private BenchmarkingLauncher benchmarkingLauncher;
        private IPnrAssistCoreService pnrAssistCoreService;
        private string deleteRemarksSeparatorCharacter;

        readonly Dictionary<string, List<AirFiledFareQuote>> currentFares = new Dictionary<string, List<AirFiledFareQuote>>();

        public Plugin()
        {
            // Registration runs at construction so the types are on the builder before
            // OnPluginsLoaded initializes the container.
            RegisterTypes();
        }

        public override void Execute()
        {
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
        }

        private void RegisterTypes()
        {
            PnrAssistContainer.Builder.RegisterType<RemarksManager>().As<IRemarksManager>().SingleInstance();
            PnrAssistContainer.Builder.RegisterType<BenchmarkingLauncher>();
        }

        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
			// Initialize only when not yet done, so an already built container is reused rather
			// than rebuilt.
			if (!PnrAssistContainer.IsInitialized)
			{
				PnrAssistContainer.Initialize();
			}

            pnrAssistCoreService = PnrAssistContainer.Instance.Resolve<IPnrAssistCoreService>();

			benchmarkingLauncher = PnrAssistContainer.Instance.Resolve<BenchmarkingLauncher>();
		}

        [PluginInvokedMethod(Command = "SETBENCHMARKINGREBOOKING")]
        public Dictionary<string, object> SetIsRebooking(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // Only a boxed true sets the flag; false or a non-bool value clears it, and a missing
            // ISREBOOKING key throws.
            BenchmarkingLauncher.IsRebooking = parameters["ISREBOOKING"] is bool && (bool)parameters["ISREBOOKING"];

            return null;
        }
    }
}
