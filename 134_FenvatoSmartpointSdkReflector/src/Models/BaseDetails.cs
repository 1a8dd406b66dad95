/*
 * Holds what identifies one used SDK member (assembly name, version and declaring class), plus
 * accessor and constructor flags and the owning plugin. Subclasses add the member name. ToString
 * and Equals use only the three identity strings.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.SdkReflector.Models
{
    public class BaseDetails
    {
        public string AssemblyName { get; set; }

        public string AssemblyVersion { get; set; }

        public string SdkClass { get; set; }

        public bool IsGetter { get; set; }

        public bool IsSetter { get; set; }

        public bool IsConstructor { get; set; }

        public PluginInformation Plugin { get; set; }

        public override string ToString()
        {
            return $"{AssemblyName} -- {AssemblyVersion} -- {SdkClass}";
        }

        /// <summary>
        /// Any BaseDetails, including a subclass instance, is equal when all three strings match
        /// ordinally; the flags and Plugin are not compared. The receiver's strings must be
        /// non-null, because Equals is called on them.
        /// </summary>
        public override bool Equals(object obj)
        {
            var isEqual = false;
            if (obj is BaseDetails methodDetails)
            {
                isEqual = AssemblyName.Equals(methodDetails.AssemblyName) &&
                          AssemblyVersion.Equals(methodDetails.AssemblyVersion) &&
                          SdkClass.Equals(methodDetails.SdkClass);
            }


            return isEqual;
        }

        /// <summary>
        /// Folds each field in turn into the hash by multiply-and-add, so field order changes the
        /// result. It mixes in all seven properties, including the flags and the plugin's own hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1561463525;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AssemblyName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AssemblyVersion);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SdkClass);
            hashCode = hashCode * -1521134295 + IsGetter.GetHashCode();
            hashCode = hashCode * -1521134295 + IsSetter.GetHashCode();
            hashCode = hashCode * -1521134295 + IsConstructor.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PluginInformation>.Default.GetHashCode(Plugin);
            return hashCode;
        }
    }
}
