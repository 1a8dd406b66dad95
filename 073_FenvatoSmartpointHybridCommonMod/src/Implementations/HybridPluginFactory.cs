/*
 * Builds and holds one set of WebView-backed helper wrappers for a hybrid plugin's browser, chosen
 * by a browser identifier and optionally a title mode. Each constructor creates the browser and UI
 * wrappers first because the environment wrapper is built from both; the PNR wrapper stands alone.
 * The accessor methods return the same instances on every call, so all users of one factory share
 * them. Instances are made only through the static Create methods.
 */
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations {
    public class HybridPluginFactory : IHybridPluginFactory {
        private readonly IBrowserHelperWrapper browserHelperWrapper;
        private readonly IUIHelperWrapper uiHelperWrapper;
        private readonly IEnvHelperWrapper envHelperWrapper;
        private readonly IPnrHelperWrapper pnrHelperWrapper;

        private HybridPluginFactory(string browserIdentifier, string browserTitle = "") {
            browserHelperWrapper = WebViewBrowserHelperWrapper.Create(browserIdentifier, browserTitle);
            uiHelperWrapper = new WebViewUIHelper(browserIdentifier);
            envHelperWrapper = new EnvHelperWrapper(uiHelperWrapper, browserHelperWrapper);
            pnrHelperWrapper = new PnrHelperWrapper();
        }

        private HybridPluginFactory(BrowserTitleMode browserTitleMode, string browserIdentifier) {
            browserHelperWrapper = WebViewBrowserHelperWrapper.Create(browserTitleMode, browserIdentifier);
            uiHelperWrapper = new WebViewUIHelper(browserIdentifier, browserTitleMode);
            envHelperWrapper = new EnvHelperWrapper(uiHelperWrapper, browserHelperWrapper);
            pnrHelperWrapper = new PnrHelperWrapper();
        }

        public IBrowserHelperWrapper BrowserHelperWrapper() {
            return browserHelperWrapper;
        }

        public IEnvHelperWrapper EnvHelperWrapper() {
            return envHelperWrapper;
        }

        public IPnrHelperWrapper PnrHelperWrapper() {
            return pnrHelperWrapper;
        }

        public IUIHelperWrapper UIHelperWrapper() {
            return uiHelperWrapper;
        }

        /// <summary>
        /// Relies on the private constructor's default empty browser title.
        /// </summary>
        public static IHybridPluginFactory Create(string browserIdentifier) => new HybridPluginFactory(browserIdentifier);

        /// <summary>
        /// The title mode goes to both the browser wrapper and the UI wrapper.
        /// </summary>
        public static IHybridPluginFactory Create(BrowserTitleMode browserTitleMode, string browserIdentifier) =>
            new HybridPluginFactory(browserTitleMode, browserIdentifier);
    }
}
