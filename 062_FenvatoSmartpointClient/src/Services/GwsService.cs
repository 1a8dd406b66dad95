using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Models.Requests;
using Fenvato.SmartpointClient.Models.Responses;
using Fenvato.SmartpointClient.Parsers;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.SmartpointClient.Services
{
    /// <summary>
    ///     GWS Service.
    /// </summary>
    public class GwsService : IGwsService
    {
        #region Fields

        /// <summary>
        ///     Factory of SMARTPoint classes.
        /// </summary>
        private readonly IDesktopFactory desktopFactory;

        /// <summary>
        ///     Service for logging.
        /// </summary>
        private readonly ILoggingService loggingService;

        /// <summary>
        ///     Factory of native rate rules requests.
        /// </summary>
        private readonly INativeRateRulesRequestFactory nativeRateRulesRequestFactory;

        /// <summary>
        ///     Parser for native rate rules responses.
        /// </summary>
        private readonly INativeRateRulesResponseParser nativeRateRulesResponseParser;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="GwsService" /> class.
        /// </summary>
        /// <param name="desktopFactory">
        ///     Smartpoint desktop factory.
        /// </param>
        /// <param name="loggingService">
        ///     Service for logging.
        /// </param>
        /// <param name="nativeRateRulesRequestFactory">
        ///     Factory of native rate rules requests.
        /// </param>
        /// <param name="nativeRateRulesResponseParser">
        ///     Parser for native rate rules responses.
        /// </param>
        public GwsService(
            IDesktopFactory desktopFactory,
            ILoggingService loggingService,
            INativeRateRulesRequestFactory nativeRateRulesRequestFactory,
            INativeRateRulesResponseParser nativeRateRulesResponseParser)
        {
            this.desktopFactory = desktopFactory;
            this.loggingService = loggingService;
            this.nativeRateRulesRequestFactory = nativeRateRulesRequestFactory;
            this.nativeRateRulesResponseParser = nativeRateRulesResponseParser;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Gets enabled preferences in TravelScreen.
        /// </summary>
        /// <returns>
        ///     <see cref="TravelScreenPreferencesType" />.
        /// </returns>
        public TravelScreenPreferencesType GetAvailablePreferencesType()
        {
            this.loggingService.LogInfo();

            // A failed or empty status request yields null here, since SendNativeRequest returns
            // null on error, and so gives None.
            var status = this.GetTravelScreenStatusResponse()?.TravelScreenStatusRoot?.TravelScreenStatusDetails;

            if (status == null)
            {
                return TravelScreenPreferencesType.None;
            }

            var type = TravelScreenStatusResponseParser.GetPreferencesType(status);

            if (type == TravelScreenPreferencesType.None)
            {
                return type;
            }

            var fileAssociations = this.desktopFactory.RetrieveCurrentBookingFile()?.ClientFileAssociations;

            // Preferences are offered only when the open booking file has at least one client file
            // association.
            if (fileAssociations == null || !fileAssociations.Any())
            {
                return TravelScreenPreferencesType.None;
            }

            var bar = status.BAR;
            var par = status.PAR;
            var isEmptyPar = string.IsNullOrWhiteSpace(par);

            foreach (var fileAssociation in fileAssociations)
            {
                var businessTitle = fileAssociation.BusinessTitle;
                var personalTitle = fileAssociation.PersonalTitle;

                // BAR must match exactly; a blank PAR on the status accepts any personal title.
                if ((businessTitle == bar) && ((personalTitle == par) || isEmptyPar))
                {
                    return type;
                }
            }

            // Reached when no association matches the TravelScreen titles.
            return TravelScreenPreferencesType.None;
        }

        /// <summary>
        ///     Gets corporate discount and negotiated rate codes of the property from TravelScreen.
        /// </summary>
        /// <param name="hotelIdentifier">
        ///     Hotel identifier.
        /// </param>
        /// <param name="locationCode">
        ///     Location code.
        /// </param>
        /// <returns>
        ///     Booking preferences from TravelScreen.
        /// </returns>
        public IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode)
        {
            this.loggingService.LogInfo();

            try
            {
                var requestObj = new TravelScreenRequest
                {
                    TravelScreenStatusMods = new TravelScreenStatusMods
                    {
                        TravelScreenGetHotelSellOptions = new TravelScreenGetHotelSellOptions
                        {
                            PropertyId = hotelIdentifier.PropertyIdentifier,
                            VendorCode = hotelIdentifier.HotelChain,
                            LocationCode = locationCode
                        }
                    }
                };

                // Deserialization runs on the response of the tracked call; SendNativeRequest
                // returns null on any send failure.
                var responseObj = XmlHelper.Deserialize<TravelScreenStatusResponse>(
                    Tracker.TrackDependency(
                        TrackingDependencyTypes.SmartpointGws.ToString(),
                        "Smartpoint GWS: Get TravelScreen Preferences",
                        () => this.SendNativeRequest(requestObj)));

                return TravelScreenStatusResponseParser.GetBookingPreferences(responseObj);
            }
            catch (Exception exc)
            {
                this.loggingService.LogError(exc);
                Tracker.TrackError(exc);
                // Rethrows after logging and tracking, so callers must handle failures.
                throw;
            }
        }

        /// <summary>
        ///     Loads rate rules by a specified rate info.
        /// </summary>
        /// <param name="hotelIdentifier">
        ///     Hotel identifier.
        /// </param>
        /// <param name="rateInfo">
        ///     Rate info by which rate rules should load.
        /// </param>
        /// <param name="searchParameters">
        ///     Search parameters.
        /// </param>
        /// <param name="currencies">
        ///     Currencies list.
        /// </param>
        /// <param name="token">
        ///     Task cancellation token.
        /// </param>
        /// <returns>
        ///     Rate info with loaded rate rules.
        /// </returns>
        public async Task<RateInfo> LoadRateRules(
            IHotelIdentifier hotelIdentifier,
            RateInfo rateInfo,
            ISearchParameters searchParameters,
            List<CurrencyInfo> currencies,
            CancellationToken token)
        {
            this.loggingService.LogInfo();

            var msgData = this.nativeRateRulesRequestFactory.CreateRequest(
                hotelIdentifier,
                rateInfo,
                searchParameters);

            // Awaiting the cancellable request lets cancellation surface here before the response
            // is parsed.
            var response = XmlHelper.Deserialize<NativeRateRulesResponse>(
                await Tracker.TrackAsyncDependency(
                    TrackingDependencyTypes.SmartpointGws.ToString(),
                    "Smartpoint GWS: Get Rate Rules",
                    () => this.SendNativeRequest(msgData, token)));

            rateInfo.RateRules = this.nativeRateRulesResponseParser.ParseResponse(response, currencies);
            // Set after parsing succeeds, so a failed parse leaves the flag unchanged.
            rateInfo.RateRulesLoaded = true;

            return rateInfo;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Gets TravelScreen status.
        /// </summary>
        /// <returns>
        ///     TravelScreen status response.
        /// </returns>
        private TravelScreenStatusResponse GetTravelScreenStatusResponse()
        {
            this.loggingService.LogInfo();

            var requestObj = new TravelScreenRequest
            {
                TravelScreenStatusMods = new TravelScreenStatusMods { GetStatus = string.Empty }
            };

            var response = Tracker.TrackDependency(
                TrackingDependencyTypes.SmartpointGws.ToString(),
                "Smartpoint GWS: Get TravelScreen Status",
                () => this.SendNativeRequest(requestObj));

            this.loggingService.LogInfo("Response *Attached", response?.InnerXml);

            return XmlHelper.Deserialize<TravelScreenStatusResponse>(response);
        }

        /// <summary>
        ///     Sends native request to SMARTPoint session.
        /// </summary>
        /// <typeparam name="T">
        ///     <see cref="Type" /> of request's DTO which should be converted to string.
        /// </typeparam>
        /// <param name="requestObject">
        ///     Request's DTO.
        /// </param>
        /// <param name="rethrow">
        ///     True to pass a send failure on instead of returning null.
        /// </param>
        /// <returns>
        ///     Response from SMARTPoint desktop.
        /// </returns>
        private XmlElement SendNativeRequest<T>(T requestObject, bool rethrow = false)
        {
            var request = XmlHelper.Serialize(requestObject);

            // A request that cannot be serialized is never sent and gives a null response.
            if (request == null)
            {
                return null;
            }

            try
            {
                this.loggingService.LogInfo("Request *Attached", request.InnerXml);
                // Null when there is no desktop factory or the reply is not an XmlElement.
                return this.desktopFactory?.SendNativeXmlRequest(request) as XmlElement;
            }
            catch (Exception exc)
            {
                // Send failures are logged; rate rules pass them on, the TravelScreen requests get
                // null.
                this.loggingService.LogError(exc);
                if (rethrow)
                {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        ///     Sends native request a separate thread and specified cancellation token.
        /// </summary>
        /// <typeparam name="T">
        ///     <see cref="Type" /> of request's DTO.
        /// </typeparam>
        /// <param name="requestObject">
        ///     Request's DTO.
        /// </param>
        /// <param name="token">
        ///     Task cancellation token.
        /// </param>
        /// <returns>
        ///     Task with response from SMARTPoint desktop.
        /// </returns>
        private Task<XmlElement> SendNativeRequest<T>(T requestObject, CancellationToken token)
        {
            this.loggingService.LogInfo();

            // The token stops the task from starting and ends the wait, but a send already under
            // way continues in the background.
            return Task<XmlElement>.Factory
                .StartNew(() => this.SendNativeRequest(requestObject, true), token)
                .WithCancellation(token);
        }
        #endregion
    }
}
