#region Using

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>An object encapsulating Air flight availability information.</summary>
    public class AirAvailabilityInfo
    {
        /// <summary>
        /// The public collection is a read-only view over the private list, so callers can read
        /// entries but only the Add methods can change them.
        /// </summary>
        private ReadOnlyCollection<ClassOfServiceAvailabilityInfo> _readOnlyClassOfServiceAvailabilityInfos;
        private List<ClassOfServiceAvailabilityInfo> _underlyingClassOfServiceAvailabilityInfos;

        /// <summary>Constructor for an availability info that is not associated with a provider locator.</summary>
        /// <param name="classOfServiceAvailabilityInfo">A <see cref="ClassOfServiceAvailabilityInfo">class of service availability info</see> structure.</param>
        public AirAvailabilityInfo(ClassOfServiceAvailabilityInfo classOfServiceAvailabilityInfo)
        {
            // This constructor adds its item directly and skips the 400-item check that the Add
            // methods apply.
            Verify.ArgumentIsNotNull("classOfServiceAvailabilityInfo", classOfServiceAvailabilityInfo);
            UnderlyingClassOfServiceAvailabilityInfos.Add(classOfServiceAvailabilityInfo);
        }
        /// <summary>Constructor for an availability info that is not associated with a provider locator.</summary>
        /// <param name="classOfServiceAvailabilityInfos">A <see cref="T:System.Collections.ICollection"/> of <see cref="ClassOfServiceAvailabilityInfo">ClassOfServiceAvailabilityInfo</see> objects.</param>
        public AirAvailabilityInfo(ICollection<ClassOfServiceAvailabilityInfo> classOfServiceAvailabilityInfos)
        {
            Verify.ArgumentIsNotNull("classOfServiceAvailabilityInfos", classOfServiceAvailabilityInfos);

            // Going through the collection Add method means an empty collection is refused with a
            // message. That message is discarded here, so the instance is built with no entries.
            AddClassOfServiceAvailabilityInfo(classOfServiceAvailabilityInfos);
        }
        /// <summary>Constructor for an availability info that is associated with a provider locator.</summary>
        /// <param name="providerCode">A <see cref="string"/> providing the provider for which the availability info is associated.</param>
        /// <param name="supplierCode">A <see cref="string"/> providing the supplier for which the availability info is associated.</param>
        /// <param name="hostToken">A <see cref="string"/> providing the host system for which the availability info is associated.</param>
        /// <param name="classOfServiceAvailabilityInfos">A <see cref="T:System.Collections.ICollection"/> of <see cref="ClassOfServiceAvailabilityInfo">ClassOfServiceAvailabilityInfo</see> objects.</param>
        public AirAvailabilityInfo(string providerCode, string supplierCode, string hostToken, ICollection<ClassOfServiceAvailabilityInfo> classOfServiceAvailabilityInfos)
        {
            // Only the collection is null-checked. The provider, supplier and host token values
            // are stored as given, including null.
            Verify.ArgumentIsNotNull("classOfServiceAvailabilityInfos", classOfServiceAvailabilityInfos);

            ProviderCode = providerCode;
            SupplierCode = supplierCode;
            HostTokenReference = hostToken;

            // The returned error message is ignored here, so a rejected collection still leaves a
            // constructed instance with an empty list.
            AddClassOfServiceAvailabilityInfo(classOfServiceAvailabilityInfos);
        }

        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="ClassOfServiceAvailabilityInfo">ClassOfServiceAvailabilityInfo</see> objects.</summary>
        public ReadOnlyCollection<ClassOfServiceAvailabilityInfo> ClassOfServiceAvailabilityInfos
        {
            get
            {
                // Both getters call the same helper, so the read-only view and the underlying list
                // are prepared together whichever getter runs first.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingClassOfServiceAvailabilityInfos, ref _readOnlyClassOfServiceAvailabilityInfos);
                return _readOnlyClassOfServiceAvailabilityInfos;
            }
        }

        /// <summary>A host system reference containing host crypic command and response.</summary>
        public string HostTokenReference { get; internal set; }

        /// <summary>The provider code for the flight availability.</summary>
        public string ProviderCode { get; internal set; }

        /// <summary>The supplier code for the flight availability.</summary>
        public string SupplierCode { get; internal set; }

        private List<ClassOfServiceAvailabilityInfo> UnderlyingClassOfServiceAvailabilityInfos
        {
            get
            {
                // Every internal access goes through this helper, so the methods never touch the
                // backing field directly.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingClassOfServiceAvailabilityInfos, ref _readOnlyClassOfServiceAvailabilityInfos);
                return _underlyingClassOfServiceAvailabilityInfos;
            }
        }

        /// <summary>Add an ClassOfServiceAvailabilityInfo to AirAvailabilityInfo</summary>
        /// <param name="classOfServiceAvailabilityInfo">A ClassOfServiceAvailabilityInfo to add</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddClassOfServiceAvailabilityInfo(ClassOfServiceAvailabilityInfo classOfServiceAvailabilityInfo)
        {
            Verify.ArgumentIsNotNull("classOfServiceAvailabilityInfo", classOfServiceAvailabilityInfo);

            // The current list, the count about to be added (here 1) and the limit of 400 are
            // passed in. An empty string returned means the item may be added.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingClassOfServiceAvailabilityInfos, string.Empty, "ClassOfServiceAvailabilityInfo", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
                UnderlyingClassOfServiceAvailabilityInfos.Add(classOfServiceAvailabilityInfo);
            // Callers must check the returned string. A refused item is not added and nothing is
            // thrown.
            return errorMessage;
        }

        /// <summary>Add a collection of ClassOfAvailabilityInfo's to AirAvailability</summary>
        /// <param name="classOfServiceAvailabilityInfos">A collection of ClassOfServiceAvailabilityInfos</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddClassOfServiceAvailabilityInfo(ICollection<ClassOfServiceAvailabilityInfo> classOfServiceAvailabilityInfos)
        {
            Verify.ArgumentIsNotNull("classOfServiceAvailabilityInfos", classOfServiceAvailabilityInfos);

            // The whole batch count is checked at once. A batch of 5 is judged as 5, never item by
            // item, so a batch is either added in full or not at all.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingClassOfServiceAvailabilityInfos, string.Empty, "ClassOfServiceAvailabilityInfo", classOfServiceAvailabilityInfos.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                // Unlike the other collection Add methods in these types, an empty collection is
                // reported as an error instead of being accepted as a no-op.
                if (classOfServiceAvailabilityInfos.Count > 0)
                    UnderlyingClassOfServiceAvailabilityInfos.AddRange(classOfServiceAvailabilityInfos);
                else
                    errorMessage = "Cannot add an empty collection of ClassOfServiceAvailabilityInfo to an AirAvailabilityInfo.";
            }

            return errorMessage;
        }
    }
}
