/*
 * Sends JSON POST requests to the hotel content API and returns the pending RestSharp response
 * task. Each public send method logs the body, picks a path from the client settings and calls
 * GetTask. GetTask builds a request with Basic credentials and a five-second timeout, then runs it
 * on a new RestClient for the configured endpoint. A continuation logs any fault, and the caller
 * still receives the original task.
 */
using RestSharp;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Services;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced.Services
{
    [ExcludeFromCodeCoverage]

    public class HcpApiCommunicator : IHcpApiCommunicator
    {
        private readonly ILoggingService loggingService;
        private readonly ISettingsManager settingsManager;
        /// <summary>
        /// Five seconds as milliseconds (5000), because RestRequest.Timeout is measured in
        /// milliseconds.
        /// </summary>
        private readonly int timeoutPeriod = (int)TimeSpan.FromSeconds(5).TotalMilliseconds;

        public HcpApiCommunicator(
            ILoggingService loggingService,
            ISettingsManager settingsManager)
        {
            this.loggingService = loggingService;
            this.settingsManager = settingsManager;
        }

        public Task<IRestResponse> SendHotelDetailsRequestAsync(string requestBody, CancellationToken cancellationToken)
        {
            loggingService.LogInfo("Request *Attached", requestBody);
            // Uses SearchApiPath from the client settings, which are read on every call rather
            // than stored in the constructor.
            return GetTask(requestBody, settingsManager.HcpClientSettings.SearchApiPath, cancellationToken);
        }

        public Task<IRestResponse> SendSearchHotelsByCoordinateRequestAsync(
            string requestBody, CancellationToken cancellationToken)
        {
            loggingService.LogInfo("Request *Attached", requestBody);
            return GetTask(requestBody, settingsManager.HcpClientSettings.GeoSearchApiPath, cancellationToken);
        }

        /// <summary>
        /// Public, but not part of IHcpApiCommunicator. requestUri is a resource relative to the
        /// Endpoint setting that ExecuteTaskAsync gives to the RestClient.
        /// </summary>
        public Task<IRestResponse> GetTask(string requestBody, string requestUri, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();

            RestRequest restRequest = CreatePostRequest(requestUri, requestBody);
            return ExecuteTaskAsync(restRequest, cancellationToken);
        }

        private Task<IRestResponse> ExecuteTaskAsync(IRestRequest restRequest, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();

            // A new RestClient is created for every request, from the Endpoint value current at
            // call time.
            Task<IRestResponse> task = new RestClient(settingsManager.HcpClientSettings.Endpoint)
                .ExecuteTaskAsync(restRequest, cancellationToken);
            task.ContinueWith(
                _ => { },
                cancellationToken,
                TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Current);
            // Runs only when the request faults, because successful and canceled outcomes are
            // excluded. It logs the flattened AggregateException. It is tied to cancellationToken,
            // so if the token is canceled before the fault, this continuation is canceled and
            // nothing is logged.
            task.ContinueWith(_ =>
                {
                    AggregateException flatten = task.Exception?.Flatten();
                    loggingService.LogError(flatten);
                },
                cancellationToken,
                TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Current);
            // Returns the request task itself, not a continuation, so callers still see its
            // result, fault or cancellation.
            return task;
        }

        private string GetAuthToken(string username, string userPwd)
        {
            loggingService.LogInfo();

            // The Basic credential is the Base64 of UTF-8 "login:password". For login a and
            // password b, "a:b" becomes YTpi.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes($"{username}:{userPwd}"));
        }

        private RestRequest CreatePostRequest(string uri, string body)
        {
            loggingService.LogInfo(uri);

            string auth = GetAuthToken(settingsManager.HcpClientSettings.Login, settingsManager.HcpClientSettings.Password);

            var restRequest = new RestRequest(uri, Method.POST) { Timeout = timeoutPeriod };
            restRequest.AddHeader("Authorization", "Basic " + auth);
            restRequest.AddHeader("Content-type", "application/json");
            // The body goes out unchanged as the raw request body, so it must already be
            // serialized JSON.
            restRequest.AddParameter("application/json", body, ParameterType.RequestBody);

            return restRequest;
        }
    }
}
