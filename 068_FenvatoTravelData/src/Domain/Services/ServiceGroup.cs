namespace Fenvato.TravelData.Domain.Services
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Service group over all type of services.
    /// </summary>
    public class ServiceGroup
    {
        /// <summary>
        /// Maximum number of service subgroup element in service group array.
        /// </summary>
        private const int _maximumServiceSubGroups = 15;
        
        /// <summary>
        /// Unmodifiable list of underlying subgroup delgations in this object.
        /// </summary>
        private ReadOnlyCollection<ServiceSubGroup> _readOnlyServiceSubGroups = null;

        /// <summary>
        /// Underlying list of service subgroup.
        /// </summary>
        private List<ServiceSubGroup> _underlyingServiceSubGroups = null;

        /// <summary>
        /// Gets or sets a list service subgroup.
        /// </summary>
        private List<ServiceSubGroup> UnderlyingServiceSubGroups
        {
            // Subgroups use the same lazy list-and-wrapper pairing as OptionalService.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingServiceSubGroups, ref this._readOnlyServiceSubGroups);
                return this._underlyingServiceSubGroups;
            }
        }

        /// <summary>
        /// Added for external users to have schema complaint flexibility in instantiating this object
        /// </summary>
        /// <param name="code">Service Group</param>
        public ServiceGroup(string code)
        {
            // The group code is required and cannot be changed after construction.
            Verify.ArgumentIsNotNullOrEmpty("code", code);
            Code = code;
        }

        /// <summary>
        /// Added for external users to have schema compliant flexibility in instantiating this object
        /// </summary>
        /// <param name="code">Service Group</param>
        /// <param name="serviceSubGroups">ServiceSubGroup</param>
        public ServiceGroup(string code, ICollection<ServiceSubGroup> serviceSubGroups)
        {
            Verify.ArgumentIsNotNullOrEmpty("code", code);
            // The collection must be non-null. Subgroups are stored through the same capped add
            // path as later additions.
            Verify.ArgumentIsNotNull("serviceSubGroups", serviceSubGroups);
            Code = code;

            // If the collection holds more than 15 subgroups, validation fails, no subgroup is
            // stored, and the constructor's message is discarded. The group is then left empty.
            AddServiceSubGroup(serviceSubGroups);
        }

        /// <summary>
        /// Get the service group
        /// </summary>
        public string Code
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the service subgroup for this service group
        /// </summary>
        public ReadOnlyCollection<ServiceSubGroup> ServiceSubGroups
        {
            get
            {
                // The collection is never null and reflects the live subgroup list.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingServiceSubGroups, ref this._readOnlyServiceSubGroups);
                return this._readOnlyServiceSubGroups;
            }
        }
        
        /// <summary>
        /// Add single ServiceSubGroup to list of ServiceSubGroup object.
        /// </summary>
        /// <param name="serviceSubGroup">ServiceSubGroup object to add to ServiceSubGroups list</param>
        public string AddServiceSubGroup(ServiceSubGroup serviceSubGroup)
        {
            Verify.ArgumentIsNotNull("subServiceGroup", serviceSubGroup);
            // Subgroups are capped at 15. For example, 14 existing subgroups accept one more and
            // 15 do not.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingServiceSubGroups, string.Empty, "ServiceSubGroup", 1, _maximumServiceSubGroups);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingServiceSubGroups.Add(serviceSubGroup);
            }

            return validationMessageResult;
        }

        /// <summary>
        /// Add list of service subgroup
        /// </summary>
        /// <param name="serviceSubGroups">Service Service Group List</param>
        public string AddServiceSubGroup(ICollection<ServiceSubGroup> serviceSubGroups)
        {
            Verify.ArgumentIsNotNull("serviceSubGroups", serviceSubGroups);
            // A batch is stored only if the existing count plus the batch size stays within 15.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingServiceSubGroups, string.Empty, "ServiceSubGroup", serviceSubGroups.Count, _maximumServiceSubGroups);
            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingServiceSubGroups.AddRange(serviceSubGroups);
            }
            return validationMessageResult;
        }
    }
}
