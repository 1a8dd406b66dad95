#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Car.Request;
using Fenvato.TravelData.Car.Response;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Factory.Garrino;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;

#endregion Using Directives

namespace Fenvato.TravelData.Factory
{
	/// <summary>
	/// Factory object that supports PARS based providers. (Garrino, WELNEZAWorldspan)
	/// </summary>
	public abstract partial class PARSFactory : SessionedCommunicationFactory, ITransaction
	{
		#region Fields

		private const string FareQuoteMultipleDisplayVersion = "21";
		private readonly int _maxTerminalLineLength = 64;
		private readonly int _maxTerminalLineLengthInMAJWithEightyColumnMode = 80;
		private const string TypeNotFoundForTransaction = "Type not found for transaction";
		/// <summary>
		/// Matches only B followed by a single area letter from A to F, for example "BC". Callers
		/// apply IgnoreCase, so "bc" matches as well.
		/// </summary>
		private const string WorkAreaCommandForGarrinoRegex = "^(B(?<area>A|B|C|D|E|F))$";
		/// <summary>
		/// Specifies the terminal tab stop character.
		/// </summary>
		public const string TerminalTabStopCharacter = "(";

		/// <summary>
		/// Represents shift off console answered
		/// </summary>
		private const string Som = ">";

		/// <summary>
		/// Specifies the tab stop character used by the factory.
		/// </summary>
		private const string FactoryTerminalTabStopCharacter = "(";

		/// <summary>
		/// Specifies the new line character that is returned by the host.
		/// </summary>
		private const string NewLineCharacterFromHost = "|";

		/// <summary>
		/// Specifies the new line character that needs to be binary 03 and sent to the Host.
		/// </summary>
		private const string NewLineToSendToTheHost = "|";

		#region Transaction Members

		private System.Xml.XmlNode transactionRequest;

		private XmlNode addRemarksNode;
		private XmlNode modifyRemarksNode;
		private XmlNode deleteRemarksNode;
		private XmlNode addGeneralRemarksNode;
		private XmlNode modifyGeneralRemarksNode;
		private XmlNode deleteGeneralRemarksNode;
		private XmlNode addSSRsNode;
		private XmlNode modifySSRsNode;
		private XmlNode deleteSSRsNode;

		#endregion Transaction Members

		#endregion Fields 

		#region Properties

		/// <summary>
		/// Gets the parsed KGB expanded display response.
		/// </summary>
		public CrtKgbExpandedDisplay KgbExpandedDisplayResponse { get; internal set; }

		/// <summary>
		/// Gets the parsed work area display response.
		/// </summary>
		public CrtWorkAreaDisplay WorkAreaDisplayResponse { get; internal set; }

		/// <summary>
		/// Gets the new line character used by the terminal.
		/// </summary>
		public override string TerminalNewLineCharacter
		{
			get
			{
				// The terminal newline is character 4, unlike the "|" that the host uses in
				// responses and requests.
				return ((char)4).ToString();
			}
		}

		/// <summary>
		/// Gets the new line character that is returned by the host.
		/// </summary>
		public string HostResponseNewLineCharacter
		{
			get
			{
				return "|";
			}
		}

		/// <summary>
		/// Gets the new line character that is sent to the host.
		/// </summary>
		public string HostRequestlNewLineCharacter
		{
			get
			{
				return "|";
			}
		}

		/// <summary>
		/// Gets the maximum length of a terminal line.
		/// </summary>
		public int TerminalLineMaxLength
		{
			get
			{
				// Extended mode allows 80 columns, otherwise 64.
				if (!this.IsExtendendMode)
				{
					return this._maxTerminalLineLength;
				}

				return this._maxTerminalLineLengthInMAJWithEightyColumnMode;
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PARSFactory"/> class.
		/// </summary>
		protected PARSFactory()
		{
			this.KgbExpandedDisplayResponse = null;
			this.WorkAreaDisplayResponse = null;
		}

		#endregion Constructors

		#region Methods

		#region Command Constants
        
        private const string KgbDisplayEntry = "KGB*M";
		private const string WorkAreaEntry = "B$";
        private const string ResponseSineIn = "SINE IN";
        private const string ResponseSignIn = "SIGN IN";

        #endregion

        #region virtual PARSFactory Implementations
        protected abstract XmlNode SendXmlRequest(XmlNode request);

        #endregion

        /// <summary>
        /// Book one or more <see cref="AirSegment"/>.
        /// The reservation is only saved in the queue if ErrorInformationMessages are present.
        /// Segments can be added or cancelled.
        /// Done by providing a number that specifies the position of all the airsegments for added segments.
        /// Passing one of the airsegments to cancel in the segmentsToCancel list will be remove the segment.
        /// </summary>
        /// <param name="segments">Segments to book.</param>
        /// <param name="numberOfSeats">Number of seats.</param>
        /// <param name="segmentPosition">Position of the segment in the PNR. null is returned for end of the PNR.</param>
        /// <param name="segmentsToCancel">Segments to cancel.</param>
        /// <returns><see cref="BookingFileResponse"/>Response from processing.</returns>
        public override BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel)
		{
			if (segments == null)
			{
				throw new ArgumentNullException("segments");
			}

			// At least one seat is required.
			if (numberOfSeats < 1)
			{
				throw new ArgumentOutOfRangeException("numberOfSeats");
			}

			if (segmentsToCancel == null)
			{
				throw new ArgumentNullException("segmentsToCancel");
			}

			XmlNode request = Fenvato.TravelData.Factory.Garrino.SegmentSellHelper.GetSellRequest(segments, numberOfSeats, segmentPosition, segmentsToCancel);

			XmlNode response = this.SendXmlRequest(request);

			return this.ParseSellResponse(response, segments);
		}

        /// <summary>
        /// Book one or more <see cref="AirSegment"/>.
        /// The reservation is only saved in the queue if ErrorInformationMessages are present.
        /// Segments can be added or cancelled.
        /// Done by providing a number that specifies the position of all the airsegments for added segments.
        /// Passing one of the airsegments to cancel in the segmentsToCancel list will be remove the segment.
        /// </summary>
        /// <param name="segments">Segments to book.</param>
        /// <param name="numberOfSeats">Number of seats.</param>
        /// <param name="segmentPosition">Position of the segment in the PNR. null is returned for end of the PNR.</param>
        /// <param name="segmentsToCancel">Segments to cancel.</param>
        /// <param name="isSellFromShop">segment booking mode</param>
        /// <param name="airfareSearchCriteria">airfare search information of origind and destination</param>
        /// <param name="channelID">channel id</param>
        /// <param name="nsccID">NSCC ID</param>
        /// <returns><see cref="BookingFileResponse"/>Response from processing.</returns>
        public override BookingFileResponse BookAirSegments(Collection<AirSegment> segments, int numberOfSeats, int? segmentPosition, Collection<int> segmentsToCancel, bool isSellFromShop, AirfareSearchCriteria airfareSearchCriteria, string channelID, string nsccID)
		{
			if (segments == null)
			{
				throw new ArgumentNullException("segments");
			}

			if (numberOfSeats < 1)
			{
				throw new ArgumentOutOfRangeException("numberOfSeats");
			}

			if (segmentsToCancel == null)
			{
				throw new ArgumentNullException("segmentsToCancel");
			}

			XmlNode request = Fenvato.TravelData.Factory.Garrino.SegmentSellHelper.GetSellRequest(segments, numberOfSeats, segmentPosition, segmentsToCancel, isSellFromShop, airfareSearchCriteria);

            XmlNode response = this.SendXmlRequest(request);

			return this.ParseSellResponse(response, segments);
		}
		
        /// <summary>
        /// Books a <see cref="CarRentalSegment"/>.
        /// </summary>
        /// <param name="carRentalSegment">The <see cref="CarRentalSegment"/> to book.</param>
        /// <param name="bookingParameters">Parameters for the booking.</param>
        /// <param name="segmentPosition">Position of the segment in the PNR. -1 is returned for end of the PNR.</param>
        /// <param name="isPassive">Determines if its a passive segment</param>
        /// <returns>Containing booking file.</returns>
        public override BookingFileResponse BookCarSegment(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, int segmentPosition, bool isPassive)
		{
			BookingFileResponse bookingFileResponse = new BookingFileResponse();

			if (carRentalSegment == null)
			{
				throw new ArgumentNullException("carRentalSegment");
			}

			// Zero or a negative position leaves the segment number in the booking parameters
			// unchanged, so the segment goes to the default place.
			if (segmentPosition > 0)
			{
				bookingParameters.SegmentNumber = segmentPosition;
			}

			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("PNRA");
			// The PNRA root is passed to the helper, and the node it returns is what is sent.
			XmlNode requestData = Fenvato.TravelData.Factory.Garrino.CarHelper.BookCarSegmentRequest(carRentalSegment, bookingParameters, rootNode, false);

			XmlNode response = this.SendXmlRequest(requestData);

			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseCarSegmentSellResponse(response, bookingFileResponse);
            // The booking is read again so the response reflects the host's state after the sell.
            bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();
			return bookingFileResponse;
		}

        /// <summary>
        /// Books a <see cref="HotelSegment"/>.
        /// </summary>
        /// <param name="hotelRoom">The <see cref="HotelSegment"/> to book.</param>
        /// <param name="bookingParameters">Parameters for the booking.</param>
        /// <param name="segmentPosition">Position of the segment in the PNR. -1 is returned for end of the PNR.</param>
        /// <param name="isPassive">Determines if its a passive segment</param>
        /// <param name="isApolloMode">Determines if the factory is in apollo mode</param>
        /// <returns>Containing booking file.</returns>
        public override BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, int segmentPosition, bool isPassive, bool? isApolloMode)
		{
			BookingFileResponse bookingFileResponse = new BookingFileResponse();

			if (hotelRoom == null)
			{
				throw new ArgumentNullException("HotelSegment");
			}

			if (segmentPosition > 0)
			{
				// Writes into the caller's bookingParameters, which must not be null when the
				// position is positive.
				bookingParameters.SegmentNumber = segmentPosition;
			}

			XmlNode request = Fenvato.TravelData.Factory.Garrino.HotelHelper.BookHotelSegmentRequest(hotelRoom, bookingParameters, isPassive);

			XmlNode response = this.SendXmlRequest(request);

			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseHotelSegmentSellResponse(response, bookingFileResponse);
			bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();
			return bookingFileResponse;
		}

        /// <summary>
        /// Cancel <see cref="Segment"/>s in a booking file.
        /// </summary>
        /// <param name="segments">List of segments to cancel.</param>
        /// <returns>Contains booking file with updated information.</returns>
        public override BookingFileResponse CancelSegments(Collection<Segment> segments)
		{
			XmlNode root = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("PNRA");

			// The current booking is read first so that the helper can resolve the segments to
			// cancel against it.
			BookingFile bookingFile = this.RetrieveCurrentBookingFile();
			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.AppendCancelSegmentsRequest(segments, root, bookingFile);

			XmlNode cilResponse = this.SendXmlRequest(root);
			BookingFileResponse bookingFileResponse = new BookingFileResponse();

			// Look for errors.
			XmlNodeList srcNodes = cilResponse.SelectNodes("//ERR/RC");

			// Any ERR/RC node marks the cancellation as failed. The booking is still read again
			// afterwards in either case.
			if (srcNodes.Count > 0)
			{
				bookingFileResponse.Successful = false;
				bookingFileResponse.SegmentCancellationSucceeded = false;
			}
			else
			{
				bookingFileResponse.SegmentCancellationSucceeded = true;
			}

			// Get the new booking file.
			bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();

			return bookingFileResponse;
		}

        /// <summary>
        /// Ends a <see cref="BookingFile"/>.
        /// </summary>
        /// <param name="receivedFrom">FELT person who is sending or receiving PNR. Value Format: '/P' + FenvatoKeyCharacter + '/' FELT person who is sending or receiving PNR Max size: 64 Entry Mandatory</param>
        /// <param name="endTransactEmailAction">End transact Email action. Value of email as per the email Action type.</param>
        /// <param name="retrieveBookingFile">Retrieve booking file</param>
        /// <returns>Containing booking file response.</returns>
        public override BookingFileResponse EndBookingFile(string receivedFrom, EndTransactEmailAction endTransactEmailAction, bool retrieveBookingFile)
		{
			BookingFileResponse bookingFileResponse = new BookingFileResponse();
			// ER ends and redisplays the booking; E only ends it. The response object is returned
			// empty in both cases.
			if (retrieveBookingFile)
			{
				this.SendTerminalCommand("ER");
			}
			else
			{
				this.SendTerminalCommand("E");
			}

			return bookingFileResponse;
		}

        /// <summary>
        /// Get Fare Quote Component List
        /// </summary>
        /// <returns>A list of the fare components of the fare quote in the order they appear.
        /// These components correspond to the order up column 18-21 of the itinerary.</returns>
        public override ReadOnlyCollection<string> FareQuoteComponentList()
		{
			ReadOnlyCollection<string> response = this.SendTerminalCommand("4PRC");
			var fareQuoteComponentList = new ReadOnlyCollection<string>(response);
			return fareQuoteComponentList;
		}

		/// <summary>
		/// Files the fares for the itinerary.
		/// </summary>
		/// <param name="segmentNumbers">Segment numbers included in the FQ.</param>
		/// <param name="searchCriteria">Contains information such as number of passengers and Booking Classes</param>
		/// <returns>Booking File with Fare FQ Filled.</returns>
		public override BookingFileResponse FileFare(Collection<int> segmentNumbers, AirfareSearchCriteria searchCriteria)
		{
			Dictionary<int, string> fareBasisCodes = null;
			return this.FileFare(segmentNumbers, fareBasisCodes, searchCriteria);
		}

		/// <summary>
		/// Files the fares for the itinerary.
		/// </summary>
		/// <param name="segmentNumbers">Segment numbers included in the FQ.</param>
		/// <param name="fareBasisCodes">Dictionary with key as segment number and value as fare basis code. The fare basis will be pushed into carrier entry
		/// Example fareBasisCodes[1] = "M50DAY";</param>
		/// <param name="searchCriteria">Contains information such as number of passengers and Booking Classes</param>
		/// <returns>Booking File with Fare FQ Filled.</returns>
		public override BookingFileResponse FileFare(Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, AirfareSearchCriteria searchCriteria)
		{
			if (searchCriteria == null)
			{
				throw new ArgumentNullException("searchCriteria");
			}

			// The record locator comes from the current booking, so an unsaved booking gives
			// whatever the parser sets for a missing locator.
			BookingFile bookingFile = this.RetrieveCurrentBookingFile();
			string recordLocator = bookingFile.RecordLocator;

			XmlNode priceRequest = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("PRCQ");

			// Without a currency, null is passed and the helper decides the currency.
			string currency = searchCriteria.Currency != null ? searchCriteria.Currency.Code : null;

			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.AppendStorePriceRequest(
				recordLocator,
				segmentNumbers,
				searchCriteria.Passengers,
				fareBasisCodes,
				searchCriteria.IncludeAgencyPrivateFares,
				searchCriteria.IncludeAirlinePrivateFares,
				searchCriteria.PrivateFarePcc,
				searchCriteria.PrivateFareAccountCode,
				searchCriteria.PrivateFareContractCode,
				searchCriteria.IncludePublishedFares,
				searchCriteria.ExemptAllTaxes,
				searchCriteria.ExemptTaxCodes,
				searchCriteria.ExemptTaxCountryCodes,
				searchCriteria.Gds,
				priceRequest,
				currency,
				searchCriteria.IncludeNetFaresOnly,
				searchCriteria);

			XmlNode pricingResponse = this.SendXmlRequest(priceRequest);

			BookingFileResponse bookingFileResponse = new BookingFileResponse();
			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseFareFiling(pricingResponse, bookingFileResponse);
			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseStorePriceMods(pricingResponse, bookingFileResponse);
			bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();

			return bookingFileResponse;
		}
		/// <summary>
		/// Files the fares with brandID for the itinerary.
		/// </summary>
		/// <param name="segmentNumbers">The segment numbers.</param>
		/// <param name="searchCriteria">The search criteria.</param>
        /// <param name="brandMetaData">Brand Meta Data.</param>
		/// <returns>BookingFileResponse.</returns>
		public override BookingFileResponse FileFare(Collection<int> segmentNumbers, AirfareSearchCriteria searchCriteria, List<Fenvato.TravelData.Air.BrandMetadata> brandMetaData)
		{
			if (searchCriteria == null)
			{
				throw new ArgumentNullException("searchCriteria");
			}

			BookingFile bookingFile = this.RetrieveCurrentBookingFile();
			string recordLocator = bookingFile.RecordLocator;

			XmlNode priceRequest = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("PRCQ");

			string currency = searchCriteria.Currency != null ? searchCriteria.Currency.Code : null;

			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.AppendStorePriceRequest(
				recordLocator,
				segmentNumbers,
				searchCriteria.Passengers,
				fareBasisCodes: null,
				includeAgencyPrivateFares: searchCriteria.IncludeAgencyPrivateFares,
				includeAirlinePrivateFares: searchCriteria.IncludeAirlinePrivateFares,
				privateFarePcc: searchCriteria.PrivateFarePcc,
				privateFareAccountCode: searchCriteria.PrivateFareAccountCode,
				privateFareContractCode: searchCriteria.PrivateFareContractCode,
				includePublishedFares: searchCriteria.IncludePublishedFares,
				exemptTaxes: searchCriteria.ExemptAllTaxes,
				exemptTaxCodes: searchCriteria.ExemptTaxCodes,
				exemptTaxCountryCodes: searchCriteria.ExemptTaxCountryCodes,
				gds: searchCriteria.Gds,
				rootNode: priceRequest,
				equivCurrencyCode: currency,
				includeNetFaresOnly: searchCriteria.IncludeNetFaresOnly,
				searchCriteria: searchCriteria,
                brandMetaData: brandMetaData);

			XmlNode pricingResponse = this.SendXmlRequest(priceRequest);

			BookingFileResponse bookingFileResponse = new BookingFileResponse();
			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseFareFiling(pricingResponse, bookingFileResponse);
			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseStorePriceMods(pricingResponse, bookingFileResponse);
			bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();

			return bookingFileResponse;
		}
		/// <summary>
		/// Files the fare.
		/// </summary>
		/// <param name="segmentNumbers">The segment numbers.</param>
		/// <param name="fareBasisCodes">The fare basis codes.</param>
		/// <param name="hostTokens">The host tokens.</param>
		/// <param name="searchCriteria">The search criteria.</param>
		/// <returns>BookingFileResponse.</returns>
		public override BookingFileResponse FileFare(Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, ReadOnlyCollection<HostToken> hostTokens, AirfareSearchCriteria searchCriteria)
		{
             // Host tokens are not used by this factory; the call falls through to the fare basis
             // overload.
             return this.FileFare(segmentNumbers, fareBasisCodes, searchCriteria);
		}

		/// <summary>
		/// Return list of fare rules for a given air fare using the RULEQ request.
		/// </summary>
		/// <param name="fareComponent">Air fare component.</param>
		/// <returns>List of fare rules.</returns>
		public override ReadOnlyCollection<string> GetFareRules(AirfareComponent fareComponent)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("RULEQ");

			string separator = " ";
			string qualifier = "A";
			string startLocationCode = fareComponent.StartLocation.Code;
			string endLocationCode = fareComponent.EndLocation.Code;
			// Builds the F value as a space, the qualifier A, both location codes and the Julian
			// journey date, for example " ALAXJFK" followed by the date. JourneyDate must have a
			// value or Value throws.
			string daysSinceJanOne = fareComponent.JourneyDate.Value.ToJulianDate();
			StringBuilder formatElementValue = new StringBuilder(string.Empty);
			formatElementValue.Append(separator);
			formatElementValue.Append(qualifier);
			formatElementValue.Append(startLocationCode);
			formatElementValue.Append(endLocationCode);
			formatElementValue.Append(daysSinceJanOne);
			rootNode.AddNode("F", formatElementValue.ToString());

			rootNode.AddNode("FBC", fareComponent.FareBasis);
			rootNode.AddNode("V", fareComponent.Carrier.Code);
			rootNode.AddNode("FI", "A");

			XmlNode response = this.SendXmlRequest(rootNode);
			XElement responseDocumentRoot = XDocument.Parse(response.SerializeToXml()).Root;
			List<string> rulesList = new List<string>();

			if (responseDocumentRoot != null)
			{
				// Get all CAT nodes
				IEnumerable<XElement> categoryNodes = responseDocumentRoot.Descendants().Where(x => Regex.Match(x.Name.LocalName, "^CAT\\d\\d").Success);

				// Sort them in numerical order
				foreach (XElement categoryNode in categoryNodes.OrderBy(cat => cat.Name.LocalName))
				{
					// Get all text information beneath them (excluding new lines).
					List<string> textNodes = categoryNode.Descendants("TX").Select(tx => tx.Value).ToList();

					// Prepend the category number.
					Match categoryParts = Regex.Match(categoryNode.Name.LocalName, "\\d\\d");
					// The category number is the two digits after "CAT", converted to an integer
					// so that a leading zero is dropped. For example, CAT05 with first text
					// "MINIMUM STAY" gives "5. MINIMUM STAY". This reads textNodes[0], so a
					// category with no TX children throws ArgumentOutOfRangeException. The
					// original first line stays in the list after the numbered copy.
					textNodes.Insert(0, Convert.ToInt32(categoryParts.Value) + ". " + textNodes[0]);

					// Add the entire category to the rules list.
					rulesList.AddRange(textNodes);
				}
			}

			// Return the rules.
			return rulesList.AsReadOnly();
		}

		/// <summary>
		/// Return list of fare rules for a given searched air tariff
		/// </summary>
		/// <param name="airTariff">Air tariff</param>
		/// <param name="search">Air<see cref="AirfareSearch"/> search</param>
		/// <returns>Returns list of fare rules</returns>
		public override ReadOnlyCollection<string> GetFareRules(AirTariff airTariff, AirfareSearch search)
		{
			if (airTariff == null)
			{
				throw new ArgumentNullException("airTariff");
			}

			XmlNode request = Fenvato.TravelData.Factory.Garrino.FaresHelper.CreateFareRulesFollowUpRequest(airTariff, search);
			XmlNode response = this.SendXmlRequest(request);
			List<string> outputList = Fenvato.TravelData.Factory.Garrino.FaresHelper.ParseAirFareRulesResponse(response, "ALL");

			return outputList.AsReadOnly();
		}

		/// <summary>
		/// Return list of fare rules that are displayed on the same fare quote response
		/// </summary>
		/// <param name="fareRulesRequest">Fare rules request object</param>
		/// <returns>Returns list of fare rules</returns>
		public override ReadOnlyCollection<string> GetFareRulesUsingFareQuoteMultiDisplay(FareRulesRequest fareRulesRequest)
		{
			XmlNode request = Fenvato.TravelData.Factory.Garrino.FaresHelper.CreateFareRulesFollowUpRequest(fareRulesRequest);
			XmlNode response = this.SendXmlRequest(request);
			List<string> outputList = Fenvato.TravelData.Factory.Garrino.FaresHelper.ParseAirFareRulesResponse(response, fareRulesRequest.Categories);

			return outputList.AsReadOnly();
		}

        /// <summary>
        /// Change the agent sign-on to the work area specified.
        /// </summary>
        /// <param name="areaCode">Work area</param>
        /// <param name="dutyCode">Duty code.</param>
        /// <returns>The information found the new work area.</returns>
        public override ChangeWorkAreaResponse ChangeWorkArea(string areaCode, string dutyCode)
		{
			// The area code is appended as given after B, with no validation against the allowed
			// areas.
			string command = "B" + areaCode;
			ReadOnlyCollection<string> response = this.SendTerminalCommand(command);

			ChangeWorkAreaResponse returnResponse = new ChangeWorkAreaResponse();

			foreach (string responseLine in response)
			{
				// The shift-off marker line is dropped, and every other line is joined with the
				// environment newline.
				if (!responseLine.Equals(Som))
				{
					returnResponse.InformationalText = returnResponse.InformationalText + responseLine + Environment.NewLine;
				}
			}

			returnResponse.SessionInformation = this.GetSessionInformation();

			return returnResponse;
		}

		/// <summary>
		/// Return whether the formatted command should change the work area
		/// </summary>
		/// <param name="terminalEntry">Format for command</param>
		/// <returns>Whether the formatted command should change the work area</returns>
		public override bool IsWorkAreaChange(string terminalEntry)
		{
			//Match output
			Regex rx = new Regex(PARSFactory.WorkAreaCommandForGarrinoRegex, RegexOptions.IgnoreCase);
			Match match = rx.Match(terminalEntry);

			return match.Success;
		}

		/// <summary>
		/// Gets area from format
		/// </summary>
		/// <param name="format">Format</param>
		/// <returns>area requested</returns>
		public override string GetAreaFromFormat(string format)
		{
			//Match output
			Regex rx = new Regex(PARSFactory.WorkAreaCommandForGarrinoRegex, RegexOptions.IgnoreCase);
			Match match = rx.Match(format);

			// Returns an empty string when the format is not a work area command.
			return match.Groups["area"].Value;
		}

		/// <summary>
		/// Gets change work area command
		/// </summary>
		/// <param name="workArea">The work area.</param>
		/// <returns>Change work area command</returns>
		public override string GetChangeWorkAreaCommand(string workArea)
		{
			string command = "B" + workArea;

			return command;
		}

        /// <summary>
        /// Resigns the current <see cref="BookingFile"/> from the controlling queue
        /// </summary>
        /// <returns>The <see cref="BookingFile"/> in the current transaction..</returns>
        public override BookingFile QueueRemoveCurrentBookingFile()
		{
			ReadOnlyCollection<string> response = this.SendTerminalCommand("QR");
			return this.RetrieveCurrentBookingFile();
		}

        /// <summary>
        /// Signs into a Queue. If no <see cref="BookingFile"/> can be signed Null is returned.
        /// </summary>
        /// <param name="pcc">Pseudo city code of queue owner, if applicable.</param>
        /// <param name="queueNumber">Queue number to enter.</param>
        /// <param name="queueCategoryCode">Queue category code.</param>
        /// <param name="dateRange">Day range for queue to be valid.</param>
        /// <returns>The first <see cref="BookingFile"/> in the queue.</returns>
        public override BookingFile QueueSignIn(string pcc, int queueNumber, string queueCategoryCode, int dateRange)
		{
			// The category is prefixed with C unless it already starts with C. For example, "5"
			// becomes "C5", while "C5" is unchanged.
			queueCategoryCode = !string.IsNullOrEmpty(queueCategoryCode) && !queueCategoryCode.StartsWith("C") ? "C" + queueCategoryCode : queueCategoryCode;

			// Builds the queue entry from optional parts. For example, pcc ABC, queue 12, category
			// C5 and range 3 give "Q/ABC/12*C5*D3", and with no PCC, category or range it is
			// "Q/12".
			ReadOnlyCollection<string> response = this.SendTerminalCommand("Q" + (!string.IsNullOrEmpty(pcc) ? "/" + pcc : string.Empty) + "/" + queueNumber.ToString() + (!string.IsNullOrEmpty(queueCategoryCode) ? "*" + queueCategoryCode : string.Empty) + (dateRange > 0 ? "*D" + dateRange.ToString() : string.Empty));

			// Only the first reply line is checked for the empty-queue text. An empty reply throws
			// ArgumentOutOfRangeException here.
			if (response[0].Contains("FIN OR IGN"))
			{
				// Queue Empty
				throw new InvalidOperationException();
			}
			BookingFile tempBookingFile = this.RetrieveCurrentBookingFile();
			// A queue with nothing signed returns null rather than an empty booking file.
			if (tempBookingFile.BookingFileContainsNoData)
			{
				tempBookingFile = null;
			}

			return tempBookingFile;
		}

		/// <summary>
		/// Resign out of a queue
		/// </summary>
		public override void QueueSignOut()
		{
			this.SendTerminalCommand("QX#I"); // The input data is ignore record #I it is required for working at a terminal
		}

		/// <summary>
		/// Parses the air segment sell response and links the booked segments to the requested segments.
		/// </summary>
		/// <param name="sellResponse">Sell response from the host.</param>
		/// <param name="segments">Requested segments.</param>
		/// <returns>Response containing the current booking file.</returns>
		private BookingFileResponse ParseSellResponse(XmlNode sellResponse, Collection<AirSegment> segments)
		{
			BookingFileResponse bookingFileResponse = new BookingFileResponse();
			Fenvato.TravelData.Factory.Garrino.BookingFileCreationHelper.ParseAirSegmentSellResponse(sellResponse, segments, bookingFileResponse);
			bookingFileResponse.BookingFile = this.RetrieveCurrentBookingFile();

			// The booking is read again after the sell to link segment numbers, which costs one
			// more host round trip, or two if numbering is still pending.
			foreach (AirSegment bookedSegment in bookingFileResponse.BookingFile.AirSegments)
			{
				foreach (AirSegment requestedSegment in segments)
				{
					// Booked and requested segments are matched on carrier, flight number and
					// departure time. The first match carries the sell response back and copies
					// the host segment number to the request, so the caller's segments are
					// changed.
					if (bookedSegment.Carrier.Code == requestedSegment.Carrier.Code && bookedSegment.FlightNumber == requestedSegment.FlightNumber && bookedSegment.StartDateTime == requestedSegment.StartDateTime)
					{
						bookedSegment.SellResponse = requestedSegment.SellResponse;
						requestedSegment.SegmentNumber = bookedSegment.SegmentNumber;
						break;
					}
				}
			}

			return bookingFileResponse;
		}

		/// <summary>
		/// Sends a terminal command again while the host reports that a previous entry is in progress.
		/// </summary>
		/// <param name="command">Command to send.</param>
		/// <returns>Host response.</returns>
		private ReadOnlyCollection<string> EnsureCommandTransaction(string command)
		{
			ReadOnlyCollection<string> response = this.SendTerminalCommand(command);
			// Resends the same command for as long as any line reports that a previous entry is in
			// progress. There is no retry limit or delay, so a host that keeps answering this way
			// keeps the loop running.
			while (response.Any(line => line.Contains("PREVIOUS ENTRY IN PROGRESS")))
			{
				response = this.SendTerminalCommand(command);
			}

			return response;
		}

		/// <summary>
		/// Retrieves the current <see cref="BookingFile"/>.
		/// </summary>
		/// <returns>The <see cref="BookingFile"/> in the current transaction.</returns>
		public override BookingFile RetrieveCurrentBookingFile()
		{
			XmlNode request = Fenvato.TravelData.Factory.Garrino.BookingFileRetrievalHelper.CreateRetrieveCurrentBookingFileRequest();
            
			XmlNode response = this.SendXmlRequest(request);
			BookingFile bookingFile = Fenvato.TravelData.Factory.Garrino.BookingFileRetrievalHelper.ParseBookingFileResponse(response);

			// A segment number of zero means the host returned the booking before numbering its
			// segments. The same request is sent once more and its result is used whatever it
			// holds; there is no second retry.
			if (bookingFile.SegmentList.Any(segm => segm.SegmentNumber == 0))
			{
				response = this.SendXmlRequest(request);
				bookingFile = Fenvato.TravelData.Factory.Garrino.BookingFileRetrievalHelper.ParseBookingFileResponse(response);
			}
            
			Person group = bookingFile.PassengerList.FirstOrDefault(p => p.IsGroup);
			// The group passenger count is only looked up while the booking has no record locator,
			// that is, before it is ended. The count is read from the name display rather than
			// from the XML response.
			if (group != null && string.IsNullOrEmpty(bookingFile.RecordLocator))
			{
				ReadOnlyCollection<string> nameDisplay = this.EnsureCommandTransaction("*N");

				// The name display needs at least three lines before its second line is read; a
				// shorter reply leaves the group count unchanged.
				if (nameDisplay.Count > 2)
				{
					// Reads the count from the second line of the name display. For a line such as
					// "  1.C/12ABC" the NumberOfPassengers group is 12. Leading spaces are
					// optional, and the line must carry the "1.C/" prefix.
					Match match = Regex.Match(nameDisplay[1], @"^([\s]+)?(1\.C/)(?<NumberOfPassengers>[\d]+)(.+)");

					if (match.Success)
					{
						group.NumberOfPassengers = match.GetGroupContentAsInt("NumberOfPassengers");
					}
				}
			}

			return bookingFile;
		}

        /// <summary>
        /// Retrieve details of passive filed fare quotes for a PQA booking
        /// </summary>
        /// <param name="filedFareQuoteNumbers">The Filed fare quote numbers</param>
        /// <returns>Booking File Data</returns>
        public override BookingFile RetrieveCurrentBookingFile(Collection<int> filedFareQuoteNumbers)
		{
			return this.RetrieveCurrentBookingFile();
		}

		/// <summary>
		/// Find List of booking filed for any given passenger name
		/// </summary>
		/// <param name="passengerName">Passenger name to search for.</param>
		/// <param name="nameRelatesToInfant">Name relates to infant.</param>
		/// <param name="nameRelatesToGroup">Name relates to group</param>
		/// <param name="departureDate">Departure Date</param>
		/// <param name="searchBranches">Search linked branches as well if any</param>
		/// <param name="branchPcc">Branch PCC followed by GDS code [.Sabre /.Amadeus /.Garrino]</param>
		/// <param name="host">Host/Gds</param>
		/// <returns>Returns a collection of Booking Files containing partial data in the same order as the collection of booking file.</returns>
		public override BookingFileSearchResultCollection FindBookingFiles(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host)
		{
			// An empty name is rejected with ArgumentNullException, not only a null one.
			if (string.IsNullOrEmpty(passengerName))
			{
				throw new ArgumentNullException("passengerName");
			}

			XmlNode request = null;
			if (nameRelatesToInfant && !string.IsNullOrEmpty(branchPcc))
			{
				// The infant search splits branchPcc at "/". For example, "ABC/DE" gives branch
				// ABC and duty code DE; without a slash, the duty code is empty.
				string[] duty = branchPcc.Split('/');
				string branch = duty.FirstOrDefault();
				string dutyCode = string.Empty;

				if (duty.Count() >= 2)
				{
					dutyCode = duty[1];
				}

				request = BookingFileCreationHelper.CreateBookingFileSearchRequest(passengerName, departureDate, branch, dutyCode, host);
			}
			else
			{
				request = BookingFileCreationHelper.CreateBookingFileSearchRequest(passengerName, nameRelatesToInfant, nameRelatesToGroup, departureDate, searchBranches, branchPcc, host);
			}

			XmlNode response = this.SendXmlRequest(request);

			var bookingFileSearchresults = BookingFileRetrievalHelper.ParseBookingFileSearchResponse(response, host);
			// An empty result list with a located booking means the host returned a single booking
			// directly, so the full booking is fetched by its locator.
			if (bookingFileSearchresults.Count == 0 && bookingFileSearchresults.BookingFile != null
				&& !string.IsNullOrEmpty(bookingFileSearchresults.BookingFile.RecordLocator))
			{
				bookingFileSearchresults.BookingFile = this.RetrieveBookingFile(bookingFileSearchresults.BookingFile.RecordLocator);

			}

			return bookingFileSearchresults;
		}

		/// <summary>
		/// Get Availability for flights
		/// </summary>
		/// <param name="availabilitySearch">Details for flight search</param>
		/// <returns>Flight Availability</returns>
		public override AirAvailabilityResponse GetAvailability(AirAvailabilitySearch availabilitySearch)
		{
			XmlNode node = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("ASTQ");
			Fenvato.TravelData.Factory.Garrino.AvailabilityHelper.AddAvailabilityRequest(availabilitySearch, node, false);

			XmlNode response = this.SendXmlRequest(node);
			AirAvailabilityResponse airAvailabilityResponse = Fenvato.TravelData.Factory.Garrino.AvailabilityHelper.ParseAvailabilityResponse(response, availabilitySearch);
			airAvailabilityResponse.FactoryName = this.Name;

			return airAvailabilityResponse;
		}

        /// <summary>
        /// Gets the additional availability.
        /// </summary>
        /// <param name="moreToken">The more token.</param>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <returns>AirAvailabilityResponse.</returns>
        public override AirAvailabilityResponse GetAdditionalAvailability(string moreToken, AirAvailabilitySearch availabilitySearch)
		{
			XmlNode node = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("ASTQ");

			// As this is a 'more' request, TVLA or continuation segment is omitted as it is not required for more functionalities
			Fenvato.TravelData.Factory.Garrino.AvailabilityHelper.AddAvailabilityRequest(availabilitySearch, node, true);

			XmlNode response = this.SendXmlRequest(node);
			AirAvailabilityResponse airAvailabilityResponse = Fenvato.TravelData.Factory.Garrino.AvailabilityHelper.ParseAvailabilityResponse(response, availabilitySearch);
			airAvailabilityResponse.FactoryName = this.Name;

			return airAvailabilityResponse;
		}

		/// <summary>
		/// Get Fares
		/// </summary>
		/// <param name="airfareSearch">Details for fare search</param>
		/// <returns>Fare results</returns>
		public override AirfareResponse GetFares(AirfareSearch airfareSearch)
		{
			AirfareResponse airfareResponse = new AirfareResponse();

			// The UFS date is a static on FaresHelper shared by every factory instance. It is
			// reset first so that a value from an earlier search cannot leak into this one.
			Fenvato.TravelData.Factory.Garrino.FaresHelper.UfsCurrentDate = DateTime.MinValue;
			bool hasErrors = this.HasFareDisplayAirSearchErrors(airfareSearch, airfareResponse);
			if (hasErrors)
			{
				return airfareResponse;
			}

			// The agency local time is only fetched when UFS indicators are present, which costs a
			// KCD entry.
			if (airfareSearch.UltimateFareSearchIndicators.Count > 0)
			{
				Fenvato.TravelData.Factory.Garrino.FaresHelper.UfsCurrentDate = this.GetLocalDateTime(airfareSearch.CurrentAgencyCity);
			}

			// Factory requires a seperate routing to deal with multiple searches against multiple currencies.
			XmlNode request = Fenvato.TravelData.Factory.Garrino.FaresHelper.CreateFareDisplayRequest(airfareSearch, PARSFactory.FareQuoteMultipleDisplayVersion);
			XmlNode response = this.SendXmlRequest(request);

			/*Gets the response object*/
			airfareResponse = Fenvato.TravelData.Factory.Garrino.FaresHelper.ParseAirFareResponse(response);
		   
			return airfareResponse;			
        }

		private bool HasFareDisplayAirSearchErrors(AirfareSearch airfareSearch, AirfareResponse airfareResponse)
		{
			bool result = false;

			// The paired check only applies to exactly two UFS entries. A Leave entry must be
			// paired with a Return entry, in either order, or the search is rejected locally
			// without calling the host.
			if (airfareSearch.UltimateFareSearchIndicators.Count == 2)
			{
				UltimateFareSearchInformation outboundUFSInfo = airfareSearch.UltimateFareSearchIndicators[0],
					inboundUFSInfo = airfareSearch.UltimateFareSearchIndicators[1];

				// FQX-L-13NOV-LOSGDL /R-1 - Return indicator cannot be used for the first segment
				if ((outboundUFSInfo.UfsType == FareDisplayEditType.Leave && inboundUFSInfo.UfsType != FareDisplayEditType.Return)
					|| (inboundUFSInfo.UfsType == FareDisplayEditType.Leave && outboundUFSInfo.UfsType != FareDisplayEditType.Return))
				{
					List<string> errorMessages = new List<string>();
					List<string> infoMessages = new List<string>();
					List<AirTariff> tariffs = new List<AirTariff>();

					errorMessages.Add("* INVALID RQST - USE /R");
					airfareResponse.ErrorAndWarningMessages = errorMessages.AsReadOnly();
					airfareResponse.InfoMessages = infoMessages.AsReadOnly();
					airfareResponse.Tariffs = tariffs.AsReadOnly();

					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Get Lowest Itinerary Fare
		/// </summary>
		/// <param name="searchCriteria">Details like class and RDTable to lookup.</param>
		/// <param name="segments">Itinerary route to be plotted</param>
		/// <param name="preferredClass">Passenger preferred class</param>
		/// <returns>Lowest Category for an Itinerary</returns>
		public override AirfareQuote GetLowestItineraryFare(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
		{
			Fenvato.TravelData.Factory.Garrino.LowFareHelper lowFareHelper = new Fenvato.TravelData.Factory.Garrino.LowFareHelper();
			XmlNode request = lowFareHelper.CreateLowestItineraryFareRequest(searchCriteria, segments, preferredClass);
			XmlNode response = this.SendXmlRequest(request);
			AirfareQuote lowestFareCategory = lowFareHelper.ParseLowestItineraryFareResponse(response, searchCriteria, segments, preferredClass);
			// The factory name on the low-fare quote is fixed here and does not follow Name.
			lowestFareCategory.FactoryName = "Elsavan Desktop";

			return lowestFareCategory;
		}

		/// <summary>
		/// Lists the <see cref="BookingFile"/>s on a queue.
		/// </summary>
		/// <param name="pcc">The queue's PCC.</param>
		/// <param name="queueNumber">The queue number.</param>
		/// <param name="queueCategoryCode">The queue category code.</param>
		/// <param name="dateRange">Drange range for the queue.</param>
		/// <param name="areMoreBookingFiles">if set to <c>true</c> there are more booking files.</param>
		/// <param name="getMore">if set to <c>true</c> [get more].</param>
		/// <returns>The list of booking files.</returns>
		public override ReadOnlyCollection<QueueBookingFile> ListBookingFilesOnQueue(string pcc, int queueNumber, string queueCategoryCode, int dateRange, out bool areMoreBookingFiles, bool getMore = false)
		{
			// Always reports no more files and returns null.
			areMoreBookingFiles = false;
			return null;
		}

		/// <summary>
		/// Retrieves a <see cref="BookingFile"/> specified by record locator.
		/// </summary>
		/// <param name="recordLocator">The record locator of the booking file to retrieve.</param>
		/// <returns>The <see cref="BookingFile"/>.</returns>
		public override BookingFile RetrieveBookingFile(string recordLocator)
		{
			XmlNode request = Fenvato.TravelData.Factory.Garrino.BookingFileRetrievalHelper.CreateRetrieveBookingFileRequest(recordLocator);
			XmlNode response = this.SendXmlRequest(request);
			BookingFile bookingFile = Fenvato.TravelData.Factory.Garrino.BookingFileRetrievalHelper.ParseBookingFileResponse(response);
			return bookingFile;
		}

		/// <summary>
		/// Sets the details for a booked airsegment.
		/// </summary>
		/// <param name="airSegment">Air segment to populate</param>
		public override void SetSegmentDetails(AirSegment airSegment)
		{
			XmlNode request = Fenvato.TravelData.Factory.Garrino.AvailabilityHelper.CreateFlightServiceRequest(airSegment);
			XmlNode response = this.SendXmlRequest(request);
			Fenvato.TravelData.Factory.Garrino.AvailabilityHelper.ParseFlightServiceRequest(airSegment, response, false);
		}

        /// <summary>
        /// Gets Additional Car Availability by sending more search string in the request
        /// </summary>
        /// <param name="carAvailabilitySearch">Car availability search object.</param>
        /// <param name="carAvailabilityResponse">Additional Car availability response</param>
        /// <returns>Additional Car Availability response.</returns>
        public override CarAvailabilityResponse GetAdditionalCarAvailability(CarAvailabilitySearch carAvailabilitySearch, CarAvailabilityResponse carAvailabilityResponse)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("VAQ");

			if (carAvailabilitySearch.Currency == null)
            {
                // Without a currency, the KGB currency is used, which requires a parsed KGB
                // display. The caller's search object is changed.
                carAvailabilitySearch.Currency = new Currency(KgbExpandedDisplayResponse.Currency);
            }

            Fenvato.TravelData.Factory.Garrino.CarHelper.AddCarAvailabilityRequest(carAvailabilitySearch, rootNode, true);

			XmlNode response = this.SendXmlRequest(rootNode);

            CarAvailabilityResponse carAvailability = Fenvato.TravelData.Factory.Garrino.CarHelper.ParseAvailabilityResponse(response, this);
			return carAvailability;
		}

        /// <summary>
        /// Gets Car Availability
        /// </summary>
        /// <param name="availabilitySearch">Car availability search object.</param>
        /// <returns>Car Availability response.</returns>
        public override CarAvailabilityResponse GetCarAvailability(CarAvailabilitySearch availabilitySearch)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("VAQ");

			if (availabilitySearch.Currency == null)
			{
				availabilitySearch.Currency = new Currency(KgbExpandedDisplayResponse.Currency);
			}

			Fenvato.TravelData.Factory.Garrino.CarHelper.AddCarAvailabilityRequest(availabilitySearch, rootNode, false);

			XmlNode response = this.SendXmlRequest(rootNode);
			CarAvailabilityResponse carAvailability = Fenvato.TravelData.Factory.Garrino.CarHelper.ParseAvailabilityResponse(response, this);
			return carAvailability;
		}

		internal override ReadOnlyCollection<Keyword> GetCarDescriptionCategories(CarRentalSegment carRentalSegment)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.CarHelper.GetCarVendorDescription(carRentalSegment);
			XmlNode response = this.SendXmlRequest(rootNode);
			return Fenvato.TravelData.Factory.Garrino.CarHelper.ParseCarVendorDescription(response, carRentalSegment);
		}

		/// <summary>
		/// Gets Car Rental Locations
		/// </summary>
		/// <param name="searchCriteria">Car list search object.</param>
		/// <returns>Car rental locations response.</returns>
		public override CarRentalLocationsResponse GetCarRentalLocations(CarRentalLocationsSearch searchCriteria)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("CLQ");
			Fenvato.TravelData.Factory.Garrino.CarHelper.CreateCarListRequest(searchCriteria, rootNode);

			XmlNode response = this.SendXmlRequest(rootNode);
			CarRentalLocationsResponse carList = Fenvato.TravelData.Factory.Garrino.CarHelper.ParseCarListResponse(response, searchCriteria);
			return carList;
		}

		/// <summary>
		/// Gets the result of pax rules.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="dropOffLocationNumber">he drop off location number.</param>
		/// <returns>CarRentalRuleSet.</returns>
		public override CarRentalRuleSet GetCarRules(CarRentalSegment segment, string dropOffLocationNumber)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.CarHelper.CreateCarRulesRequest(segment, dropOffLocationNumber);
			XmlNode response = this.SendXmlRequest(rootNode);
			return Fenvato.TravelData.Factory.Garrino.CarHelper.ParseCarRules(response);
		}

        /// <summary>
        /// Gets Additional Hotel Availability
        /// </summary>
        /// <param name="hotelSearch">Hotel search object.</param>
        /// <param name="hotelResponse">Additional Hotel Availability response.</param>
        /// <returns>Additional Hotel Availability response.</returns>
        public override HotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, HotelResponse hotelResponse)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.HotelHelper.CreateHotelAvailabilityRequest(hotelSearch, true);

			XmlNode response = this.SendXmlRequest(rootNode);
			HotelResponse hotelAvailability = Fenvato.TravelData.Factory.Garrino.HotelHelper.ParseHotelAvailabilityResponse(response, hotelSearch);
			return hotelAvailability;
		}

        /// <summary>
        /// Gets Hotel Availability
        /// </summary>
        /// <param name="hotelSearch">Hotel search object.</param>
        /// <returns>Hotel Availability response.</returns>
        public override HotelResponse GetHotelAvailability(HotelSearch hotelSearch)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.HotelHelper.CreateHotelAvailabilityRequest(hotelSearch, false);

			XmlNode response = this.SendXmlRequest(rootNode);
			HotelResponse hotelAvailability = Fenvato.TravelData.Factory.Garrino.HotelHelper.ParseHotelAvailabilityResponse(response, hotelSearch);
			return hotelAvailability;
		}

        /// <summary>
        /// Gets Hotel Description
        /// </summary>
        /// <param name="hotelProperty">Hotel Property whose description is to be fetched.</param>
        /// <param name="keyword1">Keyword(s) containing specific information to retrieve via sabre.</param>
        /// <returns>List of hotel description sections.</returns>
        public override ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword1)
		{
			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.HotelHelper.CreateHotelDescriptionRequest(hotelProperty, keyword1);

			XmlNode response = this.SendXmlRequest(rootNode);
			List<Description> hotelDescriptions = Fenvato.TravelData.Factory.Garrino.HotelHelper.ParseHotelDescriptionResponse(response, keyword1);
			return hotelDescriptions.AsReadOnly();
		}

		/// <summary>
		/// Gets the hotel description categories.
		/// </summary>
		/// <param name="hodRequest">The hod request.</param>
		/// <returns>HotelDescriptionResponse.</returns>
		public override HotelDescriptionResponse GetHotelDescriptionCategories(HotelDescriptionRequest hodRequest)
		{
			XmlNode request = Fenvato.TravelData.Factory.Garrino.HotelHelper.CreateHotelDescriptionRequest(hodRequest);
			XmlNode response = this.SendXmlRequest(request);
			HotelProperty hotelProperty = new HotelProperty()
			{
				PropertyIdentifier = hodRequest.PropertyIdentifier,
				CheckInDate = hodRequest.CheckInDate,
				ProviderInfo = new ProviderInfo("Fenvato", "Fenvato", null)
			};
			hotelProperty.CheckOutDate = hodRequest.CheckOutDate;

			if (!string.IsNullOrEmpty(hodRequest.VendorCode))
			{
				hotelProperty.Vendor = new HotelVendor(hodRequest.VendorCode);
			}

			HotelDescriptionResponse hotelDescResponse = Fenvato.TravelData.Factory.Garrino.HotelHelper.ParseHotelDescriptionResponse(response, hotelProperty);
			return hotelDescResponse;
		}

		/// <summary>
		/// Gets Reference Points
		/// </summary>
		/// <param name="location">IATALocation object</param>
		/// <returns>Hotel Reference Points</returns>
		public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location)
		{
			List<HotelReferencePoint> hotelReferencePoints = new List<HotelReferencePoint>();
			HotelReferencePointResponse hotelReferencePointResponse = new HotelReferencePointResponse();

			ReadOnlyCollection<string> responseAttractions = this.SendTerminalCommand(string.Format("HRP{0}/PT-A/DD-40", location.CityCode));
			ReadOnlyCollection<string> responseModifedSuburbs = this.SendTerminalCommand(string.Format("HRP{0}/PT-O-T-X", location.CityCode));
			ReadOnlyCollection<string> responseModifedSuburbsMD = this.SendTerminalCommand(string.Format("MD", location.CityCode));
			ReadOnlyCollection<string> responseModifedSuburbsMD1 = this.SendTerminalCommand(string.Format("MD", location.CityCode));
			ReadOnlyCollection<string> responseModifedSuburbsMD2 = this.SendTerminalCommand(string.Format("MD", location.CityCode));
			ReadOnlyCollection<string> responseModifedSuburbsMD3 = this.SendTerminalCommand(string.Format("MD", location.CityCode));
			List<string> response = responseAttractions.Concat(responseModifedSuburbs).Concat(responseModifedSuburbsMD).Concat(responseModifedSuburbsMD1).Concat(responseModifedSuburbsMD2).Concat(responseModifedSuburbsMD3).ToList();
			// Needs a three-digit line number, a one-letter type, a name made of letters, dots,
			// dashes and spaces that ends right before a digit, a short filler field, and the
			// code. Lines that do not fit are dropped.
			string entryPattern = @"(?<LineNo>[0-9]{3})\s*(?<Type>[A-Z]{1})\s*(?<RefPointName>[A-Z\.\- ]{1,}(?=\d))\s*([A-Z0-9 \*]{1,5})\s*(?<Code>\w*)";

			// CityCode/T-A/DD-40

			// 340 T   DOWNTOWN CENTRE PT        XDT
			// 341 T   EAST 20TH STREET          F20
			foreach (string line in response)
			{
				Regex regex = new Regex(entryPattern, RegexOptions.IgnoreCase);
				Match matchedValues = regex.Match(line);
				if (matchedValues.Success)
				{
					HotelReferencePoint hotelReferencePoint = new HotelReferencePoint();

					switch (matchedValues.GetGroupContent("Type"))
					{
						case "T":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.Attraction;
							break;
						case "O":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.SuburbanCity;
							break;
						case "P":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.Port;
							break;
						case "X":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.TrainStation;
							break;
						default:
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.Unknown;
							break;
					}

					hotelReferencePoint.Name = matchedValues.GetGroupContent("RefPointName");
					hotelReferencePoint.Code = matchedValues.GetGroupContent("Code");
					// Reference points are deduplicated by name, so the first line seen for a name
					// is kept. The merged output of several pages repeats entries.
					if (hotelReferencePoints.All(r => r.Name != hotelReferencePoint.Name))
					{
						hotelReferencePoints.Add(hotelReferencePoint);
					}
				}
			}

			// Results are ordered by name before return, so the host's order is lost.
			hotelReferencePoints = new List<HotelReferencePoint>(hotelReferencePoints.OrderBy(n => n.Name));
			hotelReferencePointResponse.ReferencePoints = new ReadOnlyCollection<HotelReferencePoint>(hotelReferencePoints);

			return hotelReferencePointResponse;
		}

		/// <summary>
		/// Gets Reference Points
		/// </summary>
		/// <param name="location">IATALocation object</param>
		/// <param name="locationType">The location type. Specify A for attractions, X for train station, P for ports (cruise), and O for airports (i.e. Point MCO for the Orlando airport).
		/// Only those types that are supported by the location catalog will retrieve a matching results for a location code.</param>
		/// <returns>Hotel Reference Points</returns>
		public override HotelReferencePointResponse GetHotelReferencePoints(IataLocation location, string locationType)
		{
			List<HotelReferencePoint> hotelReferencePoints = new List<HotelReferencePoint>();
			HotelReferencePointResponse hotelReferencePointResponse = new HotelReferencePointResponse();

			List<string> response;

			if (string.IsNullOrEmpty(locationType))
			{
				ReadOnlyCollection<string> responseAttractions = this.SendTerminalCommand(string.Format("HRP{0}/PT-A/DD-40", location.CityCode));
				ReadOnlyCollection<string> responseModifedSuburbs = this.SendTerminalCommand(string.Format("HRP{0}/PT-O-T-X", location.CityCode));
				ReadOnlyCollection<string> responseModifedSuburbsMD = this.SendTerminalCommand(string.Format("MD", location.CityCode));
				ReadOnlyCollection<string> responseModifedSuburbsMD1 = this.SendTerminalCommand(string.Format("MD", location.CityCode));
				ReadOnlyCollection<string> responseModifedSuburbsMD2 = this.SendTerminalCommand(string.Format("MD", location.CityCode));
				ReadOnlyCollection<string> responseModifedSuburbsMD3 = this.SendTerminalCommand(string.Format("MD", location.CityCode));
				response = responseAttractions.Concat(responseModifedSuburbs).Concat(responseModifedSuburbsMD).Concat(responseModifedSuburbsMD1)
					.Concat(responseModifedSuburbsMD2).Concat(responseModifedSuburbsMD3).ToList();
			}
			else
			{
				// With an explicit type, a single entry is sent, such as "HRPMCO/PT-A", with no
				// paging.
				response = this.SendTerminalCommand(string.Format("HRP{0}/PT-{1}", location.CityCode, locationType)).ToList();
			}

			string entryPattern = @"(?<LineNo>[0-9]{3})\s*(?<Type>[A-Z]{1})\s*(?<RefPointName>[A-Z\.\- ]{1,}(?=\d))\s*([A-Z0-9 \*]{1,5})\s*(?<Code>\w*)";

			// CityCode/T-A/DD-40

			// 340 T   DOWNTOWN CENTRE PT        XDT
			// 341 T   EAST 20TH STREET          F20
			foreach (string line in response)
			{
				Regex regex = new Regex(entryPattern, RegexOptions.IgnoreCase);
				Match matchedValues = regex.Match(line);
				if (matchedValues.Success)
				{
					HotelReferencePoint hotelReferencePoint = new HotelReferencePoint();

					switch (matchedValues.GetGroupContent("Type"))
					{
						case "T":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.Attraction;
							break;
						case "O":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.SuburbanCity;
							break;
						case "P":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.Port;
							break;
						case "X":
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.TrainStation;
							break;
						default:
							hotelReferencePoint.ReferencePointType = HotelReferencePointType.Unknown;
							break;
					}

					hotelReferencePoint.Name = matchedValues.GetGroupContent("RefPointName");
					hotelReferencePoint.Code = matchedValues.GetGroupContent("Code");
					if (hotelReferencePoints.All(r => r.Name != hotelReferencePoint.Name))
					{
						hotelReferencePoints.Add(hotelReferencePoint);
					}
				}
			}

			hotelReferencePoints = new List<HotelReferencePoint>(hotelReferencePoints.OrderBy(n => n.Name));
			hotelReferencePointResponse.ReferencePoints = new ReadOnlyCollection<HotelReferencePoint>(hotelReferencePoints);

			return hotelReferencePointResponse;
		}

		/// <summary>
		/// Gets Reference Points
		/// </summary>
		/// <param name="cityName">City Name</param>
		/// <returns>Hotel Reference point either attractions, ports, etc</returns>
		public override HotelReferencePointResponse GetHotelReferencePoints(string cityName)
		{
			List<HotelReferencePoint> hotelReferencePoints = new List<HotelReferencePoint>();
			HotelReferencePointResponse hotelReferencePointResponse = new HotelReferencePointResponse();

			List<string> response = this.SendTerminalCommand(string.Format("HRP-{0}", cityName)).ToList();
			string entryPattern = @"(?<LineNo>\d+)(\s*)(?<RefPointName>[\w\s-]{1,34})\s*(?<CountryCode>[\w\s]{1,7})\s*(?<CityCode>[\w]{1,6})";

			foreach (string line in response)
			{
				Regex regex = new Regex(entryPattern, RegexOptions.IgnoreCase);
				Match matchedValues = regex.Match(line);
				if (matchedValues.Success)
				{
					HotelReferencePoint hotelReferencePoint = new HotelReferencePoint();
					hotelReferencePoint.Name = matchedValues.GetGroupContent("RefPointName");
					hotelReferencePoint.Code = matchedValues.GetGroupContent("CityCode");
					// City results are deduplicated by city code, not by name, and then sorted by
					// name.
					if (hotelReferencePoints.All(r => r.Code != hotelReferencePoint.Code))
					{
						hotelReferencePoints.Add(hotelReferencePoint);
					}
				}
			}

			hotelReferencePoints = new List<HotelReferencePoint>(hotelReferencePoints.OrderBy(n => n.Name));
			hotelReferencePointResponse.ReferencePoints = new ReadOnlyCollection<HotelReferencePoint>(hotelReferencePoints);

			return hotelReferencePointResponse;
		}

        /// <summary>
        /// Update room rates on hotel property<see cref="HotelRoom"/> 
        /// </summary>
        /// <param name="hotelSearch">Hotel search object</param>
        /// <param name="hotelProperty">Hotel property object</param>
        /// <returns>hotel room<see cref="HotelRoom"/> with rates</returns>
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

			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.HotelHelper.CreateHotelCompleteAvailabilityRequest(hotelSearch, hotelProperty);
			XmlNode response = this.SendXmlRequest(rootNode);
			// Existing rooms are cleared before parsing, so the property holds only this
			// response's rooms.
			hotelProperty.RoomList.Clear();
			Fenvato.TravelData.Factory.Garrino.HotelHelper.ParseHotelRoomAvailabilityResponse(response, hotelProperty);
			return hotelProperty;
		}

		/// <summary>
		/// Get Hotel Room Rules
		/// </summary>
		/// <param name="hotelSearch">Hotel search object</param>
		/// <param name="hotelRoom">Hotel room object</param>
		/// <returns>List of hotel room rules<see cref="HotelRules"/></returns>
		public override HotelRules GetHotelRoomRules(HotelSearch hotelSearch, HotelRoom hotelRoom)
		{
			HotelRules hotelRules = new HotelRules();

			if (hotelSearch == null)
			{
				throw new ArgumentNullException("hotelSearch");
			}

			if (hotelRoom == null)
			{
				throw new ArgumentNullException("hotelRoom");
			}

			XmlNode rootNode = Fenvato.TravelData.Factory.Garrino.HotelHelper.CreateHotelRulesRequest(hotelSearch, hotelRoom);
			XmlNode response = this.SendXmlRequest(rootNode);
			Fenvato.TravelData.Factory.Garrino.HotelHelper.ParseHotelRulesResponse(response, hotelSearch, hotelRoom, hotelRules);
			// The rules are attached to the room as well as returned.
			return hotelRoom.Rules = hotelRules;
		}

		/// <summary>
		/// Get Current Agency PCC
		/// </summary>
		/// <remarks>Garrino - KGB*M</remarks>
		/// <returns>Home city PCC of agency.</returns>
		public override string GetCurrentPcc()
		{
			string currentPCC = string.Empty;
			ReadOnlyCollection<string> response = this.SendTerminalCommand(PARSFactory.WorkAreaEntry);
			// A work area display needs more than two lines to be parsed; otherwise the failure is
			// traced and the previous display is kept.
			if (response.Count > 2)
			{
				this.WorkAreaDisplayResponse = new CrtWorkAreaDisplay(response);
				this.WorkAreaDisplayResponse.ParseWorkAreaDisplay();
			}
			else
			{
				TraveldataTracing.WriteFactoryError("GetSessionInformation", "Get Work Area FAILED.", Name);
			}

			if (this.WorkAreaDisplayResponse != null)
			{
				// The emulated SID wins over the home PCC while the active area is emulating. If
				// the B$ display fails, a display parsed earlier is still used; if there was none,
				// an empty string is returned.
				currentPCC = this.WorkAreaDisplayResponse.ActiveArea.IsEmulating ? this.WorkAreaDisplayResponse.ActiveArea.EmulationSid : this.WorkAreaDisplayResponse.PccCity;
			}

			return currentPCC;
		}

        /// <summary>
        /// Get Local Date and Time
        /// 
        /// Sample response for KCD*LAX
        /// THE LOCAL TIME IN LAX IS 1529  MONDAY 22SEP
        /// 
        /// Sample response for KCD*MCO
        /// THE LOCAL TIME IN MCO IS 1631  MONDAY 22SEP
        /// </summary>
        /// <param name="location">The location whose trim site needs to be retrieved</param>
        /// <returns>The time at the location</returns>
        public override DateTime GetLocalDateTime(IataLocation location)
		{
			if (location == null)
			{
				throw new ArgumentNullException("location");
			}

			// FirstOrDefault is followed by Trim, so an empty reply throws NullReferenceException
			// rather than returning MinValue.
			string response = this.SendTerminalCommand(string.Format("KCD*{0}", location.Code)).FirstOrDefault().Trim();
			response = response.Replace(this.TerminalNewLineCharacter, string.Empty).Trim();
			// Only a reply that echoes the requested code is parsed. Any other reply gives
			// DateTime.MinValue, which callers receive as "no local time".
			if (response.Contains(location.Code))
			{
				// The pattern is anchored at both ends, so the whole first line must match, for
				// example "THE LOCAL TIME IN LAX IS 1529  MONDAY 22SEP". The name Day is used for
				// two groups, and Groups["Day"] returns the last capture, which is the day of the
				// month.
				Regex regex = new Regex(@"^THE LOCAL TIME IN (?<location>[a-zA-Z]{3}) IS (?<time>[0-9]{3,4})\s+(?<Day>[a-zA-Z]{6,9})\s(?<Day>[0-9]{1,2})(?<Month>[a-zA-Z]{3})$", RegexOptions.Compiled);
				Match matchWhy = regex.Match(response);
				string time = matchWhy.Groups["time"].Value;
				// A four-digit time splits as "1529" to "15:29". A three-digit time gets a leading
				// zero, so "930" becomes "09:30". Without a match, time is empty and the else
				// branch throws on Substring.
				if (time.Length == 4)
				{
					time = time.Substring(0, 2) + ":" + time.Substring(2, 2);
				}
				else
				{
					time = "0" + time.Substring(0, 1) + ":" + time.Substring(1, 2);
				}

				// The host gives only day and month, so the current machine year is used. For
				// example, "22-SEP-<year> 15:29" is parsed by Convert.ToDateTime under the current
				// culture.
				string localSessionDateTime = string.Format("{0}-{1}-{2} {3}", matchWhy.Groups["Day"].Value, matchWhy.Groups["Month"].Value, DateTime.Now.Year, time);
				return Convert.ToDateTime(localSessionDateTime);
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Gets the current session information
		/// </summary>
		/// <returns><see cref="SessionInformation"/>Current session information.</returns>
		public override SessionInformation GetSessionInformation()
		{
			ReadOnlyCollection<string> response = this.SendTerminalCommand(KgbDisplayEntry);
			// Exactly two lines with SINE IN or SIGN IN means the agent is not signed on. Any
			// other two-line reply leaves the KGB display unparsed.
			if (response.Count == 2)
			{
				if (response[0].Contains(ResponseSineIn) || response[0].Contains(ResponseSignIn))
				{
					TraveldataTracing.WriteFactoryError("GetSessionInformation", "USER not signed on to HOST, ENTER BSIA SIGN ON.", Name);
					// The sign-on entry comes from app settings and falls back to an empty
					// command. The Worldspan subclass reads a different key, chosen by the exact
					// runtime type, so further subclasses of that type would use the Garrino key.
					string bsiaSignOnCommand = ConfigurationManager.AppSettings["GarrinoBsiaSignOn"] ?? string.Empty;
					if (this.GetType().Name == "EGateWayWorldspanFactory")
					{
						bsiaSignOnCommand = ConfigurationManager.AppSettings["WorldspanBsiaSignOn"] ?? string.Empty;
					}

					response = this.SendTerminalCommand(bsiaSignOnCommand);
					// More than two lines after sign-on is taken as success, and only then is
					// KGB*M sent again and parsed.
					if (response.Count > 2)
					{
						response = this.SendTerminalCommand(KgbDisplayEntry);
						this.KgbExpandedDisplayResponse = new CrtKgbExpandedDisplay(response);
						this.KgbExpandedDisplayResponse.ParseKgbDisplayResponse(this.TerminalNewLineCharacter);
					}
					else
					{
						TraveldataTracing.WriteFactoryError("GetSessionInformation", "BSIA SIGN ON FAILED, please check app config.", Name);
					}
				}
			}
			else if (response.Count > 2)
			{
				this.KgbExpandedDisplayResponse = new CrtKgbExpandedDisplay(response);
				this.KgbExpandedDisplayResponse.ParseKgbDisplayResponse(this.TerminalNewLineCharacter);
			}

			response = this.SendTerminalCommand(WorkAreaEntry);
			if (response.Count > 2)
			{
				this.WorkAreaDisplayResponse = new CrtWorkAreaDisplay(response);
				this.WorkAreaDisplayResponse.ParseWorkAreaDisplay();
			}
			else
			{
				TraveldataTracing.WriteFactoryError("GetSessionInformation", "Get Work Area FAILED.", Name);
			}

			SessionInformation sessionInformation = new SessionInformation();

			// Get area and related information.
			List<SessionAreaInformation> areas = new List<SessionAreaInformation>();

			// These session values are fixed, not read from the host.
			sessionInformation.Processor = "AA";
			sessionInformation.GroupModeActive = false;
			sessionInformation.IsSixthWorkAreaVisible = true;

			if (this.WorkAreaDisplayResponse != null)
			{
				foreach (var workArea in this.WorkAreaDisplayResponse.WorkAreas)
				{
					SessionAreaInformation area = new SessionAreaInformation
					{
						Name = workArea.Name,
						AreaActive = workArea.AreaActive,
						AreaSuspended = workArea.AreaSuspended,
						CityCode = this.KgbExpandedDisplayResponse.AirportCode,
						DepartmentCode = workArea.DutyCode,
						SignOnCity = this.KgbExpandedDisplayResponse.AirportCode,
						SignOnDepartmentCode = workArea.DutyCode,
						SignOnIdentifier = workArea.AgentId,
						SignOnCheckDigit = 0,
						AgentInitials = workArea.AgentId,
						AgentDutyCode = workArea.DutyCode,
						AgentPcc = workArea.IsEmulating ? workArea.EmulationSid : this.WorkAreaDisplayResponse.PccCity,
						AgentDomesticMode = string.Empty,
						AgentInternationalMode = string.Empty,
						CurrentPnrHaveData = workArea.HasPnrData,
						PnrFirstPassengerName = string.Empty,
						GroupPnrExists = true,
						GroupPnrName = string.Empty,
						IsEmulating = workArea.IsEmulating,
						IsInMuliAccessJapanMode = !string.IsNullOrEmpty(workArea.ManagerDisplayNumber),
						MultiAccessJapanModeCarrierCode = workArea.ManagerDisplayNumber
                    };
                    area.IsCarrierEligibleForEightyColumnMode = Fenvato.TravelData.Factory.Garrino.GeneralHelper.IsCarrierEligibleForEightyColumnMode(workArea.ManagerDisplayNumber);
                    areas.Add(area);
				}
			}

			sessionInformation.Areas = areas.AsReadOnly();

			return sessionInformation;
		}

		/// <summary>
		/// Get Home City Information
		/// </summary>
		/// <returns>Home city information for the agency.</returns>
		public override HomeCityInformation GetHomeCityInformation()
		{
			HomeCityInformation homeCityInformation = new HomeCityInformation();

			if (this.KgbExpandedDisplayResponse != null)
			{
				homeCityInformation.AvailabilityAssumedCity = new IataLocation(this.KgbExpandedDisplayResponse.AirportCode, LocationType.AirportOrCityAirportPreferred);
				homeCityInformation.FareOriginAssumedCity = new IataLocation(this.KgbExpandedDisplayResponse.AirportCode, LocationType.AirportOrCityAirportPreferred);
				homeCityInformation.LocalCity = new IataLocation(this.KgbExpandedDisplayResponse.AirportCode, LocationType.AirportOrCityAirportPreferred);
				homeCityInformation.PrivateFaresPcc = this.KgbExpandedDisplayResponse.Pcc;
			}

			return homeCityInformation;
		}

		/// <summary>
		/// Get Local City
		/// </summary>
		/// <returns>Local city location object</returns>
		public override IataLocation GetLocalCity()
		{
			IataLocation localCity = null;
			if (this.KgbExpandedDisplayResponse != null)
			{
				localCity = new IataLocation(this.KgbExpandedDisplayResponse.AirportCode, LocationType.AirportOrCityAirportPreferred);
			}

			return localCity;
		}

		/// <summary>
		/// Gets the Direct Connect Carrier Source [D1T/AA/UA/SFO/LAX] format command
		/// </summary>
		/// <returns>Source pcc</returns>
		public override ReadOnlyCollection<string> GetDirectConnectCarrierSource()
		{
			ReadOnlyCollection<string> sourceId = this.SendTerminalCommand("IS INT");
			return sourceId;
		}

		/// <summary>
		/// Gets Queue List
		/// </summary>
		/// <param name="pcc">Specify a PCC if you want to view a queue inward in another office. If omitted, you get a list of all queues for your current city.</param>
		/// <returns>Queue list response.</returns>
		public override QueueListResponse ListQueues(string pcc)
		{
			// A PCC narrows the count to that office, otherwise the current city is used. For
			// example, ABC gives "QCT/ABC*ALL".
			ReadOnlyCollection<string> response = this.SendTerminalCommand("QCT" + (!string.IsNullOrEmpty(pcc) ? "/" + pcc : string.Empty) + "*ALL");
			return QueueHelper.ParseListQueueCountResponse(response);
		}

		/// <summary>
		/// Get list of queues
		/// </summary>
		/// <param name="searchItems">List of selected queues.</param>
		/// <returns>List of queues</returns>
		public override QueueListResponse ListQueues(IEnumerable<QueueSearchItem> searchItems)
		{
			QueueListResponse queueListResponse = new QueueListResponse();
			List<QueueItem> queueItems = new List<QueueItem>();

			foreach (QueueSearchItem item in searchItems)
			{
				// With no category, *ALL is used; with a category, *C is prefixed. For example,
				// PCC ABC, number 5 and category 2 give "QC/ABC/5*C2".
				string command = "QC" + (!string.IsNullOrEmpty(item.Pcc) ? "/" + item.Pcc : string.Empty) + "/" + item.Number + (!string.IsNullOrEmpty(item.Category) ? "*C" + item.Category : "*ALL");
				ReadOnlyCollection<string> response = this.SendTerminalCommand(command);

				// The first restricted queue stops the loop. Items are not returned at all once an
				// error message is set, even those read before it.
				if (response.Count() > 0 && response[0].Contains("RESTRICTED"))
				{
					queueListResponse.ErrorMessage = "CHECK CITY - " + item.Pcc + "/" + item.Number;
					break;
				}

				// The terminal newline character is removed from every line before parsing.
				QueueItem queueItem = QueueHelper.ParseListQueuesResponse(new ReadOnlyCollection<string>(response.Select(line => line.Replace(TerminalNewLineCharacter, string.Empty)).ToList()), item.Pcc, item.Number, item.Category);
				if (queueItem != null)
				{
					queueItems.Add(queueItem);
				}
			}

			if (string.IsNullOrEmpty(queueListResponse.ErrorMessage))
			{
				queueListResponse.Items = queueItems.AsReadOnly();
			}

			return queueListResponse;
		}

		/// <summary>
		/// Get Factory Name
		/// </summary>
		public override string Name
		{
			get
			{
				return "GarrinoFactory";
			}
		}

        /// <summary>
        /// Sends a message to the host.
        /// </summary>
        /// <param name="terminalEntry">Entry to send.</param>
        /// <param name="moveDownCharacters">Characters indicating move down.</param>
        /// <param name="stopAtThisValue">Values which stop terminal reading.</param>
        /// <param name="moreIndicator">more indicator.</param>
        /// <param name="sessionToken">session token.</param>
        /// <param name="removeDuplicateLines">remove dup lines.</param>
        /// <returns>System response</returns>
        public override ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry, string moveDownCharacters, string stopAtThisValue, string moreIndicator, string sessionToken, bool removeDuplicateLines)
		{
			// Returns null, so FareQuoteRules, which calls this overload, yields null unless a
			// subclass overrides it.
			return null;
		}

		/// <summary>
		/// Gets the factory level tab stop character.
		/// </summary>
		/// <returns>Tab stop character.</returns>
		public override string GetTabStopCharacter()
		{
			return TerminalTabStopCharacter;
		}

		/// <summary>
		/// Determines whether command is an emulation change
		/// </summary>
		/// <param name="format">Format to check for emulation change command</param>
		/// <returns>True if command is an emulation change command. False otherwise</returns>
		public override bool IsEmulationCommand(string format)
		{
			bool result = false;

			// Formats starting with 4@E or B@ count as emulation changes, in any case.
			Regex rx = new Regex("^(4@E.*)$", RegexOptions.IgnoreCase);
			Match match = rx.Match(format);

			rx = new Regex("^(B@.*)$", RegexOptions.IgnoreCase);
			Match match2 = rx.Match(format);

			if (match.Success || match2.Success)
			{
				result = true;
			}


			return result;
		}

		/// <summary>
		/// Adds the session header and extension elements to xml request. And then send to sessioned session as session context.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>Returns XmlNode which contains the result on sending the xml request.</returns>
		protected virtual XmlNode SendSessionedXmlRequest(XmlNode request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			return this.SendXmlRequest(request);
		}


		/// <summary>
		/// Sends the native XML request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>IXPathNavigable.</returns>
		public override IXPathNavigable SendNativeXmlRequest(IXPathNavigable request)
		{
			// A request that is not an XmlNode arrives as null in SendXmlRequest.
			XmlNode response = this.SendXmlRequest(request as XmlNode);

			return response;
		}

		/// <summary>
		/// Gets the fare quote rules for the given command, moving down through all pages.
		/// </summary>
		/// <param name="command">Fare quote rules command.</param>
		/// <returns>Fare quote rules returned by the host.</returns>
		public override ReadOnlyCollection<string> FareQuoteRules(string command)
		{
			// Pages down with MD until the more indicator stops, and drops duplicate lines.
			return this.SendTerminalCommand(command, "MD", string.Empty, ")>", string.Empty, true);
		}

        /// <summary>
        /// Gets the agency pcc information
        /// </summary>
        /// <returns><see cref="AgencyInformation"/> of agency.</returns>
        public override AgencyInformation GetAgencyInformation()
		{
			// Sends B$ to refresh the PCC before the agency lookup.
			string pcc = this.GetCurrentPcc();
			return this.GetAgencyInformation(pcc);
		}

		/// <summary>
		/// Gets the agency pcc information
		/// </summary>
		/// <param name="identifier">The identifier. This factor can only pull information about home city</param>
		/// <returns><see cref="AgencyInformation"/> of agency.</returns>
		public override AgencyInformation GetAgencyInformation(string identifier)
		{
			AgencyInformation agencyInfo = new AgencyInformation();

			// The KGB display is fetched only when none is cached; a cached display is reused
			// without asking the host again.
			if (this.KgbExpandedDisplayResponse == null)
			{
				ReadOnlyCollection<string> kgbResponse = SendTerminalCommand(KgbDisplayEntry);
				if (kgbResponse.Count == 2)
				{
					if (kgbResponse[0].Contains(ResponseSineIn) || kgbResponse[0].Contains(ResponseSignIn))
					{
						TraveldataTracing.WriteFactoryError("GetAgencyInformation", "USER not signed on to HOST, attempting sign on.", Name);
						// This path reads the BsiaSignOn key, not the Garrino or Worldspan keys used
						// by GetSessionInformation, and has no empty fallback.
						string bsiaSignOnCommand = ConfigurationManager.AppSettings["BsiaSignOn"];
						kgbResponse = this.SendTerminalCommand(bsiaSignOnCommand);
						if (kgbResponse.Count > 2)
						{
							kgbResponse = this.SendTerminalCommand(KgbDisplayEntry);
							this.KgbExpandedDisplayResponse = new CrtKgbExpandedDisplay(kgbResponse);
							this.KgbExpandedDisplayResponse.ParseKgbDisplayResponse(this.TerminalNewLineCharacter);
						}
						else
						{
							TraveldataTracing.WriteFactoryError("GetAgencyInformation", "BSIA SIGN ON FAILED, please check app config.", Name);
						}
					}
				}
				else if (kgbResponse.Count > 2)
				{
					this.KgbExpandedDisplayResponse = new CrtKgbExpandedDisplay(kgbResponse);
					this.KgbExpandedDisplayResponse.ParseKgbDisplayResponse(this.TerminalNewLineCharacter);
				}
			}

			if (this.KgbExpandedDisplayResponse != null && this.KgbExpandedDisplayResponse.IsParsed)
			{
				//we can only get information on home city at factory level.
				agencyInfo.Identifier = this.KgbExpandedDisplayResponse.Pcc;
				agencyInfo.Name = string.Empty;
				agencyInfo.Address = string.Empty;
				agencyInfo.City = this.KgbExpandedDisplayResponse.AirportCode;
				agencyInfo.ZipCode = this.KgbExpandedDisplayResponse.ZipCode;
				agencyInfo.State = this.KgbExpandedDisplayResponse.CityState;
				agencyInfo.StateDistrictCountyCode = this.KgbExpandedDisplayResponse.CityState;
				agencyInfo.IsoCountryCode = this.KgbExpandedDisplayResponse.IsoCountryCode;
				agencyInfo.AgencyAccountNumber = this.KgbExpandedDisplayResponse.Iata;
				// A Country is only built for a two-letter ISO code; other lengths leave Country
				// unset.
				if (!string.IsNullOrWhiteSpace(this.KgbExpandedDisplayResponse.IsoCountryCode) && this.KgbExpandedDisplayResponse.IsoCountryCode.Length == 2)
				{
					agencyInfo.Country = new Country(this.KgbExpandedDisplayResponse.IsoCountryCode);
				}

				AAAandAATInformation aaaaatInfo = new AAAandAATInformation
				{
					DefaultPrivateFarePCC = this.WorkAreaDisplayResponse != null ? this.WorkAreaDisplayResponse.PccCity : null,
					ShopIndicator = true,
					HotelAutoSearchActivationIndicator = true,
					CalendarShopIndicator = true,
					AirlinePrivateFare = true,
					AgencyPrivateFareIndicator = true,
					SmartpointEnabledIndicator = true,
					TimeCity = this.KgbExpandedDisplayResponse.AirportCode,
					AatCurrency = new Currency(this.KgbExpandedDisplayResponse.Currency)
				};

				agencyInfo.AAAandAATInformation = aaaaatInfo;
			}

			return agencyInfo;
		}

        /// <summary>
        /// Gets the authorized Client File information.
        /// </summary>
        /// <param name="gdsIsApollo">GDS is Apollo</param>
        /// <param name="pcc">Agency Pcc</param>
        /// <returns><see cref="ClientFileResponse"/> containing the client file information</returns>        
        public virtual ClientFileResponse RetrieveAgencyClientFile(bool gdsIsApollo, string pcc)
        {
            // Returns null unless a subclass overrides it.
            return null;
        }
        #region Transaction Methods

        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="transactionObject">Object to add to transaction</param>
        /// <param name="action">Action to take with object if supported</param>
        public void AddNodeToTransaction<T>(T transactionObject, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject);
                    break;
            }
        }
        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="previousTransactionObject">Previous transaction object</param>
        /// <param name="transactionObject">Object to add to transaction</param>
        /// <param name="action">Action to take with object if supported</param>
        public void AddNodeToTransaction<T>(T previousTransactionObject, T transactionObject, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(previousTransactionObject, transactionObject);
                    break;
            }
        }

        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="previousTransactionObject">Previous transaction object</param>
        /// <param name="transactionObject">Object to add to transaction</param>
        /// <param name="action">Action to take with object if supported</param>
        /// <param name="modifyNameRemark">Modify Name Remark for GDS (e.g. Apollo uses the naming convention of NM_ for names on the remark block which needs to be modified).</param>
        public void AddNodeToTransaction<T>(T previousTransactionObject, T transactionObject, TransactionAction action, bool modifyNameRemark)
        {
            switch (action)
            {
                // modifyNameRemark is not used here; the routing is the same as the overload
                // without it.
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(previousTransactionObject, transactionObject);
                    break;
            }
        }

        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="transactionObject">Object to add to transaction</param>
        /// <param name="action">Action to take with object if supported</param>
        public void AddNodeToTransaction<T>(Collection<T> transactionObject, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject);
                    break;
            }
        }

        /// <summary>
        /// Add Passenger to the booking file Name Field.
        /// </summary>
        /// <param name="transactionObject">Person name to add to the PNR.</param>
        /// <param name="action">Add/Modify/Delete</param>
        /// <param name="modifyNameRemark">modify name remark for sub GDS. (True for Apollo)</param>
        /// <param name="onlyForRestrictedCarrierNameChange">Only For Restricted Carrier Name Change.</param>
        public void AddNodeToTransaction(Person transactionObject, TransactionAction action, bool modifyNameRemark, bool onlyForRestrictedCarrierNameChange = false)
        {
            //garrino only adds one person at a time
            this.AddNodeToTransaction<Person>(transactionObject, action);
        }

        /// <summary>
        /// Add a passenger name node to the request for Apollo and Amadeus
        /// </summary>
        /// <param name="previousTransactionObject">Previous person name</param>
        /// <param name="transactionObject">Person name to modify on the PNR.</param>
        /// <param name="action">Action to take with object if supported</param>
        /// <param name="modifyNameRemark">Modify Name Remark for GDS (e.g. Apollo uses the naming convention of NM_ for names on the remark block which needs to be modified).</param>
        public void AddNodeToTransaction(Person previousTransactionObject, Person transactionObject, TransactionAction action, bool modifyNameRemark)
        {
            // Only Modify is handled; Add and Delete are silently ignored.
            if (action == TransactionAction.Modify)
            {
                this.Modify<Person>(previousTransactionObject, transactionObject);
            }
        }
        /// <summary>
        /// Add a node to the request for Amadeus
        /// </summary>
        /// <param name="transactionObject">Person name to add to the PNR.</param>
        /// <param name="lastEmailNumber">For different implementation purpose</param>
        public void AddNodeToTransaction(Collection<Person> transactionObject,int lastEmailNumber)
        {
            Add(transactionObject, lastEmailNumber);
        }

        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <param name="transactionObject">Person name to add to the PNR.</param>
        /// <param name="lastEmailNumber">For different implementation purpose</param>
        public void AddNodeToTransaction(Person transactionObject, int lastEmailNumber)
        {
            Add(transactionObject, lastEmailNumber);
        }

        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="transactionObject">Object to add to transaction</param>
        /// <param name="segment">Booking file segment</param>
        /// <param name="action">Action to take with object if supported</param>
        public void AddNodeToTransaction<T>(T transactionObject, Segment segment, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.Add<T>(transactionObject, segment);
                    break;
                case TransactionAction.Delete:
                    this.Delete<T>(transactionObject, segment);
                    break;
                case TransactionAction.Modify:
                    this.Modify<T>(transactionObject, segment);
                    break;
            }
        }

        /// <summary>
        /// Add a node to the request.
        /// </summary>
        /// <param name="passenger">Passenger to add SSR to.</param>
        /// <param name="frequentFlyers">Frquent flyer to add.</param>
        /// <param name="action">Action to take with object if supported</param>
        public void AddNodeToTransaction(Person passenger, Collection<FrequentFlyer> frequentFlyers, TransactionAction action)
        {
            switch (action)
            {
                case TransactionAction.Add:
                    this.AddFrequentFlyers(passenger, frequentFlyers);
                    break;
                case TransactionAction.Delete:
                    this.DeleteFrequentFlyers(frequentFlyers);
                    break;
                case TransactionAction.Modify:
                    this.ModifyFrequentFlyers(passenger, frequentFlyers);
                    break;
            }
        }

        /// <summary>
        /// Send the request to the host.
        /// </summary>
        /// <returns>Booking File</returns>
        public BookingFileResponse SendTransactionRequest()
        {
            BookingFileResponse response = new BookingFileResponse();
            // Nothing is sent when no edit has been queued; the response then carries one
            // informational message instead of a host reply.
            if (this.transactionRequest != null)
            {
                // Sending does not clear the transaction. Call ClearTransaction before building
                // the next one, or the same nodes are sent again along with any new edits.
                XmlNode responseNode = this.SendXmlRequest(this.transactionRequest);
                BookingFileCreationHelper.ParseXmlResponse(responseNode, response);
            }
            else
            {
                response.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Information, string.Empty, "No data to mount the request"));
            }
            return response;
        }

        /// <summary>
        /// Clears the transaction nodes.
        /// </summary>
        public void ClearTransaction()
        {
            // Every cached group node must be reset together with the root. A group left set would
            // keep pointing into the old request, and the guard in its Create method would skip
            // it.
            this.transactionRequest = null;
            this.addRemarksNode = null;
            this.modifyRemarksNode = null;
            this.deleteRemarksNode = null;
            this.addGeneralRemarksNode = null;
            this.modifyGeneralRemarksNode = null;
            this.deleteGeneralRemarksNode = null;
            this.addSSRsNode = null;
            this.modifySSRsNode = null;
            this.deleteSSRsNode = null;
        }

        /// <summary>
        /// Creates a new transaction.
        /// </summary>
        private void CreatePrimaryRequest()
        {
            // The PNRA root is created lazily by the first edit and is shared by every later edit
            // until ClearTransaction or a new factory.
            if (this.transactionRequest != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.transactionRequest = Fenvato.TravelData.Factory.Garrino.GeneralHelper.CreateRootNode("PNRA");
            }
        }

        /// <summary>
        /// Creates a new add remarks node.
        /// </summary>
        private void CreateAddRemarksNode()
        {
            // Each Create*Node method is idempotent: the group element is added at most once per
            // transaction and is reused until ClearTransaction. The order in which the groups are
            // first created is the order of the children in the request.
            if (this.transactionRequest != null && this.addRemarksNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.addRemarksNode == null)
            {
                this.addRemarksNode = transactionRequest.AddNode("XS");
            }
        }

        /// <summary>
        /// Creates a new add general remarks node.
        /// </summary>
        private void CreateAddGeneralRemarksNode()
        {
            if (this.transactionRequest != null && this.addGeneralRemarksNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.addGeneralRemarksNode == null)
            {
                this.addGeneralRemarksNode = transactionRequest.AddNode("GRA");
            }
        }

        /// <summary>
        /// Creates a new modify remarks node.
        /// </summary>
        private void CreateModifyRemarksNode()
        {
            if (this.transactionRequest != null && this.modifyRemarksNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.modifyRemarksNode == null)
            {
                this.modifyRemarksNode = transactionRequest.AddNode("XSC");
            }
        }

        /// <summary>
        /// Creates a new modify general remarks node.
        /// </summary>
        private void CreateModifyGeneralRemarksNode()
        {
            if (this.transactionRequest != null && this.modifyGeneralRemarksNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.modifyGeneralRemarksNode == null)
            {
                this.modifyGeneralRemarksNode = transactionRequest.AddNode("GRC");
            }
        }

        /// <summary>
        /// Creates a new delete remarks node.
        /// </summary>
        private void CreateDeleteRemarksNode()
        {
            if (this.transactionRequest != null && this.deleteRemarksNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.deleteRemarksNode == null)
            {
                this.deleteRemarksNode = transactionRequest.AddNode("XSX");
            }
        }

        /// <summary>
        /// Creates a new delete general remarks node.
        /// </summary>
        private void CreateDeleteGeneralRemarksNode()
        {
            if (this.transactionRequest != null && this.deleteGeneralRemarksNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.deleteGeneralRemarksNode == null)
            {
                this.deleteGeneralRemarksNode = transactionRequest.AddNode("GRX");
            }
        }

        /// <summary>
        /// Creates a new add SSR subdomain.
        /// </summary>
        private void CreateAddSSRsNode()
        {
            if (this.transactionRequest != null && this.addSSRsNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.addSSRsNode == null)
            {
                this.addSSRsNode = transactionRequest.AddNode("GA");
            }
        }

        /// <summary>
        /// Creates a new modify SSR subdomain.
        /// </summary>
        private void CreateModifySSRsNode()
        {
            if (this.transactionRequest != null && this.modifySSRsNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.modifySSRsNode == null)
            {
                this.modifySSRsNode = transactionRequest.AddNode("GC");
            }
        }

        /// <summary>
        /// Creates a new delete SSR subdomain.
        /// </summary>
        private void CreateDeleteSSRsNode()
        {
            if (this.transactionRequest != null && this.deleteSSRsNode != null)
            {
                return;
            }

            if (transactionRequest == null)
            {
                this.CreatePrimaryRequest();
            }

            if (this.deleteSSRsNode == null)
            {
                // The delete SSR container is nested one level deeper than its siblings, so
                // deletions are appended under the inner element. Every caller that writes to
                // deleteSSRsNode therefore adds children to that inner element, not to the outer
                // one.
                this.deleteSSRsNode = transactionRequest.AddNode("GX").AddNode("SXA");
            }
        }

        private void Add<T>(T transactionObject)
        {
            // Dispatch uses the simple name of the static type argument. A subclass passed as T
            // will not match, and two types with the same name in different namespaces would both
            // match.
            string type = typeof(T).Name;
            switch (type)
            {
                case "Address":
                    this.AddAddress(transactionObject as Address);
                    break;
                case "BookingFileEmailAddress":
                    this.AddEmail(transactionObject as BookingFileEmailAddress);
                    break;
                case "BookingFileRemark":
                    this.AddBookingFileRemark(transactionObject as BookingFileRemark);
                    break;
                case "BookingFileProgrammaticSsr":
                    this.AddBookingFileProgrammaticSsr(transactionObject as BookingFileProgrammaticSsr);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.AddBookingFileOtherSupplementaryInformation(transactionObject as BookingFileOtherSupplementaryInformation);
                    break;
                case "FormOfPayment":
                    this.AddFormOfPayment(transactionObject as FormOfPayment);
                    break;
                case "Person":
                    this.AddPerson(transactionObject as Person);
                    break;
                case "BookingFilePhone":
                    this.AddPhone(transactionObject as BookingFilePhone);
                    break;
                case "CustomerId":
                    this.AddCustomerId(transactionObject as CustomerId);
                    break;
                case "TicketingMessage":
                    this.AddTicketing(transactionObject as TicketingMessage);
                    break;
                default:
                    // Unsupported types fail immediately, before anything is added to the
                    // transaction.
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Add<T>(T transactionObject, Segment segment)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileRemark":
                    this.AddBookingFileRemark(transactionObject as BookingFileRemark, segment);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Add<T>(Collection<T> transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.AddEmails(transactionObject as Collection<BookingFileEmailAddress>);
                    break;
                case "Person":
                    this.AddPersons(transactionObject as Collection<Person>);
                    break;
                case "BookingFilePhone":
                    this.AddPhones(transactionObject as Collection<BookingFilePhone>);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Add(Collection<Person> transactionObject, int lastNameNumber)
        {
            this.AddPersons(transactionObject, lastNameNumber);
        }

        private void Add(Person transactionObject, int lastNameNumber)
        {
            this.AddPerson(transactionObject, lastNameNumber);
        }

        private void Delete<T>(T transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "Address":
                    this.DeleteAddress(transactionObject as Address);
                    break;
                case "BookingFileEmailAddress":
                    this.DeleteEmail(transactionObject as BookingFileEmailAddress);
                    break;
                case "BookingFileRemark":
                    this.DeleteBookingFileRemark(transactionObject as BookingFileRemark);
                    break;
                case "BookingFileProgrammaticSsr":
                    this.DeleteBookingFileProgrammaticSsr(transactionObject as BookingFileProgrammaticSsr);
                    break;
                // Manual SSRs share the delete path of programmatic SSRs through an overload.
                case "BookingFileManualSsr":
                    this.DeleteBookingFileProgrammaticSsr(transactionObject as BookingFileManualSsr);
                    break;
                case "FormOfPayment":
                    this.DeleteFormOfPayment(transactionObject as FormOfPayment);
                    break;
                case "Person":
                    this.DeletePerson(transactionObject as Person);
                    break;
                case "BookingFilePhone":
                    this.DeletePhone(transactionObject as BookingFilePhone);
                    break;
                case "CustomerId":
                    // Deleting a customer id needs no data from the object; the helper writes a
                    // fixed delete.
                    this.DeleteCustomerId();
                    break;
                case "TicketingMessage":
                    this.DeleteTicketing(transactionObject as TicketingMessage);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Delete<T>(T transactionObject, Segment segment)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileRemark":
                    this.DeleteBookingFileRemark(transactionObject as BookingFileRemark, segment);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Delete<T>(Collection<T> transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.DeleteEmails(transactionObject as Collection<BookingFileEmailAddress>);
                    break;
                case "Person":
                    this.DeletePersons(transactionObject as Collection<Person>);
                    break;
                case "BookingFilePhone":
                    this.DeletePhones(transactionObject as Collection<BookingFilePhone>);
                    break;
                case "BookingFileRemark":
                    this.DeleteBookingFileRemarks(transactionObject as Collection<BookingFileRemark>);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.DeleteBookingFileOtherSupplementaryInformation(transactionObject as Collection<BookingFileOtherSupplementaryInformation>);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Modify<T>(T transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.ModifyEmail(transactionObject as BookingFileEmailAddress);
                    break;
                case "BookingFileRemark":
                    this.ModifyBookingFileRemark(transactionObject as BookingFileRemark);
                    break;
                case "BookingFileOtherSupplementaryInformation":
                    this.ModifyBookingFileOtherSupplementaryInformation(transactionObject as BookingFileOtherSupplementaryInformation);
                    break;
                case "BookingFilePhone":
                    this.ModifyPhone(transactionObject as BookingFilePhone);
                    break;
                case "CustomerId":
                    this.ModifyCustomerId(transactionObject as CustomerId);
                    break;
                case "FormOfPayment":
                    this.ModifyFormOfPayment(transactionObject as FormOfPayment);
                    break;
                case "TicketingMessage":
                    this.ModifyTicketing(transactionObject as TicketingMessage);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Modify<T>(T previoustransactionObject, T transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "Address":
                    this.ModifyAddress(previoustransactionObject as Address, transactionObject as Address);
                    break;
                case "Person":
                    this.ModifyPerson(previoustransactionObject as Person, transactionObject as Person);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Modify<T>(T transactionObject, Segment segment)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileRemark":
                    this.ModifyBookingFileRemark(transactionObject as BookingFileRemark, segment);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void Modify<T>(Collection<T> transactionObject)
        {
            string type = typeof(T).Name;
            switch (type)
            {
                case "BookingFileEmailAddress":
                    this.ModifyEmails(transactionObject as Collection<BookingFileEmailAddress>);
                    break;
                case "BookingFilePhone":
                    this.ModifyPhones(transactionObject as Collection<BookingFilePhone>);
                    break;
                default:
                    throw new ArgumentException(TypeNotFoundForTransaction);
            }
        }

        private void AddAddress(Address address)
        {
            this.CreatePrimaryRequest();

            // Home and business addresses go to the remarks groups, customer addresses to the
            // general remarks groups. Other address types add nothing except the PNRA root.
            switch (address.TypeOfAddress)
            {
                case AddressType.Home:
                case AddressType.Business:
                    this.CreateAddRemarksNode();
                    BookingFileCreationHelper.AppendAddress(address, null, this.addRemarksNode, null, TransactionAction.Add);
                    break;
                case AddressType.Customer:
                    this.CreateAddGeneralRemarksNode();
                    BookingFileCreationHelper.AppendCustomerAddress(address, null, this.addGeneralRemarksNode, null, TransactionAction.Add);
                    break;
            }
        }

        private void AddBookingFileOtherSupplementaryInformation(BookingFileOtherSupplementaryInformation bookingFileOtherSupplementaryInformation)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.AppendOsiRemark(bookingFileOtherSupplementaryInformation, this.transactionRequest);
        }

        private void AddBookingFileProgrammaticSsr(BookingFileProgrammaticSsr bookingFileProgrammaticSsr)
        {
            this.CreateAddSSRsNode();

            // DOCS, DOCA and DOCO have their own builders; any other code is written as a generic
            // SSR.
            switch (bookingFileProgrammaticSsr.Code)
            {
                case "DOCS":
                    BookingFileCreationHelper.AppendDocsSsr(bookingFileProgrammaticSsr, this.addSSRsNode);
                    break;
                case "DOCA":
                    BookingFileCreationHelper.AppendDocaSsr(bookingFileProgrammaticSsr, this.addSSRsNode);
                    break;
                case "DOCO":
                    BookingFileCreationHelper.AppendDocoSsr(bookingFileProgrammaticSsr, this.addSSRsNode);
                    break;
                default:
                    BookingFileCreationHelper.AppendSsr(bookingFileProgrammaticSsr, this.addSSRsNode);
                    break;
            }
        }

        private void AddBookingFileRemark(BookingFileRemark bookingFileRemark)
        {
            this.CreatePrimaryRequest();

            // Only the -CP- category goes to the XS group as a consolidator remark; all other
            // added remarks are notepad remarks under GRA.
            if (bookingFileRemark.Category == "-CP-")
            {
                this.CreateAddRemarksNode();
                BookingFileCreationHelper.AppendConsolidatorRemark(bookingFileRemark, this.addRemarksNode, TransactionAction.Add);
            }
            else
            {
                this.CreateAddGeneralRemarksNode();
                BookingFileCreationHelper.AppendNotepadRemark(bookingFileRemark, this.addGeneralRemarksNode, TransactionAction.Add);
            }
        }

        private void AddBookingFileRemark(BookingFileRemark bookingFileRemark, Segment segment)
        {
            // Segment-linked remarks are only written when the remark carries a segment number and
            // a segment is supplied; otherwise the call does nothing.
            if (bookingFileRemark.SegmentNumber.HasValue)
            {
                if (segment != null)
                {
                    this.CreateAddRemarksNode();
                    BookingFileCreationHelper.AppendItineraryRemark(bookingFileRemark, segment, this.addRemarksNode, TransactionAction.Add);
                }
            }
        }

        private void AddCustomerId(CustomerId customerId)
        {
            this.CreateAddRemarksNode();
            BookingFileCreationHelper.AppendCustomerId(customerId, this.addRemarksNode);
        }

        private void AddEmail(BookingFileEmailAddress bookingFileEmailAddress)
        {
            Collection<BookingFileEmailAddress> phoneObject = new Collection<BookingFileEmailAddress>() { bookingFileEmailAddress };
            this.AddEmails(phoneObject);
        }

        private void AddEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            this.CreatePrimaryRequest();
            this.CreateAddRemarksNode();
            BookingFileCreationHelper.AppendAllEmailAddresses(bookingFileEmailAddresses, this.addRemarksNode, TransactionAction.Add);
        }

        private void AddFormOfPayment(FormOfPayment formOfPayment)
        {
            this.CreatePrimaryRequest();
            // Each form of payment call adds its own FOP element, so several payments in one
            // transaction give several FOP children.
            XmlNode rootNode = this.transactionRequest.AddNode("FOP");
            BookingFileCreationHelper.AppendCustomerFormOfPayment(formOfPayment, rootNode, TransactionAction.Add);
        }

        private void AddPerson(Person person)
        {
            Collection<Person> personObject = new Collection<Person>() { person };
            this.AddPersons(personObject);
        }

        private void AddPerson(Person person, int lastNameNumber)
        {
            Collection<Person> personObject = new Collection<Person>() { person };
            this.AddPersons(personObject, lastNameNumber);
        }

        private void AddPersons(Collection<Person> persons)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.AppendCustomerName(persons, this.transactionRequest);
        }

        private void AddPersons(Collection<Person> persons, int lastNameNumber)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.AppendCustomerName(persons, lastNameNumber, this.transactionRequest);
        }

        private void AddFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers)
        {
            this.CreateAddSSRsNode();
            BookingFileCreationHelper.AppendFrequentFlyers(person, frequentFlyers, this.addSSRsNode, TransactionAction.Add);
        }

        private void AddPhone(BookingFilePhone phone)
        {
            Collection<BookingFilePhone> phoneObject = new Collection<BookingFilePhone>() { phone };
            this.AddPhones(phoneObject);
        }

        private void AddPhones(Collection<BookingFilePhone> phones)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.AppendCustomerPhone(phones, this.transactionRequest);
        }

        private void AddTicketing(TicketingMessage ticketingMessage)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.UpdateTicketing(ticketingMessage, this.transactionRequest);
        }

        private void DeleteAddress(Address address)
        {
            this.CreatePrimaryRequest();

            switch (address.TypeOfAddress)
            {
                case AddressType.Home:
                case AddressType.Business:
                    this.CreateDeleteRemarksNode();
                    BookingFileCreationHelper.AppendAddress(address, null, this.deleteRemarksNode, null, TransactionAction.Delete);
                    break;
                case AddressType.Customer:
                    this.CreateDeleteGeneralRemarksNode();
                    BookingFileCreationHelper.AppendCustomerAddress(address, null, this.deleteGeneralRemarksNode, null, TransactionAction.Delete);
                    break;
            }
        }

        private void DeleteBookingFileOtherSupplementaryInformation(Collection<BookingFileOtherSupplementaryInformation> bookingFileOtherSupplementaryInformation)
        {
            this.CreateDeleteSSRsNode();
            BookingFileCreationHelper.DeleteOsiRemark(bookingFileOtherSupplementaryInformation, this.deleteSSRsNode);
        }

        private void DeleteBookingFileProgrammaticSsr(BookingFileProgrammaticSsr bookingFileProgrammaticSsr)
        {
            this.CreateDeleteSSRsNode();
            BookingFileCreationHelper.DeleteSsr(bookingFileProgrammaticSsr, this.deleteSSRsNode);
        }

        private void DeleteBookingFileProgrammaticSsr(BookingFileManualSsr bookingFileManualSsr)
        {
            this.CreateDeleteSSRsNode();
            BookingFileCreationHelper.DeleteSsr(bookingFileManualSsr, this.deleteSSRsNode);
        }

        private void DeleteCustomerId()
        {
            this.CreateDeleteRemarksNode();
            BookingFileCreationHelper.DeleteCustomerId(this.deleteRemarksNode);
        }

        private void DeleteBookingFileRemark(BookingFileRemark bookingFileRemark)
        {
            this.DeleteBookingFileRemarks(new Collection<BookingFileRemark>() { bookingFileRemark });
        }

        private void DeleteBookingFileRemark(BookingFileRemark bookingFileRemark, Segment segment)
        {
            if (bookingFileRemark.SegmentNumber.HasValue)
            {
                if (segment != null)
                {
                    this.CreateDeleteRemarksNode();
                    BookingFileCreationHelper.AppendItineraryRemark(bookingFileRemark, segment, this.deleteRemarksNode, TransactionAction.Delete);
                }
            }
        }

        private void DeleteEmail(BookingFileEmailAddress bookingFileEmailAddress)
        {
            Collection<BookingFileEmailAddress> phoneObject = new Collection<BookingFileEmailAddress>() { bookingFileEmailAddress };
            this.DeleteEmails(phoneObject);
        }

        private void DeleteEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            this.CreatePrimaryRequest();
            this.CreateDeleteRemarksNode();
            BookingFileCreationHelper.AppendAllEmailAddresses(bookingFileEmailAddresses, this.deleteRemarksNode, TransactionAction.Delete);
        }

        private void DeleteFrequentFlyers(Collection<FrequentFlyer> frequentFlyers)
        {
            this.CreateDeleteSSRsNode();
            foreach (FrequentFlyer frequentFlyer in frequentFlyers)
            {
                BookingFileCreationHelper.DeleteFrequentFlyerCard(frequentFlyer, this.deleteSSRsNode);
            }
        }

        private void DeleteFormOfPayment(FormOfPayment formOfPayment)
        {
            this.CreatePrimaryRequest();
            XmlNode rootNode = this.transactionRequest.AddNode("FOP");
            BookingFileCreationHelper.AppendCustomerFormOfPayment(formOfPayment, rootNode, TransactionAction.Delete);
        }

        private void DeletePerson(Person person)
        {
            Collection<Person> personObject = new Collection<Person>() { person };
            this.DeletePersons(personObject);
        }

        private void DeletePersons(Collection<Person> persons)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.DeleteCustomerName(persons, this.transactionRequest);
        }

        private void DeletePhone(BookingFilePhone phone)
        {
            Collection<BookingFilePhone> phoneObject = new Collection<BookingFilePhone>() { phone };
            this.DeletePhones(phoneObject);
        }

        private void DeletePhones(Collection<BookingFilePhone> phones)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.DeleteCustomerPhone(phones, this.transactionRequest);
        }

        private void DeleteTicketing(TicketingMessage ticketingMessage)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.DeleteTicketing(ticketingMessage, this.transactionRequest);
        }

        private void DeleteBookingFileRemarks(Collection<BookingFileRemark> bookingFileRemarks)
        {
            this.CreatePrimaryRequest();

            XmlNode deleteGeneralRemarksNode = null;
            XmlNode deleteUniqueRemarksNode = null;

            // Null entries in the collection are skipped.
            foreach (BookingFileRemark bookingFileRemark in bookingFileRemarks.Where(b => b != null))
            {
                if (bookingFileRemark.RemarkType.HasValue)
                {
                    switch (bookingFileRemark.RemarkType)
                    {
                        case RemarkType.General:
                        case RemarkType.Unassociate:
                            // General and unassociated remarks are routed by category. An empty
                            // category is a notepad remark, a one-letter category is a unique
                            // remark, CM and ER are single-item remarks, and any other category
                            // falls back to notepad.
                            if (string.IsNullOrEmpty(bookingFileRemark.Category))
                            {
                                this.DeleteNotepadRemark(ref deleteGeneralRemarksNode, bookingFileRemark);
                            }
                            else if (bookingFileRemark.Category.Length == 1)
                            {
                                this.DeleteUniqueRemarks(bookingFileRemark, deleteUniqueRemarksNode);
                            }
                            else
                            {
                                switch (bookingFileRemark.Category)
                                {
                                    case "CM":
                                    case "ER":
                                        this.CreateDeleteRemarksNode();
                                        BookingFileCreationHelper.AppendSingleItemRemark(bookingFileRemark.Category, bookingFileRemark.Text, this.deleteRemarksNode);
                                        break;
                                    default:
                                        this.DeleteNotepadRemark(ref deleteGeneralRemarksNode, bookingFileRemark);
                                        break;
                                }
                            }
                            break;
                        case RemarkType.Historical:
                            this.DeleteUniqueRemarks(bookingFileRemark, deleteUniqueRemarksNode);
                            break;
                        case RemarkType.Confidential:
                            this.CreateDeleteRemarksNode();
                            BookingFileCreationHelper.AppendConfidentialRemark(bookingFileRemark, this.deleteRemarksNode, TransactionAction.Delete);
                            break;
                        case RemarkType.Associate:
                            //Currently not doing xsap for associated remarks.
                            this.DeleteNotepadRemark(ref deleteGeneralRemarksNode, bookingFileRemark);
                            break;
                    }
                }
                else
                {
                    // A remark with no type is treated by category: CA deletes the customer id,
                    // and everything else is a notepad delete. The XSX group is created first,
                    // even for the notepad path.
                    this.CreateDeleteRemarksNode();
                    switch (bookingFileRemark.Category)
                    {
                        case "CA":
                            BookingFileCreationHelper.DeleteCustomerId(this.deleteRemarksNode);
                            break;
                        default:
                            this.DeleteNotepadRemark(ref deleteGeneralRemarksNode, bookingFileRemark);
                            break;
                    }
                }
            }
        }

        private void DeleteNotepadRemark(ref XmlNode parentDeleteGeneralRemarksNode, BookingFileRemark bookingFileRemark)
        {
            // The GRX group is shared across the whole transaction, while the RXA child is per
            // call.
            if (this.deleteGeneralRemarksNode == null)
            {
                this.CreateDeleteGeneralRemarksNode();
            }

            if (parentDeleteGeneralRemarksNode == null)
            {
                // All notepad deletions in one DeleteBookingFileRemarks call share a single RXA
                // container. The ref parameter carries it back so that the next remark reuses it
                // instead of adding another RXA.
                parentDeleteGeneralRemarksNode = this.deleteGeneralRemarksNode.AddNode("RXA");
            }

            BookingFileCreationHelper.AppendNotepadRemark(bookingFileRemark, parentDeleteGeneralRemarksNode, TransactionAction.Delete);
        }

        private void DeleteUniqueRemarks(BookingFileRemark bookingFileRemark, XmlNode deleteUniqueRemarksNode)
        {
            if (deleteUniqueRemarksNode == null)
            {
                // The RMK element is added to the root on each call while the passed node is null.
                deleteUniqueRemarksNode = this.transactionRequest.AddNode("RMK");
            }

            BookingFileCreationHelper.AppendUniqueRemark(bookingFileRemark, deleteUniqueRemarksNode, TransactionAction.Delete);
        }

        private void ModifyAddress(Address previousAddress, Address address)
        {
            this.CreatePrimaryRequest();

            switch (address.TypeOfAddress)
            {
                case AddressType.Home:
                case AddressType.Business:
                    this.CreateDeleteRemarksNode();
                    this.CreateModifyRemarksNode();
                    BookingFileCreationHelper.AppendAddress(address, previousAddress, this.modifyRemarksNode, this.deleteRemarksNode, TransactionAction.Modify);
                    // AppendAddress may write nothing to the delete node during a modify. An empty
                    // delete element is removed so that the request does not carry an empty delete
                    // group. The field is then cleared, so a later delete in the same transaction
                    // creates a new delete group in the request.
                    if (!this.deleteRemarksNode.HasChildNodes)
                    {
                        this.transactionRequest.RemoveChild(this.deleteRemarksNode);
                        this.deleteRemarksNode = null;
                    }

                    break;
                case AddressType.Customer:
                    this.CreateDeleteGeneralRemarksNode();
                    this.CreateModifyGeneralRemarksNode();
                    BookingFileCreationHelper.AppendCustomerAddress(address, previousAddress, this.modifyGeneralRemarksNode, this.deleteGeneralRemarksNode, TransactionAction.Modify);
                    // Same pruning as for home and business addresses, applied to the general
                    // remarks delete group.
                    if (!this.deleteGeneralRemarksNode.HasChildNodes)
                    {
                        this.transactionRequest.RemoveChild(this.deleteGeneralRemarksNode);
                    }

                    break;
            }
        }

        private void ModifyBookingFileOtherSupplementaryInformation(BookingFileOtherSupplementaryInformation bookingFileOtherSupplementaryInformation)
        {
            // A modify is sent as a delete of the existing OSI followed by an add of the new one,
            // both in the same request.
            this.CreateDeleteSSRsNode();
            BookingFileCreationHelper.DeleteOsiRemark(bookingFileOtherSupplementaryInformation, this.deleteSSRsNode);
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.AppendOsiRemark(bookingFileOtherSupplementaryInformation, this.transactionRequest);
        }

        private void ModifyCustomerId(CustomerId customerId)
        {
            this.CreateModifyRemarksNode();
            BookingFileCreationHelper.AppendCustomerId(customerId, this.modifyRemarksNode);
        }

        private void ModifyBookingFileRemark(BookingFileRemark bookingFileRemark)
        {
            this.CreatePrimaryRequest();

            if (bookingFileRemark.RemarkType.HasValue)
            {
                switch (bookingFileRemark.RemarkType)
                {
                    case RemarkType.Unassociate:
                        this.CreateModifyRemarksNode();
                        BookingFileCreationHelper.AppendItineraryRemark(bookingFileRemark, this.modifyRemarksNode, TransactionAction.Modify);
                        break;
                    case RemarkType.Historical:
                        // Historical remarks are written directly under the root, not in a group
                        // node.
                        BookingFileCreationHelper.AppendUniqueRemark(bookingFileRemark, this.transactionRequest, TransactionAction.Modify);
                        break;
                    case RemarkType.General:
                    case RemarkType.Confidential:
                        // Confidential remarks always go to the notepad modify group, whatever
                        // their category.
                        if (string.IsNullOrEmpty(bookingFileRemark.Category) || bookingFileRemark.RemarkType == RemarkType.Confidential)
                        {
                            this.CreateModifyGeneralRemarksNode();
                            BookingFileCreationHelper.AppendNotepadRemark(bookingFileRemark, this.modifyGeneralRemarksNode, TransactionAction.Modify);
                        }
                        else if (bookingFileRemark.Category.Length == 1)
                        {
                            BookingFileCreationHelper.AppendUniqueRemark(bookingFileRemark, this.transactionRequest, TransactionAction.Modify);
                        }
                        else
                        {
                            switch (bookingFileRemark.Category)
                            {
                                case "CM":
                                case "ER":
                                    this.CreateModifyRemarksNode();
                                    BookingFileCreationHelper.AppendItineraryRemark(bookingFileRemark, this.modifyRemarksNode, TransactionAction.Modify);
                                    break;
                                default:
                                    this.CreateModifyGeneralRemarksNode();
                                    BookingFileCreationHelper.AppendNotepadRemark(bookingFileRemark, this.modifyGeneralRemarksNode, TransactionAction.Modify);
                                    break;
                            }
                        }

                        break;
                    // Associated remarks are accepted but add nothing to the request.
                    case RemarkType.Associate:
                        // Not Used right now. 
                        break;
                }
            }
            else
            {
                this.CreateModifyRemarksNode();
                BookingFileCreationHelper.AppendItineraryRemark(bookingFileRemark, this.modifyRemarksNode, TransactionAction.Modify);
            }
        }

        private void ModifyBookingFileRemark(BookingFileRemark bookingFileRemark, Segment segment)
        {
            if (bookingFileRemark.SegmentNumber.HasValue)
            {
                if (segment != null)
                {
                    this.CreateModifyRemarksNode();
                    BookingFileCreationHelper.AppendItineraryRemark(bookingFileRemark, segment, this.modifyRemarksNode, TransactionAction.Modify);
                }
            }
        }

        private void ModifyFormOfPayment(FormOfPayment formOfPayment)
        {
            this.CreatePrimaryRequest();
            XmlNode rootNode = this.transactionRequest.AddNode("FOP");
            BookingFileCreationHelper.AppendCustomerFormOfPayment(formOfPayment, rootNode, TransactionAction.Modify);
        }

        private void ModifyPhone(BookingFilePhone phone)
        {
            Collection<BookingFilePhone> phoneObject = new Collection<BookingFilePhone>() { phone };
            this.ModifyPhones(phoneObject);
        }

        private void ModifyPhones(Collection<BookingFilePhone> phones)
        {
            this.CreatePrimaryRequest();
            // The current PCC is passed as a delegate, so the helper can send a B$ work area entry
            // while the transaction is still being built.
            BookingFileCreationHelper.ModifyCustomerPhone(phones, this.transactionRequest, this.GetCurrentPcc);
        }

        private void ModifyTicketing(TicketingMessage ticketingMessage)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.UpdateTicketing(ticketingMessage, this.transactionRequest);
        }

        private void ModifyEmail(BookingFileEmailAddress bookingFileEmailAddress)
        {
            Collection<BookingFileEmailAddress> phoneObject = new Collection<BookingFileEmailAddress>() { bookingFileEmailAddress };
            this.ModifyEmails(phoneObject);
        }

        private void ModifyEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            this.CreatePrimaryRequest();
            this.CreateModifyRemarksNode();
            BookingFileCreationHelper.AppendAllEmailAddresses(bookingFileEmailAddresses, this.modifyRemarksNode, TransactionAction.Modify);
        }

        private void ModifyFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers)
        {
            this.CreateModifySSRsNode();
            BookingFileCreationHelper.ModifyFrequentFlyers(person, frequentFlyers, this.modifySSRsNode);
        }

        private void ModifyPerson(Person previousPerson, Person person)
        {
            Collection<Person> previousPersons = new Collection<Person>() { previousPerson };
            Collection<Person> persons = new Collection<Person>() { person };
            // A single person is wrapped in one-item lists so that the bulk name modify can be
            // reused.
            this.ModifyPersons(previousPersons, persons);
        }

        private void ModifyPersons(Collection<Person> previousPersons, Collection<Person> persons)
        {
            this.CreatePrimaryRequest();
            BookingFileCreationHelper.ModifyCustomerName(previousPersons, persons, this.transactionRequest);
        }

        #endregion Transaction Methods

        /// <summary>
        /// Ends any open connections to the host.
        /// Should be called once no transaction are expected on the connection.
        /// Depending on the implementation, it may not always be necessary to call this.
        /// </summary>
        public virtual void DisconnectFromHost()
        {
            //do nothing
        }
        #endregion Methods 

	}
}
