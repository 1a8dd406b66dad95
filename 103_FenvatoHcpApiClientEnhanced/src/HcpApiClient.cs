/*
 * Fetches hotel details and coordinate-based hotel searches through an injected request service,
 * turns each raw REST response into a HotelInfo list through an injected content mapper, and runs
 * every request inside tracker dependency tracking. GetHotelDetails first rewrites the identifiers
 * according to the launch GDS provider, then runs the tracked request; any failure is logged,
 * reported to the tracker and rethrown. SearchByCoordinate follows the same tracked path, but once
 * its argument passes the guard, any failure is logged and tracked and the method returns null
 * instead of throwing. Only the details path checks the HTTP status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Clients;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Hcp.ApiClientEnhanced
{
    public class HcpApiClient : IHcpApiClient
    {
        /// <summary>
        /// Supplies the GdsProvider value, which is read again on every GetHotelDetails call, so a
        /// change in launch parameters affects the next request.
        /// </summary>
        private readonly ILaunchParametersService launchParametersService;

        private readonly ILoggingService loggingService;

        private readonly IHcpApiRequestService requestService;

        private readonly IHcpApiContentMapper contentMapper;

        public HcpApiClient(
            ILaunchParametersService launchParametersService,
            ILoggingService loggingService,
            IHcpApiRequestService hcpApiRequestService,
            IHcpApiContentMapper hcpApiContentMapper)
        {
            this.launchParametersService = launchParametersService;
            this.loggingService = loggingService;
            this.requestService = hcpApiRequestService;
            this.contentMapper = hcpApiContentMapper;
        }

        public async Task<List<HotelInfo>> GetHotelDetails(
            List<IHotelIdentifier> hotelIdentifiers,
            CancellationToken cancellationToken)
        {
            // Logging runs before validation, so a null argument still gets a log entry before the
            // guard runs.
            loggingService.LogInfo(obj: hotelIdentifiers);
            try
            {
                Guard.ArgumentNull(hotelIdentifiers, nameof(hotelIdentifiers));
                // The parameter variable is reassigned before the lambda below captures it, so the
                // request sends the rewritten identifiers, not the caller's originals.
                hotelIdentifiers = ProcessHotelIdentifiers(hotelIdentifiers);

                return await GetWithDependencyTracking(
                    "HCP: Get Hotel Details",
                    async () => await GetHotelInfoListInternal(hotelIdentifiers, cancellationToken));
            }
            catch (Exception exception)
            {
                loggingService.LogError(exception);
                Tracker.TrackError(exception);
                // A bare throw keeps the original stack trace after the error has been logged and
                // tracked.
                throw;
            }
        }

        public async Task<List<HotelInfo>> SearchByCoordinate(
            ISearchParameters searchParameters,
            CancellationToken cancellationToken)
        {
            loggingService.LogInfo(obj: searchParameters?.DistanceParameters);
            try
            {
                Guard.ArgumentNull(searchParameters, nameof(searchParameters));
                // This inner catch turns any failure of the tracked search (request, mapping or
                // cancellation) into a null result, so callers must treat null both as no response
                // and as failure.
                try
                {
                    return await GetWithDependencyTracking(
                        "HCP: Search By Coordinate",
                        async () => await SearchByCoordinateInternal(searchParameters, cancellationToken));
                }
                catch (Exception exception)
                {
                    loggingService.LogError(exception);
                    Tracker.TrackError(exception);
                    return null;
                }
            }
            catch (Exception exception)
            {
                // Only failures raised before the inner try, such as the guard rejecting a null
                // argument, reach this handler and are rethrown.
                loggingService.LogError(exception);
                Tracker.TrackError(exception);
                throw;
            }
        }

        private async Task<List<HotelInfo>> GetHotelInfoListInternal(List<IHotelIdentifier> hotelIdentifiers, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();
            // The continuation runs once the request task ends; if the request faulted, reading
            // Result throws an AggregateException, which faults this task. If the token is
            // cancelled before the continuation starts, the continuation is cancelled and the
            // await throws.
            return await requestService.GetHotelDetails(hotelIdentifiers, cancellationToken)
                .ContinueWith(response =>
                {
                    var responseAsObject = response.Result;
                    if (responseAsObject != null)
                    {
                        // Any status other than 200 OK is an error, including other 2xx codes. The
                        // message is ErrorMessage, or StatusDescription when ErrorMessage is null
                        // or empty; for example, a 404 with an empty ErrorMessage gives StatusCode
                        // 404 and the description as its message.
                        if (!responseAsObject.StatusCode.Equals(HttpStatusCode.OK))
                        {
                            throw new HcpApiClientException
                            (
                                (int)responseAsObject.StatusCode,
                                string.IsNullOrEmpty(responseAsObject.ErrorMessage)
                                    ? responseAsObject.StatusDescription
                                    : responseAsObject.ErrorMessage,
                                responseAsObject.ErrorException
                            );
                        }

                        return contentMapper.GetListHotelDetails(response.Result);
                    }

                    // A null response gives a null list rather than an exception.
                    return null;
                }, cancellationToken);
        }

        private async Task<List<HotelInfo>> SearchByCoordinateInternal(ISearchParameters searchParameters, CancellationToken cancellationToken)
        {
            loggingService.LogInfo();
            return await requestService.SearchHotelsByCoordinateAsync(searchParameters, cancellationToken)
                .ContinueWith(response =>
                {
                    var responseAsObject = response.Result;
                    if (responseAsObject != null)
                    {
                        // No status check here, so a non-OK response is still passed to the
                        // mapper.
                        return contentMapper.GetListHotels(response.Result);
                    }

                    return null;
                }, cancellationToken);
        }

        /// <summary>
        /// With provider "1P", each identifier is replaced by a new HotelIdentifier built from the
        /// chain code and the chain code prefixed to the property identifier; for example, chain
        /// "AB" with property "123" gives "AB123". The match is an exact, case-sensitive string
        /// comparison, and any other value returns the list untouched. Running it twice on the same
        /// list would prefix the chain code twice.
        /// </summary>
        private List<IHotelIdentifier> ProcessHotelIdentifiers(List<IHotelIdentifier> hotelIdentifiers)
        {
            loggingService.LogInfo(launchParametersService.LaunchParameters.GdsProvider);
            switch (launchParametersService.LaunchParameters.GdsProvider)
            {
                case "1P":
                    return hotelIdentifiers.Select(el =>
                    {
                        IHotelIdentifier hotelIdentifier = new HotelIdentifier(el.HotelChain, $"{el.HotelChain}{el.PropertyIdentifier}");
                        return hotelIdentifier;
                    }).ToList();

                default:
                    return hotelIdentifiers;
            }
        }

        /// <summary>
        /// Hands the function to Tracker.TrackAsyncDependency under the HTTPData dependency type
        /// and the given name, and returns whatever that call yields.
        /// </summary>
        private async Task<T> GetWithDependencyTracking<T>(string dependenyName, Func<Task<T>> function)
        {
            loggingService.LogInfo();
            return await Tracker.TrackAsyncDependency(
                TrackingDependencyTypes.HTTPData.ToString(), dependenyName, async () => await function.Invoke());
        }
    }
}
