using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using Fenvato.TravelData.Factory.UniversalApi;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Car.Response;
using Fenvato.TravelData.UniversalApiAir;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Car.Request;

namespace Fenvato.TravelData.Factory
{
    using OptionalService = Fenvato.TravelData.UniversalApiAir.OptionalService;

    /// <summary>
    /// Contains functions for connecting to the Universal API/Web Service
    /// </summary>
    public sealed partial class UniversalApiFactory : CommunicationFactory
    {
        private string password = string.Empty;
        /// <summary>
        /// One inspector instance is attached to every client this factory creates, so it holds
        /// only the last message sent and received by whichever call ran most recently.
        /// SetStatistics reads it right after each call, and calls overlapping on the same factory
        /// would mix their traces.
        /// </summary>
        WcfInspector inspector = new WcfInspector();
        AuthorizationHeaderMessageInspector authorizationHeaderMessageInspector;

        /// <summary>
        /// Initializes the factory for Universal API/Web Service communication.
        /// </summary>
        /// <param name="userName">The user name, as it appears in the URI.</param>
        /// <param name="password">The password, as it appears in the URI.</param>
        /// <param name="serviceUri">The URI for the service.</param>
        public UniversalApiFactory(string userName, string password, Uri serviceUri)
        {
            // By default all three content sources are requested; the longer constructors override
            // these values afterward.
            this.UseHostContent = true;
            this.UseAirContentHubContent = true;
            this.UseRailContentHubContent = true;
            this.UserName = userName;
            this.ServiceUri = serviceUri;
            this.password = password;
        }

        /// <summary>
        /// Initializes the factory for Universal API/web service communication.
        /// </summary>
        /// <param name="userName">The user name, as it appears in the URI.</param>
        /// <param name="password">The password, as it appears in the URI.</param>
        /// <param name="serviceUri">The URI for the service.</param>
        /// <param name="useHostContent">Determines if content from the Gds Host system is requested.
        /// Host content includes cabin information, branch logic pricing and yield logic.
        /// </param>
        /// <param name="useAirContentHubContent">Determines if content from the air content hub is requested.
        /// Content Hub content includes cabin information, branch logic pricing, yield logic,
        /// airline codeshares, cabin names, airport names, mileage, and flexible dates.
        /// </param>
        /// <param name="useRailContentHubContent">Determines if content from the rail content hub is requested.
        /// Content Hub content includes airport names, mileage, and flexible dates.
        /// </param>
        public UniversalApiFactory(string userName, string password, Uri serviceUri, bool useHostContent, bool useAirContentHubContent, bool useRailContentHubContent)
            : this(userName, password, serviceUri)
        {
            // These assignments run after the chained constructor has set all three flags to true,
            // so the values passed here take effect.
            this.UseHostContent = useHostContent;
            this.UseAirContentHubContent = useAirContentHubContent;
            this.UseRailContentHubContent = useRailContentHubContent;
        }

        /// <summary>
        /// Initializes the factory for Universal API/web service communication.
        /// </summary>
        /// <param name="userName">The user name, as it appears in the URI.</param>
        /// <param name="password">The password, as it appears in the URI.</param>
        /// <param name="serviceUri">The URI for the service.</param>
        /// <param name="branchId">The request branch for a request.</param>
        /// <param name="useHostContent">Determines if content from the Gds Host system is requested.
        /// Host content includes cabin information, branch logic pricing and yield logic.
        /// </param>
        /// <param name="useAirContentHubContent">Determines if content from the air content hub is requested.
        /// Content Hub content includes cabin information, branch logic pricing, yield logic,
        /// airline codeshares, cabin names, airport names, mileage, and flexible dates.
        /// </param>
        /// <param name="useRailContentHubContent">Determines if content from the rail content hub is requested.
        /// Content Hub content includes airport names, mileage, and flexible dates.
        /// </param>
        public UniversalApiFactory(string userName, string password, Uri serviceUri, string branchId, bool useHostContent, bool useAirContentHubContent, bool useRailContentHubContent)
            : this(userName, password, serviceUri, useHostContent, useAirContentHubContent, useRailContentHubContent)
        {
            // BranchId is only set by this constructor; the other constructors leave it null.
            this.BranchId = branchId;
        }

        #region Properties

        /// <summary>
        /// Gets the name of the factory.
        /// </summary>
        public override string Name
        {
            get { return "Universal API"; }
        }

        /// <summary>
        /// Gets the URI for the factory.
        /// </summary>
        public Uri ServiceUri { get; private set; }

        /// <summary>
        /// Gets the user name for the factory.
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// Gets the branch ID to be used.
        /// </summary>
        public string BranchId { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether Host Content should be used for low fare searching.
        /// Host Content includes cabin information, branch logic pricing and yield logic.
        /// </summary>
        public bool UseHostContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether air Content Hub content should be requested.
        /// Content Hub content includes cabin information, branch logic pricing, yield logic,
        /// airline codeshares, cabin names, airport names, mileage, and flexible dates.
        /// </summary>
        public bool UseAirContentHubContent { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether rail Content Hub content is requested; it is
        /// only passed to the low fare request.
        /// </summary>
        public bool UseRailContentHubContent { get; set; }
        #endregion

        #region methods

        /// <summary>
        /// Creates a new booking file.
        /// </summary>
        /// <param name="newBookingFile">The object that contains the information necessary to create a new booking file.</param>
        /// <param name="receivedFrom">A string indicating which agent is submitting the booking file.</param>
        /// <param name="retrieveBookingFile">True to retrieve the booking file, false otherwise.</param>
        /// <returns>A BookingFileResponse class containing the record locator if one was requested.</returns>
        /// <exception cref="System.ArgumentNullException">Occurs when newBookingFile or receivedFrom is null or empty.</exception>
        public override BookingFileResponse CreateBookingFile(NewBookingFile newBookingFile, string receivedFrom, bool retrieveBookingFile)
        {
            if (newBookingFile == null)
            {
                throw new ArgumentNullException("newBookingFile");
            }

            // Empty or whitespace-only text is rejected as though it were null, and
            // ArgumentNullException is thrown for both cases.
            if (string.IsNullOrWhiteSpace(receivedFrom))
            {
                throw new ArgumentNullException("receivedFrom");
            }

            Fenvato.TravelData.UniversalApiAir.AirCreateReservationReq request = BookingFileCreationHelper.CreateBookingFile(newBookingFile);

            // The branch is assigned after the helper builds the request, so this factory's
            // BranchId is the value sent. A null BranchId is sent as null.
            request.TargetBranch = this.BranchId;

            Fenvato.TravelData.UniversalApiAir.AirCreateReservationPortTypeClient client = this.GetServiceClient<AirCreateReservationPortTypeClient, UniversalApiAir.AirCreateReservationPortType>("/AirBookingService");
            // A freshly constructed SupportedVersions with no values set is passed with every
            // booking request.
            SupportedVersions requestSupportedVersions = new SupportedVersions();

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            Fenvato.TravelData.UniversalApiAir.AirCreateReservationRsp bookingResponse;
            // The stopwatch is only stopped on success. A failed call is traced and rethrown
            // without calling SetStatistics, so Statistics keeps the values from the previous
            // call.
            try
            {
                sw.Start();
                bookingResponse = client.service(requestSupportedVersions, request);
                sw.Stop();
            }
            catch (Exception ex)
            {
                // -- Trace information on this failure to our tracing file.      
                TraveldataTracing.WriteFactoryError("CreateBookingFile", ex.Message, this.Name);
                // -- Rethrow the error.
                throw;
            }

            // Statistics are recorded before parsing, so the timing and trace exist even if
            // parsing the response throws.
            this.SetStatistics(sw.Elapsed);

            return BookingFileCreationHelper.ParseBookingFileResponse(bookingResponse);
        }

        /// <summary>
        /// Sends an availability search and returns the parsed response. This request does not have
        /// TargetBranch set here.
        /// </summary>
        public override AirAvailabilityResponse GetAvailability(AirAvailabilitySearch availabilitySearch)
        {
            if (availabilitySearch == null)
            {
                throw new ArgumentNullException("availabilitySearch");
            }

            Fenvato.TravelData.UniversalApiAir.AvailabilitySearchReq request = AvailabilityHelper.CreateAvailabilityRequest(availabilitySearch);

            Fenvato.TravelData.UniversalApiAir.AirAvailabilitySearchPortTypeClient client = this.GetServiceClient<AirAvailabilitySearchPortTypeClient, UniversalApiAir.AirAvailabilitySearchPortType>("/AirAvailabilitySearchService");

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            Fenvato.TravelData.UniversalApiAir.AvailabilitySearchRsp availabilitySearchResponse;
            try
            {
                sw.Start();
                availabilitySearchResponse = client.service(request);
                sw.Stop();
            }
            catch (Exception ex)
            {
                // -- Trace information on this failure to our tracing file.      
                TraveldataTracing.WriteFactoryError("GetAvailability", ex.Message, this.Name);
                throw;
            }

            this.SetStatistics(sw.Elapsed);

            return AvailabilityHelper.ParseAvailabilityResponse(availabilitySearchResponse);
        }

        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            if (lowCostFareSearch == null)
            {
                throw new ArgumentNullException("lowCostFareSearch");
            }

            // The three content flags are read at call time, so changing them between calls
            // affects only later searches.
            Fenvato.TravelData.UniversalApiAir.LowFareSearchReq request = LowFareHelper.CreateLowFareRequest(lowCostFareSearch, this.UseHostContent, this.UseAirContentHubContent, this.UseRailContentHubContent);

            // The branch is assigned after the helper builds the request, so this factory's
            // BranchId is the value sent.
            request.TargetBranch = this.BranchId;
            Fenvato.TravelData.UniversalApiAir.AirLowFareSearchPortTypeClient client = this.GetServiceClient<AirLowFareSearchPortTypeClient, AirLowFareSearchPortType>("/AirLowFareSearchService");

            // -------------------------------------------------
            // Perform low fare search
            // -------------------------------------------------
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            Fenvato.TravelData.UniversalApiAir.LowFareSearchRsp lowFareSearchResponse;
            LowCostFareResponse response;
            try
            {
                sw.Start();
                lowFareSearchResponse = client.service(request);
                sw.Stop();
            }
            catch (Exception ex)
            {
                // -- Trace information on this failure to our tracing file.      
                TraveldataTracing.WriteFactoryError("GetLowCostFares", ex.Message, this.Name);
                throw;
            }
            this.SetStatistics(sw.Elapsed);

            response = LowFareHelper.ParseLowFareResponse(lowFareSearchResponse);
            // The response is tagged with this factory's name so callers can tell which source
            // produced the fares.
            response.FactoryName = this.Name;

            return response;
        }

        /// <summary>
        /// Prices the given segments without optional services; at least one segment is required.
        /// </summary>
        public PriceSegmentsResponse PriceSegments(System.Collections.Generic.IEnumerable<AirSegment> segments, AirfareSearchCriteria fareSearchCriteria)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            // Count() enumerates the whole sequence, and the helper enumerates it again, so
            // segments must be re-enumerable and give the same items each time.
            if (segments.Count() == 0)
            {
                throw new ArgumentOutOfRangeException("segments", "Segments must contain at least one item.");
            }

            if (fareSearchCriteria == null)
            {
                throw new ArgumentNullException("fareSearchCriteria");
            }

            Fenvato.TravelData.UniversalApiAir.AirPriceReq request = FaresHelper.CreateSegmentPriceRequest(segments, fareSearchCriteria);

            // The branch is assigned after the helper builds the request, so this factory's
            // BranchId is the value sent.
            request.TargetBranch = this.BranchId;

            // ------------------------------------------------
            // Perform request
            // ------------------------------------------------
            Fenvato.TravelData.UniversalApiAir.AirPricePortTypeClient client = this.GetServiceClient<AirPricePortTypeClient, UniversalApiAir.AirPricePortType>("/AirPriceService");

            // -- Obtain Timing info.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            // This overload has no try/catch, so service failures propagate without being written
            // to the factory error trace and leave Statistics unchanged.
            sw.Start();
            Fenvato.TravelData.UniversalApiAir.AirPriceRsp response = client.service(request);
            sw.Stop();

            SetStatistics(sw.Elapsed);

            return FaresHelper.ParseSegmentPriceResponse(response);
        }

        /// <summary>
        /// Prices the given segments and adds the given optional services to the request. An empty
        /// services sequence is allowed, but a null one is rejected.
        /// </summary>
        public PriceSegmentsResponse PriceSegments(System.Collections.Generic.IEnumerable<AirSegment> segments, AirfareSearchCriteria fareSearchCriteria, System.Collections.Generic.IEnumerable<OptionalService> services)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            // Count() enumerates the whole sequence, and the helper enumerates it again, so
            // segments must be re-enumerable and give the same items each time.
            if (segments.Count() == 0)
            {
                throw new ArgumentOutOfRangeException("segments", "Segments must contain at least one item.");
            }

            if (fareSearchCriteria == null)
            {
                throw new ArgumentNullException("fareSearchCriteria");
            }

            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            Fenvato.TravelData.UniversalApiAir.AirPriceReq request = FaresHelper.CreateSegmentPriceRequest(segments, fareSearchCriteria);

            // The branch is assigned after the helper builds the request, so this factory's
            // BranchId is the value sent.
            request.TargetBranch = this.BranchId;

            // 
            // Only instantiate the OptionalServices node if there are OptionalService items.
            //
            if (services.Count() > 0)
            {
                request.OptionalServices = new OptionalServices();
                // The array is sized from one enumeration and filled by a second. The sequence
                // must yield the same items both times, and they are stored in enumeration order.
                request.OptionalServices.OptionalService = new OptionalService[services.Count()];

                int serviceIndex = 0;
                foreach (OptionalService service in services)
                {
                    request.OptionalServices.OptionalService[serviceIndex] = service;
                    ++serviceIndex;
                }
            }

            // ------------------------------------------------
            // Perform request
            // ------------------------------------------------
            Fenvato.TravelData.UniversalApiAir.AirPricePortTypeClient client = this.GetServiceClient<AirPricePortTypeClient, UniversalApiAir.AirPricePortType>("/AirPriceService");

            // -- Obtain Timing info.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            sw.Start();
            // As in the other overload, a failure here is not traced and propagates directly to
            // the caller.
            Fenvato.TravelData.UniversalApiAir.AirPriceRsp response = client.service(request);
            sw.Stop();

            SetStatistics(sw.Elapsed);

            return FaresHelper.ParseSegmentPriceResponse(response);
        }

        /// <summary>
        /// Populates the statistics object.
        /// </summary>
        /// <param name="duration">The duration of the transaction.</param>
        private void SetStatistics(TimeSpan duration)
        {
            CommunicationStatistics stats = new CommunicationStatistics();
            stats.CommunicationFactoryName = Name;
            stats.CommunicationType = CommunicationType.StructuredData;
            stats.ResponseTime = duration;

            // If either captured message is null or not well-formed XML, LoadXml throws. The catch
            // below then leaves the request and response documents unset, but the timing is still
            // kept and Statistics is still assigned.
            try
            {
                var requestDoc = new System.Xml.XmlDocument();
                // Without a resolver, the parser does not fetch external DTDs or entities named in
                // the captured message text.
                requestDoc.XmlResolver = null;
                requestDoc.LoadXml(this.inspector.LastSentMessage);
                stats.RequestDocument = requestDoc;

                var responseDoc = new System.Xml.XmlDocument();
                responseDoc.XmlResolver = null;
                responseDoc.LoadXml(this.inspector.LastReceivedMessage);
                stats.ResponseElement = responseDoc;

                // -- Trace information to our tracing file.      
                TraveldataTracing.WriteFactoryTransaction(requestDoc.OuterXml, responseDoc.OuterXml, duration, this.Name);
            }
            catch
            {
                // -- Don't fail due to inability to trace.
            }

            // Statistics is replaced on every successful call, so it only ever describes the most
            // recent transaction.
            Statistics = stats;
        }

        /// <summary>
        /// Retrieves a service client.
        /// </summary>
        /// <param name="relativeUrl">The relative URL of the service.</param>
        private TClient GetServiceClient<TClient, TInterface>(string relativeUrl) where TClient : ClientBase<TInterface> where TInterface : class
        {
            EndpointAddress endpointAddress = new EndpointAddress(this.ServiceUri?.ToString() + relativeUrl);
            BasicHttpBinding binding = new BasicHttpBinding();

            binding.Security.Mode = BasicHttpSecurityMode.Transport;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            // A new authorization inspector is built for every client and replaces the previous
            // one held in the field.
            this.authorizationHeaderMessageInspector = new AuthorizationHeaderMessageInspector(this.UserName, this.password);

            // This raises the accepted response size to 2147483647 bytes, because low fare and
            // pricing responses can exceed the binding's default limit.
            binding.MaxReceivedMessageSize = (long)Int32.MaxValue;

            // The TClient type must have a public constructor taking (Binding, EndpointAddress);
            // otherwise Activator throws.
            TClient serviceClient = Activator.CreateInstance(typeof(TClient), binding, endpointAddress) as TClient;

            if (serviceClient is ClientBase<TInterface>)
            {
                (serviceClient as ClientBase<TInterface>).ClientCredentials.UserName.UserName = this.UserName;
                (serviceClient as ClientBase<TInterface>).ClientCredentials.UserName.Password = this.password;
                (serviceClient as ClientBase<TInterface>).Endpoint.Behaviors.Add(inspector);
                if (this.authorizationHeaderMessageInspector != null)
                    (serviceClient as ClientBase<TInterface>).Endpoint.Behaviors.Add(this.authorizationHeaderMessageInspector);
            }

            return serviceClient;
        }

        #endregion
    }
}
