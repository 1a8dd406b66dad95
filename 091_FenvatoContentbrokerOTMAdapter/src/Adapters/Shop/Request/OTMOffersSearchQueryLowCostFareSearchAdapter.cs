/*
 * Converts an OTM OffersSearchQuery into a LowCostFareSearch request. PerformConversion first
 * builds a base request from the query's extension-point elements and passenger criteria. It then
 * applies search modifiers, pricing modifiers, account summaries and segment criteria in that
 * order, each helper writing into the same request passed by ref. Later steps can overwrite
 * earlier ones: FareBasis, OrderByKey and ProviderCode are read at query level and then reassigned
 * from the search-modifier summary when that summary is non-empty. Most values come from named
 * child elements found by XmlExtensionPointXElement and parsed with TryParse, so bad text usually
 * falls back to a default instead of throwing; an unmapped eTicketability value is the exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Search;
using Currency = Fenvato.TravelData.Currency;
using Eticketability_Enum = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Eticketability_Enum;
using PromotionalCode = Fenvato.TravelData.Domain.Common.PromotionalCode;
using TicketType = Fenvato.TravelData.Domain.Enumerations.TicketType;
using Person = Fenvato.TravelData.Person;
using TicketingInfo = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.TicketingInfo;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request
{
    /// <summary>
    /// Stateless static converter; every helper reads from the query graph and mutates the single
    /// LowCostFareSearch instance created in CreateLowCostFareSearch.
    /// </summary>
    public class OTMOffersSearchQueryLowCostFareSearchAdapter
    {
        /// <summary>
        /// Order matters: the base request must exist before any helper runs, and segment
        /// conversion runs last, after all modifier fields have been set on the request.
        /// </summary>
        public static LowCostFareSearch PerformConversion(OffersSearchQuery offersSearchQuery)
        {
            var lowCostFareSearchRequest = CreateLowCostFareSearch(offersSearchQuery);

            if (offersSearchQuery.SearchModifiersAirSubGrp != null)
            {
                AddOTMSearchModifiersAir(offersSearchQuery.SearchModifiersAirSubGrp, ref lowCostFareSearchRequest);
            }

            if (offersSearchQuery.PricingModifiersAirSubGrp != null)
            {
                AddOTMPricingModifiersAir(offersSearchQuery.PricingModifiersAirSubGrp, ref lowCostFareSearchRequest);
            }

            // Account summaries are converted only when the array exists and has at least one
            // entry; the null-conditional chain guards each level of the path.
            if (offersSearchQuery.PricingModifiersAirSubGrp?.FareModifiersSubGrp?.AccountSummary != null && offersSearchQuery.PricingModifiersAirSubGrp.FareModifiersSubGrp.AccountSummary.Any())
            {
                OTMAccountsLowCostFarePointOfSalesAdapter.PerformConversion(offersSearchQuery.PricingModifiersAirSubGrp.FareModifiersSubGrp.AccountSummary, ref lowCostFareSearchRequest); 
            }

            OTMSearchCriteriaSegmentsLowCostFareAirAvailabilitySearchsAdapter.PerformConversion(
                offersSearchQuery.SearchCriteriaSegment, ref lowCostFareSearchRequest);

            return lowCostFareSearchRequest;
        }

        /// <summary>
        /// Returns the second element of the extension-point array, not the first. With zero or one
        /// element, it builds a fresh empty AdditionalModifiersAry element instead. For example, an
        /// array of length 1 fails the Length &lt;= 1 test and yields the empty element.
        /// </summary>
        public static XmlElement GetAdditionalModifiers(OffersSearchQuery offersSearchQuery)
        {
            if (offersSearchQuery.ExtensionPoint?.Any == null || offersSearchQuery.ExtensionPoint.Any.Length <= 1)
            {
                return new XElement("AdditionalModifiersAry").GetXmlElement();
            }

            return offersSearchQuery.ExtensionPoint.Any[1];
        }

        private static LowCostFareSearch CreateLowCostFareSearch(OffersSearchQuery offersSearchQuery)
        {
            var extensions = offersSearchQuery.ExtensionPoint?.Any;

            // SolutionResults stays false unless a SolutionResults element holds text
            // bool.TryParse accepts, such as "true" or "True"; a failed parse also writes false.
            var solutionResults = false;
            if (extensions != null && extensions.Any())
            {
                bool.TryParse(extensions.XmlExtensionPointXElement("SolutionResults")?.Value, out solutionResults);
            }

            // Left null when there is no cabin preference, so PreferredClassOfServicePerSector is
            // null rather than an empty dictionary.
            Dictionary<int, ClassOfService> classOfServices = null;

            if (offersSearchQuery.SearchModifiersAirSubGrp?.GeneralSearchModifiersAirSubGrp?.CabinPreference != null)
            {
                classOfServices =
                    CreatePreferredClassOfServices(offersSearchQuery.SearchModifiersAirSubGrp.GeneralSearchModifiersAirSubGrp.CabinPreference.ToList());
            }

            Collection<Person> passengers = CreatePersons(offersSearchQuery);

            return new LowCostFareSearch
            {
                ChannelId = extensions.XmlExtensionPointXElement("ChannelId")?.GetValue(),
                CheckOBFees = extensions.XmlExtensionPointXElement("CheckOBFees")?.GetValue(),
                FareBasis = extensions.XmlExtensionPointXElement("FareBasis")?.GetValue(),
                NsccId = extensions.XmlExtensionPointXElement("NsccId")?.GetValue(),
                Passengers = passengers,
                PlatingCarrier = extensions.XmlExtensionPointXElement("PlatingCarrier")?.XElementAirVendor(),
                OrderByKey = extensions.XmlExtensionPointXElement("OrderByKey")?.GetValue(),
                ProviderCode = extensions.XmlExtensionPointXElement("ProviderCode")?.GetValue(),
                PseudoCityCode = extensions.XmlExtensionPointXElement("PseudoCityCode")?.GetValue(),
                SearchType = extensions.XmlExtensionPointXElement("SearchType")?.GetValue(),
                SolutionResults = solutionResults,
                PreferredClassOfServicePerSector = classOfServices
            };
        }

        /// <summary>
        /// Builds a map keyed by the integer in each cabin's Key element. A cabin contributes only
        /// if its extension point has a Value element; cabins without one are skipped silently.
        /// </summary>
        private static Dictionary<int, ClassOfService> CreatePreferredClassOfServices(
            IReadOnlyCollection<CabinPreference> cabinPreferences)
        {
            var classOfServices = new Dictionary<int, ClassOfService>();

            foreach (var cabin in cabinPreferences)
            {
                var extensionPoint = cabin.ExtensionPoint?.Any;
                var value = extensionPoint?.XmlExtensionPointXElement("Value");
                if (value != null)
                {
                    // A missing or non-numeric Key parses to 0. Dictionary.Add throws
                    // ArgumentException on a duplicate, so two keyless cabins, both mapped to 0,
                    // make the conversion fail.
                    int.TryParse(extensionPoint.XmlExtensionPointXElement("Key")?.Value, out var key);

                    var val = value.DeSerialize<ClassOfService>();
                    classOfServices.Add(key, val);
                }
            }

            return classOfServices;
        }

        /// <summary>
        /// Produces one Person per passenger criterion, then merges the flags from the Passengers
        /// extension element into that list.
        /// </summary>
        private static Collection<Person> CreatePersons(OffersSearchQuery offersSearchQuery)
        {
            var passengerList = new Collection<Person>();
            foreach (var pc in offersSearchQuery.PassengerCriteria)
            {
                byte? age = null;
                // Age must fit a byte (0 to 255); "300" or an empty string leaves Age null rather
                // than failing.
                if (byte.TryParse(pc.age, out byte tmpAge))
                {
                    age = tmpAge;
                }
                // A missing or invalid count becomes 0. An unknown passenger type name becomes the
                // enum's default value, because Enum.TryParse writes default on failure.
                int.TryParse(pc.number, out int number);
                Enum.TryParse(pc.Value, out PassengerType passengerType);
                var person = new Person()
                {
                    Age = age,
                    NumberOfPassengers = number,
                    PassengerType = passengerType
                };
                passengerList.Add(person);
            }

            AddOTMPassengers(offersSearchQuery.ExtensionPoint?.Any?.XmlExtensionPointXElement("Passengers"),
                ref passengerList);
            return passengerList;
        }

        /// <summary>
        /// Returns without change when the Passengers element is absent.
        /// </summary>
        private static void AddOTMPassengers(XElement xPassengers, ref Collection<Person> passengers)
        {
            if (xPassengers == null)
            {
                return;
            }

            foreach (var personXml in xPassengers.Elements("Person"))
            {
                PassengerType passengerType;
                byte? personAge = null;
                if (byte.TryParse(personXml.Attribute("Age")?.Value, out byte age))
                {
                    personAge = age;
                }

                // An unparsable or missing PassengerType falls back to the enum default. That
                // default can then match an existing passenger with the same fallback type.
                Enum.TryParse(personXml.Attribute("PassengerType")?.Value, out passengerType);

                // Matching needs both type and age to be equal; a null age matches only a null
                // age. So a criterion with age 30 and an XML Person with no Age attribute are
                // treated as different passengers.
                var person =
                    passengers.FirstOrDefault(x => x.PassengerType == passengerType && x.Age == personAge);
                if (person == null)
                {
                    // A Person that matches no criterion is added with a count of 0, so it carries
                    // only the accompanying-adult flag.
                    person = new Person
                    {
                        Age = personAge,
                        NumberOfPassengers = 0,
                        PassengerType = passengerType
                    };
                    passengers.Add(person);
                }
                // Assigned unconditionally: a missing or invalid attribute sets false. When
                // several Person elements match the same passenger, the last one wins.
                bool.TryParse(personXml.Attribute("AddAccompanyingAdult")?.Value, out var addAccompanyingAdult);

                person.AddAccompanyingAdult = addAccompanyingAdult;
            }
        }

        /// <summary>
        /// General modifiers are applied first, then the summary extension point. Its values
        /// overwrite fields that CreateLowCostFareSearch already set.
        /// </summary>
        private static void AddOTMSearchModifiersAir(SearchModifiersAir searchModifiersAir,
            ref LowCostFareSearch request)
        {
            if (searchModifiersAir.GeneralSearchModifiersAirSubGrp != null)
            {
                AddOTMGeneralSearchModifiersAir(searchModifiersAir.GeneralSearchModifiersAirSubGrp, ref request);
            }

            var extensions = searchModifiersAir.ExtensionPoint_Summary?.Any;
            if (extensions != null && extensions.Any())
            {
                // AllowOnlyMatchingAirports changes only when the element parses; otherwise it
                // keeps its current value.
                if (bool.TryParse(extensions.XmlExtensionPointXElement("AllowOnlyMatchingAirports")?.Value,
                    out bool allowOnlyMatchingAirports))
                {
                    request.AllowOnlyMatchingAirports = allowOnlyMatchingAirports;
                }

                // Unlike AllowOnlyMatchingAirports, the assignments that follow are unconditional.
                // A missing element resets FareBasis, OrderByKey and ProviderCode to null and the
                // flags to false, even if query-level extensions supplied them.
                request.FareBasis = extensions.XmlExtensionPointXElement("FareBasis")?.GetValue();
                // An unknown or missing Gds name yields default(Gds).
                request.Gds = Enum.TryParse(extensions.XmlExtensionPointXElement("Gds")?.Value, out Gds gds)
                    ? gds
                    : default(Gds);
                bool.TryParse(extensions.XmlExtensionPointXElement("IgnoreSeatAvailability")?.Value,
                    out bool ignoreSeatAvailability);
                request.IgnoreSeatAvailability = ignoreSeatAvailability;
                request.OrderByKey = extensions.XmlExtensionPointXElement("OrderByKey")?.GetValue();
                request.ProviderCode = extensions.XmlExtensionPointXElement("ProviderCode")?.GetValue();
                bool.TryParse(extensions.XmlExtensionPointXElement("ReturnSponsoredFlight")?.Value,
                    out bool returnSponsoredFlight);
                request.ReturnSponsoredFlight = returnSponsoredFlight;
                bool.TryParse(extensions.XmlExtensionPointXElement("SearchAirportOnly")?.Value,
                    out bool searchAirportOnly);
                request.SearchAirportOnly = searchAirportOnly;
            }
        }

        private static void AddOTMGeneralSearchModifiersAir(GeneralSearchModifiersAir generalSearchModifiersAir,
            ref LowCostFareSearch request)
        {
            // Only the FlightType_Detail subtype carries the multi-airport connection flag; other
            // flight types leave RestrictMultipleAirportConnections untouched.
            if (generalSearchModifiersAir.FlightTypeSubGrp is FlightType_Detail flightType)
            {
                request.RestrictMultipleAirportConnections = flightType.prohibitMultiAirportConnectionInd;
            }

            var extensions = generalSearchModifiersAir.ExtensionPoint_Summary?.Any;
            if (extensions != null && extensions.Any())
            {
                // PreferredClassOfService is set only when the element names a valid
                // ClassOfService member; otherwise any earlier value is kept.
                if (Enum.TryParse(extensions.XmlExtensionPointXElement("PreferredClassOfService")?.Value,
                    out ClassOfService cos))
                {
                    request.PreferredClassOfService = cos;
                }
            }

            if (generalSearchModifiersAir is GeneralSearchModifiersAir_Detail generalSearchModifiersAirDetail)
            {
                // maxJourneyTime is copied as is, but both connection limits are strings that must
                // parse as int; unparsable ones leave the request's current values.
                request.MaxJourneyTime = generalSearchModifiersAirDetail.maxJourneyTime;
                if (int.TryParse(generalSearchModifiersAirDetail.maxConnectionTime, out int maxConnectionTime))
                {
                    request.RestrictConnectionTime = maxConnectionTime;
                }

                if (int.TryParse(generalSearchModifiersAirDetail.maxOvernightConnectionTime, out int maxOvernightConnectionTime))
                {
                    request.RestrictOvernightConnectionTime = maxOvernightConnectionTime;
                }
            }
        }

        /// <summary>
        /// Each pricing subgroup is applied only when present, in the order fare modifiers, fare
        /// selection, ticketing info.
        /// </summary>
        private static void AddOTMPricingModifiersAir(PricingModifiersAir pricingModifiersAir,
            ref LowCostFareSearch request)
        {
            if (pricingModifiersAir != null && request != null)
            {
                if (pricingModifiersAir.FareModifiersSubGrp != null)
                {
                    AddOTMFareModifiers(pricingModifiersAir.FareModifiersSubGrp, ref request);
                }

                if (pricingModifiersAir.FareSelectionSubGrp != null)
                {
                    AddOTMFareSelection(pricingModifiersAir.FareSelectionSubGrp, ref request);
                }

                if (pricingModifiersAir.TicketingInfoSubGrp != null)
                {
                    AddOTMTicketingInfo(pricingModifiersAir.TicketingInfoSubGrp, ref request);
                }
            }
        }

        private static void AddOTMFareModifiers(FareModifiers fareModifiers, ref LowCostFareSearch request)
        {
            // Only the FareModifiers_Detail subtype is processed; a plain FareModifiers is ignored
            // entirely, including its extension point.
            if (fareModifiers is FareModifiers_Detail fareModifiersDetail)
            {
                if (fareModifiersDetail.ExemptTaxes != null)
                {
                    AddOTMExemptTaxes(fareModifiersDetail.ExemptTaxes, ref request);
                }

                var extensionPoint = fareModifiers.ExtensionPoint_Summary?.Any;
                if (request != null)
                {
                    // Each of the following six fields is assigned whether or not its element
                    // exists, so absent elements become null once any extension element is
                    // present.
                    if (extensionPoint != null && extensionPoint.Any())
                    {
                        var xml = extensionPoint.XmlExtensionPointXElement("DirectPaymentCarrierCode");
                        request.DirectPaymentCarrierCode = xml?.GetValue();

                        xml = extensionPoint.XmlExtensionPointXElement("DirectPaymentCarrierFareAccountCode");
                        request.DirectPaymentCarrierFareAccountCode = xml?.GetValue();

                        xml = extensionPoint.XmlExtensionPointXElement("ManualFareAdjustmentFareType");
                        request.ManualFareAdjustmentFareType = xml?.GetValue();

                        xml = extensionPoint.XmlExtensionPointXElement("PrivateFareAccountCode");
                        request.PrivateFareAccountCode = xml?.GetValue();

                        xml = extensionPoint.XmlExtensionPointXElement("PrivateFareContractCode");
                        request.PrivateFareContractCode = xml?.GetValue();

                        xml = extensionPoint.XmlExtensionPointXElement("PrivateFarePcc");
                        request.PrivateFarePcc = xml?.GetValue();
                    }

                    // Only the first promotion is used; any further entries in the array are
                    // ignored.
                    if (fareModifiersDetail.Promotion != null && fareModifiersDetail.Promotion.Length > 0)
                    {
                        request.DirectPaymentCarrierPromotionalCode =
                            PromotionalCode.CreatePromotionalCode(fareModifiersDetail.Promotion[0].code,
                                fareModifiersDetail.Promotion[0].providerCode,
                                fareModifiersDetail.Promotion[0].supplierCode);
                    }
                }
            }
        }

        private static void AddOTMExemptTaxes(ExemptTaxes exemptTaxes, ref LowCostFareSearch request)
        {
            if (request != null && exemptTaxes != null)
            {
                // ExemptAllTaxes is always copied. The tax-code and country-code lists are
                // replaced with new collections only when present, otherwise their current values
                // stay.
                request.ExemptAllTaxes = exemptTaxes.allTaxesInd;
                if (exemptTaxes.TaxCategory != null)
                {
                    request.ExemptTaxCodes = new Collection<string>(exemptTaxes.TaxCategory);
                }

                if (exemptTaxes.countryCodes != null)
                {
                    request.ExemptTaxCountryCodes = new Collection<string>(exemptTaxes.countryCodes);
                }
            }
        }

        private static void AddOTMFareSelection(FareSelection fareSelection, ref LowCostFareSearch request)
        {
            var extensionPoint = fareSelection.ExtensionPoint_Summary?.Any;
            if (extensionPoint != null && extensionPoint.Any())
            {
                // Both extension values change the request only when they parse, so a malformed
                // percentage such as "10%" leaves AllowedFarePenaltyPercentage unchanged.
                if (bool.TryParse(extensionPoint.XmlExtensionPointXElement("AgencyAllowsPrivateFares")?.Value,
                    out bool agencyAllowsPrivateFares))
                {
                    request.AgencyAllowsPrivateFares = agencyAllowsPrivateFares;
                }

                if (int.TryParse(extensionPoint.XmlExtensionPointXElement("AllowedFarePenaltyPercentage")?.Value,
                    out int allowedFarePenaltyPercentage))
                {
                    request.AllowedFarePenaltyPercentage = allowedFarePenaltyPercentage;
                }
            }

            // The three prohibit flags exist only on the FareSelection_Detail subtype and are
            // copied directly.
            if (fareSelection is FareSelection_Detail fareSelectionDetail)
            {
                request.DisallowAdvancePurchaseRestrictions = fareSelectionDetail.prohibitAdvancePurchaseFaresInd;
                request.DisallowMaximumStayRestrictions = fareSelectionDetail.prohibitMaxStayFaresInd;
                request.DisallowMinimumStayRestrictions = fareSelectionDetail.prohibitMinStayFaresInd;
            }
        }

        private static void AddOTMTicketingInfo(TicketingInfo ticketingInfo, ref LowCostFareSearch request)
        {
            if (request != null && ticketingInfo != null)
            {
                // An empty or null currency code leaves Currency unchanged instead of creating a
                // Currency from it.
                if (!string.IsNullOrEmpty(ticketingInfo.currencyType))
                {
                    request.Currency = new Currency(ticketingInfo.currencyType);
                }

                var extensionPoint = ticketingInfo.ExtensionPoint_Summary?.Any;
                if (extensionPoint != null && extensionPoint.Any())
                {
                    // Once any extension element exists, TicketAgency is set to null when its own
                    // element is missing.
                    request.TicketAgency = extensionPoint.XmlExtensionPointXElement("TicketAgency")?.GetValue();
                }

                if (ticketingInfo is TicketingInfo_Detail ticketingInfoDetail)
                {
                    // The country codes are copied without checks, so null values pass through to
                    // the request.
                    request.CountryOfSale = ticketingInfoDetail.countryOfSales;
                    request.CountryOfTicketing = ticketingInfoDetail.countryOfTicketing;

                    if (!string.IsNullOrEmpty(ticketingInfoDetail.filedCurrency))
                    {
                        request.FiledCurrency = new Currency(ticketingInfoDetail.filedCurrency);
                    }
                    // The eTicketability mapping throws on an unknown value, which aborts the
                    // whole conversion.
                    request.TicketType = EticketabilityTicketType(ticketingInfoDetail.eTicketability);
                }
            }
        }

        /// <summary>
        /// Maps OTM e-ticketability onto the domain ticket type. Required maps to
        /// ConditionalEticket, not Eticket. Any value outside the four handled cases throws
        /// ArgumentOutOfRangeException, which propagates out of PerformConversion.
        /// </summary>
        private static TicketType EticketabilityTicketType(Eticketability_Enum ticketability)
        {
            switch (ticketability)
            {
                case Eticketability_Enum.Yes:
                    return TicketType.Eticket;
                case Eticketability_Enum.No:
                    return TicketType.Paper;
                case Eticketability_Enum.Ticketless:
                    return TicketType.Ticketless;
                case Eticketability_Enum.Required:
                    return TicketType.ConditionalEticket;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ticketability), ticketability, null);
            }
        }
    }
}
