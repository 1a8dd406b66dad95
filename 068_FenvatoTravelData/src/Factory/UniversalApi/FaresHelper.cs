/*
 * Builds a Universal API air price request from a set of segments and search criteria, and turns
 * the matching price response into a fare quote with optional services and fare notes.
 * CreateSegmentPriceRequest fills the itinerary, passengers, pricing command and modifiers through
 * the booking, low-fare and availability helpers. ParseSegmentPriceResponse reads only the first
 * price result. It parses segments, then fares, and links each optional service back to segments
 * of the finished quote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.UniversalApiAir;

namespace Fenvato.TravelData.Factory.UniversalApi
{
	internal static class FaresHelper
	{
		internal static AirPriceReq CreateSegmentPriceRequest(IEnumerable<AirSegment> segments,
			AirfareSearchCriteria fareSearchCriteria)
		{
			var request = new AirPriceReq();
			request.AirItinerary = new AirItinerary();

			// The list goes to CreateSegmentArray before it is copied into the itinerary, so any
			// tokens that call adds end up in the request.
			var hostTokens = new List<HostToken>();

			request.AirItinerary.AirSegment = BookingFileCreationHelper.CreateSegmentArray(segments, hostTokens);
			request.AirItinerary.HostToken = hostTokens.ToArray();

			request.SearchPassenger = LowFareHelper.CreatePassengersRequest(fareSearchCriteria.Passengers);
			request.AirPricingCommand = LowFareHelper.CreatePricingCommandRequest(segments);
			request.AirPricingModifiers = LowFareHelper.CreatePricingModifiers(fareSearchCriteria);

			return request;
		}

		internal static PriceSegmentsResponse ParseSegmentPriceResponse(AirPriceRsp hostResponse)
		{
			var response = new PriceSegmentsResponse();

			var universalApiAirSegments = new List<AirSegment>();

			foreach (var airSegment in hostResponse.AirItinerary.AirSegment)
			{
				var segment = AvailabilityHelper.ParseBasicSegmentInformation(airSegment);
				universalApiAirSegments.Add(segment);
			}

			// Highest segment Group plus one. For example, groups 0, 0 and 1 give 2.
			var segmentCount = hostResponse.AirItinerary.AirSegment.Max(airSegment => airSegment.Group) + 1;

			var airfareQuote = new AirfareQuote();

			// Parse the availability
			LowFareHelper.ParseSegments(universalApiAirSegments, segmentCount, hostResponse.AirPriceResult[0].AirPricingSolution, airfareQuote);

			// Parse the fare(s) information from the response
			foreach (var airPricingInfo in hostResponse.AirPriceResult[0].AirPricingSolution.AirPricingInfo)
			{
				// Each pricing info becomes one fare, appended to the quote in response order.
				var fare = LowFareHelper.ParseSingleFare(airfareQuote, airPricingInfo,
					airPricingInfo.FareInfo.ToList());
				airfareQuote.FareList.Add(fare);
			}

			// Finalise the information
			airfareQuote.AirPricingSolution = hostResponse.AirPriceResult[0].AirPricingSolution;

			// Dump the fare into the quote
			response.FareQuote = airfareQuote;

			// Add in optional services
			if (hostResponse.AirPriceResult[0].AirPricingSolution.OptionalServices != null)
			{
				// Segments are looked up in the quote assigned to response just above, so this
				// call must come after that assignment.
				response.OptionalServices = ParseOptionalServices(
					hostResponse.AirPriceResult[0].AirPricingSolution.OptionalServices.OptionalService,
					response.FareQuote.AllSegments.AsQueryable()).AsReadOnly();
			}
			// Notes are always set; with no FareNote this is an empty read-only list.
			response.Notes = ParseRemarks(hostResponse.AirPriceResult[0].AirPricingSolution.FareNote).AsReadOnly();

			return response;
		}


		private static List<string> ParseRemarks(IEnumerable<FareNote> hostFareNotes)
		{
			var fareNotes = new List<string>();

			if (hostFareNotes == null)
					return fareNotes;

			foreach (var note in hostFareNotes)
			{
				fareNotes.Add(note.Value);
			}
			return fareNotes;
		}

		/// <summary>
		/// Converts each host optional service in order, resolving its segment references against
		/// the given segments by FactoryKey.
		/// </summary>
		private static List<OptionalService> ParseOptionalServices(IEnumerable<UniversalApiAir.OptionalService> hostOptionalServices, IQueryable<AirSegment> segments)
		{
			var response = new List<OptionalService>();
			foreach (var hostOptionalService in hostOptionalServices)
			{
				var service = new OptionalService();

				// Matches the host type by name. Enum.Parse throws ArgumentException if
				// OptionalServiceType has no member with that name.
				service.ServiceType = (OptionalServiceType)Enum.Parse(typeof(OptionalServiceType), hostOptionalService.Type.ToString());
				service.SecondaryServiceType = hostOptionalService.SecondaryType;

				// Status is set only when the host flags it as specified; otherwise it keeps its
				// default. The cast keeps the numeric value.
				if(hostOptionalService.ServiceStatusSpecified)
					service.Status = (OptionalServiceStatus) hostOptionalService.ServiceStatus;

				service.BaseAmount = hostOptionalService.BasePrice.ToCurrencyAmount();
				service.BaseAmountCurrency = hostOptionalService.BasePrice.ToCurrencyCode();

				service.EquivalentAmount = hostOptionalService.EquivalentBasePrice.ToCurrencyAmount();
				service.EquivalentAmountCurrency = hostOptionalService.EquivalentBasePrice.ToCurrencyCode();

				service.TotalAmount = hostOptionalService.TotalPrice.ToCurrencyAmount();
				service.TotalAmountCurrency = hostOptionalService.TotalPrice.ToCurrencyCode();

				service.SupplierCode = hostOptionalService.SupplierCode;
				service.ProviderCode = hostOptionalService.ProviderCode;

				// Description stays unset when the host sends no ServiceInfo.
				if(hostOptionalService.ServiceInfo != null)
					service.Description = hostOptionalService.ServiceInfo.Description;

				// taxes
				if(hostOptionalService.TaxInfo != null)
				{
					var taxes = new List<AirTax>();
					foreach (var fareTax in hostOptionalService.TaxInfo)
					{
						var tax = new AirTax();
						tax.Code = fareTax.Category;

						// An exempt tax is marked Exempt and its amount is left unset.
						if (fareTax.TaxExempted)
						{
							tax.Exempt = true;
						}
						else
						{
							tax.Amount = fareTax.Amount.ToCurrencyAmount();
						}
						taxes.Add(tax);
					}
					// Taxes stay unset when the host sends no TaxInfo, rather than becoming an
					// empty list.
					service.Taxes = taxes.AsReadOnly();
				}

				// segment references
				if (hostOptionalService.ServiceData != null)
				{
					List<AirSegment> appliedToSegments = new List<AirSegment>();
					foreach (ServiceData serviceData in hostOptionalService.ServiceData)
					{
						// ServiceData entries without an AirSegmentRef add no segment.
						if (serviceData.AirSegmentRef != null)
						{
							// Single throws if no segment, or more than one, has a matching
							// FactoryKey.
							appliedToSegments.Add(segments.Single(segment => segment.FactoryKey == serviceData.AirSegmentRef));
						}
					}
					service.Segments = appliedToSegments.AsReadOnly();
				}

				response.Add(service);
			}
			return response;
		}
	}
}
