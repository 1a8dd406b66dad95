/*
 * Serves as the entry point for policy lookups. It resolves a provider plug-in by code through
 * PolicyProvidersHelper, calls its air, car, hotel or rail method, and stamps the call's duration
 * on the response. When no provider matches, it returns a default response with both statuses
 * Disabled. A shared, lazily built instance is offered, and all four methods of an instance share
 * one stopwatch field.
 */
using System.Diagnostics;
using System.ComponentModel.Composition.Hosting;
using Fenvato.PolicyGateway.Helpers;
using Fenvato.PolicyGateway.Interfaces;
using Fenvato.PolicyGateway.Models;

namespace Fenvato.PolicyGateway
{
    public class PolicyGateway
    {
        /// <summary>
        /// The lock and the volatile field back the double-checked creation in Instance.
        /// </summary>
        private static readonly object padlock = new object();
        private static volatile PolicyGateway instance;
        /// <summary>
        /// Built in the constructor, so plug-in discovery runs once per gateway.
        /// </summary>
        private readonly PolicyProvidersHelper extensionsHelper;
        /// <summary>
        /// Restarted before each provider call and stopped in SetElpasedToPolicyResponse; there is
        /// one per instance, shared by all the Get methods.
        /// </summary>
        private Stopwatch watch;

        public PolicyGateway()
        {
            this.extensionsHelper = new PolicyProvidersHelper();
            this.watch = new Stopwatch();
        }

        /// <summary>
        /// Stops the watch and copies Elapsed into the response's Statistics, which
        /// PolicyResponseModel creates non-null; a null response is left alone.
        /// </summary>
        private void SetElpasedToPolicyResponse(PolicyResponseModel policyResponse)
        {
            watch.Stop();

            if (policyResponse != null)
            {
                policyResponse.Statistics.ResponseTime = watch.Elapsed;
            }
        }

        public static PolicyGateway Instance
        {
            get
            {
                // The outer check skips locking once the instance exists; the inner one stops two
                // threads that both passed it from creating two gateways.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new PolicyGateway();
                        }
                    }
                }

                return instance;
            }
        }

        public PolicyResponseModel GetAirPolicies(PolicyRequestModel policyRequest, string providerCode)
        {
            // Returned as is when no provider matches providerCode: both statuses Disabled and all
            // collections empty.
            PolicyResponseModel policyProviderResponse = new PolicyResponseModel { HighlightingStatus = ProviderStatus.Disabled, PreferencingStatus = ProviderStatus.Disabled };

            IPolicyProvider policyProvider = this.extensionsHelper.GetSpecificPolicyProvider(providerCode);
            
            if (policyProvider != null)
            {
                // Only the provider call is timed; the lookup is not.
                this.watch.Restart(); // start stopwatch
                // The provider's response replaces the default one, so a null from the provider is
                // returned as null.
                policyProviderResponse = policyProvider.RetrieveAirPolicies(policyRequest);

                this.SetElpasedToPolicyResponse(policyProviderResponse);
            }

            return policyProviderResponse;
        }

        public PolicyResponseModel GetCarPolicies(PolicyRequestModel policyRequest, string providerCode)
        {
            // Same flow as GetAirPolicies, calling RetrieveCarPolicies.
            PolicyResponseModel policyProviderResponse = new PolicyResponseModel { HighlightingStatus = ProviderStatus.Disabled, PreferencingStatus = ProviderStatus.Disabled };

            IPolicyProvider policyProvider = this.extensionsHelper.GetSpecificPolicyProvider(providerCode);

            if (policyProvider != null)
            {
                this.watch.Restart(); // start stopwatch
                policyProviderResponse = policyProvider.RetrieveCarPolicies(policyRequest);

                this.SetElpasedToPolicyResponse(policyProviderResponse);
            }

            return policyProviderResponse;
        }

        public PolicyResponseModel GetHotelPolicies(PolicyRequestModel policyRequest, string providerCode)
        {
            // Same flow as GetAirPolicies, calling RetrieveHotelPolicies.
            PolicyResponseModel policyProviderResponse = new PolicyResponseModel { HighlightingStatus = ProviderStatus.Disabled, PreferencingStatus = ProviderStatus.Disabled };

            IPolicyProvider policyProvider = this.extensionsHelper.GetSpecificPolicyProvider(providerCode);

            if (policyProvider != null)
            {
                this.watch.Restart(); // start stopwatch
                policyProviderResponse = policyProvider.RetrieveHotelPolicies(policyRequest);

                this.SetElpasedToPolicyResponse(policyProviderResponse);
            }

            return policyProviderResponse;
        }

        public PolicyResponseModel GetRailPolicies(PolicyRequestModel policyRequest, string providerCode)
        {
            // Same flow as GetAirPolicies, calling RetrieveRailPolicies.
            PolicyResponseModel policyProviderResponse = new PolicyResponseModel { HighlightingStatus = ProviderStatus.Disabled, PreferencingStatus = ProviderStatus.Disabled };

            IPolicyProvider policyProvider = this.extensionsHelper.GetSpecificPolicyProvider(providerCode);

            if (policyProvider != null)
            {
                this.watch.Restart(); // start stopwatch
                policyProviderResponse = policyProvider.RetrieveRailPolicies(policyRequest);

                this.SetElpasedToPolicyResponse(policyProviderResponse);
            }

            return policyProviderResponse;
        }
    }
}
