/*
 * Builds XML request messages for car availability, car description, car location index and car
 * rules queries, and turns the matching XML replies into response objects. Each Create method
 * starts from GeneralHelper.CreateRootNode and adds one ...Mods child. It then appends most
 * elements only when the matching search field is set, so a missing or default value usually
 * produces no element. The Parse methods read the reply with XPath, mostly absolute // paths, copy
 * each value into new result objects and wrap lists as read-only collections. Paging state moves
 * between the two sides: ParseCarListResponse and ParseCarIndexResponse keep the MoreAvailQual
 * markup, and the list and index request builders send it back when given that earlier response.
 * Rules parsing is split across private helpers that share one rule set and the decimal count read
 * once from NumDecs.
 */
namespace Fenvato.TravelData.Factory.Elsavan
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    using Fenvato.CommonLibrary.Helpers;
    using Fenvato.TravelData.Car.Response;
    using Fenvato.TravelData.Converters;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Properties;

    using Extensions = Fenvato.TravelData.Helpers.Extensions;

    /// <summary>
    /// Every method is static and keeps no state between calls; the only links between calls are
    /// values the caller passes on, such as the saved MoreAvailQual markup or the availability
    /// DBKey.
    /// </summary>
    internal static class CarHelper
    {
        /// <summary>
        /// Validates the search first, so an invalid search throws before any XML is built. Fields
        /// go into CarAvailMods in a fixed order, and most are written only when set: a null
        /// location, an empty string, a NotSet or DefaultForCity enum, a false flag or a zero rate
        /// leaves its element out. StartDt, EndDt, their times, SortBy and VCodeAry are always
        /// written.
        /// </summary>
        internal static XmlNode CreateCarAvailabilityRequest(Fenvato.TravelData.Search.CarAvailabilitySearch availabilitySearch, string databaseKey, string version)
        {
            availabilitySearch.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode("VPCarStandardAvail", version);
            XmlNode carAvailMods = rootNode.AddNode("CarAvailMods");

            carAvailMods.AddNode("StartDt", availabilitySearch.PickupDateTime.ToWebServiceDateString());
            // The pickup time is written as 24-hour HHmm with the invariant culture, so 2:05 PM
            // becomes 1405 whatever the thread culture is; the drop-off time below uses the same
            // format.
            carAvailMods.AddNode("StartTm", availabilitySearch.PickupDateTime.ToString("HHmm", DateTimeFormatInfo.InvariantInfo));
            if (availabilitySearch.Location != null)
            {
                carAvailMods.AddNode("Pt", availabilitySearch.Location.Code);
            }

            carAvailMods.AddNodeIfNotNull("RefPt", availabilitySearch.ReferencePoint);

            carAvailMods.AddNode("EndDt", availabilitySearch.DropOffDateTime.ToWebServiceDateString());
            carAvailMods.AddNode("EndTm", availabilitySearch.DropOffDateTime.ToString("HHmm", DateTimeFormatInfo.InvariantInfo));
            // LocnCat is sent only for categories other than DefaultForCity; the default category
            // is expressed by leaving the element out.
            if (availabilitySearch.LocationType != Fenvato.TravelData.CarPickupLocation.DefaultForCity)
            {
                carAvailMods.AddNode("LocnCat", availabilitySearch.LocationType.ToCode());
            }

            // Each specific pickup location becomes one ExactV entry, in list order. The location
            // number is padded to at least two digits, so 7 is sent as 07 and 123 stays 123.
            if (availabilitySearch.SpecificLocations.Count > 0)
            {
                XmlNode exactvAry = carAvailMods.AddNode("ExactVAry");
                foreach (CarVendorLocation location in availabilitySearch.SpecificLocations)
                {
                    XmlNode exactv = exactvAry.AddNode("ExactV");
                    exactv.AddNode("Vnd", location.Vendor.Code);
                    exactv.AddNode("City", location.City.Code);
                    exactv.AddNode("LocnCat", location.Category.LocationOneLetter());
                    exactv.AddNode("LocnNum", location.Number.ToString("00", NumberFormatInfo.InvariantInfo));
                }
            }

            // RateType is omitted when NotSet, and RateCat when null or empty; both are
            // independent of the specific rate code sent as Rate further down.
            if (availabilitySearch.RateType != Fenvato.TravelData.CarRateType.NotSet)
            {
                carAvailMods.AddNode("RateType", availabilitySearch.RateType.ToCode());
            }

            if (!string.IsNullOrEmpty(availabilitySearch.RateCategory))
            {
                carAvailMods.AddNode("RateCat", availabilitySearch.RateCategory);
            }

            // EndLocn is written only when there is a drop-off city and no specific drop-off
            // locations. When specific drop-off locations exist,
            // AddCorporateDiscountAndFrequentRenterCards sends the first of them inside VCodeAry
            // instead.
            if (availabilitySearch.DropOffLocation != null && availabilitySearch.SpecificDropOffLocations.Count == 0)
            {
                carAvailMods.AddNode("EndLocn", availabilitySearch.DropOffLocation.Code);
            }

            // The distance and direction text goes into a CDATA section, so characters such as <
            // or & pass through without escaping. If carAvailMods had no owner document, DistDir
            // would be left as an empty element.
            if (availabilitySearch.DistanceSearch != null)
            {
                XmlNode distDirNode = carAvailMods.AddNode("DistDir");
                if (carAvailMods.OwnerDocument != null)
                {
                    XmlNode cdataNode = carAvailMods.OwnerDocument.CreateCDataSection(availabilitySearch.DistanceSearch.ToCode());
                    distDirNode.AppendChild(cdataNode);
                }
            }

            if (availabilitySearch.Currency != null)
            {
                carAvailMods.AddNode("Currency", availabilitySearch.Currency.Code);
            }

            carAvailMods.AddNodeIfNotNull("Rate", availabilitySearch.SpecificRateCode);

            // These switches only ever send Y; a false value leaves the element out instead of
            // sending N.
            if (availabilitySearch.GuaranteedRatesOnly)
            {
                carAvailMods.AddNode("GuarRateInd", "Y");
            }

            if (availabilitySearch.UnlimitedMileageOnly)
            {
                carAvailMods.AddNode("UnlimitedMilesInd", "Y");
            }

            // The two rate bounds are independent: a zero or negative value omits that bound, so
            // LowestRate 50 with HighestRate 0 sends only LowRateRange 50, formatted with the
            // invariant culture.
            if (availabilitySearch.LowestRate > 0)
            {
                carAvailMods.AddNode("LowRateRange", availabilitySearch.LowestRate.ToString(NumberFormatInfo.InvariantInfo));
            }

            if (availabilitySearch.HighestRate > 0)
            {
                carAvailMods.AddNode("HighRateRange", availabilitySearch.HighestRate.ToString(NumberFormatInfo.InvariantInfo));
            }

            // UnvalidatedReq uses the bool overload of AddNode, unlike the Y strings used for the
            // other flags.
            if (availabilitySearch.UnvalidatedRates)
            {
                carAvailMods.AddNode("UnvalidatedReq", true);
            }

            // TSInd N is sent only when travel screen preferences are to be ignored; otherwise the
            // element is left out.
            if (availabilitySearch.IgnoreTravelScreenPreferences)
            {
                carAvailMods.AddNode("TSInd", "N");
            }

            // Only ApproximateTotal maps to A; every other sort order sends U, so SortBy is always
            // present.
            if (availabilitySearch.SortOrder == Fenvato.TravelData.CarAvailabilitySortOrder.ApproximateTotal)
            {
                carAvailMods.AddNode("SortBy", "A");
            }
            else
            {
                carAvailMods.AddNode("SortBy", "U");
            }

            // Vendors become numbered sibling elements rather than a list: with three vendors the
            // loop writes CarV1, CarV2 and CarV3 in collection order. The counter starts at 1 to
            // match those names.
            int arrayIndex = 1;
            foreach (CarRentalVendor carVendor in availabilitySearch.CarRentalVendors)
            {
                carAvailMods.AddNode("CarV" + arrayIndex.ToString(NumberFormatInfo.InvariantInfo), carVendor.Code);
                arrayIndex++;
            }

            // Car types follow the same numbering as vendors, with their own counter, so two car
            // types give CarType1 and CarType2 no matter how many vendors came before.
            int arrayCarTypeIndex = 1;
            foreach (CarType carType in availabilitySearch.CarTypes)
            {
                carAvailMods.AddNode("CarType" + arrayCarTypeIndex.ToString(NumberFormatInfo.InvariantInfo), carType.ToCode());
                arrayCarTypeIndex++;
            }

            // Runs after the other fields, so VCodeAry is placed after them in CarAvailMods. The
            // helper always appends VCodeAry, and leaves it empty when there are neither
            // identifiers nor drop-off locations.
            AddCorporateDiscountAndFrequentRenterCards(carAvailMods, availabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers, availabilitySearch.SpecificDropOffLocations);

            // A non-empty database key makes this a follow-up request: MoreInd Y plus DBKey, the
            // same element name that ParseAvailabilityResponse reads into MoreTokenText.
            if (!string.IsNullOrEmpty(databaseKey))
            {
                carAvailMods.AddNode("MoreInd", "Y");
                carAvailMods.AddNode("DBKey", databaseKey);
            }

            return rootNode;
        }

        /// <summary>
        /// Shortcut for a description request that asks for the keyword list: it sends the single
        /// keyword CARS, no second or third keyword, and sets the keyword-list flag.
        /// </summary>
        internal static XmlNode CreateCarDescriptionKeywordRequest(CarRentalSegment carRentalSegment, string version)
        {
            return CarHelper.CreateCarDescriptionRequest(carRentalSegment, "CARS", string.Empty, string.Empty, true, version);
        }

        /// <summary>
        /// keyword1 is required, and a null or empty value throws ArgumentNullException before
        /// anything is built. keyword2 and keyword3 are optional; each adds another Keyword under
        /// KeywordAry in that order. The segment supplies the date, city, one-letter location
        /// category, location number and vendor that identify the rental location, and none of
        /// these are null-checked.
        /// </summary>
        internal static XmlNode CreateCarDescriptionRequest(CarRentalSegment carRentalSegment, string keyword1, string keyword2, string keyword3, bool retrieveKeywordList, string version)
        {
            if (string.IsNullOrEmpty(keyword1))
            {
                throw new ArgumentNullException("keyword1");
            }

            XmlNode rootNode = GeneralHelper.CreateRootNode("CarDescription", version);
            XmlNode carDescMods = rootNode.AddNode("CarDescMods");

            carDescMods.AddNode("StartDt", carRentalSegment.StartDateTime.ToWebServiceDateString());
            carDescMods.AddNode("City", carRentalSegment.Location.Code);
            carDescMods.AddNode("LocnCat", carRentalSegment.LocationCategory.LocationOneLetter());

            carDescMods.AddNode("LocnNum", carRentalSegment.LocationNumber.ToString("00", DateTimeFormatInfo.InvariantInfo));
            carDescMods.AddNode("CarSupplier", carRentalSegment.Vendor.Code);

            XmlNode keywordArray = carDescMods.AddNode("KeywordAry");
            keywordArray.AddNode("Keyword", keyword1);

            if (!string.IsNullOrEmpty(keyword2))
            {
                keywordArray.AddNode("Keyword", keyword2);
            }

            if (!string.IsNullOrEmpty(keyword3))
            {
                keywordArray.AddNode("Keyword", keyword3);
            }

            if (retrieveKeywordList)
            {
                carDescMods.AddNode("WantKeyworkList", "Y");
            }

            return rootNode;
        }

        /// <summary>
        /// Builds a CarIndex request from a locations search. Passing the earlier
        /// CarRentalLocationsResponse asks for the next page: MoreAvailInd is set and the
        /// MoreAvailQual markup stored on that response is copied back.
        /// </summary>
        internal static XmlNode CreateCarListRequest(Fenvato.TravelData.Search.CarRentalLocationsSearch searchCriteria, CarRentalLocationsResponse carListResponse, string version)
        {
            searchCriteria.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode("CarIndex", version);
            XmlNode carIndexMods = rootNode.AddNode("CarIndexMods");

            carIndexMods.AddNode("StartDt", searchCriteria.StartDate.ToWebServiceDateString());
            // Location is read without a null check, so the search must carry one;
            // ValidateSearchParameters runs first.
            carIndexMods.AddNode("Airp", searchCriteria.Location.Code);

            if (searchCriteria.Vendor != null)
            {
                carIndexMods.AddNode("CarV1", searchCriteria.Vendor.Code);
            }

            // RefPt is written only for a non-empty reference point.
            if (!string.IsNullOrEmpty(searchCriteria.ReferencePoint))
            {
                carIndexMods.AddNode("RefPt", searchCriteria.ReferencePoint);
            }

            if (carListResponse != null)
            {
                carIndexMods.AddNode("MoreAvailInd", true);

                XmlNode moreAvailQual = carIndexMods.AddNode("MoreAvailQual");

                // MoreLocationCode holds the inner markup of an earlier MoreAvailQual, so it is
                // wrapped in a MoreAvailQual root to parse it as one document. Each direct child
                // is then recreated under the new MoreAvailQual from its name and InnerText, so a
                // child that had nested elements is flattened to its text.
                string nodeText = "<MoreAvailQual>" +
                    carListResponse.MoreLocationCode +
                    "</MoreAvailQual>";

                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                // A null XmlResolver stops LoadXml from resolving external entities or DTD
                // references in the loaded text.
                document.XmlResolver = null;
                document.LoadXml(nodeText);

                // The parsed document's only child is the MoreAvailQual root, so the inner loop
                // walks that root's children.
                foreach (XmlNode node in document.ChildNodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        moreAvailQual.AddNode(childNode.Name, childNode.InnerText);
                    }
                }
            }

            return rootNode;
        }

        /// <summary>
        /// Builds a CarIndex request from a CarIndexSearch. Unlike CreateCarListRequest it can add
        /// LocnCat, specific location preferences and a CDATA distance and direction. It takes up
        /// to three vendors in the fixed slots CarV1 to CarV3, and it inserts the saved
        /// MoreAvailQual markup directly.
        /// </summary>
        internal static XmlNode CreateCarIndexRequest(Fenvato.TravelData.Car.Request.CarIndexSearch searchCriteria, CarIndexResponse carListResponse, string version)
        {
            searchCriteria.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode("CarIndex", version);
            XmlNode carIndexMods = rootNode.AddNode("CarIndexMods");


            carIndexMods.AddNode("StartDt", searchCriteria.StartDt.ToWebServiceDateString());
            if (searchCriteria.Airp != null)
            {
                carIndexMods.AddNode("Airp", searchCriteria.Airp.Code);
            }

            if (searchCriteria.LocnCat != Fenvato.TravelData.CarPickupLocation.DefaultForCity)
            {
                carIndexMods.AddNode("LocnCat", searchCriteria.LocnCat.ToCode());
            }

            // The null-conditional count makes a null list behave like an empty one: null?.Count >
            // 0 is false, so no SpecificLocnPrefAry is written.
            if (searchCriteria.SpecificLocnPrefAry?.Count > 0)
            {
                XmlNode specificLocnPrefArray = carIndexMods.AddNode("SpecificLocnPrefAry");
                foreach (CarVendorLocation location in searchCriteria.SpecificLocnPrefAry)
                {
                    XmlNode specificLocnPref = specificLocnPrefArray.AddNode("SpecificLocnPref");
                    specificLocnPref.AddNode("Supplier", location.Vendor.Code);
                    specificLocnPref.AddNode("City", location.City.Code);
                    specificLocnPref.AddNode("LocnCat", location.Category.LocationOneLetter());
                    specificLocnPref.AddNode("LocnNum", location.Number.ToString("00", NumberFormatInfo.InvariantInfo));
                }
            }

            // Each vendor slot is checked on its own, so a null CarV1 with a set CarV2 writes only
            // CarV2 and leaves no CarV1 element.
            if (searchCriteria.CarV1 != null)
            {
                carIndexMods.AddNode("CarV1", searchCriteria.CarV1.Code);
            }

            if (searchCriteria.CarV2 != null)
            {
                carIndexMods.AddNode("CarV2", searchCriteria.CarV2.Code);
            }

            if (searchCriteria.CarV3 != null)
            {
                carIndexMods.AddNode("CarV3", searchCriteria.CarV3.Code);
            }

            if (!string.IsNullOrEmpty(searchCriteria.RefPt))
            {
                carIndexMods.AddNode("RefPt", searchCriteria.RefPt);
            }

            if (searchCriteria.DistDir != null)
            {
                XmlNode distDirNode = carIndexMods.AddNode("DistDir");
                if (carIndexMods.OwnerDocument != null)
                {
                    XmlNode cdataNode = carIndexMods.OwnerDocument.CreateCDataSection(searchCriteria.DistDir.ToCode());
                    distDirNode.AppendChild(cdataNode);
                }
            }

            if (carListResponse != null)
            {
                carIndexMods.AddNode("MoreAvailInd", true);

                XmlNode moreAvailQual = carIndexMods.AddNode("MoreAvailQual");

                // Setting InnerXml parses the stored markup in place, so nested elements keep
                // their structure, unlike the child-by-child copy in CreateCarListRequest. The
                // text must be well-formed XML content, or the assignment throws.
                moreAvailQual.InnerXml = carListResponse.MoreLocationCode;
            }

            return rootNode;
        }

        /// <summary>
        /// Builds a CarRules request for one segment taken from availability. Every core field is
        /// written without a check, so the segment must carry Location, Vendor, CarType, RateType
        /// and RateCategory values; only DropLocation, Currency and PromotionalCode are optional.
        /// </summary>
        internal static XmlNode CreateCarRulesRequest(CarRentalSegment segment, string dropOffLocationNumber, string version)
        {
            XmlNode rootNode = GeneralHelper.CreateRootNode("CarRules", version);
            XmlNode carRulesMods = rootNode.AddNode("CarRulesMods");

            carRulesMods.AddNode("SegNum", segment.SegmentNumber);
            carRulesMods.AddNode("StartDt", segment.StartDateTime.ToWebServiceDateString());
            carRulesMods.AddNode("StartTm", segment.StartDateTime.ToWebServiceTimeString());
            carRulesMods.AddNode("Pt", segment.Location.Code);
            carRulesMods.AddNode("LocnCat", segment.LocationCategory.LocationOneLetter());
            carRulesMods.AddNode("LocnExpansion", segment.LocationExpansion);

            carRulesMods.AddNode("LocnNum", segment.LocationNumber.ToString("00", NumberFormatInfo.InvariantInfo));
            carRulesMods.AddNode("EndDt", segment.EndDateTime.ToWebServiceDateString());
            carRulesMods.AddNode("EndTm", segment.EndDateTime.ToWebServiceTimeString());
            carRulesMods.AddNode("CarVendor", segment.Vendor.Code);
            // The car type is sent as its PseudoTypeCode. YieldMgmtNumExt and ReferenceDBKeyExt
            // carry the values ParseSingleAvailabilityResponse read from InclRateQual, so a
            // segment parsed without that block sends them unset.
            carRulesMods.AddNode("CarType", segment.CarType.PseudoTypeCode);
            carRulesMods.AddNode("YieldMgmtNumExt", segment.YieldManagementCode);

            carRulesMods.AddNode("RateType", segment.RateType.ToCode());
            carRulesMods.AddNode("RateCat", segment.RateCategory.ToCode());
            carRulesMods.AddNode("RateCode", segment.RateCode);

            // A given drop-off location number is appended to the city code with no separator, so
            // city XYZ and number 03 give DropLocn XYZ03. Without a number only the code is sent,
            // and with no drop location the element is left out.
            if (segment.DropLocation != null)
            {
                if (!string.IsNullOrEmpty(dropOffLocationNumber))
                {
                    carRulesMods.AddNode("DropLocn", segment.DropLocation.Code + dropOffLocationNumber);
                }
                else
                {
                    carRulesMods.AddNode("DropLocn", segment.DropLocation.Code);
                }
            }

            if (segment.Currency != null)
            {
                carRulesMods.AddNode("Currency", segment.Currency.Code);
            }

            carRulesMods.AddNode("ReferenceDBKeyExt", segment.ReferenceDatabaseKey);
            carRulesMods.AddNode("ReturnRuleTextInd", "Y");

            // A promotional code is sent as one optional field with ID PC inside OptFldAry;
            // without a code no OptFldAry is written.
            if (!string.IsNullOrEmpty(segment.PromotionalCode))
            {
                XmlNode optionalFieldArray = carRulesMods.AddNode("OptFldAry");

                XmlNode optionalField = optionalFieldArray.AddNode("OptFld");
                optionalField.AddNode("ID", "PC");
                optionalField.AddNode("Data", segment.PromotionalCode);
            }

            return rootNode;
        }

        /// <summary>
        /// Assembles the whole availability result from one reply. Each section is read on its own
        /// with absolute // paths. The lists built here end up empty when their nodes are missing,
        /// so a reply that holds only errors still yields empty vendors, alerts, texts and segments
        /// alongside the error messages.
        /// </summary>
        internal static CarAvailabilityResponse ParseAvailabilityResponse(XmlNode response, Fenvato.TravelData.Search.CarAvailabilitySearch availabilitySearch, CommunicationFactory factory)
        {
            CarAvailabilityResponse result = new CarAvailabilityResponse();

            result.MoreAvailabilityAvailable = response.ToBool("//CarAvailDetail/DataQual/MoreCarsInd");
            result.MoreTokenText = response.ToString("//CarAvailDetail/DataQual/DBKey");
            result.ReferencePoint = response.ToString("//CarAvailDetail/DataQual/RefPt");

            // When the availability DataQual has no RefPt, the reference name from a CarIndex
            // section of the same reply is used instead.
            if (string.IsNullOrEmpty(result.ReferencePoint))
            {
                result.ReferencePoint = response.ToString("//CarIndex/DataQual/RefName");
            }

            // Vendor locations come from the CarIndexDetail section even in an availability reply.
            // Each one takes its distance unit from the reply-wide CarIndex/DataQual/DistUnit.
            XmlNodeList vendorNodes = response.SelectNodes("//CarIndexDetail/LocnAry/Locn");
            System.Collections.Generic.List<CarVendorLocation> vendors = new System.Collections.Generic.List<CarVendorLocation>();
            if (vendorNodes != null)
            {
                foreach (XmlNode vendorNode in vendorNodes)
                {
                    CarVendorLocation location = new CarVendorLocation();
                    location.Vendor = new CarRentalVendor(vendorNode.ToString("Vnd"));

                    switch (vendorNode.ToString("LinkInd"))
                    {
                        case "L":
                        case "W":
                            location.VendorIsLinkVendor = true;
                            break;
                        case "I":
                        case "J":
                            location.VendorIsInsideAvailabilityVendor = true;
                            break;
                    }

                    location.PrimeLocation = vendorNode.ToBool("PrimeLocn", "P");
                    location.City = new IataLocation(vendorNode.ToString("City"), LocationType.AirportOrCityAirportPreferred);

                    location.Category = vendorNode.ToString("LocnCat").ConvertToCarLocation();
                    location.Number = vendorNode.ToInt("LocnNum");
                    location.Address = vendorNode.ToString("LocnAddr");

                    location.Direction = GeneralHelper.ParseDirectionParameters(
                    vendorNode.ToString("Dir"),
                    vendorNode.ToString("Dist"),
                    response.ToString("//CarIndex/DataQual/DistUnit"));

                    vendors.Add(location);
                }
            }

            result.VendorLocations = vendors.AsReadOnly();

            // Each CarDetail becomes one segment, in reply order. The search is passed along
            // because the segment dates, drop location and promotional code come from it rather
            // than from the reply.
            XmlNodeList carNodes = response.SelectNodes("//CarAvailDetail/DataQual/CarDetailAry/CarDetail");
            if (carNodes != null)
            {
                foreach (XmlNode carNode in carNodes)
                {
                    result.SegmentList.Add(CarHelper.ParseSingleAvailabilityResponse(carNode, availabilitySearch, factory));
                }
            }

            XmlNodeList carErrNodes = response.SelectNodes("//CarVErrors/VErrAry/VErrInfo");
            System.Collections.Generic.List<CarVendorAlert> alerts = new System.Collections.Generic.List<CarVendorAlert>();
            if (carErrNodes != null)
            {
                foreach (XmlNode carErrNode in carErrNodes)
                {
                    CarVendorAlert alert = new CarVendorAlert();
                    alert.LocationCode = carErrNode.ToString("Locn");
                    // A vendor is attached to an alert only when Vnd is non-empty, so an alert for
                    // a whole location leaves Vendor unset.
                    if (!string.IsNullOrEmpty(carErrNode.ToString("Vnd")))
                    {
                        alert.Vendor = new CarRentalVendor(carErrNode.ToString("Vnd"));
                    }

                    alert.Message = carErrNode.ToString("Msg");
                    alerts.Add(alert);
                }
            }

            result.VendorAlerts = alerts.AsReadOnly();
            // Similar names are read by ParseSimilarNames, which ParseCarIndexResponse also uses.
            result.Places = ParseSimilarNames(response).AsReadOnly();

            System.Collections.Generic.List<string> vendorMktgText = new System.Collections.Generic.List<string>();

            XmlNodeList vendornodes = response.SelectNodes("//CarAvailDetail/DataQual/MktgTxtAry/Txt");
            if (vendornodes != null)
            {
                foreach (XmlNode vendornode in vendornodes)
                {
                    vendorMktgText.Add(vendornode.InnerText);
                }
            }

            result.VendorMarketingText = vendorMktgText.AsReadOnly();

            // Add Rate Seperator Text
            System.Collections.Generic.List<string> rateSeparatorText = new System.Collections.Generic.List<string>();

            // The same RateSepText nodes are read twice: first as Txt values alone into
            // RateSeparatorText, then below as Num and Txt pairs into RateSepTextAry. Both
            // collections therefore have the same count and order.
            XmlNodeList rateSepText = response.SelectNodes("//CarAvailDetail/DataQual/RateSepTextAry/RateSepText");
            if (rateSepText != null)
            {
                foreach (XmlNode rateSeparators in rateSepText)
                {
                    rateSeparatorText.Add(rateSeparators.ToString("Txt"));
                }
            }

            // Add RateSepTextAry
            result.RateSeparatorText = rateSeparatorText.AsReadOnly();

            System.Collections.Generic.List<RateSepText> rateSepTextArray = new System.Collections.Generic.List<RateSepText>();
            XmlNodeList rateSepTextList = response.SelectNodes("//CarAvailDetail/DataQual/RateSepTextAry/RateSepText");

            if (rateSepTextList != null)
            {
                foreach (XmlNode list in rateSepTextList)
                {
                    rateSepTextArray.Add(new RateSepText
                    {
                        Num = list.ToString("Num"),
                        Txt = list.ToString("Txt"),
                    });
                }
            }

            result.RateSepTextAry = rateSepTextArray.AsReadOnly();

            // TravelScreenPreferences stays null when the reply has no TravelScreenDetail.
            result.TravelScreenPreferences = ParseTravelScreenPreferences(response);

            // The first HeadLineAd anywhere in the reply is handed over as is, and may be null
            // when none is present.
            XmlNode headLineAdsNode = response.SelectSingleNode("//HeadLineAd");
            result.AdvertisingHeadlines = GeneralHelper.ParseAdvertisingHeadlines(headLineAdsNode);

            System.Collections.Generic.List<string> errorMessages = new System.Collections.Generic.List<string>();

            // Errors are the plain text of each CarAvailDetail/ErrQual/Txt node, one message per
            // node.
            XmlNodeList errorNodes = response.SelectNodes("//CarAvailDetail/ErrQual/Txt");
            if (errorNodes != null)
            {
                foreach (XmlNode errorNode in errorNodes)
                {
                    errorMessages.Add(errorNode.InnerText);
                }
            }

            result.ErrorMessages = errorMessages.AsReadOnly();

            return result;
        }

        /// <summary>
        /// Parses the reply to a request from CreateCarListRequest. MoreAvailQual is read only when
        /// MoreAvail is set, and its inner markup is kept as MoreLocationCode so the next request
        /// can send it back.
        /// </summary>
        internal static CarRentalLocationsResponse ParseCarListResponse(XmlNode response)
        {
            CarRentalLocationsResponse result = new CarRentalLocationsResponse();

            result.MoreLocationsAvailable = response.ToBool("//CarIndex/DataQual/MoreAvail");

            if (result.MoreLocationsAvailable)
            {
                XmlNode moreLocationCode = response.SelectSingleNode("//CarIndex/DataQual/MoreAvailQual");

                if (moreLocationCode != null)
                {
                    result.MoreLocationCode = moreLocationCode.InnerXml;
                }
            }

            XmlNodeList vendorNodes = response.SelectNodes("//CarIndexDetail/LocnAry/Locn");
            System.Collections.Generic.List<CarVendorLocation> vendors = new System.Collections.Generic.List<CarVendorLocation>();
            if (vendorNodes != null)
            {
                foreach (XmlNode vendorNode in vendorNodes)
                {
                    CarVendorLocation location = new CarVendorLocation();
                    // Group is read here and in ParseCarIndexResponse, but not for the vendor
                    // locations of an availability reply.
                    location.GroupCode = vendorNode.ToString("Group");
                    location.Vendor = new CarRentalVendor(vendorNode.ToString("Vnd"));
                    switch (vendorNode.ToString("LinkInd"))
                    {
                        case "L":
                        case "W":
                            location.VendorIsLinkVendor = true;
                            break;
                        case "I":
                        case "J":
                            location.VendorIsInsideAvailabilityVendor = true;
                            break;
                    }

                    location.PrimeLocation = vendorNode.ToBool("PrimeLocn", "P");
                    location.Category = vendorNode.ToString("LocnCat").ConvertToCarLocation();
                    location.Number = vendorNode.ToInt("LocnNum");

                    location.Direction = GeneralHelper.ParseDirectionParameters(
                    vendorNode.ToString("Dir"),
                    vendorNode.ToString("Dist"),
                    response.ToString("//CarIndex/DataQual/DistUnit"));

                    location.City = new IataLocation(vendorNode.ToString("City"), LocationType.AirportOrCityAirportPreferred);
                    location.Address = vendorNode.ToString("LocnAddr");

                    vendors.Add(location);
                }
            }

            result.VendorLocations = vendors.AsReadOnly();

            System.Collections.Generic.List<string> errorMessages = new System.Collections.Generic.List<string>();

            // Only ErrQual elements with child nodes produce a message. Each message joins the Txt
            // and Err values behind two captions, as caption, Txt, semicolon, caption, Err. A
            // missing Txt or Err becomes an empty string, so an ErrQual holding only Err still
            // yields the text caption, followed by nothing.
            XmlNodeList errorNodes = response.SelectNodes("//CarIndex/ErrQual");
            if (errorNodes != null)
            {
                foreach (XmlNode errorNode in errorNodes)
                {
                    if (errorNode.HasChildNodes)
                    {
                        string errorTxt = errorNode.SelectSingleNode("Txt")?.InnerText ?? string.Empty;
                        string errMessage = errorNode.SelectSingleNode("Err")?.InnerText ?? string.Empty;
                        errorMessages.Add($"{NonLocalizableResources.CAR_INDEX_ERROR_TEXT_CAPTION} {errorTxt}; {NonLocalizableResources.CAR_INDEX_ERROR_MESSAGE_CAPTION} {errMessage}");
                    }
                }
            }

            result.ErrorMessages = errorMessages.AsReadOnly();
            return result;
        }

        /// <summary>
        /// Parses the reply to a request from CreateCarIndexRequest. Beyond what
        /// ParseCarListResponse reads, it also collects headline ads, similar names, the reference
        /// point, the distance unit and the state code. It reads location categories with
        /// ConvertToCarLocationForCarIndex instead of ConvertToCarLocation.
        /// </summary>
        internal static Fenvato.TravelData.Car.Response.CarIndexResponse ParseCarIndexResponse(XmlNode response)
        {
            Fenvato.TravelData.Car.Response.CarIndexResponse result = new Fenvato.TravelData.Car.Response.CarIndexResponse();

            XmlNode headLineAdNode = response.SelectSingleNode("//HeadLineAd");
            result.HeadLineAds = GeneralHelper.ParseAdvertisingHeadlines(headLineAdNode);
            result.SimilarNames = ParseSimilarNames(response).AsReadOnly();

            result.MoreLocationsAvailable = response.ToBool("//CarIndex/DataQual/MoreAvail");

            if (result.MoreLocationsAvailable)
            {
                XmlNode moreLocationCode = response.SelectSingleNode("//CarIndex/DataQual/MoreAvailQual");

                if (moreLocationCode != null)
                {
                    result.MoreLocationCode = moreLocationCode.InnerXml;
                }
            }

            // The reference point prefers RefName and falls back to City when RefName is empty, so
            // a reply that names only the city still gets one.
            result.ReferencePoint = string.IsNullOrEmpty(response.ToString("//CarIndex/DataQual/RefName")) ?
                response.ToString("//CarIndex/DataQual/City") :
                response.ToString("//CarIndex/DataQual/RefName");

            // DistanceUnit stays Unknown when the DistUnit node is missing; otherwise its text
            // goes through EnumHelper.ConvertToDistanceUnit.
            XmlNode distUnitNode = response.SelectSingleNode("//CarIndex/DataQual/DistUnit");
            DistanceUnit distanceUnit = DistanceUnit.Unknown;
            if (distUnitNode != null)
            {
                distanceUnit = EnumHelper.ConvertToDistanceUnit(distUnitNode.InnerText);
            }

            result.DistanceUnit = distanceUnit;

            result.StateCode = response.ToString("//CarIndex/DataQual/State");

            XmlNodeList vendorNodes = response.SelectNodes("//CarIndexDetail/LocnAry/Locn");
            System.Collections.Generic.List<CarVendorLocation> vendors = new System.Collections.Generic.List<CarVendorLocation>();
            if (vendorNodes != null)
            {
                foreach (XmlNode vendorNode in vendorNodes)
                {
                    CarVendorLocation location = new CarVendorLocation();
                    location.GroupCode = vendorNode.ToString("Group");
                    location.Vendor = new CarRentalVendor(vendorNode.ToString("Vnd"));
                    switch (vendorNode.ToString("LinkInd"))
                    {
                        case "L":
                        case "W":
                            location.VendorIsLinkVendor = true;
                            break;
                        case "I":
                        case "J":
                            location.VendorIsInsideAvailabilityVendor = true;
                            break;
                    }

                    location.PrimeLocation = vendorNode.ToBool("PrimeLocn", "P");
                    location.Category = vendorNode.ToString("LocnCat").ConvertToCarLocationForCarIndex();
                    location.Number = vendorNode.ToInt("LocnNum");

                    location.Direction = GeneralHelper.ParseDirectionParameters(
                    vendorNode.ToString("Dir"),
                    vendorNode.ToString("Dist"),
                    response.ToString("//CarIndex/DataQual/DistUnit"));

                    location.City = new IataLocation(vendorNode.ToString("City"), LocationType.AirportOrCityAirportPreferred);
                    location.Address = vendorNode.ToString("LocnAddr");

                    vendors.Add(location);
                }
            }

            result.CarIndexList = vendors.AsReadOnly();

            System.Collections.Generic.List<string> errorMessages = new System.Collections.Generic.List<string>();

            // Unlike ParseCarListResponse, errors here are the bare Txt values without captions,
            // and an ErrQual without Txt adds nothing.
            XmlNodeList errorNodes = response.SelectNodes("//CarIndex/ErrQual/Txt");
            if (errorNodes != null)
            {
                foreach (XmlNode errorNode in errorNodes)
                {
                    errorMessages.Add(errorNode.InnerText);
                }
            }

            result.ErrorMessages = errorMessages.AsReadOnly();
            return result;
        }

        /// <summary>
        /// Parses a CarRules reply into a rule set. CarRules/DataQual is matched relative to the
        /// given node, not anywhere in the document, and its absence throws
        /// InvalidOperationException. The order of the helper calls at the end matters:
        /// ExtraDayRulesPresent and Currency must be set before the helpers that read them.
        /// </summary>
        internal static CarRentalRuleSet ParseCarRules(XmlNode response)
        {
            CarRentalRuleSet carRentalRuleSet = new CarRentalRuleSet();

            XmlNode dataNode = response.SelectSingleNode("CarRules/DataQual");

            if (dataNode == null)
            {
                throw new System.InvalidOperationException("Car rules could not be retrieved.");
            }

            carRentalRuleSet.PickupDateTime = dataNode.ToDateTime("StartDt", "StartTm");
            carRentalRuleSet.Location = new IataLocation(dataNode.ToString("City"), LocationType.AirportOrCityAirportPreferred);
            carRentalRuleSet.LocationCategory = dataNode.ToString("LocnCat").ConvertToCarLocation();
            carRentalRuleSet.LocationExpansion = dataNode.ToString("LocnExpansion");
            carRentalRuleSet.LocationNumber = dataNode.ToInt("LocnNum");
            carRentalRuleSet.LocationCarRental = dataNode.ToString("LocnCarRental");

            carRentalRuleSet.PickupAddress = dataNode.ToString("PickUpAddr");
            carRentalRuleSet.PickupPhone = dataNode.ToString("PickUpPhone");

            carRentalRuleSet.DropOffDateTime = dataNode.ToDateTime("EndDt", "EndTm");

            carRentalRuleSet.Vendor = new CarRentalVendor(dataNode.ToString("VCode"));

            if (!string.IsNullOrEmpty(dataNode.ToString("AlternateV")))
            {
                carRentalRuleSet.AlternateVendor = new CarRentalVendor(dataNode.ToString("AlternateV"));
            }

            // Drop-off vendor, city, category and contact details are read only when DropOffInd is
            // set; otherwise those rule-set fields are not assigned.
            if (dataNode.ToBool("DropOffInd"))
            {
                AddDropOffInformation(carRentalRuleSet, dataNode);
            }

            // DropChargeApplies is derived from the amount, so an amount of 0 gives false even
            // when DropChargeInd is set. DropChargeIndicator keeps the reply's own flag
            // separately.
            carRentalRuleSet.DropChargeAmount = dataNode.ToDouble("DropChargeAmt", "NumDecs");
            carRentalRuleSet.DropChargeApplies = carRentalRuleSet.DropChargeAmount > 0;
            carRentalRuleSet.DropChargeIndicator = dataNode.ToBool("DropChargeInd");

            carRentalRuleSet.RateCodeDescription = dataNode.ToString("RateCodeDesc");
            carRentalRuleSet.HoursOfOperation = dataNode.ToString("HrsofOp");
            carRentalRuleSet.RateType = dataNode.ToString("RateType").ConvertToCarRateType();
            carRentalRuleSet.RateCode = dataNode.ToString("RateCode");
            carRentalRuleSet.RateCategory = dataNode.ToString("RateCat").ConvertToCarRateCategory();
            // CarType is built only for non-empty text, so a reply without it leaves CarType
            // unset.
            if (!string.IsNullOrEmpty(dataNode.ToString("CarType")))
            {
                carRentalRuleSet.CarType = new CarType(dataNode.ToString("CarType"));
            }

            carRentalRuleSet.CarTypeDescription = dataNode.ToString("CarTypeDesc");
            carRentalRuleSet.AllowedDropLocation = dataNode.ToString("DropInd").ConvertToAllowedDropLocation();
            carRentalRuleSet.YieldManagementNumber = dataNode.ToString("YieldMgmntNum");

            // The currency keeps NumDecs as its decimal digits. AddVendorRules later reuses those
            // digits for surcharges in the same currency.
            carRentalRuleSet.Currency = new Currency(dataNode.ToString("Currency"), dataNode.ToInt("NumDecs"));

            carRentalRuleSet.RateAmount = dataNode.ToDouble("RateAmt", "NumDecs");
            carRentalRuleSet.NumberOfRateUnits = dataNode.ToInt("NumRateUnits");
            carRentalRuleSet.NumberOfExtraDays = dataNode.ToInt("NumExtraDays");
            carRentalRuleSet.NumberOfExtraHours = dataNode.ToInt("NumExtraHrs");
            carRentalRuleSet.BaseTotalRate = dataNode.ToDouble("BaseRate", "NumDecs");
            carRentalRuleSet.DistanceUnit = dataNode.ToString("MilesorKilometers").ConvertToDistanceUnit();

            // An allowance that starts with UNL, after trimming and ignoring case, marks unlimited
            // mileage. Only a limited allowance is then read with ToInt, so the UNL text is never
            // passed to it.
            string mileage = dataNode.ToString("MileageAllowance");
            if (!string.IsNullOrEmpty(mileage) && mileage.Trim().StartsWith("UNL", System.StringComparison.OrdinalIgnoreCase))
            {
                carRentalRuleSet.IncludedMileagePerDayIsUnlimited = true;
            }

            if (!carRentalRuleSet.IncludedMileagePerDayIsUnlimited)
            {
                carRentalRuleSet.IncludedMileagePerDay = dataNode.ToInt("MileageAllowance");
            }

            carRentalRuleSet.ExtraMileageRate = dataNode.ToDouble("MileageRateAmt", "NumDecs");
            carRentalRuleSet.RequiredCharge = dataNode.ToString("RequiredChgs");

            // The advance booking limit is a count of units plus the unit itself, converted from
            // AdvBkUnit by ConvertToDurationMeasure.
            carRentalRuleSet.AdvanceBookingDurationUnit = dataNode.ToString("AdvBkUnit").ConvertToDurationMeasure();
            carRentalRuleSet.AdvanceBookingDuration = dataNode.ToInt("NumAdvBkUnits");

            // NumDecs is read once here and passed to the helpers for their amount reads, so all
            // rule amounts except the pay-now and pay-later ones use the same decimal count.
            int numberOfDecimals = dataNode.ToInt("NumDecs");

            // ExtraDayRulesPresent must be set before AddExtraDayAndHourRules, which reads it to
            // decide whether to parse ExtraDayQual.
            carRentalRuleSet.ExtraDayRulesPresent = dataNode.ToBool("ExtraDayFlag");

            AddExtraDayAndHourRules(carRentalRuleSet, dataNode, numberOfDecimals);
            AddAdditionalRules(carRentalRuleSet, dataNode, numberOfDecimals);

            AddComments(carRentalRuleSet, dataNode);

            // AddVendorRules gets the whole response rather than dataNode, because CarVendorRules
            // is looked up directly under the response node. It also reads ruleset.Currency, so it
            // has to run after the currency is set.
            AddVendorRules(response, carRentalRuleSet, numberOfDecimals);
            return carRentalRuleSet;
        }

        /// <summary>
        /// Parses a CarDescription reply for one segment and changes that segment as a side effect.
        /// When CityLocnQual is present, the location address, phone number and business hours are
        /// written into it. The keyword list is stored on the segment as well as returned.
        /// </summary>
        internal static ReadOnlyCollection<Keyword> ParseKeywordList(XmlNode response, CarRentalSegment carRentalSegment)
        {
            System.Collections.Generic.List<Keyword> keywordList = new System.Collections.Generic.List<Keyword>();
            XmlNode cityLocnQualNode = response.SelectSingleNode("//CarDesc/DataQual/CityLocnQual");

            if (cityLocnQualNode != null)
            {
                carRentalSegment.Address = cityLocnQualNode.ToString("LocnAddr");
                carRentalSegment.PhoneNumber = cityLocnQualNode.ToString("PhoneNum");
                carRentalSegment.HoursOfOperation = cityLocnQualNode.ToString("BusinessHrs");
            }


            // Each MenuQual entry becomes a Keyword from its Keyword and Desc values, in reply
            // order.
            XmlNodeList keywordNodeList = response.SelectNodes("//CarDescKeyword/TextAry/TextInfo/MenuQual");
            if (keywordNodeList != null)
            {
                foreach (XmlNode keywordNode in keywordNodeList)
                {
                    Keyword keyword = new Keyword();
                    keyword.Code = keywordNode.ToString("Keyword");
                    keyword.Description = keywordNode.ToString("Desc");
                    keywordList.Add(keyword);
                }
            }

            // Segment and caller each get a read-only wrapper over the same underlying list.
            carRentalSegment.Keywords = keywordList.AsReadOnly();
            return keywordList.AsReadOnly();
        }

        /// <summary>
        /// Writes VCodeAry into the availability request. With specific drop-off locations it
        /// writes exactly one VCode, which merges the first identifier's discount data with the
        /// first drop-off location. Without them it writes one VCode per identifier. VCodeAry
        /// itself is always added, and stays empty when both collections are null or empty.
        /// </summary>
        private static void AddCorporateDiscountAndFrequentRenterCards(XmlNode carAvailModsNode, Collection<FrequentCarRenterOrCorporateDiscount> frequentRenters, Collection<CarVendorLocation> specificDropOffLocations)
        {
            XmlNode vcodeAry = carAvailModsNode.AddNode("VCodeAry");

            if (specificDropOffLocations != null && specificDropOffLocations.Count > 0)
            {
                XmlNode vcodeNode = vcodeAry.AddNode("VCode");

                // Only the first identifier is used here; when drop-off locations are given, any
                // further identifiers are not sent.
                if (frequentRenters != null && frequentRenters.Count > 0)
                {
                    FrequentCarRenterOrCorporateDiscount firstFrequentRenter = frequentRenters.FirstOrDefault();
                    if (firstFrequentRenter != null)
                    {
                        vcodeNode.AddNodeIfNotNull("Vnd", firstFrequentRenter.Vendor.Code);
                        vcodeNode.AddNodeIfNotNull("CorpDiscNum", firstFrequentRenter.CorporateDiscountNumber);
                        vcodeNode.AddNodeIfNotNull("CustID", firstFrequentRenter.CardNumber);
                        vcodeNode.AddNodeIfNotNull("PromoCode", firstFrequentRenter.PromotionalCode);
                        vcodeNode.AddNodeIfNotNull("CustTourNum", firstFrequentRenter.TourNumber);
                    }
                }

                CarVendorLocation firstDropOffLocation = specificDropOffLocations.FirstOrDefault();

                // Vnd comes from the identifier when there are identifiers, and otherwise from the
                // first drop-off location's vendor. The two branches exclude each other, so the
                // VCode never gets two Vnd elements.
                if (frequentRenters == null || frequentRenters.Count == 0)
                {
                    if (firstDropOffLocation != null)
                    {
                        vcodeNode.AddNodeIfNotNull("Vnd", firstDropOffLocation.Vendor.Code);
                    }
                }

                // The drop-off location is sent as Pt, a one-letter category and a two-digit
                // number, so number 5 becomes 05.
                if (firstDropOffLocation != null)
                {
                    vcodeNode.AddNodeIfNotNull("Pt", firstDropOffLocation.City.Code);
                    vcodeNode.AddNodeIfNotNull("LocnCat", firstDropOffLocation.Category.LocationOneLetter());
                    vcodeNode.AddNodeIfNotNull("LocnNum", firstDropOffLocation.Number.ToString("00", NumberFormatInfo.InvariantInfo));
                }
            }
            else if (frequentRenters != null && frequentRenters.Count > 0)
            {
                // Each identifier gets its own VCode, in collection order. Vendor.Code is read
                // from every identifier, so each one must have a vendor.
                foreach (FrequentCarRenterOrCorporateDiscount identifier in frequentRenters)
                {
                    XmlNode vcode = vcodeAry.AddNode("VCode");
                    vcode.AddNodeIfNotNull("Vnd", identifier.Vendor.Code);
                    vcode.AddNodeIfNotNull("CorpDiscNum", identifier.CorporateDiscountNumber);
                    vcode.AddNodeIfNotNull("CustID", identifier.CardNumber);
                    vcode.AddNodeIfNotNull("PromoCode", identifier.PromotionalCode);
                    vcode.AddNodeIfNotNull("CustTourNum", identifier.TourNumber);
                }
            }
        }

        /// <summary>
        /// Reads the RuleInfoQual block of rental limits, deposit, rate guarantee and payment
        /// details. When the block is missing, none of these rule-set fields are assigned.
        /// </summary>
        private static void AddAdditionalRules(CarRentalRuleSet ruleset, XmlNode dataNode, int numberOfDecimals)
        {
            XmlNode ruleInfoQualNode = dataNode.SelectSingleNode("RuleInfoQual");

            if (ruleInfoQualNode != null)
            {
                // The reply has a single MinMaxUnit, so the maximum duration uses the same unit as
                // the minimum.
                ruleset.MinimumRentalDurationUnit = ruleInfoQualNode.ToString("MinMaxUnit").ConvertToDurationMeasure();
                ruleset.MaximumRentalDurationUnit = ruleset.MinimumRentalDurationUnit;
                ruleset.MinimumRentalDuration = ruleInfoQualNode.ToInt("MinRentalUnits");
                ruleset.MaximumRentalDuration = ruleInfoQualNode.ToInt("MaxRentalUnits");
                ruleset.MaximumDaysCarCanBeKept = ruleInfoQualNode.ToInt("AbsMaxDays");
                ruleset.EarliestPickupTime = ruleInfoQualNode.ToTimeSpan("EarlyStartTm");
                ruleset.LatestPickupTime = ruleInfoQualNode.ToTimeSpan("LatestStartTm");
                ruleset.LatestDropOffTime = ruleInfoQualNode.ToTimeSpan("LatestEndTm");

                ruleset.DepositAmount = ruleInfoQualNode.ToDouble("DepAmt", numberOfDecimals);
                ruleset.DepositCalculationRule = ruleInfoQualNode.ToString("DepInd").ConvertToDepositCalculationRule();
                ruleset.DepositNumberOfDays = ruleInfoQualNode.ToInt("DepDays");

                ruleset.DepositEffectiveDate = ruleInfoQualNode.ToDate("DeptEffective");
                ruleset.DepositDiscontinuedDate = ruleInfoQualNode.ToDate("DepDiscontinue");

                ruleset.RateGuaranteeEffectiveDate = ruleInfoQualNode.ToDate("RateGuarEffective");
                ruleset.RateGuaranteeDiscontinuedDate = ruleInfoQualNode.ToDate("RateGuarDiscontinue");

                // Card lists are strings of two-character codes split by GetCreditCardList. An
                // empty string gives null rather than an empty list.
                ruleset.ValidPaymentCreditCards = GetCreditCardList(ruleInfoQualNode.ToString("PaymentCreditCards"));
                ruleset.ValidGuaranteeCreditCards = GetCreditCardList(ruleInfoQualNode.ToString("GuarCreditCards"));
                ruleset.PayTypeIndicator = ruleInfoQualNode.ToString("PayTypeInd");
                // Pay-now and pay-later amounts each carry their own decimal count. That count is
                // read first and used for its amount instead of the shared NumDecs.
                ruleset.PayNowAmtDecimals = ruleInfoQualNode.ToInt("PayNowAmtDecimals");
                ruleset.PayNowAmt = ruleInfoQualNode.ToDouble("PayNowAmt", ruleset.PayNowAmtDecimals);
                ruleset.PayLaterAmtDecimals = ruleInfoQualNode.ToInt("PayLaterAmtDecimals");
                ruleset.PayLaterAmt = ruleInfoQualNode.ToDouble("PayLaterAmt", ruleset.PayLaterAmtDecimals);
                ruleset.PayLaterCurrency = ruleInfoQualNode.ToString("PayLaterCurrency");
            }
        }

        /// <summary>
        /// Sorts RuleAry/RuleInfo lines into pickup, deposit, guarantee and general comments. When
        /// RuleAry is missing, none of the four comment properties are assigned, while a RuleAry
        /// with no lines assigns four empty lists.
        /// </summary>
        private static void AddComments(CarRentalRuleSet ruleset, XmlNode dataNode)
        {
            XmlNode detailsNode = dataNode.SelectSingleNode("RuleAry");
            if (detailsNode != null)
            {
                System.Collections.Generic.List<string> pickupComments = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> depositComments = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> guaranteeComments = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> generalComments = new System.Collections.Generic.List<string>();

                System.Collections.Generic.List<string> currentComments = null;

                XmlNodeList ruleInfoNodes = detailsNode.SelectNodes("RuleInfo");
                if (ruleInfoNodes != null)
                {
                    foreach (XmlNode ruleInfoNode in ruleInfoNodes)
                    {
                        string descriptionIndicator = ruleInfoNode.ToString("DescInd");
                        string text = ruleInfoNode.ToString("Text");

                        // DescInd 1, 2, 3, 4 and 6 start a group and add the line to it; 4 and 6
                        // both go to general. DescInd 0 continues the group started last and is
                        // dropped when no group has started yet. Any other value is skipped
                        // without changing the current group. For the sequence 2, 0, 5, 0, the
                        // deposit comments get the first, second and fourth texts.
                        switch (descriptionIndicator)
                        {
                            case "0":
                                if (currentComments != null)
                                {
                                    currentComments.Add(text);
                                }

                                break;

                            case "1":
                                currentComments = pickupComments;
                                currentComments.Add(text);
                                break;

                            case "2":
                                currentComments = depositComments;
                                currentComments.Add(text);
                                break;

                            case "3":
                                currentComments = guaranteeComments;
                                currentComments.Add(text);
                                break;

                            case "4":
                                currentComments = generalComments;
                                currentComments.Add(text);
                                break;

                            case "6":
                                currentComments = generalComments;
                                currentComments.Add(text);
                                break;
                        }
                    }
                }

                ruleset.PickupComments = pickupComments.AsReadOnly();
                ruleset.DepositComments = depositComments.AsReadOnly();
                ruleset.GuaranteeComments = guaranteeComments.AsReadOnly();
                ruleset.GeneralComments = generalComments.AsReadOnly();
            }
        }

        /// <summary>
        /// Copies the drop-off vendor, city, category, number, address, phone and hours from
        /// DataQual. It is called only when DropOffInd is set, and it keeps the location number as
        /// text.
        /// </summary>
        private static void AddDropOffInformation(CarRentalRuleSet ruleset, XmlNode dataNode)
        {
            ruleset.DropOffVendor = new CarRentalVendor(dataNode.ToString("DropOffV"));
            ruleset.DropOffLocation = new IataLocation(dataNode.ToString("DropOffCity"), LocationType.AirportOrCityAirportPreferred);
            ruleset.DropOffLocationCategory = dataNode.ToString("DropOffCat").ConvertToCarLocation();
            ruleset.DropOffLocationNumber = dataNode.ToString("DropOffNum");
            ruleset.DropOffAddress = dataNode.ToString("DropOffAddr");
            ruleset.DropOffPhone = dataNode.ToString("DropOffPhone");
            ruleset.DropOffHoursOfOperation = dataNode.ToString("DropOffHrs");
        }

        /// <summary>
        /// Extra-day and extra-hour rules are read only when the flag is set and the matching
        /// ExtraDayQual or ExtraHrQual block also exists; a set flag without its block leaves those
        /// amounts unassigned. The caller must set ExtraDayRulesPresent before this runs, while
        /// ExtraHourRulesPresent is set here.
        /// </summary>
        private static void AddExtraDayAndHourRules(CarRentalRuleSet ruleset, XmlNode dataNode, int numberOfDecimals)
        {
            XmlNode extraDayQual = dataNode.SelectSingleNode("ExtraDayQual");

            if (ruleset.ExtraDayRulesPresent && extraDayQual != null)
            {
                ruleset.ExtraDayRate = extraDayQual.ToDouble("RateAmt", numberOfDecimals);
                // ToBool with UNL decides the unlimited flag, and the allowance is read as an
                // integer only when that flag is false. The extra-hour block below follows the
                // same pattern.
                ruleset.ExtraDayMileageAllowanceIsUnlimited = extraDayQual.ToBool("MileageAllowance", "UNL");

                if (!ruleset.ExtraDayMileageAllowanceIsUnlimited)
                {
                    ruleset.ExtraDayMileageAllowance = extraDayQual.ToInt("MileageAllowance");
                }

                ruleset.ExtraDayExtraMileageAmount = extraDayQual.ToDouble("MileageRateAmt", numberOfDecimals);
            }

            ruleset.ExtraHourRulesPresent = dataNode.ToBool("ExtraHourFlag");

            XmlNode extraHourQual = dataNode.SelectSingleNode("ExtraHrQual");

            if (ruleset.ExtraHourRulesPresent && extraHourQual != null)
            {
                ruleset.ExtraHourRate = extraHourQual.ToDouble("RateAmt", numberOfDecimals);
                ruleset.ExtraHourMileageAllowanceIsUnlimited = extraHourQual.ToBool("MileageAllowance", "UNL");

                if (!ruleset.ExtraHourMileageAllowanceIsUnlimited)
                {
                    ruleset.ExtraHourMileageAllowance = extraHourQual.ToInt("MileageAllowance");
                }

                ruleset.ExtraHourExtraMileageAmount = extraHourQual.ToDouble("MileageRateAmt", numberOfDecimals);
            }
        }

        /// <summary>
        /// Reads the CarVendorRules block: the estimated total, marketing text, items included in
        /// the rate, surcharges and special equipment. Without the block, none of these fields are
        /// assigned.
        /// </summary>
        private static void AddVendorRules(XmlNode response, CarRentalRuleSet ruleset, int numberOfDecimals)
        {
            XmlNode vendorRulesNode = response.SelectSingleNode("CarVendorRules");
            if (vendorRulesNode != null)
            {
                ruleset.EstimatedTotalRate = vendorRulesNode.ToDouble("EstTotRate", numberOfDecimals);

                // Marketing TEXT
                XmlNodeList nodes = vendorRulesNode.SelectNodes("MarketingTxtAry/Txt");
                // Each marketing Txt node becomes one string, in reply order.
                System.Collections.Generic.List<string> marketingText = new System.Collections.Generic.List<string>();
                if (nodes != null)
                {
                    foreach (XmlNode node in nodes)
                    {
                        marketingText.Add(node.InnerText);
                    }
                }

                ruleset.VendorMarketingText = marketingText.AsReadOnly();

                // InclusiveRate
                XmlNodeList inclusiveRateNodes = vendorRulesNode.SelectNodes("InclusiveRateAry/InclusiveRate");
                // Each InclusiveRate becomes a Keyword built from its Code and Text, reusing the
                // keyword type for items included in the rate.
                System.Collections.Generic.List<Keyword> includedInRate = new System.Collections.Generic.List<Keyword>();
                if (inclusiveRateNodes != null)
                {
                    foreach (XmlNode inclusiveRateNode in inclusiveRateNodes)
                    {
                        Keyword keyword = new Keyword();
                        keyword.Code = inclusiveRateNode.ToString("Code");
                        keyword.Description = inclusiveRateNode.ToString("Text");
                        includedInRate.Add(keyword);
                    }
                }

                ruleset.IncludedInRate = includedInRate.AsReadOnly();

                // CodedValueAriI
                XmlNodeList codedValueNodes = vendorRulesNode.SelectNodes("*[self::CodedValueAry1 or self::CodedValueAry2 or self::CodedValueAry3]/CodedValueInfo");
                // A single XPath union collects CodedValueInfo from CodedValueAry1, 2 and 3 in
                // document order. The parent's name then sets exactly one of the tax, surcharge
                // and vendor-coverage flags, so an entry under CodedValueAry2 becomes a surcharge
                // line.
                System.Collections.Generic.List<CarRentalSurcharge> surcharges = new System.Collections.Generic.List<CarRentalSurcharge>();
                if (codedValueNodes != null)
                {
                    foreach (XmlNode codedValueNode in codedValueNodes)
                    {
                        CarRentalSurcharge surcharge = new CarRentalSurcharge();

                        if (codedValueNode.ParentNode != null)
                        {
                            surcharge.IsTaxLine = codedValueNode.ParentNode.Name.Equals("CodedValueAry1", System.StringComparison.OrdinalIgnoreCase);
                            surcharge.IsSurchargeLine = codedValueNode.ParentNode.Name.Equals("CodedValueAry2", System.StringComparison.OrdinalIgnoreCase);
                            surcharge.IsVendorCoverageLine = codedValueNode.ParentNode.Name.Equals("CodedValueAry3", System.StringComparison.OrdinalIgnoreCase);
                        }

                        surcharge.Code = codedValueNode.ToString("CodedValue");
                        surcharge.Description = codedValueNode.ToString("Label");

                        // A surcharge in the rule set's own currency reuses its decimal digits
                        // from NumDecs, while a different currency is built from the code alone.
                        // This reads ruleset.Currency, which ParseCarRules sets before calling
                        // here. An empty Crncy leaves the surcharge currency unset.
                        string currency = codedValueNode.ToString("Crncy");
                        if (!string.IsNullOrEmpty(currency))
                        {
                            if (ruleset.Currency.Code.Equals(currency, System.StringComparison.OrdinalIgnoreCase))
                            {
                                surcharge.Currency = new Currency(currency, ruleset.Currency.DecimalDigits);
                            }
                            else
                            {
                                surcharge.Currency = new Currency(currency);
                            }
                        }

                        surcharge.Value = codedValueNode.ToString("Value");
                        surcharge.ChargeType = codedValueNode.ToString("TypeInd").ConvertToCarRentalChargeType();
                        surcharge.SurchargeIncludedIn = codedValueNode.ToString("InclusionInd").ConvertToCarRentalSurchargeIncludedType();
                        surcharge.TaxesApply = codedValueNode.ToBool("TaxableInd");

                        // The excess amount currency is built only when given; the excess amount
                        // itself is kept as text.
                        if (!string.IsNullOrEmpty(codedValueNode.ToString("ExcessAmtCrncy")))
                        {
                            surcharge.ExcessAmountCurrency = new Currency(codedValueNode.ToString("ExcessAmtCrncy"));
                        }

                        surcharge.ExcessAmountValue = codedValueNode.ToString("ExcessAmt");
                        surcharges.Add(surcharge);
                    }
                }

                // Vehicle Special Equipment
                XmlNodeList vehicleSpecialEquipment = vendorRulesNode.SelectNodes("SpecialEquipItemAry/SpecialItem");
                // Each special equipment item starts from a VehicleSpecialEquipment built with a
                // constant constructor argument, then takes its label, currency, value, tax and
                // charge details from the node. VehicleSpecialEquipments is assigned only inside
                // the null check, unlike Surcharges, which is always assigned.
                System.Collections.Generic.List<VehicleSpecialEquipment> vehicleSpecialEquipments = new System.Collections.Generic.List<VehicleSpecialEquipment>();
                if (vehicleSpecialEquipment != null)
                {
                    foreach (XmlNode vehicleSpecialEquipmentNode in vehicleSpecialEquipment)
                    {
                        VehicleSpecialEquipment vehiclesSpecialEquipments = new VehicleSpecialEquipment("000");
                        if (vehicleSpecialEquipmentNode != null)
                        {
                            vehiclesSpecialEquipments.Label = vehicleSpecialEquipmentNode.ToString("Label");
                            vehiclesSpecialEquipments.CurrencyCode = vehicleSpecialEquipmentNode.ToString("Crncy");
                            vehiclesSpecialEquipments.CurrencyValue = vehicleSpecialEquipmentNode.ToString("Value");
                            vehiclesSpecialEquipments.TaxesApply = vehicleSpecialEquipmentNode.ToBool("TaxableInd");
                            vehiclesSpecialEquipments.ChargeType = vehicleSpecialEquipmentNode.ToString("TypeInd").ConvertToCarRentalChargeType();
                            vehiclesSpecialEquipments.SurchargeIncludedIn = vehicleSpecialEquipmentNode.ToString("InclusionInd").ConvertToCarRentalSurchargeIncludedType();
                        }

                        vehicleSpecialEquipments.Add(vehiclesSpecialEquipments);
                    }

                    ruleset.VehicleSpecialEquipments = vehicleSpecialEquipments.AsReadOnly();
                }

                ruleset.Surcharges = surcharges.AsReadOnly();
            }
        }

        /// <summary>
        /// Splits a run of two-character card codes, so AABB gives AA and BB, each mapped to an
        /// issuer by CreditCardIssuerConverter. The text must have an even length, because every
        /// step takes Substring(i, 2). Null or empty text returns null, not an empty collection.
        /// </summary>
        private static ReadOnlyCollection<CreditCardVendor> GetCreditCardList(string creditCardText)
        {
            if (string.IsNullOrEmpty(creditCardText))
            {
                return null;
            }

            System.Collections.Generic.List<CreditCardVendor> validCreditCards = new System.Collections.Generic.List<CreditCardVendor>();
            for (int i = 0; i < creditCardText.Length; i += 2)
            {
                CreditCardVendor card = new CreditCardVendor(creditCardText.Substring(i, 2));
                card.Issuer = CreditCardIssuerConverter.ToCreditCardIssuer(card.Code);
                validCreditCards.Add(card);
            }

            return validCreditCards.AsReadOnly();
        }

        /// <summary>
        /// Reads SimilarNames entries into places, for both availability and car index replies.
        /// Each place takes PropName as its name. A non-empty City becomes a location typed
        /// AirportOrCityCityPreferred, unlike the airport-preferred type used for the other
        /// locations here, and an empty City leaves Location unset. Returns a plain List that
        /// callers wrap as read-only.
        /// </summary>
        internal static System.Collections.Generic.List<Place> ParseSimilarNames(XmlNode response)
        {
            System.Collections.Generic.List<Place> places = new System.Collections.Generic.List<Place>();

            XmlNodeList similarNames = response.SelectNodes("//SimilarNames/SmlrNameAry/SmlrName");

            if (similarNames != null)
            {
                foreach (XmlNode similarName in similarNames)
                {
                    Place place = new Place();
                    place.Name = similarName.ToString("PropName");

                    string city = similarName.ToString("City");
                    if (!string.IsNullOrEmpty(city))
                    {
                        place.Location = new IataLocation(city, LocationType.AirportOrCityCityPreferred);
                    }

                    places.Add(place);
                }
            }

            return places;
        }

        /// <summary>
        /// Turns one CarDetail into a segment. Pickup and drop-off date-times, the drop location
        /// and the promotional code come from the search, not from the reply. Paths under
        /// //CarAvailDetail/DataQual, such as DecPos, Currency, RateCatDesc and DistUnit, are
        /// absolute, so every segment from one reply gets the same reply-wide values.
        /// </summary>
        private static CarRentalSegment ParseSingleAvailabilityResponse(XmlNode carDetailNode, Fenvato.TravelData.Search.CarAvailabilitySearch availabilitySearch, CommunicationFactory factory)
        {
            CarRentalSegment carRentalSegment = new CarRentalSegment(factory);
            carRentalSegment.Vendor = new CarRentalVendor(carDetailNode.ToString("Vnd"));

            string linkInd = carDetailNode.ToString("LinkInd");
            switch (linkInd)
            {
                case "L":
                case "W":
                    carRentalSegment.VendorIsLinkVendor = true;
                    break;
                case "I":
                case "J":
                    carRentalSegment.VendorIsInsideAvailabilityVendor = true;
                    break;
            }

            carRentalSegment.StartDateTime = availabilitySearch.PickupDateTime;
            carRentalSegment.EndDateTime = availabilitySearch.DropOffDateTime;

            carRentalSegment.PrimeLocation = carDetailNode.ToBool("PrimeLocn", "P");
            carRentalSegment.Location = new IataLocation(carDetailNode.ToString("City"), LocationType.AirportOrCityAirportPreferred);
            carRentalSegment.LocationCategory = carDetailNode.ToString("LocnCat").ConvertToCarLocation();
            carRentalSegment.LocationNumber = carDetailNode.ToInt("LocnNum");
            carRentalSegment.ShuttleLocationCode = carDetailNode.ToString("LocnCarRental");

            // DropOffRestrictions N or R, in any case, means the car may be returned elsewhere.
            // Any other value, including empty, and a null result both mean the car must come back
            // to the pickup point.
            if (carDetailNode.ToString("DropOffRestrictions") != null)
            {
                if (carDetailNode.ToString("DropOffRestrictions").Equals("N", System.StringComparison.OrdinalIgnoreCase) ||
                carDetailNode.ToString("DropOffRestrictions").Equals("R", System.StringComparison.OrdinalIgnoreCase))
                {
                    carRentalSegment.CarMustBeReturnedToPickupPoint = false;
                }
                else
                {
                    carRentalSegment.CarMustBeReturnedToPickupPoint = true;
                }
            }
            else
            {
                carRentalSegment.CarMustBeReturnedToPickupPoint = true;
            }

            // Dist is applied only when it parses as an integer, so a value such as 2.5, or an
            // empty one, leaves LocationDistance unset.
            int parsedInt;
            if (int.TryParse(carDetailNode.ToString("Dist"), out parsedInt))
            {
                carRentalSegment.LocationDistance = parsedInt;
            }

            // LocationDistanceUnit comes from this car's own DistUnit, while
            // IncludedMileagePerDayUnit below uses the reply-wide DataQual DistUnit.
            carRentalSegment.LocationDistanceUnit = carDetailNode.ToString("DistUnit").ConvertToDistanceUnit();
            carRentalSegment.DropLocation = availabilitySearch.DropOffLocation;
            // Unlike ParseCarRules, which builds a CarType only for non-empty text, the car type
            // here is built from whatever CarType holds.
            carRentalSegment.CarType = new CarType(carDetailNode.ToString("CarType"));
            carRentalSegment.LocationExpansion = carDetailNode.ToString("LocnExpansion");
            // Amounts pass the DecPos path as their second argument, the same node that gives the
            // segment currency its decimal digits below.
            carRentalSegment.UnitRateAmount = carDetailNode.ToDouble("Amt", "//CarAvailDetail/DataQual/DecPos");
            double parsedUnitRate;
            // BaseRateAmt is read only when its text parses as a double, so a missing or
            // non-numeric value leaves BaseRateAmount unset.
            if (!string.IsNullOrEmpty(carDetailNode.ToString("BaseRateAmt")) && double.TryParse(carDetailNode.ToString("BaseRateAmt"), out parsedUnitRate))
            {
                carRentalSegment.BaseRateAmount = carDetailNode.ToDouble("BaseRateAmt", "//CarAvailDetail/DataQual/DecPos");
            }

            carRentalSegment.DropChargesMayApply = carDetailNode.ToBool("DropChargeIncInd", "W");
            carRentalSegment.RatePlcmtInd = carDetailNode.ToString("RatePlcmtInd");
            // The one RateGuar element is checked against three letters, G, P and C, giving the
            // guaranteed, prepaid and currency-conversion flags.
            carRentalSegment.RateIsGuaranteed = carDetailNode.ToBool("RateGuar", "G");
            carRentalSegment.RateIsPrepaid = carDetailNode.ToBool("RateGuar", "P");
            carRentalSegment.RateInvolvesCurrencyConversion = carDetailNode.ToBool("RateGuar", "C");

            // Currency is set only when the reply gives one, using DecPos as its decimal digits.
            if (!string.IsNullOrEmpty(carDetailNode.ToString("//CarAvailDetail/DataQual/Currency")))
            {
                carRentalSegment.Currency = new Currency(carDetailNode.ToString("//CarAvailDetail/DataQual/Currency"), carDetailNode.ToInt("//CarAvailDetail/DataQual/DecPos"));
            }

            carRentalSegment.AdditionalChargesApplies = carDetailNode.ToBool("AdditionalCharges");
            carRentalSegment.RateCode = carDetailNode.ToString("Rate");
            carRentalSegment.RateType = carDetailNode.ToString("RateType").ConvertToCarRateType();

            carRentalSegment.RateCategoryDescription = carDetailNode.ToString("//CarAvailDetail/DataQual/RateCatDesc");

            // AvailStatus S maps to Available and N to OnRequest, ignoring case; every other value
            // maps to Unavailable.
            string availabilityStatus = carDetailNode.ToString("AvailStatus");
            if (availabilityStatus.Equals("S", System.StringComparison.OrdinalIgnoreCase))
            {
                carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.Available;
            }
            else if (availabilityStatus.Equals("N", System.StringComparison.OrdinalIgnoreCase))
            {
                carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.OnRequest;
            }
            else
            {
                carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.Unavailable;
            }

            carRentalSegment.RateCategory = carDetailNode.ToString("RateCat").ConvertToCarRateCategory();
            // Mile starting with UNL after trimming marks unlimited mileage. Otherwise any value
            // other than 0.00 is read as a double and cast to int, so 150.00 gives 150 and 99.9
            // gives 99. Exactly 0.00, or null, leaves IncludedMileagePerDay unset.
            string mile = carDetailNode.ToString("Mile");
            if (!string.IsNullOrEmpty(mile) && mile.Trim().StartsWith("UNL", System.StringComparison.OrdinalIgnoreCase))
            {
                carRentalSegment.IncludedMileagePerDayIsUnlimited = true;
            }

            if (!carRentalSegment.IncludedMileagePerDayIsUnlimited && mile != null && !mile.Trim().Equals("0.00"))
            {
                carRentalSegment.IncludedMileagePerDay = (int)carDetailNode.ToDouble("Mile");
            }

            carRentalSegment.ExtraMileageRate = carDetailNode.ToDouble("MileRate", "//CarAvailDetail/DataQual/DecPos");
            carRentalSegment.IncludedMileagePerDayUnit = carDetailNode.ToString("//CarAvailDetail/DataQual/DistUnit").ConvertToDistanceUnit();

            // InclRateQual carries the yield management number and reference database key that
            // CreateCarRulesRequest later sends back, plus descriptions, the drop charge and the
            // approximate total. Without it, those segment fields stay unset.
            XmlNode inclRateQualNode = carDetailNode.SelectSingleNode("InclRateQual");

            if (inclRateQualNode != null)
            {
                carRentalSegment.YieldManagementCode = inclRateQualNode.ToString("YieldMgmtNumExt");
                carRentalSegment.ReferenceDatabaseKey = inclRateQualNode.ToString("RateDBKeyExt");
                carRentalSegment.RateDescription = inclRateQualNode.ToString("RateDesc");
                carRentalSegment.CarTypeDescription = inclRateQualNode.ToString("CarTypeDesc");
                // The drop charge is read only when DropChargeAmt has text, so a missing charge
                // stays unset rather than being read as zero.
                if (!string.IsNullOrEmpty(inclRateQualNode.ToString("DropChargeAmt")))
                {
                    carRentalSegment.DropCharge = inclRateQualNode.ToDouble("DropChargeAmt", "//CarAvailDetail/DataQual/DecPos");
                }

                carRentalSegment.ApproximateTotalAmount = inclRateQualNode.ToDouble("ApproxTotAmt", "//CarAvailDetail/DataQual/DecPos");
            }

            // The promotional code is matched to this segment's vendor, so a search with codes for
            // several vendors gives each segment its own vendor's code.
            carRentalSegment.PromotionalCode = GetPromotionalCode(availabilitySearch, carRentalSegment.Vendor.Code);

            return carRentalSegment;
        }

        /// <summary>
        /// Finds the promotional code for one vendor: the first identifier whose vendor code equals
        /// vendorCode, ignoring case, supplies its PromotionalCode. A null search, a null or empty
        /// identifier list, or no match returns null, and so does a matching identifier without a
        /// code. The null-conditional operators let null identifiers and vendors pass without
        /// throwing.
        /// </summary>
        private static string GetPromotionalCode(Fenvato.TravelData.Search.CarAvailabilitySearch availabilitySearch, string vendorCode)
        {
            if (availabilitySearch?.FrequentRenterOrCorporateDiscountIdentifiers?.Count > 0)
            {
                return availabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Where(identifier => string.Compare(identifier?.Vendor?.Code, vendorCode, StringComparison.OrdinalIgnoreCase) == 0).Select(selectedIdentifier => selectedIdentifier?.PromotionalCode).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Reads the travel screen section. Returns null when the node is null or has no
        /// TravelScreenDetail. Type E, compared case-sensitively, yields a result that holds only
        /// the TypeEQual message and is returned at once. Any other type reads the preference level
        /// and vendor preferences from TypeCQual.
        /// </summary>
        private static TravelScreenPreferences ParseTravelScreenPreferences(XmlNode availabilityNode)
        {
            if (availabilityNode == null)
            {
                return null;
            }

            TravelScreenPreferences result = null;
            XmlNode travelScreenDetailNode = availabilityNode.SelectSingleNode("//TravelScreenDetail");
            if (travelScreenDetailNode != null)
            {
                result = new TravelScreenPreferences();

                string type = travelScreenDetailNode.ToString("Type");
                if (type.Equals("E"))
                {
                    // This path starts with //, so it searches the whole document rather than only
                    // under this TravelScreenDetail; the CarVInfo2 lookup below works the same
                    // way.
                    XmlNode typeEQuallNode = travelScreenDetailNode.SelectSingleNode("//TravelScreenDetail/TypeEQual");
                    if (typeEQuallNode != null)
                    {
                        string errorMessage = typeEQuallNode.ToString("Msg");

                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            result.ErrorMessages.Add(errorMessage);
                        }
                    }

                    return result;
                }

                // TypeCQual is looked up relative to TravelScreenDetail. When it is missing, the
                // result is returned with no preference type or vendors set.
                XmlNode specialCarRequestArrayNode = travelScreenDetailNode.SelectSingleNode("TypeCQual");
                if (specialCarRequestArrayNode != null)
                {
                    result.PreferenceType = specialCarRequestArrayNode.ToString("PrefLevelInd").ConvertToTravelScreenPreferenceType();

                    XmlNodeList carVendorNodes = travelScreenDetailNode.SelectNodes("//TypeCQual/CarVAry2/CarVInfo2");
                    if (carVendorNodes != null)
                    {
                        foreach (XmlNode vendorNode in carVendorNodes)
                        {
                            // Vendor entries with an empty Vnd are skipped, so only entries that
                            // name a vendor become preferences.
                            if (!string.IsNullOrEmpty(vendorNode.ToString("Vnd")))
                            {
                                TravelScreenCarVendorPreferences vendorPreferences = ParseTravelScreenCarVendorPreferences(vendorNode);
                                result.CarVendors.Add(vendorPreferences);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one vendor's preferences from a CarVInfo2 node: the vendor from Vnd, up to four
        /// car types from CarType1 to CarType4 in that order with empty ones skipped, and the
        /// corporate discount number. With only CarType1 and CarType3 set, CarTypes holds those
        /// two, in that order.
        /// </summary>
        private static TravelScreenCarVendorPreferences ParseTravelScreenCarVendorPreferences(XmlNode vendorNode)
        {
            string vendorCode = vendorNode.ToString("Vnd");

            // Create the vendor
            CarRentalVendor vendor = new CarRentalVendor(vendorCode);

            // Add the preferences for this vendor
            TravelScreenCarVendorPreferences carVendor = new TravelScreenCarVendorPreferences(vendor);
            string carType1 = vendorNode.ToString("CarType1");

            if (!string.IsNullOrEmpty(carType1))
            {
                carVendor.CarTypes.Add(carType1);
            }

            string carType2 = vendorNode.ToString("CarType2");

            if (!string.IsNullOrEmpty(carType2))
            {
                carVendor.CarTypes.Add(carType2);
            }

            string carType3 = vendorNode.ToString("CarType3");

            if (!string.IsNullOrEmpty(carType3))
            {
                carVendor.CarTypes.Add(carType3);
            }

            string carType4 = vendorNode.ToString("CarType4");

            if (!string.IsNullOrEmpty(carType4))
            {
                carVendor.CarTypes.Add(carType4);
            }

            carVendor.CorporateDiscountNumber = vendorNode.ToString("CorpDiscNum");

            return carVendor;
        }
    }
}
