// The module's texts shown to the agent (Resource.resx beside it), in the form the resource designer writes.
namespace Fenvato.Smartpoint.HybridCommonModule.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.HybridCommonModule.Properties.Resource", typeof(Resource).Assembly);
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

        internal static string CloseAndExit {
            get {
                return ResourceManager.GetString("CloseAndExit", resourceCulture);
            }
        }

        internal static string CloseToolTip {
            get {
                return ResourceManager.GetString("CloseToolTip", resourceCulture);
            }
        }

        internal static string EmbeddedBrowserFalse {
            get {
                return ResourceManager.GetString("EmbeddedBrowserFalse", resourceCulture);
            }
        }

        internal static string EmbeddedBrowserTrue {
            get {
                return ResourceManager.GetString("EmbeddedBrowserTrue", resourceCulture);
            }
        }

        internal static string MaximizeToolTip {
            get {
                return ResourceManager.GetString("MaximizeToolTip", resourceCulture);
            }
        }

        internal static string MinimizeToolTip {
            get {
                return ResourceManager.GetString("MinimizeToolTip", resourceCulture);
            }
        }

        internal static string RestoreToolTip {
            get {
                return ResourceManager.GetString("RestoreToolTip", resourceCulture);
            }
        }

        internal static string UrlErrorMessage {
            get {
                return ResourceManager.GetString("UrlErrorMessage", resourceCulture);
            }
        }

        internal static string Unable_To_Open_Browser {
            get {
                return ResourceManager.GetString("Unable_To_Open_Browser", resourceCulture);
            }
        }

        internal static string WebView_Not_Initialized_Message {
            get {
                return ResourceManager.GetString("WebView_Not_Initialized_Message", resourceCulture);
            }
        }

        internal static string Webview2DownloadAdminHelp {
            get {
                return ResourceManager.GetString("Webview2DownloadAdminHelp", resourceCulture);
            }
        }

        internal static string ZoomInToolTip {
            get {
                return ResourceManager.GetString("ZoomInToolTip", resourceCulture);
            }
        }

        internal static string ZoomOutToolTip {
            get {
                return ResourceManager.GetString("ZoomOutToolTip", resourceCulture);
            }
        }
    }
}
