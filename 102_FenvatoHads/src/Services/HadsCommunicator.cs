/*
 * Posts an XML request body to the HADS endpoint chosen by the configured environment and returns
 * the pending RestSharp response task. The request body is logged first. The endpoint and path are
 * then picked from settings, a client is built unless one is supplied, and the call is started
 * without being awaited.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Fenvato.Core.Services;
using Fenvato.Hads.Interfaces;

namespace Fenvato.Hads.Services
{
    public class HadsCommunicator : IHadsCommunicator
    {
        private readonly ILoggingService loggingService;
        private readonly Core.Settings.Interfaces.ISettingsManager settingsManager;

        public HadsCommunicator(ILoggingService loggingService, Core.Settings.Interfaces.ISettingsManager settingsManager)
        {
            this.loggingService = loggingService;
            this.settingsManager = settingsManager;
        }

        public Task<IRestResponse> SendRequestAsync(string requestBody, CancellationToken cancellationToken, IRestClient specificRestClient = null)
        {
            loggingService.LogInfo("Request *Attached", requestBody);
            Task<IRestResponse> response;
            try
            {
                string endpoint = null;
                string apiPath = null;
                // Prod and PreProd read Endpoint and ApiPath, UT and QA read the copy settings,
                // and any other environment leaves both null.
                switch (this.settingsManager.SmartpointEnvironment)
                {
                    // Prod and PreProd share the main endpoint, while UT and QA
                    // share the copy endpoint.
                    case Core.Settings.SmartpointEnvironmentType.Prod:
                    case Core.Settings.SmartpointEnvironmentType.PreProd:
                        endpoint = this.settingsManager.HadsClientSettings.Endpoint;
                        apiPath = this.settingsManager.HadsClientSettings.ApiPath;
                        break;

                    case Core.Settings.SmartpointEnvironmentType.UT:
                    case Core.Settings.SmartpointEnvironmentType.QA:
                        endpoint = this.settingsManager.HadsClientSettings.CopyEndpoint;
                        apiPath = this.settingsManager.HadsClientSettings.CopyApiPath;
                        break;
                    default:
                        break;
                }

                // When specificRestClient is given, it replaces the client built from the
                // endpoint, though apiPath still comes from settings.
                var restClient = specificRestClient ?? new RestClient(endpoint);

                var request = new RestRequest(apiPath, Method.POST);
                request.AddParameter("text/xml", requestBody, ParameterType.RequestBody);
                // Only the QA environment gets a Basic Authorization header, built from the Base64
                // of a fixed UTF-8 credential string.
                if (this.settingsManager.SmartpointEnvironment == Core.Settings.SmartpointEnvironmentType.QA)
                {
                    var auth = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("<username>:<password>"));
                    request.AddParameter("Authorization", "Basic " + auth, ParameterType.HttpHeader);
                }

                // The task is returned unawaited, so failures during execution surface in the task
                // and bypass the catch below.
                response = restClient.ExecuteTaskAsync(request, cancellationToken);
            }
            catch (Exception exc)
            {
                // Logs synchronous failures from setup, such as building the client or request,
                // then rethrows them unchanged.
                loggingService.LogError(exc);
                throw;
            }

            return response; 
        }
    }
}
