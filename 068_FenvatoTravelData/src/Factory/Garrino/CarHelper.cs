/*
 * Builds the XML request bodies for car availability, car sell, car list, vendor description and
 * car rules messages, and parses the matching responses back into domain objects. Request builders
 * append child nodes either to a root the caller passes in or to one from
 * GeneralHelper.CreateRootNode. Several values are packed into fixed-position strings (the F and
 * CX nodes), with parts padded by spaces or zeros. Parsers first collect ERR texts, then match
 * fixed-position strings against the anchored regular expressions declared in the class and walk
 * child nodes by name, ignoring names they do not handle. ParseAvailabilityResponse shares one
 * CarAvailabilitySearch and one vendor location list across all per-car parses, and ParseCarRules
 * feeds one CarRentalRuleSet and one surcharge list through its helpers before AddComments runs
 * last.
 */
namespace Fenvato.TravelData.Factory.Garrino
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Fenvato.CommonLibrary.Helpers;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Search;
    using CarAddressInfo = Fenvato.TravelData.CarAddress;

    /// <summary>
    /// Car Help
    /// </summary>
    internal static class CarHelper
    {
        /// <summary>
        /// Matches [3 ALPHA AIRPORT CODE | 3 ALPHA CITY CODE] + [7 NUMBERIC ARRIVAL DATE JULIAN] +
        /// [7 NUMBERIC DEPARTURE DATE JULIAN] + [3 ALPHA CURRENCY CODE]
        /// </summary>
        private const string AirportCodeWithDatesWithCurrencyRegularExpression = @"^(?<AirportCityCode>[a-zA-Z]{3})(?<ArrivalDate>[\d]{7})(?<DepartureDate>[\d]{7})(?<ISOCurrencyCode>[a-zA-Z]{3})";

        /// <summary>
        /// Matches [1 ALPHA RATE PLAN INDICATOR] + [1 ALPHA RATE CATEGORY] + [4 NUMERIC ARRIVAL TIME JULIAN]
        /// + [4 NUMERIC DEPART TIME JULIAN]
        /// </summary>
        private const string RatePlanAndCategoryIndicatorWithTimeRegularExpression = @"^(?<RatePlanIndicator>[H|D|X|W|M|Q|Z|T]{1})(?<RateCategoryIndicator>[A-Z]{1})(?<ArrivalTime>[\d]{4})(?<DropOffTime>[\d]{4})";

        /// <summary>
        /// Group as listed in regexp: 1) Vendor Code (2) Vendor Status indicatior
        /// (3) Free Text - Generally Blank indicator (4) Guarantee indicator
        /// (5) Minimum Day indicator (6) Advance Booking in reservation (7) Day not allowed reservation
        /// (8)Free Text - Original currency * (9) Collision damage waiver. (10)Advance Booking Days/Hours
        /// (11) Number of Days and Hours
        /// Matches [3 ALPHA VENDOR CODE OR AA] + [A|B|C VENDOR STATUS INDICATOR]
        /// + [NON-ALPHABET FREE TEXT] + [A|B| | GUARANTEE AVAILABILITY INDICATOR]
        /// + [A|B| | Minimum Day INDICATOR] + [A|B| | Advance Booking allowance indicator in reservation]
        /// + [Day not allowed reservation]
        /// + [Free Text] + [A|B| | Collision damage waiver indicator ]
        /// + [D|H| | Advance Booking Duration Indicator:Days,Hours]
        /// + [NUMBER _ Advance Reservation Duration]
        /// </summary>
        private const string CarVendorInfoRegularExpression = @"^(?<VendorCode>[A-Z0-9\s]{3})(?<StatusIndicator>[A|B|C]{1})(?<TypeIndicator>[\W]{1})(?<GuaranteeIndicator>[A|B| ]{1})(?<MinDayIndicator>[A|B| ]{1})(?<AdvBookingIndicator>[A|B| ]{1})(?<RulesIndicator>[A|B| ]{1})(?<CurrencyIndicator>[A|B| ]{1})(?<CollisionDamageWaiverRateIndicator>[A|B| ]{1})(?<AdvanceBookingDaysHours>[D|H| ]{1})(?<NumberofDaysorHours>[0-9| ]{3})";

        /// <summary>
        /// Group As listed in regexp: (1) Reservation Rate Plan Indicator (2) Reservation Rate Indicator
        /// listed in regexp [A|B| ] (3) Flight Indicator  (4) Mileage Indicator (5) Corporate Rate Indicator
        /// Matches [A-Z| ] RATE CATEGORY INDICATOR] + [{H|D|X|W|M|Q|Z|T 1} ALPHA RATE PLAN INDICATOR]
        /// + [1 ALPHA FLIGHT INDICATOR] + [1 ALPHA MILEAGE INDICATOR] + [1 ALPHA CORP RATE INDICATOR]
        /// </summary>
        private const string CarRateInfoRegularExpression = @"^(?<RateCategoryIndicator>[A-Z| ]{1})(?<RatePlanIndicator>[H|D|X|W|M|Q|Z|T]{1})(?<FlightIndicator>[A|B]{1})(?<MileageIndicator>[A|B]{1})(?<CorporateRateIndicator>[A|B]{1})";

        /// <summary>
        /// Matches [UNL = Unlimited] + [1 ALPHA DISTANCE {M = Miles} {K = Kilometres}] + UNIT CHARGE AMOUNT
        /// </summary>
        private const string CarExtraChargesFixedRegularExpression = @"^(?<FreeDistanceUnits>[A-Z|  ]{5})(?<DistanceUnit>[M|K| ]{1}).(?<UnitCharge>[0-9]{0,4})";

        /// <summary>
        /// Matches [1 ALPHA DURATION UNIT {D = Days} {H = Hours}] + [3 NUMERIC DURATION]
        /// </summary>
        private const string DurationUnitRegularExpression = @"(?<DurationUnit>[D|H]{1})(?<Duration>[0-9]{3})";

        /// <summary>
        /// Group content (1) Rate Plan Indicator (2) Rate Category Indicator (3) Rate Code
        /// (4) Vehicle Code (5) Additional Rules Information (6) Insurance Opt Status
        /// Matches [1 ALPHA RATE PLAN INDICATOR] + [1 ALPHA RATE CATEGORY INDICATOR] + [6 ALPHANUMERIC RATE CODE]
        /// + [4 ALPHA VEHICLE CODE] + [1 ALPHA ADDITIONAL RULES INFORMATION] + [1 ALPHA INSURANCE OPT STATUS]
        /// </summary>
        private const string CarRuleFixedRegularExpression = @"^(?<RatePlanIndicator>[H|D|X|M|W|Q|Z|T]{1})(?<RateCategoryIndicator>[A|B|C|G|I|K|L|N|P|R|S|U|V| ]{1})(?<RateCode>[A-Z0-9| ]{6})(?<Vehicle>[A-Z]{4})(?<RateField>[A-Z ]{1})";

        /// <summary>
        /// Group as listed in regexp: (1) [M = Miles] if provided (2) 3 CHAR Currency code{Major Currency}
        /// (3) 1 CHAR type Indicator Convenience Price CategoryIndicator contains a letter
        /// indicating restrictions applicable to kilometers/miles included
        /// (4) Free Distance Units like (UNLIMITED or distance in Kms/miles as per MilesandKM Included Column)/
        /// any Free Distance as part of rate/Inclusive free distance
        /// (5) DistanceCharge (6) Amount
        /// Matches [MILES INDICATOR] + [3 ALPHA CURRENCY CODE] + [TYPE INDICATOR] + [4 ALPHA FREE DISTANCE UNITS]
        /// + [2-20 ALPHA DISTANCE CHARGE] + [NUMERIC AMOUNT]
        /// </summary>
        private const string PriceCategoryRegularExpression = @"^(?<MilesorKilometers>[M|K]{1})(?<CurrencyCode>[a-zA-Z]{3})(?<TypeIndicator>[A|B|C|D]{1})(?<FreeDistanceUnits>[A-Z ]{5})(?<DistanceCharge>[A-Z ]{9,})(?<Amount>[\d+.?\d{0,2}]*)";

        /// <summary>
        /// Matches [1 ALPHA TYPE INDICATOR] + [4 NUMERIC TIME] + [3 ALPHA DAY OF WEEK]
        /// + [1 ALPHA RATE PLAN INDICATOR]
        /// </summary>
        private const string TypeAndRatePlanIndicatorWithTimeAndDayRegularExpression = @"^(?<TypeIndicator>[A|B|C|D]{1})(?<Time>[0-9]{4})(?<DayofWeek>[A-Z]{3})(?<RatePlanIndicator>[H|D|X|W|M|Q|Z|T]{1})";
        
        /// <summary>
        /// Group Contents (1) Vendor Location Type Code (2) Vendor Location Number
        /// Matches [1 ALPHA VENDOR LOCATION TYPE CODE] + [UP TO 3 NUMERIC LOCATION NUMBER]
        /// </summary>
        private const string CarVendorLocationRegularExpression = @"(?<VLTypeCode>[A-Z ]{0,1})(?<LocationNumber>[0-9]{0,3})";

        /// <summary>
        /// Matches [1 ALPHA LOCATION CATEGORY TYPE CODE] + [3 NUMERIC LOCATION NUMBER]
        /// </summary>
        private const string LocationDetailsRegularExpression = @"^(?<Category>[A|C|E|H|N|O|P|R|S|T|W|X]{1})(?<LocationNum>[0-9]{3})";
       
        /// <summary>
        /// Create Car Availability request.
        /// </summary>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="isMoreAvailability">if set to <c>true</c> [is more availability].</param>
        internal static void AddCarAvailabilityRequest(CarAvailabilitySearch availabilitySearch, XmlNode rootNode, bool isMoreAvailability = false)
        {
            // The F node carries the fixed-position header from GenerateCarInformation and is
            // added first, ahead of every optional node that follows.
            rootNode.AddNode(
                             "F", GenerateCarInformation(availabilitySearch, isMoreAvailability));

            // One CR node holds the pickup and drop-off times, the booking source and any specific
            // pickup or drop-off locations; SetPickUpDropOffAndBookingSource fills it.
            XmlNode miscTravelReferenceNode = rootNode.AddNode("CR");
            SetPickUpDropOffAndBookingSource(availabilitySearch, miscTravelReferenceNode);
            // A customer ID is sent only when it is non-empty, nested as RRDA/RRD/CID.
            if (!string.IsNullOrEmpty(availabilitySearch.CustomerID)) 
            {
                XmlNode rentalRateInfoNode = rootNode.AddNode("RRDA").AddNode("RRD");
                rentalRateInfoNode.AddNode("CID", availabilitySearch.CustomerID);
            }
            
            // Each requested car type becomes its own CD child under a single UDA node; nothing is
            // added when CarTypes is empty.
            if (availabilitySearch.CarTypes.Count > 0)
            {
                XmlNode carUpsellAndQualifierNode = rootNode.AddNode("UDA");
                foreach (CarType vehicleType in availabilitySearch.CarTypes)
                {
                    string vehicleCode = vehicleType.ToCode();
                    // Codes other than AUTO (compared case-insensitively) that start with A have
                    // that first letter replaced by a space, e.g. ACAR becomes " CAR", while ECAR
                    // is left as it is.
                    if (!string.Equals(vehicleCode, "AUTO", StringComparison.InvariantCultureIgnoreCase))
                    {
                        vehicleCode = vehicleCode.StartsWith("A") ? " " + vehicleCode.Substring(1) : vehicleCode;
                    }

                    // Every code, including AUTO, is then brought to a five-character field by
                    // GetStringWithPadding before it is written.
                    vehicleCode = Extensions.GetStringWithPadding(vehicleCode, 5, false, ' ');
                    carUpsellAndQualifierNode.AddNode("CD", vehicleCode);
                }
            }
            
            // One VA node lists vendors. Vendors of SpecificLocations take precedence: when that
            // collection has entries, CarRentalVendors is not consulted, and a location without a
            // vendor adds nothing. Each code is right-padded to three characters, e.g. AB becomes
            // "AB ".
            if (availabilitySearch.CarRentalVendors.Count > 0 || availabilitySearch.SpecificLocations.Count > 0)
            {
                XmlNode vendorNode = rootNode.AddNode("VA");
                if (availabilitySearch.SpecificLocations.Count > 0)
                {
                    availabilitySearch.SpecificLocations.ToList().ForEach(location =>
                        {
                            if (location.Vendor != null)
                            {
                                vendorNode.AddNode("V", location.Vendor.Code.PadRight(3));
                            }
                        });
                }
                else
                {
                    foreach (var carRentalVendor in availabilitySearch.CarRentalVendors)
                    {
                        vendorNode.AddNode("V", carRentalVendor.Code.PadRight(3));
                    }
                }
            }
            
            // Discount identifiers are handled in two passes: the first may add a vendor list, and
            // the second adds one node per identifier according to the kind of number it carries.
            if (availabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Count > 0)
            {
                // The vendor list built from the discounts is written only when no
                // CarRentalVendors were given and at least one discount names a vendor. It then
                // holds one V entry per discount, in order. This VA node is separate from the one
                // above, so a request with specific-location vendors can carry two VA nodes.
                if (availabilitySearch.CarRentalVendors.Count <= 0
                    && availabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers.Any(i => i.Vendor != null))
                {
                    XmlNode vendorNode = rootNode.AddNode("VA");
                    foreach (FrequentCarRenterOrCorporateDiscount discount in availabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers)
                    {
                        vendorNode.AddNode("V", discount.Vendor.Code.PadRight(3));
                    }
                }
                
                // Checks run in priority order: a corporate discount number wins over a
                // promotional code, which wins over a tour number, which wins over a card number.
                // An identifier with none of these adds no node. Each identifier gets its own VA
                // or CR node rather than sharing one.
                foreach (FrequentCarRenterOrCorporateDiscount discountType in availabilitySearch.FrequentRenterOrCorporateDiscountIdentifiers)
                {
                    if (!string.IsNullOrEmpty(discountType.CorporateDiscountNumber))
                    {
                        XmlNode vendorNode = rootNode.AddNode("VA");
                        vendorNode.AddNode("CDA").AddNode("CD", discountType.CorporateDiscountNumber);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(discountType.PromotionalCode) || !string.IsNullOrEmpty(discountType.TourNumber))
                        {
                            // Promotional codes and tour numbers go into a CR node nested inside a
                            // new CR node, as CP or IT respectively. The if/else means only one of
                            // the two is written for each identifier.
                            XmlNode discountReferenceNode = rootNode.AddNode("CR");
                            if (!string.IsNullOrEmpty(discountType.PromotionalCode))
                            {
                                discountReferenceNode.AddNode("CR")
                                    .AddNode("CP", discountType.PromotionalCode);
                            }
                            else
                            {
                                discountReferenceNode.AddNode("CR")
                                    .AddNode("IT", discountType.TourNumber);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(discountType.CardNumber))
                            {
                                // A card number alone produces a separate VA node holding IDA/ID.
                                XmlNode vendorNode = rootNode.AddNode("VA");
                                vendorNode.AddNode("IDA").AddNode("ID", discountType.CardNumber);
                            }
                        }
                    }
                }
            }

            // Only a null check guards this node, unlike the string fields around it, which use
            // IsNullOrEmpty.
            if (availabilitySearch.FrequentFlyerNumber != null)
            {
                rootNode.AddNode("FT", availabilitySearch.FrequentFlyerNumber);
            }
            
            // A rate filter is sent only when LowestRate is positive. With a positive HighestRate
            // the two form a range, e.g. 50 and 100 give "50-100"; otherwise only the lower bound
            // is sent, e.g. "50". Invariant formatting keeps the decimal separator a period
            // whatever the thread culture.
            if (availabilitySearch.LowestRate > 0)
            {
                string rate = availabilitySearch.HighestRate > 0
                     ? availabilitySearch.LowestRate.ToString(NumberFormatInfo.InvariantInfo)
                      + "-" + availabilitySearch.HighestRate.ToString(NumberFormatInfo.InvariantInfo)
                     : availabilitySearch.LowestRate.ToString(NumberFormatInfo.InvariantInfo);
                rootNode.AddNode("PD").AddNode("Q", rate);
            }

            // Each special equipment code becomes an E child under CR/EA. This CR node is distinct
            // from the one filled by SetPickUpDropOffAndBookingSource.
            if (availabilitySearch.SpecialEquipment.Count > 0)
            {
                XmlNode equipmentReferenceNode = rootNode.AddNode("CR");
                XmlNode specialEquipmentNode = equipmentReferenceNode.AddNode("EA");
                foreach (var special in availabilitySearch.SpecialEquipment)
                {
                    specialEquipmentNode.AddNode("E", special.Code);
                }
            }
            
            if (availabilitySearch.RateType != CarRateType.NotSet)
            {
                // The code from ConvertFromCarRateType is left-padded to two characters and then
                // right-padded to four, so a one-letter code D becomes " D  ".
                rootNode.AddNode("CS", EnumHelper.ConvertFromCarRateType(availabilitySearch.RateType).PadLeft(2).PadRight(4));
            }
            
            if (!string.IsNullOrEmpty(availabilitySearch.RateCategory))
            {
                // PTA/PT carries the rate category string as given, only when it is non-empty.
                rootNode.AddNode("PTA").AddNode("PT", availabilitySearch.RateCategory);
            }

            if (!string.IsNullOrEmpty(availabilitySearch.SpecificRateCode))
            {
                // A specific rate code goes into its own PD node as PD/RPA/RP, separate from the
                // PD/Q node written for the rate range.
                rootNode.AddNode("PD").AddNode("RPA").AddNode("RP", availabilitySearch.SpecificRateCode);
            }
        }

        /// <summary>
        /// Creates the root node for booking a car request
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <param name="bookingParameters">The booking parameters.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="isPassive">if set to <c>true</c> [is passive].</param>
        /// <returns>
        /// The Root node of the request
        /// </returns>
        internal static XmlNode BookCarSegmentRequest(CarRentalSegment carRentalSegment, CarBookingParameters bookingParameters, XmlNode rootNode, bool isPassive = false)
        {
            // All sell data hangs under one B12 node inside B12A. The fixed-position F string from
            // GenerateCarSellInformation comes first, and the optional elements follow in the
            // fixed order of the checks below.
            XmlNode miscRentalTransactionsAdditionalInfoNode = rootNode.AddNode("B12A").AddNode("B12");
            miscRentalTransactionsAdditionalInfoNode.AddNode("F", GenerateCarSellInformation(carRentalSegment));
            if (!string.IsNullOrEmpty(bookingParameters.Guarantee))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("G", bookingParameters.Guarantee);
            }

            if (!string.IsNullOrEmpty(bookingParameters.LastNameOverride) && !string.IsNullOrEmpty(bookingParameters.LastNameOverride))
            {
                // NM holds the override names as last name, one space, then first name.
                miscRentalTransactionsAdditionalInfoNode.AddNode("NM", string.Format("{0} {1}", bookingParameters.LastNameOverride, bookingParameters.FirstNameOverride));
            }

            if (!string.IsNullOrEmpty(bookingParameters.SpecialServiceInformation))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("SI", bookingParameters.SpecialServiceInformation);
            }

            // FT is written only when the FrequentTravelerNumber object exists and its Number is
            // non-empty.
            if (bookingParameters.FrequentTravelerNumber != null && !string.IsNullOrEmpty(bookingParameters.FrequentTravelerNumber.Number))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("FT", bookingParameters.FrequentTravelerNumber.Number);
            }

            if (!string.IsNullOrEmpty(bookingParameters.SpecialEquipment))
            {
                // The whole SpecialEquipment string is sent as a single SQ entry under SQA.
                XmlNode specialEquipmentAdditionalInfoNode = miscRentalTransactionsAdditionalInfoNode.AddNode("SQA");
                specialEquipmentAdditionalInfoNode.AddNode("SQ", bookingParameters.SpecialEquipment);
            }

            // CD carries a corporate discount number, and ID below carries a frequent renter
            // number. Each is written only when it is non-empty.
            if (!string.IsNullOrEmpty(bookingParameters.CorporateDiscountNumber))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("CD", bookingParameters.CorporateDiscountNumber);
            }

            if (!string.IsNullOrEmpty(bookingParameters.FrequentRenterNumber))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("ID", bookingParameters.FrequentRenterNumber);
            }

            if (!string.IsNullOrEmpty(carRentalSegment.PromotionalCode))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("CP", carRentalSegment.PromotionalCode);
            }

            // The electronic voucher billing number is written here as VO and again further down
            // as BN whenever it is non-empty.
            if (!string.IsNullOrEmpty(bookingParameters.ElectronicVoucherBillingNumber))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("VO", bookingParameters.ElectronicVoucherBillingNumber);
            }

            if (!string.IsNullOrEmpty(carRentalSegment.TourNumber))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("IT", carRentalSegment.TourNumber);
            }

            // DO is sent only when a drop location is given and it differs from the pickup
            // location's code, so a return to the same location omits it.
            if (!string.IsNullOrEmpty(bookingParameters.DropLocation) && (carRentalSegment.Location.Code != bookingParameters.DropLocation))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("DO", bookingParameters.DropLocation);
            }

            if (!string.IsNullOrEmpty(bookingParameters.ElectronicVoucherBillingNumber))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("BN", bookingParameters.ElectronicVoucherBillingNumber);
            }

            if (!string.IsNullOrEmpty(bookingParameters.BillingReference))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("BR", bookingParameters.BillingReference);
            }

            if (bookingParameters.DeliveryAddress != null)
            {
                // Delivery and collection addresses are each flattened by GetCarAddressString into
                // one space-separated string, sent as DE and CO.
                miscRentalTransactionsAdditionalInfoNode.AddNode("DE", GetCarAddressString(bookingParameters.DeliveryAddress));
            }

            if (bookingParameters.CollectionAddress != null)
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("CO", GetCarAddressString(bookingParameters.CollectionAddress));
            }

            // Pickup location information
            if (bookingParameters.CollectionAddress != null)
            {
                // With a collection address, L uses only that address's location name and is
                // skipped when the name is empty; the segment's own location is then not sent.
                if (!string.IsNullOrEmpty(bookingParameters.CollectionAddress.LocationName))
                {
                    miscRentalTransactionsAdditionalInfoNode.AddNode("L", bookingParameters.CollectionAddress.LocationName);
                }
            }
            else if (carRentalSegment.Location != null || carRentalSegment.LocationNumber != 0)
            {
                // Without a collection address, L is built from the segment's location text, the
                // category code from ConvertFromCarLocation and the location number as three
                // digits, e.g. number 7 gives "007". A null Location contributes nothing because
                // of the null-conditional call, so a nonzero number alone still produces an L
                // node.
                miscRentalTransactionsAdditionalInfoNode.AddNode("L", carRentalSegment.Location?.ToString()
                        + EnumHelper.ConvertFromCarLocation(carRentalSegment.LocationCategory)
                        + carRentalSegment.LocationNumber.ToString("000", CultureInfo.InvariantCulture));
            }

            // PH comes only from the collection address's phone number.
            if (bookingParameters.CollectionAddress != null && !string.IsNullOrEmpty(bookingParameters.CollectionAddress.PhoneNumber))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("PH", bookingParameters.CollectionAddress.PhoneNumber);
            }

            // The segment's own booking source takes precedence; the booking parameters supply it
            // only when the segment has none.
            string bookingSource = string.IsNullOrEmpty(carRentalSegment.BookingSource) ? bookingParameters.BookingSource : carRentalSegment.BookingSource;
            if (!string.IsNullOrEmpty(bookingSource))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("BS", bookingSource);
            }

            if (!string.IsNullOrEmpty(carRentalSegment.RateCode))
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("RC", carRentalSegment.RateCode);
            }

            // ISA is A followed by the segment number zero-padded to two digits, e.g. 3 gives
            // "A03"; numbers of 100 or more keep all their digits.
            if (bookingParameters.SegmentNumber.HasValue)
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("ISA", "A" + bookingParameters.SegmentNumber.ToString().PadLeft(2, '0'));
            }

            // The presence check uses ToCode, but the value written comes from
            // ConvertFromCarRateType.
            if (carRentalSegment.RateType.ToCode() != null)
            {
                miscRentalTransactionsAdditionalInfoNode.AddNode("P", EnumHelper.ConvertFromCarRateType(carRentalSegment.RateType));
            }

            if (carRentalSegment.DropCharge > 0)
            {
                // The drop charge is written with invariant culture and only when it is positive.
                miscRentalTransactionsAdditionalInfoNode.AddNode("DC", carRentalSegment.DropCharge.ToString(CultureInfo.InvariantCulture));
            }

            // Returns the root node that was passed in, now carrying the B12A subtree.
            return rootNode;
        }

        /// <summary>
        /// Create a CarListRequest message for the given search criteria
        /// </summary>
        /// <param name="searchCriteria">The car rental rul.</param>
        /// <param name="rootNode">The root node.</param>
        internal static void CreateCarListRequest(CarRentalLocationsSearch searchCriteria, XmlNode rootNode)
        {
            // AC carries the location's own code and falls back to its city code when that code is
            // null or empty.
            rootNode.AddNode(
                       "AC",
                       !string.IsNullOrEmpty(searchCriteria.Location.Code)
                           ? searchCriteria.Location.Code : searchCriteria.Location.CityCode);
            
            // An optional vendor filter is written as VA/V, with the code right-padded to three
            // characters.
            if (searchCriteria.Vendor != null)
            {
                XmlNode vendorNode = rootNode.AddNode("VA");
                vendorNode.AddNode("V", searchCriteria.Vendor.Code.PadRight(3));
            }
        }

        /// <summary>
        /// Generates  message fixed Message.
        /// </summary>
        /// <param name="availabilitySearch">The availability search object.</param>
        /// <param name="isMoreAvailability">Ig set to <c>true</c> [is more availability].</param>
        /// <returns>Fixed information for the car availability search</returns>
        private static string GenerateCarInformation(CarAvailabilitySearch availabilitySearch, bool isMoreAvailability)
        {
            // The fixed string is appended in this order: A; B for a first request or A when
            // asking for more availability; 10; the location code; the pickup and drop-off julian
            // dates; the currency code; a vehicle count of at least two characters; and a closing
            // B. No part is truncated, so value lengths decide where each later part starts.
            const string positionOneToThree = "A";
            string positionFourToSix = !isMoreAvailability ? "B" : "A";
            const string positionSevenToEight = "10";

            string positionEighteenToTwenty = availabilitySearch.Location.Code;
            // Only the Date part of each DateTime is converted, so the time of day does not appear
            // here. Times travel in the AR and DT nodes instead.
            string positionTwentyToTwentyTwo = availabilitySearch.PickupDateTime.Date.ToJulianDate();
            string positionTwentyFiveToTwentySeven = availabilitySearch.DropOffDateTime.Date.ToJulianDate();
            string positionThirtyFourToThirtyFive = Extensions.GetStringWithPadding(string.Empty, 2, true, ' ');
            var ISOCurrencyCode = availabilitySearch.Currency.Code;

            const string positionThirtyFourToFortyTwo = "B";

            StringBuilder stringBuilder = new StringBuilder(string.Empty);
            stringBuilder.Append(positionOneToThree);
            stringBuilder.Append(positionFourToSix);
            stringBuilder.Append(positionSevenToEight);
            stringBuilder.Append(positionEighteenToTwenty);
            stringBuilder.Append(positionTwentyToTwentyTwo);
            stringBuilder.Append(positionTwentyFiveToTwentySeven);
            stringBuilder.Append(ISOCurrencyCode);
            // For the vehicle count, 1 to 9 are zero-padded (3 gives "03") and 10 and above are
            // written as is (12 gives "12"). Zero or a negative count falls back to the
            // two-character blank field built above.
            if (availabilitySearch.NoOfVehicle > 0)
            {
                if (availabilitySearch.NoOfVehicle > 9)
                {
                    stringBuilder.Append(availabilitySearch.NoOfVehicle);
                }
                else
                {
                    stringBuilder.Append("0" + availabilitySearch.NoOfVehicle.ToString());
                }
            }
            else
            {
                stringBuilder.Append(positionThirtyFourToThirtyFive);
            }
            // The closing B is appended whether or not a vehicle count was given.
            stringBuilder.Append(positionThirtyFourToFortyTwo);
            
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Generates the fixed message.
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <returns>
        /// Fixed information for the car sell request.
        /// </returns>
        private static string GenerateCarSellInformation(CarRentalSegment carRentalSegment)
        {
            // The sell string holds, in order: the vendor code or two spaces, the start julian
            // date, a two-digit car count (default 01), the location code, the end julian date,
            // the start time, the arrival airline padded to three, the flight number padded to
            // five, the end time, and the car type followed by one space.
            string positonThreeToFour = InsertSpace(2);
            string positonSevenToNinth = carRentalSegment.StartDateTime.Date.ToJulianDate();
            string positonTenToEleventh = "01";
            string positionTwelveToFourteen = carRentalSegment.Location.Code;
            string positionFifteenToTwentyOne = InsertSpace(7);
            string positionTwentyTwoToTwentySix = carRentalSegment.StartDateTime.ToWebServiceTimeString();
            string positionTwentySevenToTwentyNine = InsertSpace(3);
            string positionTwentyNineToThirtyThree = InsertSpace(5);
            string positionThirtyFiveToThirtyeight = InsertSpace(4);
            string positionThirtyNineToForty = carRentalSegment.CarType?.ToString() + InsertSpace(1);

            StringBuilder stringBuilder = new StringBuilder(string.Empty);

            // A vendor code is appended at its own length; only a null or empty code is replaced
            // by two spaces.
            if (!string.IsNullOrEmpty(carRentalSegment.Vendor.Code))
            {
               stringBuilder.Append(carRentalSegment.Vendor.Code);
            }
            else
            {
                stringBuilder.Append(positonThreeToFour);
            }
            stringBuilder.Append(positonSevenToNinth);
            // For the car count, 1 to 9 get a leading zero (4 gives "04"), 10 or more are written
            // as is, and zero or less defaults to "01".
            if (carRentalSegment.SegmentNumberOfCars > 0)
            {
                if (carRentalSegment.SegmentNumberOfCars < 10)
                {
                    stringBuilder.Append("0" + carRentalSegment.SegmentNumberOfCars.ToString());
                }
                else
                {
                    stringBuilder.Append(carRentalSegment.SegmentNumberOfCars.ToString());
                }
            }
            else
            {
                stringBuilder.Append(positonTenToEleventh);
            }
            stringBuilder.Append(positionTwelveToFourteen);

            if (!string.IsNullOrEmpty(carRentalSegment.EndDateTime.ToString(CultureInfo.InvariantCulture)))
            {
                stringBuilder.Append(carRentalSegment.EndDateTime.ToJulianDate());
            }
            else
            {
                stringBuilder.Append(positionFifteenToTwentyOne);
            }
            
            if (!string.IsNullOrEmpty(carRentalSegment.StartDateTime.ToString(CultureInfo.InvariantCulture)))
            {
                // ToWebServiceTimeString supplies the pickup time right after the end date and
                // ahead of the flight details.
                stringBuilder.Append(carRentalSegment.StartDateTime.ToWebServiceTimeString());
            }
            else
            {
                stringBuilder.Append(positionTwentyTwoToTwentySix);
            }
            
            // The arrival airline code is trimmed and padded with trailing spaces to three
            // characters, e.g. AB gives "AB ". InsertSpace returns an empty string for a count of
            // zero or less, so a longer code is written with no padding and no truncation.
            if (carRentalSegment.ArrivalAirVendor != null)
            {
                stringBuilder.Append(carRentalSegment.ArrivalAirVendor.Code.Trim()
              + InsertSpace(3 - carRentalSegment.ArrivalAirVendor.Code.Trim().Length));
            }
            else
            {
                stringBuilder.Append(positionTwentySevenToTwentyNine);
            }
            
            // A nonzero flight number is padded with trailing spaces to five characters, e.g. 123
            // becomes "123  "; zero means no flight and yields five spaces.
            if (carRentalSegment.ArrivalFlightNumber != 0)
            {
               stringBuilder.Append(carRentalSegment.ArrivalFlightNumber.ToString()
                + InsertSpace(5 - carRentalSegment.ArrivalFlightNumber.ToString().Length));
            }
            else
            {
                stringBuilder.Append(positionTwentyNineToThirtyThree);
            }
            
            if (!string.IsNullOrEmpty(carRentalSegment.EndDateTime.ToString(CultureInfo.InvariantCulture)))
            {
                stringBuilder.Append(carRentalSegment.EndDateTime.ToWebServiceTimeString());
            }
            else
            {
                stringBuilder.Append(positionThirtyFiveToThirtyeight);
            }
            
            // The car type's ToString text is followed by one space; a null CarType leaves just
            // the space, because of the null-conditional call.
            stringBuilder.Append(positionThirtyNineToForty);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Sets the pick up data.
        /// </summary>
        /// <param name="availabilitySearch">The availability search object.</param>
        /// <param name="rootNode">The root node.</param>
        private static void SetPickUpDropOffAndBookingSource(CarAvailabilitySearch availabilitySearch, XmlNode rootNode)
        {
            // AR uses the explicit PickUpTime string when it has non-whitespace text. Otherwise
            // the pickup DateTime is formatted as 24-hour HHmm, e.g. 14:05 becomes "1405". DT
            // below follows the same rule for drop-off.
            if (!string.IsNullOrWhiteSpace(availabilitySearch.PickUpTime))
            {
                rootNode.AddNode("AR", availabilitySearch.PickUpTime);
            }
            else
            {
                rootNode.AddNode("AR", availabilitySearch.PickupDateTime.ToString("HHmm"));
            }
            
            if (!string.IsNullOrWhiteSpace(availabilitySearch.DropOffTime))
            {
                rootNode.AddNode("DT", availabilitySearch.DropOffTime);
            }
            else
            {
                rootNode.AddNode("DT", availabilitySearch.DropOffDateTime.ToString("HHmm"));
            }
            
            // BS is added only for a non-empty booking source.
            if (!string.IsNullOrEmpty(availabilitySearch.BookingSource))
            {
                rootNode.AddNode("BS", availabilitySearch.BookingSource);
            }
            
            // For 'Specific locations', add multiple L [and DL] tags as required
            if (availabilitySearch.SpecificLocations != null)
            {
                // Each specific location becomes an L node made of city code, category code and
                // three-digit number. A missing city and a zero number each contribute an empty
                // string, e.g. number 12 gives "012".
                foreach (CarVendorLocation location in availabilitySearch.SpecificLocations)
                {
                    string city = location.City != null ? location.City.Code : string.Empty;
                    string locationTypeCategory = EnumHelper.ConvertFromCarLocation(location.Category);
                    string locationNumber = location.Number != 0 ? location.Number.ToString("000") : string.Empty;
                    rootNode.AddNode("L", city + locationTypeCategory + locationNumber);
                }
            }

            // Drop-off locations are considered only when SpecificDropOffLocations is non-null. A
            // non-empty list writes one DL per entry in the same format as L. An empty list falls
            // back to a single DL with the DropOffLocation code, and only when that location
            // differs from the pickup Location according to Equals.
            if (availabilitySearch.SpecificDropOffLocations != null)
            {
                if (availabilitySearch.SpecificDropOffLocations.Any())
                {
                    foreach (CarVendorLocation location in availabilitySearch.SpecificDropOffLocations)
                    {
                        string city = location.City == null ? string.Empty : location.City.Code;
                        string locationTypeCategory = EnumHelper.ConvertFromCarLocation(location.Category);
                        string locationNumber = location.Number != 0 ? location.Number.ToString("000") : string.Empty;
                        rootNode.AddNode("DL", city + locationTypeCategory + locationNumber);
                    }
                }
                else if (availabilitySearch.DropOffLocation != null && !availabilitySearch.Location.Equals(availabilitySearch.DropOffLocation))
                {
                    rootNode.AddNode("DL", availabilitySearch.DropOffLocation.Code);
                }
            }
        }

        /// <summary>
        /// Parse the response message into a <see cref="CarAvailabilityResponse"/>
        /// </summary>
        /// <param name="response">
        /// Response message
        /// </param>
        /// <returns>
        /// <see cref="CarAvailabilityResponse"/> parsed from response message
        /// </returns>
        internal static CarAvailabilityResponse ParseAvailabilityResponse(XmlNode response, CommunicationFactory factory)
        {
            // Errors from every ERR node are gathered first. If any exist, the result carries them
            // and no car data is parsed, but the empty collections and marketing text below are
            // still set.
            CarAvailabilityResponse responseCar = new CarAvailabilityResponse();
            List<CarVendorLocation> vendorLocationList = new List<CarVendorLocation>();
            CarAvailabilitySearch availabilitySearchResponse = new CarAvailabilitySearch();
            List<string> errorMessages = new List<string>();
            XmlNodeList errorMessageNodes = response.SelectNodes("//ERR");
            if (errorMessageNodes != null)
            {
                foreach (XmlNode errorMessageNode in errorMessageNodes)
                {
                    errorMessages.Add(errorMessageNode.ToString("//E/TXT"));
                }
            }

            responseCar.ErrorMessages = errorMessages.AsReadOnly();
            if (!errorMessages.Any())
            {
                Regex regEx = null;
                Match match = null;

                // The F header gives the reference location, the pickup and drop-off dates and the
                // currency. A failed match leaves those fields as the new CarAvailabilitySearch
                // had them.
                XmlNode availabilityResultsHeader = response.SelectSingleNode("F");
                if (availabilityResultsHeader != null)
                {
                    regEx = new Regex(CarHelper.AirportCodeWithDatesWithCurrencyRegularExpression, RegexOptions.IgnoreCase);
                    match = regEx.Match(availabilityResultsHeader.InnerText);
                    if (match.Success)
                    {
                        availabilitySearchResponse.Location = new IataLocation(match.GetGroupContent("AirportCityCode"), LocationType.AirportOrCityAirportPreferred);
                        availabilitySearchResponse.PickupDateTime = match.GetGroupContent("ArrivalDate").ToJulianDateToDate();
                        availabilitySearchResponse.DropOffDateTime = match.GetGroupContent("DepartureDate").ToJulianDateToDate();
                        availabilitySearchResponse.Currency = new Currency(match.GetGroupContent("ISOCurrencyCode"));
                    }
                }

                // Cars are parsed only when a /CC/F node exists; its rate line supplies the pickup
                // and drop-off times of day.
                XmlNode trip = response.SelectSingleNode("/CC/F");
                if (trip != null)
                {
                    regEx = new Regex(CarHelper.RatePlanAndCategoryIndicatorWithTimeRegularExpression, RegexOptions.IgnoreCase);
                    match = regEx.Match(trip.InnerText);
                    if (match.Success)
                    {
                        // The time read from the rate line replaces the time of day on the date
                        // read from the header. Only its hour, minute and second are used, so this
                        // step relies on the header having been parsed first.
                        DateTime pickupTime = match.GetGroupContent("ArrivalTime").ToTimeFromString();
                        DateTime pickupDateTime = availabilitySearchResponse.PickupDateTime;
                        availabilitySearchResponse.PickupDateTime = new DateTime(
                            pickupDateTime.Year, pickupDateTime.Month, pickupDateTime.Day, pickupTime.Hour, pickupTime.Minute, pickupTime.Second);

                        DateTime dropOffTime = match.GetGroupContent("DropOffTime").ToTimeFromString();
                        DateTime dropOffDateTime = availabilitySearchResponse.DropOffDateTime;
                        availabilitySearchResponse.DropOffDateTime = new DateTime(
                            dropOffDateTime.Year, dropOffDateTime.Month, dropOffDateTime.Day, dropOffTime.Hour, dropOffTime.Minute, dropOffTime.Second);
                    }

                    XmlNodeList carDetailsList = response.SelectNodes("//CC/CA/C");
                    if (carDetailsList != null)
                    {
                        // MoreAvailabilityAvailable is true when 10 or more car nodes came back,
                        // so exactly 10 results already count as possibly more.
                        responseCar.MoreAvailabilityAvailable = carDetailsList.Count >= 10;

                        // We only support (10) car responses, and hence if System hence detects having received more than (10) use this indicator..
                        responseCar.MoreTokenText = "MoreIndicator";
                        // Every car node is parsed against the same availabilitySearchResponse and
                        // appends to the same vendorLocationList. State set while parsing one car,
                        // such as the rate type from an RF node, is therefore seen by the cars
                        // parsed after it.
                        foreach (XmlNode car in carDetailsList)
                        {
                            responseCar.SegmentList.Add(CarHelper.ParseSingleAvailabilityResponse(car, availabilitySearchResponse, factory, ref vendorLocationList));
                        }
                    }

                    responseCar.VendorLocations = vendorLocationList.AsReadOnly();
                }
            }

            // VendorLocations is never left null: it becomes an empty collection when no car
            // section was parsed, and otherwise the collected vendor list.
            responseCar.VendorLocations = responseCar.VendorLocations == null ? new List<CarVendorLocation>().AsReadOnly() : vendorLocationList.AsReadOnly();
            // ReferencePoint is the header's location code, or empty when no header matched.
            responseCar.ReferencePoint = availabilitySearchResponse.Location == null ? string.Empty : availabilitySearchResponse.Location.Code;
            
            // GAL Specific Response data, not applicable to GARRINO
            var tempVendorList = new List<CarVendorAlert>();
            responseCar.VendorAlerts = tempVendorList.AsReadOnly();
            var tempPlacesList = new List<Place>();
            responseCar.Places = tempPlacesList.AsReadOnly();

            var marketingTextList = new List<string>();
            // Marketing text is read from every ADA node whether or not errors were found, one
            // entry per node taken from its AD/TXT path.
            XmlNodeList carAdditionalDataNode = response.SelectNodes("//ADA");
            if (carAdditionalDataNode != null)
            {
                foreach (XmlNode carAdditionalData in carAdditionalDataNode)
                {
                    marketingTextList.Add(carAdditionalData.ToString("//AD/TXT"));
                }
            }

            responseCar.VendorMarketingText = marketingTextList.AsReadOnly();

            // Rate separator texts and advertising headlines are always set to empty collections,
            // and TravelScreenPreferences is set to null.
            var rateSeperatorTextList = new List<string>();
            var rateSepTextAry = new List<RateSepText>();
            responseCar.RateSeparatorText = rateSeperatorTextList.AsReadOnly();
            responseCar.RateSepTextAry = rateSepTextAry.AsReadOnly();

            responseCar.TravelScreenPreferences = null;

            var advertisingHeadlines = new List<string>();
            responseCar.AdvertisingHeadlines = advertisingHeadlines.AsReadOnly();

            return responseCar;
        }

        /// <summary>
        /// Parses the single availability response.
        /// </summary>
        /// <param name="carDetailNode">The node of a single result (ie one '<C/>' node)</param>
        /// <param name="availabilitySearchResponse">The availability search response.</param>
        /// <param name="factory">The communication Factory.</param>
        /// <param name="vendorLocationList">The vendor location list.</param>
        /// <returns>A populated CarResponse object</returns>
        private static CarRentalSegment ParseSingleAvailabilityResponse(XmlNode carDetailNode, CarAvailabilitySearch availabilitySearchResponse, CommunicationFactory factory, ref List<CarVendorLocation> vendorLocationList)
        {
            // The segment starts from the shared search data: dates, location, rate type and
            // currency all come from availabilitySearchResponse. A rate type set by an earlier
            // car's RF node is therefore already in place here.
            CarRentalSegment carRentalSegment = new CarRentalSegment(factory);
            carRentalSegment.StartDateTime = availabilitySearchResponse.PickupDateTime;
            carRentalSegment.EndDateTime = availabilitySearchResponse.DropOffDateTime;
            carRentalSegment.Location = availabilitySearchResponse.Location;
            carRentalSegment.RateType = availabilitySearchResponse.RateType;
            carRentalSegment.Currency = availabilitySearchResponse.Currency;
            // DecimalDigits is taken from an Amount created for the currency code with
            // decimal.MinValue. That Amount is used only to obtain the digit count for the
            // currency.
            carRentalSegment.Currency.DecimalDigits =
                new Fenvato.TravelData.Domain.Common.Amount(
                    carRentalSegment.Currency.Code, decimal.MinValue).DecimalDigits;

            // One vendor location is built per car. It is added to the shared list after all
            // children are read, provided the car node has children.
            CarVendorLocation location = new CarVendorLocation();
            if (carDetailNode.HasChildNodes)
            {
                XmlNodeList carList = carDetailNode.ChildNodes;
                IEnumerator ienum = carList.GetEnumerator();
                if (ienum != null)
                {
                    while (ienum.MoveNext())
                    {
                        XmlNode childNode = (XmlNode)ienum.Current;
                        // Children are handled by name, and unknown names pass through the switch
                        // with no effect. Most cases read their value through carDetailNode by
                        // name rather than from childNode, so child order matters only where two
                        // cases write the same property.
                        switch (childNode.Name)
                        {
                            case "F":
                                // The vendor line must match CarVendorInfoRegularExpression from
                                // its start. A line that does not match leaves vendor, status and
                                // guarantee unset without raising an error.
                                string vendorTypeInfo = carDetailNode.ToString("F");

                                Regex rgRentVenTIRExp = new Regex(CarHelper.CarVendorInfoRegularExpression, RegexOptions.IgnoreCase);
                                Match match = rgRentVenTIRExp.Match(vendorTypeInfo);
                                if (match.Success)
                                {
                                    // The same vendor object is assigned to both the segment and
                                    // its vendor location.
                                    location.Vendor = carRentalSegment.Vendor = new CarRentalVendor(match.GetGroupContent("VendorCode"));

                                    string typeIndicator = match.GetGroupContent("TypeIndicator");
                                    // A # type indicator is stored as +; any other character is
                                    // kept after trimming, so a blank indicator becomes an empty
                                    // string.
                                    carRentalSegment.VendorTypeIndicator = typeIndicator.Trim() == "#" ? "+" : typeIndicator.Trim();
                                    // RateIsGuaranteed is true only for a B guarantee indicator; a
                                    // GR child processed later overwrites this value.
                                    carRentalSegment.RateIsGuaranteed = match.GetGroupContent("GuaranteeIndicator").Equals("B", StringComparison.OrdinalIgnoreCase);

                                    // Status letters map case-insensitively: A to Available, B to
                                    // OnRequest, C to Unavailable, and anything else to Unknown.
                                    string availabilityStatus = match.GetGroupContent("StatusIndicator");
                                    if (availabilityStatus.Equals("A", StringComparison.OrdinalIgnoreCase))
                                    {
                                        carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.Available;
                                    }
                                    else if (availabilityStatus.Equals("B", StringComparison.OrdinalIgnoreCase))
                                    {
                                        carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.OnRequest;
                                    }
                                    else if (availabilityStatus.Equals("C", StringComparison.OrdinalIgnoreCase))
                                    {
                                        carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.Unavailable;
                                    }
                                    else
                                    {
                                        carRentalSegment.AvailabilityStatus = CarAvailabilityStatus.Unknown;
                                    }
                                }

                                continue;
                            case "CD":
                                // CD holds the vehicle code, which is wrapped directly in a
                                // CarType.
                                carRentalSegment.CarType = new CarType(carDetailNode.ToString("CD"));
                                continue;
                            // RF writes the rate type and category into the shared
                            // availabilitySearchResponse, not into this segment, whose rate type
                            // was copied at the start. Cars parsed later start from the updated
                            // value.
                            case "RF":
                                string carRefInfo = carDetailNode.ToString("RF");
                                rgRentVenTIRExp = new Regex(CarHelper.CarRateInfoRegularExpression, RegexOptions.IgnoreCase);
                                if (string.IsNullOrEmpty(carRefInfo))
                                {
                                    continue;
                                }

                                match = rgRentVenTIRExp.Match(carRefInfo);
                                if (!match.Success)
                                {
                                    continue;
                                }

                                availabilitySearchResponse.RateType = EnumHelper.ConvertToCarRateType(match.GetGroupContent("RatePlanIndicator"));
                                availabilitySearchResponse.RateCategory = EnumHelper.ConvertToCarRateCategory(match.GetGroupContent("RateCategoryIndicator")).ToString();
                                continue;
                            case "GR":
                                // GR replaces any guarantee flag set from the F line; only B means
                                // guaranteed.
                                carRentalSegment.RateIsGuaranteed =
                                   carDetailNode.ToString("GR").Equals("B", StringComparison.OrdinalIgnoreCase);
                                continue;
                            case "PR":
                                // PR only resets the rate category description to an empty string.
                                carRentalSegment.RateCategoryDescription = string.Empty;
                                continue;
                            // Price children are read by name from the PD node. ITM, NCP, CUR,
                            // CTBR and TNCP are recognised but ignored.
                            case "PD":
                            {
                                XmlNode priceData = carDetailNode.SelectSingleNode("PD");
                                if (priceData == null || !priceData.HasChildNodes)
                                {
                                    continue;
                                }

                                var priceList = priceData.ChildNodes;
                                IEnumerator priceEnum = priceList.GetEnumerator();
                                if (priceEnum == null)
                                {
                                    continue;
                                }

                                while (priceEnum.MoveNext())
                                {
                                    XmlNode priceNode = (XmlNode)priceEnum.Current;
                                    switch (priceNode.Name)
                                    {
                                        case "P":
                                            carRentalSegment.UnitRateAmountForGarrino = priceData.ToString("P");
                                            break;
                                        case "TR":
                                            carRentalSegment.ApproximateTotalAmountForGarrino = priceData.ToString("TR");
                                            break;
                                        case "TBR":
                                            carRentalSegment.BaseRateAmount = priceData.ToDouble("TBR");
                                            break;
                                        case "RP":
                                            carRentalSegment.RateCode = priceData.ToString("RP");
                                            break;
                                        case "EC":
                                            // EC holds a fixed line in its F child, matched from
                                            // its start against
                                            // CarExtraChargesFixedRegularExpression: five
                                            // characters of free distance, a one-character unit,
                                            // one skipped character, then up to four digits of
                                            // unit charge.
                                            string priceFree = priceData.SelectSingleNode("EC").ToString("F");
                                            Regex rgPriceFreeExpr = new Regex(CarHelper.CarExtraChargesFixedRegularExpression, RegexOptions.IgnoreCase);
                                            if (!string.IsNullOrEmpty(priceFree))
                                            {
                                                match = rgPriceFreeExpr.Match(priceFree);
                                                if (match.Success)
                                                {
                                                    string freeDistanceUnit = match.GetGroupContent("FreeDistanceUnits");
                                                    // A free-distance field whose trimmed text starts
                                                    // with UNL marks mileage as unlimited, and the
                                                    // numeric included mileage and its unit are then
                                                    // skipped.
                                                    if (!string.IsNullOrEmpty(freeDistanceUnit) && freeDistanceUnit.Trim().StartsWith("UNL", StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        carRentalSegment.IncludedMileagePerDayIsUnlimited = true;
                                                    }

                                                    if (!carRentalSegment.IncludedMileagePerDayIsUnlimited)
                                                    {
                                                        carRentalSegment.IncludedMileagePerDay = Convert.ToInt32(match.GetGroupContent("FreeDistanceUnits"));
                                                        carRentalSegment.IncludedMileagePerDayUnit = EnumHelper.ConvertToDistanceUnit(match.GetGroupContent("DistanceUnit"));
                                                    }

                                                    // The unit charge becomes the extra mileage rate,
                                                    // and the same unit letter becomes the location
                                                    // distance unit, in both the unlimited and the
                                                    // limited case.
                                                    carRentalSegment.ExtraMileageRate = Convert.ToDouble(match.GetGroupContent("UnitCharge"));
                                                    carRentalSegment.LocationDistanceUnit = EnumHelper.ConvertToDistanceUnit(match.GetGroupContent("DistanceUnit"));
                                                }
                                            }

                                            break;
                                        case "ITM":
                                        case "NCP":
                                        case "CUR":
                                        case "CTBR":
                                        case "TNCP":
                                            break;
                                    }
                                }

                                continue;
                            }
                            // CR carries pickup and drop-off location details; each child is
                            // looked up by name on the CR node itself.
                            case "CR":
                            {
                                CarVendorLocation dropLocation = new CarVendorLocation();
                                XmlNode locationData = carDetailNode.SelectSingleNode("CR");
                                if (locationData == null || !locationData.HasChildNodes)
                                {
                                    continue;
                                }

                                var locationList = locationData.ChildNodes;
                                IEnumerator locationEnum = locationList.GetEnumerator();
                                if (locationEnum == null)
                                {
                                    continue;
                                }

                                while (locationEnum.MoveNext())
                                {
                                    XmlNode locationNode = (XmlNode)locationEnum.Current;
                                    switch (locationNode.Name)
                                    {
                                        // L sets the vendor location's city to the segment
                                        // location. It then splits the text with
                                        // CarVendorLocationRegularExpression into an optional
                                        // category letter and up to three digits and stores both
                                        // on the location and the segment, e.g. T012 yields
                                        // category text T and number 12.
                                        case "L":
                                            location.City = carRentalSegment.Location;
                                            var locationNumber = locationData.ToString("L");
                                            string locationNumberRegex = CarVendorLocationRegularExpression;
                                            rgRentVenTIRExp = new Regex(locationNumberRegex, RegexOptions.IgnoreCase);
                                            if (string.IsNullOrEmpty(locationNumber))
                                            {
                                                break;
                                            }

                                            match = rgRentVenTIRExp.Match(locationNumber);
                                            if (!match.Success)
                                            {
                                                break;
                                            }

                                            location.Category = carRentalSegment.LocationCategory = EnumHelper.ConvertToCarLocation(match.GetGroupContent("VLTypeCode"));
                                            location.Number = carRentalSegment.LocationNumber = Convert.ToInt32(match.GetGroupContent("LocationNumber"));
                                            break;
                                        case "LN":
                                            // LN text becomes both the segment address and the
                                            // vendor location address.
                                            carRentalSegment.Address = location.Address = locationData.ToString("LN");
                                            break;
                                        case "DL":
                                            // DL sets the segment's drop location. DLL and DLN
                                            // below fill only the local dropLocation object, using
                                            // the same split as L.
                                            carRentalSegment.DropLocation = dropLocation.City = new IataLocation(locationData.ToString("DL"), LocationType.AirportOrCityAirportPreferred);
                                            break;
                                        case "DLL":
                                            var vendorLocation = locationData.ToString("DLL");
                                            string vendorLocationRegex = CarVendorLocationRegularExpression;
                                            rgRentVenTIRExp = new Regex(vendorLocationRegex, RegexOptions.IgnoreCase);
                                            if (string.IsNullOrEmpty(vendorLocation))
                                            {
                                                break;
                                            }

                                            match = rgRentVenTIRExp.Match(vendorLocation);
                                            if (!match.Success)
                                            {
                                                break;
                                            }

                                            dropLocation.Category = EnumHelper.ConvertToCarLocation(match.GetGroupContent("VLTypeCode"));
                                            dropLocation.Number = Convert.ToInt32(match.GetGroupContent("LocationNumber"));

                                            break;
                                        case "DLN":
                                            dropLocation.Address = locationData.ToString("DLN");
                                            break;
                                        // LTX keeps only its first four letters as the shuttle
                                        // location code; text that does not start with four
                                        // letters leaves the code unset.
                                        case "LTX":
                                            var shuttle = locationData.ToString("LTX");
                                            var shuttleRegExp = @"^(?<ShuttleInfo>[A-Z]{4})";
                                            rgRentVenTIRExp = new Regex(shuttleRegExp, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                                            if (!string.IsNullOrEmpty(shuttle))
                                            {
                                                match = rgRentVenTIRExp.Match(shuttle);
                                                if (match.Success)
                                                {
                                                    carRentalSegment.ShuttleLocationCode = match.GetGroupContent("ShuttleInfo");
                                                }
                                            }
                                            
                                            break;
                                    }
                                }
                                
                                break;
                            }
                        }
                    }

                    // The vendor location is added even when neither an F nor a CR child filled
                    // it.
                    vendorLocationList.Add(location);
                }
            }
            
            return carRentalSegment;
        }

        /// <summary>
        /// Car vendor description configuration
        /// </summary>
        /// <param name="carRentalSegment">The car rental segment.</param>
        /// <returns>
        /// A <see cref="XmlNode" /> with the request configuration
        /// </returns>
        internal static XmlNode GetCarVendorDescription(CarRentalSegment carRentalSegment)
        {
            // F packs A, B, the location's city code, the start and end julian dates, the vendor
            // code right-padded to three, the one-letter location category and a three-character
            // location number.
            var rootNode = GeneralHelper.CreateRootNode("VRDQ");
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("A");
            stringBuilder.Append("B");
            stringBuilder.Append(carRentalSegment.Location.CityCode);
            stringBuilder.Append(carRentalSegment.StartDateTime.ToJulianDate());
            stringBuilder.Append(carRentalSegment.EndDateTime.ToJulianDate());
            stringBuilder.Append(carRentalSegment.Vendor.Code.PadRight(3));
            stringBuilder.Append(carRentalSegment.LocationCategory.LocationOneLetter());
            
            // Only use the specific location code if this is necessary (i.e. required)
            if (carRentalSegment.LocationNumber > 0)
            {
                // A positive location number is zero-padded to three digits, e.g. 5 gives "005";
                // zero or less becomes three spaces.
                stringBuilder.Append(carRentalSegment.LocationNumber.ToString("000"));
            }
            else
            {
                stringBuilder.Append(string.Empty.PadLeft(3));
            }

            rootNode.AddNode("F", stringBuilder.ToString());
            stringBuilder.Clear();

            // CX starts with the rate category code, or one space when that code is empty,
            // followed by the rate type code.
            stringBuilder.Append(string.IsNullOrEmpty(carRentalSegment.RateCategory.ToCode()) ? string.Empty.PadLeft(1) : carRentalSegment.RateCategory.ToCode());
            stringBuilder.Append(carRentalSegment.RateType.ToCode());

            // Pad the rate code to six characters
            stringBuilder.Append(carRentalSegment.RateCode.Length.Equals(6) ? carRentalSegment.RateCode : carRentalSegment.RateCode.PadLeft(6));

            // Output Pseousdo Car Type Code
            string pseudoCarTypeCode = carRentalSegment.CarType.PseudoTypeCode;
            // PseudoTypeCode is left-padded to four characters, so CarType must be non-null here.
            // The rate code just before it is left-padded to six, e.g. ABC gives "   ABC", and it
            // must be non-null because its Length is read.
            stringBuilder.Append(pseudoCarTypeCode.PadLeft(4));

            // Extra day is not used in GARRINO, hence default to a blank space.
            stringBuilder.Append(string.Empty.PadRight(1));
            rootNode.AddNode("CX", stringBuilder.ToString());
            stringBuilder.Clear();
            
            // Pickup and drop-off times go into CR as AR and DT in 24-hour HHmm form.
            XmlNode carRentalNode = rootNode.AddNode("CR");

            // Pick Up time
            carRentalNode.AddNode("AR", carRentalSegment.StartDateTime.ToString("HHmm"));

            // Drop Off time
            carRentalNode.AddNode("DT", carRentalSegment.EndDateTime.ToString("HHmm"));
            return rootNode;
        }

        /// <summary>
        /// Create a CarRuleRequest for use when making a request for a
        /// <see cref="CarRentalRuleSet" />
        /// </summary>
        /// <param name="segment">The rental segment to return the rules for.</param>
        /// <param name="dropOffLocationNumber">The drop off location number if one is specified.</param>
        /// <returns>
        /// A <see cref="XmlNode" /> with the request configuration
        /// </returns>
        internal static XmlNode CreateCarRulesRequest(CarRentalSegment segment, string dropOffLocationNumber)
        {
            // Built like GetCarVendorDescription, with these differences: A is the second
            // character, the segment Location's ToString text replaces its city code, and the rate
            // type comes from ConvertFromCarRateType. The rate code is right-padded to six, e.g.
            // ABC becomes "ABC   ", and a null or empty rate code gives six spaces.
            var rootNode = GeneralHelper.CreateRootNode("VRDQ");
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("A");
            stringBuilder.Append("A");
            stringBuilder.Append(segment.Location);
            stringBuilder.Append(segment.StartDateTime.ToJulianDate());
            stringBuilder.Append(segment.EndDateTime.ToJulianDate());
            stringBuilder.Append(segment.Vendor.Code.PadRight(3));
            stringBuilder.Append(segment.LocationCategory.LocationOneLetter());
            if (segment.LocationNumber > 0)
            {
                stringBuilder.Append(segment.LocationNumber.ToString("000"));
            }
            else
            {
                stringBuilder.Append(string.Empty.PadLeft(3));
            }

            rootNode.AddNode("F", stringBuilder.ToString());
            stringBuilder.Clear();
            stringBuilder.Append(string.IsNullOrEmpty(segment.RateCategory.ToCode()) ? string.Empty.PadLeft(1) : segment.RateCategory.ToCode());
            stringBuilder.Append(EnumHelper.ConvertFromCarRateType(segment.RateType));
            stringBuilder.Append(string.IsNullOrEmpty(segment.RateCode) ? string.Empty.PadRight(6) : segment.RateCode.PadRight(6));
            // CarType must be non-null, because its PseudoTypeCode is left-padded to four
            // characters.
            stringBuilder.Append(segment.CarType.PseudoTypeCode.PadLeft(4));
            stringBuilder.Append(string.Empty.PadRight(1));
            rootNode.AddNode("CX", stringBuilder.ToString());
            stringBuilder.Clear();
            XmlNode carRentalNode = rootNode.AddNode("CR");
            carRentalNode.AddNode("AR", segment.StartDateTime.ToString("HHmm")); // Pick Up time
            carRentalNode.AddNode("DT", segment.EndDateTime.ToString("HHmm")); // Drop Off time
            return rootNode;
        }
        
        /// <summary>
        /// Parse the car rules response into a <see cref="CarRentalRuleSet "/>
        /// </summary>
        /// <param name="response">
        /// Response Xml
        /// </param>
        /// <returns>
        /// <see cref="CarRentalRuleSet"/> parsed from the response xml
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// When car rules could not be retrieved.
        /// </exception>
        internal static CarRentalRuleSet ParseCarRules(XmlNode response)
        {
            // Surcharges from SEA, OCA and MCA nodes are collected into this one list, which is
            // attached to the rule set only at the end.
            List<CarRentalSurcharge> surchargeInfo = new List<CarRentalSurcharge>();
            if (response == null)
            {
                // A null response throws instead of returning an empty rule set.
                throw new InvalidOperationException("Car rules could not be retrieved.");
            }

            List<string> errorMessages = new List<string>();
            XmlNodeList errorMessageNodes = response.SelectNodes("//ERR");
            if (errorMessageNodes != null)
            {
                foreach (XmlNode errorMessageNode in errorMessageNodes)
                {
                    errorMessages.Add(errorMessageNode.ToString("//E/TXT"));
                }

                // Any ERR text stops parsing: all messages are joined with newlines into one
                // InvalidOperationException.
                if (errorMessages.Count > 0)
                {
                    throw new InvalidOperationException(string.Join(Environment.NewLine, errorMessages));
                }
            }

            CarRentalRuleSet details = new CarRentalRuleSet();
            // The F header is matched with the same expression as the availability header and sets
            // location, dates and currency. The currency set here is later copied onto every
            // surcharge.
            XmlNode carReferenceData = response.SelectSingleNode("F");
            if (carReferenceData != null)
            {
                Regex rgCarLocDatesCurrency = new Regex(CarHelper.AirportCodeWithDatesWithCurrencyRegularExpression, RegexOptions.IgnoreCase);
                Match carLocDatesCurrencyMatch = rgCarLocDatesCurrency.Match(carReferenceData.InnerText);
                if (carLocDatesCurrencyMatch.Success)
                {
                    details.Location = new IataLocation(carLocDatesCurrencyMatch.GetGroupContent("AirportCityCode"), LocationType.AirportOrCityAirportPreferred);
                    details.PickupDateTime = carLocDatesCurrencyMatch.GetGroupContent("ArrivalDate").ToJulianDateToDate();
                    details.DropOffDateTime = carLocDatesCurrencyMatch.GetGroupContent("DepartureDate").ToJulianDateToDate();
                    details.Currency = new Currency(carLocDatesCurrencyMatch.GetGroupContent("ISOCurrencyCode"));
                }
            }

            // AB is searched anywhere in its text for D or H followed by three digits, e.g. H048
            // gives a duration of 48, with its unit from ConvertToDurationMeasure.
            string duration = response.ToString("AB");
            if (duration != null)
            {
                Regex rgDuration = new Regex(CarHelper.DurationUnitRegularExpression, RegexOptions.IgnoreCase);
                Match durationMatch = rgDuration.Match(duration);
                if (durationMatch.Success)
                {
                    details.AdvanceBookingDurationUnit = EnumHelper.ConvertToDurationMeasure(durationMatch.GetGroupContent("DurationUnit"));
                    details.AdvanceBookingDuration = Convert.ToInt32(durationMatch.GetGroupContent("Duration"));
                }
            }

            // Minimum and maximum durations are parsed only when the lookup returns non-null text,
            // and their unit is fixed to days.
            string minimumDuration = response.ToString("MIND");
            if (minimumDuration != null)
            {
                details.MinimumRentalDuration = Convert.ToInt32(minimumDuration);
                details.MinimumRentalDurationUnit = DurationMeasure.Days;
            }

            string maxDuration = response.ToString("MAXD");
            if (maxDuration != null)
            {
                details.MaximumRentalDuration = Convert.ToInt32(maxDuration);
                details.MaximumRentalDurationUnit = DurationMeasure.Days;
            }

            // The absolute path /C matches only a document element named C; its children are
            // dispatched by name below.
            XmlNode carType = response.SelectSingleNode("/C");
            if (carType != null && carType.HasChildNodes)
            {
                XmlNodeList carList = carType.ChildNodes;
                IEnumerator ienum = carList.GetEnumerator();
                if (ienum != null)
                {
                    while (ienum.MoveNext())
                    {
                        XmlNode childNode = (XmlNode)ienum.Current;
                        switch (childNode.Name)
                        {
                            case "F":
                                // The F rule line is matched from its start: rate plan, rate
                                // category, a six-character rate code, a four-letter vehicle code
                                // and one rules character. Rate category, rate code and car type
                                // are taken from it.
                                var carDetailString = carType.ToString("F");
                                string carRuleTypeRegex = CarHelper.CarRuleFixedRegularExpression;
                                Regex rgCarRuleType = new Regex(carRuleTypeRegex, RegexOptions.IgnoreCase);
                                if (string.IsNullOrEmpty(carDetailString))
                                {
                                    continue;
                                }

                                Match carInfoMatch = rgCarRuleType.Match(carDetailString);
                                if (!carInfoMatch.Success)
                                {
                                    continue;
                                }

                                details.RateCategory = EnumHelper.ConvertToCarRateCategory(carInfoMatch.GetGroupContent("RateCategoryIndicator"));
                                details.RateCode = carInfoMatch.GetGroupContent("RateCode");
                                details.CarType = new CarType(carInfoMatch.GetGroupContent("Vehicle"));
                                break;
                            case "FLT":
                                carType.SelectSingleNode("FLT");
                                break;
                            case "SEA":
                                // Each SC entry under SEA becomes a surcharge line: the
                                // description is SCT, the charge type comes from SCP through the
                                // Elsavan EnumHelper, the value is the trimmed SCR and the
                                // currency is the header's. None of these lines is flagged as
                                // vendor coverage.
                                XmlNode surchargeData = carType.SelectSingleNode("SEA");
                                if (surchargeData == null)
                                {
                                    continue;
                                }

                                XmlNodeList surchargeList = surchargeData.SelectNodes("SC");
                                if (surchargeList == null)
                                {
                                    continue;
                                }

                                foreach (XmlNode surcharge in surchargeList)
                                {
                                    string surchargeType = surcharge.ToString("SCT");
                                    string chargeType = surcharge.ToString("SCP");
                                    string surchargeRate = surcharge.ToString("SCR");

                                    CarRentalSurcharge amount = new CarRentalSurcharge();
                                    amount.Description = surchargeType;
                                    amount.IsSurchargeLine = true;
                                    amount.IsVendorCoverageLine = false;
                                    amount.Value = surchargeRate.Trim();
                                    amount.ChargeType = Fenvato.TravelData.Factory.Elsavan.EnumHelper.ConvertToCarRentalChargeType(chargeType);
                                    amount.Currency = details.Currency;
                                    surchargeInfo.Add(amount);
                                }

                                break;
                            case "PD":
                                // Price data can also set NumberOfRateUnits from an X rate break,
                                // so whichever of PD and RG is processed later decides that value.
                                ParseCarRulesPriceData(childNode, details, surchargeInfo);
                                break;
                            case "RG":
                                // RG reads its DY child as an integer count of rate units.
                                details.NumberOfRateUnits = Convert.ToInt32(childNode.ToString("DY"));
                                break;
                            case "GU":
                                carType.SelectSingleNode("//GU/F");
                                break;
                            case "CR":
                                // Reference info sets the location category and number, the pickup
                                // address and the vendor on the rule set.
                                ParseCarRulesReferenceInfo(childNode, details);
                                break;
                            case "PCA":

                                // PCA's PC line is matched from its start against
                                // PriceCategoryRegularExpression: a distance unit letter, a
                                // currency, a type indicator, five characters of free distance, at
                                // least nine characters of distance charge, then the amount.
                                string milageCharge = childNode.ToString("PC");
                                string milageChargeRegex = PriceCategoryRegularExpression;
                                Regex rgMilageCharge = new Regex(milageChargeRegex, RegexOptions.IgnoreCase);
                                if (string.IsNullOrEmpty(milageCharge))
                                {
                                    break;
                                }

                                Match milageChargeMatch = rgMilageCharge.Match(milageCharge);
                                if (!milageChargeMatch.Success)
                                {
                                    break;
                                }

                                details.DistanceUnit = EnumHelper.ConvertToDistanceUnit(milageChargeMatch.GetGroupContent("MilesorKilometers"));
                                string freeDistanceUnit = milageChargeMatch.GetGroupContent("FreeDistanceUnits");
                                // Free distance starting with UNL after trimming sets unlimited
                                // mileage and skips the numeric included mileage. The Amount group
                                // becomes the extra mileage rate in either case.
                                if (!string.IsNullOrEmpty(freeDistanceUnit) && freeDistanceUnit.Trim().StartsWith("UNL", StringComparison.OrdinalIgnoreCase))
                                {
                                    details.IncludedMileagePerDayIsUnlimited = true;
                                }

                                if (!details.IncludedMileagePerDayIsUnlimited)
                                {
                                    details.IncludedMileagePerDay = Convert.ToInt32(milageChargeMatch.GetGroupContent("FreeDistanceUnits"));
                                }

                                details.ExtraMileageRate = Convert.ToDouble(milageChargeMatch.GetGroupContent("Amount"));
                                break;
                            case "VTX":
                                // VTX and MA both set CarTypeDescription, so whichever is
                                // processed later wins.
                                details.CarTypeDescription = carType.ToString("VTX");
                                break;
                            case "MA":
                                details.CarTypeDescription = carType.ToString("//M/MDA/MD");
                                break;
                        }
                    }
                }
            }
            
            // Time rules come from TIA/PKA/F lines: type A gives the earliest pickup time, B the
            // latest pickup and C the latest drop-off; other type letters are ignored.
            XmlNode timeDayRate = response.SelectSingleNode("TIA");
            if (timeDayRate != null)
            {
                XmlNodeList timeDayRateFlight = timeDayRate.SelectSingleNode("PKA").SelectNodes("F");
                foreach (XmlNode dayRate in timeDayRateFlight)
                {
                    string timeRegex = TypeAndRatePlanIndicatorWithTimeAndDayRegularExpression;
                    Regex rgTimeDayRate = new Regex(timeRegex, RegexOptions.IgnoreCase);
                    if (dayRate != null)
                    {
                        Match timeDayRateMatch = rgTimeDayRate.Match(dayRate.InnerText);
                        if (timeDayRateMatch.Success)
                        {
                            switch (timeDayRateMatch.GetGroupContent("TypeIndicator"))
                            {
                                case "A":
                                    details.EarliestPickupTime = ParseTime(timeDayRateMatch.GetGroupContent("Time"));
                                    break;
                                case "B":
                                    details.LatestPickupTime = ParseTime(timeDayRateMatch.GetGroupContent("Time"));
                                    break;
                                case "C":
                                    details.LatestDropOffTime = ParseTime(timeDayRateMatch.GetGroupContent("Time"));
                                    break;
                            }
                        }
                    }
                }
            }
            
            // Comments are added after all other parsing, and the surcharge list gathered from SEA
            // and PD children is attached last.
            AddComments(details, response);
            details.Surcharges = surchargeInfo.AsReadOnly();
            return details;
        }

        /// <summary>
        /// Parses the car rules reference info.
        /// </summary>
        /// <param name="carRefInfo">The car reference info.</param>
        /// <param name="ruleset">The ruleset.</param>
        private static void ParseCarRulesReferenceInfo(XmlNode carRefInfo, CarRentalRuleSet ruleset)
        {
            // Each child of the CR node is handled by name and read through carRefInfo; LTX and
            // unknown names are ignored.
            if (carRefInfo.HasChildNodes)
            {
                XmlNodeList carDetList = carRefInfo.ChildNodes;
                IEnumerator ienum = carDetList.GetEnumerator();
                if (ienum != null)
                {
                    while (ienum.MoveNext())
                    {
                        XmlNode childNode = (XmlNode)ienum.Current;
                        switch (childNode.Name)
                        {
                            case "L":
                                var carDetLocation = carRefInfo.ToString("L");
                                string carDetLocationRegex = CarVendorLocationRegularExpression;
                                Regex rgCarDetLocation = new Regex(carDetLocationRegex, RegexOptions.IgnoreCase);
                                if (string.IsNullOrEmpty(carDetLocation))
                                {
                                    break;
                                }

                                Match carDetLocationMatch = rgCarDetLocation.Match(carDetLocation);
                                if (!carDetLocationMatch.Success)
                                {
                                    break;
                                }

                                // The location text is split the same way as in the availability
                                // parser, e.g. T012 gives category text T and number 12.
                                ruleset.LocationCategory = EnumHelper.ConvertToCarLocation(carDetLocationMatch.GetGroupContent("VLTypeCode"));
                                ruleset.LocationNumber = Convert.ToInt32(carDetLocationMatch.GetGroupContent("LocationNumber"));
                                break;
                            case "LN":
                                string carDetLocationName = carRefInfo.ToString("LN");
                                ruleset.PickupAddress = carDetLocationName;
                                break;
                            case "V":
                                string carDetVendor = carRefInfo.ToString("V");
                                // The V text is wrapped into a CarRentalVendor as it is, without
                                // trimming.
                                ruleset.Vendor = new CarRentalVendor(carDetVendor);
                                break;
                            case "LTX":
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the car rules data priceData.
        /// </summary>
        /// <param name="priceDataNode">The price data node.</param>
        /// <param name="ruleset">The ruleset.</param>
        /// <param name="surchargeList">The surcharge list.</param>
        private static void ParseCarRulesPriceData(XmlNode priceDataNode, CarRentalRuleSet ruleset, List<CarRentalSurcharge> surchargeList)
        {
            // Each price child either updates the rule set or appends surcharges. Later children
            // overwrite scalar values set by earlier ones, such as RateAmount, which both an X
            // rate break and BR set.
            if (priceDataNode.HasChildNodes)
            {
                XmlNodeList priceList = priceDataNode.ChildNodes;
                IEnumerator priceEnum = priceList.GetEnumerator();

                if (priceEnum != null)
                {
                    while (priceEnum.MoveNext())
                    {
                        XmlNode priceNode = (XmlNode)priceEnum.Current;
                        switch (priceNode.Name)
                        {
                            case "RBA":
                                XmlNodeList priceBrkList = priceNode.SelectNodes("RB");
                                if (priceBrkList == null)
                                {
                                    break;
                                }
                                
                                foreach (XmlNode priceBrk in priceBrkList)
                                {
                                    // The first letter of the RF code selects the break type and
                                    // its next two characters give the count, e.g. X02 sets a
                                    // weekly rate for 2 units. Y sets the extra-day rate and
                                    // count, and H sets the extra-hour rate and count.
                                    // Substring(1, 2) needs a code of at least three characters.
                                    string priceBrkDesc = priceBrk.ToString("RF");
                                    if (priceBrkDesc.StartsWith("X"))
                                    {
                                        ruleset.RateAmount = Convert.ToDouble(priceBrk.ToString("RT"));
                                        ruleset.RateType = CarRateType.Weekly;
                                        ruleset.NumberOfRateUnits = Convert.ToInt32(priceBrkDesc.Substring(1,2));
                                    }
                                    else if (priceBrkDesc.StartsWith("Y"))
                                    {
                                        ruleset.ExtraDayRulesPresent = true;
                                        ruleset.ExtraDayRate = Convert.ToDouble(priceBrk.ToString("RT"));
                                        ruleset.NumberOfExtraDays = Convert.ToInt32(priceBrkDesc.Substring(1, 2));
                                    }
                                    else if (priceBrkDesc.StartsWith("H"))
                                    {
                                        ruleset.ExtraHourRulesPresent = true;
                                        ruleset.ExtraHourRate = Convert.ToDouble(priceBrk.ToString("RT"));
                                        ruleset.NumberOfExtraHours = Convert.ToInt32(priceBrkDesc.Substring(1, 2));
                                    }
                                }
                                break;
                            case "OCA":
                                XmlNodeList carAdditionalNode = priceNode.SelectNodes("OC");
                                if (carAdditionalNode == null)
                                {
                                    break;
                                }

                                foreach (XmlNode carAdditional in carAdditionalNode)
                                {
                                    // Each OC entry becomes a surcharge line: the description is
                                    // OCT, the value is the trimmed OCR, the charge type comes
                                    // from OCP, and the currency is the rule set's.
                                    CarRentalSurcharge addnRateInfo = new CarRentalSurcharge();
                                    string chargeType = carAdditional.ToString("OCP");
                                    string additionalRate = carAdditional.ToString("OCR");
                                    string additionalDesc = carAdditional.ToString("OCT");

                                    addnRateInfo.Description = additionalDesc;
                                    addnRateInfo.Value = additionalRate.Trim();
                                    addnRateInfo.IsSurchargeLine = true;
                                    addnRateInfo.ChargeType = Fenvato.TravelData.Factory.Elsavan.EnumHelper.ConvertToCarRentalChargeType(chargeType);
                                    addnRateInfo.Currency = ruleset.Currency;
                                    surchargeList.Add(addnRateInfo);
                                }

                                break;
                            case "MCA":
                                XmlNodeList vendorChargeNode = priceNode.SelectNodes("MC");
                                if (vendorChargeNode == null)
                                {
                                    break;
                                }

                                foreach (XmlNode vendorCharge in vendorChargeNode)
                                {
                                    CarRentalSurcharge vendorChargerNodeDetails = new CarRentalSurcharge();

                                    string vendorChargeDesc = vendorCharge.ToString("MCT");
                                    string vendorChargeType = vendorCharge.ToString("MCP");
                                    string vendorChargeAmount = vendorCharge.ToString("MCR");

                                    // MC entries are treated as tax lines when their description
                                    // contains TAX, compared case-sensitively, and as surcharge
                                    // lines otherwise. Each entry gets exactly one of the two
                                    // flags.
                                    vendorChargerNodeDetails.Description = vendorChargeDesc;
                                    vendorChargerNodeDetails.Value = vendorChargeAmount.Trim();
                                    
                                    // Determine if this is a tax line or a surcharge based on the data received
                                    if (vendorChargerNodeDetails.Description.Contains("TAX"))
                                    {
                                        vendorChargerNodeDetails.IsTaxLine = true;
                                    }
                                    else
                                    {
                                        vendorChargerNodeDetails.IsSurchargeLine = true;
                                    }

                                    vendorChargerNodeDetails.ChargeType = Fenvato.TravelData.Factory.Elsavan.EnumHelper.ConvertToCarRentalChargeType(vendorChargeType);
                                    vendorChargerNodeDetails.Currency = ruleset.Currency;
                                    surchargeList.Add(vendorChargerNodeDetails);
                                }
                                break;
                            case "MRT":
                                ruleset.RequiredCharge = priceDataNode.ToString("MRT");
                                break;
                            case "SUB":
                                ruleset.BaseTotalRate = priceDataNode.ToDouble("SUB");
                                break;
                            case "BR":
                                ruleset.RateAmount = priceDataNode.ToDouble("BR");
                                break;
                            case "TR":
                                ruleset.EstimatedTotalRate = priceDataNode.ToDouble("TR");
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the comments to the rule set (i.e. '&lt;GA/&gt;' and '&lt;ADA/&gt;' tags)
        /// </summary>
        /// <param name="ruleset">The ruleset to add comments nodes to.</param>
        /// <param name="dataNode">The node the search should start from</param>
        private static void AddComments(CarRentalRuleSet ruleset, XmlNode dataNode)
        {
            // Pickup and deposit comment lists are never filled, so those properties always end up
            // empty; only general and guarantee comments are collected.
            List<string> pickupComments = new List<string>();
            List<string> depositComments = new List<string>();
            List<string> guaranteeComments = new List<string>();
            List<string> generalComments = new List<string>();
            // GA and ADA are visited in that order and share the same lists, so a G or AD child
            // under either node ends up in the same collection.
            List<string> commentsList = new List<string>() { "GA", "ADA" };

            foreach (string commentType in commentsList)
            {
                XmlNode commentTypeNode = dataNode.SelectSingleNode(commentType);
                if (commentTypeNode != null && commentTypeNode.HasChildNodes)
                {
                    XmlNodeList commentList = commentTypeNode.ChildNodes;
                    IEnumerator commentEnum = commentList.GetEnumerator();

                    if (commentEnum != null)
                    {
                        while (commentEnum.MoveNext())
                        {
                            XmlNode commentNode = (XmlNode)commentEnum.Current;
                            switch (commentNode.Name)
                            {
                                case "G":
                                    generalComments.Add(commentNode.InnerText.Trim());
                                    // The property is reassigned after each addition. AsReadOnly
                                    // wraps the live list, so the final wrapper holds every
                                    // comment. When no G child exists, the property is left
                                    // untouched.
                                    ruleset.GeneralComments = generalComments.AsReadOnly();
                                    break;
                                case "AD":
                                    // Each AD entry adds the trimmed text of its TXT child as a
                                    // guarantee comment.
                                    guaranteeComments.Add(commentNode.ToString("TXT").Trim());
                                    ruleset.GuaranteeComments = guaranteeComments.AsReadOnly();
                                    break;
                            }
                        }
                    }
                }
            }

            ruleset.PickupComments = pickupComments.AsReadOnly();
            ruleset.DepositComments = depositComments.AsReadOnly();
        }

        /// <summary>
        /// Parses the time.
        /// </summary>
        /// <param name="timeText">The time text.</param>
        /// <returns>the parsed time</returns>
        private static TimeSpan ParseTime(string timeText)
        {
            // Round-tripping through an integer pads short values to four digits, e.g. "930"
            // becomes "0930", which gives 9 hours 30 minutes. Non-numeric text makes int.Parse
            // throw a FormatException.
            timeText = (int.Parse(timeText, NumberFormatInfo.InvariantInfo)).ToString("0000", NumberFormatInfo.InvariantInfo);
            return new TimeSpan(int.Parse(timeText.Substring(0, 2), NumberFormatInfo.InvariantInfo), int.Parse(timeText.Substring(2, 2), NumberFormatInfo.InvariantInfo), 0);
        }

        /// <summary>
        /// Parses the car list response. for the response message for method <c>Send Car List Request</c>
        /// </summary>
        /// <param name="response">The response Xml</param>
        /// <param name="searchCriteria">The search criteria associated with the request</param>
        /// <returns>A parsed <c>CarRentalLocationsResponse</c> object</returns>
        internal static CarRentalLocationsResponse ParseCarListResponse(XmlNode response, CarRentalLocationsSearch searchCriteria)
        {
            CarRentalLocationsResponse carLocationRes = new CarRentalLocationsResponse();
            // Each //VLA/VLS node becomes one vendor location; when there are none, the result
            // holds an empty collection rather than null.
            XmlNodeList carLocationAvailNode = response.SelectNodes("//VLA/VLS");
            List<CarVendorLocation> locationList = new List<CarVendorLocation>();
            if (carLocationAvailNode != null && carLocationAvailNode.Count > 0)
            {
                foreach (XmlNode carLocationNode in carLocationAvailNode)
                {
                    CarVendorLocation carLocation = new CarVendorLocation();
                    // VC is matched for a three-character vendor code followed by one non-word
                    // character; without a match the location has no vendor.
                    string carVendorRegex = "^(?<VendorCode>[A-Z0-9\\s]{3})(?<TypeIndicator>[\\W]{1})";
                    Regex rgCarVendorStatus = new Regex(carVendorRegex, RegexOptions.IgnoreCase);
                    Match carVendorInfoMatch = rgCarVendorStatus.Match(carLocationNode.ToString("VC"));
                    if (carVendorInfoMatch.Success)
                    {
                        carLocation.Vendor = new CarRentalVendor(carVendorInfoMatch.Groups["VendorCode"].Value);
                    }

                    // Every location takes its city from the search criteria's location code, not
                    // from the response.
                    carLocation.City = new IataLocation(searchCriteria.Location.Code, LocationType.AirportOrCityAirportPreferred);
                    carLocation.Address = carLocationNode.ToString("A");
                    string locationDetailsRegex = LocationDetailsRegularExpression;
                    rgCarVendorStatus = new Regex(locationDetailsRegex, RegexOptions.IgnoreCase);
                    // L is matched from its start as one category letter from a fixed set followed
                    // by three digits, e.g. T012 yields number 12.
                    carVendorInfoMatch = rgCarVendorStatus.Match(carLocationNode.ToString("L"));
                    if (carVendorInfoMatch.Success)
                    {
                        if (carVendorInfoMatch.Groups["Category"].Captures.Count > 0)
                        {
                            carLocation.Category = EnumHelper.ConvertToCarLocation(carVendorInfoMatch.Groups["Category"].Value);
                        }

                        if (carVendorInfoMatch.Groups["LocationNum"].Captures.Count > 0)
                        {
                            carLocation.Number = Convert.ToInt32(carVendorInfoMatch.Groups["LocationNum"].Value);
                        }
                    }

                    // Direction is filled with a fixed zero distance, any compass heading and
                    // miles as the unit.
                    carLocation.Direction = new Direction { Distance = 0.00M, CompassHeading = CompassHeading.AnyDirection, DistanceUnit = DistanceUnit.Miles };
                    locationList.Add(carLocation);
                }
            }

            carLocationRes.VendorLocations = locationList.AsReadOnly();
            return carLocationRes;
        }

        /// <summary>
        /// Parse Car Vendor Description
        /// </summary>
        /// <param name="response">Response to parse</param>
        /// <param name="carRentalSegment">Car Rental Segment</param>
        internal static ReadOnlyCollection<Keyword> ParseCarVendorDescription(XmlNode response, CarRentalSegment carRentalSegment)
        {
            List<Keyword> keywords = new List<Keyword>();
            // A response with empty inner text leaves the segment untouched and returns an empty
            // collection.
            if (response.InnerText != string.Empty)
            {
                // Address, phone number and hours of operation are read from LN, DD and the
                // TIA/ARRV/H/TI path anywhere in the response.
                carRentalSegment.Address = response.ToString("//LN");
                carRentalSegment.PhoneNumber = response.ToString("//DD");
                carRentalSegment.HoursOfOperation = response.ToString("//TIA/ARRV/H/TI");
                
                XmlNodeList carCategoryNode = response.SelectNodes("//CAT/VP/P");
                if (carCategoryNode != null)
                {
                    // Each CAT/VP/P entry becomes a keyword whose code is its F text and whose
                    // description joins TX texts, each followed by one space.
                    foreach (XmlNode carCategory in carCategoryNode)
                    {
                        Keyword keyword = new Keyword();
                        keyword.Code = carCategory.ToString("F");
                        XmlNodeList txaNodes = carCategory.SelectNodes("//TXA/TX");
                        if (txaNodes != null)
                        {
                            foreach (XmlNode txaNode in txaNodes)
                            {
                                keyword.Description = keyword.Description + txaNode.InnerText + " ";
                            }
                        }

                        keywords.Add(keyword);
                    }
                }

                // The segment and the return value wrap the same keyword list.
                carRentalSegment.Keywords = keywords.AsReadOnly();
            }

            return keywords.AsReadOnly();
        }

        /// <summary>
        /// Inserts a space
        /// </summary>
        /// <param name="numberOfSpace">The number of space.</param>
        /// <returns>
        /// Empty String With Space as string.
        /// </returns>
        private static string InsertSpace(int numberOfSpace)
        {
            string space = string.Empty;
            // Builds a string of the given number of spaces, e.g. 3 gives three spaces; zero or a
            // negative count gives an empty string.
            for (int i = 0; i < numberOfSpace; i++)
            {
                space += " ";
            }

            return space;
        }

        /// <summary>
        /// Gets address information for booking the car.
        /// each field ended with a space
        /// </summary>
        /// <param name="address">Address with car booking information</param>
        /// <returns>Car information in a string.</returns>
        private static string GetCarAddressString(CarAddressInfo address)
        {
            // Non-empty fields are joined in this order: street, city, state, country, postal
            // code, phone, site identification, location name. Every field except the street is
            // preceded by one space. With no street the result starts with a space, e.g. a city
            // and postal code alone give " City Postal".
            string addressInformationCar = string.Empty;
            if (!string.IsNullOrEmpty(address.Street))
            {
                addressInformationCar += address.Street;
            }

            if (!string.IsNullOrEmpty(address.City))
            {
                addressInformationCar = addressInformationCar + " " + address.City;
            }

            if (!string.IsNullOrEmpty(address.StateCode))    
            {
                addressInformationCar = addressInformationCar + " " + address.StateCode;
            }

            if (!string.IsNullOrEmpty(address.CountryCode))
            {
                addressInformationCar = addressInformationCar + " " + address.CountryCode;
            }

            if (!string.IsNullOrEmpty(address.PostalCode))
            {
                addressInformationCar = addressInformationCar + " " + address.PostalCode;
            }

            if (!string.IsNullOrEmpty(address.PhoneNumber))
            {
                addressInformationCar = addressInformationCar + " " + address.PhoneNumber;
            }

            if (!string.IsNullOrEmpty(address.SiteIdentification))
            {
                addressInformationCar = addressInformationCar + " " + address.SiteIdentification;
            }

            if (!string.IsNullOrEmpty(address.LocationName))
            {
                addressInformationCar = addressInformationCar + " " + address.LocationName;
            }

            return addressInformationCar;
        }
    }
}
