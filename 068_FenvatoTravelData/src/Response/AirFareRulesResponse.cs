/*
 * Keeps a response's fare rules in a private list behind the read-only FareRules view, adding this
 * to what BaseResponse supplies. Both property getters pass the two backing fields by reference to
 * CommonHelper's initializer before returning. Rules enter only through AddFareRule, which
 * validates the number being added against a limit of 400 and appends only when no message comes
 * back. The message is returned so the caller decides what a rejection means.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Response
{
    public class AirFareRulesResponse : BaseResponse
    {
        private ReadOnlyCollection<FareRule> _readOnlyFareRules;
        private List<FareRule> _underlyingFareRules;

        private List<FareRule> UnderlyingFareRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRules, ref _readOnlyFareRules);
                return _underlyingFareRules;
            }
        }

        public ReadOnlyCollection<FareRule> FareRules
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRules, ref _readOnlyFareRules);
                return _readOnlyFareRules;
            }
        }

        #region Validation/Adds

        public string AddFareRule(FareRule fareRule)
        {
            Verify.ArgumentIsNotNull("fareRule", fareRule);

            // The limit 400 is written out here and again in the batch overload, so the two must
            // be changed together.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRules, string.Empty, "Fare Rule", 1, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFareRules.Add(fareRule);
            }

            return validationMessage;
        }

        public string AddFareRule(ICollection<FareRule> fareRules)
        {
            Verify.ArgumentIsNotNull("fareRules", fareRules);

            // fareRules.Count is validated as a single batch, so either all of the rules are
            // appended or none are.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareRules, string.Empty, "Fare Rule", fareRules.Count, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFareRules.AddRange(fareRules);
            }

            return validationMessage;
        }

        #endregion
    }
}
