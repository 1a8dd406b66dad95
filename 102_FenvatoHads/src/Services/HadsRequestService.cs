/*
 * Builds and sends HADS hotel availability requests. GetHotelRates and GetHotelRatesFast differ
 * only in which cached configuration they pass down. GetHotelRatesInternal picks that
 * configuration, and GenerateRequestContent has the request builder create the availability object
 * and stamps the correlation id on it. CreateRequestBody then wraps and serializes the object to
 * XML, and the communicator posts the resulting string. Both configurations are created lazily on
 * first access and reused for the life of the service instance.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Hads.Configuration;
using Fenvato.Hads.Helpers;
using Fenvato.Hads.Interfaces;
using Fenvato.Hads.Models;

namespace Fenvato.Hads.Services
{
    public class HadsRequestService : IHadsRequestService
    {
        /// <summary>
        /// MaxWaitTime values for the fast and common configurations; GetServiceConfiguration sets
        /// nothing else differently between them.
        /// </summary>
        private const int FastLoadingMaxWaitTime = 1500;
        private const int CommonLoadingMaxWaitTime = 60000;
        /// <summary>
        /// Shared by both configurations as their HotelAvailVersion.
        /// </summary>
        private static readonly decimal HotelAvailVersion = 1M;
        private readonly IHadsCommunicator hadsCommunicator;
        private readonly IHadsRequestBuilder hadsRequestBuilder;
        private readonly ILoggingService loggingService;
        private IHadsConfiguration fastLoadingConfiguration;
        private IHadsConfiguration commonLoadingConfiguration;

        public HadsRequestService(IHadsCommunicator hadsCommunicator, IHadsRequestBuilder hadsRequestBuilder, ILoggingService loggingService)
        {
            this.hadsCommunicator = hadsCommunicator;
            this.hadsRequestBuilder = hadsRequestBuilder;
            this.loggingService = loggingService;
        }

        public IHadsConfiguration FastLoadingConfiguration
        {
            get
            {
                // Built by GetServiceConfiguration(true) on the first read; later reads return the
                // cached instance.
                return fastLoadingConfiguration ?? (fastLoadingConfiguration = GetServiceConfiguration(true));
            }
        }

        public IHadsConfiguration CommonLoadingConfiguration
        {
            get
            {
                return commonLoadingConfiguration ?? (commonLoadingConfiguration = GetServiceConfiguration(false));
            }
        }

        /// <summary>
        /// hotelIdentifiersWithMoreRateTokens maps each hotel to a token string; this dictionary,
        /// the codes and the search parameters go unchanged to the request builder.
        /// </summary>
        public Task<IRestResponse> GetHotelRatesFast(Dictionary<IHotelIdentifier, string> hotelIdentifiersWithMoreRateTokens, ISearchParameters searchParameters, List<string> discountCodes, List<string> otherRateCodes, CancellationToken token, ZToken zToken, string correlationId)
        {
            loggingService.LogInfo();

            return GetHotelRatesInternal(hotelIdentifiersWithMoreRateTokens, searchParameters, discountCodes, otherRateCodes, token, zToken, correlationId, isFastLoading: true);
        }

        public Task<IRestResponse> GetHotelRates(
            Dictionary<IHotelIdentifier, string> hotelIdentifiersWithMoreRateTokens,
            ISearchParameters searchParameters, List<string> discountCodes,
            List<string> otherRateCodes,
            CancellationToken token,
            ZToken zToken,
            string correlationId)
        {
            loggingService.LogInfo();

            return GetHotelRatesInternal(hotelIdentifiersWithMoreRateTokens, searchParameters, discountCodes, otherRateCodes, token, zToken, correlationId, isFastLoading: false);
        }

        private Task<IRestResponse> GetHotelRatesInternal(
            Dictionary<IHotelIdentifier, string> hotelIdentifiersWithMoreRateTokens,
            ISearchParameters searchParameters, 
            List<string> discountCodes,
            List<string> otherRateCodes,
            CancellationToken token,
            ZToken zToken,
            string correlationId,
            bool isFastLoading)
        {
            loggingService.LogInfo();

            // Choosing the configuration is the only thing isFastLoading affects on this path.
            var configuration = isFastLoading ? FastLoadingConfiguration : CommonLoadingConfiguration;

            string requestBody = GenerateRequestContent(hotelIdentifiersWithMoreRateTokens, searchParameters, discountCodes, otherRateCodes, zToken, correlationId, configuration);

            // No specific REST client is passed, so the communicator creates a new client for this
            // call from its environment settings.
            return hadsCommunicator.SendRequestAsync(requestBody, token);
        }

        private string CreateRequestBody(HS3_HotelAvailRQ requestBody, ZToken zToken)
        {
            loggingService.LogInfo();

            // Without a ZToken, the envelope carries HadsQaAuthHelper.HadsSessionAuthProperties
            // instead of the token.
            var body = zToken == null
                ? new BaseRequest(requestBody, HadsQaAuthHelper.HadsSessionAuthProperties)
                : new BaseRequest(requestBody, zToken);

            // Declaring these prefixes makes the serializer emit soapenv, hs3 and wsc prefixes
            // instead of generated ones.
            var serns = new System.Xml.Serialization.XmlSerializerNamespaces();

            // To be included as namespaces for all the operations
            serns.Add("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            serns.Add("hs3", "http://www.fenvato.com/HS3");
            serns.Add("wsc", "http://docs.oasis-open.org/ws-sx/ws-secureconversation/200512/ws-secureconversation-1.3-os.html");
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(BaseRequest));

            string requestContent;
            using (var writer = new System.IO.StringWriter())
            {
                // The XML declaration is omitted, so the string starts directly with the
                // serialized BaseRequest element.
                using (var xmlWriter = System.Xml.XmlWriter.Create(writer, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(xmlWriter, body, serns);
                    requestContent = writer.ToString();
                }
            }

            return requestContent;
        }

        private string GenerateRequestContent(
            Dictionary<IHotelIdentifier, string> hotelIdentifiers,
            ISearchParameters searchParameters,
            List<string> discountCodes,
            List<string> otherRateCodes,
            ZToken zToken,
            string correlationId,
            IHadsConfiguration configuration)
        {
            this.loggingService.LogInfo();

            var availRequest = this.hadsRequestBuilder.GetAvailRequestObject(hotelIdentifiers, searchParameters, discountCodes, otherRateCodes, configuration);
            // The correlation id is set after building, so it overrides any value the builder put
            // there.
            availRequest.CorrelationId = correlationId;
            var requestBody = this.CreateRequestBody(availRequest, zToken);

            return requestBody;
        }

        private IHadsConfiguration GetServiceConfiguration(bool isFastLoading)
        {
            loggingService.LogInfo();

            // Each call builds a fresh object where every value is constant except MaxWaitTime:
            // isFastLoading true gives 1500 and false gives 60000. The echo token is empty, exact
            // match and live-only search are on, and the target is Production.
            var hadsConfiguration = new HadsConfiguration
            {
                HotelAvailEchoToken = string.Empty,
                HotelAvailExactMatchOnly = true,
                HotelAvailSearchLiveOnly = true,
                HotelAvailTarget = HS3_HotelAvailRQTarget.Production,
                HotelAvailVersion = HotelAvailVersion,
                MaxWaitTime = isFastLoading ? FastLoadingMaxWaitTime : CommonLoadingMaxWaitTime,
                GuestCount = 1,
                AgeQualifyingCode = 10,
                NumberOfRatePlans = 1
            };

            return hadsConfiguration;
        }
    }
}
