/*
 * Exports a policy provider through MEF under the provider code GALLADOR. Air, car and hotel calls
 * return a response with preferencing and highlighting disabled and no rules. Only rail calls
 * reach the policy service. For rail, the request's session and security context tokens and the
 * GDS code of the current terminal control are serialized to JSON. That body is POSTed, with the
 * request's JSON web token as the Authorization header, to the endpoint read at construction. The
 * reply is deserialized as one rail preferencing rule; HTTP failures are logged and produce no
 * rule.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using GallaDor.Environment;
using Fenvato.PolicyGateway.Interfaces;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.PolicyProvider.GallaDor.Models;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;


namespace Fenvato.PolicyProvider.GallaDor
{
    /// <summary>
    /// Defines a class representing a GallaDor Policy Extension.
    /// It implements the IPolicyProvider interface and supplies rail preferencing rules retrieved from the policy service.
    /// </summary>
    [Export(typeof(Fenvato.PolicyGateway.Interfaces.IPolicyProvider))]
    [ExportMetadata("ProviderCode", "GALLADOR")]
    public class PolicyExtension : IPolicyProvider
    {
        #region Members
        /// <summary>
        /// Endpoint URL for the policy service, or an empty string when the environment lists no
        /// PolicyDomain entry.
        /// </summary>
        private string _policyServiceEndpoint;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GallaDor.PolicyExtension class.
        /// </summary>
        public PolicyExtension()
        {            
            // Read only once, so endpoint changes made after the provider is created are not seen
            // by later calls.
            this._policyServiceEndpoint = GetPolicyDomainEndpoint();
        }
        #endregion

        #region IPolicyProvider Members        
        /// <summary>
        /// Method for air policy retrieval.
        /// </summary>
        /// <param name="policyRequest"></param>
        /// <returns></returns>
        public PolicyResponseModel RetrieveAirPolicies(PolicyRequestModel policyRequest)
        {
            // Both statuses are disabled, and the request argument is not read.
            PolicyResponseModel policyRulesCollectionResponse = new PolicyResponseModel
            {
               PreferencingStatus = ProviderStatus.Disabled,
               HighlightingStatus = ProviderStatus.Disabled
            };
            
            return policyRulesCollectionResponse;
        }

        /// <summary>
        /// Method for cars policy retrieval.
        /// </summary>
        /// <param name="policyRequest"></param>
        /// <returns></returns>
        public PolicyResponseModel RetrieveCarPolicies(PolicyRequestModel policyRequest)
        {
            // Same disabled response as for air; no rules are supplied.
            PolicyResponseModel policyRulesCollectionResponse = new PolicyResponseModel
            {
                PreferencingStatus = ProviderStatus.Disabled,
                HighlightingStatus = ProviderStatus.Disabled
            };

            return policyRulesCollectionResponse;
        }

        /// <summary>
        /// Method for hotel policy retrieval.
        /// </summary>
        /// <param name="policyRequest"></param>
        /// <returns></returns>
        public PolicyResponseModel RetrieveHotelPolicies(PolicyRequestModel policyRequest)
        {
            // Same disabled response as for air and cars.
            PolicyResponseModel policyRulesCollectionResponse = new PolicyResponseModel
            {
                PreferencingStatus = ProviderStatus.Disabled,
                HighlightingStatus = ProviderStatus.Disabled
            };

            return policyRulesCollectionResponse;
        }

        /// <summary>
        /// Method for rail policy retrieval.
        /// </summary>
        /// <param name="policyRequest"></param>
        /// <returns></returns>
        public PolicyResponseModel RetrieveRailPolicies(PolicyRequestModel policyRequest)
        {
            // Statuses keep the model's defaults here; only the rules collection is filled.
            PolicyResponseModel policyRulesCollectionResponse = new PolicyResponseModel();


            // The stream is either the HTTP response body or an empty MemoryStream after a
            // failure; disposing the StreamReader also closes it.
            using (var sr = new StreamReader(GetCardsFromService(policyRequest)))
            {
                using (JsonReader reader = new JsonTextReader(sr))
                {
                    // Properties the rule model lacks are skipped instead of failing, and explicit
                    // JSON nulls are written to the model's properties.
                    var serializer = new JsonSerializer()
                    {
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        NullValueHandling = NullValueHandling.Include
                    };

                    // An empty stream deserializes to null, so after a failed call the collection
                    // receives no entry.
                    var hostedData = serializer.Deserialize<RailPreferencingRuleModel>(reader);
                    if (hostedData != null)
                    {
                        // At most one rule is added per call, because the body is read as a single
                        // object rather than an array.
                        policyRulesCollectionResponse.PreferencingRulesCollection.Add(hostedData);
                    }
                }
            }                

            return policyRulesCollectionResponse;
        }
        #endregion       

        #region Private Methods

        private Stream GetCardsFromService(PolicyRequestModel policyRequest)
        {
            // Starts as an empty stream, so a failure at any step of the try still returns a
            // readable, zero-length stream.
            Stream receivedStream = new MemoryStream();

            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(_policyServiceEndpoint);
                // ContentLength below is taken from this UTF-8 byte count, not from the string
                // length.
                byte[] buffer = GenerateDataRequest(policyRequest);
                // The token is sent exactly as given, with no scheme prefix added.
                httpWebRequest.Headers.Add("Authorization", policyRequest.JsonWebToken);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = buffer.Length;
                var request = httpWebRequest.GetRequestStream();
                request.Write(buffer, 0, buffer.Length);
                // Closing the request stream completes the body; the response can only be fetched
                // after this.
                request.Close();

                // HttpWebRequest throws WebException for error status codes, so those replies also
                // land in the catch.
                var httpResp = (HttpWebResponse)httpWebRequest.GetResponse();

                receivedStream = httpResp.GetResponseStream();

            }
            catch (System.Exception ex)
            {

                // The error is only logged, and the caller still gets the empty stream.
                Tracing.LogError(ex, "Error calling to Policy Service: ");
            }

            return receivedStream;
        }

        private byte[] GenerateDataRequest(PolicyRequestModel policyRequest)
        {
            // The GDS code comes from the terminal control currently active in the UI, not from
            // the request. It is serialized as
            // {"SessionToken":…,"SecurityContextToken":…,"CurrentGDSCode":…}.
            var cardRequest = new CardsRequest()
            {
                SessionToken = policyRequest.SessionToken,
                SecurityContextToken = policyRequest.SecurityContextToken,
                CurrentGDSCode = UIHelper.Instance.CurrentTEControl.CurrentGds
            };

            string jsonSerialized = JsonConvert.SerializeObject(cardRequest);

            var bytesRequest = Encoding.UTF8.GetBytes(jsonSerialized);
            return bytesRequest;
        }

        /// <summary>
        /// Method to retrieve the endpoint to use for URL calls.
        /// </summary>
        /// <returns></returns>
        private string GetPolicyDomainEndpoint()
        {
            // Stays empty when the key is absent, and that value is passed on to
            // WebRequest.Create.
            string policyDomainEndpoint = string.Empty;

            // Retrieve WebAPI endpoints
            if (EnvironmentHelper.Instance.Endpoints.ContainsKey("PolicyDomain"))
            {
                policyDomainEndpoint = EnvironmentHelper.Instance.Endpoints["PolicyDomain"];
            }

            return policyDomainEndpoint;
        }


        #endregion

    }
}
