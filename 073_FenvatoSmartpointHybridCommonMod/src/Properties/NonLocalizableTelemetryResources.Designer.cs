// The event names and categories the module traces (NonLocalizableTelemetryResources.resx beside it), in the form the resource designer writes.
namespace Fenvato.Smartpoint.HybridCommonModule.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NonLocalizableTelemetryResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal NonLocalizableTelemetryResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.HybridCommonModule.Properties.NonLocalizableTelemetryResources", typeof(NonLocalizableTelemetryResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string BGRefreshTelemetry {
            get {
                return ResourceManager.GetString("BGRefreshTelemetry", resourceCulture);
            }
        }

        internal static string BrowserConnectivityIssueTelemetry {
            get {
                return ResourceManager.GetString("BrowserConnectivityIssueTelemetry", resourceCulture);
            }
        }

        internal static string CloseRefreshTelemetry {
            get {
                return ResourceManager.GetString("CloseRefreshTelemetry", resourceCulture);
            }
        }

        internal static string HybridCommonModuleTelemetryCategory {
            get {
                return ResourceManager.GetString("HybridCommonModuleTelemetryCategory", resourceCulture);
            }
        }

        internal static string WebViewBrowserDownloadFailed {
            get {
                return ResourceManager.GetString("WebViewBrowserDownloadFailed", resourceCulture);
            }
        }

        internal static string WebViewBrowserDownloadSuccess {
            get {
                return ResourceManager.GetString("WebViewBrowserDownloadSuccess", resourceCulture);
            }
        }

        internal static string WebViewBrowserInitializationFailure {
            get {
                return ResourceManager.GetString("WebViewBrowserInitializationFailure", resourceCulture);
            }
        }

        internal static string WebViewBrowserLaunchFailed {
            get {
                return ResourceManager.GetString("WebViewBrowserLaunchFailed", resourceCulture);
            }
        }

        internal static string WebViewBrowserUnavailableIssueTelemetry {
            get {
                return ResourceManager.GetString("WebViewBrowserUnavailableIssueTelemetry", resourceCulture);
            }
        }

        internal static string WebViewHybridCommonModuleTelemetryCategory {
            get {
                return ResourceManager.GetString("WebViewHybridCommonModuleTelemetryCategory", resourceCulture);
            }
        }
    }
}
