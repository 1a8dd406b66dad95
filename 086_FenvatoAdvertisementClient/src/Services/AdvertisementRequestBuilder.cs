/*
 * Builds the SOAP request for teaser ads from a HotelAdsRequest, and the url for a full-size ad
 * from a teaser. Provider-dependent values live in the parameters field, which
 * ConfigureForProvider fills when the launch parameters service raises
 * LaunchParametersInitialized. GetAdsRequest reads that field, so the event must have fired before
 * the first ads request, or reading Transtype throws on the null field. All other request values
 * are copied from the input or fixed.
 */
namespace Fenvato.AdvertisementClient.Services
{
    using System;
    using Fenvato.AdvertisementClient.AdDataService;
    using Fenvato.AdvertisementClient.Services.Interfaces;
    using Fenvato.Core.Domain.Advertisement;
    using Fenvato.Core.Services;
    using Fenvato.Core.Services.Interfaces;

    public class AdvertisementRequestBuilder : IAdvertisementRequestBuilder
    {
        private const string YesString = "yes";
        private const string TeaserAdSize = "180x150";
        private const string BillableYes = "Y";

        private readonly ILoggingService loggingService;
        private readonly ILaunchParametersService launchParametersService;
        private RequestParameters parameters;

        public AdvertisementRequestBuilder(ILoggingService loggingService, ILaunchParametersService launchParametersService)
        {
            this.loggingService = loggingService;
            this.launchParametersService = launchParametersService;
            // The handler re-runs on every raise of the event, so the latest launch parameters
            // replace the previous settings.
            this.launchParametersService.LaunchParametersInitialized += (sender, args) => this.ConfigureForProvider();
        }

        public AdServiceReq GetAdsRequest(HotelAdsRequest request)
        {
            this.loggingService.LogInfo();

            // A count of 0 or less falls back to 2 teasers; the count is used only in PARAMSTYLE.
            var numberOfTeasers = request.TeaserCount;
            if (numberOfTeasers <= 0)
            {
                numberOfTeasers = 2;
            }

            // One reading of the clock feeds DATE, TIME and SYSTIME so they agree, e.g. 14:05
            // gives "1405"; SYSDATE reads the clock again through DateTime.Today.
            var now = DateTime.Now;

            // The Specified flags make XmlSerializer emit the matching date and day elements.
            // PARAMSTYLE joins the provider prefix with the count, so "WS" and 2 give "WS2". With
            // AddPccLeadingZero a PCC of "12" is sent as "0012", longer codes are unchanged and a
            // null code stays null.
            var adServiceRequest = new AdServiceReq
            {
                REQUESTTYPE = typeRequestType.I,
                ADSIZE = TeaserAdSize,
                AdDataInfo = new AdDataInfoType
                {
                    POSIATA = request.PosIata,
                    DATE = now.Date,
                    DATESpecified = true,
                    TIME = now.ToString("HHmm"),
                    TRANSTYPE = this.parameters.Transtype,
                    BILLABLE = BillableYes,
                    SYSDATE = DateTime.Today,
                    SYSDATESpecified = true,
                    SYSTIME = now.ToString("HHmm"),
                    PROMODATE = request.PromoDate,
                    PROMODATESpecified = true,
                    PROMODAY = GetPromoDayByDate(request.PromoDate),
                    PROMODAYSpecified = true,
                    PROMOMONTH = GetPromoMonthByDate(request.PromoDate),
                    NOINPARTY = "01",
                    CLASSOFSERVICE = "H",
                    PARAMSTYLE = $"{this.parameters.Paramstyle}{numberOfTeasers}",
                    UNIQUEADS = YesString,
                    MULTIADS = YesString,
                    ORGSYSTEM = this.parameters.OrgSystem,
                    PLATFORM = "NG",
                    POSCITY = request.PosCity,
                    DESCITY = request.DesCity,
                    POSCOUNTRY = request.PosCountry,
                    POSPCC = this.parameters.AddPccLeadingZero ? request.PccCode?.PadLeft(4, '0') : request.PccCode,
                    SYSNAME = request.ProviderCode,
                    VENDORTYPE = "H",
                    DEPCIPICKDATE = request.DepPickDate,
                    DEPCIPICKDATESpecified = true,
                    RETCODROPDATE = request.RetDropDate,
                    RETCODROPDATESpecified = true,
                }
            };

            this.loggingService.LogInfo("Request", adServiceRequest);

            return adServiceRequest;
        }

        public string GetFullSizeAdRequest(HotelAd advertisementTeaser)
        {
            this.loggingService.LogInfo();

            // advertisementTeaser.Url value is encoded twice, so the outer encoding removed
            var request = Uri.UnescapeDataString(advertisementTeaser.Url);
            this.loggingService.LogInfo("Request", request);

            return request;
        }

        private static string GetPromoMonthByDate(DateTime date)
        {
            // Months are sent zero-based as text: January gives "0" and December "11".
            return (date.Month - 1).ToString();
        }

        private static typeDayOfWeekType GetPromoDayByDate(DateTime date)
        {
            // The cast relies on typeDayOfWeekType listing SUN to SAT in the same order as
            // DayOfWeek, where Sunday is 0; reordering the enum would shift every day.
            return (typeDayOfWeekType)date.DayOfWeek;
        }

        private void ConfigureForProvider()
        {
            // Only a GdsProvider of exactly "1P" selects the first set; any other value, or absent
            // launch parameters, selects the second.
            if (this.launchParametersService.LaunchParameters?.GdsProvider == "1P")
            {
                this.parameters = new RequestParameters
                {
                    Transtype = "L",
                    Paramstyle = "WS",
                    OrgSystem = "1P",
                    AddPccLeadingZero = false
                };
            }
            else
            {
                this.parameters = new RequestParameters
                {
                    Transtype = "A",
                    Paramstyle = "AG",
                    OrgSystem = "ELSAVAN",
                    AddPccLeadingZero = true
                };
            }

            this.loggingService.LogInfo(null, this.parameters);
        }

        /// <summary>
        /// Holds the four provider-dependent values that GetAdsRequest copies into each request.
        /// </summary>
        private class RequestParameters
        {
            public string Transtype { get; set; }
            
            public string Paramstyle { get; set; }
            
            public string OrgSystem { get; set; }
            
            public bool AddPccLeadingZero { get; set; }
        }
    }
}
