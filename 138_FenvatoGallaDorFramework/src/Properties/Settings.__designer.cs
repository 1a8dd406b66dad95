/*
 * Exposes four user-scoped, roaming string settings through one shared `Settings.Default`
 * instance. Each property reads and writes the base class's indexer under its own name, and each
 * names `IndividualConfigFileSettingsProvider` as its provider. Until a stored value is loaded, a
 * property returns the default given in its attributes. `Save` and `Upgrade` pass straight through
 * to `ApplicationSettingsBase`.
 */
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Fenvato.Smartpoint.Common;

namespace Fenvato.GallaDor.Framework.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built once when the type initializes and wrapped by
        /// `ApplicationSettingsBase.Synchronized`, so every caller of `Default` shares one
        /// thread-synchronized instance rather than separate copies.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public override void Upgrade() {
            base.Upgrade();
        }
        
        public override void Save() {
            base.Save();
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YOUR_AUTH_SERVICE_KEY")]
        [global::System.Configuration.SettingsProviderAttribute(typeof(IndividualConfigFileSettingsProvider))]
        public string AuthServiceKey {
            get {
                // The cast assumes whatever sits under this key is a string. Until a value is
                // saved, the indexer yields the placeholder default from the attribute above.
                return ((string)(this["AuthServiceKey"]));
            }
            set {
                this["AuthServiceKey"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("QSB|XDB|HDQ|")]
        [global::System.Configuration.SettingsProviderAttribute(typeof(IndividualConfigFileSettingsProvider))]
        public string ServiceBureau {
            get {
                // The default holds three entries, each followed by "|". That is the same
                // character as the `ListSeparator` default, so splitting this text on it leaves an
                // empty last item.
                return ((string)(this["ServiceBureau"]));
            }
            set {
                this["ServiceBureau"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("|")]
        [global::System.Configuration.SettingsProviderAttribute(typeof(IndividualConfigFileSettingsProvider))]
        public string ListSeparator {
            get {
                // The default is the single character "|", which matches the character that ends
                // each entry in the `ServiceBureau` default.
                return ((string)(this["ListSeparator"]));
            }
            set {
                this["ListSeparator"] = value;
            }
        }

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("d/M/yyyy;d/M/yy;d.M.yyyy;d.M.yy;yyyy-MM-dd")]
		[global::System.Configuration.SettingsProviderAttribute(typeof(IndividualConfigFileSettingsProvider))]
		public string DateTimeFormats
		{
			get
			{
				// The default lists five patterns separated by ";" rather than by `ListSeparator`.
				// Four are day-first forms, with slash or dot separators and four- or two-digit
				// years, and the last is year-first with dashes.
				return ((string)(this["DateTimeFormats"]));
			}
			set
			{
				this["DateTimeFormats"] = value;
			}
		}
	}
}
