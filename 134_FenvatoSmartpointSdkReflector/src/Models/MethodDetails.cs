/*
 * Describes one call into an SDK method found in plugin code. The constructor takes a Mono.Cecil
 * method reference and records its assembly, class and method names. It then looks up the matching
 * Spng class and method in the mapping list by the key "Class.Method", and copies accessor and
 * constructor flags when the helper resolves an SDK definition. Equality and hashing cover only
 * assembly name, version, class and method, so calls from different plugins to one SDK method
 * compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using Fenvato.Smartpoint.SdkReflector.Interfaces;
using Fenvato.Smartpoint.SdkReflector.Wrappers;

namespace Fenvato.Smartpoint.SdkReflector.Models
{
    public class MethodDetails : BaseDetails
    {
        private readonly ISmartpointHelperWrapper smartpointHelperWrapper = new SmartpointHelperWrapper();

        public MethodDetails()
        {
        }

        internal MethodDetails(MethodReference methodReference, List<SdkMappingDetails> sdkMappingList)
        {
            this.smartpointHelperWrapper = new SmartpointHelperWrapper();

            this.SdkMappingList = sdkMappingList;
            // A reference without a Module leaves AssemblyName and AssemblyVersion null.
            this.AssemblyName = methodReference.Module?.Assembly.Name.Name;
            this.AssemblyVersion = methodReference.Module?.Assembly.Name.Version.ToString();
            this.SdkClass = methodReference.DeclaringType.Name;
            this.SdkMethod = methodReference.Name;

            // Example: class Booking and method Cancel give the key "Booking.Cancel", which is
            // matched against SpngMappingID.
            string id = string.Format("{0}.{1}", this.SdkClass, this.SdkMethod);

            SdkMappingDetails detail = RetrieveSpngDetails(id);
            // With no matching entry, both Spng fields hold the configured not-implemented text.
            this.SpngClass = detail != null ? detail.SpngMappingClassName : Fenvato.Smartpoint.SdkReflector.Properties.Settings.Default.NotImplemented;
            this.SpngMethod = detail != null ? detail.SpngMappingMethodName : Fenvato.Smartpoint.SdkReflector.Properties.Settings.Default.NotImplemented;

            // Looks the reference up in this instance's own helper; when it returns null the three
            // flags stay false.
            var sdkMethodDefinition = smartpointHelperWrapper.GetSdkMethod(methodReference);

            if (sdkMethodDefinition != null)
            {
                this.IsGetter = sdkMethodDefinition.IsGetter;
                this.IsSetter = sdkMethodDefinition.IsSetter;
                this.IsConstructor = sdkMethodDefinition.IsConstructor;
            }
        }

        /// <summary>
        /// Runs the mapping and flag lookup above first, then attaches the plugin.
        /// </summary>
        internal MethodDetails(MethodReference methodReference, PluginInformation pluginInformation, List<SdkMappingDetails> sdkMappingList) : this(methodReference, sdkMappingList)
        {
            this.Plugin = pluginInformation;
        }

        public string SdkMethod { get; set; }

        public string SpngClass { get; set; }

        public string SpngMethod { get; set; }

        public List<SdkMappingDetails> SdkMappingList { get; set; }

        public override string ToString()
        {
            return $"{this.AssemblyName} -- {this.AssemblyVersion} -- {this.SdkClass} -- {this.SdkMethod}";
        }

        /// <summary>
        /// Only another MethodDetails can be equal. The four identity strings are compared
        /// ordinally, and the receiver's strings must be non-null.
        /// </summary>
        public override bool Equals(object obj)
        {
            var isEqual = false;
            if (obj is MethodDetails methodDetails)
            {
                isEqual = this.AssemblyName.Equals(methodDetails.AssemblyName) && 
                          this.AssemblyVersion.Equals(methodDetails.AssemblyVersion) &&
                          this.SdkClass.Equals(methodDetails.SdkClass) &&
                          this.SdkMethod.Equals(methodDetails.SdkMethod);
            }


            return isEqual;
        }

        /// <summary>
        /// Hashes the same four fields that Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1765489318;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AssemblyName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AssemblyVersion);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SdkClass);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SdkMethod);
            return hashCode;
        }

        /// <summary>
        /// Returns the first entry whose SpngMappingID equals the trimmed key exactly, case
        /// included; the stored IDs are not trimmed. A null or empty list gives a detail with the
        /// not-implemented text for both names. So does no match: First throws
        /// InvalidOperationException, which is caught and its stack trace printed to the console.
        /// </summary>
        internal SdkMappingDetails RetrieveSpngDetails(string sdkMappingId)
        {
            var noImplementedDetail = new SdkMappingDetails() { SpngMappingClassName = Fenvato.Smartpoint.SdkReflector.Properties.Settings.Default.NotImplemented, SpngMappingMethodName = Fenvato.Smartpoint.SdkReflector.Properties.Settings.Default.NotImplemented };
            SdkMappingDetails theDetail;

            if (this.SdkMappingList != null && this.SdkMappingList.Count > 0)
            {
                try
                {
                    theDetail = this.SdkMappingList.First(sdk => sdk.SpngMappingID.Equals(sdkMappingId.Trim()));
                }
                catch (System.InvalidOperationException ex)
                {
                    System.Console.WriteLine(ex.StackTrace);
                    theDetail = noImplementedDetail;
                }
            }
            else
            {
                return noImplementedDetail;
            }

            return theDetail;
        }
    }
}
