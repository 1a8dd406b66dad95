/*
 * Builds the vendor-specific-data XML request sent to content broker from a dictionary of named
 * parameters. CreateVSDRequest is the entry point: it reads scalar values with fixed defaults,
 * then fills a VendorSpecificData through helpers for authorization, context token, fare families,
 * passengers, segments, modify data, discount cards and file-finishing values, and serializes the
 * result with XmlSerializer into an XElement. The families come either from a single default
 * family or from one Family per quote in the "Families" dictionary, with token, price and tax
 * breakdowns read from each quote's ExtraDataContainer. The one shared parser comes from the
 * lazily created Instance, and language-dependent values read the application language setting or
 * the current thread culture on each call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Fenvato.ContentBrokerProxy.Models.VSD;
using Fenvato.ContentBrokerProxy.Models.VSD.Modify;
using Fenvato.Smartpoint.Enterprise;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.Helpers;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Services;
using Fenvato.Smartpoint.Properties;
using AirSegment = Fenvato.TravelData.AirSegment;
using DiscountLoyaltyCardModel = Fenvato.TravelData.ContentBroker.Models.DiscountLoyaltyCardModel;
using FlightLeg = Fenvato.TravelData.Air.Shopping.FlightGroupCollection;
using Person = Fenvato.ContentBrokerProxy.Models.VSD.Person;
using Segment = Fenvato.ContentBrokerProxy.Models.VSD.Segment;
using TokenAry = Fenvato.ContentBrokerProxy.Models.VSD.TokenAry;
using Tax = Fenvato.ContentBrokerProxy.Models.VSD.Tax;
using ExtraDataContainer = Fenvato.TravelData.ContentBroker.Models.ExtraDataContainer;

namespace Fenvato.ContentBrokerProxy.Services
{
    /// <summary>
    /// Servicio encargado de generar el request de los servicios de content broker
    /// </summary>
    public partial class ServiceParser
    {
        /// <summary>
        /// Win object to parse
        /// </summary>
        private static volatile ServiceParser instance;

        private int contadorMixedFamilia = 10;
        /// <summary>
        /// Lock object used only while the shared instance is first created, so concurrent first
        /// callers construct just one ServiceParser.
        /// </summary>
        private static readonly object Padlock = new object();

        /// <summary>
        /// Parameter key whose value must be a List&lt;RailLoyaltyPassengerByVendor&gt; for
        /// CreateVSDRequest to attach discount cards.
        /// </summary>
        private const string DiscountCardsKey = "DISCOUNTCARDS";

        /// <summary>
        /// Lazily creates the shared parser with double-checked locking; the volatile field lets
        /// later reads skip the lock once the instance exists.
        /// </summary>
        public static ServiceParser Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (Padlock)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited on Padlock.
                        if (instance == null)
                        {
                            instance = new ServiceParser();
                        }
                    }
                }
                return instance;
            }
        }
        /// <summary>
        /// Returns other familys quotes when MIX family is present
        /// </summary>
        /// <param name="FareQuote"></param>
        /// <param name="fqSelected"></param>
        /// <returns></returns>
        private List<AirfareQuote> GetFamiliesRelated(AirfareQuote FareQuote, AirfareQuote fqSelected)
        {
            // The selected quote is always the first element; the cheapest quote of each lower
            // flexibility is appended after it.
            var result = new List<AirfareQuote>();
            result.Add(fqSelected);
            var familiesRelated = new List<AirfareQuote>();
            // Candidates are the quotes carried in the first fare's ExtraDataContainer plus
            // FareQuote itself; a quote with no fares makes FirstOrDefault return null and the
            // cast access throw.
            familiesRelated.AddRange(((ExtraDataContainer)FareQuote.Fares.FirstOrDefault().ExtraDataContainer).AirFareQuotes);
            familiesRelated.Add(FareQuote);
            // Distinct flexibility values are taken from the first fare of each candidate, in the
            // order the candidates appear.
            var flexibilities = familiesRelated.Select(m => ((ExtraDataContainer)m.Fares.First().ExtraDataContainer).Flexibility).Distinct();
            var flexibilitySelected = ((ExtraDataContainer)fqSelected.Fares.FirstOrDefault().ExtraDataContainer).Flexibility;
            // When the selected flexibility is among them, only the values before it are kept;
            // otherwise every distinct value is kept. Example: Basic, Standard, Flex with Standard
            // selected leaves only Basic, so the result is the selected quote plus the cheapest
            // Basic quote.
            if (flexibilities.Any(f => f.Equals(flexibilitySelected)))
            {
                // If the compared flexibility is found on list, only resulted the lesser flexibilities
                flexibilities = flexibilities.TakeWhile(f => !f.Equals(flexibilitySelected));
            }
            foreach (var flexi in flexibilities)
            {
                // For one flexibility value, picks the candidate whose adult fare has the lowest
                // BaseAmount; quotes whose Fares is null are filtered out first.
                var item = familiesRelated.Where(air => air.Fares != null && ((ExtraDataContainer)air.Fares.FirstOrDefault().ExtraDataContainer).Flexibility.Equals(flexi)).OrderBy(a => a.Fares.FirstOrDefault(f => f.PassengerType == PassengerType.Adult).BaseAmount).Take(1).FirstOrDefault();
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Metodo para retornar family default cuando content broker no retorna family
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="grandTotal"></param>
        /// <param name="currency"></param>
        /// <param name="fullFillmentSupported"></param>
        /// <param name="languageID"></param>
        /// <returns></returns>
        private Family CreateDefaultFamily(string provider, double grandTotal, string currency, string fullFillmentSupported, string languageID)
        {
            // The default family carries only provider, fulfillment code and language in its
            // token; offer, search and service key are empty strings.
            TokenAry tokenAry = new TokenAry();
            tokenAry.LCCPROVIDER = provider;
            tokenAry.OfferID = string.Empty;
            tokenAry.SearchID = string.Empty;
            tokenAry.FulfillmentCode = fullFillmentSupported;
            tokenAry.ServiceKey = string.Empty;
            tokenAry.LanguageID = languageID;

            // The default family is always marked Selected, since it is the only family sent when
            // content broker returned none.
            return new Family
            {
                TokenAry = tokenAry,
                Selected = true,
                TotalAmount = grandTotal,
                Currency = currency,
            };
        }

        /// <summary>
        /// Metodo para construir las tarjetas de descuento en el request de VSD
        /// </summary>
        /// <param name="passengersAndCardsList"></param>
        /// <param name="person"></param>
        /// <returns></returns>
        private DiscountCards GetDiscountCards(List<RailLoyaltyPassengerByVendor> passengersAndCardsList, List<Person> person)
        {
            // Returns an empty DiscountCards when the list is null or empty, so callers always get
            // an object.
            DiscountCards discountCards = new DiscountCards();
            if (passengersAndCardsList != null && passengersAndCardsList.Any())
            {
                // Solo será un vendor
                var passengers = passengersAndCardsList.First().PassengerList;
                foreach (var paxCardcombination in passengers)
                {
                    // Cards are attached only for passengers whose number matches a Person already
                    // built; a card holder with no matching Person is skipped.
                    Person paxTemp = person.Where(p => p.PassengerNumber == paxCardcombination.Number).FirstOrDefault();
                    if (paxTemp != null)
                    {
                        // Discount, loyalty and corporate cards go to three separate arrays, each
                        // entry keyed by the passenger number as text.
                        AddCardsInformationToDiscountCards(paxCardcombination.SelectedCards.DiscountCard, discountCards.DiscountCardAry, paxTemp.PassengerNumber);
                        AddCardsInformationToDiscountCards(paxCardcombination.SelectedCards.LoyaltyCard, discountCards.LoyaltyCardAry, paxTemp.PassengerNumber);
                        AddCardsInformationToDiscountCards(paxCardcombination.SelectedCards.CorporateCard, discountCards.CorporateCardAry, paxTemp.PassengerNumber);
                    }
                }
            }
            return discountCards;
        }

        /// <summary>
        /// Metodo para llenar las tarjetas de descuento de acuerdo a los tipos que llegan como parámetros
        /// </summary>
        /// <param name="passengerCards"></param>
        /// <param name="cards"></param>
        /// <param name="passengerNumber"></param>
        private void AddCardsInformationToDiscountCards(List<DiscountLoyaltyCardModel> passengerCards, List<Card> cards, int passengerNumber)
        {
            // A null card list adds nothing, and cards with a null or empty DiscountCode are
            // skipped.
            if (passengerCards != null)
            {
                foreach (var discountCard in passengerCards.Where(discountCard => !string.IsNullOrEmpty(discountCard.DiscountCode)))
                {
                    // A reference number of exactly "#" is sent as an empty string; any other
                    // value, including null, is passed through unchanged.
                    cards.Add(new Card(passengerNumber.ToString(), discountCard.DiscountCode, (!string.IsNullOrEmpty(discountCard.ReferenceNumber) && discountCard.ReferenceNumber.Equals("#")) ? String.Empty : discountCard.ReferenceNumber));
                }
            }
        }

        /// <summary>
        /// Encargado de crear el request a content broker
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public XElement CreateVSDRequest(Dictionary<string, object> parameters)
        {
            // Each scalar is read only when its key is present, else a fixed default is used; a
            // key present with a null value throws on ToString.
            VendorSpecificData vsdRequest = new VendorSpecificData();

            vsdRequest.Carrier = parameters.Any(x => x.Key.Equals("Carrier")) ? parameters["Carrier"].ToString() : string.Empty;
            // Defaults are Provider "RCH", Service "Book", BookReqType "START_BOOK" and
            // ContentType "RAIL" when the keys are absent.
            vsdRequest.Provider = parameters.Any(x => x.Key.Equals("Provider")) ? parameters["Provider"].ToString() : "RCH";
            vsdRequest.Service = parameters.Any(x => x.Key.Equals("Service")) ? parameters["Service"].ToString() : "Book";
            vsdRequest.BookReqType = parameters.Any(x => x.Key.Equals("BookRequestType")) ? parameters["BookRequestType"].ToString() : "START_BOOK";
            vsdRequest.ContentType = parameters.Any(x => x.Key.Equals("ContentType")) ? parameters["ContentType"].ToString() : "RAIL";
            vsdRequest.BookingReference = parameters.Any(x => x.Key.Equals("BookingReference")) ? parameters["BookingReference"].ToString() : string.Empty;
            vsdRequest.SessionInfos = parameters.Any(x => x.Key.Equals("SessionInfos")) ? parameters["SessionInfos"].ToString() : string.Empty;

            vsdRequest.AuthorizationInfo = GetAuthorizationInfo(parameters);
            vsdRequest.ContextSharingTokenInfo = GetContextSharingTokenInfo(parameters);

            // Without a "Families" entry a single default family is built from GrandTotal,
            // Currency, FulfillmentsSupported and Language; otherwise the families come from
            // GetFareFamilies using the resolved ContentType.
            if (!parameters.ContainsKey("Families"))
            {
                vsdRequest.FamilyAry = new List<Family>();

                // GrandTotal is parsed with double.Parse under the current culture, so a
                // non-numeric value throws FormatException; an absent key gives 0.
                double grandTotal = parameters.Any(x => x.Key.Equals("GrandTotal")) ? double.Parse(parameters["GrandTotal"].ToString()) : 0;
                string currency = parameters.Any(x => x.Key.Equals("Currency")) ? parameters["Currency"].ToString() : string.Empty;
                string fullFillmentSupported = parameters.Any(x => x.Key.Equals("FulfillmentsSupported")) ? parameters["FulfillmentsSupported"].ToString() : string.Empty;
                // Language must hold a CultureInfo; its Name becomes the LanguageID, and a null or
                // absent value gives a null LanguageID.
                string culture = parameters.ContainsKey("Language") && ((System.Globalization.CultureInfo)parameters["Language"] != null) ? ((System.Globalization.CultureInfo)parameters["Language"]).Name : null;

                vsdRequest.FamilyAry.Add(CreateDefaultFamily(vsdRequest.Provider, grandTotal, currency, fullFillmentSupported, culture));
            }
            else
                vsdRequest.FamilyAry = GetFareFamilies(parameters, vsdRequest.ContentType);

            // Passengers are built before discount cards because GetDiscountCards matches card
            // holders against vsdRequest.Passengers.
            vsdRequest.Passengers = GetPassengers(parameters);
            vsdRequest.Segments = GetSegments(parameters);

            // The presence of "CurrentSearchDetails" is what switches on the modify section; its
            // content is produced by GetModifyMods from the same parameters.
            if (parameters.ContainsKey("CurrentSearchDetails"))
            {
                vsdRequest.ModifyMods = new Models.VSD.Modify.ModifyMods();
                vsdRequest.ModifyMods = GetModifyMods(parameters);
            }

            var railCommand = string.Empty;
            // Cards are attached only when CommandHelper reports a rail search command (written
            // into railCommand by ref) and the parameter holds the expected list type; otherwise
            // DiscountCardsAry stays as constructed.
            if (CommandHelper.Instance.IsRailSearchCommandExecuted(ref railCommand) && parameters.ContainsKey(DiscountCardsKey) && parameters[DiscountCardsKey] is List<RailLoyaltyPassengerByVendor>)
            {
                vsdRequest.DiscountCardsAry = GetDiscountCards((List<RailLoyaltyPassengerByVendor>)parameters[DiscountCardsKey], vsdRequest.Passengers);
            }

            // CarrierCode and Provider copy the already defaulted request values, so Provider is
            // "RCH" here too when the key is absent.
            vsdRequest.FileFinishingValues = new Models.VSD.FileFinishingValues();
            vsdRequest.FileFinishingValues.SegmentNumbers = parameters.Any(x => x.Key.Equals("SegmentNumbers")) ? parameters["SegmentNumbers"].ToString() : string.Empty;
            vsdRequest.FileFinishingValues.CarrierCode = vsdRequest.Carrier;
            vsdRequest.FileFinishingValues.Provider = vsdRequest.Provider;
            // HoldFulfillmentTypes reads the same FulfillmentsSupported value used for the default
            // family's FulfillmentCode.
            vsdRequest.FileFinishingValues.HoldFulfillmentTypes = parameters.Any(x => x.Key.Equals("FulfillmentsSupported")) ? parameters["FulfillmentsSupported"].ToString() : string.Empty;
            vsdRequest.FileFinishingValues.FulfillmentType = parameters.Any(x => x.Key.Equals("FulfillmentType")) ? parameters["FulfillmentType"].ToString() : string.Empty;
            vsdRequest.FileFinishingValues.PaymentTypeDescription = parameters.Any(x => x.Key.Equals("PaymentType")) ? parameters["PaymentType"].ToString() : string.Empty;
            vsdRequest.FileFinishingValues.PassengersRequiringSeats = parameters.Any(x => x.Key.Equals("PassengersRequiringSeats")) ? parameters["PassengersRequiringSeats"].ToString() : string.Empty;

            // The whole request object is turned into XML only at the end, so every field must be
            // set before this call.
            return SerializeToXml(vsdRequest);
        }

        private XElement CreateSegmentNode(string segmentType, string originLocation, string destinationLocation, DateTime departureDateTime)
        {
            // DepartureDateTime uses the "s" sortable pattern (yyyy-MM-ddTHH:mm:ss) with no offset
            // or fraction.
            return new XElement("Segment",
                        new XAttribute("Type", segmentType),
                        new XAttribute("OriginLocationCode", originLocation),
                        new XAttribute("DestinationLocationCode", destinationLocation),
                        new XAttribute("DepartureDateTime", departureDateTime.ToString("s")));
        }

        /// <summary>
        /// Metodo para datos utilizados en AuthorizationInfo del VSD request
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private AuthorizationInfo GetAuthorizationInfo(Dictionary<string, object> parameter)
        {
            // Each of the three values becomes an empty string when its key is absent.
            AuthorizationInfo authorizationInfo = new AuthorizationInfo();
            authorizationInfo.AuthorizationToken = parameter.Any(x => x.Key.Equals("AuthorizationToken")) ? parameter["AuthorizationToken"].ToString() : string.Empty;
            authorizationInfo.PCC = parameter.Any(x => x.Key.Equals("PCC")) ? parameter["PCC"].ToString() : string.Empty;
            authorizationInfo.GDS = parameter.Any(x => x.Key.Equals("GDS")) ? parameter["GDS"].ToString() : string.Empty;

            return authorizationInfo;
        }

        /// <summary>
        /// Metodo para datos utilizados en ContextSharingTokenInfo del VSD request
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private ContextSharingTokenInfo GetContextSharingTokenInfo(Dictionary<string, object> parameter)
        {
            // ContextSharingToken maps to SecurityContextToken and ContextSharingSessionId maps to
            // SessionToken; absent keys give empty strings.
            ContextSharingTokenInfo contextSharingTokenInfo = new ContextSharingTokenInfo();
            contextSharingTokenInfo.SecurityContextToken = parameter.Any(x => x.Key.Equals("ContextSharingToken")) ? parameter["ContextSharingToken"].ToString() : string.Empty;
            contextSharingTokenInfo.SessionToken = parameter.Any(x => x.Key.Equals("ContextSharingSessionId")) ? parameter["ContextSharingSessionId"].ToString() : string.Empty;

            return contextSharingTokenInfo;
        }

        /// <summary>
        /// Metodo para construir las familias del VSD request
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private List<Family> GetFareFamilies(Dictionary<string, object> parameter, string contentType = "")
        {
            // Stays empty when "Families" is absent or not a Dictionary<string,
            // List<AirfareQuote>>.
            var lFamily = new List<Family>();

            /**
             * Se carga un diccionario que debe de contener cada que tipo de familia y sus AirfareQuote guardadas.
             * Luego se itera dicha lista para poder guardar la data de cada una creando un nuevo objeto de tipo Family
             * que sea serializado a XML para mandar a smartpanel
             * */
            if (parameter.ContainsKey("Families"))
            {
                // "SelectedFareQuote" is indexed directly, so it must be present whenever
                // "Families" is; a value of another type becomes null.
                AirfareQuote selectedfareQuote = parameter["SelectedFareQuote"] as AirfareQuote;
                string selectedofferId = string.Empty;
                // A SelectedFamilyName that is not a string becomes null, which turns off the
                // description-based relabeling below.
                string selectedFamilyDescription = parameter.ContainsKey("SelectedFamilyName") ? parameter["SelectedFamilyName"] as string : string.Empty;

                if (selectedfareQuote != null)
                {
                    // selectedofferId becomes the OfferID token of the selected quote, which is
                    // null when that quote has no OfferID token.
                    selectedofferId = getTokenAry(selectedfareQuote).OfferID;
                }

                var families = parameter["Families"] as Dictionary<string, List<AirfareQuote>>;

                if (families != null)
                {
                    // The dictionary key is used as the description of every quote in its list, so
                    // one Family is produced per quote, not per key.
                    foreach (var key in families)
                    {
                        var quotes = key.Value;
                        var descripcion = key.Key as string;
                        foreach (var quote in quotes)
                        {
                            Family fam = new Family();
                            // GetFamily sets Selected by comparing offer ids; the block below can
                            // then override it by description.
                            fam = GetFamily(quote, descripcion, selectedofferId, contentType);

                            // This relabels Selected by description only when this family's offer
                            // id is null and the selected offer id is null, or empty with a family
                            // name given. A selected quote with
                            // no OfferID token leaves selectedofferId null, since the empty-string
                            // default has been overwritten.
                            if (selectedFamilyDescription != null && (selectedofferId == null || (selectedofferId.Length == 0 && selectedFamilyDescription.Length > 0)) && fam.TokenAry.OfferID == null)
                            {
                                // Comparison trims both sides but is case-sensitive, so "Flex" and
                                // "flex" do not match.
                                if (fam.FamilyDescription.Trim().Equals(selectedFamilyDescription.Trim()))
                                {
                                    fam.Selected = true;
                                }
                                else
                                {
                                    fam.Selected = false;
                                }
                            }

                            lFamily.Add(fam);
                        }
                    }
                }
            }

            return lFamily;
        }

        /// <summary>
        /// Metodo para construir cada Family en la colección de familias del VSD request
        /// </summary>
        /// <param name="fare"></param>
        /// <param name="familyDescription"></param>
        /// <param name="familyIdSelected"></param>
        /// <returns></returns>
        private Family GetFamily(AirfareQuote fare, string familyDescription, string familyIdSelected, string contentType)
        {
            Family family = new Family();
            family.TokenAry = getTokenAry(fare);
            family.TotalAmount = fare.TotalFareAmount;
            family.Currency = fare.TotalFareCurrency;
            // FamilyId is the OfferID text and stays null when the quote has no OfferID token.
            family.FamilyId = Convert.ToString(family.TokenAry.OfferID);

            // If the family is Mixed for Air, the "mixed description" should be filled with the booking classes (ej: L Y Q)
            if (familyDescription.Equals("Mixed", StringComparison.InvariantCultureIgnoreCase) && contentType.Equals("Air", StringComparison.InvariantCultureIgnoreCase))
            {
                family.FamilyDescription = GetAirMixedDescription(fare);
            }
            else if (familyDescription.Equals("Mixed", StringComparison.InvariantCultureIgnoreCase))
            {
                // Non-air mixed families describe each fare component's flexibility instead of
                // booking classes.
                family.FamilyDescription = GetMixedDescription(fare, "F"); // "F": Flexibility
            }
            else
                family.FamilyDescription = familyDescription;

            // With no selected offer id the family is compared with its own id, so every family
            // built in this call is marked Selected.
            if (string.IsNullOrEmpty(familyIdSelected))
            {
                familyIdSelected = family.FamilyId;
            }
            family.Selected = familyIdSelected == family.FamilyId;
            // Cabin class comes from the first fare remark of the first fare; a quote without
            // fares or remarks throws here.
            family.CabinClass = ((ExtraDataContainer)fare.Fares.FirstOrDefault().ExtraDataContainer).FareRemarkAry.FirstOrDefault().Cabin;
            // IsMixedFamily follows the description key, not the computed description, so a mixed
            // family keeps the flag after its description is replaced.
            family.IsMixedFamily = familyDescription.Equals("Mixed", StringComparison.InvariantCultureIgnoreCase);

            // There is no image for RTr, as the 'family' refers to the loyalty program used then, they don't have flexibility
            if (!string.IsNullOrEmpty(contentType) && contentType == "RAIL")
                family.ImageUrl = "";

            family.IsEnabled = true;
            family.PriceBreakDownList = new List<PriceBreakDown>();
            // One PriceBreakDown is added per fare, each fare standing for one passenger type with
            // its own count.
            fare.Fares.ToList().ForEach(f =>
            {
                PriceBreakDown priceBreakdwon = new PriceBreakDown();
                // A null pax type, for example an unrecognized type with no specific code, falls
                // back to "ADT".
                priceBreakdwon.PaxType = GetPaxType(f.PassengerType, f.SpecificPassengerTypeCode) ?? "ADT";
                priceBreakdwon.PaxQuantity = f.NumberOfPassengers;
                priceBreakdwon.BasePerPax = f.BaseAmount;
                priceBreakdwon.TaxesPerPax = f.TaxAmount;
                // Total multiplies the per-passenger total by the count, while TotalPerPax is base
                // plus tax for one passenger. Example: base 100, tax 20, total 120 and 2
                // passengers give Total 240 and TotalPerPax 120.
                priceBreakdwon.Total = f.TotalAmount * f.NumberOfPassengers;
                priceBreakdwon.Currency = f.TotalAmountCurrency;
                // Markup and aggregate base/tax fields are always sent as zero, and SmartFee and
                // FlightPass as false.
                priceBreakdwon.FareMarkupPerPax = 0;
                priceBreakdwon.TaxMarkupPerPax = 0;
                priceBreakdwon.MarkupPerPax = 0;
                priceBreakdwon.TotalBase = 0;
                priceBreakdwon.TotalTaxes = 0;
                priceBreakdwon.TotalMarkup = 0;
                priceBreakdwon.TotalMarkupExcluded = 0;
                priceBreakdwon.TotalPerPax = f.BaseAmount + f.TaxAmount;
                priceBreakdwon.SmartFee = false;
                priceBreakdwon.FlightPass = false;
                priceBreakdwon.TaxesBreakDown = GetFamilyTaxesBreakDown(f);
                family.PriceBreakDownList.Add(priceBreakdwon);
            });

            return family;
        }

        private List<Tax> GetFamilyTaxesBreakDown(Airfare fare)
        {
            // Each AirTax becomes one Tax with the per-passenger amount and that amount times the
            // fare's passenger count. Example: a tax of 5 on a fare for 3 passengers gives
            // TotalAmount 15.
            List<Tax> taxes = new List<Tax>();
            foreach (AirTax tax in fare.Taxes)
            {
                Tax taxDto = new Tax
                {
                    Code = tax.Code,
                    PerPaxAmount = tax.Amount,
                    TotalAmount = tax.Amount * fare.NumberOfPassengers,
                    Currency = fare.TaxCurrency
                };
                taxes.Add(taxDto);
            }

            return taxes;
        }

        /// <summary>
        /// Returns the pax type according to the value.
        /// </summary>
        /// <param name="passengerType"></param>
        /// <param name="specificPassengerTypeCode"></param>
        /// <returns></returns>
        private string GetPaxType(PassengerType passengerType, string specificPassengerTypeCode)
        {
            // Adult, Child and Infant map to fixed three-letter codes; every other type returns
            // the specific code, which may be null and then defaults to "ADT" in GetFamily.
            switch (passengerType)
            {
                case PassengerType.Adult:
                    return "ADT";
                case PassengerType.Child:
                    return "CHD";
                case PassengerType.Infant:
                    return "INF";
                case PassengerType.PassengerTypeCode:
                    return specificPassengerTypeCode;
                default:
                    return specificPassengerTypeCode;
            }
        }

        /// <summary>
        /// Generates booking class description for Mixed Air, concatenating every booking class used with whitespace to separate.
        /// </summary>
        /// <param name="fare"></param>
        /// <returns></returns>
        private string GetAirMixedDescription(AirfareQuote fare)
        {
            // Booking classes of every fare remark on the first fare are joined with single
            // spaces; the leading space is trimmed away. Example: remarks L, Y, Q give "L Y Q".
            var description = string.Empty;

            foreach (FareRemark farerem in ((ExtraDataContainer)fare.Fares[0].ExtraDataContainer).FareRemarkAry)
            {
                description += " " + farerem.BookingClass;
            }

            return description.Trim();
        }

        /// <summary>
        /// Methodo para obtener el mixed de familes
        /// </summary>
        /// <param name="fare"></param>
        /// <returns></returns>
        private string GetMixedDescription(AirfareQuote fare, string parameterType)
        {
            // Returns an empty string when parameterType is neither "F" nor "C" or when the first
            // fare has no fare components.
            var lLongDesciptions = string.Empty;
            var fareCategory = string.Empty;

            for (int i = 0; i < fare.Fares[0].FareComponents.Count; i++)
            {
                fareCategory = fare.Fares[0].FareComponents[i].FareInfo.FareCategory;

                // "F" builds one entry per fare component, numbered from 1 and separated by " - ".
                // Example: two components give "S1 <flexibility of first> - S2 <flexibility of
                // second>".
                if (parameterType.Equals("F", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (i == 0)
                    {
                        lLongDesciptions = lLongDesciptions + "S" + (i + 1) + " " + FareQuoteService.Instance.GetFlexibilityDescription(fareCategory);
                    }
                    else
                    {
                        lLongDesciptions = lLongDesciptions + " - S" + (i + 1) + " " + FareQuoteService.Instance.GetFlexibilityDescription(fareCategory);
                    }
                }
                else if (parameterType.Equals("C", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrWhiteSpace(fareCategory) && Convert.ToInt32(fareCategory) < 4)
                {
                    // The component's position in the first fare picks the class of service at the
                    // same position in the segments of all origin-destinations and solutions taken
                    // in order; fewer segments than components makes ElementAt throw.
                    var positionCabinClass = fare.Fares.First().FareComponents.IndexOf(fare.Fares[0].FareComponents[i]);
                    var cabinClass = fare.OriginDestinations.SelectMany(m => m.Solutions.SelectMany(y => y.Segments)).Select(s => s.ClassOfService).ElementAt(positionCabinClass);
                    // Cabin descriptions are appended with no separator between them.
                    lLongDesciptions += FareQuoteService.Instance.GetClassOfServiceDescription(cabinClass);
                }
            }

            return lLongDesciptions;
        }

        /// <summary>
        /// Metodo para obtener los tokens del content broker y asignarlos en la coleccion TokenAry del vsd request
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        private TokenAry getTokenAry(AirfareQuote family)
        {
            TokenAry FamilyTokenAry = new TokenAry();

            // Tokens are read from the first fare's ExtraDataContainer only; other fares of the
            // quote do not contribute.
            Fenvato.TravelData.ContentBroker.Models.TokenAry TokenfamilyTokenAry = ((ExtraDataContainer)family.Fares.FirstOrDefault().ExtraDataContainer).TokenAry;

            // Each low-cost token is classified by name: OfferID, SearchID and FulfillmentCode set
            // their fields, and names starting with OfferRCS_, FareRCS_ or JourneyRCS_ are
            // collected into RCSResponse as name/value pairs. For a repeated name the last value
            // wins.
            TokenfamilyTokenAry.LowCostTokens.ForEach(lc =>
            {
                if (!string.IsNullOrEmpty(lc.LccTokenName) && lc.LccTokenName.Equals("OfferID"))
                    FamilyTokenAry.OfferID = lc.LccTokenValue;
                else if (!string.IsNullOrEmpty(lc.LccTokenName) && lc.LccTokenName.Equals("SearchID"))
                    FamilyTokenAry.SearchID = lc.LccTokenValue;
                else if (!string.IsNullOrEmpty(lc.LccTokenName) && lc.LccTokenName.StartsWith("OfferRCS_"))
                    FamilyTokenAry.RCSResponse.Add(new ValueDescription(lc.LccTokenName, lc.LccTokenValue));
                else if (!string.IsNullOrEmpty(lc.LccTokenName) && lc.LccTokenName.StartsWith("FareRCS_"))
                    FamilyTokenAry.RCSResponse.Add(new ValueDescription(lc.LccTokenName, lc.LccTokenValue));
                else if (!string.IsNullOrEmpty(lc.LccTokenName) && lc.LccTokenName.StartsWith("JourneyRCS_"))
                    FamilyTokenAry.RCSResponse.Add(new ValueDescription(lc.LccTokenName, lc.LccTokenValue));
                else if (!string.IsNullOrEmpty(lc.LccTokenName) && lc.LccTokenName.Equals("FulfillmentCode"))
                    FamilyTokenAry.FulfillmentCode = lc.LccTokenValue;
            });

            // Null SessionData and ServiceKey are sent as empty strings rather than omitted.
            FamilyTokenAry.SessionData = ((ExtraDataContainer)family.Fares.FirstOrDefault().ExtraDataContainer).SessionData ?? "";
            FamilyTokenAry.LCCPROVIDER = TokenfamilyTokenAry.LowCostProvider;
            FamilyTokenAry.ServiceKey = TokenfamilyTokenAry.ServiceKey ?? "";
            // LanguageID follows the application language setting, or the thread culture when that
            // setting is empty.
            FamilyTokenAry.LanguageID = this.GetCultureInfo().TextInfo.CultureName;
            // Every low-cost token, classified or not, is copied as a child element named by the
            // token name, so each name must be a valid XML name and each value non-null.
            FamilyTokenAry.Tokens = new XElement("XMLProviderTokens");
            if (TokenfamilyTokenAry.LowCostTokens != null && TokenfamilyTokenAry.LowCostTokens.Count > 0)
            {
                TokenfamilyTokenAry.LowCostTokens.ForEach(item =>
                {
                    FamilyTokenAry.Tokens.Add(new XElement(item.LccTokenName.ToString(), item.LccTokenValue.ToString()));
                });
            }

            return FamilyTokenAry;
        }

        /// <summary>
        /// Metodo para obtener los passengers del request
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private List<Person> GetPassengers(Dictionary<string, object> parameter)
        {
            // Stays empty when "Passengers" is absent or not a ReadOnlyCollection of
            // TravelData.Person.
            var lPersons = new List<Person>();
            ReadOnlyCollection<Fenvato.TravelData.Person> paxInformation = null;

            if (parameter.ContainsKey("Passengers"))
            {
                paxInformation = parameter["Passengers"] as ReadOnlyCollection<Fenvato.TravelData.Person>;
            }

            if (paxInformation != null)
            {
                // The counter advances only for passengers without a number, giving them 1, 2, 3
                // in order of appearance.
                int i = 1;
                foreach (var pax in paxInformation)
                {
                    Person person = new Person();
                    // A passenger with number 0 is sent as an adult aged 35 regardless of its own
                    // type.
                    if (pax.PassengerNumber == 0)
                    {
                        person.PassengerNumber = i;
                        i++;
                        person.PassengerTypeCode = "ADT";
                        person.Age = 35;
                    }
                    else
                    {
                        person.PassengerNumber = pax.PassengerNumber;
                        if (pax.PassengerType == PassengerType.PassengerTypeCode)
                        {
                            // For the explicit type-code case an empty specific code falls back to
                            // "ADT".
                            person.PassengerTypeCode = !string.IsNullOrEmpty(pax.SpecificPassengerTypeCode) ? pax.SpecificPassengerTypeCode : "ADT";
                        }
                        else
                        {
                            person.PassengerTypeCode = pax.GetPassengerTypeCode();
                        }

                        if (pax.Age.HasValue)
                        {
                            person.Age = pax.Age;
                        }
                        else
                        {
                            // The missing age is inferred from the specific code, not from
                            // PassengerType: "CNN" gives 8, "INF" gives 1 and anything else 35.
                            switch (pax.SpecificPassengerTypeCode)
                            {
                                case "CNN":
                                    person.Age = 8;
                                    break;
                                case "INF":
                                    person.Age = 1;
                                    break;
                                default:
                                    person.Age = 35;
                                    break;
                            }
                        }
                    }

                    lPersons.Add(person);
                }
            }

            return lPersons;
        }

        /// <summary>
        /// Metodo para obtener los segmentos del request.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private List<Segment> GetSegments(Dictionary<string, object> parameter)
        {
            var lSegments = new List<Segment>();
            // One counter numbers regular and TUR segments together from 1. Example: two regular
            // segments and one TUR segment are numbered 1, 2 and 3.
            int i = 1;
            eNonHostContentType contentType;
            // A missing ContentType is treated as RAIL, and the value is parsed ignoring case; an
            // unparsable value leaves the enum at its default.
            Enum.TryParse(parameter.ContainsKey("ContentType") ? parameter["ContentType"].ToString() : "RAIL", true, out contentType);

            if (parameter.ContainsKey("Segments"))
            {
                // Only a List<AirSegment> is read; another type leaves the regular segments out.
                var segmentsCollection = parameter["Segments"] as List<AirSegment>;

                if (segmentsCollection != null)
                {
                    foreach (var segmentElem in segmentsCollection)
                    {
                        Segment seg = new Segment();
                        seg.SegmentNumber = i;
                        seg.SegmentId = segmentElem.Id.ToString();
                        seg.IsSelected = false;
                        seg.Carrier = segmentElem.Carrier.Code;
                        seg.FlightNumber = segmentElem.FlightNumber;
                        seg.TrainNumber = segmentElem.TrainNumber;
                        seg.StartDate = segmentElem.StartDateTime;
                        // When additional info is supplied, origin and destination codes are the
                        // supplier codes matched by segment Id, and a segment with no match keeps
                        // no codes at all, with no fallback to the segment's own codes.
                        if (parameter.ContainsKey("SegmentsAdditionalInfo"))
                        {
                            var segmentAdditionalInfos = parameter["SegmentsAdditionalInfo"] as List<SegmentAdditionalInfo>;
                            var segmentAdditionalInfo = segmentAdditionalInfos.FirstOrDefault(s => s.SegmentId == segmentElem.Id);
                            if (segmentAdditionalInfo != null)
                            {
                                seg.OriginCode = segmentAdditionalInfo.OriginSupplierCode;
                                seg.DestinationCode = segmentAdditionalInfo.DestinationSupplierCode;
                            }
                        }
                        else
                        {
                            seg.OriginCode = segmentElem.Origin.Code;
                            seg.DestinationCode = segmentElem.Destination.Code;
                        }
                        seg.Status = "AK";
                        seg.StartTime = segmentElem.StartDateTime;
                        seg.EndTime = segmentElem.EndDateTime;
                        seg.OriginCityName = segmentElem.Origin.CityName;
                        // Besides rail content, a segment is seat-assignable only when it has
                        // exactly one seat.
                        seg.SeatsAssignable = (segmentElem.NumberOfSeats == 1 || contentType == eNonHostContentType.RAIL);  // Rail always needs a seat
                        seg.DestinationCityName = segmentElem.Destination.CityName;
                        seg.ConnectingFromSegment = segmentElem.ConnectingFromSegment != null;
                        seg.ConnectingToSegment = segmentElem.ConnectingToSegment != null;
                        seg.AvailDispType = "G";
                        seg.AvailavilityType = "Unknown";
                        seg.AirportDestinationDescription = segmentElem.Destination.Name;
                        seg.AirportOriginDescription = segmentElem.Origin.Name;
                        seg.CabinClass = segmentElem.BookingClass;
                        // Duration is text such as "2h 05", built by CalculateDuration.
                        seg.Duration = CalculateDuration(segmentElem.EndDateTime, segmentElem.StartDateTime);
                        seg.IconUrl = "https://www.carrier.example/etc/designs/carrier/favicon/logo.png";
                        seg.AdditionalInformation.Aircraft = segmentElem.EquipmentType.Name;
                        // A segment without an operating carrier falls back to the marketing
                        // carrier's name.
                        seg.AdditionalInformation.OperatedBy = segmentElem.OperatedBy != null ? segmentElem.OperatedBy.Name : segmentElem.Carrier.Name;
                        seg.AdditionalInformation.BaggeAllowance = "N/A";
                        seg.AdditionalInformation.Stepovers = "None";

                        lSegments.Add(seg);
                        i++;
                    }
                }
            }

            /*
             * Se agregan segmentos tipo TUR, por especificacion de las aerolineas de best bundle cuando un viaje es TUR hay que enviar un attr llamado tour
             * en el segmento correspondiente.
             */
            if (parameter.ContainsKey("TURSegments"))
            {
                // TUR segments must be a List<OtherSegment>; each is read through its
                // TravelData.Segment base for number and times.
                var turSegmentsCollection = parameter["TURSegments"] as List<OtherSegment>;

                if (turSegmentsCollection != null)
                    foreach (var tursegmentElem in turSegmentsCollection)
                    {
                        Segment seg = new Segment();
                        // The TUR segment number serves as both SegmentId and FlightNumber, and
                        // carrier, locations and descriptions are empty.
                        seg.SegmentId = ((Fenvato.TravelData.Segment)tursegmentElem).SegmentNumber.ToString();
                        seg.IsSelected = false;
                        seg.SegmentNumber = i;
                        seg.Carrier = string.Empty;
                        seg.FlightNumber = ((Fenvato.TravelData.Segment)tursegmentElem).SegmentNumber;
                        seg.StartDate = ((Fenvato.TravelData.Segment)tursegmentElem).StartDateTime;
                        seg.OriginCode = string.Empty;
                        seg.DestinationCode = string.Empty;
                        seg.Status = "AK";
                        seg.StartTime = ((Fenvato.TravelData.Segment)tursegmentElem).StartDateTime;
                        seg.EndTime = ((Fenvato.TravelData.Segment)tursegmentElem).EndDateTime;
                        seg.OriginCityName = string.Empty;
                        seg.DestinationCityName = string.Empty;
                        seg.ConnectingFromSegment = false;
                        seg.ConnectingToSegment = false;
                        seg.AvailDispType = "G";
                        seg.AvailavilityType = "Unknown";
                        seg.AirportDestinationDescription = string.Empty;
                        seg.AirportOriginDescription = string.Empty;
                        seg.CabinClass = string.Empty;
                        // A zero TimeSpan gives the text "00:00:00", unlike the "Xh MM" form used
                        // for regular segments.
                        seg.Duration = new TimeSpan(0).ToString();
                        seg.IconUrl = "https://www.carrier.example/etc/designs/carrier/favicon/logo.png";
                        seg.AdditionalInformation.Aircraft = string.Empty;
                        seg.AdditionalInformation.OperatedBy = string.Empty;
                        seg.AdditionalInformation.BaggeAllowance = "N/A";
                        seg.AdditionalInformation.Stepovers = "None";
                        lSegments.Add(seg);
                        i++;
                    }
            }

            return lSegments;
        }

        /// <summary>
        /// Metodo para obtener los segmentos del request.
        /// </summary>
        /// <param name="legs"></param>
        /// <returns></returns>
        private List<Segment> GetSegmentsFromFlightGroupCollection(Collection<FlightLeg> legs)
        {
            // Walks legs, then flights within each leg, then segments; null legs give an empty
            // list.
            var lSegments = new List<Segment>();

            if (legs != null)
            {
                foreach (FlightLeg airLeg in legs)
                {
                    foreach (var airFlight in airLeg)
                    {
                        foreach (Fenvato.TravelData.AirSegment segmentElem in airFlight)
                        {
                            Segment seg = new Segment();
                            // Unlike GetSegments, no SegmentNumber is set here, while the
                            // formatted Origin, Destination and date texts are filled in.
                            seg.SegmentId = ((Fenvato.TravelData.Segment)segmentElem).Id.ToString();
                            seg.IsSelected = false;
                            seg.Carrier = segmentElem.Carrier.Code;
                            seg.FlightNumber = segmentElem.FlightNumber;
                            seg.StartDate = ((Fenvato.TravelData.Segment)segmentElem).StartDateTime;
                            seg.OriginCode = segmentElem.Origin.Code;
                            seg.DestinationCode = segmentElem.Destination.Code;
                            seg.Status = "AK";
                            seg.StartTime = ((Fenvato.TravelData.Segment)segmentElem).StartDateTime;
                            seg.EndTime = ((Fenvato.TravelData.Segment)segmentElem).EndDateTime;
                            seg.OriginCityName = segmentElem.Origin.CityName;
                            seg.DestinationCityName = segmentElem.Destination.CityName;
                            seg.ConnectingFromSegment = segmentElem.ConnectingFromSegment != null;
                            seg.ConnectingToSegment = segmentElem.ConnectingToSegment != null;
                            seg.AvailDispType = "G";
                            seg.AvailavilityType = "Unknown";
                            seg.AirportDestinationDescription = segmentElem.Destination.Name;
                            seg.AirportOriginDescription = segmentElem.Origin.Name;
                            seg.CabinClass = segmentElem.BookingClass;
                            seg.Duration = CalculateDuration(((Fenvato.TravelData.Segment)segmentElem).EndDateTime, ((Fenvato.TravelData.Segment)segmentElem).StartDateTime);
                            seg.IconUrl = "https://www.carrier.example/etc/designs/carrier/favicon/logo.png";
                            seg.AdditionalInformation.Aircraft = segmentElem.EquipmentType.Name;
                            // A segment without an operating carrier falls back to the marketing
                            // carrier, as in GetSegments.
                            seg.AdditionalInformation.OperatedBy = segmentElem.OperatedBy != null ? segmentElem.OperatedBy.Name : segmentElem.Carrier.Name;
                            seg.AdditionalInformation.BaggeAllowance = "N/A";
                            seg.AdditionalInformation.Stepovers = "None";

                            // Origin and destination text take the form "Airport, City (CODE)"
                            // from fields set just above, so these calls must stay after them.
                            seg.Origin = GetSegmentDescription(seg.AirportOriginDescription, seg.OriginCityName, seg.OriginCode);
                            seg.Destination = GetSegmentDescription(seg.AirportDestinationDescription, seg.DestinationCityName, seg.DestinationCode);

                            // Date texts use the same culture lookup as token language, so they
                            // change with the application language setting.
                            seg.OriginDateTime = GetSegmentDateTime(seg.StartTime);
                            seg.DestinationDateTime = GetSegmentDateTime(seg.EndTime);

                            lSegments.Add(seg);
                        }
                    }
                }
            }

            return lSegments;
        }

        /// <summary>
        /// Metodo para serializar el objeto a XML para el request
        /// </summary>
        /// <param name="vsdRequest"></param>
        /// <returns></returns>
        private XElement SerializeToXml(VendorSpecificData vsdRequest)
        {
            // Serializes with no XML declaration and indentation into a string, then parses that
            // string back into an XElement for the caller.
            XmlSerializer serializer = new XmlSerializer(vsdRequest.GetType());
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                Indent = true,
                Encoding = Encoding.UTF8
            };
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWrite = XmlWriter.Create(sb, settings);
            serializer.Serialize(xmlWrite, vsdRequest);
            return XElement.Parse(sb.ToString());
        }

        /// <summary>
        ///Metodo para obtener el CultureInfo
        /// </summary>
        /// <returns></returns>
        private CultureInfo GetCultureInfo()
        {
            // Uses the application language setting when non-empty, else the current thread
            // culture name; an unknown culture name throws CultureNotFoundException, and a new
            // CultureInfo is created on each call.
            return new CultureInfo(string.IsNullOrEmpty(Fenvato.Smartpoint.Properties.Settings.Default.Language) ? System.Threading.Thread.CurrentThread.CurrentCulture.Name : Fenvato.Smartpoint.Properties.Settings.Default.Language);
        }

        /// <summary>
        /// Metodo para obtener el tiempo de vuelo para cada segmento
        /// </summary>
        /// <param name="endDate"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        private string CalculateDuration(DateTime endDate, DateTime startDate)
        {
            // Only the Hours and Minutes components are used, so whole days are dropped. Example:
            // 1 hour 5 minutes gives "1h 05", and 26 hours 30 minutes gives "2h 30".
            var duration = endDate.Subtract(startDate);
            string hours = duration.Hours.ToString();
            string mins = duration.Minutes.ToString().PadLeft(2, '0');
            return hours + "h" + " " + mins;
        }

        private string GetSegmentDescription(string airport, string cityName, string code)
        {
            // Null parts become empty text, leaving the separators in place.
            return airport + ", " + cityName + " (" + code + ")";
        }

        private string GetSegmentDateTime(DateTime? date)
        {
            // Returns an empty string for a null date; GetCultureInfo never returns null, so only
            // the date decides.
            string result = string.Empty;
            CultureInfo culture = this.GetCultureInfo();

            if (date != null && culture != null)
            {
                // Day and month names are cut to their first three characters in the chosen
                // culture.
                var day = ((DateTime)date).ToString("dddd", culture.DateTimeFormat).Substring(0, 3);
                var month = ((DateTime)date).ToString("MMMM", culture.DateTimeFormat).Substring(0, 3);
                var number = ((DateTime)date).Day.ToString();
                var year = ((DateTime)date).Year.ToString();
                // The time has no format provider, so its AM/PM marker follows the thread's
                // current culture, not the chosen one.
                var time = ((DateTime)date).ToString("hh:mm tt");

                var separator = " ";

                // The separator before " at " leaves two spaces, giving "<day> <month> <date>
                // <year>  at hh:mm tt".
                result = day + separator + month + separator + number + separator + year + separator + " at " + time;
            }

            return result;
        }
    }
}
