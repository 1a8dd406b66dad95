/*
 * Groups optional services with their rules, an optional total and at most one service group. Each
 * list sits in a private List with a ReadOnlyCollection view. Callers read the views and change
 * the contents only through the Add methods, which reach the lists through private getters that
 * call the shared helper first. Constructors require at least one service, and rules or a total
 * can be supplied with it. Groups are added only later, through a limit check that returns an
 * error message instead of throwing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Services
{
    public class OptionalServiceInfo
    {
        /// <summary>
        /// Rejects a null service and adds the single one given, so an instance built this way
        /// starts with exactly one service. Rules, groups and total stay unset.
        /// </summary>
        public OptionalServiceInfo(OptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);
            UnderlyingOptionalServices.Add(optionalService);
        }

        /// <summary>
        /// A null collection throws through Verify, and an empty one throws ArgumentException
        /// before anything is added, so at least one service is always present. Items are appended
        /// in the order the collection enumerates them.
        /// </summary>
        public OptionalServiceInfo(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);
            if (optionalServices.Count == 0)
            {
                throw new System.ArgumentException(
                    "Cannot create an OptionalServiceInfo with an empty collection of OptionalService objects.");
            }
            AddOptionalService(optionalServices);
        }

        /// <summary>
        /// Runs the same checks as the collection constructor plus a null check on the total, which
        /// is stored only after the services are added. A throw on either argument means no
        /// instance is created.
        /// </summary>
        public OptionalServiceInfo(
            ICollection<OptionalService> optionalServices,
            OptionalServicesTotal optionalServicesTotal)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);
            Verify.ArgumentIsNotNull("optionalServicesTotal", optionalServicesTotal);
            if (optionalServices.Count == 0)
            {
                throw new System.ArgumentException(
                    "Cannot create an OptionalServiceInfo with an empty collection of OptionalService objects.");
            }
            AddOptionalService(optionalServices);
            this.OptionalServicesTotal = optionalServicesTotal;
        }

        /// <summary>
        /// Rules are null-checked but, unlike services, may be empty. Services are added before
        /// rules.
        /// </summary>
        public OptionalServiceInfo(
            ICollection<OptionalService> optionalServices,
            ICollection<ServiceRule> optionalServiceRules)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);
            Verify.ArgumentIsNotNull("optionalServiceRules", optionalServiceRules);
            if (optionalServices.Count == 0)
            {
                throw new System.ArgumentException(
                    "Cannot create an OptionalServiceInfo with an empty collection of OptionalService objects.");
            }
            AddOptionalService(optionalServices);
            AddOptionalServiceRule(optionalServiceRules);
        }

        #region Public Properties

        /// <summary>
        /// Calls the helper with both backing fields by ref before returning the view, the same
        /// call the private getter makes, so reads and writes work on one list/view pair.
        /// </summary>
        public ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingOptionalServices,
                    ref _readOnlyOptionalServices);
                return this._readOnlyOptionalServices;
            }
        }

        public ReadOnlyCollection<ServiceRule> OptionalServiceRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingOptionalServiceRules,
                    ref _readOnlyOptionalServiceRules);
                return this._readOnlyOptionalServiceRules;
            }
        }

        /// <summary>
        /// Returns the total amount for all Optional services.
        /// </summary>
        public OptionalServicesTotal OptionalServicesTotal { get; internal set; }

        /// <summary>
        /// Returns the optional service group 
        /// </summary>
        public ReadOnlyCollection<ServiceGroup> OptionalServiceGroups
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServiceGroups, ref _readOnlyOptionalServiceGroups);
                return this._readOnlyOptionalServiceGroups;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Private getters hand out the mutable list behind each view. The Add methods use these
        /// getters rather than the fields so the helper runs before any write.
        /// </summary>
        private List<OptionalService> UnderlyingOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingOptionalServices,
                    ref _readOnlyOptionalServices);
                return this._underlyingOptionalServices;
            }
        }

        private List<ServiceRule> UnderlyingOptionalServiceRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingOptionalServiceRules,
                    ref _readOnlyOptionalServiceRules);
                return this._underlyingOptionalServiceRules;
            }
        }

        private List<ServiceGroup> UnderlyingOptionalServiceGroups
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServiceGroups, ref _readOnlyOptionalServiceGroups);
                return this._underlyingOptionalServiceGroups;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Appends with no duplicate check and no size limit. A null service throws instead of
        /// being stored.
        /// </summary>
        public void AddOptionalService(OptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);
            UnderlyingOptionalServices.Add(optionalService);
        }

        /// <summary>
        /// The collection is null-checked but may be empty, in which case nothing changes. Unlike
        /// groups, no limit applies to services.
        /// </summary>
        public void AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);
            UnderlyingOptionalServices.AddRange(optionalServices);
        }

        public void AddOptionalServiceRule(ServiceRule serviceRule)
        {
            Verify.ArgumentIsNotNull("serviceRule", serviceRule);
            UnderlyingOptionalServiceRules.Add(serviceRule);
        }

        public void AddOptionalServiceRule(ICollection<ServiceRule> optionalServiceRules)
        {
            Verify.ArgumentIsNotNull("optionalServiceRules", optionalServiceRules);
            UnderlyingOptionalServiceRules.AddRange(optionalServiceRules);
        }

        /// <summary>
        /// Returns an error message instead of throwing when the limit check fails. The helper gets
        /// the current groups, a count of 1 to add and a limit of 1, and the group is appended only
        /// when the message is null or empty. For example, with one group already stored, a second
        /// group is checked as 1 more against a limit of 1.
        /// </summary>
        public string AddOptionalServiceGroup(ServiceGroup optionalServiceGroup)
        {
            Verify.ArgumentIsNotNull("ServiceGroup", optionalServiceGroup);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingOptionalServiceGroups, "Optional", "ServiceGroup", 1, 1);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingOptionalServiceGroups.Add(optionalServiceGroup);
            }
            return errorMessage;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Backing pairs: each List holds the data and each ReadOnlyCollection is the view a public
        /// property returns. The helper receives both fields of a pair by ref in one call.
        /// </summary>
        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private List<OptionalService> _underlyingOptionalServices;
        private ReadOnlyCollection<ServiceRule> _readOnlyOptionalServiceRules;
        private List<ServiceRule> _underlyingOptionalServiceRules;
        private ReadOnlyCollection<ServiceGroup> _readOnlyOptionalServiceGroups;
        private List<ServiceGroup> _underlyingOptionalServiceGroups;

        #endregion
    }
}
