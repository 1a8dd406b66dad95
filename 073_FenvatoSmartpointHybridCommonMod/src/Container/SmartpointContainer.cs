// The container the hybrid module resolves its helpers from (the terminal entries of the plug-in,
// the environment selector, the custom environment window). It holds one set of the module's
// WebView2 helpers, made by the module's factory for the default browser window
// ("FenvatoFlightSearch", the window the helpers open when no other is named); the browser
// helper is also kept under the key "BrowserHelper".
namespace Fenvato.Smartpoint.Container
{
    using Autofac;
    using Fenvato.Smartpoint.HybridCommonModule.Implementations;
    using Fenvato.Smartpoint.HybridCommonModule.Interfaces;

    public static class SmartpointContainer
    {
        private const string BrowserIdentifier = "FenvatoFlightSearch";

        private static IContainer instance;

        /// <summary>Gets the container, made on first use.</summary>
        public static IContainer Instance => instance ?? (instance = Build());

        private static IContainer Build()
        {
            IHybridPluginFactory factory = HybridPluginFactory.Create(BrowserIdentifier);
            var builder = new ContainerBuilder();
            builder.RegisterInstance(factory.BrowserHelperWrapper()).As<IBrowserHelperWrapper>().Keyed<IBrowserHelperWrapper>("BrowserHelper");
            builder.RegisterInstance(factory.UIHelperWrapper()).As<IUIHelperWrapper>();
            builder.RegisterInstance(factory.EnvHelperWrapper()).As<IEnvHelperWrapper>();
            builder.RegisterInstance(factory.PnrHelperWrapper()).As<IPnrHelperWrapper>();
            return builder.Build();
        }
    }
}
