/*
 * Builds the host low-fare search request from a fare search, and turns the host's response into
 * air fare quotes and rail fare quotes. On the request side, CreateLowFareRequest assembles legs
 * through AvailabilityHelper, adds passengers from CreatePassengersRequest and pricing modifiers
 * from CreatePricingModifiers, and can add a provider filter. On the response side,
 * ParseLowFareResponse parses the flight segments once and shares them. For each pricing solution,
 * ParseSegments puts copies of those segments into route groups, and ParseSingleFare then builds
 * one Airfare per pricing info. ParseSegments must run before ParseSingleFare for the same quote,
 * because ParseSegmentLinks attaches fare links only to segments already in that quote's
 * AllSegments. Rail quotes are built separately, by resolving journey, segment and fare keys
 * against the lists in the response.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using TravelFactory = Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.UniversalApiAir;

namespace Fenvato.TravelData.Factory.UniversalApi
{
    /// <summary>
    /// Has no fields, so every method depends only on its arguments and on what it returns or fills
    /// in on them.
    /// </summary>
    internal static class LowFareHelper
    {
        #region CreateRequest

        public static LowFareSearchReq CreateLowFareRequest(LowCostFareSearch fareSearch, bool useHostContent, bool useAirContentHubContent, bool useRailContentHubContent)
        {
            // Validation runs before any part of the request is built, so the request is never
            // assembled from unchecked routing or passengers.
            fareSearch.ValidateSearchParameters();

            LowFareSearchReq request = new LowFareSearchReq();
            // One search leg is made per routing entry, in the same order, so leg i of the request
            // matches fareSearch.Routing[i].
            request.SearchAirLeg = new UniversalApiAir.SearchAirLeg[fareSearch.Routing.Count];
            for (int i = 0; i < fareSearch.Routing.Count; i++)
            {
                request.SearchAirLeg[i] = AvailabilityHelper.CreateSingleLegRequest(fareSearch.Routing[i]);
            }
            request.SearchPassenger = CreatePassengersRequest(fareSearch.Passengers);
            request.AirPricingModifiers = CreatePricingModifiers(fareSearch);
            // The search modifiers object is created in every case, even when no provider filter
            // is added below.
            request.AirSearchModifiers = new UniversalApiAir.AirSearchModifiers();
            // The filter is built only when at least one content source is switched off. With host
            // true, air hub false and rail hub true, the list becomes 1G then RCH. When all three
            // flags are true, no provider list is sent.
            if (!useHostContent || !useAirContentHubContent || !useRailContentHubContent)
            {
                List<UniversalApiAir.Provider> providers = new List<UniversalApiAir.Provider>();
                UniversalApiAir.Provider provider;
                if (useHostContent)
                {
                    provider = new UniversalApiAir.Provider();
                    provider.Code = "1G";
                    providers.Add(provider);
                }
                if (useAirContentHubContent)
                {
                    provider = new UniversalApiAir.Provider();
                    provider.Code = "ACH";
                    providers.Add(provider);
                }
                if (useRailContentHubContent)
                {
                    provider = new UniversalApiAir.Provider();
                    provider.Code = "RCH";
                    providers.Add(provider);
                }
                // If all three flags are false, the list stays empty and PreferredProviders is
                // left unset, which gives the same request as when all three are true.
                if (providers.Count > 0)
                {
                    request.AirSearchModifiers.PreferredProviders = providers.ToArray();
                }
            }
            return request;
        }

        /// <summary>
        /// Receives the LowCostFareSearch from CreateLowFareRequest through its
        /// AirfareSearchCriteria type. Each code that is not blank is sent as a one-element array.
        /// The fare indicator is picked by the first branch that matches, so the order of the
        /// branches matters.
        /// </summary>
        internal static UniversalApiAir.AirPricingModifiers CreatePricingModifiers(AirfareSearchCriteria airFareSearchCriteria)
        {
            UniversalApiAir.AirPricingModifiers result = new UniversalApiAir.AirPricingModifiers();
            result.AccountCodeFaresOnly = airFareSearchCriteria.IncludeOnlyFaresWithAccountCodeMatch;
            if (!String.IsNullOrWhiteSpace(airFareSearchCriteria.PrivateFareAccountCode))
            {
                result.AccountCodes = new UniversalApiAir.AccountCode[1];
                result.AccountCodes[0] = new UniversalApiAir.AccountCode();
                result.AccountCodes[0].Code = airFareSearchCriteria.PrivateFareAccountCode;
            }
            if (!String.IsNullOrWhiteSpace(airFareSearchCriteria.PrivateFareContractCode))
            {
                result.ContractCodes = new UniversalApiAir.ContractCode[1];
                result.ContractCodes[0] = new UniversalApiAir.ContractCode();
                result.ContractCodes[0].Code = airFareSearchCriteria.PrivateFareContractCode;
            }
            // The first three branches match only exact combinations in which published fares are
            // excluded. The net-only flag is checked only after those three fail. For example,
            // agency true, airline false, published true and net false falls through to
            // PublicAndPrivateFares. With all four flags false, the result is PublicFaresOnly.
            if (airFareSearchCriteria.IncludeAgencyPrivateFares && airFareSearchCriteria.IncludeAirlinePrivateFares && !airFareSearchCriteria.IncludePublishedFares)
            {
                result.FaresIndicator = UniversalApiAir.typeFaresIndicator.PrivateFaresOnly;
            }
            else if (airFareSearchCriteria.IncludeAgencyPrivateFares && !airFareSearchCriteria.IncludeAirlinePrivateFares && !airFareSearchCriteria.IncludePublishedFares)
            {
                result.FaresIndicator = UniversalApiAir.typeFaresIndicator.AgencyPrivateFaresOnly;
            }
            else if (!airFareSearchCriteria.IncludeAgencyPrivateFares && airFareSearchCriteria.IncludeAirlinePrivateFares && !airFareSearchCriteria.IncludePublishedFares)
            {
                result.FaresIndicator = UniversalApiAir.typeFaresIndicator.AirlinePrivateFaresOnly;
            }
            else if (airFareSearchCriteria.IncludeNetFaresOnly)
            {
                result.FaresIndicator = UniversalApiAir.typeFaresIndicator.NetFaresOnly;
            }
            else if (airFareSearchCriteria.IncludeAgencyPrivateFares || airFareSearchCriteria.IncludeAirlinePrivateFares)
            {
                result.FaresIndicator = UniversalApiAir.typeFaresIndicator.PublicAndPrivateFares;
            }
            else
            {
                result.FaresIndicator = UniversalApiAir.typeFaresIndicator.PublicFaresOnly;
            }

            result.ProhibitRestrictedFares = airFareSearchCriteria.DisallowFaresWithRestrictions;
            result.ProhibitAdvancePurchaseFares = airFareSearchCriteria.DisallowAdvancePurchaseRestrictions;

            return result;
        }

        /// <summary>
        /// Produces one SearchPassenger per person, in list order. An age is sent only for children
        /// and for explicit type codes, and it is formatted with the invariant culture, so 7 is
        /// always written as "7". A person whose type matches none of the four branches gets an
        /// entry with no code set.
        /// </summary>
        internal static SearchPassenger[] CreatePassengersRequest(IList<Person> passengers)
        {
            SearchPassenger[] result = new SearchPassenger[passengers.Count()];
            for (int i = 0; i < passengers.Count(); i++)
            {
                Person passenger = passengers[i];
                SearchPassenger hostPassenger = new SearchPassenger();
                if (passenger.PassengerType == PassengerType.Adult)
                {
                    hostPassenger.Code = "ADT";
                }
                else if (passenger.PassengerType == PassengerType.Child)
                {
                    hostPassenger.Code = "CNN";
                    if (passenger.Age.HasValue)
                    {
                        hostPassenger.Age = passenger.Age.Value.ToString(NumberFormatInfo.InvariantInfo);
                    }
                }
                else if (passenger.PassengerType == PassengerType.Infant)
                {
                    hostPassenger.Code = "INF";
                }
                else if (passenger.PassengerType == PassengerType.PassengerTypeCode)
                {
                    hostPassenger.Code = passenger.SpecificPassengerTypeCode;
                    if (passenger.Age.HasValue)
                    {
                        hostPassenger.Age = passenger.Age.Value.ToString(NumberFormatInfo.InvariantInfo);
                    }
                }

                result[i] = hostPassenger;
            }

            return result;
        }

        /// <summary>
        /// Always returns a one-element array that holds a single command. That command has one
        /// segment modifier per segment, in enumeration order. Each modifier refers to the segment
        /// by its FactoryKey and sends the segment's BookingClass as the fare basis code. The
        /// sequence is enumerated twice, once to count it and once to fill the array.
        /// </summary>
        internal static AirPricingCommand[] CreatePricingCommandRequest(IEnumerable<TravelFactory.AirSegment> segments)
        {
            AirPricingCommand[] results = new AirPricingCommand[1];
            AirPricingCommand command = new AirPricingCommand();
            command.AirSegmentPricingModifiers = new UniversalApiAir.AirSegmentPricingModifiers[System.Linq.Enumerable.Count(segments)];
            int i = 0;
            foreach (TravelFactory.AirSegment segment in segments)
            {
                UniversalApiAir.AirSegmentPricingModifiers modifier = new UniversalApiAir.AirSegmentPricingModifiers();
                modifier.AirSegmentRef = segment.FactoryKey;
                modifier.FareBasisCode = segment.BookingClass;
                command.AirSegmentPricingModifiers[i] = modifier;
                i++;
            }
            results[0] = command;

            return results;
        }

        #endregion

        #region Parse PricingResult

        /// <summary>
        /// The parsed segment list is shared by every quote and is also returned as AllAirSegments.
        /// The number of groups is taken from the leg count of the first route, so RouteList must
        /// hold at least one route.
        /// </summary>
        internal static TravelFactory.LowCostFareResponse ParseLowFareResponse(LowFareSearchRsp hostResponse)
        {
            List<TravelFactory.AirSegment> segments = AvailabilityHelper.ParseAirSegments(hostResponse.AirSegmentList, hostResponse.FlightDetailsList, hostResponse.AirItinerarySolution, hostResponse.HostTokenList);
            int numberOfOutboundGroups = hostResponse.RouteList[0].Leg.Count();

            List<AirfareQuote> fareQuotes = new List<AirfareQuote>();
            // When the response has no pricing solutions, FareQuotes comes back empty, but the
            // segments and the rail quotes are still returned.
            if (hostResponse.AirPricingSolution != null)
            {
                foreach (UniversalApiAir.AirPricingSolution hostPricingSolution in hostResponse.AirPricingSolution)
                {
                    AirfareQuote fareQuote = new AirfareQuote();
                    fareQuote.AirPricingSolution = hostPricingSolution;

                    // This step fills fareQuote.AllSegments, which ParseSingleFare needs before it
                    // can link fares to segments.
                    ParseSegments(segments, numberOfOutboundGroups, hostPricingSolution, fareQuote);

                    foreach (UniversalApiAir.AirPricingInfo price in hostPricingSolution.AirPricingInfo)
                    {
                        List<UniversalApiAir.FareInfo> fareInfoItems = new List<UniversalApiAir.FareInfo>();
                        foreach (UniversalApiAir.FareInfoRef fareInfoReference in price.FareInfoRef)
                        {
                            // Each reference is resolved against the response's full fare info
                            // list. A key with no match adds null to the list. Two entries with
                            // the same key make SingleOrDefault throw InvalidOperationException.
                            UniversalApiAir.FareInfo fare = hostResponse.FareInfoList.SingleOrDefault(fil => fil.Key == fareInfoReference.Key);
                            fareInfoItems.Add(fare);
                        }

                        Airfare fare1 = ParseSingleFare(fareQuote, price, fareInfoItems);

                        fareQuote.FareList.Add(fare1);
                    }

                    fareQuotes.Add(fareQuote);
                }
            }

            // The rail quotes are parsed from the same response without using the air segments or
            // the air quotes.
            return new TravelFactory.LowCostFareResponse
            {
                AllAirSegments = segments.AsReadOnly(),
                FareQuotes = fareQuotes.AsReadOnly(),
                RailFareQuotes = ParseRailFareQuotes(hostResponse).AsReadOnly()
            };
        }

        /// <summary>
        /// Each price string is read twice, once for its numeric amount and once for its currency
        /// code, and the two parts are stored in separate fields.
        /// </summary>
        internal static Airfare ParseSingleFare(AirfareQuote fareQuote, UniversalApiAir.AirPricingInfo hostPrice, List<UniversalApiAir.FareInfo> fareInfoItems)
        {
            Airfare fare = new Airfare();
            fare.BaseAmount = hostPrice.BasePrice.ToCurrencyAmount();
            fare.BaseAmountCurrency = hostPrice.BasePrice.ToCurrencyCode();
            if (hostPrice.EquivalentBasePrice != null)
            {
                // not all fares will have an equivalent price as it will need to be in a different currency to the base price.
                fare.EquivalentAmount = hostPrice.EquivalentBasePrice.ToCurrencyAmount();
                fare.EquivalentAmountCurrency = hostPrice.EquivalentBasePrice.ToCurrencyCode();
            }
            fare.TotalAmount = hostPrice.TotalPrice.ToCurrencyAmount();
            fare.TotalAmountCurrency = hostPrice.TotalPrice.ToCurrencyCode();
            fare.FeeOrRebateAmount = hostPrice.Fees.ToCurrencyAmount();
            fare.FeeOrRebateCurrency = hostPrice.Fees.ToCurrencyCode();
            fare.FareConstruction = hostPrice.FareCalc;

            // The latest ticketing time is parsed with the invariant culture. When it is blank,
            // LastDateToTicket keeps its default.
            if (!String.IsNullOrWhiteSpace(hostPrice.LatestTicketingTime))
            {
                fare.LastDateToTicket = DateTime.Parse(hostPrice.LatestTicketingTime, DateTimeFormatInfo.InvariantInfo);
            }

            List<AirTax> taxes = new List<AirTax>();
            foreach (UniversalApiAir.TaxInfo tax in hostPrice.TaxInfo)
            {
                AirTax factoryTax = new AirTax();
                factoryTax.Code = tax.Category;
                // An exempt tax is flagged and gets no amount. A tax that is not exempt keeps only
                // its numeric amount, and its currency is not stored.
                if (tax.TaxExempted)
                {
                    factoryTax.Exempt = true;
                }
                else
                {
                    factoryTax.Amount = tax.Amount.ToCurrencyAmount();
                }

                taxes.Add(factoryTax);
            }
            fare.Taxes = taxes.AsReadOnly();

            // These three steps run after the totals and taxes. The links reuse this same fare
            // instance and the FareInfo items that were resolved for this pricing info only.
            ParsePassengers(hostPrice, fareInfoItems, fare);

            ParseSegmentLinks(fareQuote, hostPrice, fare, fareInfoItems);

            fare.FareComponents = ParseFareComponents(fareInfoItems).AsReadOnly();

            return fare;
        }

        /// <summary>
        /// Creates groupCount groups and gives each constructor its one-based position. It then
        /// walks the solution's segment references in order. A segment whose index is listed in
        /// Connection stays in the open solution. The solution is closed at the next segment that
        /// is not a connection. For example, with refs A, B and C and a connection at index 0, the
        /// solutions are [A, B], with A and B linked, and then [C].
        /// </summary>
        internal static void ParseSegments(List<TravelFactory.AirSegment> airSegments, int groupCount, UniversalApiAir.AirPricingSolution hostPricingSolution, AirfareQuote fareQuote)
        {
            // create one group per route leg
            for (int i = 0; i < groupCount; i++)
            {
                var factoryGroup = new AirOriginDestination(i + 1);
                fareQuote.OriginDestinationList.Add(factoryGroup);
            }

            bool isConnection = false;
            var factorySolution = new AirOriginDestinationSolution();
            for (int j = 0; j < hostPricingSolution.AirSegmentRef.Count(); j++)
            {
                if (hostPricingSolution.Connection != null)
                {
                    // Two Connection entries with the same SegmentIndex make SingleOrDefault
                    // throw.
                    isConnection = hostPricingSolution.Connection.SingleOrDefault(connection => connection.SegmentIndex == j) != null;
                }
                else
                {
                    isConnection = false;
                }

                // The segment is looked up in the shared list by its key, and its Clone() result
                // is used. The Connection flag, the links and the fare links set later therefore
                // go on this quote's object, not on the looked-up one.
                TravelFactory.AirSegment factorySegment = (GetSegmentByKey(airSegments.AsQueryable(), hostPricingSolution.AirSegmentRef[j].Key)).Clone() as TravelFactory.AirSegment;
                if (factorySegment != null)
                {
                    factorySegment.Connection = isConnection;
                    fareQuote.AllSegments.Add(factorySegment);
                    factorySolution.SegmentList.Add(factorySegment);

                    if (!isConnection)
                    {
                        for (int k = 1; k < factorySolution.SegmentList.Count; k++)
                        {
                            // Each segment and the one just before it are linked here,
                            // in both directions.
                            factorySolution.SegmentList[k - 1].ConnectingToSegment = factorySolution.SegmentList[k];
                            factorySolution.SegmentList[k].ConnectingFromSegment = factorySolution.SegmentList[k - 1];
                        }
                        // The closing segment's RouteGroup is used as a zero-based index into the
                        // groups created above, so it must be below groupCount.
                        fareQuote.OriginDestinationList[factorySegment.RouteGroup].SolutionList.Add(factorySolution);
                        factorySolution = new AirOriginDestinationSolution();
                    }
                }
            }

            // Remove any groups that don't have any segments
            for (int i = fareQuote.OriginDestinationList.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so that RemoveAt does not shift groups that are still to
                // be checked. After removal, list positions can differ from the one-based numbers
                // the groups were created with.
                if (fareQuote.OriginDestinationList[i].SolutionList.Count == 0 ||
                    fareQuote.OriginDestinationList[i].SolutionList[0].SegmentList.Count == 0)
                {
                    fareQuote.OriginDestinationList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Builds one quote per rail pricing solution. Its Items must hold only journey references,
        /// because Cast throws InvalidCastException on any other element type. The same applies to
        /// the later casts of fare and segment references.
        /// </summary>
        private static List<TravelFactory.RailFareQuote> ParseRailFareQuotes(LowFareSearchRsp hostResponse)
        {
            List<RailFareQuote> results = new List<RailFareQuote>();
            if (hostResponse.RailPricingSolution != null)
            {
                foreach (RailPricingSolution hostSolution in hostResponse.RailPricingSolution)
                {
                    RailFareQuote factorySolution = new RailFareQuote();
                    factorySolution.OriginDestinations = ParseJourneys(hostResponse, hostSolution.Items.Cast<RailJourneyRef>()).AsReadOnly();
                    factorySolution.Fares = ParseRailFares(hostResponse, hostSolution.RailPricingInfo.AsEnumerable()).AsReadOnly();
                    results.Add(factorySolution);
                }
            }
            return results;
        }

        /// <summary>
        /// Each rail fare keeps its base, total, tax and fee amounts, each split into an amount and
        /// a currency. It also keeps one Person per passenger type entry, and components resolved
        /// from its fare references.
        /// </summary>
        private static List<RailFare> ParseRailFares(LowFareSearchRsp hostResponse, IEnumerable<RailPricingInfo> pricingInfoItems)
        {
            List<RailFare> fares = new List<RailFare>();
            foreach (RailPricingInfo hostFare in pricingInfoItems)
            {
                RailFare factoryFare = new RailFare();
                factoryFare.BaseAmount = hostFare.BasePrice.ToCurrencyAmount();
                factoryFare.BaseAmountCurrency = hostFare.BasePrice.ToCurrencyCode();
                factoryFare.TotalAmount = hostFare.TotalPrice.ToCurrencyAmount();
                factoryFare.TotalAmountCurrency = hostFare.TotalPrice.ToCurrencyCode();
                factoryFare.TaxAmount = hostFare.Taxes.ToCurrencyAmount();
                factoryFare.TaxCurrency = hostFare.Taxes.ToCurrencyCode();
                factoryFare.FeeOrRebateAmount = hostFare.Fees.ToCurrencyAmount();
                factoryFare.FeeOrRebateCurrency = hostFare.Fees.ToCurrencyCode();

                foreach (UniversalApiAir.typePassengerType hostPassenger in hostFare.PassengerType)
                {
                    Person passenger = new Person();
                    passenger.PassengerType = hostPassenger.Code.ConvertToPassengerType();
                    if (passenger.PassengerType == PassengerType.PassengerTypeCode)
                    {
                        passenger.SpecificPassengerTypeCode = hostPassenger.Code;
                    }
                    byte age;
                    // TryParse leaves Age unset when the age is blank, not a number, or outside 0
                    // to 255. ParsePassengers instead uses Byte.Parse, which throws in those
                    // cases.
                    if (byte.TryParse(hostPassenger.Age, out age))
                    {
                        passenger.Age = age;
                    }
                    if (hostPassenger.DOBSpecified)
                    {
                        passenger.DateOfBirth = hostPassenger.DOB;
                    }

                    factoryFare.PassengerList.Add(passenger);
                }

                factoryFare.FareComponents = ParseRailFareComponents(hostResponse, hostFare.Items.Cast<RailFareRef>()).AsReadOnly();

                fares.Add(factoryFare);
            }
            return fares;
        }

        /// <summary>
        /// Resolves each fare reference by key, in order. The cabin class is stored as the enum
        /// member's name, and the effective date is parsed with the invariant culture.
        /// </summary>
        private static List<RailFareComponent> ParseRailFareComponents(LowFareSearchRsp hostResponse, IEnumerable<RailFareRef> fareReferences)
        {
            List<RailFareComponent> fareComponents = new List<RailFareComponent>();
            foreach (RailFareRef reference in fareReferences)
            {
                UniversalApiAir.RailFare hostFare = GetRailFare(reference.Key, hostResponse);
                RailFareComponent factoryFareComponent = new RailFareComponent();
                factoryFareComponent.CabinClass = Enum.GetName(typeof(typeRailCabin), hostFare.CabinClass);
                factoryFareComponent.OriginCode = hostFare.Origin;
                factoryFareComponent.OriginStationName = hostFare.OriginStationName;
                factoryFareComponent.DestinationCode = hostFare.Destination;
                factoryFareComponent.DestinationStationName = hostFare.DestinationStationName;
                factoryFareComponent.FareAmount = hostFare.Amount.ToCurrencyAmount();
                factoryFareComponent.FareAmountCurrency = hostFare.Amount.ToCurrencyCode();
                factoryFareComponent.FareEffectiveDate = DateTime.Parse(hostFare.EffectiveDate, DateTimeFormatInfo.InvariantInfo);
                factoryFareComponent.PassengerTypeCode = hostFare.PassengerTypeCode;
                factoryFareComponent.RouteDescription = hostFare.RouteDescription;
                factoryFareComponent.FareBasis = hostFare.FareBasis;

                fareComponents.Add(factoryFareComponent);
            }
            return fareComponents;
        }

        /// <summary>
        /// Each journey reference is resolved by key, and that journey's own segment references are
        /// then resolved in order into its Segments.
        /// </summary>
        private static List<RailOriginDestination> ParseJourneys(LowFareSearchRsp hostResponse, IEnumerable<RailJourneyRef> journeyReferences)
        {
            List<RailOriginDestination> results = new List<RailOriginDestination>();
            foreach (RailJourneyRef reference in journeyReferences)
            {
                RailJourney hostJourney = GetRailJourney(reference.Key, hostResponse);
                RailOriginDestination factoryJourney = new RailOriginDestination();
                factoryJourney.RouteDescription = hostJourney.RouteDescription;
                factoryJourney.SupplierCode = hostJourney.SupplierCode;
                factoryJourney.Segments = ParseRailSegments(hostResponse, hostJourney.Items.Cast<RailSegmentRef>()).AsReadOnly();
                results.Add(factoryJourney);
            }
            return results;
        }

        private static List<RailSegment> ParseRailSegments(LowFareSearchRsp hostResponse, IEnumerable<RailSegmentRef> segmentReferences)
        {
            List<RailSegment> results = new List<RailSegment>();
            foreach (RailSegmentRef reference in segmentReferences)
            {
                UniversalApiAir.RailSegment hostSegment = GetRailSegment(reference.Key, hostResponse);
                RailSegment factorySegment = new RailSegment();
                factorySegment.OriginCode = hostSegment.Origin;
                factorySegment.OriginStationName = hostSegment.OriginStationName;
                factorySegment.DestinationCode = hostSegment.Destination;
                factorySegment.DestinationStationName = hostSegment.DestinationStationName;
                factorySegment.StartDateTime = DateTime.Parse(hostSegment.DepartureTime, DateTimeFormatInfo.InvariantInfo);
                factorySegment.EndDateTime = DateTime.Parse(hostSegment.ArrivalTime, DateTimeFormatInfo.InvariantInfo);
                // ReservationRequired is copied only when the host marks it as specified.
                // SeatAssignable is assigned only when it is true, so false leaves the target's
                // default.
                if (hostSegment.ReservationRequiredSpecified)
                {
                    factorySegment.ReservationRequired = hostSegment.ReservationRequired;
                }
                if (hostSegment.SeatAssignable)
                {
                    factorySegment.SeatAssignable = hostSegment.SeatAssignable;
                }
                factorySegment.TransportCode = hostSegment.TransportCode;

                // The transport mode is stored as its enum member name, and only when the host
                // marks it as specified.
                if (hostSegment.TransportModeSpecified)
                {
                    factorySegment.TransportMode = Enum.GetName(typeof(typeTransportMode), hostSegment.TransportMode);
                }

                results.Add(factorySegment);
            }
            return results;
        }

        /// <summary>
        /// Returns null when no journey has the key, and throws when more than one does. The two
        /// lookups below behave the same way for segments and fares.
        /// </summary>
        private static RailJourney GetRailJourney(string key, LowFareSearchRsp hostResponse)
        {
            return hostResponse.RailJourneyList.SingleOrDefault(journey => journey.Key == key);
        }

        private static UniversalApiAir.RailSegment GetRailSegment(string key, LowFareSearchRsp hostResponse)
        {
            return hostResponse.RailSegmentList.SingleOrDefault(segment => segment.Key == key);
        }

        private static UniversalApiAir.RailFare GetRailFare(string key, LowFareSearchRsp hostResponse)
        {
            return hostResponse.RailFareList.SingleOrDefault(fare => fare.Key == key);
        }

        /// <summary>
        /// Builds one component per FareInfo, in the same order as the pricing info's fare
        /// references. Both ends are built as IATA locations of type AirportOrCityAirportPreferred.
        /// </summary>
        private static List<AirfareComponent> ParseFareComponents(List<UniversalApiAir.FareInfo> fareInfoItems)
        {
            List<AirfareComponent> results = new List<AirfareComponent>();
            foreach (UniversalApiAir.FareInfo fareInfo in fareInfoItems)
            {
                AirfareComponent fareSelector = new AirfareComponent();
                fareSelector.StartLocation = new IataLocation(fareInfo.Origin, LocationType.AirportOrCityAirportPreferred);
                fareSelector.EndLocation = new IataLocation(fareInfo.Destination, LocationType.AirportOrCityAirportPreferred);
                fareSelector.FareBasis = fareInfo.FareBasis;
                fareSelector.RulesIdentifiers = fareInfo.FareRuleKey.Value;
                results.Add(fareSelector);
            }
            return results;
        }

        /// <summary>
        /// Creates one link object per booking info and adds that same object to every copied
        /// segment in this quote whose key matches. Each pass sets the fare basis and ticket
        /// designator again from the same FareInfo, so the values do not change.
        /// </summary>
        private static void ParseSegmentLinks(AirfareQuote fareQuote, UniversalApiAir.AirPricingInfo hostPrice, Airfare fare, List<UniversalApiAir.FareInfo> fareInfoItems)
        {
            foreach (UniversalApiAir.BookingInfo hostBookingInfo in hostPrice.BookingInfo)
            {
                AirSegmentFareLink link = new AirSegmentFareLink();
                link.BookingClass = hostBookingInfo.BookingCode;
                link.Fare = fare;

                List<TravelFactory.AirSegment> validSegments = fareQuote.AllSegments.Where(segment => segment.FactoryKey == hostBookingInfo.SegmentRef).ToList();
                foreach (TravelFactory.AirSegment segment in validSegments)
                {
                    // The fare info is looked up only within this pricing info's items, not in the
                    // response-wide list.
                    UniversalApiAir.FareInfo fareInfo = GetFareInfoByKey(fareInfoItems.AsQueryable(), hostBookingInfo.FareInfoRef);
                    link.FareBasis = fareInfo.FareBasis;
                    if (fareInfo.FareTicketDesignator != null && fareInfo.FareTicketDesignator.Count() > 0)
                    {
                        link.TicketDesignator = fareInfo.FareTicketDesignator[0].Value;
                    }
                    segment.FareLinkList.Add(link);
                    // Only a blank booking class is filled in, so the first fare processed for a
                    // segment sets its class and later fares leave it unchanged.
                    if (String.IsNullOrWhiteSpace(segment.BookingClass))
                    {
                        segment.BookingClass = hostBookingInfo.BookingCode;
                    }
                }
            }
        }

        /// <summary>
        /// When the host sends no passenger list, the fare type is taken from the first FareInfo's
        /// code, or is Unknown if there is none. The count is then 1 and PassengerList stays empty.
        /// Otherwise each entry becomes a Person, and the count equals the number of entries.
        /// </summary>
        private static void ParsePassengers(UniversalApiAir.AirPricingInfo hostPrice, List<UniversalApiAir.FareInfo> fareInfoItems, Airfare fare)
        {
            if (hostPrice.PassengerType == null)
            {
                if (fareInfoItems.Count > 0)
                {
                    fare.PassengerType = fareInfoItems[0].PassengerTypeCode.ConvertToPassengerType();
                    if (fare.PassengerType == PassengerType.PassengerTypeCode)
                    {
                        fare.SpecificPassengerTypeCode = fareInfoItems[0].PassengerTypeCode;
                    }
                }
                else
                {
                    fare.PassengerType = PassengerType.Unknown;
                }
                fare.NumberOfPassengers = 1;
            }
            else
            {
                foreach (UniversalApiAir.typePassengerType scope in hostPrice.PassengerType)
                {
                    Person factoryPassenger = new Person();
                    if (!String.IsNullOrWhiteSpace(scope.Age))
                    {
                        // Byte.Parse throws when an age that is not blank is not a number or is
                        // outside 0 to 255.
                        factoryPassenger.Age = Byte.Parse(scope.Age, NumberFormatInfo.InvariantInfo);
                    }
                    factoryPassenger.PassengerType = scope.Code.ConvertToPassengerType();
                    if (factoryPassenger.PassengerType == PassengerType.PassengerTypeCode)
                    {
                        factoryPassenger.SpecificPassengerTypeCode = scope.Code;
                    }
                    fare.PassengerList.Add(factoryPassenger);

                    // The fare takes the first passenger type
                    if (fare.PassengerType == PassengerType.Unknown)
                    {
                        fare.PassengerType = factoryPassenger.PassengerType;
                        fare.SpecificPassengerTypeCode = factoryPassenger.SpecificPassengerTypeCode;
                        fare.NumberOfPassengers = hostPrice.PassengerType.Count();
                    }
                }
            }
        }

        /// <summary>
        /// Runs over the in-memory list. It returns null when no segment has the key and throws
        /// when several do.
        /// </summary>
        private static TravelFactory.AirSegment GetSegmentByKey(System.Linq.IQueryable<TravelFactory.AirSegment> segments, string key)
        {
            return segments.SingleOrDefault(segment => segment.FactoryKey == key);
        }

        /// <summary>
        /// Searches only the fare info items it is given. It returns null when the key is absent
        /// and throws when the key appears more than once.
        /// </summary>
        private static UniversalApiAir.FareInfo GetFareInfoByKey(System.Linq.IQueryable<UniversalApiAir.FareInfo> fareInfoList, string key)
        {
            return fareInfoList.SingleOrDefault(fil => fil.Key == key);
        }

        #endregion
    }
}
