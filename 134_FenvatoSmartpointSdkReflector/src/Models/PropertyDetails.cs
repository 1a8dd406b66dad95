/*
 * Records a used SDK property, identified by the base assembly, version and class strings plus
 * SdkProperty. ToString, Equals and GetHashCode each add SdkProperty to the base identity.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.SdkReflector.Models
{
    internal class PropertyDetails : BaseDetails
    {
        internal string SdkProperty { get; set; }

        public override string ToString()
        {
            return $"{this.AssemblyName} -- {this.AssemblyVersion} -- {this.SdkClass} -- {this.SdkProperty}";
        }

        public override bool Equals(object obj)
        {
            var isEqual = false;
            // Only another PropertyDetails can be equal; the flags and Plugin are not compared.
            if (obj is PropertyDetails methodDetails)
            {
                isEqual = this.AssemblyName.Equals(methodDetails.AssemblyName) &&
                          this.AssemblyVersion.Equals(methodDetails.AssemblyVersion) &&
                          this.SdkClass.Equals(methodDetails.SdkClass) &&
                          this.SdkProperty.Equals(methodDetails.SdkProperty);
            }


            return isEqual;
        }

        /// <summary>
        /// Starts from the base hash, which covers all seven base properties, then mixes in
        /// SdkProperty.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1299941662;
            hashCode = hashCode * -1521134295 + base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SdkProperty);
            return hashCode;
        }
    }
}
