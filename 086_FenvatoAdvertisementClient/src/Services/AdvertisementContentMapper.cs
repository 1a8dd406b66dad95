/*
 * Turns the two kinds of ad-server reply into domain objects. The SOAP ads response becomes a
 * HotelAdsResponse carrying either an error or a list of HotelAd. The raw full-size ad text is
 * scanned with four regular expressions for an image url, chain code, property id and destination
 * city. The class keeps no per-call state, so the methods can be called in any order.
 */
namespace Fenvato.AdvertisementClient.Services
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.AdvertisementClient.AdDataService;
    using Fenvato.AdvertisementClient.Services.Interfaces;
    using Fenvato.Core.Domain.Advertisement;
    using Fenvato.Core.Services;

    public class AdvertisementContentMapper : IAdvertisementContentMapper
    {
        /// <summary>
        /// Each pattern uses a greedy .* without Singleline, so a capture never spans a line break
        /// and runs from the first opening tag to the last closing tag on that line;
        /// "&lt;ChainCode&gt; AB &lt;/ChainCode&gt;" captures " AB ".
        /// </summary>
        private static readonly Regex FullSizeImageUrlRegex = new Regex("<ImageURL>(?<fullImageUrl>.*)</ImageURL>", RegexOptions.None);
        private static readonly Regex ChainCodeRegex = new Regex("<ChainCode>(?<chainCode>.*)</ChainCode>", RegexOptions.None);
        private static readonly Regex PropertyIdRegex = new Regex("<PropertyID>(?<propertyId>.*)</PropertyID>", RegexOptions.None);
        private static readonly Regex LocationRegex = new Regex("<DesCity>(?<location>.*)</DesCity>", RegexOptions.None);
        private readonly ILoggingService loggingService;

        public AdvertisementContentMapper(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        public HotelAdsResponse GetHotelAdsResponse(AdServiceRsp adsResponse, string errorCode, string errorResponse, string trackingId)
        {
            this.loggingService.LogInfo();

            var result = new HotelAdsResponse { TrackingId = trackingId };

            // A code that is empty, not an integer or 0 counts as success and falls through to
            // mapping the ads; "105" instead returns IsError with ErrorCode 105 and the error
            // text, leaving Ads unset.
            if (int.TryParse(errorCode, out int resultCode) && resultCode != 0)
            {
                result.IsError = true;
                result.ErrorCode = resultCode;
                result.ErrorMessage = errorResponse;
                return result;
            }

            // Ads whose name contains the excluded marker in any letter case are dropped; a
            // missing AdResponseData or MetaData leaves the matching fields null.
            var ads = adsResponse.ImageData.Where(t => !t.ADNAME.ToLower().Contains("house-nfd")).Select(ad =>
                new HotelAd
                {
                    Id = ad.ADID,
                    Name = ad.ADNAME,
                    Image = ad.Image,
                    Html = ad.HTML,
                    Url = ad.AdResponseData?.CLICKURL,
                    Size = ad.MetaData?.ADSIZE,
                    Width = ad.MetaData?.WIDTH,
                    Length = ad.MetaData?.LENGTH,
                    ChainCode = ad.AdResponseData?.CHAINCODE,
                    HotelId = ad.AdResponseData?.PROPERTYCODE
                }).ToList();

            result.Ads = ads;

            return result;
        }

        public FullSizeHotelAd GetFullSizeHotelAd(string response)
        {
            this.loggingService.LogInfo();
            
            FullSizeHotelAd result;

            var fullSizeImageUrlMatch = FullSizeImageUrlRegex.Match(response);
            var chainCodeMatch = ChainCodeRegex.Match(response);
            var propertyIdMatch = PropertyIdRegex.Match(response);
            var locationMatch = LocationRegex.Match(response);

            // Null is returned only when none of the four tags is found; otherwise each matched
            // field is filled and the rest stay unset.
            if (!fullSizeImageUrlMatch.Success && !chainCodeMatch.Success && !propertyIdMatch.Success && !locationMatch.Success)
            {
                this.loggingService.LogInfo("Response is not match the criteria");
                return null;
            }

            result = new FullSizeHotelAd();

            if (fullSizeImageUrlMatch.Success)
            {
                // The image url is kept exactly as captured, while the other three values are
                // trimmed.
                result.ImageUrl = fullSizeImageUrlMatch.Groups["fullImageUrl"].Value;
            }

            if (chainCodeMatch.Success)
            {
                result.ChainCode = chainCodeMatch.Groups["chainCode"].Value.Trim();
            }

            if (propertyIdMatch.Success)
            {
                result.PropertyId = propertyIdMatch.Groups["propertyId"].Value.Trim();
            }

            if (locationMatch.Success)
            {
                result.Location = locationMatch.Groups["location"].Value.Trim();
            }

            return result;
        }
    }
}
