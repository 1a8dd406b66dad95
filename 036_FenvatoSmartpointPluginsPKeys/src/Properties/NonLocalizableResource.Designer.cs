// Strongly typed access to NonLocalizableResource.resx (the texts the part's code reads), in the form the resource
// designer writes.
namespace Fenvato.Smartpoint.Plugins.PKeys.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class NonLocalizableResource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NonLocalizableResource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.PKeys.Properties.NonLocalizableResource", typeof(NonLocalizableResource).Assembly);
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

        internal static string CALL_EXTERNAL_EXE {
            get {
                return ResourceManager.GetString("CALL_EXTERNAL_EXE", resourceCulture);
            }
        }

        internal static string DATA_DIR {
            get {
                return ResourceManager.GetString("DATA_DIR", resourceCulture);
            }
        }

        internal static string LOADED_FUNCTION_KEY {
            get {
                return ResourceManager.GetString("LOADED_FUNCTION_KEY", resourceCulture);
            }
        }

        internal static string LOADING_CONFIG_FILE {
            get {
                return ResourceManager.GetString("LOADING_CONFIG_FILE", resourceCulture);
            }
        }

        internal static string LOADING_MENU_ITEM {
            get {
                return ResourceManager.GetString("LOADING_MENU_ITEM", resourceCulture);
            }
        }

        internal static string LOADING_PKEYS {
            get {
                return ResourceManager.GetString("LOADING_PKEYS", resourceCulture);
            }
        }

        internal static string NOT_EXIST {
            get {
                return ResourceManager.GetString("NOT_EXIST", resourceCulture);
            }
        }

        internal static string PKEYS_EDITOR_WINDOW_ID {
            get {
                return ResourceManager.GetString("PKEYS_EDITOR_WINDOW_ID", resourceCulture);
            }
        }

        internal static string PKEYS_XML_1J_FILENAME {
            get {
                return ResourceManager.GetString("PKEYS_XML_1J_FILENAME", resourceCulture);
            }
        }

        internal static string PKEYS_XML_FILENAME {
            get {
                return ResourceManager.GetString("PKEYS_XML_FILENAME", resourceCulture);
            }
        }

        internal static string PLUGIN_INITIALIZED {
            get {
                return ResourceManager.GetString("PLUGIN_INITIALIZED", resourceCulture);
            }
        }

        internal static string PRESS_FOUND {
            get {
                return ResourceManager.GetString("PRESS_FOUND", resourceCulture);
            }
        }

        internal static string TERMINAL_COMMAND {
            get {
                return ResourceManager.GetString("TERMINAL_COMMAND", resourceCulture);
            }
        }

        internal static string UNABLE_TO_OVERWRITE {
            get {
                return ResourceManager.GetString("UNABLE_TO_OVERWRITE", resourceCulture);
            }
        }

        internal static string UNAUTHORIZED {
            get {
                return ResourceManager.GetString("UNAUTHORIZED", resourceCulture);
            }
        }
    }
}
