// Fixed values: the width the browser control is wider than its window, the left margin of the environment selector, the fare quote entry (UnlocalizableResources.resx beside it), in the form the resource designer writes.
namespace Fenvato.Smartpoint.HybridCommonModule.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UnlocalizableResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal UnlocalizableResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.HybridCommonModule.Properties.UnlocalizableResources", typeof(UnlocalizableResources).Assembly);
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

        internal static string BrowserControlWidthAdjustment {
            get {
                return ResourceManager.GetString("BrowserControlWidthAdjustment", resourceCulture);
            }
        }

        internal static string EnvPadding {
            get {
                return ResourceManager.GetString("EnvPadding", resourceCulture);
            }
        }

        internal static string FareQuote {
            get {
                return ResourceManager.GetString("FareQuote", resourceCulture);
            }
        }
    }
}
