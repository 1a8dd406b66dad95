using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// GDS implementation of <see cref="SessionedCommunicationFactory" /> and other transactional interfaces.
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction, IBookingFactory, IItineraryFaresSearch
    {
        #region Hotel Methods

        /// <summary>
        /// Books the hotel segment.
        /// </summary>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="isPassive">if set to <c>true</c> [is passive].</param>
        /// <param name="isApolloMode">if set to <c>true</c> [is apollo mode].</param>
        /// <returns></returns>
        public override BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, int segmentPosition, bool isPassive, bool? isApolloMode)
        {
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Only a zero or positive position adds the insert-after element. Any negative value
            // leaves it out, and the segment is placed wherever the reservation system's default
            // puts it.
            if (segmentPosition >= 0)
            {
                XmlNode insertSegAfterMods = request.AddNode("InsertSegAfterMods");
                insertSegAfterMods.AddNode("SegNum", segmentPosition);
            }

            if (!isPassive)
            {
                BookingFileCreationHelper.AppendHotelSegmentRequest(hotelRoom, bookingParameters, request);
            }
            else
            {
                // A null isApolloMode counts as false here.
                BookingFileCreationHelper.AppendHotelPassiveSegmentRequest(hotelRoom, bookingParameters, request, (isApolloMode.HasValue && isApolloMode.Value));
            }

            // The sessioned send is needed because the segment goes into the booking record held
            // by the current session.
            XmlNode response = SendSessionedXmlRequest(request);

            // BookHotelSegment sells a hotel segment in the current session's booking record,
            // either as a real sale or as a passive segment. It then returns the sell result
            // together with a fresh copy of the record.
            BookingFileResponse bfResponse = new BookingFileResponse();

            // The sell response is parsed by the same branch that built the request, active or
            // passive. The two flags must stay in step, or a response would be read with the wrong
            // parser.
            if (!isPassive)
            {
                BookingFileCreationHelper.ParseHotelSegmentSellResponse(response, bfResponse);
            }
            else
            {
                BookingFileCreationHelper.ParsePassiveSegmentSellResponse(response, bfResponse);
            }

            // The booking record is read again after the sell, so the caller sees the record as it
            // stands with the new segment. The parsed sell result is kept in the same response
            // object.
            bfResponse.BookingFile = RetrieveCurrentBookingFile();

            return bfResponse;
        }

        /// <summary>
        /// Modifies the hotel segment.
        /// </summary>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="segmentPosition">The segment position.</param>
        /// <param name="modifications">The modifications.</param>
        /// <returns></returns>
        public virtual BookingFileResponse ModifyHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, int segmentPosition, Dictionary<HotelAndCarModifyType, string> modifications)
        {
            // ModifyHotelSegment changes the segment at the given position with the given
            // modifications. Its response is parsed like a normal hotel sell.
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            BookingFileCreationHelper.AppendHotelModifyRequest(hotelRoom, bookingParameters, request, segmentPosition, modifications);
            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();

            BookingFileCreationHelper.ParseHotelSegmentSellResponse(response, bfResponse);

            // The booking record is read again after the change so the caller gets its updated
            // state.
            bfResponse.BookingFile = RetrieveCurrentBookingFile();

            // The modify flag is set only when at least one modification was passed. A null or
            // empty dictionary still sends the request, but the response is not marked as a
            // modification.
            if ((modifications != null) && (modifications.Count > 0))
            {
                bfResponse.IsHotelSegmentModify = true;
            }

            return bfResponse;
        }

        /// <summary>
        /// Gets the additional hotel reference points.
        /// </summary>
        /// <param name="referencePointResponse">The reference point response.</param>
        /// <returns></returns>
        public override HotelReferencePointResponse GetAdditionalHotelReferencePoints(HotelReferencePointResponse referencePointResponse)
        {
            if (referencePointResponse == null)
            {
                throw new ArgumentNullException("referencePointResponse");
            }

            // Paging is allowed only when the earlier response said more reference points exist.
            // Otherwise this throws ArgumentOutOfRangeException before anything is sent.
            if (!referencePointResponse.MoreReferencePointsAvailable)
            {
                throw new ArgumentOutOfRangeException("referencePointResponse");
            }

            XmlNode request = HotelHelper.CreateReferencePointRequest(referencePointResponse, "5_0");

            // Reference points, availability, descriptions, lists, rules and client files are sent
            // without the session. The booking record edits further down use the sessioned send
            // instead.
            XmlNode response = SendXmlRequest(request);

            // The location is taken from the earlier response, so the new page is tied to the same
            // place as the first page.
            HotelReferencePointResponse referencePointsList = HotelHelper.ParseReferencePointResponse(response, referencePointResponse.Location);

            return referencePointsList;
        }

        /// <summary>
        /// Gets the additional hotel room availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// hotelSearch
        /// or
        /// hotelProperty
        /// </exception>
        /// <exception cref="System.InvalidOperationException">The hotel property do not have additional room rates available.</exception>
        public override HotelProperty GetAdditionalHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            if (hotelSearch == null)
            {
                throw new ArgumentNullException("hotelSearch");
            }

            // Both inputs are checked before anything is built, so a missing one throws before any
            // request is sent.
            if (hotelProperty == null)
            {
                throw new ArgumentNullException("hotelProperty");
            }

            // Paging is allowed only when the previous response flagged more rates. A call without
            // that flag throws instead of sending a request.
            if (!hotelProperty.MoreRoomRatesAvailable)
            {
                throw new InvalidOperationException("The hotel property do not have additional room rates available.");
            }

            XmlNode request = HotelHelper.CreateHotelCompleteAvailabilityRequest(hotelSearch, hotelProperty, HotelCompleteAvailabilityVersion);

            XmlNode response = SendXmlRequest(request);

            // The parse writes into the caller's property, adding the next page of room rates to
            // its existing room list. The same instance is then returned, so the caller's object
            // and the return value are one object.
            HotelHelper.ParseHotelRoomAvailabilityResponse(response, hotelProperty);

            return hotelProperty;
        }

        /// <summary>
        /// Gets the additional hotel availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelResponse">The hotel response.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">hotelResponse</exception>
        public override HotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            if (hotelResponse == null)
            {
                throw new ArgumentNullException("hotelResponse");
            }

            // The more-token from the previous response asks for the next page. The first search
            // in GetHotelAvailability sends an empty token instead.
            XmlNode request = HotelHelper.CreateHotelAvailabilityRequest(hotelSearch, hotelResponse.MoreTokenText, HotelAvailabilityVersion);

            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseHotelAvailabilityResponse(response, hotelSearch);
        }

        /// <summary>
        /// Gets the additional hotel listing
        /// </summary>
        /// <param name="hotelSearch"></param>
        /// <param name="hotelResponse"></param>
        /// <returns>Hotel listing result</returns>
        public override HotelResponse GetAdditionalHotelIndex(HotelSearch hotelSearch, HotelResponse hotelResponse)
        {
            if (hotelResponse == null)
            {
                throw new ArgumentNullException("hotelResponse");
            }

            // This is the same list request as GetHotelList, with the previous response's
            // more-token added to fetch the following page.
            XmlNode request = HotelHelper.CreateHotelListRequest(hotelSearch, "15", hotelResponse.MoreTokenText);
            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseHotelListResponse(response, hotelSearch);
        }

        /// <summary>
        /// Gets the hotel availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <returns></returns>
        public override HotelResponse GetHotelAvailability(HotelSearch hotelSearch)
        {
            // The search's transaction source is stored on the factory only for the length of this
            // one request. It is cleared again once the response arrives, so later requests
            // through the same factory do not carry this search's source.
            TransactionSource = hotelSearch.TransactionSource;
            XmlNode request = HotelHelper.CreateHotelAvailabilityRequest(hotelSearch, String.Empty, HotelAvailabilityVersion);

            XmlNode response = SendXmlRequest(request);
            TransactionSource = String.Empty;

            return HotelHelper.ParseHotelAvailabilityResponse(response, hotelSearch);
        }

        /// <summary>
        /// Gets the hotel description.
        /// </summary>
        /// <param name="propertyIdentifier">The property identifier.</param>
        /// <param name="checkInDate">The check in date.</param>
        /// <param name="keyword1">The keyword1.</param>
        /// <param name="keyword2">The keyword2.</param>
        /// <param name="keyword3">The keyword3.</param>
        /// <param name="chaincode">The chaincode</param>
        /// <returns></returns>
        public override ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword1, string keyword2, string keyword3, string chaincode)
        {
            
            // False asks for description text rather than the category list. The keywords pick
            // which sections come back.
            XmlNode request = HotelHelper.CreateHotelDescriptionRequest(propertyIdentifier, checkInDate, false, "7", keyword1, keyword2, keyword3, chaincode);
            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseHotelDescriptionResponse(response).AsReadOnly();
        }

        /// <summary>
        /// Gets the hotel description.
        /// </summary>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <param name="keyword1">The keyword1.</param>
        /// <param name="keyword2">The keyword2.</param>
        /// <param name="keyword3">The keyword3.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">hotelProperty</exception>
        public override ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword1, string keyword2, string keyword3)
        {
            if (hotelProperty == null)
            {
                throw new ArgumentNullException("hotelProperty");
            }
            
            // The chain code is sent only when there is no property identifier and a vendor
            // exists. When an identifier is present it is used alone, and the chain code stays
            // null.
            XmlNode request = HotelHelper.CreateHotelDescriptionRequest(hotelProperty.PropertyIdentifier, hotelProperty.CheckInDate, false, "7", keyword1, keyword2, keyword3, 
                (String.IsNullOrEmpty(hotelProperty.PropertyIdentifier) && hotelProperty.Vendor != null) ? hotelProperty.Vendor.Code : null);
            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseHotelDescriptionResponse(response).AsReadOnly();
        }

        /// <summary>
        /// Gets the hotel description of one keyword: the request of three keywords with the other
        /// two empty.
        /// </summary>
        public override ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword1)
        {
            return GetHotelDescription(hotelProperty, keyword1, string.Empty, string.Empty);
        }

        /// <summary>
        /// Gets the hotel description categories.
        /// </summary>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">hotelProperty</exception>
        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelProperty hotelProperty)
        {
            if (hotelProperty == null)
            {
                throw new ArgumentNullException("hotelProperty");
            }

            // The true flag asks for the keyword list rather than text. The keyword slots and
            // chain code are left null, so the whole list for the property comes back.
            XmlNode request = HotelHelper.CreateHotelDescriptionRequest(hotelProperty.PropertyIdentifier, hotelProperty.CheckInDate, true, "7", null, null, null, null);
            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseHotelDescriptionKeywordResponse(response, hotelProperty);
        }

        /// <summary>
        /// Gets the hotel description categories.
        /// </summary>
        /// <param name="hodRequest">The hotel description request.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">hotelDescriptionRequest</exception>
        public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelDescriptionRequest hodRequest)
        {
            if (hodRequest == null)
            {
                throw new ArgumentNullException("hotelDescriptionRequest");
            }

            // Either a property identifier or a chain code is needed; a blank one of the two is
            // fine as long as the other is set. Strings holding only whitespace count as missing.
            if (String.IsNullOrWhiteSpace(hodRequest.PropertyIdentifier) && String.IsNullOrWhiteSpace(hodRequest.ChainCode))
            {
                throw new ArgumentException("hotelDescriptionRequest.PropertyIdentifier");
            }

            string keyword1 = null, keyword2 = null, keyword3 = null;

            // At most three keywords are forwarded, and the first is taken as it is. Second and
            // third keywords that are null or empty become null, so only real text is sent. For
            // example, a list of "A", "" and "B" sends "A", null and "B".
            if (hodRequest.RequstKeywordsList && hodRequest.RequestKeywords.Any())
            {
                keyword1 = hodRequest.RequestKeywords[0];
                keyword2 = (hodRequest.RequestKeywords.Count() > 1) && (!String.IsNullOrEmpty(hodRequest.RequestKeywords[1])) ? hodRequest.RequestKeywords[1] : null;
                keyword3 = (hodRequest.RequestKeywords.Count() > 2) && (!String.IsNullOrEmpty(hodRequest.RequestKeywords[2])) ? hodRequest.RequestKeywords[2] : null;
            }

            XmlNode request = HotelHelper.CreateHotelDescriptionRequest(hodRequest.PropertyIdentifier, hodRequest.CheckInDate, true, "7", keyword1, keyword2, keyword3, hodRequest.ChainCode);
            XmlNode response = SendXmlRequest(request);

            // The response parser needs a property to fill. One is built from the request's
            // identifier and check-in date, with a fixed provider, because no caller property
            // exists here.
            return HotelHelper.ParseHotelDescriptionKeywordResponse(response, new HotelProperty { PropertyIdentifier = hodRequest.PropertyIdentifier, CheckInDate = hodRequest.CheckInDate, ProviderInfo = new ProviderInfo("Fenvato", "Fenvato", null) });
        }

        /// <summary>
        /// Gets the additional hotel advertiser description.
        /// </summary>
        /// <param name="hodRequest">The hotelDescriptionRequest.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">hodRequest</exception>
        public override HotelAdvertiserDescription GetHotelAdvertiserDescription(HotelDescriptionRequest hodRequest)
        {
            if (hodRequest == null)
            {
                throw new ArgumentNullException("hodRequest");
            }

            // A chain code alone passes this check, yet the request below is built from the
            // property identifier only.
            if (String.IsNullOrWhiteSpace(hodRequest.PropertyIdentifier) && String.IsNullOrWhiteSpace(hodRequest.ChainCode))
            {
                throw new ArgumentException("hodRequest.PropertyIdentifier");
            }

            XmlNode request = HotelHelper.CreateHotelAdvertiserDescriptionRequest(hodRequest.PropertyIdentifier,"2");

            XmlNode response = SendXmlRequest(request);
            
            return HotelHelper.ParseHotelAdvertiserDescription(response);

        }

        /// <summary>
        /// Gets the hotel list.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <returns></returns>
        public override HotelResponse GetHotelList(HotelSearch hotelSearch)
        {
            XmlNode request = HotelHelper.CreateHotelListRequest(hotelSearch, "15", null);

            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseHotelListResponse(response, hotelSearch);
        }

        /// <summary>
        /// Gets the hotel reference points.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">location</exception>
        public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location)
        {
            if (location == null)
            {
                throw new ArgumentNullException("location");
            }

            // The version string is passed as-is, the same as in the paging call
            // GetAdditionalHotelReferencePoints.
            XmlNode request = HotelHelper.CreateReferencePointRequest(location, "5_0");

            XmlNode response = SendXmlRequest(request);

            return HotelHelper.ParseReferencePointResponse(response, location);
        }

        /// <summary>
        /// Gets the hotel room availability.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">hotelSearch</exception>
        public override HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty)
        {
            if (hotelSearch == null)
            {
                throw new ArgumentNullException("hotelSearch");
            }

            if (hotelProperty == null)
            {
                throw new ArgumentNullException("hotelProperty");
            }

            XmlNode request = HotelHelper.CreateHotelCompleteAvailabilityRequest(hotelSearch, hotelProperty, HotelCompleteAvailabilityVersion);

            XmlNode response = SendXmlRequest(request);

            //remove previously saved room list
            hotelProperty.RoomList.Clear();
            
            HotelHelper.ParseHotelRoomAvailabilityResponse(response, hotelProperty);

            return hotelProperty;
        }

        /// <summary>
        /// Gets the hotel room rules.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <returns></returns>
        public override HotelRules GetHotelRoomRules(HotelSearch hotelSearch, HotelRoom hotelRoom)
        {
            // The rules response is parsed into a new object. Neither input is changed.
            XmlNode request = HotelHelper.CreateHotelRulesRequest(hotelSearch, hotelRoom, "12");
            
            XmlNode response = SendXmlRequest(request);
            
            HotelRules rules = HotelHelper.ParseHotelRulesResponse(response);

            return rules;
        }

        #endregion Hotel Methods

        #region Client File Methods

        /// <summary>
        /// Lists the client files.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <returns></returns>
        public virtual ClientFileListResponse ListBusinessClientFiles(bool gdsIsApollo, string pcc)
        {
            // A business title of String.Empty is passed on as-is, as the search value for the
            // business title.
            return ListBusinessClientFiles(gdsIsApollo, pcc, String.Empty);
        }
        
        /// <summary>
        /// Lists the client files.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <returns></returns>
        public virtual ClientFileListResponse ListBusinessClientFiles(bool gdsIsApollo, string pcc, string businessTitle)
        {
            // False selects the business-file search. The personal list methods pass true for the
            // same helper. This overload sends an empty personal title.
            XmlNode request = ClientFileHelper.CreateClientFileSearchRequest(gdsIsApollo, pcc, businessTitle, String.Empty, false, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileSearchResponse(response);
        }

        /// <summary>
        /// Lists the client files.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="personalTitle">The personal title.</param>
        /// <returns></returns>
        public virtual ClientFileListResponse ListBusinessClientFiles(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle)
        {
            XmlNode request = ClientFileHelper.CreateClientFileSearchRequest(gdsIsApollo, pcc, businessTitle, personalTitle, false, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileSearchResponse(response);
        }

        /// <summary>
        /// Gets the client file.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="personalTitle">The personal title.</param>
        /// <param name="lineNumbers">The line numbers.</param>
        /// <returns></returns>
        public virtual ClientFileResponse MoveClientFileLinesToBookingFile(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, int[] lineNumbers)
        {
            // The given lines of the client file are copied into the current booking record. The
            // numbers pass straight to the request builder.
            XmlNode request = ClientFileHelper.CreateMoveClientFileRequest(gdsIsApollo, pcc, businessTitle, personalTitle, lineNumbers, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileResponse(response);
        }

        /// <summary>
        /// Adds lines to client file.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="personalTitle">The personal title.</param>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        public virtual ClientFileResponse AddLinesToClientFile(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, ClientFileRequestLine[] lines)
        {
            // This builder returns a whole document, and only its root element is sent.
            XmlDocument request = ClientFileHelper.CreateClientFileAddLinesRequest(gdsIsApollo, pcc, businessTitle, personalTitle, lines, ClientFileVersion);

            XmlNode response = SendXmlRequest(request.DocumentElement);

            return ClientFileHelper.ParseClientFileResponse(response);
        }

        /// <summary>
        /// Creates a business client file.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        public virtual ClientFileResponse CreateBusinessClientFile(bool gdsIsApollo, string pcc, string businessTitle, ClientFileRequestLine[] lines)
        {
            // A business file is created with an empty personal title. CreatePersonalClientFile
            // uses the same builder and passes a personal title.
            XmlNode request = ClientFileHelper.CreateClientFileCreateRequest(gdsIsApollo, pcc, businessTitle, string.Empty, lines, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileResponse(response);
        }

        /// <summary>
        /// Creates the personal client file.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="personalTitle">The personal title.</param>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        public virtual ClientFileResponse CreatePersonalClientFile(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle, ClientFileRequestLine[] lines)
        {
            XmlNode request = ClientFileHelper.CreateClientFileCreateRequest(gdsIsApollo, pcc, businessTitle, personalTitle, lines, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileResponse(response);
        }

        /// <summary>
        /// Lists the business client files by personal title.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="personalTitle">The personal title.</param>
        /// <returns></returns>
        public virtual ClientFileListResponse ListBusinessClientFilesByPersonalTitle(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle)
        {
            XmlNode request = ClientFileHelper.CreateClientFileSearchRequest(gdsIsApollo, pcc, businessTitle, personalTitle, false, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileSearchResponse(response);
        }

        /// <summary>
        /// Lists the client files.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <returns></returns>
        public virtual ClientFileListResponse ListPersonalClientFiles(bool gdsIsApollo, string pcc, string businessTitle)
        {
            // A personal title of String.Empty is passed on as-is.
            return ListPersonalClientFiles(gdsIsApollo, pcc, businessTitle, String.Empty);
        }

        /// <summary>
        /// Lists the more client files.
        /// </summary>
        /// <returns></returns>
        public virtual ClientFileListResponse ListMoreClientFiles()
        {
            // ListMoreClientFiles carries no search terms, so it continues the most recent client
            // file search. Its response is parsed like the first page.
            XmlNode request = ClientFileHelper.CreateClientFileMoreDataRequest(ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileSearchResponse(response);
        }

        /// <summary>
        /// Lists the personal client files.
        /// </summary>
        /// <param name="gdsIsApollo">if set to <c>true</c> [GDS is apollo].</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="businessTitle">The business title.</param>
        /// <param name="personalTitle">The personal title.</param>
        /// <returns></returns>
        public virtual ClientFileListResponse ListPersonalClientFiles(bool gdsIsApollo, string pcc, string businessTitle, string personalTitle)
        {
            // True selects the personal-file search. Otherwise it is the same request the business
            // listing methods build.
            XmlNode request = ClientFileHelper.CreateClientFileSearchRequest(gdsIsApollo, pcc, businessTitle, personalTitle, true, ClientFileVersion);

            XmlNode response = SendXmlRequest(request);

            return ClientFileHelper.ParseClientFileSearchResponse(response);
        }

        #endregion Client File Methods

        /// <summary>
        /// Customers the name add.
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">persons</exception>
        public override BookingFileResponse CustomerNameAdd(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            // Edits to names, mileage, phones and addresses share one shape. Open a primary
            // section, add the edit, close the section, then send everything in the current
            // session. The closing step must come last, after the edit content.
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.AppendCustomerName(persons, primaryNode, ApolloMode);
            // True closes a primary section. The delivery address methods pass false because they
            // build a secondary section.
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            // Only the primary result is parsed, and the booking record is not read again, unlike
            // BookHotelSegment.
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the name modify.
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">persons</exception>
        public override BookingFileResponse CustomerNameModify(Collection<Person> persons, bool onlyForRestrictedCarrierNameChange = false)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            // The extra flag is passed to the helper together with the Apollo mode. Which name
            // edits it limits to is decided inside the helper.
            BookingFileCreationHelper.ModifyCustomerName(persons, primaryNode, ApolloMode, onlyForRestrictedCarrierNameChange);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the name delete.
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">persons</exception>
        public override BookingFileResponse CustomerNameDelete(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.DeleteCustomerName(persons, primaryNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the mileage add
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">persons</exception>
        public override BookingFileResponse CustomerMileageAdd(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.AppendCustomerMileage(persons, primaryNode, ApolloMode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the mileage delete
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">persons</exception>
        public override BookingFileResponse CustomerMileageDelete(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.DeleteCustomerMileage(persons, primaryNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the phone add.
        /// </summary>
        /// <param name="phoneNumbers">The phoneNumbers.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">phoneNumbers</exception>
        public override BookingFileResponse CustomerPhoneAdd(Collection<BookingFilePhone> phoneNumbers)
        {
            if (phoneNumbers == null)
            {
                throw new ArgumentNullException("phoneNumbers");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.AppendCustomerPhone(phoneNumbers, primaryNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the phone delete.
        /// </summary>
        /// <param name="phoneNumbers">The phoneNumbers.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">phoneNumbers</exception>
        public override BookingFileResponse CustomerPhoneDelete(Collection<BookingFilePhone> phoneNumbers)
        {
            if (phoneNumbers == null)
            {
                throw new ArgumentNullException("phoneNumbers");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.DeleteCustomerPhone(phoneNumbers, primaryNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the phone modify.
        /// </summary>
        /// <param name="phoneNumbers">The phoneNumbers.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">phoneNumbers</exception>
        public override BookingFileResponse CustomerPhoneModify(Collection<BookingFilePhone> phoneNumbers)
        {
            if (phoneNumbers == null)
            {
                throw new ArgumentNullException("phoneNumbers");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            BookingFileCreationHelper.ModifyCustomerPhone(phoneNumbers, primaryNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the address add.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">address</exception>
        public override BookingFileResponse CustomerAddressAdd(Address address)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode primaryNode = BookingFileCreationHelper.AddPrimaryNode(request);
            // False is passed to the address helper as-is. The delivery address methods pass the
            // same value.
            BookingFileCreationHelper.AppendCustomerAddress(address, primaryNode, false);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(primaryNode, true);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParsePrimaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the delivery address add.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">address</exception>
        public override BookingFileResponse CustomerDeliveryAddressAdd(Address address)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            // Delivery addresses go in a secondary section, not a primary one. The request must be
            // closed with false, and the response read with the secondary parser.
            XmlNode secondaryNode = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.AppendCustomerDeliveryAddress(address, secondaryNode, false);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondaryNode, false);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            // The secondary parser must match the secondary section built above, because a primary
            // parse would read the wrong part of the response.
            BookingFileCreationHelper.ParseSecondaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the delivery address modify.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        public override BookingFileResponse CustomerDeliveryAddressModify(Address address)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode secondaryNode = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.ModifyCustomerDeliveryAddress(address, secondaryNode, false);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondaryNode, false);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bfResponse);

            return bfResponse;
        }

        /// <summary>
        /// Customers the delivery address delete.
        /// </summary>
        /// <returns></returns>
        public override BookingFileResponse CustomerDeliveryAddressDelete()
        {
            // No address is needed here, because the delivery address is removed as a whole
            // through the secondary section.
            XmlNode request = GeneralHelper.CreateRootNode("PNRBFManagement", PNRBFManagementVersion);

            XmlNode secondaryNode = BookingFileCreationHelper.AddSecondaryNode(request);
            BookingFileCreationHelper.DeleteCustomerDeliveryAddress(secondaryNode);
            BookingFileCreationHelper.AppendEndPrimarySecondaryNode(secondaryNode, false);

            XmlNode response = SendSessionedXmlRequest(request);

            BookingFileResponse bfResponse = new BookingFileResponse();
            BookingFileCreationHelper.ParseSecondaryResponse(response, bfResponse);

            return bfResponse;
        }
    }
}
