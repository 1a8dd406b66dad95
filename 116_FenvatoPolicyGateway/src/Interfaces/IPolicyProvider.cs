/*
 * Contract for provider plug-ins: one retrieval method per travel type, each taking a request and
 * returning rules, messages and statuses in a response.
 */
using Fenvato.PolicyGateway.Models;

namespace Fenvato.PolicyGateway.Interfaces
{
    public interface IPolicyProvider
    {
        PolicyResponseModel RetrieveAirPolicies(PolicyRequestModel policyRequest);
        PolicyResponseModel RetrieveCarPolicies(PolicyRequestModel policyRequest);
        PolicyResponseModel RetrieveHotelPolicies(PolicyRequestModel policyRequest);
        PolicyResponseModel RetrieveRailPolicies(PolicyRequestModel policyRequest);
    }
}
