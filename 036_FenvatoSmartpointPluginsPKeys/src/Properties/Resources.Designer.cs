// Strongly typed access to Resources.resx (the texts the part's code reads), in the form the resource
// designer writes.
namespace Fenvato.Smartpoint.Plugins.PKeys.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.PKeys.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string PKEYS_ASSIGN_COMMAND_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("PKEYS_ASSIGN_COMMAND_BUTTON_TEXT", resourceCulture);
            }
        }

        internal static string PKEYS_ASSIGN_SMARTPOINT_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("PKEYS_ASSIGN_SMARTPOINT_BUTTON_TEXT", resourceCulture);
            }
        }

        internal static string PKEYS_AVAILABLE_COMMAND_TAGS_EDITOR_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("PKEYS_AVAILABLE_COMMAND_TAGS_EDITOR_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string PKEYS_BROWSER_FILES_FILTER {
            get {
                return ResourceManager.GetString("PKEYS_BROWSER_FILES_FILTER", resourceCulture);
            }
        }

        internal static string PKEYS_EDITOR_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("PKEYS_EDITOR_DIALOG_TITLE", resourceCulture);
            }
        }

        internal static string PKEYS_EDITOR_KEY_MODIFIED_BUT_NOT_ASSIGNED {
            get {
                return ResourceManager.GetString("PKEYS_EDITOR_KEY_MODIFIED_BUT_NOT_ASSIGNED", resourceCulture);
            }
        }

        internal static string PKEYS_EDITOR_MENU_OPTION {
            get {
                return ResourceManager.GetString("PKEYS_EDITOR_MENU_OPTION", resourceCulture);
            }
        }

        internal static string PKEYS_FOCALPOINT_FILES_FILTER {
            get {
                return ResourceManager.GetString("PKEYS_FOCALPOINT_FILES_FILTER", resourceCulture);
            }
        }

        internal static string PKEYS_HOTKEYS_FILES_FILTER {
            get {
                return ResourceManager.GetString("PKEYS_HOTKEYS_FILES_FILTER", resourceCulture);
            }
        }

        internal static string PKEYS_SOFTWAREPLUS_FILES_FILTER {
            get {
                return ResourceManager.GetString("PKEYS_SOFTWAREPLUS_FILES_FILTER", resourceCulture);
            }
        }

        internal static string PKEYS_UNABLE_TO_UPDATE {
            get {
                return ResourceManager.GetString("PKEYS_UNABLE_TO_UPDATE", resourceCulture);
            }
        }

        internal static string QUICKCOMMANDDISABLEELSAVAN {
            get {
                return ResourceManager.GetString("QUICKCOMMANDDISABLEELSAVAN", resourceCulture);
            }
        }

        internal static string STP_CANT_OPEN_FILE_MSG {
            get {
                return ResourceManager.GetString("STP_CANT_OPEN_FILE_MSG", resourceCulture);
            }
        }
    }
}
