namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class FocalpointShopping : global::System.Configuration.ApplicationSettingsBase {
        
        private static FocalpointShopping defaultInstance = ((FocalpointShopping)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FocalpointShopping())));
        
        public static FocalpointShopping Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MinGroundTime {
            get {
                return ((string)(this["MinGroundTime"]));
            }
            set {
                this["MinGroundTime"] = value;
            }
        }
    }
}
