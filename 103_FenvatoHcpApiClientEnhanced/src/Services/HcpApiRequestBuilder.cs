/*
 * Turns domain inputs into JSON request bodies for the hotel content API. Each method wraps its
 * input in a request model together with the GDS provider from the launch parameters, then
 * serializes it with Json.NET default settings. The details request also carries the default image
 * size code from the client settings and the fixed HotelRetail profile.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Settings.Interfaces;
using Fenvato.Hcp.ApiClientEnhanced.Models;
using Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced.Services
{
    public class HcpApiRequestBuilder : IHcpApiRequestBuilder
    {
        /// <summary>
        /// Profile name sent with every hotel details request.
        /// </summary>
        private const string HotelRetailProfileParameter = "HotelRetail";

        private readonly ILaunchParametersService launchParametersService;
        private readonly ILoggingService loggingService;
        private readonly ISettingsManager settingsManager;

        public HcpApiRequestBuilder(ILoggingService loggingService, ISettingsManager settingsManager,
            ILaunchParametersService launchParametersService)
        {
            this.loggingService = loggingService;
            this.settingsManager = settingsManager;
            this.launchParametersService = launchParametersService;
        }

        public string GetHotelDetailsRequest(ICollection<IHotelIdentifier> hotelIdentifiers)
        {
            loggingService.LogInfo();

            var request = new HcpApiGetHotelInfoListRequest(hotelIdentifiers,
                settingsManager.HcpClientSettings.DefaultImageSizeCode, launchParametersService.LaunchParameters.GdsProvider, HotelRetailProfileParameter);

            return JsonConvert.SerializeObject(request);
        }

        public string GetSearchHotelsByCoordinateRequest(ISearchParameters searchParameters)
        {
            loggingService.LogInfo();

            // The geo search request carries only the search parameters and the GDS provider, with
            // no image size or profile.
            var request = new HcpApiGeoSearchRequest(searchParameters, launchParametersService.LaunchParameters.GdsProvider);

            return JsonConvert.SerializeObject(request);
        }
    }
}
