/*
 * Groups three capped collections describing how a service rule applies: service data entries,
 * applicability levels and application limits. It also exposes a free-text
 * ProviderDefinedApplicableLevels field. Each collection is a private List paired with a
 * ReadOnlyCollection, and every getter calls
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection on that pair before returning either
 * field. Callers read the public read-only views and grow the lists only through the Add methods.
 * Each Add method asks ValidationHelper.ValidateMaximumInCollection whether the new count fits
 * under a cap of 400. A null or empty message means the items were added; any other message is
 * returned and the list stays as it was.
 */
#region Namespace Declarations

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This class provides rule application level details for travel services.
    /// </summary>
    public class ServiceRuleApplicationLevel
    {
        #region Data Members

        /// <summary>
        /// Read-only view of the service data list; assigned only through the helper's ref
        /// parameter.
        /// </summary>
        private ReadOnlyCollection<ServiceData> _readOnlyServiceDatas;
        /// <summary>
        /// Backing list for service data, changed only by the AddServiceData overloads.
        /// </summary>
        private List<ServiceData> _underlyingServiceDatas;

        /// <summary>
        /// Read-only view of the applicability levels, handed to callers by ApplicableLevels.
        /// </summary>
        private ReadOnlyCollection<OptionalServiceApplicability> _readOnlyApplicableLevels;
        /// <summary>
        /// Backing list of applicability levels; it holds enum values, so entries are plain values,
        /// not references.
        /// </summary>
        private List<OptionalServiceApplicability> _underlyingApplicableLevels;
        
        /// <summary>
        /// Read-only view of the application limits, handed to callers by ApplicationLimits.
        /// </summary>
        private ReadOnlyCollection<ServiceApplicationLimit> _readOnlyApplicationLimits;
        /// <summary>
        /// Backing list of ServiceApplicationLimit objects, changed only by the
        /// AddApplicationLimits overloads.
        /// </summary>
        private List<ServiceApplicationLimit> _underlyingApplicationLimits;

        #endregion

        #region Internal Lazy Loading Properties
        /// <summary>
        /// Private mutable access used by the AddServiceData overloads; the helper call runs before
        /// the list is returned.
        /// </summary>
        private List<ServiceData> UnderlyingServiceDatas{
            get
            {
                // Both fields go by ref so the helper can assign the list and its view together.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingServiceDatas,
                                                                           ref this._readOnlyServiceDatas);
                return _underlyingServiceDatas;
            }
        }

        /// <summary>
        /// Mutable access for the AddApplicatonLevel overloads, following the same
        /// helper-then-return order.
        /// </summary>
        private List<OptionalServiceApplicability> UnderlyingApplicableLevels
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingApplicableLevels,
                                                                           ref this._readOnlyApplicableLevels);
                return _underlyingApplicableLevels;
            }
        }

        /// <summary>
        /// Mutable access for the AddApplicationLimits overloads, following the same
        /// helper-then-return order.
        /// </summary>
        private List<ServiceApplicationLimit> UnderlyingApplicationLimits
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingApplicationLimits,
                                                                           ref this._readOnlyApplicationLimits);
                return _underlyingApplicationLimits;
            }
        }
        #endregion

        #region Public Lazy Loading Properties

        /// <summary>
        /// ServiceDatas
        /// The ServiceDatas property lazy loading created
        /// </summary>
        public ReadOnlyCollection<ServiceData> ServiceDatas
        {
            // Runs the helper on the same pair as UnderlyingServiceDatas, so reading before any
            // add still goes through initialization.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingServiceDatas,
                                                                           ref this._readOnlyServiceDatas);
                return _readOnlyServiceDatas;
            }
        }

        /// <summary>
        /// ApplicableLevels
        /// The ApplicableLevels property lazy loading created
        /// </summary>
        public ReadOnlyCollection<OptionalServiceApplicability> ApplicableLevels
        {
            // Returns the view over the applicability levels after the same helper call.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingApplicableLevels,
                                                                           ref this._readOnlyApplicableLevels);
                return _readOnlyApplicableLevels;
            }
        }

        /// <summary>
        /// ApplicationLimits
        /// The ApplicationLimits property lazy loading created
        /// </summary>
        public ReadOnlyCollection<ServiceApplicationLimit> ApplicationLimits
        {
            // Returns the view over the application limits after the same helper call.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingApplicationLimits,
                                                                           ref this._readOnlyApplicationLimits);
                return _readOnlyApplicationLimits;
            }
        }
        #endregion
        /// <summary>
        /// Public field, not a property: any caller can read or overwrite it, and it is independent
        /// of the three lists and their caps.
        /// </summary>
        public string ProviderDefinedApplicableLevels;


        #region Public Methods

        /// <summary>
        /// AddServiceData
        /// Add a ServiceData to ServiceDatas ReadOnlyCollection
        /// </summary>
        /// <param name="serviceData">serviceData is to be added</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <returns>Possible message to word added</returns>
        public string AddServiceData(ServiceData serviceData)
        {
            // Null is rejected before the count check, so a null entry never reaches the list.
            Verify.ArgumentIsNotNull("serviceData", serviceData);

            // Requests one more slot under a cap of 400; the empty name argument is passed as is
            // to the helper.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingServiceDatas,
                                                                               string.Empty, "ServiceData",
                                                                               1, 400);

            // A null or empty message is the only success signal; otherwise the message is
            // returned and nothing is added.
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingServiceDatas.Add(serviceData);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddServiceData
        /// Add ServiceData to ServiceDatas ReadOnlyCollection
        /// </summary>
        /// <param name="serviceDatas">serviceData is to be added</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <returns>Possible message to word added</returns>
        public string AddServiceData(ICollection<ServiceData> serviceDatas)
        {
            Verify.ArgumentIsNotNull("serviceDatas", serviceDatas);

            // Passes the full incoming count, so a batch is all-or-nothing. For example, 5 entries
            // are checked as 5 slots at once, and none are added if a message comes back.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingServiceDatas,
                                                                               string.Empty, "ServiceData",
                                                                               serviceDatas.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                // AddRange keeps the incoming order after any existing entries.
                UnderlyingServiceDatas.AddRange(serviceDatas);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddApplicatonLevel
        /// Add a ApplicatonLevel to ApplicableLevels ReadOnlyCollection
        /// </summary>
        /// <param name="optionalServiceApplicability">optionalServiceApplicability is to be added</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <returns>Possible message to word added</returns>
        public string AddApplicatonLevel(OptionalServiceApplicability optionalServiceApplicability)
        {
            Verify.ArgumentIsNotNull("OptionalServiceApplicability", optionalServiceApplicability);

            // Single-level add checked against the same cap of 400 as the other collections.
            string errorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicableLevels, string.Empty,
                                                             "OptionalServiceApplicability", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingApplicableLevels.Add(optionalServiceApplicability);
            }

            return errorMessage;
        }


        /// <summary>
        /// AddApplicatonLevel
        /// Add ApplicatonLevel list to ApplicableLevels ReadOnlyCollection
        /// </summary>
        /// <param name="optionalServiceApplicabilities">optionalServiceApplicability is to be added</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <returns>Possible message to word added</returns>
        public string AddApplicatonLevel(ICollection<OptionalServiceApplicability> optionalServiceApplicabilities)
        {
            Verify.ArgumentIsNotNull("OptionalServiceApplicability", optionalServiceApplicabilities);

            // Batch check using the incoming count; an empty collection is checked with a count of
            // 0.
            string errorMessage =
                ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicableLevels, string.Empty,
                                                             "optionalServiceApplicabilities",
                                                             optionalServiceApplicabilities.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingApplicableLevels.AddRange(optionalServiceApplicabilities);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddApplicationLimits
        /// </summary>
        public string AddApplicationLimits(ServiceApplicationLimit applicationLimit)
        {
            Verify.ArgumentIsNotNull("OptionalServiceApplicationLimit", ApplicationLimits);

            // Requests one more slot in the limits list under the cap of 400.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicationLimits, string.Empty,
                                                                               "OptionalServiceApplicationLimit", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingApplicationLimits.Add(applicationLimit);
            }

            return errorMessage;
        }

        /// <summary>
        /// AddApplicationLimits
        /// </summary>
        public string AddApplicationLimits(ICollection<ServiceApplicationLimit> applicationLimits)
        {
            // A null collection is rejected before its Count is read in the check below.
            Verify.ArgumentIsNotNull("applicationLimits", applicationLimits);

            // All-or-nothing batch check for limits, counting every incoming entry.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicationLimits, string.Empty,
                                                                               "OptionalServiceApplicationLimit",
                                                                               applicationLimits.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingApplicationLimits.AddRange(applicationLimits);
            }

            return errorMessage;
        }
        #endregion
    }
}
