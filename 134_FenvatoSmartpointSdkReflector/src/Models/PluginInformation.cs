/*
 * Carries a plugin's descriptive fields. One constructor copies the named properties of the
 * plugin's custom attribute. The two-argument constructor also records the type's full name and
 * replaces User, Pcc and Region with the values from application settings. AssemblyName and
 * IsCorePlugin are left for the caller to set.
 */
using Mono.Cecil;
using Fenvato.Smartpoint.SdkReflector.Extensions;

namespace Fenvato.Smartpoint.SdkReflector.Models
{
    public class PluginInformation
    {
        public PluginInformation()
        {
        }

        public PluginInformation(CustomAttribute attribute)
        {
            // A property not set on the attribute comes back null; a value that is not a string
            // throws InvalidCastException.
            Id = attribute.GetPropertyValueOrDefault<string>("Id");
            Organisation = attribute.GetPropertyValueOrDefault<string>("Organisation");
            Developer = attribute.GetPropertyValueOrDefault<string>("Developer");
            Company = attribute.GetPropertyValueOrDefault<string>("Company");
            Description = attribute.GetPropertyValueOrDefault<string>("Description");
            User = attribute.GetPropertyValueOrDefault<string>("User");
            Pcc = attribute.GetPropertyValueOrDefault<string>("Pcc");
            Region = attribute.GetPropertyValueOrDefault<string>("Region");
        }

        public PluginInformation(CustomAttribute attribute, TypeDefinition type) : this(attribute)
        {
            PluginName = type.FullName;
            // These overwrite the values that the attribute constructor has just read.
            Pcc = Properties.Settings.Default.Pcc;
            User = Properties.Settings.Default.User;
            Region = Properties.Settings.Default.Region;
        }

        public string Id { get; set; }

        public string Organisation { get; set; }

        public string Developer { get; set; }

        public string Company { get; set; }

        public string User { get; set; }

        public string Pcc { get; set; }

        public string Region { get; set; }

        public string Description { get; set; }

        public string PluginName { get; set; }

        public string AssemblyName { get; set; }

        public bool IsCorePlugin { get; set; }
    }
}
