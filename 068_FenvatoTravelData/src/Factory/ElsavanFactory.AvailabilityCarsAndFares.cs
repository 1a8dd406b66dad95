namespace Fenvato.TravelData.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Fenvato.CommonLibrary.Helpers;
    using Fenvato.HostAccess;
    using Fenvato.Logging;
    using Fenvato.TravelData.Air;
    using Fenvato.TravelData.Air.Request;
    using Fenvato.TravelData.Air.Response;
    using Fenvato.TravelData.Car.Request;
    using Fenvato.TravelData.Car.Response;
    using Fenvato.TravelData.Domain;
    using Fenvato.TravelData.Domain.Air;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Factory.Elsavan;
    using Fenvato.TravelData.Search;
    using AirfareSearchCriteria = Fenvato.TravelData.Search.AirfareSearchCriteria;
    using FareRulesRequest = Fenvato.TravelData.Search.FareRulesRequest;

    /// <summary>
    /// Base class for reservation systems that communicate with the Elsavan host through XML requests.
    /// Requests are built and responses are parsed through the Elsavan helper classes.
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction,
        IBookingFactory, IItineraryFaresSearch
    {

        #region Public Methods
        /// <summary>
        /// Performs a Store Fare Request against the Elsavan Host.
        /// </summary>
        /// <param name="segmentNumbers">The segment numbers.</param>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="brandMetaData">The brand meta data.</param>
        /// <returns></returns>
        public override BookingFileResponse FileFare(Collection<Int32> segmentNumbers, AirfareSearchCriteria searchCriteria, List<BrandMetadata> brandMetaData)
        {
            #region Input Validation
            if (searchCriteria == null)
            {
                throw new ArgumentNullException("searchCriteria");
            }
            #endregion
            XmlNode request = GeneralHelper.CreateRootNode(new[] {"PNRBFManagement", PNRBFManagementVersion});
            // A null currency passes a null currency of sale, which leaves the choice of currency
            // to the helper.
            string currencyOfSale = searchCriteria.Currency != null ? searchCriteria.Currency.Code : null;
            // The two nulls sit in fixed positional slots of the helper's parameter list. The
            // order of arguments here must match its signature exactly.
            BookingFileCreationHelper.AppendStorePriceRequest(
                segmentNumbers,
                searchCriteria.Passengers,
                null,
                null,
                searchCriteria.IncludeAgencyPrivateFares,
                searchCriteria.IncludeAirlinePrivateFares,
                searchCriteria.PrivateFarePcc,
                searchCriteria.PrivateFareAccountCode,
                searchCriteria.PrivateFareContractCode,
                searchCriteria.IncludePublishedFares,
                searchCriteria.IncludeOnlyFaresWithAccountCodeMatch,
                searchCriteria.ExemptAllTaxes,
                searchCriteria.ExemptTaxCodes,
                searchCriteria.ExemptTaxCountryCodes,
                searchCriteria.Gds,
                request, currencyOfSale,
                searchCriteria.IncludeNetFaresOnly,
                searchCriteria,
                brandMetaData);

            // Sent within the session because storing a fare acts on the booking file currently
            // open in that session.
            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse fareFilingResponse = new BookingFileResponse();

            // The three parse passes each add their own part of the reply to the same response
            // object. They read the same reply, so their order does not change what they read.
            BookingFileCreationHelper.ParseFareFiling(response, fareFilingResponse);

            BookingFileCreationHelper.ParseStorePriceMods(response, fareFilingResponse);

            BookingFileCreationHelper.ParseCAT5LastTktMods(response, fareFilingResponse);

            // The booking file is re-read after the store so the caller sees the file as it stands
            // once the fare has been filed.
            fareFilingResponse.BookingFile = RetrieveCurrentBookingFile();
            return fareFilingResponse;
        }

        /// <summary>
        /// Finds the booking file.
        /// </summary>
        /// <param name="passengerName">Name of the passenger.</param>
        /// <param name="nameRelatesToInfant">if set to <c>true</c> [name relates to infant].</param>
        /// <param name="nameRelatesToGroup">if set to <c>true</c> [name relates to group].</param>
        /// <param name="departureDate">The departure Date.</param>
        /// <param name="searchBranches">If set to <c>true</c> the host will look in branches for a match. This is normally set to a host dependent value
        /// in the session profile.
        /// </param>
        /// <param name="branchPcc">The branch pcc.  This value is only used if search branches is set to true.  If left blank, all branches will be search. If
        /// specified the pcc provided will be searched.</param>
        /// <param name="host">The host.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">passengerName</exception>
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", Justification = "Not all Gds's use a url"),
        SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "passengerName is checked for null in the if above.")]
        public override BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host)
        {
            // An empty name is also rejected, though the exception type reports it as null.
            if (string.IsNullOrEmpty(passengerName))
            {
                throw new ArgumentNullException("passengerName");
            }
            // A branch PCC only has meaning when branches are searched, so supplying one without
            // searchBranches is rejected before any request is built.
            if (!searchBranches && !string.IsNullOrEmpty(branchPcc))
            {
                throw new InvalidOperationException("If a branch PCC is supplied, search branches must be set to true.");
            }
            // This search is sent without the session, unlike the fare-filing and segment calls,
            // so it does not depend on the current booking file.
            XmlNode pnrBuilderRequest = BookingFileCreationHelper.CreateBookingFileSearchRequest(passengerName, nameRelatesToInfant, nameRelatesToGroup, departureDate, searchBranches, branchPcc, host, PNRBFManagementVersion);
            XmlNode pnrBuilderResponse = SendXmlRequest(pnrBuilderRequest);

            BookingFileSearchResultCollection response = BookingFileRetrievalHelper.ParseBookingFileSearchResponse(pnrBuilderResponse, host, ApolloMode);
            return response;
        }
        #endregion

        /// <inheritdoc />
        public ProfileFormOfPayment GetFormOfPaymentPreferences()
        {

            XmlNode request = TravelScreenHelper.CreateGetFormOfPaymentPreferencesRetreivalRequest("6");
            XmlNode response = SendXmlRequest(request);

            ProfileFormOfPayment result = TravelScreenHelper.ParseFormOfPaymentResponse(response);
            return result;
        }

        #region Generic Commands

        /// <summary>
        /// Determines whether the specified format is an emulation.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns>
        /// 	<c>true</c> if the specified format is emulation; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsEmulationCommand(string format)
        {
            // Any command starting with "SEM/" counts as emulation, in any letter case. The whole
            // input must match, but ".*" accepts any tail, so a bare "SEM/" also matches.
            Regex emulationRegex = new Regex("^(SEM/.*)$", RegexOptions.IgnoreCase);
            // A null format makes Regex.Match throw ArgumentNullException.
            Match matchToTest = emulationRegex.Match(format);
            return matchToTest.Success;
        }
        #endregion

        #region Availability

        #region Overloads
        /// <summary>
        /// Requests more availability rows.
        /// </summary>
        /// <param name="moreToken">The more token.</param>
        /// <returns>AirAvailabilityResponse.</returns>
        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken)
        {
            // A null search is passed on to the parser, so the parse runs without the original
            // search criteria.
            return GetAdditionalAvailability(moreToken, null);
        }
        #endregion

        /// <summary>
        /// Requests more availability rows.
        /// </summary>
        /// <param name="moreToken">The more token.</param>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <returns>AvailabilityResponse.</returns>
        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken, AirAvailabilitySearch availabilitySearch)
        {
            XmlNode request = GeneralHelper.CreateRootNode(new[] { "AirAvailability", AirAvailabilityVersion });
            AvailabilityHelper.AddAdditionalAirAvailabilityRequest(moreToken, request);
            XmlNode response = SendSessionedXmlRequest(request); ;
            // The parser receives only the AirAvail element, while headlines and warnings are read
            // from the whole response.
            AirAvailabilityResponse availabilitySearchResponse = AvailabilityHelper.ParseAvailabilityResponse(response.SelectSingleNode("//AirAvail"), availabilitySearch);
            availabilitySearchResponse.AdvertisingHeadlines = GeneralHelper.ParseAdvertisingHeadlines(response.SelectSingleNode("//HeadLineAd"));
            // Unlike the first-page search, this always replaces any warning set by the parser,
            // and it does not scope the lookup to AirAvail.
            availabilitySearchResponse.WarningMessage = GeneralHelper.GetWarningMessage(response);
            availabilitySearchResponse.FactoryName = Name;
            return availabilitySearchResponse;
        }

        /// <summary>
        /// Performs an availability search based on a class to class search.
        /// </summary>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <returns></returns>
        public override AirAvailabilityResponse GetAvailability(AirAvailabilitySearch availabilitySearch)
        {
            XmlNode request = GeneralHelper.CreateRootNode(new[] { "AirAvailability", AirAvailabilityVersion });
            XmlNode availabilitySearchSegment = request.AddNode("AirAvailMods");
            AvailabilityHelper.AddAvailabilityRequest(availabilitySearch, availabilitySearchSegment, false);
            AvailabilityHelper.SetDependencyDataForAvailability(DependencyDataCustomProperties, availabilitySearch);
            // TransactionSource is set only for the duration of this call and reset to empty once
            // the send returns. If the send throws, the reset is skipped and the value stays set.
            TransactionSource = availabilitySearch.TransactionSource;
            XmlNode response = SendSessionedXmlRequest(request);
            TransactionSource = string.Empty;
            AirAvailabilityResponse availabilitySearchResponse = AvailabilityHelper.ParseAvailabilityResponse(response.SelectSingleNode("//AirAvail"), availabilitySearch);
            availabilitySearchResponse.AdvertisingHeadlines = GeneralHelper.ParseAdvertisingHeadlines(response.SelectSingleNode("//HeadLineAd"));
            // The parser may already have set a warning from the AirAvail node. The general
            // warning lookup runs only when it has not, so it never overwrites a parsed warning.
            if (availabilitySearchResponse.WarningMessage == WarningMessage.NoWarningOrError)
            {
                availabilitySearchResponse.WarningMessage = GeneralHelper.GetWarningMessage(response, "AirAvail");
            }
            availabilitySearchResponse.FactoryName = Name;
            return availabilitySearchResponse;
        }
        #endregion

        #region Agency Information
        /// <summary>
        /// Gets the result from the agency query command.
        /// </summary>
        /// <returns>The result of the command</returns>
        public override AgencyInformation GetAgencyInformation()
        {
            String pcc = GetCurrentPcc();
            return GetAgencyInformation(pcc);

        }

        /// <summary>
        /// Gets the agency info.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public override AgencyInformation GetAgencyInformation(string identifier)
        {
            XmlNode request = GeneralHelper.CreateAgencyInfoRequest(identifier, "15");
            XmlNode response = SendXmlRequest(request);
            return GeneralHelper.ParseAgencyInfoResponse(response);
        }
        #endregion

        #region Client File

        /// <summary>
        /// Retrieves the agency client file.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <returns></returns>
        public virtual ClientFileResponse RetrieveAgencyClientFile(bool gdsIsApollo, string pcc)
        {
            XmlDocument request = ClientFileHelper.CreateClientFileRequest(gdsIsApollo, pcc, string.Empty, string.Empty, false, ClientFileVersion);
            // The helper returns a whole document, and only its root element is sent.
            XmlNode response = SendXmlRequest(request.DocumentElement);

            ClientFileResponse clientFileResponse = ClientFileHelper.ParseClientFileResponse(response);
            return clientFileResponse;
        }
        #endregion


        #region Hotel and Car Segments

        #region Car

        /// <summary>
        /// Books a car
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment to create.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="isPassive">if set to <c>true</c> [is passive].</param>
        /// <returns></returns>
        public override BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, int segmentPosition, bool isPassive)
        {
            #region Input Validation
            if (carRentalSegment == null)
            {
                throw new ArgumentNullException("carRentalSegment");
            }
            #endregion

            XmlNode request = GeneralHelper.CreateRootNode(new[] { "PNRBFManagement", PNRBFManagementVersion });
            XmlNode retrieveRequest;
            // A negative position leaves out the insert-after element, so the segment is added in
            // the host's default position. Zero and above insert it after that segment number.
            if (segmentPosition >= 0)
            {
                XmlNode pnrMods = request.AddNode("InsertSegAfterMods");
                pnrMods.AddNode("SegNum", segmentPosition);
            }

            // Passive and active sells build different request bodies, and the reply must be
            // parsed by the matching parser below. The two branches must stay paired.
            if (isPassive == false)
            {
                BookingFileCreationHelper.AppendCarSegmentRequest(carRentalSegment, bookingParameters, request);
            }
            else
            {
                BookingFileCreationHelper.AppendCarPassiveSegmentRequest(carRentalSegment, bookingParameters, request);
            }

            retrieveRequest = SendSessionedXmlRequest(request);

            // Now behave based on how it was added, make sure we got the right response.
            BookingFileResponse createBookingFileResponse = new BookingFileResponse();
            if (isPassive == false)
            {
                BookingFileCreationHelper.ParseCarSegmentSellResponse(retrieveRequest, createBookingFileResponse);
            }
            else
            {
                BookingFileCreationHelper.ParsePassiveSegmentSellResponse(retrieveRequest, createBookingFileResponse);
            }

            // The current file is re-read after the sell so the returned booking reflects the
            // newly added segment.
            createBookingFileResponse.BookingFile = RetrieveCurrentBookingFile();
            return createBookingFileResponse;
        }

        /// <summary>
        /// Modifies the car rental segment.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="modifications">The modifications.</param>
        /// <returns></returns>
        public virtual BookingFileResponse ModifyCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, int segmentPosition, Dictionary<HotelAndCarModifyType, string> modifications)
        {
            XmlNode request = GeneralHelper.CreateRootNode(new[] { "PNRBFManagement", PNRBFManagementVersion });
            // Modify replies are parsed with the car sell parser, so the modify reply is expected
            // to have the same shape as a sell reply.
            BookingFileCreationHelper.AppendCarModifyRequest(carRentalSegment, bookingParameters, request, segmentPosition, modifications);

            XmlNode retrieveRequest = SendSessionedXmlRequest(request);

            BookingFileResponse createBookingFileResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseCarSegmentSellResponse(retrieveRequest, createBookingFileResponse);
            createBookingFileResponse.BookingFile = RetrieveCurrentBookingFile();
            return createBookingFileResponse;
        }

        /// <summary>
        /// Gets the additional car availability.
        /// </summary>
        /// <param name="carAvailabilitySearch">The car availability search.</param>
        /// <param name="carAvailabilityResponse">The car availability response.</param>
        /// <returns></returns>
        public override CarAvailabilityResponse GetAdditionalCarAvailability(CarAvailabilitySearch carAvailabilitySearch, CarAvailabilityResponse carAvailabilityResponse)
        {
            #region Input Validation
            if (carAvailabilityResponse == null)
            {
                throw new ArgumentNullException("carAvailabilityResponse");
            }
            #endregion

            // Passing the previous response's more token asks the host for the next page. The
            // first-page call passes an empty token instead.
            XmlNode request = CarHelper.CreateCarAvailabilityRequest(carAvailabilitySearch, carAvailabilityResponse.MoreTokenText, CarStandardAvailabilityVersion);
            XmlNode response = SendXmlRequest(request);

            return CarHelper.ParseAvailabilityResponse(response, carAvailabilitySearch, this);
        }


        /// <summary>
        /// Gets additional specific car rental locations.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="carListResponse">The car list response.</param>
        /// <returns>Collection of CarListResponse objects</returns>
        /// <exception cref="System.ArgumentNullException">carListResponse</exception>
        /// <exception cref="System.InvalidOperationException">This method can only be used if the more indicator is true.</exception>
        public override CarRentalLocationsResponse GetAdditionalCarRentalLocations(CarRentalLocationsSearch searchCriteria, CarRentalLocationsResponse carListResponse)
        {
            #region Input Validation
            if (carListResponse == null)
            {
                throw new ArgumentNullException("carListResponse");
            }

            // Paging is only allowed when the previous response reported more locations, so a
            // finished list cannot be asked for again.
            if (carListResponse.MoreLocationsAvailable == false)
            {
                throw new InvalidOperationException("This method can only be used if the more indicator is true.");
            }
            #endregion

            XmlNode request = CarHelper.CreateCarListRequest(searchCriteria, carListResponse, CarIndexVersion);
            XmlNode response = SendXmlRequest(request);

            return CarHelper.ParseCarListResponse(response);
        }

        /// <summary>
        /// Gets the availability for a first line of car matches and rates.
        /// </summary>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <returns>Collection of search results</returns>
        public override CarAvailabilityResponse GetCarAvailability(CarAvailabilitySearch availabilitySearch)
        {
            XmlNode request = CarHelper.CreateCarAvailabilityRequest(availabilitySearch, String.Empty, CarStandardAvailabilityVersion);
            XmlNode response = SendXmlRequest(request);

            var result = CarHelper.ParseAvailabilityResponse(response, availabilitySearch, this);
            return result;
        }

        /// <summary>
        /// Gets the car description categories.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <returns></returns>
        internal override ReadOnlyCollection<Keyword> GetCarDescriptionCategories(CarRentalSegment carRentalSegment)
        {

            XmlNode request = CarHelper.CreateCarDescriptionKeywordRequest(carRentalSegment, "5_0");
            XmlNode response = SendXmlRequest(request);
            return CarHelper.ParseKeywordList(response, carRentalSegment);
        }

        /// <summary>
        /// Gets the more car locations.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns></returns>
        public override CarRentalLocationsResponse GetCarRentalLocations(CarRentalLocationsSearch searchCriteria)
        {
            // A null previous response marks this as the first page. The paging overload passes
            // the prior response instead.
            XmlNode request = CarHelper.CreateCarListRequest(searchCriteria, null, CarIndexVersion);
            XmlNode response = SendXmlRequest(request);

            return CarHelper.ParseCarListResponse(response);
        }


        /// <summary>
        /// Gets the car index.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns></returns>
        public override CarIndexResponse GetCarIndex(CarIndexSearch searchCriteria)
        {
            XmlNode request = CarHelper.CreateCarIndexRequest(searchCriteria, null, CarIndexVersion);
            XmlNode response = SendXmlRequest(request);

            return CarHelper.ParseCarIndexResponse(response);
        }

        /// <summary>
        /// Gets the additional car index.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="indexResponse">The index response.</param>
        /// <returns></returns>
        public override CarIndexResponse GetAdditionalCarIndex(CarIndexSearch searchCriteria, CarIndexResponse indexResponse)
        {
            // The prior index response is passed so the request can continue from where it left
            // off. No more-indicator check is made here, unlike the rental-locations paging.
            XmlNode request = CarHelper.CreateCarIndexRequest(searchCriteria, indexResponse, CarIndexVersion);
            XmlNode response = SendXmlRequest(request);

            return CarHelper.ParseCarIndexResponse(response);
        }


        /// <summary>
        /// Gets the car rules.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="dropOffLocationNumber">The drop off location number.</param>
        /// <returns></returns>
        public override CarRentalRuleSet GetCarRules(CarRentalSegment segment, String dropOffLocationNumber)
        {
            XmlNode request = CarHelper.CreateCarRulesRequest(segment, dropOffLocationNumber, "12");
            XmlNode response = SendXmlRequest(request);

            return CarHelper.ParseCarRules(response);
        }
        #endregion

        #endregion

        #region FareIndex

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="fareComponent">The fare component.</param>
        /// <returns></returns>
        public override ReadOnlyCollection<string> GetFareRules(AirfareComponent fareComponent)
        {

            if (fareComponent == null)
            {
                throw new ArgumentNullException("fareComponent");
            }

            // The false flag asks for full rules. The summary overload passes true with the same
            // request builder.
            XmlNode request = FaresHelper.CreateFareRulesRequest(fareComponent, false, FareQuoteMultipleDisplayVersion);
            XmlNode response = SendXmlRequest(request);
            return FaresHelper.ParseAirFareRulesResponse(response).AsReadOnly();
        }

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="airTariff">The air tariff.</param>
        /// <param name="paragraphNumber">The paragraph number.</param>
        /// <returns></returns>
        public override ReadOnlyCollection<String> GetFareRules(AirTariff airTariff, Int32 paragraphNumber = 0)
        {
            if (airTariff == null)
            {
                throw new ArgumentNullException("airTariff");
            }

            XmlNode request = FaresHelper.CreateFareRulesFollowUpRequest(airTariff.LineNumber, FareQuoteMultipleDisplayVersion, paragraphNumber);
            // The follow-up uses a tariff line number from an earlier display, so it has to go
            // through the same session that produced that display.
            XmlNode response = SendSessionedXmlRequest(request);
            return FaresHelper.ParseAirFareRulesResponse(response).AsReadOnly();
        }

       
        /// <summary>
        /// Gets the fare rules using FQRD
        /// </summary>
        /// <param name="fareRulesRequest">The fare rules request</param>
        /// <returns></returns>
        public virtual Dictionary<int, List<string>> GetFareRules(FareRulesRequest fareRulesRequest)
        {
            XmlNode request = FareQuoteRulesDisplayHelper.CreateFareQuoteRulesDisplayRequest(fareRulesRequest);
            XmlNode response = SendSessionedXmlRequest(request);
            return FareQuoteRulesDisplayHelper.ParseFareRulesResponse(response);

        }

        /// <summary>
        ///  Gets the fare rules using fare quote multi display, implemented to fall back from fare quote rule display when there are issues with the rules API 
        /// </summary>
        /// <param name="fareRulesRequest">The fare rules request.</param>
        /// <returns></returns>
        public override ReadOnlyCollection<string> GetFareRulesUsingFareQuoteMultiDisplay(FareRulesRequest fareRulesRequest)
        {
            XmlNode request = FaresHelper.CreateFareRulesFollowUpRequest(fareRulesRequest, FareQuoteMultipleDisplayVersion);
            XmlNode response = SendSessionedXmlRequest(request);
            return FaresHelper.ParseAirFareRulesResponse(response).AsReadOnly();
        }

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <param name="fareRulesRequest">The fare rules request.</param>
        /// <returns></returns>
        public override ReadOnlyCollection<string> GetFareRulesSummary(FareRulesRequest fareRulesRequest)
        {
            // Multi-display requests are parsed as a summary. All other command types go through
            // the rules-display request and are parsed as full rules text.
            if (fareRulesRequest.CommandType == LastCommandForFareRule.FareDisplay)
            {
                XmlNode request = FaresHelper.CreateFareRulesFollowUpRequest(fareRulesRequest, FareQuoteMultipleDisplayVersion);
                XmlNode response = SendSessionedXmlRequest(request);
                return FaresHelper.ParseAirFareRulesSummaryResponse(response).AsReadOnly();
            }

            XmlNode fqrdRequest = FareQuoteRulesDisplayHelper.CreateFareQuoteRulesDisplayRequest(fareRulesRequest);
            XmlNode fqrdResponse = SendSessionedXmlRequest(fqrdRequest);
            return FaresHelper.ParseAirFareRulesResponse(fqrdResponse).AsReadOnly();
        }

        /// <summary>
        /// Gets the fare rules summary.
        /// </summary>
        /// <param name="fareComponent">The fare Component.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">fareComponent</exception>
        public override ReadOnlyCollection<string> GetFareRulesSummary(AirfareComponent fareComponent)
        {
            if (fareComponent == null)
            {
                throw new ArgumentNullException("fareComponent");
            }

            XmlNode request = FaresHelper.CreateFareRulesRequest(fareComponent, true, FareQuoteMultipleDisplayVersion);
            XmlNode response = SendXmlRequest(request);
            return FaresHelper.ParseAirFareRulesSummaryResponse(response).AsReadOnly();
        }
        /// <summary>
        /// Gets the additional fees.
        /// </summary>
        /// <param name="segments">The Fenvato.TravelData.Domain.Air.Flight segments.</param>
        /// <param name="airfareQuote">The airfare quote.</param>
        /// <param name="dispLocn">The disp locn.</param>
        /// <param name="platingAirV">The plating air v.</param>
        /// <param name="errorText">The error Text.</param>
        /// <returns>List of OBFees</returns>
        public override ReadOnlyCollection<OBFees> GetAdditionalFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote,IataLocation dispLocn,AirVendor platingAirV, out string errorText)
        {
            var request = FaresHelper.CreateFareAdditionalFeeRequest(segments,airfareQuote,dispLocn,platingAirV, FareQuoteMultipleDisplayVersion);
            // Fee requests are sent within the session, unlike the standalone rules queries above.
            var response = this.SendSessionedXmlRequest(request);
            var additionalfeesList = FaresHelper.ParseAdditionalFareResponse(response, out errorText);            
            return additionalfeesList.AsReadOnly();
        }


        /// <summary>
        /// Gets the additional fees.
        /// </summary>
        /// <param name="segments">The Fenvato.TravelData.Domain.Air.Flight segments.</param>
        /// <param name="airfiledfareQuote">The airfare quote.</param>
        /// <param name="dispLocn">The disp locn.</param>
        /// <param name="errorText">The error Text.</param>
        /// <returns>List of OBFees</returns>
        public override ReadOnlyCollection<OBFees> GetAdditionalFeesdetails(Collection<AirSegment> segments, AirFiledFareQuote airfiledfareQuote,
            IataLocation dispLocn, out string errorText)
        {
            var request = FaresHelper.CreateFareAdditionalFeeRequest(segments, airfiledfareQuote, dispLocn, FareQuoteMultipleDisplayVersion);
            var response = this.SendSessionedXmlRequest(request);
            var additionalfeesList = FaresHelper.ParseAdditionalFareResponse(response, out errorText);
            return additionalfeesList.AsReadOnly();
        }

        /// <summary>
        /// Gets the OB Fees.
        /// </summary>
        /// <param name="segments">The Fenvato.TravelData.Domain.Air.Flight segments.</param>
        /// <param name="airfareQuote">The airfare quote.</param>
        /// <param name="dispLocn">The disp locn.</param>
        /// <param name="platingAirV">The plating air v.</param>
        /// <returns>List of OBFees</returns>
        public override IDictionary<string, dynamic> GetObFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote,IataLocation dispLocn,AirVendor platingAirV)
        {
            string errorText;
            var response =GetAdditionalFeesdetails(segments,airfareQuote,dispLocn,platingAirV,out errorText);

            // Each fee result is wrapped without fare or passenger data, so this overload returns
            // one row per fee result, with no per-passenger split.
            var obFees = response.Select(obFees => new OBFeesDetails(null, null, null, obFees)).ToList().AsReadOnly();
            var result = new Dictionary<string, dynamic>();
            result.Add("Result", obFees);
            result.Add("ErrorMessage", errorText);
            return result;
        }

        /// <summary>
        /// Gets the OB Fees.
        /// </summary>
        /// <param name="segments">The Fenvato.TravelData.Domain.Air.Flight segments.</param>
        /// <param name="airfiledfareQuote">The airfare quote.</param>
        /// <param name="dispLocn">The disp locn.</param>
        /// <returns>
        /// List of OBFees
        /// </returns>
        public override IDictionary<string, dynamic> GetObFeesdetails(Collection<AirSegment> segments,
            AirFiledFareQuote airfiledfareQuote,IataLocation dispLocn)
        {
            string errorText;
            var response = GetAdditionalFeesdetails(segments,airfiledfareQuote, dispLocn, out errorText);
            var i = 0; //Iterator
            var obFeesList = new List<OBFeesDetails>();
            var obFeesNotApplicableList=new List<OBFeesDetails>();
            
            foreach (var fare in airfiledfareQuote.Fares)
            {
                 var obFees = response.ElementAtOrDefault(i);
                 // This flag resets for every fare, so each fare adds at most one not-applicable
                 // entry, however many of its passengers are unticketed.
                 var noneApplied = false;
                 foreach (var passenger in fare.Passengers)
                {
                    // First throws if a passenger on the fare has no matching entry in
                    // AdditionalPassengerInformation, so every fare passenger must appear there by
                    // PassengerNumber.
                    var airFiledFarePassengerValue = airfiledfareQuote.AdditionalPassengerInformation.First(e => e.Passenger.PassengerNumber == passenger.PassengerNumber);
                    if (airFiledFarePassengerValue.HasBeenTicketed)
                    {
                        // Ticketed passengers each get their own detail row carrying the fare, the
                        // passenger and their filed-fare data, all sharing the same fee result.
                        var obFeesDetails = new OBFeesDetails(fare, passenger, airFiledFarePassengerValue, obFees);
                        obFeesList.Add(obFeesDetails);
                          
                    }
                    else if(noneApplied==false)
                    {
                        // The not-applicable row carries only the fee result, with no fare or
                        // passenger, so callers cannot tell from it which unticketed passenger
                        // triggered it.
                        var obFeesDetails = new OBFeesDetails(null, null, null, obFees);
                        noneApplied = true;
                        obFeesNotApplicableList.Add(obFeesDetails);
                    }
                }
                i++;
            }
            // Not-applicable rows come first and the per-passenger ticketed rows follow. For
            // example, fare A with one ticketed and one unticketed passenger, and fare B with two
            // ticketed, gives [A-none, A-p1, B-p1, B-p2].
            var listResult= new List<OBFeesDetails>(obFeesNotApplicableList);
            listResult.AddRange(obFeesList);
            // The keys "Result" and "ErrorMessage" are the contract with callers reading this
            // dictionary. ErrorMessage holds whatever text the fee parse reported.
            var result = new Dictionary<string, dynamic>();
            result.Add("Result", listResult.AsReadOnly());
            result.Add("ErrorMessage", errorText);            
            return result;
        }

       /// <summary>
        /// Gets the fares.
        /// </summary>
        /// <param name="airfareSearch">The airfare search.</param>
        /// <returns></returns>
        public override AirfareResponse GetFares(AirfareSearch airfareSearch)
        {
            XmlNode request = FaresHelper.CreateFareDisplayRequest(airfareSearch, FareQuoteMultipleDisplayVersion);
            XmlNode response = SendSessionedXmlRequest(request);

            var result = FaresHelper.ParseAirFareResponse(response);
            return result;
        }
        #endregion

        #region Fare Schedule and Best Fare
        /// <summary>
        /// Retries and parses the responsefor the fare schedule.
        /// </summary>
        /// <param name="fareScheduleSearch">The fare schedule search.</param>
        /// <returns>The response given from the fare schedule.</returns>
        public override FareScheduleResponse GetFareScheduleResponse(FareScheduleSearch fareScheduleSearch)
        {
            XmlNode requestXmlNode = FareScheduleHelper.CreateFareScheduleRequest(fareScheduleSearch);
            XmlNode responseXmlNode = SendSessionedXmlRequest(requestXmlNode);

            FareScheduleResponse response = FareScheduleHelper.ParseFareScheduleResponse(responseXmlNode, fareScheduleSearch);
            // FactoryName is set on both the nested availability response and the outer response,
            // so each carries the name when used on its own. The parser must always return a
            // non-null AirAvailabilityResponse.
            response.AirAvailabilityResponse.FactoryName = Name;
            response.FactoryName = Name;
            return response;
        }

        /// <summary>
        /// Gets the additional fare schedule response.
        /// </summary>
        /// <param name="fareScheduleSearch">The fare schedule search.</param>
        /// <param name="moreAvailabilityToken">The more availability token.</param>
        /// <returns></returns>
        public override FareScheduleResponse GetAdditionalFareScheduleResponse(FareScheduleSearch fareScheduleSearch, string moreAvailabilityToken)
        {
            XmlNode requestXmlNode = FareScheduleHelper.CreateMoreAvailabilityFareScheduleRequest(fareScheduleSearch, moreAvailabilityToken);
            XmlNode responseXmlNode = SendSessionedXmlRequest(requestXmlNode);
            FareScheduleResponse response = FareScheduleHelper.ParseFareScheduleResponse(responseXmlNode, fareScheduleSearch);
            response.AirAvailabilityResponse.FactoryName = Name;
            response.FactoryName = Name;
            return response;
        }

        #endregion

        #region LowCostFare
        /// <summary>
        /// Gets the low cost fares.
        /// </summary>
        /// <param name="lowCostFareSearch">The low cost fare search.</param>
        /// <returns></returns>
        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            XmlNode request = GeneralHelper.CreateRootNode(new[] { "FareQuoteSuperBB", FareQuoteSuperBestBuyVersion });
            LowFareHelper.CreateLowFareRequest(request, lowCostFareSearch);
            XmlNode response = SendXmlRequest(request);

            // The low-fare parser is handed this factory's external fare-quote helper, so parsing
            // may depend on that helper's state.
            LowCostFareResponse result = LowFareHelper.ParseLowFareResponse(response, lowCostFareSearch, this.FareQuoteExternalHelper);
            result.FactoryName = Name;
            return result;
        }
        #endregion
        #region Fare Quote
        /// <summary>
        /// Creates a request to quote the price of a passed itinerary
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The flight segments that need to be passed into GDS to get fares.</param>
        /// <param name="preferredClass">The preferred class Of service.</param>
        /// <returns></returns>
        public override AirfareQuote GetLowestItineraryFare(Fenvato.TravelData.Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            XmlNode request = LowFareHelper.CreateLowestItineraryFareRequest(searchCriteria, segments, preferredClass, "17");
            XmlNode response = SendXmlRequest(request);
            AirfareQuote fareQuote = LowFareHelper.ParseLowestItineraryFareResponse(response, searchCriteria, segments, preferredClass, true);
            fareQuote.FactoryName = Name;
            return fareQuote;
        }

        /// <summary>
        /// Gets the lowest itinerary fare by class which is used in Agio
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="preferredClass">The preferred class.</param>
        /// <returns></returns>
        public override AirfareQuote GetLowestItineraryFareByClass(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            // The preferred class is ignored here: the request and the parse both use
            // ClassOfService.Unknown, and FactoryName is not set, unlike GetLowestItineraryFare.
            XmlNode request = LowFareHelper.CreateLowestItineraryFareByClassRequest(searchCriteria, segments, ClassOfService.Unknown);
            XmlNode response = SendXmlRequest(request);
            AirfareQuote fareQuote = LowFareHelper.ParseLowestItineraryFareResponse(response, searchCriteria, segments, ClassOfService.Unknown, false);
            return fareQuote;
        }

        /// <summary>
        /// Quotes the itinerary and if the PNR only contains air segments that can be booked in the corporate 
        /// file environment and the client file associated with the branch recallled has corporate fares allowed,
        /// it will quote corporate fares.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The flight segments that need to be passed into GDS to get fares.</param>
        /// <param name="preferredClass">The preferred class Of service.</param>
        /// <returns></returns>
        public AirfareQuote GetBestPriceForBookedItinerary(Fenvato.TravelData.Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            XmlNode request = LowFareHelper.CreateFareQuoteDollarSaverRequest(searchCriteria, segments, preferredClass, "15");
            XmlNode response = SendXmlRequest(request);
            AirfareQuote fareQuote = LowFareHelper.ParseLowestItineraryFareResponse(response, searchCriteria, segments, preferredClass, true);
            fareQuote.FactoryName = Name;
            return fareQuote;
        }

        /// <summary>
        /// Gets the fare quote based on itinerary.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The flight segments that need to be passed into GDS to get fares.</param>
        /// <param name="preferredClass">The preferred class Of service.</param>
        /// <returns></returns>
        public AirfareQuote GetFareQuoteBasedOnItinerary(Fenvato.TravelData.Search.AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            // The standard quote request takes no class of service, and the parse is told Unknown
            // whatever preferredClass holds.
            XmlNode request = LowFareHelper.CreateFareQuoteStandardRequest(searchCriteria, segments, "12");
            XmlNode response = SendXmlRequest(request);
            AirfareQuote fareQuote = LowFareHelper.ParseLowestItineraryFareResponse(response, searchCriteria, segments, ClassOfService.Unknown, false);
            return fareQuote;
        }
        #endregion

        #region UFBD.

        /// <summary>
        /// This method fetches the booking file  fare data for normal and (standalone and IR-FM fares) 
        /// </summary>
        /// <param name="bookingFile">The book file.</param>
        /// <returns></returns>
        private BookingFile GetBookingFileFareData(BookingFile bookingFile)
        {
            var bookingFileFareData = RetrieveCurrentBookingFile();
            // The refreshed file replaces the one passed in only when it has data, has at least
            // one filed fare and came from a queue. Otherwise the caller's file is returned
            // unchanged.
            if (bookingFileFareData.BookingFileContainsNoData == false && bookingFileFareData.FiledFares.Any() && bookingFileFareData.IsFromQueue)
            {
                // Queue details are copied from the caller's file only when it has a queue title.
                // Without one, the refreshed file keeps its own queue information.
                if ((bookingFile.IsFromQueue) &&
                    (string.IsNullOrEmpty(bookingFile.QueueInformation.QueueTitle) == false))
                {
                    // Copy the necessary Queue Information to the new Booking file.
                    bookingFileFareData.QueueInformation = new QueueInfo()
                    {
                        QueueTitle = bookingFile.QueueInformation.QueueTitle,
                        QueueCategory = bookingFile.QueueInformation.QueueCategory,
                        QueueNumber = bookingFile.QueueInformation.QueueNumber,
                        DateRange = bookingFile.QueueInformation.DateRange
                    };
                }

                return bookingFileFareData;
            }

            return bookingFile;
        }

        #endregion
    }
}
