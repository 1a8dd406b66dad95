// Strongly typed access to Resources.resx (the texts the part's code reads), in the form the resource
// designer writes.
namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AGENT_ALERT_SUCCESS_MESSAGE {
            get {
                return ResourceManager.GetString("AGENT_ALERT_SUCCESS_MESSAGE", resourceCulture);
            }
        }

        internal static string APPLICATION_TITLE {
            get {
                return ResourceManager.GetString("APPLICATION_TITLE", resourceCulture);
            }
        }

        internal static string DOWNLOAD_FILE_CANCELLED {
            get {
                return ResourceManager.GetString("DOWNLOAD_FILE_CANCELLED", resourceCulture);
            }
        }

        internal static string DOWNLOAD_FILE_FAILED {
            get {
                return ResourceManager.GetString("DOWNLOAD_FILE_FAILED", resourceCulture);
            }
        }

        internal static string HAVE_LATEST_VERSION {
            get {
                return ResourceManager.GetString("HAVE_LATEST_VERSION", resourceCulture);
            }
        }

        internal static string PROCEED_WITH_UPDATE {
            get {
                return ResourceManager.GetString("PROCEED_WITH_UPDATE", resourceCulture);
            }
        }

        internal static string REFERENCE_DATA_UPDATE_MENU_ITEM {
            get {
                return ResourceManager.GetString("REFERENCE_DATA_UPDATE_MENU_ITEM", resourceCulture);
            }
        }

        internal static string REPLACE_FILE_ERROR {
            get {
                return ResourceManager.GetString("REPLACE_FILE_ERROR", resourceCulture);
            }
        }

        internal static string RESTART_APP_MESSAGE {
            get {
                return ResourceManager.GetString("RESTART_APP_MESSAGE", resourceCulture);
            }
        }

        internal static string URL_NOT_VALID {
            get {
                return ResourceManager.GetString("URL_NOT_VALID", resourceCulture);
            }
        }
    }
}
