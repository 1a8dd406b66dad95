/*
 * Turns OTM offers into AirfareQuote objects and stores them on the LowCostFareResponse passed by
 * reference. For each offer, PerformConversion builds fares from the price details
 * (CreateAirFares), reads messages, the plating carrier and the brand flag from the summary
 * extension XML, and builds origin/destination legs by looking up segment references in
 * response.Routings. Baggage terms are then attached to fare components by matching fare info
 * keys. CreateAirFares also parses embedded XML for extra data (markup, tokens, remarks) and fee
 * infos. Segment fare links carry their own price details, which go back through CreateAirFares,
 * so the two methods call each other through XElementAirSegmentFareLinks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using FareInfo = Fenvato.TravelData.Domain.Air.FareInfo;
using FareRuleKey = Fenvato.TravelData.Domain.Air.FareRuleKey;
using Markup = Fenvato.TravelData.ShoppingBroker.Models.Markup;
using MarkupTax = Fenvato.TravelData.ShoppingBroker.Models.MarkupTax;
using Amount = Fenvato.TravelData.Domain.Common.Amount;
using FareRemark = Fenvato.TravelData.ContentBroker.Models.FareRemark;
using Segment = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Segment;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
	/// <summary>
	/// Has only static methods and no fields, so calls share no state except the response object
	/// passed into PerformConversion.
	/// </summary>
	internal class OTMOfferLowCostFareAirFareQuoteAdapter
	{
		/// <summary>
		///   Converts OTM Offers to FareQuotes
		/// </summary>
		/// <param name="OTMOffers">OTM offers to convert</param>
		/// <param name="response">Response LowCost to be filled in.</param>
		internal static void PerformConversion(Offer[] OTMOffers, ref LowCostFareResponse response)
		{
			// Starts empty so that a null or empty offer array still replaces response.FareQuotes
			// with an empty read-only list instead of leaving the old value.
			var converted = new List<AirfareQuote>();

			// Convert regular Offers to FareQuotes
			if (OTMOffers != null && OTMOffers.Any())
			{
				foreach (var offer in OTMOffers)
				{
					// One quote is added per offer, even when the offer has no price or products;
					// in that case the quote's lists stay unset.
					var fareQuote = new AirfareQuote();

					// Fares
					if ((offer.Item as Price_Air)?.AirPriceSubGrp != null &&
						(offer.Item as Price_Air).AirPriceSubGrp.OfType<AirPrice_Detail>().Any())
					{
						// OfType drops every subgroup entry that is not an AirPrice_Detail, so the
						// fare list has exactly one Airfare per price detail, in input order.
						fareQuote.FareList = CreateAirFares(((Price_Air)offer.Item).AirPriceSubGrp.OfType<AirPrice_Detail>().ToArray());
					}

					// Casting to Price rather than Price_Air lets the summary extension be read
					// from any Price item; a null item or a missing extension skips all message
					// parsing.
					var extensionPoint = (offer.Item as Price)?.ExtensionPoint_Summary?.Any;
					if (extensionPoint != null && extensionPoint.Any())
					{
						// Each message is the text of a Text child under the named extension
						// element.
						fareQuote.InformationMessageList = extensionPoint.XmlExtensionPointXElement("InformationMessages")
							.Elements("Text")
							.Select(element => element.Value)
							.ToList();
						fareQuote.WarningMessageList = extensionPoint.XmlExtensionPointXElement("WarningMessages")
							.Elements("Text")
							.Select(element => element.Value)
							.ToList();
						fareQuote.PlatingCarrier = extensionPoint.XmlExtensionPointXElement("PlatingCarrier")?.GetValue();
						// When the value is not "true" or "false" text, AreBrandsAvailable keeps
						// whatever value the new quote started with.
						if (bool.TryParse(extensionPoint.XmlExtensionPointXElement("AreBrandsAvailable").Value, out var areBrandsAvailable))
						{
							fareQuote.AreBrandsAvailable = areBrandsAvailable;
						}
					}

					// Origin N' Destinations
					if (offer.Products != null && offer.Products.Any())
					{
						// Routings is passed so that product segment references can be resolved
						// into full AirSegment objects.
						fareQuote.OriginDestinationList = CreateAirOriginDestinations(offer.Products, response.Routings);
					}

					// Baggage is only mapped when fares exist, because SetBaggageAllowances finds
					// its targets through the fare components' FareInfo keys.
					if (offer.Items?.OfType<TermsAndConditions_Transport>() != null &&
						offer.Items.OfType<TermsAndConditions_Transport>().Any() &&
						fareQuote.Fares != null && fareQuote.Fares.Any())
					{
						var items = offer.Items.OfType<TermsAndConditions_Transport>().ToList();
						SetBaggageAllowances(items, fareQuote.Fares);
					}
					
					converted.Add(fareQuote);
				}
			}

			response.FareQuotes = converted.AsReadOnly();
		}

		/// <summary>
		///   Gets list of Fare out of Fare Air Price Detail 
		/// </summary>
		/// <param name="airPriceDetails">airPriceDetails to be used in creating AirFares</param>
		/// <returns></returns>
		private static List<Airfare> CreateAirFares(AirPrice_Detail[] airPriceDetails)
		{
			// Output order follows input order, so a one-element input gives its fare at index 0,
			// which XElementAirSegmentFareLinks relies on.
			var fareList = new List<Airfare>();
			foreach (var airPriceDetail in airPriceDetails)
			{
				// RequestedPassengerType and PassengerType -> Enums, both are converted from the string typecode detail attributes
				var requestedPassengerType = (PassengerType) 0;
				// Enum.TryParse needs a PassengerType member name (case-sensitive) or a number; an
				// empty code or a failed parse leaves the value 0.
				if (!string.IsNullOrEmpty(airPriceDetail.requestedPTC))
				{
					Enum.TryParse(airPriceDetail.requestedPTC, out requestedPassengerType);
				}
				var passengerType = (PassengerType) 0;
				if (!string.IsNullOrEmpty(airPriceDetail.ptc))
				{
					Enum.TryParse(airPriceDetail.ptc, out passengerType);
				}

				// An unparseable quantity or minor unit becomes 0, for example a missing Base
				// minorUnit gives BaseAmountDecimalPlaces 0.
				int.TryParse(airPriceDetail.quantity, out var numberOfPassengers);

				int.TryParse(airPriceDetail.Amount?.Base?.minorUnit, out var baseAmountDecimalPlaces);
				int.TryParse(airPriceDetail.Amount?.Total?.minorUnit, out var totalAmountDecimalPlaces);

				// Null when Amount, its ExtensionPoint or the EquivalentAmount element is missing;
				// the equivalent fields further down then become null, null and 0.
				var equivalentAmount = airPriceDetail.Amount?.ExtensionPoint?.Any.XmlExtensionPointXElement("EquivalentAmount").XElementAmount();

				// These stay null unless the price detail has a non-empty summary extension.
				string specificPassengerTypeCode = null;
				string fareConstruction = null;
				string platingCarrier = null;

				var extensionPoint_Summary = airPriceDetail.ExtensionPoint_Summary?.Any;
				if (extensionPoint_Summary != null && extensionPoint_Summary.Any())
				{
					specificPassengerTypeCode = extensionPoint_Summary.XmlExtensionPointXElement("SpecificPassengerTypeCode")
						?.GetValue();
					fareConstruction = extensionPoint_Summary.XmlExtensionPointXElement("FareConstruction")?.GetValue();
					platingCarrier = extensionPoint_Summary.XmlExtensionPointXElement("PlatingCarrier")?.GetValue();
				}

				// Missing money values fall back to 0 before the cast to double; for example a
				// Base value of 120.50 gives BaseAmount 120.5, and a missing Total gives
				// TotalAmount 0.
				var fare = new Airfare
				{
					RequestedPassengerType = requestedPassengerType,
					NumberOfPassengers = numberOfPassengers,
					PassengerType = passengerType,
					BaseAmount = (double)(airPriceDetail.Amount?.Base?.Value ?? 0),
					BaseAmountCurrency = airPriceDetail.Amount?.Base?.code,
					BaseAmountDecimalPlaces = baseAmountDecimalPlaces,
					BasePrice = airPriceDetail.Amount?.ExtensionPoint?.Any.XmlExtensionPointXElement("BasePrice").XElementAmount(),
					TotalAmount = (double)(airPriceDetail.Amount?.Total?.Value ?? 0),
					TotalAmountCurrency = airPriceDetail.Amount?.Total?.code,
					TotalAmountDecimalPlaces = totalAmountDecimalPlaces,
					TotalPrice = airPriceDetail.Amount?.ExtensionPoint?.Any.XmlExtensionPointXElement("TotalPrice").XElementAmount(),
					TotalTaxAmountCurrency = airPriceDetail.Amount?.Item?.code,
					TotalTaxAmount = (double)(airPriceDetail.Amount?.Item?.totalTaxes ?? 0),
					
					// Taxes
					Taxes = airPriceDetail.Amount?.ExtensionPoint?.Any.XmlExtensionPointXElement("Taxes").XElementAirTaxes().AsReadOnly(),

					// Equivalent Amounts
					EquivalentAmount = (double?)equivalentAmount?.Value,
					EquivalentAmountCurrency = equivalentAmount?.CurrencyCode,
					EquivalentAmountDecimalPlaces = (equivalentAmount?.DecimalDigits) ?? 0,
					SpecificPassengerTypeCode = specificPassengerTypeCode,
					FareConstruction = fareConstruction,
					PlatingCarrier = platingCarrier
				};

				// FareComponents
				var fareComponents = new List<AirfareComponent>();
				// Builds one AirfareComponent for each FareInfoAir_Detail, in order; other entry
				// types in the subgroup are ignored.
				if (airPriceDetail.FareInfoAirSubGrp != null &&
					airPriceDetail.FareInfoAirSubGrp.OfType<FareInfoAir_Detail>().Any())
				{
					foreach (var otmFareComponent in airPriceDetail.FareInfoAirSubGrp.OfType<FareInfoAir_Detail>())
					{
						var fareRules = new List<string>();
						// These are direct casts, so the subgroup must be null or a
						// FareRuleDescription_Detail. Rules are taken only from the first text
						// paragraph, skipping null text values.
						if (((FareRuleDescription_Detail) otmFareComponent.FareRuleDescriptionSubGrp)?.TextParagraph != null)
						{
							if (((FareRuleDescription_Detail) otmFareComponent.FareRuleDescriptionSubGrp).TextParagraph.Any())
							{
								if (((FareRuleDescription_Detail) otmFareComponent.FareRuleDescriptionSubGrp).TextParagraph[0]
										?.FormattedText != null &&
									((FareRuleDescription_Detail) otmFareComponent.FareRuleDescriptionSubGrp).TextParagraph[0]
									.FormattedText.Length > 0)
								{
									fareRules.AddRange(((FareRuleDescription_Detail) otmFareComponent.FareRuleDescriptionSubGrp)
										.TextParagraph[0].FormattedText
										.Where(text => text.Value != null)
										.Select(text => text.Value));
								}
							}
						}

						// Each location is read from the Origin or Destination summary element,
						// and the component's plain origin or destination code is passed along as
						// well.
						var startLocation = (otmFareComponent.ExtensionPoint_Summary?.Any.XmlExtensionPointXElement("Origin")).XElementIataLocation(otmFareComponent.origin);
						var endLocation = (otmFareComponent.ExtensionPoint_Summary?.Any.XmlExtensionPointXElement("Destination")).XElementIataLocation(otmFareComponent.destination);
						FareInfo fareInfo = null;

						// FareInfo is only built when both locations resolve. Otherwise the
						// component keeps a null FareInfo and can never receive a baggage
						// allowance in SetBaggageAllowances.
						if (startLocation != null && endLocation != null)
						{
							// Without a fare basis code, the shorter constructor is used, which
							// takes no effective date.
							if (string.IsNullOrEmpty(otmFareComponent.fareBasisCode))
							{
								fareInfo = new FareInfo(otmFareComponent.key, passengerType, startLocation, endLocation);
							}
							else
							{
								fareInfo = new FareInfo(otmFareComponent.key, otmFareComponent.fareBasisCode, passengerType,
									startLocation, endLocation, otmFareComponent.effectiveDate);
							}
							fareInfo.FareCategory = otmFareComponent.fareCategoryCode;
							//this might be available through other sources, so filling here
							fareInfo.FareFamily = otmFareComponent.fareFamily;
							// A rule key needs both the type code and the tariff code; the rule
							// code only fills its Value.
							if (!string.IsNullOrEmpty(otmFareComponent.fareTypeCode) && !string.IsNullOrEmpty(otmFareComponent.fareTariffCode))
							{
								fareInfo.FareRuleKey = new FareRuleKey(otmFareComponent.fareTypeCode, otmFareComponent.fareTariffCode)
								{
									Value = otmFareComponent.fareRuleCode
								};
							}
						}

						// The ACH flag is parsed from the airlineName text, so it is true only
						// when that text reads "true" (any case).
						bool.TryParse(otmFareComponent.FilingAirline.airlineName, out var isACHCarrier);

						AirVendor filingAirline = null;
						// Carrier stays null when the filing airline code is empty.
						if (!string.IsNullOrEmpty(otmFareComponent.FilingAirline.Value))
						{
							filingAirline = new AirVendor(otmFareComponent.FilingAirline.Value)
							{
								Name = otmFareComponent.FilingAirline.airlineName,
								IsAchCarrier = isACHCarrier
							};
						}

						var airfareComponent = new AirfareComponent
						{
							FareRules = fareRules,
							StartLocation = startLocation,
							EndLocation = endLocation,
							NetFareQuoted = otmFareComponent.netFareInd,
							Carrier = filingAirline,
							RulesApply = otmFareComponent.promotionalFareInd,
							FareInfo = fareInfo,
							FareBasis = otmFareComponent.fareBasisCode
						};

						fareComponents.Add(airfareComponent);
					}
				}

				// Always set, even to an empty list when the detail has no fare info entries.
				fare.FareComponents = fareComponents.AsReadOnly();

				//extra data
				if (airPriceDetail.ExtensionPoint_Summary?.Any != null && airPriceDetail.ExtensionPoint_Summary.Any.Any())
				{
					// Reads only the first summary node and its first AirFare child element.
					if (airPriceDetail.ExtensionPoint_Summary.Any[0].SelectNodes("AirFare")?.Count > 0)
					{
						var airFare = airPriceDetail.ExtensionPoint_Summary.Any[0].SelectNodes("AirFare")[0];
						if (airFare.SelectNodes("ExtraDataContainer")?.Count > 0
							&& airFare.SelectNodes("ExtraDataContainer")[0].HasChildNodes)
						{
							// The XmlNode is parsed again from OuterXml so that the LINQ to XML
							// reader below can walk it.
							var extraData = System.Xml.Linq.XElement.Parse(airFare.SelectNodes("ExtraDataContainer")[0].OuterXml);
							fare.ExtraDataContainer = XElementExtraDataContainer(extraData);
						}

						// Every child must be an element, because Cast<XmlElement> throws on text
						// or comment nodes. When the Information node is missing or empty, an
						// empty list is set, but only if an AirFare node exists.
						if (airFare.SelectNodes("Information")?.Count > 0
							&& airFare.SelectNodes("Information")[0].HasChildNodes)
						{
							fare.Information = airFare.SelectNodes("Information")[0].ChildNodes.Cast<System.Xml.XmlElement>().Select(element => element.InnerText).ToList()
								.AsReadOnly();
						}
						else
						{
							fare.Information = new List<string>().AsReadOnly();
						}
					}
				}

				if (airPriceDetail.ExtensionPoint_Summary?.Any != null && airPriceDetail.ExtensionPoint_Summary.Any.Any())
				{
					// The fee list is created as soon as a FeeInfos node is found, so a FeeInfos
					// node with no FeeInfo children gives an empty list, not null.
					if (airPriceDetail.ExtensionPoint_Summary.Any[0].SelectNodes("FeeInfos")?.Count > 0)
					{
						var feeInfosNode = airPriceDetail.ExtensionPoint_Summary.Any[0].SelectNodes("FeeInfos")[0];
						fare.FeeInfos = new List<FeeInfo>();

						if (feeInfosNode != null)
						{
							foreach (var feeInfos in feeInfosNode.SelectNodes("FeeInfo"))
							{
								var feeinfoNode = System.Xml.Linq.XElement.Parse(((System.Xml.XmlNode)feeInfos).OuterXml);
								// The Amount attribute holds XML text that is parsed as its own
								// element, so the attribute must be present. For example
								// Amount="<Amount CurrencyCode='EUR' Value='12.50'/>" gives 12.50
								// in EUR.
								var amount = System.Xml.Linq.XElement.Parse(feeinfoNode.Attribute("Amount")?.Value);

								// The invariant culture makes "12.50" parse with a dot whatever
								// the server culture is; an unparseable value becomes 0.
								decimal.TryParse(amount.Attribute("Value")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
									out var amountValue);

								// Besides the amount, the fee takes the CurrencyCode and Key
								// attributes of the FeeInfo element itself.
								var feeInfo = new FeeInfo(new Amount(amount.Attribute("CurrencyCode")?.Value, amountValue),
									feeinfoNode.Attribute("CurrencyCode")?.Value , feeinfoNode.Attribute("Key")?.Value);

								fare.FeeInfos.Add(feeInfo);
							}
						}
					}
				}
				fareList.Add(fare);
			}

			return fareList;
		}
		
		/// <summary>
		///   Gets list o FareOriginDestinations out of Products
		/// </summary>
		/// <param name="OTMProductsList">List of Products</param>
		/// <param name="routings">Routings from OTMResponse</param>
		/// <returns>Returns list of Origin Destinations</returns>
		private static List<AirOriginDestination> CreateAirOriginDestinations(Products[] OTMProductsList, IReadOnlyCollection<List<AirSegment>> routings)
		{
			var originDestinationList = new List<AirOriginDestination>();
			// Legs are numbered 1, 2, 3 in Products order, for example outbound 1 and return 2;
			// the counter goes up even for products that have no transport items.
			var lowCostId = 1;
			if (OTMProductsList != null)
			{
				foreach (var OTMProducts in OTMProductsList)
				{
					var airOriginDestination = new AirOriginDestination(lowCostId++);
					var solutionList = new List<AirOriginDestinationSolution>();

					if (OTMProducts.Items != null && OTMProducts.Items.OfType<Product_Transport>().Any())
					{
						foreach (var transport in OTMProducts.Items.OfType<Product_Transport>())
						{
							var airOriginDestinationSolution = new AirOriginDestinationSolution();

							var segmentList = new List<AirSegment>();
							// Each segment reference is resolved from the shared routings; the
							// same AirSegment may come back for references in other offers.
							foreach (var segment_id in transport.Items1)
							{
								var airSegment = OTMSegmentsLowCostFareSegmentsAdapter.GetAirSegmentFromRoutings(routings, segment_id, false);

								// The cabin class is matched by segmentRef. When no cabin class
								// matches, BookingClass is set to null and ClassOfService to
								// Unknown, because CabinClassClassOfService maps null to Unknown.
								var cabinClass = transport.CabinClass.FirstOrDefault(x => x.segmentRef == segment_id.@ref);
								airSegment.BookingClass = cabinClass?.classOfService;
								airSegment.ClassOfService = CabinClassClassOfService(cabinClass?.Value);

								// Only references that are Segment objects carry a summary
								// extension, so only those get a fare basis and fare links.
								var extensionPoint_Summary = (segment_id as Segment)?.ExtensionPoint_Summary?.Any;
								if (extensionPoint_Summary != null && extensionPoint_Summary.Any())
								{
									airSegment.FareBasis = extensionPoint_Summary.XmlExtensionPointXElement("FareBasis")?.GetValue();
									airSegment.FareLinkList = XElementAirSegmentFareLinks(extensionPoint_Summary.XmlExtensionPointXElement("FareLinks"));
								}
								segmentList.Add(airSegment);
							}

							airOriginDestinationSolution.SegmentList = segmentList;
							solutionList.Add(airOriginDestinationSolution);
						}
					}

					airOriginDestination.SolutionList = solutionList;
					originDestinationList.Add(airOriginDestination);
				}
			}
			return originDestinationList;
		}

		private static List<AirSegmentFareLink> XElementAirSegmentFareLinks(System.Xml.Linq.XElement xFareLinks)
		{
			// Builds one fare link per AirSegmentFareLink child, in document order.
			var fareLinks = new List<AirSegmentFareLink>();

			foreach (var xFareLink in xFareLinks.Elements("AirSegmentFareLink"))
			{
				var fareLink = new AirSegmentFareLink()
				{
					BookingClass = xFareLink.Attribute("BookingClass")?.Value,
					FareBasis = xFareLink.Attribute("FareBasis")?.Value,
					TicketDesignator = xFareLink.Attribute("TicketDesignator")?.Value,
					BaggageAllowance = xFareLink.Attribute("BaggageAllowance")?.Value
				};

				// AirFares
				var xfare = xFareLink.Elements().FirstOrDefault(x => x.Name.LocalName == "AirPriceDetail");
				if (xfare != null)
				{
					// The price detail is matched by local name, ignoring any namespace. It is
					// deserialized and sent through CreateAirFares as a one-element array, and
					// index 0 is that detail's fare.
					var priceDetails = new[] { xfare.DeSerialize<AirPrice_Detail>() };
					fareLink.Fare = CreateAirFares(priceDetails)[0];
				}

				// FareInfo
				var xFareInfo = xFareLink.Element("FareInfo");
				// FareInfo is only parsed when the element has both attributes and child elements;
				// otherwise the link's FareInfo stays unset.
				if (xFareInfo != null && xFareInfo.HasAttributes && xFareInfo.HasElements)
				{
					fareLink.FareInfo = XElementFareInfo(xFareInfo);
				}

				fareLinks.Add(fareLink);
			}

			return fareLinks;
		}

		/// <summary>
		/// Builds a FareInfo with its rule key and baggage allowance, and returns null unless
		/// origin, destination and Key are all present.
		/// </summary>
		private static FareInfo XElementFareInfo(System.Xml.Linq.XElement xFareInfo)
		{
			// FareRuleKey
			FareRuleKey fareRuleKey = null;
			var xFareRuleKey = xFareInfo.Element("FareRuleKey");
			// Both FareInfoReference and ProviderCode must be non-empty; they fill the same two
			// constructor slots that fare type and tariff codes fill in CreateAirFares.
			if (xFareRuleKey != null && xFareRuleKey.HasAttributes)
			{
				var fareInfoReference = xFareRuleKey.Attribute("FareInfoReference")?.Value;
				var providerCode = xFareRuleKey.Attribute("ProviderCode")?.Value;
				if (!string.IsNullOrEmpty(fareInfoReference) && !string.IsNullOrEmpty(providerCode))
				{
					fareRuleKey = new FareRuleKey(fareInfoReference, providerCode)
					{
						Value = xFareRuleKey.Attribute("Value")?.Value
					};
				}
			}

			// BaggageAllowance
			var xBaggageAllowance = xFareInfo.Element("BaggageAllowance");

			int? numberOfPieces = null;
			Weight maxWeight = null;
			if (xBaggageAllowance != null && xBaggageAllowance.HasAttributes)
			{
				// Unlike SetBaggageAllowances, which stores 0, an unparseable piece count stays
				// null here.
				if (int.TryParse(xBaggageAllowance.Attribute("NumberOfPieces")?.Value, out var pieces))
				{
					numberOfPieces = pieces;
				}

				if (xBaggageAllowance.Attribute("MaxWeight") != null)
				{
					// For example MaxWeight="23" with MaxWeightUnit="Kilograms" gives Weight(23,
					// Kilograms). A failed parse gives 0 for the value and the enum's 0 member for
					// the unit.
					float.TryParse(xBaggageAllowance.Attribute("MaxWeight").Value, NumberStyles.Number, CultureInfo.InvariantCulture,
						out var maxWeightValue);
					Enum.TryParse(xBaggageAllowance.Attribute("MaxWeightUnit")?.Value, out WeightUnitType weightUnit);

					maxWeight = new Weight(maxWeightValue, weightUnit);
				}
			}

			// The allowance object is always created, even when both values are null, and is
			// attached only if a FareInfo is built.
			var baggageAllowance = new Fenvato.TravelData.Domain.Air.BaggageAllowance(
				new BaggageAllowanceInfo())
			{
				NumberOfPieces = numberOfPieces,
				MaxWeight = maxWeight
			};

			// FareInfo
			var key = xFareInfo.Attribute("Key")?.Value;
			var origin = xFareInfo.Element("Origin").XElementIataLocation(null);
			var destination = xFareInfo.Element("Destination").XElementIataLocation(null);

			FareInfo fareInfo = null;
			if (origin != null && destination != null && !string.IsNullOrEmpty(key))
			{
				Enum.TryParse(xFareInfo.Attribute("PassengerType")?.Value, out PassengerType passengerType);
				// A missing or unparseable effective date becomes DateTime.MinValue, so the full
				// constructor can always be used.
				if (!DateTime.TryParse(xFareInfo.Attribute("EffectiveDate")?.Value, CultureInfo.InvariantCulture, DateTimeStyles.None,
					out var effectiveDate))
				{
					effectiveDate = DateTime.MinValue;
				}

				fareInfo = new FareInfo(
					key, xFareInfo.Attribute("FareBasisCode")?.Value, passengerType,
					origin, destination, effectiveDate)
				{
					FareCategory = xFareInfo.Attribute("FareCategory")?.Value,
					FareFamily = xFareInfo.Attribute("FareFamily")?.Value,
					FareRuleKey = fareRuleKey,
					BaggageAllowance = baggageAllowance
				};
			}
			return fareInfo;
		}

		/// <summary>
		/// FamilyId, when present, must be GUID text, because new Guid throws a FormatException on
		/// any other value.
		/// </summary>
		private static ExtraDataContainer XElementExtraDataContainer(System.Xml.Linq.XElement xExtraDataContainer)
		{
			bool.TryParse(xExtraDataContainer.Attribute("DateOfBirthMandatoryForAllPassengers")?.Value, out var dateOfBirthMandatoryForAllPassengers);

			Enum.TryParse(xExtraDataContainer.Attribute("Origin")?.Value, out DataOrigin origin);

			var extraDataContainer = new ExtraDataContainer
			{
				DateOfBirthMandatoryForAllPassengers = dateOfBirthMandatoryForAllPassengers,
				Origin = origin,
				Flexibility = xExtraDataContainer.Attribute("Flexibility")?.Value,
				OriginalFlexibility = xExtraDataContainer.Attribute("OriginalFlexibility")?.Value,
				SessionData = xExtraDataContainer.Attribute("SessionData")?.Value,
				FamilyId = string.IsNullOrEmpty(xExtraDataContainer.Attribute("FamilyId")?.Value)
					? Guid.Empty
					: new Guid(xExtraDataContainer.Attribute("FamilyId").Value)
			};
			bool.TryParse(xExtraDataContainer.Attribute("IsRail")?.Value, out var isRail);

			// The container is swapped for a rail one before markup, tokens and remarks are set,
			// because those are written to whatever object extraDataContainer refers to at that
			// point.
			if (isRail)
			{
				extraDataContainer = new RailExtraDataContainer
				{
					DateOfBirthMandatoryForAllPassengers = extraDataContainer.DateOfBirthMandatoryForAllPassengers,
					Origin = extraDataContainer.Origin,
					Flexibility = extraDataContainer.Flexibility,
					OriginalFlexibility = extraDataContainer.OriginalFlexibility,
					SessionData = extraDataContainer.SessionData
				};
			}

			// Markup
			var xMarkup = xExtraDataContainer.Element("Markup");
			// Markup is read only when the element has attributes. Each number is parsed with the
			// invariant culture and becomes 0 when missing or unparseable.
			if (xMarkup != null && xMarkup.HasAttributes)
			{
				int.TryParse(xMarkup.Attribute("RuleId")?.Value, out var ruleId);

				double.TryParse(xMarkup.Attribute("MarkupFare")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var markupFare);
				double.TryParse(xMarkup.Attribute("TotalMarkup")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
					out var totalMarkup);
				double.TryParse(xMarkup.Attribute("TotalAmount")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
					out var totalAmount);
				double.TryParse(xMarkup.Attribute("TotalAmountNoTaxes")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
					out var totalAmountNoTaxes);
				int.TryParse(xMarkup.Attribute("TotDecPor")?.Value, out var totDecPor);

				var markupTaxes = new List<MarkupTax>();
				// Each MarkupTax child gives one tax entry; a missing MarkupTaxDataAry leaves the
				// list empty but not null.
				if (xMarkup.Element("MarkupTaxDataAry") != null && xMarkup.Element("MarkupTaxDataAry").HasElements)
				{
					foreach (var xMarkupTax in xMarkup.Element("MarkupTaxDataAry").Elements("MarkupTax"))
					{
						double.TryParse(xMarkupTax.Attribute("Amt")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture,
							out var amount);

						var markupTax = new MarkupTax
						{
							TaxCode = xMarkupTax.Attribute("TaxCode")?.Value,
							Amt = amount
						};
						markupTaxes.Add(markupTax);
					}
				}

				extraDataContainer.Markup = new Markup
				{
					RuleId = ruleId,
					RuleDescription = xMarkup.Attribute("RuleDescription")?.Value,
					MarkupFare = markupFare,
					TotalMarkup = totalMarkup,
					TotalAmount = totalAmount,
					TotalAmountNoTaxes = totalAmountNoTaxes,
					TotDecPor = totDecPor,
					InfoMessage = xMarkup.Attribute("InfoMessage")?.Value,
					MarkupTaxDataAry = markupTaxes
				};
			}

			var xTokenAry = xExtraDataContainer.Element("TokenAry");
			// The ModifyMods attribute holds XML text, which is parsed into an element; it stays
			// null when the attribute is empty or missing.
			if (xTokenAry != null && xTokenAry.HasAttributes)
			{
				extraDataContainer.TokenAry = new TokenAry
				{
					ServiceKey = xTokenAry.Attribute("ServiceKey")?.Value,
					ModifyMods = string.IsNullOrEmpty(xTokenAry.Attribute("ModifyMods")?.Value) ? (System.Xml.Linq.XElement) null : System.Xml.Linq.XElement.Parse(xTokenAry.Attribute("ModifyMods").Value),
					ContextSharingSessionId = xTokenAry.Attribute("ContextSharingSessionId")?.Value,
					LanguageID = xTokenAry.Attribute("LanguageID")?.Value,
					ContextSharingToken = xTokenAry.Attribute("ContextSharingToken")?.Value,
					AuthorizationToken = xTokenAry.Attribute("AuthorizationToken")?.Value,
					LowCostProvider = xTokenAry.Attribute("LowCostProvider")?.Value,
					FulfillmentType = xTokenAry.Attribute("FulfillmentType")?.Value,
					SessionData = xTokenAry.Attribute("SessionData")?.Value,
					LowCostTokens = XElementLowCostProviderTokens(xTokenAry),
					OnewayTokens = XElementLowCostSegmentTokens(xTokenAry, "OnewayTokens"),
					ReturnTokens = XElementLowCostSegmentTokens(xTokenAry, "ReturnTokens")
				};
			}

			// Remark
			var xFareRemarkAry = xExtraDataContainer.Element("FareRemarkAry");
			// All RailFareRemark entries are added before all FareRemark entries, whatever their
			// order in the document.
			if (xFareRemarkAry != null && xFareRemarkAry.HasElements)
			{
				extraDataContainer.FareRemarkAry = new List<FareRemark>();

				foreach (var xRailFareRemark in xFareRemarkAry.Elements("RailFareRemark"))
				{
					var railFareRemark = xRailFareRemark.DeSerialize<RailFareRemark>();

					// An empty URL collection is turned into null, so only collections with
					// entries remain.
					if (railFareRemark.URLAry != null && !railFareRemark.URLAry.Any())
					{
						railFareRemark.URLAry = null;
					}
					extraDataContainer.FareRemarkAry.Add(railFareRemark);
				}

				foreach (var xFareRemark in xFareRemarkAry.Elements("FareRemark"))
				{
					var fareRemark = xFareRemark.DeSerialize<FareRemark>();

					// An empty text collection is turned into null, the same way as the URL
					// collections.
					if (fareRemark.TextAry != null && !fareRemark.TextAry.Any())
					{
						fareRemark.TextAry = null;
					}

					if (fareRemark.URLAry != null && !fareRemark.URLAry.Any())
					{
						fareRemark.URLAry = null;
					}
					extraDataContainer.FareRemarkAry.Add(fareRemark);
				}
			}

			return extraDataContainer;
		}

		/// <summary>
		/// Returns name/value pairs from LowCostTokens, or an empty list when the token element or
		/// its children are missing.
		/// </summary>
		private static List<LowCostProviderToken> XElementLowCostProviderTokens(System.Xml.Linq.XElement xTokenAry)
		{
			var lowCostProviderTokens = new List<LowCostProviderToken>();
			if (xTokenAry != null)
			{
				var xLowCostTokens = xTokenAry.Element("LowCostTokens");
				if (xLowCostTokens != null && xLowCostTokens.HasElements)
				{
					lowCostProviderTokens.AddRange(xLowCostTokens.Elements("LowCostProviderToken").Select(xLowCostToken => new LowCostProviderToken
					{
						LccTokenName = xLowCostToken.Attribute("LccTokenName")?.Value,
						LccTokenValue = xLowCostToken.Attribute("LccTokenValue")?.Value
					}));
				}
			}

			return lowCostProviderTokens;
		}

		/// <summary>
		/// Reads the child named by the caller ("OnewayTokens" or "ReturnTokens"). An unparseable
		/// flight number becomes 0, and a missing child gives an empty list.
		/// </summary>
		private static List<LowCostSegmentTokens> XElementLowCostSegmentTokens(System.Xml.Linq.XElement xTokenAry, string name)
		{
			var lowCostSegmentTokenses = new List<LowCostSegmentTokens>();

			var xOnewayTokens = xTokenAry.Element(name);
			if (xOnewayTokens != null && xOnewayTokens.HasElements)
			{
				foreach (var xLowCostSegmentToken in xOnewayTokens.Elements("LowCostSegmentToken"))
				{
					int.TryParse(xLowCostSegmentToken.Attribute("Flightnumber")?.Value, out var flightNumber);

					var lowCostSegmentTokens = new LowCostSegmentTokens
					{
						Flightnumber = flightNumber,
						LccTokenValue = xLowCostSegmentToken.Attribute("LccTokenValue")?.Value
					};
					lowCostSegmentTokenses.Add(lowCostSegmentTokens);
				}
			}

			return lowCostSegmentTokenses;
		}

		/// <summary>
		/// Every baggage allowance that has a FareInfoKey is written to every fare component,
		/// across all fares, whose FareInfo.Key equals that key. When two allowances share a key,
		/// the later one overwrites the earlier one.
		/// </summary>
		private static void SetBaggageAllowances(IReadOnlyCollection<TermsAndConditions_Transport> items,
			IReadOnlyCollection<Airfare> fares)
		{
			if (items.Any(x => x.BaggageAllowance != null && x.BaggageAllowance.Any()))
			{
				foreach (var baggageAllowance in items.SelectMany(x => x.BaggageAllowance))
				{
					var fareInfoKey = baggageAllowance.ExtensionPoint?.Any.XmlExtensionPointXElement("FareInfoKey").Value;
					if (!string.IsNullOrEmpty(fareInfoKey))
					{
						// This check only skips the loop when no component matches; components
						// with a null FareInfo never match.
						if (fares.Any(f => f.FareComponents.Any(fc => fc.FareInfo?.Key == fareInfoKey)))
						{
							foreach (var fareComponents in fares.SelectMany(f => f.FareComponents).Where(fc =>
								fc.FareInfo?.Key == fareInfoKey))
							{

								// An unparseable maxPieces gives 0 pieces. For example maxPieces
								// "2", weightLimit 23 and unit Kg give 2 pieces and 23 kilograms.
								int.TryParse(baggageAllowance.maxPieces, out var piece);

								// The unit maps Kg to Kilograms and any other specified unit to
								// Pounds; when no unit is specified, it becomes Unknown.
								fareComponents.FareInfo.BaggageAllowance = new Fenvato.TravelData.Domain.Air.BaggageAllowance(
									new BaggageAllowanceInfo())
								{
									NumberOfPieces = piece,
									MaxWeight = new Weight((float)baggageAllowance.weightLimit,
										baggageAllowance.unitOfWeightSpecified
											? baggageAllowance.unitOfWeight == UnitOfWeight.Kg
												? WeightUnitType.Kilograms
												: WeightUnitType.Pounds
											: WeightUnitType.Unknown)
								};
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Cockpit, PremiumBusiness and All have explicit mappings. Every other cabin maps to the
		/// ClassOfService member with the same name, and becomes Unknown when no such member exists
		/// or the input is null.
		/// </summary>
		private static ClassOfService CabinClassClassOfService(CabinAir_Enum? cabinClass)
		{
			ClassOfService serviceClass;
			if (cabinClass.HasValue)
			{
				switch (cabinClass)
				{
					case CabinAir_Enum.Cockpit:
						serviceClass = ClassOfService.Unknown;
						break;
					case CabinAir_Enum.PremiumBusiness:
						serviceClass = ClassOfService.Premium;
						break;
					case CabinAir_Enum.All:
						serviceClass = ClassOfService.Mixed;
						break;
					default:
						// ToString gives the member name, so a cabin such as Economy maps only if
						// ClassOfService also has a member named Economy.
						if (!Enum.TryParse(cabinClass.ToString(), out serviceClass))
						{
							serviceClass = ClassOfService.Unknown;
						}

						break;
				}
			}
			else
			{
				serviceClass = ClassOfService.Unknown;
			}

			return serviceClass;
		}
	}
}
