/*
 * Converts a LowCostFareSearch into an OTM OffersSearchQuery. PerformConversion first builds the
 * query with passenger criteria, pseudo city and a top-level extension. It then attaches air
 * search modifiers and pricing modifiers built from the same request. Next it lets the
 * point-of-sale and routing adapters fill the query through a ref parameter. Request values with
 * no typed OTM field go in as child elements of a wrapper element named "Any", which is turned
 * into an XmlElement and put in an ExtensionPoint. The caller's additionalModifiers are added
 * last, into the second slot of the top-level extension array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Search;
using Code = Fenvato.TravelData.Domain.Common.Code;
using Person = Fenvato.TravelData.Person;
using TicketType = Fenvato.TravelData.Domain.Enumerations.TicketType;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request
{
    public class LowCostFareSearchOTMOffersSearchQueryAdapter
    {
        /// <summary>
        /// The request must not be null, and its Passengers must not be null either, because both
        /// are read without checks. CreateOTMOffersSearchQuery must run first, since
        /// AddAditionalModifiers relies on the extension array it creates.
        /// </summary>
        public static OffersSearchQuery PerformConversion(LowCostFareSearch request, XmlElement additionalModifiers)
        {
            OffersSearchQuery result = CreateOTMOffersSearchQuery(request);

            result.SearchModifiersAirSubGrp = CreateOTMSearchModifiersAir(request);
            result.PricingModifiersAirSubGrp = CreateOTMPricingModifiersAir(request);

            // The two adapters write into result through ref. When PointOfSales or Routing is
            // null, the matching adapter is skipped and the query is left without that data.
            if (null != request.PointOfSales)
            {
                LowCostFarePointOfSalesOTMAccountsAdapter.PerformConversion(request.PointOfSales, ref result);
            }

            if (null != request.Routing)
            {
                LowCostFareAirAvailabilitySearchsOTMSearchCriteriaSegmentsAdapter.PerformConversion(request.Routing, ref result);
            }

            // This runs last. At this point the top-level Any array holds the single element built
            // in CreateOTMOffersSearchQuery, so it ends up as [that element, additionalModifiers].
            AddAditionalModifiers(additionalModifiers, ref result);
            return result;
        }
        private static OffersSearchQuery CreateOTMOffersSearchQuery(LowCostFareSearch request)
        {
            // CreateOTMPassengerCriterias loops over Passengers with no null check, so a null
            // collection throws here before PersonsXElement's own null check is reached.
            PassengerCriteria[] passengerCriterias = CreateOTMPassengerCriterias(request.Passengers).ToArray();
            PseudoCityInfo pseudoCityInfo = new PseudoCityInfo { Value = request.PseudoCityCode };

            // Passing null content to XElement adds no content, so each unset request value
            // becomes an empty element such as <ChannelId /> rather than being omitted.
            XElement any = new XElement("Any");
            any.Add(new XElement("ChannelId", request.ChannelId));
            any.Add(new XElement("CheckOBFees", request.CheckOBFees));
            any.Add(new XElement("NsccId", request.NsccId));
            any.Add(new XElement("PlatingCarrier", request.PlatingCarrier));
            any.Add(new XElement("SearchType", request.SearchType));
            any.Add(new XElement("SolutionResults", request.SolutionResults));

            // The Passengers element is always appended, and it is empty when there are no
            // passengers.
            any.Add(PersonsXElement(request.Passengers));

            return new OffersSearchQuery
            {
                PassengerCriteria = passengerCriterias,
                PseudoCityInfo = pseudoCityInfo,
                ExtensionPoint = new ExtensionPoint
                {
                    Any = new[] { any.GetXmlElement() }
                }
            };
        }

        /// <summary>
        /// Each Person produces one criteria entry. For example, Age 5 and NumberOfPassengers 2
        /// give age "5" and number "2". A null Age leaves age null, and Value is the string form of
        /// PassengerType.
        /// </summary>
        private static IEnumerable<PassengerCriteria> CreateOTMPassengerCriterias(IReadOnlyCollection<Person> passengers)
        {
            Collection<PassengerCriteria> result = new Collection<PassengerCriteria>();
            foreach (Person person in passengers)
            {
                var passengerCriteria = new PassengerCriteria
                {
                    age = person.Age?.ToString(),
                    number = person.NumberOfPassengers.ToString(),
                    Value = person.PassengerType.ToString()
                };
                result.Add(passengerCriteria);
            }

            return result;
        }
        /// <summary>
        /// SetAttributeValue with a null value adds no attribute, so a person with no Age gets a
        /// Person element without an Age attribute. A null or empty collection yields an empty
        /// &lt;Passengers/&gt;.
        /// </summary>
        private static XElement PersonsXElement(IReadOnlyCollection<Person> passengers)
        {
            XElement personsXElement = new XElement("Passengers");

            if (passengers != null && passengers.Any())
            {
                foreach (Person person in passengers)
                {
                    XElement personInformation = new XElement("Person");
                    personInformation.SetAttributeValue("Age", person.Age);
                    personInformation.SetAttributeValue("PassengerType", person.PassengerType);
                    personInformation.SetAttributeValue("AddAccompanyingAdult", person.AddAccompanyingAdult);

                    personsXElement.Add(personInformation);
                }
            }
            return personsXElement;
        }
        
        /// <summary>
        /// The general sub-group carries the typed search options. The extension's Any element
        /// carries the flags and codes that have no typed OTM field.
        /// </summary>
        private static SearchModifiersAir CreateOTMSearchModifiersAir(LowCostFareSearch request)
        {
            GeneralSearchModifiersAir_Detail generalSearchModifiersAir_DetailForSearchModifiersAir = CreateOTMGeneralSearchModifiersAir_DetailForSearchModifiersAir(request);

		    XElement any = new XElement("Any");
            any.Add(new XElement("AllowOnlyMatchingAirports", request.AllowOnlyMatchingAirports));
            any.Add(new XElement("FareBasis", request.FareBasis));
            any.Add(new XElement("Gds", request.Gds));
            any.Add(new XElement("IgnoreSeatAvailability", request.IgnoreSeatAvailability));
            any.Add(new XElement("OrderByKey", request.OrderByKey));
            any.Add(new XElement("ProviderCode", request.ProviderCode));
            any.Add(new XElement("ReturnSponsoredFlight", request.ReturnSponsoredFlight));
            any.Add(new XElement("SearchAirportOnly", request.SearchAirportOnly));

            return new SearchModifiersAir
            {
                GeneralSearchModifiersAirSubGrp = generalSearchModifiersAir_DetailForSearchModifiersAir,
                ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new[] {any.GetXmlElement() }
                }
            };
        }
	    /// <summary>
	    /// prohibitMultiAirportConnectionIndSpecified is set to true here, so the indicator is
	    /// emitted even when RestrictMultipleAirportConnections is false.
	    /// </summary>
	    private static GeneralSearchModifiersAir_Detail CreateOTMGeneralSearchModifiersAir_DetailForSearchModifiersAir(LowCostFareSearch request)
	    {
	        var flightTypeSubGrp = new FlightType_Detail
	        {
		        prohibitMultiAirportConnectionInd = request.RestrictMultipleAirportConnections,
                prohibitMultiAirportConnectionIndSpecified = true
	        };

	        // PreferredClassOfServicePerSector is enumerated directly, so it must not be null. The
	        // overall PreferredClassOfService goes separately into this sub-group's extension
	        // below.
	        List<CabinPreference> cabinPreference = CreateOTMCabinPreferences(request.PreferredClassOfServicePerSector);

            XElement swcOnlyXElement = new XElement("Any");
            swcOnlyXElement.Add(new XElement("PreferredClassOfService", request.PreferredClassOfService));

            return new GeneralSearchModifiersAir_Detail
	        {
		        CabinPreference = cabinPreference.ToArray(),
		        FlightTypeSubGrp = flightTypeSubGrp,
		        maxJourneyTime = request.MaxJourneyTime,
		        maxConnectionTime = request.RestrictConnectionTime.ToString(),
		        maxOvernightConnectionTime = request.RestrictOvernightConnectionTime.ToString(),
                ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new[] { swcOnlyXElement.GetXmlElement() }
                }
            };
	    }

        /// <summary>
        /// Each dictionary entry becomes one CabinPreference whose only content is an extension
        /// holding Key and Value. For example, an entry with key 1 gives
        /// &lt;Any&gt;&lt;Key&gt;1&lt;/Key&gt;&lt;Value&gt;…&lt;/Value&gt;&lt;/Any&gt;. An empty
        /// dictionary gives an empty list, and entries keep the dictionary's enumeration order.
        /// </summary>
        private static List<CabinPreference> CreateOTMCabinPreferences(Dictionary<int, ClassOfService> dictionary)
        {
            List<CabinPreference> result = new List<CabinPreference>();
            foreach (var value in dictionary)
            {
                XElement swcOnlyXElement = new XElement("Any");
                swcOnlyXElement.Add(new XElement("Key", value.Key));
                swcOnlyXElement.Add(new XElement("Value", value.Value));

                var cabinPreference = new CabinPreference
                {
                    ExtensionPoint = new ExtensionPoint
                    {
                        Any = new[] { swcOnlyXElement.GetXmlElement() }
                    }
                };

                result.Add(cabinPreference);
            }
            return result;
        }
	    
        /// <summary>
        /// The three sub-groups are built independently from the same request, so their order has
        /// no effect on the result.
        /// </summary>
        private static PricingModifiersAir CreateOTMPricingModifiersAir(LowCostFareSearch request)
        {
            FareModifiers_Detail fareModifiersSubGrp = CreateOTMFareModifiers_Detail(request);
            FareSelection_Detail fareSelectionSubGrp = CreateOTMFareSelection_Detail(request);
            TicketingInfo_Detail ticketingInfoSubGrp = CreateOTMTicketingInfo_Detail(request);

            return new PricingModifiersAir
            {
                FareModifiersSubGrp = fareModifiersSubGrp,
                FareSelectionSubGrp = fareSelectionSubGrp,
                TicketingInfoSubGrp = ticketingInfoSubGrp
            };
        }

        /// <summary>
        /// Promotion stays null unless DirectPaymentCarrierPromotionalCode is set.
        /// promotions?.ToArray() therefore yields null rather than an empty array when there is no
        /// code.
        /// </summary>
        private static FareModifiers_Detail CreateOTMFareModifiers_Detail(AirfareSearchCriteria request)
        {
            ExemptTaxes exemptTaxes = CreateOTMExemptTaxes(request);
            List<Promotion> promotions = null;
            if (request.DirectPaymentCarrierPromotionalCode != null)
            {
                promotions = CreateOTMPromotions(request.DirectPaymentCarrierPromotionalCode);
            }

            XElement swcOnlyXElement = new XElement("Any");
            swcOnlyXElement.Add(new XElement("DirectPaymentCarrierCode", request.DirectPaymentCarrierCode));
            swcOnlyXElement.Add(new XElement("DirectPaymentCarrierFareAccountCode", request.DirectPaymentCarrierFareAccountCode));
            swcOnlyXElement.Add(new XElement("ManualFareAdjustmentFareType", request.ManualFareAdjustmentFareType));
            swcOnlyXElement.Add(new XElement("PrivateFareAccountCode", request.PrivateFareAccountCode));
            swcOnlyXElement.Add(new XElement("PrivateFareContractCode", request.PrivateFareContractCode));
            swcOnlyXElement.Add(new XElement("PrivateFarePcc", request.PrivateFarePcc));

            return new FareModifiers_Detail
            {
                ExemptTaxes = exemptTaxes,
                Promotion = promotions?.ToArray(),
                ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new[] { swcOnlyXElement.GetXmlElement() }
                }
            };
        }	

        /// <summary>
        /// allTaxesIndSpecified is always true, so the indicator is written even when
        /// ExemptAllTaxes is false. ExemptTaxCodes and ExemptTaxCountryCodes are copied with
        /// ToArray, so neither may be null.
        /// </summary>
        private static ExemptTaxes CreateOTMExemptTaxes(AirfareSearchCriteria request)
        {
            return new ExemptTaxes
            {
                allTaxesInd = request.ExemptAllTaxes,
                allTaxesIndSpecified = true,
                TaxCategory = request.ExemptTaxCodes.ToArray(),
                countryCodes = request.ExemptTaxCountryCodes.ToArray()
            };
        }

        /// <summary>
        /// The list always holds exactly one Promotion, copying the code's Value, ProviderCode and
        /// SupplierCode.
        /// </summary>
        private static List<Promotion> CreateOTMPromotions(Code promotionalCode)
        {
            return new List<Promotion>
            {
                new Promotion
                {
                    code = promotionalCode.Value,
                    providerCode = promotionalCode.ProviderCode,
                    supplierCode = promotionalCode.SupplierCode
                }
            };
        }

	    /// <summary>
	    /// All three prohibit indicators are marked as specified, so each is sent explicitly even
	    /// when the request's flag is false.
	    /// </summary>
	    private static FareSelection_Detail CreateOTMFareSelection_Detail(AirfareSearchCriteria request)
        {
            var swcOnlyXElement = new XElement("Any");
            swcOnlyXElement.Add(new XElement("AgencyAllowsPrivateFares", request.AgencyAllowsPrivateFares));
            swcOnlyXElement.Add(new XElement("AllowedFarePenaltyPercentage", request.AllowedFarePenaltyPercentage));

	        return new FareSelection_Detail
	        {
		        prohibitAdvancePurchaseFaresInd = request.DisallowAdvancePurchaseRestrictions,
                prohibitAdvancePurchaseFaresIndSpecified = true,
                prohibitMaxStayFaresInd = request.DisallowMaximumStayRestrictions,
                prohibitMaxStayFaresIndSpecified = true,
                prohibitMinStayFaresInd = request.DisallowMinimumStayRestrictions,
                prohibitMinStayFaresIndSpecified = true,
                ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new[] { swcOnlyXElement.GetXmlElement() }
                }
            };
	    }

        /// <summary>
        /// currencyType and filedCurrency come out null when Currency or FiledCurrency is null.
        /// FiledCurrency is also written whole into the extension element, alongside its code in
        /// the typed field.
        /// </summary>
        private static TicketingInfo_Detail CreateOTMTicketingInfo_Detail(LowCostFareSearch request)
	    {
            var swcOnlyXElement = new XElement("Any");
            swcOnlyXElement.Add(new XElement("TicketAgency", request.TicketAgency));
            swcOnlyXElement.Add(new XElement("FiledCurrency", request.FiledCurrency));

	        return new TicketingInfo_Detail
	        {
		        countryOfSales = request.CountryOfSale,
                countryOfTicketing = request.CountryOfTicketing,
                currencyType = request.Currency?.Code,
                filedCurrency = request.FiledCurrency?.Code,
                eTicketability = TicketTypeEticketability(request.TicketType),
                eTicketabilitySpecified = true,
                ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new[] { swcOnlyXElement.GetXmlElement() }
                }
            };
	    }

        /// <summary>
        /// Maps the four known ticket types onto OTM e-ticketability. Any other value throws
        /// ArgumentOutOfRangeException, which propagates out of PerformConversion and aborts the
        /// whole conversion.
        /// </summary>
        private static Eticketability_Enum TicketTypeEticketability(TicketType ticketType)
        {
            switch (ticketType)
            {
                case TicketType.Electronic:
                    return Eticketability_Enum.Yes;
                case TicketType.None:
                    return Eticketability_Enum.No;
                case TicketType.Ticketless:
                    return Eticketability_Enum.Ticketless;
                case TicketType.Required:
                    return Eticketability_Enum.Required;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ticketType), ticketType, null);
            }
        }
    
        /// <summary>
        /// Ensures index 1 of the top-level extension array holds additionalModifiers, which may
        /// itself be null. A missing array becomes a two-slot array with null in slot 0 and then
        /// takes the first branch below. A longer array has only index 1 overwritten. A one-element
        /// array such as [E] becomes [E, additionalModifiers]. An empty array becomes [null,
        /// additionalModifiers].
        /// </summary>
        private static void AddAditionalModifiers(XmlElement additionalModifiers, ref OffersSearchQuery offersSearchQuery)
        {
            if (offersSearchQuery.ExtensionPoint?.Any == null)
            {
                offersSearchQuery.ExtensionPoint = new ExtensionPoint() { Any = new XmlElement[2] };
            }

            if (offersSearchQuery.ExtensionPoint.Any.Length > 1)
            {
                offersSearchQuery.ExtensionPoint.Any[1] = additionalModifiers;
            }
            else if (offersSearchQuery.ExtensionPoint.Any.Length == 1)
            {
                offersSearchQuery.ExtensionPoint.Any = new XmlElement[] { offersSearchQuery.ExtensionPoint.Any[0], additionalModifiers };
            }
            else
            {
                offersSearchQuery.ExtensionPoint.Any = new XmlElement[] { null, additionalModifiers };
            }
        }
    }
}
