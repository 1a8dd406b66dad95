/*
 * Sends ad requests to the configured SOAP endpoint and downloads full-size ad pages, turning both
 * callback-based APIs into tasks. Each ads request builds a fresh AdDataClient from settings in
 * GetClient. MakeAuthenticatedCall then opens an OperationContextScope on that client's channel,
 * attaches a basic-auth header and runs the lambda that begins the call. The Begin/End pair is
 * bridged through a TaskCompletionSource that the callback completes before it closes or aborts
 * the proxy. Full-size ads take a separate path through WebClient and carry no auth header.
 */
namespace Fenvato.AdvertisementClient.Services
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Fenvato.AdvertisementClient.AdDataService;
    using Fenvato.AdvertisementClient.Services.Interfaces;
    using Fenvato.Core.Services;
    using Fenvato.Core.Settings.Interfaces;

    [ExcludeFromCodeCoverage]
    public class AdvertisementCommunicator : IAdvertisementCommunicator
    {
        private const int ReceiveTimeoutSeconds = 30;
        /// <summary>
        /// 524288 is 512 × 1024 bytes and serves as the message, buffer and pool limit alike,
        /// because in buffered transfer mode BasicHttpBinding rejects a MaxBufferSize that differs
        /// from MaxReceivedMessageSize; a larger reply makes EndAdService throw.
        /// </summary>
        private const int MaxReceivedMessageSize = 524288; // 0.5 MB 
        private readonly ILoggingService loggingService;
        private readonly ISettingsManager settingsManager;

        public AdvertisementCommunicator(ILoggingService loggingService, ISettingsManager settingsManager)
        {
            this.loggingService = loggingService;
            this.settingsManager = settingsManager;
        }

        public Task<AdvertisementServiceResponseWrapper> SendAdsRequestAsync(AdServiceReq request, CancellationToken cancellationToken)
        {
            this.loggingService.LogInfo("Request *Attached", request);

            // The proxy is closed once the call completes, not as soon as it has started.
            // The cancellation token is not used by either request method.
            var proxy = this.GetClient();
            {
                // The lambda only begins the call and returns the pending task, so the scope is
                // disposed before the reply arrives; the header still goes out because the Begin
                // call runs while the scope is active.
                return this.MakeAuthenticatedCall(
                    () =>
                    {
                        try
                        {
                            var adsResponse = new AdServiceRsp();
                            // These empty values only fill the outgoing message; the return value
                            // and out parameters of EndAdService replace all of them.
                            string errorCode = string.Empty;
                            string errorResponse = string.Empty;
                            string trackingId = string.Empty;
                            var tcs = new TaskCompletionSource<AdvertisementServiceResponseWrapper>();

                            proxy.BeginAdService(
                                errorCode,
                                errorResponse,
                                request,
                                adsResponse,
                                trackingId,
                                asyncResult =>
                                {
                                    try
                                    {
                                        // EndAdService rethrows any fault or transport error,
                                        // which lands in the catches below. The result is set
                                        // before Close, so if Close itself throws, TrySetException
                                        // does nothing and the caller still gets the response
                                        // while the proxy is aborted.
                                        errorCode = proxy.EndAdService(asyncResult, out errorResponse, out request, out adsResponse, out trackingId);
                                        tcs.TrySetResult(new AdvertisementServiceResponseWrapper(adsResponse, errorCode, errorResponse, trackingId));
                                        proxy.Close();
                                    }
                                    catch (OperationCanceledException)
                                    {
                                        // Abort is used rather than Close because Close on a
                                        // faulted channel throws; the TrySet calls keep the task
                                        // from being completed twice.
                                        proxy.Abort();
                                        tcs.TrySetCanceled();
                                    }
                                    catch (Exception e)
                                    {
                                        proxy.Abort();
                                        tcs.TrySetException(e);
                                    }
                                },
                                null);

                            return tcs.Task;
                        }
                        catch (Exception e)
                        {
                            // If the begin call throws synchronously, the caller receives a
                            // faulted task.
                            proxy.Abort();
                            var failed = new TaskCompletionSource<AdvertisementServiceResponseWrapper>();
                            failed.SetException(e);
                            return failed.Task;
                        }
                    },
                    proxy.InnerChannel);
            }
        }

        public Task<string> SendFullSizeAdRequestAsync(string url, CancellationToken cancellationToken)
        {
            this.loggingService.LogInfo("Request *Attached", url);

            var tcs = new TaskCompletionSource<string>();

            var client = new WebClient();

            client.DownloadStringCompleted += (s, e) =>
              {
                  // Error is checked first and Cancelled second because reading e.Result when
                  // either is set throws instead of returning the string.
                  if (e.Error != null)
                  {
                      tcs.TrySetException(e.Error);
                      return;
                  }

                  if (e.Cancelled)
                  {
                      tcs.TrySetCanceled();
                      return;
                  }

                  tcs.TrySetResult(e.Result);

              };
            // A relative or malformed url makes the Uri constructor throw here, so that exception
            // reaches the caller directly instead of as a faulted task.
            client.DownloadStringAsync(new Uri(url));

            return tcs.Task;
        }

        private AdDataClient GetClient()
        {
            this.loggingService.LogInfo();

            var basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                Name = "adServicebinding",
                ReceiveTimeout = TimeSpan.FromSeconds(ReceiveTimeoutSeconds),
                MaxReceivedMessageSize = MaxReceivedMessageSize,
                MaxBufferPoolSize = MaxReceivedMessageSize,
                MaxBufferSize = MaxReceivedMessageSize
            };

            // The endpoint is read from settings on every call, so a changed setting applies to
            // the next request.
            var endpoint = new EndpointAddress(this.settingsManager.AdvertisementClientSettings.Endpoint);

            this.loggingService.LogInfo($"Configured Endpoint {this.settingsManager.AdvertisementClientSettings.Endpoint}");

            return new AdDataClient(basicHttpBinding, endpoint);
        }

        private TResponse MakeAuthenticatedCall<TResponse>(Func<TResponse> callFunc, IClientChannel clientChannel) where TResponse : class
        {
            this.loggingService.LogInfo();
            var operationContext = new OperationContext(clientChannel);

            // Requires reference to System.servicemodel.dll
            using (new OperationContextScope(operationContext))
            {
                // An existing HttpRequestMessageProperty is reused so its other headers are kept,
                // and Authorization is then overwritten; Login "user" with Password "pw" gives
                // "Basic dXNlcjpwdw==", and non-ASCII characters are encoded as '?'.
                if (!operationContext.OutgoingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out var messageProperty))
                {
                    messageProperty = new HttpRequestMessageProperty();
                    operationContext.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, messageProperty);
                }

                ((HttpRequestMessageProperty)messageProperty).Headers[HttpRequestHeader.Authorization] =
                    "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(this.settingsManager.AdvertisementClientSettings.Login + ":" + this.settingsManager.AdvertisementClientSettings.Password));

                var response = callFunc.Invoke();

                return response;
            }
        }
    }
}
