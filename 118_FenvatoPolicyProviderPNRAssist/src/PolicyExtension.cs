using System.ComponentModel.Composition;
using Fenvato.PolicyProvider.PNRAssist.Helpers;
using Fenvato.PolicyGateway.Interfaces;
using Fenvato.PolicyGateway.Models;
using Fenvato.Smartpoint.PNRBuilderCustomModel;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Container;
using Autofac;

namespace Fenvato.PolicyProvider.PNRAssist
{
    /// <summary>        
    /// <Description>PolicyGateway Extension for PNR Assist</Description>       
    /// </summary>
    [Export(typeof(IPolicyProvider))]
    [ExportMetadata("ProviderCode", "PNRAssist")]
    public class PolicyExtension : IPolicyProvider
    {
        private readonly PreferencingHelper preferencingHelper;
        private IPnrAssistCoreService pnrAssistCoreService;
        /// <summary>        
        /// <Description>PN Assist Service Instantiation. Using this we can check whether the service is enable or not</Description>       
        /// </summary>
        public PolicyExtension()
        {
            preferencingHelper = new PreferencingHelper();
            // Resolved once per instance from the shared container; construction fails if the
            // container has no registration for the service.
            pnrAssistCoreService = PnrAssistContainer.Instance.Resolve<IPnrAssistCoreService>();
        }
        /// <summary>        
        /// <Description>Override to the PolicyGateway Interface. Call this method when there is a air transaction from any of the Smartpanels.</Description>       
        /// </summary>      
        public PolicyResponseModel RetrieveAirPolicies(PolicyRequestModel policyRequest)
        {
            PolicyResponseModel policyResponse = new PolicyResponseModel();
            // A null request never touches the core service, so authorisation is only read when
            // there is something to answer.
            bool isAuthorizedPNRAssit = policyRequest != null && pnrAssistCoreService.IsAuthorizedPNRAssit;
            // Null requests and unauthorised agents both fall through to ServiceDisabled for
            // preferencing.
            if (policyRequest != null && isAuthorizedPNRAssit)
            {
                // Requests that are not the PNR Assist subtype come from a Smartpanel fare search
                // and take the fare-search path.
                if (policyRequest is PnrAssistPolicyRequestModel)
                {
                    PnrAssistPolicyRequestModel pnrAssistpolicyRequest = policyRequest as PnrAssistPolicyRequestModel;
                    // Only an explicit FareQuote modality gets fare-quote modifiers; every other
                    // modality of a PNR Assist request is treated as filed fare.
                    if (pnrAssistpolicyRequest != null && pnrAssistpolicyRequest.AirRequestModality == AirPreferencingModality.BenchmarkingFareQuoteModifiers)
                        policyResponse = preferencingHelper.GetFareQuotationModifiers(pnrAssistpolicyRequest);
                    else
                        policyResponse = preferencingHelper.GetFiledFareModifiers(pnrAssistpolicyRequest);
                }
                else
                    policyResponse = preferencingHelper.GetSmartpanelFSModifiers(policyRequest);
            }
            else
                policyResponse.PreferencingStatus = ProviderStatus.ServiceDisabled;
            // Set after every branch so highlighting is reported as not available even when a
            // helper returned a populated response.
            policyResponse.HighlightingStatus = ProviderStatus.NotAvailable;
            return policyResponse;
        }
        /// <summary>        
        /// <Description>Override to the PolicyGateway Interface. Call this method when there is a car transaction from any of the Smartpanels.</Description>       
        /// </summary>      
        public PolicyResponseModel RetrieveCarPolicies(PolicyRequestModel policyRequest)
        {
            // Car, hotel and rail are never preferenced or highlighted, whatever the request
            // holds, including null.
            return new PolicyResponseModel
            {
                PreferencingStatus = ProviderStatus.NotAvailable,
                HighlightingStatus = ProviderStatus.NotAvailable
            };
        }
        /// <summary>        
        /// <Description>Override to the PolicyGateway Interface. Call this method when there is a hotel transaction from any of the Smartpanels.</Description>       
        /// </summary>      
        public PolicyResponseModel RetrieveHotelPolicies(PolicyRequestModel policyRequest)
        {
            return new PolicyResponseModel
            {
                PreferencingStatus = ProviderStatus.NotAvailable,
                HighlightingStatus = ProviderStatus.NotAvailable
            };
        }
        /// <summary>        
        /// <Description>Override to the PolicyGateway Interface. Call this method when there is a rail transaction from any of the Smartpanels.</Description>       
        /// </summary>  
        public PolicyResponseModel RetrieveRailPolicies(PolicyRequestModel policyRequest)
        {
            return new PolicyResponseModel
            {
                PreferencingStatus = ProviderStatus.NotAvailable,
                HighlightingStatus = ProviderStatus.NotAvailable
            };
        }
    }
}
