// Settings of the area switcher, in the form the settings designer writes: whether the emulation
// window opens by itself when no office code is emulated, and the office code emulated last.
namespace Fenvato.Smartpoint.Plugins.AreaSwitcher.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoDisplayEmulationWindow {
            get {
                return ((bool)(this["AutoDisplayEmulationWindow"]));
            }
            set {
                this["AutoDisplayEmulationWindow"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastPccEmulated {
            get {
                return ((string)(this["LastPccEmulated"]));
            }
            set {
                this["LastPccEmulated"] = value;
            }
        }
    }
}
