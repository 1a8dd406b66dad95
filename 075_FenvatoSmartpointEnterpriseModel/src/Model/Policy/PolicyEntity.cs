/*
 * Plain request and response shapes for frequent-traveller card population. A
 * CardPopulationResponse holds one tenant's cards, each card holds population rules, and each rule
 * holds up to two PopulationRuleResponse values. The response types embed full lookup objects
 * (CardTypeResponse, CardIdentifierTypeResponse, RemarkTypeResponse). The matching request types
 * carry only integer keys, such as CardTypeIdFky and RemarkTypeIdFky. None of these classes has
 * serialization or mapping attributes, and their only logic is list setup in constructors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.Policy
{
    public class CardTypeResponse
    {
        public int Id { get; set; }
        public int Code { get; set; }
        public string Description { get; set; }
    }

    public class CardIdentifierTypeResponse
    {
        public int Id { get; set; }
        public int Code { get; set; }
        public string Description { get; set; }
    }

    public class FrequentTravellerCardResponse
    {
        public FrequentTravellerCardResponse()
        {
            // Starting with an empty list lets callers add rules at once without a null check.
            FrequentTravellerCardPopulationRules = new List<FrequentTravellerCardPopulationRuleResponse>();
        }

        public long Id { get; set; }
        public CardTypeResponse CardType { get; set; }
        public CardIdentifierTypeResponse CardIdentifierType { get; set; }
        public List<FrequentTravellerCardPopulationRuleResponse> FrequentTravellerCardPopulationRules { get; set; }
    }

    public class FrequentTravellerCardPopulationRuleResponse
    {
        public long Id { get; set; }
        public PopulationRuleResponse PopulationRule { get; set; }
        /// <summary>
        /// This second rule is separate from PopulationRule, and both are null on a new instance
        /// because nothing sets them.
        /// </summary>
        public PopulationRuleResponse ReferenceNumberPopulationRule { get; set; }
        public bool PreSelectCard { get; set; }
    }

    public class RemarkTypeResponse
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string GdsCode { get; set; }
        public string Prefix { get; set; }
    }

    public class PopulationRuleResponse
    {
        public long Id { get; set; }
        public string Value { get; set; }
        public bool IsRegex { get; set; }
        public RemarkTypeResponse RemarkType { get; set; }
    }

    public class CardPopulationResponse
    {
        public CardPopulationResponse()
        {
            FrequentTravellerCards = new List<FrequentTravellerCardResponse>();
        }

        public string TenantIdentifier { get; set; }
        /// <summary>
        /// ModifiedDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime ModifiedDate { get; set; }
        public List<FrequentTravellerCardResponse> FrequentTravellerCards { get; set; }
    }


    /// <summary>
    /// Carries only Id and Description, while CardIdentifierTypeResponse also carries Code.
    /// </summary>
    public class CardIdentifierTypeRequest
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }

    public class FrequentTravellerCardRequest
    {
        public FrequentTravellerCardRequest()
        {
            FrequentTravellerCardPopulationRules = new List<FrequentTravellerCardPopulationRuleRequest>();
        }

        public long Id { get; set; }
        public int CardTypeIdFky { get; set; }
        public int CardIdentifierTypeIdFky { get; set; }
        public List<FrequentTravellerCardPopulationRuleRequest> FrequentTravellerCardPopulationRules { get; set; }
    }

    public class FrequentTravellerCardPopulationRuleRequest
    {
        public long Id { get; set; }
        public PopulationRuleRequest PopulationRule { get; set; }
        public PopulationRuleRequest ReferenceNumberPopulationRule { get; set; }
        public bool PreSelectCard { get; set; }
    }

    public class PopulationRuleRequest
    {
        public long Id { get; set; }
        public string Value { get; set; }
        public bool IsRegex { get; set; }
        public int RemarkTypeIdFky { get; set; }
    }

    public class CardPopulationRequest
    {
        public string TenantIdentifier { get; set; }
        /// <summary>
        /// Unlike CardPopulationResponse, no constructor creates this list, so it stays null until
        /// it is assigned.
        /// </summary>
        public List<FrequentTravellerCardRequest> FrequentTravellerCards { get; set; }
    }


    /// <summary>
    /// Tenant is a long id here, whereas the other shapes name the tenant by the TenantIdentifier
    /// string.
    /// </summary>
    public class GetCardPopulationRequest
    {
        public long Tenant { get; set; }
        public int CardType { get; set; }
    }
}
