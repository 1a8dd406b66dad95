/*
 * Keeps special service requests and their service rules in two private lists, each paired with a
 * read-only collection that callers see. Every accessor first runs
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection on its pair, so no constructor
 * prepares them. Additions go only through the AddSpecialServiceRequest and
 * AddSpecialServiceRequestRule overloads. Each overload checks its argument, then passes
 * ValidationHelper.ValidateMaximumInCollection the current list, the count to add and 400, and
 * adds only when the returned message is null or empty. The message is returned in every case, so
 * callers must check it to learn whether anything was added.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Class to store Special service request and special service request rules informations.
    /// </summary>
    public class SpecialServiceRequestInfo
    {
        /// <summary>
        /// Read-only view handed out by SpecialServiceRequests; it is always passed to the helper
        /// together with the list below, by ref.
        /// </summary>
        private ReadOnlyCollection<SpecialServiceRequest> _readOnlySpecialServiceRequests;
        private List<SpecialServiceRequest> _underlyingSpecialServiceRequests;

        private ReadOnlyCollection<ServiceRule> _readOnlySpecialServiceRequestRules;
        private List<ServiceRule> _underlyingSpecialServiceRequestRules;

        /// <summary>
        /// Private accessor used by the Add methods. It runs the helper too, so adds work even if
        /// the public property was never read.
        /// </summary>
        private List<SpecialServiceRequest> UnderlyingSpecialServiceRequests
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequests,
                    ref _readOnlySpecialServiceRequests);
                return _underlyingSpecialServiceRequests;
            }
        }

        private List<ServiceRule> UnderlyingSpecialServiceRequestRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequestRules,
                    ref _readOnlySpecialServiceRequestRules);
                return _underlyingSpecialServiceRequestRules;
            }
        }

        /// <summary>
        /// Read only collection of special service request information.
        /// </summary>
        public ReadOnlyCollection<SpecialServiceRequest> SpecialServiceRequests
        {
            // Runs the same helper call as the private accessor, so reading this before any add
            // still gets the pair prepared.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequests,
                    ref _readOnlySpecialServiceRequests);
                return _readOnlySpecialServiceRequests;
            }
        }

        /// <summary>
        /// Read only collection of special service request rule information.
        /// </summary>
        public ReadOnlyCollection<ServiceRule> SpecialServiceRequestRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecialServiceRequestRules,
                    ref _readOnlySpecialServiceRequestRules);
                return _readOnlySpecialServiceRequestRules;
            }
        }

        /// <summary>
        /// Method to add the SpecialServiceRequest to the collection.
        /// </summary>
        /// <param name="specialServiceRequest">specialServiceRequest</param>
        /// <returns>Error message string</returns>
        public string AddSpecialServiceRequest(SpecialServiceRequest specialServiceRequest)
        {
           // The null check runs before validation, so a null argument never reaches the helper or
           // the list.
           Verify.ArgumentIsNotNull("specialServiceRequest", specialServiceRequest);

            // Single add: passes an empty label, 1 as the number being added, and 400, the value
            // all four Add methods share.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                                            UnderlyingSpecialServiceRequests,
                                            string.Empty,
                                            "SpecialServiceRequest", 1, 400);

            // Null or empty means success. Any other text leaves the list unchanged and is
            // returned as is.
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingSpecialServiceRequests.Add(specialServiceRequest);
            }

            return errorMessage;
        }

        /// <summary>
        /// Method to add the SpecialServiceRequests to the collection.
        /// </summary>
        /// <param name="specialServiceRequests">specialServiceRequests</param>
        /// <returns>Error message string</returns>
        public string AddSpecialServiceRequest(ICollection<SpecialServiceRequest> specialServiceRequests)
        {
            Verify.ArgumentIsNotNull("specialServiceRequests", specialServiceRequests);

            // Passes the incoming collection's Count so the whole batch is judged at once; for
            // example, 10 requests asks about adding 10.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                                            UnderlyingSpecialServiceRequests,
                                            string.Empty,
                                            "SpecialServiceRequest",
                                            specialServiceRequests.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                // The batch goes in whole, or not at all when the message is non-empty; there is
                // no partial add. Duplicates and null items inside the collection are not checked
                // here.
                UnderlyingSpecialServiceRequests.AddRange(specialServiceRequests);
            }

            return errorMessage;
        }

        /// <summary>
        /// Method to add the SpecialServiceRequestRule to the collection.
        /// </summary>
        /// <param name="specialServiceRequestRule">specialServiceRequestRule</param>
        /// <returns>Error message string</returns>
        public string AddSpecialServiceRequestRule(ServiceRule specialServiceRequestRule)
        {
            Verify.ArgumentIsNotNull("specialServiceRequestRule", specialServiceRequestRule);

            // Unlike the request methods, rule adds pass "Special Request" as the label; the count
            // of 1 and the 400 follow the same pattern.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                                            UnderlyingSpecialServiceRequestRules,
                                            "Special Request",
                                            "ServiceRule", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingSpecialServiceRequestRules.Add(specialServiceRequestRule);
            }

            return errorMessage;
        }

        /// <summary>
        /// Method to add the SpecialServiceRequestRules to the collection.
        /// </summary>
        /// <param name="specialServiceRequestRules">specialServiceRequestRules</param>
        /// <returns>Error message string</returns>
        public string AddSpecialServiceRequestRule(ICollection<ServiceRule> specialServiceRequestRules)
        {
            Verify.ArgumentIsNotNull("specialServiceRequestRules", specialServiceRequestRules);

            // Batch form for rules, judged on the incoming Count in one call, like the request
            // batch above.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                                            UnderlyingSpecialServiceRequestRules,
                                            "Special Request",
                                            "ServiceRule",
                                            specialServiceRequestRules.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingSpecialServiceRequestRules.AddRange(specialServiceRequestRules);
            }

            return errorMessage;
        }
    }
}
