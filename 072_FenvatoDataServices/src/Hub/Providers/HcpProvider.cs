/*
 * Loads hotel details and runs coordinate searches through the hcp API client. GetHotelDetails
 * runs the client call inside Task.Run under a token linked to the caller's token and a 3000 ms
 * timeout, keeps only the hotels that the response contains without a NOT_FOUND error, and records
 * the rest as not-parsed messages. Timeouts, client errors and other failures become an
 * unsuccessful HotelDetailsResult carrying ExternalErrorMessage, while cancellation by the caller
 * propagates. Each GetHotelDetails call sends a HotelDetailsLoadingEventTracking to
 * statisticTrackingService from its finally block, and SetErrorTrackingDetails sets the status
 * fields and logs the error. SearchByCoordinate blocks on the client and stamps city and stay
 * dates onto the hotels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Services;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using static Fenvato.Tracking.Telemetry;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Domain.HotelDetails;
using Fenvato.Hcp.ApiClientEnhanced;

namespace Fenvato.DataServices.Hub.Providers
{
    public class HcpProvider : IHotelDetailsProvider, IGeoSearchProvider
    {
        /// <summary>
        /// Milliseconds; the timeout message converts it to whole seconds, so 3000 shows as 3.
        /// </summary>
        private const int LoadingRequestTimeout = 3000;
        private const string TimeoutMessageFormat = "HCP request was executed more than {0} seconds";
        private const string ResultNotFound = "NOT_FOUND";
        public const string ExternalErrorMessage = "Hotel Rates and Rules returned; other hotel information temporarily unavailable";
        internal const string CouldNotParseMessage = "Could not parse content for hotel {0} {1}";

        private readonly IHcpApiClient hcpClient;        
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly ILoggingService loggingService;

        public HcpProvider(IHcpApiClient hcpClient, IStatisticTrackingService statisticTrackingService, ILoggingService loggingService)
        {
            this.hcpClient = hcpClient;
            this.statisticTrackingService = statisticTrackingService;
            this.loggingService = loggingService;
        }

        /// <summary>
        /// Empty accessors discard subscribers, so handlers are never called.
        /// </summary>
        public event ProgressChangedEvent DetailsLoadProgressChangedEvent
        {
            add { }
            remove { }
        }

        public ProviderType ProviderType => ProviderType.HotelContentPlus;

        public async Task<HotelDetailsResult> GetHotelDetails(IEnumerable<IHotelIdentifier> hotelIdentifiers, ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            // Declared before the try so catch and finally can use it; it stays null if ToList
            // throws before it is created.
            HotelDetailsLoadingEventTracking loadHotelDetailsTracking = null;
            Exception currentException = null;
            try
            {
                var identifiers = hotelIdentifiers.ToList();
                loadHotelDetailsTracking = new HotelDetailsLoadingEventTracking
                {
                    SearchParameters = searchParameters,
                    ProviderType = ProviderType,
                    RequestedHotelsAmount = identifiers.Count
                };
                // The linked token is cancelled when either the caller cancels or 3000 ms pass.
                var timeoutCancellation = new CancellationTokenSource(LoadingRequestTimeout);
                var linkedToken = CancellationTokenSource.CreateLinkedTokenSource(token, timeoutCancellation.Token).Token;

                Dictionary<IHotelIdentifier, HotelInfo> loadedHotelInfos;
                try
                {
                    loadedHotelInfos = await Task.Run(async () =>
                    {
                        Dictionary<IHotelIdentifier, HotelInfo> hotelInfos = new Dictionary<IHotelIdentifier, HotelInfo>();
                        List<HotelInfo> hotels = await hcpClient.GetHotelDetails(identifiers, linkedToken);

                        // A null client response leads to an unsuccessful result carrying
                        // ExternalErrorMessage.
                        if (hotels == null)
                        {
                            return null;
                        }

                        linkedToken.ThrowIfCancellationRequested();

                        List<string> missedHotelClasses = new List<string>();

                        foreach (IHotelIdentifier hotelIdentifier in identifiers)
                        {
                            linkedToken.ThrowIfCancellationRequested();
                            // Linear search by Equals for each identifier, so the cost grows with
                            // identifiers times returned hotels.
                            HotelInfo hotel = hotels.FirstOrDefault(x => x.HotelIdentifier.Equals(hotelIdentifier));
                            // A hotel counts as missed when it is absent from the response or has
                            // any error whose code is exactly NOT_FOUND; its chain and property
                            // identifier are formatted into CouldNotParseMessage.
                            if (hotel == null || hotel != null && hotel.Errors != null && hotel.Errors.Any(x => !string.IsNullOrEmpty(x.Code) && x.Code.Equals(ResultNotFound)))
                            {
                                missedHotelClasses.Add(string.Format(CouldNotParseMessage, hotelIdentifier.HotelChain, hotelIdentifier.PropertyIdentifier));
                                continue;
                            }
                            
                            hotelInfos.Add(hotelIdentifier, hotel);
                        }

                        // Counts only hotels that were matched, not all that were requested.
                        loadHotelDetailsTracking.ProceedItemsAmount = hotelInfos.Count;

                        if (missedHotelClasses != null && missedHotelClasses.Any())
                        {
                            loadHotelDetailsTracking.NotParsedChainCodes = missedHotelClasses.ToArray();
                        }

                        return hotelInfos;
                    }, linkedToken);
                }
                catch (OperationCanceledException)
                {
                    // Tells the timeout apart from caller cancellation: if the timeout source
                    // fired, a TimeoutException is thrown and handled by the outer catch,
                    // otherwise the cancellation is rethrown.
                    if (timeoutCancellation.IsCancellationRequested)
                    {
                        throw new TimeoutException(string.Format(TimeoutMessageFormat, TimeSpan.FromMilliseconds(LoadingRequestTimeout).Seconds));
                    }
                    throw;
                }

                // An empty dictionary is treated the same as null: an unsuccessful result with no
                // details.
                return loadedHotelInfos == null || loadedHotelInfos.Count == 0 ? new HotelDetailsResult(null, false, ExternalErrorMessage)
                    : new HotelDetailsResult(loadedHotelInfos, true);
            }
            catch (TimeoutException e)
            {
                // A timeout records status 408 on the tracking object and returns an empty,
                // unsuccessful result.
                currentException = SetErrorTrackingDetails(e, loadHotelDetailsTracking);
                return new HotelDetailsResult(new Dictionary<IHotelIdentifier, HotelInfo>(), false, ExternalErrorMessage);
            }
            catch (OperationCanceledException e)
            {
                // currentException stays null here, so the event is tracked with no messages.
                loggingService.LogError(e);
                throw;
            }
            catch (HcpApiClientException e)
            {
                currentException = SetErrorTrackingDetails(e, loadHotelDetailsTracking);
                //Return empty result instead of exception
                return new HotelDetailsResult(new Dictionary<IHotelIdentifier, HotelInfo>(), false, ExternalErrorMessage);
            }
            catch (Exception e)
            {
                // The tracking object is not passed, so no status code or message is set for
                // unexpected exceptions, and the result carries null details.
                currentException = SetErrorTrackingDetails(e);
                //Return empty result instead of exception
                return new HotelDetailsResult(null, false, ExternalErrorMessage);
            }
            finally
            {
                // Uses the deepest message up to two levels: the inner exception's inner message
                // if present, else the inner message, else the exception's own non-empty message,
                // else null.
                string[] exceptionMessages = currentException?.InnerException?.InnerException != null ? new[] { currentException.InnerException.InnerException.Message }
                    : (currentException?.InnerException != null ? new[] { currentException.InnerException.Message } : (!string.IsNullOrEmpty(currentException?.Message) ? new[] { currentException.Message } : null));
                statisticTrackingService.TrackEvent(loadHotelDetailsTracking, exceptionMessages);
            }
        }

        public Task<List<MediaInfo>> GetImages(IHotelIdentifier hotel, CancellationToken token)
        {
            loggingService.LogInfo();
            // Always completes with a null list; no images are requested.
            return Task.FromResult<List<MediaInfo>>(null);
        }

        public IHotelSearchResponseInfo SearchByCoordinate(ISearchParameters searchParameters, INextResultReferenceInfo nextResultsReference, CancellationToken token)
        {
            loggingService.LogInfo();
            // Blocks the calling thread until the async client search finishes.
            var hotels = hcpClient.SearchByCoordinate(searchParameters, token).GetAwaiter().GetResult();

            var response = new HotelSearchResponseInfo()
            {
                Hotels = hotels
            };

            // Null entries are skipped; the city is filled from the search address only when a
            // contact exists with a blank city name, and becomes null if no address parameters are
            // given.
            response.Hotels.ForEach(hotel =>
            {
                if (hotel == null)
                {
                    return;
                }

                if (hotel.Contact != null && string.IsNullOrWhiteSpace(hotel.Contact.CityName))
                {
                    hotel.Contact.CityName = searchParameters.HotelAddressParameters?.City;
                }

                // A SearchContext is created when missing so the stay dates can always be written.
                if (hotel.SearchContext == null)
                {
                    hotel.SearchContext = new SearchContextInfo();
                }

                hotel.SearchContext.CheckinDate = searchParameters.CheckinDate;
                hotel.SearchContext.CheckoutDate = searchParameters.CheckoutDate;
            });

            return response;
        }

        /// <summary>
        /// Sets status on the tracking object only when one is passed and the exception is a
        /// TimeoutException (408 and its message) or an HcpApiClientException (its own status code
        /// and message). It always logs the exception and reports it to Tracker, then returns the
        /// same exception so callers can keep it for the finally block.
        /// </summary>
        private Exception SetErrorTrackingDetails(Exception caughtException, HotelDetailsLoadingEventTracking hotelDetailsTrackingObject = null)
        {
            if (hotelDetailsTrackingObject != null && caughtException is TimeoutException)
            {
                var timeoutException = caughtException as TimeoutException;
                hotelDetailsTrackingObject.StatusCode = 408;
                hotelDetailsTrackingObject.StatusMessage = timeoutException.Message;
            }
            else if (hotelDetailsTrackingObject != null && caughtException is HcpApiClientException)
            {
                var apiClientException = caughtException as HcpApiClientException;
                hotelDetailsTrackingObject.StatusCode = apiClientException.StatusCode;
                hotelDetailsTrackingObject.StatusMessage = apiClientException.StatusMessage;
            }

            var result = caughtException;
            loggingService.LogError(caughtException);
            Tracker.TrackError(caughtException);
            return result;
        }
    }
}
