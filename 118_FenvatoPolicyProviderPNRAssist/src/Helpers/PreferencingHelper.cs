/*
 * Turns policy data resolved for the current flow into PolicyResponseModel objects that carry
 * fare-search settings, routing constraints and name/value metadata. Each active benchmarking rule
 * becomes one preferencing model. Ticket modifiers become a single model of filed-fare metadata.
 * The lowest-Id smartpanel rule becomes one model with a deferred search action. Each entry point
 * first stores its request in instance properties, and the private builders read those properties
 * together with the per-rule penalty-modifier and net-fare flags. Every builder ends by calling
 * tooltipBuilder, which replaces CurrentModifiersUsed with a text summary, so the last builder
 * called for a rule decides which summary is kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Autofac;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.PNRBuilderCustomModel;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils.Enum;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using Utilities = Fenvato.Smartpoint.Enterprise.Utilities;

namespace Fenvato.PolicyProvider.PNRAssist.Helpers {
    /// <summary>
    /// Keeps per-call state in instance properties; the private builders assume an entry method has
    /// set them just before they run.
    /// </summary>
    public class PreferencingHelper {
        private readonly IBenchmarkingService benchmarkingService;
        private readonly ISmartpointCoreService smartpointCoreService;
        private readonly IFlowService flowService;
        private readonly ITicketModifiersService ticketModifiersService;
        /// <summary>
        /// Request of the current PNR-assist call; the fare-search builders read its private-fare
        /// PCC, account code and carrier from here.
        /// </summary>
        private PnrAssistPolicyRequestModel					CurrentPnrAssistRequest			{ get; set; }
        private PolicyRequestModel							CurrentRequest					{ get; set; }
        /// <summary>
        /// Summary text for the rule being built; reset for each rule, replaced by every
        /// tooltipBuilder call, then copied into ModifiersUsed.
        /// </summary>
        private StringBuilder								CurrentModifiersUsed				{ get; set; }
        /// <summary>
        /// Copied from the current benchmarking rule; when true, GetFareSearch and GetAirFareSearch
        /// leave the stay, advance-purchase and penalty settings alone, and the summary names the
        /// original request's modifiers instead.
        /// </summary>
        private bool										BmUsePenaltyModifiersFromRequest	{ get; set; }
        /// <summary>
        /// Copied from the current benchmarking rule; it drives the net-fare flags and widens the
        /// cases in which an account code and a private-fare PCC are applied.
        /// </summary>
        private bool										BmPreferenceRuleNet				{ get; set; }
        private readonly IWebServiceService					webServiceService;
        private readonly IBookingFileService				bookingFileService;
        /// <summary>
        /// Cabin shown in the summary when no low-cost search is passed; set from the rule's raw
        /// CabinType by a direct cast, not through GetTravelDataCabinClass, and it keeps its value
        /// from one rule or call to the next.
        /// </summary>
        private ClassOfService preferedClassOfService;

        /// <summary>
        /// Resolves every service from the shared container, so the container must be built before
        /// this helper is created; a missing registration makes Resolve throw here rather than at
        /// first use.
        /// </summary>
        public PreferencingHelper()
        {
            benchmarkingService = PnrAssistContainer.Instance.Resolve<IBenchmarkingService>();
            smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            flowService = PnrAssistContainer.Instance.Resolve<IFlowService>();
            ticketModifiersService = PnrAssistContainer.Instance.Resolve<ITicketModifiersService>();
            webServiceService = PnrAssistContainer.Instance.Resolve<IWebServiceService>();
            bookingFileService = PnrAssistContainer.Instance.Resolve<IBookingFileService>();
        }
        
        /// <summary>
        /// Builds one PnrAssistAirPreferencingRuleModel per active benchmarking rule and fills in
        /// the search objects that the rule's command type needs. The per-rule flags and the
        /// summary are reset at the top of each pass because the builders called below read and
        /// overwrite them.
        /// </summary>
        public PolicyResponseModel	 GetFareQuotationModifiers(PnrAssistPolicyRequestModel request)
        {
            CurrentPnrAssistRequest = request;
            var policyResponse = new PolicyResponseModel();
            var rules = benchmarkingService.GetBenchmarkingRulesForCurrentFlow();

            // A null rule list gives an empty response rather than null; an empty list simply
            // yields a response with no models.
            if (rules == null)
                return policyResponse;

            // Drops rules with CommandType 0 or without an active benchmarking part, so the loop
            // can read BenchmarkingPreferenceRule without null checks.
            rules = rules.Where(s => s.CommandType != 0 && s.BenchmarkingPreferenceRule != null && s.BenchmarkingPreferenceRule.IsActive).ToList();

            foreach (var rule in rules) 
            {
                // Both flags must be set before any builder runs, since GetFareSearch,
                // GetAirFareSearch, GetAirfareSearchCriteria and tooltipBuilder all read them.
                BmUsePenaltyModifiersFromRequest = rule.BenchmarkingPreferenceRule.UsePenaltyModifiersFromRequest;
                BmPreferenceRuleNet = rule.BenchmarkingPreferenceRule.Net;
                // A fresh builder for each rule keeps one rule's summary from leaking into the
                // next when a command type calls no builder.
                CurrentModifiersUsed = new StringBuilder();
                var preferencingModel = new PnrAssistAirPreferencingRuleModel 
                {
                    MetadataCollection = new List<PreferencingMetadataModel>
                    {
                        new PreferencingMetadataModel {FieldName = "ISAUTOMATIC", 		FieldValue = rule.BenchmarkingPreferenceRule.IsAutomatic},
                        new PreferencingMetadataModel {FieldName = "Price Point", 		FieldValue = rule.BenchmarkingPreferenceRule.PricePoint},
                        new PreferencingMetadataModel {FieldName = "USEPREVMODIFIERS", 	FieldValue = BmUsePenaltyModifiersFromRequest},
                        new PreferencingMetadataModel {FieldName = "ISALTERNATIVE",	 	FieldValue = rule.BenchmarkingPreferenceRule.IsClfsAlternative},
                        new PreferencingMetadataModel {FieldName = "ALTERNATIVEBM",	 	FieldValue = rule.BenchmarkingPreferenceRule.ClfsAlternativeId},
                        new PreferencingMetadataModel {FieldName = "DiscountType",		FieldValue = rule.DiscountType},
                        new PreferencingMetadataModel {FieldName = "Discount",			FieldValue = rule.Discount}
                    }
                };
				// CommandType, IsEditable and Description are appended after the seven fixed
				// entries, so the order of metadata stays the same for the caller.
				preferencingModel.MetadataCollection.AddRange(GetRuleAdditionalFields(rule));
				preferencingModel.DocumentEntries = rule.DocumentEntryFormat.ToList();
				// Command types not listed in the switch leave every search field unset, and
				// ModifiersUsed comes out empty from the fresh builder.
				var commandType = (Utilities.Enums.PreferenceRules.eCommandType) rule.CommandType;
                switch (commandType)
                {
                    case Utilities.Enums.PreferenceRules.eCommandType.NewLowFareshop:
                        // GetFareSearch and then GetAirfareSearchCriteria each replace
                        // CurrentModifiersUsed, so the summary kept for this command type
                        // describes the search criteria, not the low-cost search.
                        preferencingModel.LowCostFareSearch = GetFareSearch(rule);
                        preferencingModel.AirfareSearchCriteria = GetAirfareSearchCriteria(rule);
                        // Adds one routing per air segment to the LowCostFareSearch built above,
                        // which must exist before ApplyAvailabilityModifiers runs; with no
                        // segments the search gets no routing. The TimeWindow and Time of Day
                        // metadata are appended once for each segment.
                        if (request.AirSegments != null && request.AirSegments.Count > 0)
                        {
                            foreach (var airsegment in request.AirSegments)
                            {
                                ApplyAvailabilityModifiers(preferencingModel, rule, airsegment);
                            }
                        }
                        break;
                    case Utilities.Enums.PreferenceRules.eCommandType.FareDisplay:
                        // Only GetAirFareSearch runs here, so the class in its summary is whatever
                        // an earlier rule or call left in preferedClassOfService.
                        preferencingModel.AirfareSearch = GetAirFareSearch(rule);
                        break;
                    case Utilities.Enums.PreferenceRules.eCommandType.BestBuyAsBooked:
                    case Utilities.Enums.PreferenceRules.eCommandType.FareQuote:
                        // Set before GetAirfareSearchCriteria, which assigns the same value again
                        // and then prints it in the summary.
                        preferedClassOfService = (ClassOfService) rule.CabinType;
                        var classOfServiceModel = new PreferencingMetadataModel { FieldName = "PreferredClassOfService", FieldValue = preferedClassOfService };
                        preferencingModel.MetadataCollection.Add(classOfServiceModel);
                        preferencingModel.AirfareSearchCriteria = GetAirfareSearchCriteria(rule);
                        break;
                    case Utilities.Enums.PreferenceRules.eCommandType.CurrentLowFareshop:
                        // No builder runs for this command type, so this single line on the empty
                        // builder is the whole summary.
                        CurrentModifiersUsed.AppendLine(Properties.Resource.PolicyHighlightingHelper_TransactionType_CurrentLowFareShop__);
                        break;
                }
                // Read after the switch, so it picks up whichever summary the last builder call
                // left behind.
                preferencingModel.ModifiersUsed = CurrentModifiersUsed.ToString();
                policyResponse.PreferencingRulesCollection.Add(preferencingModel);
            }
            return policyResponse;
        }

        /// <summary>
        /// Builds a single model whose metadata comes either from an external web service or from
        /// the stored ticket preferences. It returns an empty response when the flow has no ticket
        /// modifiers, but null when the service returns no rows or when no preference matches, so
        /// callers must handle both results.
        /// </summary>
        public PolicyResponseModel GetFiledFareModifiers(PnrAssistPolicyRequestModel request)
        {
            CurrentPnrAssistRequest = request;
            var policyResponse = new PolicyResponseModel();
            var preferencingModel = new PnrAssistAirPreferencingRuleModel
            {
				AirfareSearch = null,
				AirfareSearchCriteria = null,
				DocumentEntries = null,
				LowCostFareSearch = null,
				ModifiersUsed = string.Empty
			};

			var tktModifiers = ticketModifiersService.GetTicketModifiersForCurrentFlow();
            if (tktModifiers == null)
                return policyResponse;

			// With an external connection the web service is the only source; the stored
			// TicketPreference list is not consulted on that path.
			var connection = tktModifiers.ExternalConnection;
            if (connection != null)
            {
				// Bracketed keys paired with request values form the request body handed to
				// GetWebServiceData.
				var requestBody = new Dictionary<string, string>()
				{
					{ "[FILEDFARE.CARRIER]", request.PlatingCarrier },
					{ "[FILEDFARE.FARETYPE]", (request.FareType).ToDescription() },
					{ "[FILEDFARE.CABINCLASS]", (request.CabinClass).ToDescription() },
					{ "[BOOKINGFILE.TICKETINGDATE]", request.TicketDate },
					{ "[FILEDFARE.TICKETINGPCC]", request.TicketingPcc },
					{ "[BOOKINGFILE.RECORDLOCATOR]", request.Locator },
					{ "[FILEDFARE.CONSTR]", request.FareCalculation },
				};

				var webServiceData = webServiceService.GetWebServiceData(connection, requestBody);

				if (webServiceData == null || webServiceData.Rows.Count == 0)
				{
					return null;
				}

				var columns = new List<PreferencingMetadataModel>();
				// Only parameters whose ParameterType equals "Output" exactly (case-sensitive)
				// become metadata.
				var columnsVariables = connection.ExternalConnectionParameter.Where(e => e.ParameterType.Equals("Output"));
				foreach (var columnsVariable in columnsVariables)
				{
					if (columnsVariable.ParameterValue != null)
					{
						// Only the first row is read. Each output parameter's ParameterValue names
						// the column and its ParameterName becomes the field name; a column name
						// the table lacks makes the DataRow indexer throw.
						var row = webServiceData.Rows[0];
						if (row != null)
						{
							var wSValue = row[columnsVariable.ParameterValue];
							if (wSValue != null)
							{
								var preferencingMetadataModel = new PreferencingMetadataModel
								{
									FieldName = columnsVariable.ParameterName,
									FieldValue = wSValue
								};
								columns.Add(preferencingMetadataModel);
							}
						}

					}
				}
				// Replaces the model's metadata with the collected list, which is empty if no
				// output column yielded a value.
				preferencingModel.MetadataCollection = columns;
				policyResponse.PreferencingRulesCollection.Add(preferencingModel);
				return policyResponse;
			}

            // When any preference has cabin, carrier id and fare type all set (per IsNull), every
            // such preference is kept and the request's values are not compared. Otherwise
            // IsValueOrNull narrows the list by cabin, carrier code and fare type against the
            // request, and a null plating carrier is compared as an empty string.
            var ticketingPreferenceRule = tktModifiers.TicketPreference.Any(x => !x.CabinClass.IsNull() && !x.CarrierIdFky.IsNull() && !x.FareType.IsNull()) 
                ? tktModifiers.TicketPreference.Where(x => !x.CabinClass.IsNull() && !x.CarrierIdFky.IsNull() && !x.FareType.IsNull()).ToList() 
                : tktModifiers.TicketPreference.IsValueOrNull(x => x.CabinClass, request.CabinClass).IsValueOrNull(x => x.Carrier.Code, request.PlatingCarrier ?? string.Empty).IsValueOrNull(x => x.FareType, request.FareType).ToList();

            // SingleOrDefault returns null when nothing matches and throws
            // InvalidOperationException when more than one preference remains, so the filter above
            // must leave at most one.
            var preferencesAtCurrentLevel = ticketingPreferenceRule.SingleOrDefault();
            if (preferencesAtCurrentLevel == null)
            {
                return null;
            }

            var metadata = new List<PreferencingMetadataModel>();
            // Each PreferenceModifier becomes one name/value entry through CreateMetadataFor, in
            // the modifiers' own order.
            metadata.AddRange(preferencesAtCurrentLevel.PreferenceModifier.Select(CreateMetadataFor));
            preferencingModel.MetadataCollection = metadata;
            policyResponse.PreferencingRulesCollection.Add(preferencingModel);
            return policyResponse;
        }

        /// <summary>
        /// Copies a modifier's name and value unchanged into a metadata entry.
        /// </summary>
        private static PreferencingMetadataModel CreateMetadataFor(PreferenceModifier modifier)
        {
            return new PreferencingMetadataModel
            {
                FieldName = modifier.ModifierName,
                FieldValue = modifier.ModifierValue
            };
        }

        /// <summary>
        /// Builds one smartpanel model from the first rule, by ascending Id, that has a smartpanel
        /// part. Its SearchAction is not run here; the caller invokes it later with its legs, and
        /// the chosen rule is captured with it.
        /// </summary>
        public PolicyResponseModel GetSmartpanelFSModifiers(PolicyRequestModel request)
        {
            CurrentRequest = request;
            var policyResponse = new PolicyResponseModel();
            var rules = benchmarkingService.GetBenchmarkingRulesForCurrentFlow();

            // Null and empty rule lists both give an empty response rather than null.
            if (rules == null || !rules.Any())
            {
                return policyResponse;
            }

            // Ordering by Id makes the pick predictable when several rules qualify; for example,
            // with Ids 7 and 3 both having a smartpanel part, rule 3 is used.
            var rule = rules.OrderBy(r => r.Id).FirstOrDefault(r => r.SmartpanelPreferenceRule != null);
            if (rule == null)
            {
				return policyResponse;
			}

			// GetFareSearch is called with benchmarkingSearch false, so the published and net-only
			// flags are skipped. This path does not set the Bm flags or CurrentPnrAssistRequest,
			// so wherever GetFareSearch reads them ungated, it sees values left by an earlier
			// GetFareQuotationModifiers call on this instance, or their defaults.
			var res = new AirPreferencingRuleModel
            {
                SearchAction = new Action<List<IAirLegModel>>(list =>SearchActionExecute(list, rule)),
                LowCostFareSearch = GetFareSearch(rule, false)
            };
            // Details of Type 0 carry the account codes; their values go out together as one list
            // entry.
            UpdateAccountCodes(res.MetadataCollection, rule.PreferenceRuleDetail.Where(p => p.Type == 0).ToList());
            // No segment is passed, so the routing gets no origin, destination or date, and
            // isSmartpanel adds the smartpanel-only metadata entries.
            ApplyAvailabilityModifiers(res, rule, null, true);
            if (rule.SmartpanelPreferenceRule != null)
            {
                res.MetadataCollection.Add(new PreferencingMetadataModel{FieldName = "Fare Type", FieldValue = rule.SmartpanelPreferenceRule.FareType});

                String description;
                // Produces "<account name> POLICY" from the current flow's account name.
                description = string.Format("{0} POLICY", flowService.CurrentFlow.AccountName);

                res.MetadataCollection.Add(new PreferencingMetadataModel{FieldName = "Description", FieldValue = description});
                UpdateColumnPicker(res.MetadataCollection, rule);
            }

            policyResponse.PreferencingRulesCollection.Add(res);
            // Runs after the model is added to the response; it appends to the same metadata list,
            // so its entry still reaches the caller.
            SetNonHostContentVisibilityBasedOnContentBrokerToken(res);
            return policyResponse;
        }

        /// <summary>
        /// Sets NonHostContainerVisibility to true only when general storage holds a non-empty
        /// string under the current PCC followed by a fixed suffix. A missing or non-string value
        /// gives false through the as-cast, and any exception during the lookup also gives false.
        /// </summary>
        private void SetNonHostContentVisibilityBasedOnContentBrokerToken(AirPreferencingRuleModel policyResponse)
        {
            var contentBrokerTokenKey = smartpointCoreService.CurrentConnection.HostUserSettings.CurrentPcc + "CONTENTBROKER_TOKEN";
            try
            {
                var contentBrokerTokenValue = CoreHelper.Instance.GetObjectFromGeneralStorage(contentBrokerTokenKey) as string;
                policyResponse.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "NonHostContainerVisibility", FieldValue = !string.IsNullOrEmpty(contentBrokerTokenValue) });
            }
            catch (Exception)
            {
                policyResponse.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "NonHostContainerVisibility", FieldValue = false });
            }
        }

        /// <summary>
        /// Collects each distinct airport code from the legs in first-seen order, asks the
        /// benchmarking service for a time window over them, and writes that window to every leg.
        /// For example, legs AAA→BBB and BBB→CCC give codes AAA, BBB, CCC, and a window of 2 sets
        /// "+-2" on both legs. A window of zero or less leaves the legs unchanged.
        /// </summary>
        private void SearchActionExecute(List<IAirLegModel> airLegViewModels, PreferenceRule rule)
        {
            var codes = new List<string>();
            foreach (var airLegViewModel in airLegViewModels)
            {
                if (!codes.Contains(airLegViewModel.From))
                {
                    codes.Add(airLegViewModel.From);
                }

                if (!codes.Contains(airLegViewModel.To))
                {
                    codes.Add(airLegViewModel.To);
                }
            }
            int timeWindow = benchmarkingService.GetTimeWindow(codes);
            if (timeWindow <= 0)
                return;
            foreach (var airLegViewModel in airLegViewModels)
            {
                // Invariant culture keeps the number free of culture-specific digits or signs.
                airLegViewModel.AirAvailabilityModifiers.TimeWindow = "+-" + timeWindow.ToString(CultureInfo.InvariantCulture);
            }

        }

        /// <summary>
        /// Maps a time-of-day rule to its window start on the departure day: Morning 00:00, Evening
        /// 16:01, Night 20:01. Any other value starts at 00:00.
        /// </summary>
        private static DateTime GetTravelDateTime(Utilities.Enums.PreferenceRules.eTimeOfDay time, DateTime departureDate)
        {
            switch (time)
            {
                case Utilities.Enums.PreferenceRules.eTimeOfDay.Morning:
                    return new DateTime(departureDate.Year, departureDate.Month, departureDate.Day, 0, 0, 0);

                case Utilities.Enums.PreferenceRules.eTimeOfDay.Evening:
                    return new DateTime(departureDate.Year, departureDate.Month, departureDate.Day, 16, 1, 0);

                case Utilities.Enums.PreferenceRules.eTimeOfDay.Night:
                    return new DateTime(departureDate.Year, departureDate.Month, departureDate.Day, 20, 1, 0);

                default:
                    return new DateTime(departureDate.Year, departureDate.Month, departureDate.Day, 0, 0, 0);
            }
        }

        /// <summary>
        /// Builds one AirAvailabilitySearch routing from the rule and appends it to
        /// response.LowCostFareSearch.Routing, adding time-window and time-of-day metadata on the
        /// way. With a segment, the routing gets origin, destination, date and a full-day window
        /// that the time-of-day rule may narrow; without one, those stay unset.
        /// response.LowCostFareSearch must be non-null before the call.
        /// </summary>
        private void ApplyAvailabilityModifiers(AirPreferencingRuleModel response, PreferenceRule rule, AirSegment airSegment = null, bool isSmartpanel = false)
        {
            var lowCostFareSearchRouting = new AirAvailabilitySearch();
            if (rule.CarriersList.Any())
            {
                var carrierSearchItem = new CarrierSearchItem();
                if (rule.CarrierAction.HasValue)
                {
                    // SearchType is set only when CarrierAction has a value; otherwise the item
                    // keeps its default search type.
                    carrierSearchItem.SearchType = (CarrierSearchType)rule.CarrierAction.Value;
                }
                foreach (var carrier in rule.CarriersList)
                {
                    // Keys "0", "1" and "2" mark entries whose value holds the carrier code; any
                    // other key is used as the code itself if it contains two consecutive
                    // uppercase letters or digits. The pattern is not anchored, so "ABC" also
                    // passes. Example: ("1","XY") adds XY, ("ZZ","") adds ZZ, and ("0","") adds
                    // nothing.
                    if (!string.IsNullOrEmpty(carrier.Key) && (carrier.Key.Equals("0") || carrier.Key.Equals("1") || carrier.Key.Equals("2")) && !string.IsNullOrEmpty(carrier.Value))
                    {
                        carrierSearchItem.Carriers.Add(new AirVendor(carrier.Value));
                        continue;
                    }
                    if (!string.IsNullOrEmpty(carrier.Key) && Regex.IsMatch(carrier.Key, "[A-Z0-9]{2}"))
                    {
                        carrierSearchItem.Carriers.Add(new AirVendor(carrier.Key));
                    }
                }
                // An item with no carriers is not added, so the routing never carries an empty
                // carrier filter.
                if (carrierSearchItem.Carriers.Any())
                {
                    lowCostFareSearchRouting.CarrierSearchItems.Add(carrierSearchItem);
                }
            }

            lowCostFareSearchRouting.IncludeDirectFlights = rule.StopDirect;
            lowCostFareSearchRouting.IncludeOnlineConnections = rule.Online;
            lowCostFareSearchRouting.IncludeInterlineConnections = rule.Interline;
            lowCostFareSearchRouting.IncludeDirectNonstopFlights = rule.NonStopDirect;
            lowCostFareSearchRouting.AllowOneConnection = rule.Single;
            lowCostFareSearchRouting.AllowTwoConnections = rule.Double;
            // Cabin types with no mapping become Unknown.
            lowCostFareSearchRouting.ClassOfService = GetTravelDataCabinClass((Utilities.Enums.PreferenceRules.eCabinType)rule.CabinType);
           
            
            // The window set here, 00:00 to 23:59, is a full-day default that the time-of-day
            // block below may overwrite.
            if (airSegment != null)
            {
                lowCostFareSearchRouting.Origin = airSegment.Origin;
                lowCostFareSearchRouting.Destination = airSegment.Destination;
                lowCostFareSearchRouting.DepartureDate = airSegment.StartDateTime;
                lowCostFareSearchRouting.Time = new TimeSpan(0, 0, 0);
                if (rule.ExternalConnectionParameter != null)
                {
                    var tableExternalConnectionTable = webServiceService.GetWebServiceData(rule.ExternalConnectionParameter.ExternalConnection, null); 
                } 
				lowCostFareSearchRouting.TimeWindowStart = new TimeSpan(0, 0, 0);
                lowCostFareSearchRouting.TimeWindowEnd = new TimeSpan(23, 59, 00);
            }
            // Smartpanel-only entries; rule.SmartpanelPreferenceRule must be non-null when
            // isSmartpanel is true.
            if (isSmartpanel)
            {
                response.MetadataCollection.Add(new PreferencingMetadataModel{ FieldName = "SingleViaLocation", FieldValue = rule.SmartpanelPreferenceRule.SingleVia});
                response.MetadataCollection.Add(new PreferencingMetadataModel{ FieldName = "DoubleViaLocation", FieldValue = rule.SmartpanelPreferenceRule.DoubleVia});
                response.MetadataCollection.Add(new PreferencingMetadataModel{ FieldName = "NoCabinDowngrade", FieldValue = rule.SmartpanelPreferenceRule.NoCabinDowngrade});
                response.MetadataCollection.Add(new PreferencingMetadataModel{ FieldName = "DiscountType", FieldValue = rule.DiscountType});
                response.MetadataCollection.Add(new PreferencingMetadataModel{ FieldName = "Discount", FieldValue = rule.Discount});
                response.MetadataCollection.Add(new PreferencingMetadataModel { FieldValue = rule.AgencyPrivateOnly, FieldName = "AgencyPrivateOnly" });
                response.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "NoMaximumStay", FieldValue = rule.NoMaximumStay });
                response.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "NoMinimumStay", FieldValue = rule.NoMinimumStay });
            }

            // A stored TimeWindowPolicy wins. Otherwise GetTimeWindowPolicy looks the value up,
            // and only a positive result is added, so a failed lookup (-1) or a 0 leaves no
            // TimeWindow entry.
            if (rule.TimeWindowPolicy != null)
            {
				response.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "TimeWindow", FieldValue = rule.TimeWindowPolicy });
			}
			else
			{
                // Extract the value for the time window before applying it
                int currentValueTimeWindow = GetTimeWindowPolicy(rule);
                if (currentValueTimeWindow > 0)
                {
                    response.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "TimeWindow", FieldValue = currentValueTimeWindow });
                }
			}

            // Without a segment, time stays at DateTime's default midnight, so Morning gives
            // 00:00–12:00, Evening 00:00–19:59 and Night 00:00–23:59. Any other TimeOfDay value
            // keeps the window set above and adds no Time of Day entry.
            if (rule.TimeOfDay != null)
            {
                DateTime time = new DateTime();
                if (airSegment != null)
                {
                    time = GetTravelDateTime((Utilities.Enums.PreferenceRules.eTimeOfDay)rule.TimeOfDay, airSegment.StartDateTime.Date);
                }

                string strTimeOfDay = string.Empty;
                if (rule.TimeOfDay == (int)Utilities.Enums.PreferenceRules.eTimeOfDay.Morning)
                {
                    // Morning ends twelve hours after its start, so 00:00 gives 12:00.
                    lowCostFareSearchRouting.TimeWindowEnd = time.AddHours(12).TimeOfDay;
                    lowCostFareSearchRouting.Time = time.TimeOfDay;
                    lowCostFareSearchRouting.TimeWindowStart = time.TimeOfDay;
                    strTimeOfDay = Utilities.Enums.PreferenceRules.eTimeOfDay.Morning.ToString();
                }
                if (rule.TimeOfDay == (int)Utilities.Enums.PreferenceRules.eTimeOfDay.Evening)
                {
                    // Evening runs from 16:01 to 19:59 when a segment is present.
                    var eveningEnd = new DateTime(time.Year, time.Month, time.Day, 19, 59, 0);
                    lowCostFareSearchRouting.TimeWindowEnd = eveningEnd.TimeOfDay;
                    lowCostFareSearchRouting.Time = time.TimeOfDay;
                    lowCostFareSearchRouting.TimeWindowStart = time.TimeOfDay;
                    strTimeOfDay = Utilities.Enums.PreferenceRules.eTimeOfDay.Evening.ToString();
                }

                if (rule.TimeOfDay == (int)Utilities.Enums.PreferenceRules.eTimeOfDay.Night)
                {
                    // Night runs from 20:01 to 23:59 when a segment is present.
                    var midnight = new DateTime(time.Year, time.Month, time.Day, 23, 59, 0);
                    lowCostFareSearchRouting.TimeWindowEnd = midnight.TimeOfDay;
                    lowCostFareSearchRouting.Time = time.TimeOfDay;
                    lowCostFareSearchRouting.TimeWindowStart = time.TimeOfDay;
                    strTimeOfDay = Utilities.Enums.PreferenceRules.eTimeOfDay.Night.ToString();
                }
                if (!strTimeOfDay.IsEmpty())
                {
                    response.MetadataCollection.Add(new PreferencingMetadataModel { FieldName = "Time of Day", FieldValue = strTimeOfDay });
                }
            }
            else
            {
                // With no time-of-day rule, the window is reset to 00:00–23:59 even without a
                // segment. time is DateTime's default, whose date is never today, so the start
                // resolves to 00:00. Only the time of day of each parsed string is used.
                var time = new DateTime();
                lowCostFareSearchRouting.TimeWindowEnd = DateTime.Parse("9/12/1972 23:59").TimeOfDay;
                lowCostFareSearchRouting.Time = time.TimeOfDay;
                lowCostFareSearchRouting.TimeWindowStart = time.Date == DateTime.Now.Date ? DateTime.Now.TimeOfDay : DateTime.Parse("9/12/1972 00:00").TimeOfDay;
            }
             


            // Runs after the Time of Day entry may have been added, so it can overwrite that
            // entry. The tenant test is a case-sensitive substring match on the tenant name.
            ITenantService tenantService = PnrAssistContainer.Instance.Resolve<ITenantService>();
            if (tenantService.GetCurrentTenant().Name.Contains("VALSANEX"))
            {
                HardCodedTimeWindowForVALSANEX(response);
            }

            // The routing is appended last, after all its fields are set; the PNR path calls this
            // once per segment, giving one routing per segment.
            response.LowCostFareSearch.Routing.Add(lowCostFareSearchRouting);
        }

        /// <summary>
        /// Resolves a numeric time window from one of two sources and returns -1 when the result is
        /// missing or not an integer. If the rule has an external parameter, the corporate
        /// account's connection is queried first; otherwise the first session-variable detail is
        /// expanded against the current booking file. If that leaves nothing, the parameter's own
        /// connection is queried. Both queries read only row 0 of the column named by the
        /// parameter.
        /// </summary>
        private int GetTimeWindowPolicy(PreferenceRule rule)
        {
            string timeWindowPolicyValue = string.Empty;

            if (rule?.ExternalConnectionParameter != null)
            {
                if (rule.CorporateAccountSessionVariable?.ExternalConnection != null)
                {
                    // An empty body is sent, and the column is checked before reading so the row
                    // indexer is never asked for a name the table lacks.
                    var tableExternalConnectionTable = webServiceService.GetWebServiceData(rule.CorporateAccountSessionVariable.ExternalConnection, new Dictionary<string, string>());
                    if (tableExternalConnectionTable != null && tableExternalConnectionTable.Rows.Count > 0)
                    {
                        if (tableExternalConnectionTable.Columns?.Contains(rule.ExternalConnectionParameter.ParameterName) ?? false)
                        {
                            timeWindowPolicyValue = tableExternalConnectionTable.Rows[0][rule.ExternalConnectionParameter.ParameterName].ToString();
                        }
                    }
                }
            }
            else
            {
                if (rule?.CorporateAccountSessionVariable?.SessionVariableDetail != null)
                {
                    var sessionvariableValue = rule.CorporateAccountSessionVariable.SessionVariableDetail.FirstOrDefault();
                    if (sessionvariableValue != null)
                    {
                        // The detail's Description is expanded against the current booking file;
                        // the first detail is the only one used.
                        timeWindowPolicyValue = bookingFileService.GetTextFromCompositeMarking(sessionvariableValue.Description, bookingFileService.CurrentBookingFile);
                    }
                }
            }

            if (string.IsNullOrEmpty(timeWindowPolicyValue))
            {
                if (rule?.ExternalConnectionParameter?.ExternalConnection != null)
                {
                    var tableExternalConnectionTable = webServiceService.GetWebServiceData(rule.ExternalConnectionParameter.ExternalConnection, new Dictionary<string, string>());
                    if (tableExternalConnectionTable != null && tableExternalConnectionTable.Rows.Count > 0)
                    {
                        if (tableExternalConnectionTable.Columns?.Contains(rule.ExternalConnectionParameter.ParameterName) ?? false)
                        {
                            timeWindowPolicyValue = tableExternalConnectionTable.Rows[0][rule.ExternalConnectionParameter.ParameterName].ToString();
                        }
                    }
                }
            }

            // For example, "15" gives 15, while "", "15m" or "1.5" fail to parse and give -1.
            if (!int.TryParse(timeWindowPolicyValue, out int timeWindowPolicy))
            {
				return -1;
			}

			return timeWindowPolicy;
        }

        /// <summary>
        /// Forces the "Time of Day" entry to "Policy": the first entry whose name matches
        /// case-insensitively is overwritten, otherwise a new one is added, so each call adds at
        /// most one entry.
        /// </summary>
        private void HardCodedTimeWindowForVALSANEX(AirPreferencingRuleModel response)
        {
            var timeWindowModifierModel = response.MetadataCollection.FirstOrDefault(m => m.FieldName.Equals("Time of Day", StringComparison.InvariantCultureIgnoreCase));
            if (timeWindowModifierModel != null)
            {
                timeWindowModifierModel.FieldValue = "Policy";
                return;
            }

            response.MetadataCollection.Add(new PreferencingMetadataModel{ FieldName = "Time of Day", FieldValue = "Policy"});
        }

        /// <summary>
        /// Gathers the values of the given details, in order, into one list stored under a single
        /// metadata entry.
        /// </summary>
        private void UpdateAccountCodes(List<PreferencingMetadataModel> metaList, List<PreferenceRuleDetail> accountCodesDetail) {
            List<string> accountCodes = accountCodesDetail.Select(accountCode => accountCode.Value).ToList();
            metaList.Add(new PreferencingMetadataModel{FieldName = "AdditionalPrivateFareAccountCode", FieldValue = accountCodes});
        }

        /// <summary>
        /// Each enabled smartpanel flag adds a fixed label in a fixed order; the entry is added
        /// even when the list is empty.
        /// </summary>
        private void UpdateColumnPicker(List<PreferencingMetadataModel> metaList, PreferenceRule ruleModifiers)
        {
            var columnsVariables = new List<string>();
            if (ruleModifiers.SmartpanelPreferenceRule.Cabin) 
            {
                columnsVariables.Add("Cabin");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.MultiAirportFrom) 
            {
                columnsVariables.Add("MultiAirport From");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.MultiAirportTo) 
            {
                columnsVariables.Add("MultiAirport To");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.Time) 
            {
                columnsVariables.Add("Time");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.Direct) 
            {
                columnsVariables.Add("Direct");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.Carriers) 
            {
                columnsVariables.Add("I/E/O Carriers");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.ConnectionOne) 
            {
                columnsVariables.Add("I/E/S Connection one");
            }

            if (ruleModifiers.SmartpanelPreferenceRule.ConnectionTwo) 
            {
                columnsVariables.Add("I/E/S Connection two");
            }

            metaList.Add(new PreferencingMetadataModel{FieldName = "Column Picker", FieldValue = columnsVariables});
        }

        /// <summary>
        /// IsEditable is sent as text ("True" or "False"), while CommandType keeps its numeric
        /// value.
        /// </summary>
        private List<PreferencingMetadataModel> GetRuleAdditionalFields(PreferenceRule rule)
        {
			return new List<PreferencingMetadataModel>
			{
				new PreferencingMetadataModel { FieldName = "CommandType", FieldValue = rule.CommandType },
				new PreferencingMetadataModel { FieldName = "IsEditable", FieldValue = rule.BenchmarkingPreferenceRule.IsEditable.ToString() },
				new PreferencingMetadataModel { FieldName = "Description", FieldValue = rule.BenchmarkingPreferenceRule.Description },
			};
		}

        /// <summary>
        /// Builds the fare-display search. The inclusive-net flag is set only when net, published
        /// and at least one private flag all hold; net-only is set only when net holds and all
        /// three fare flags are off. Example: net with published and agency private gives
        /// inclusive; net with all three off gives net-only.
        /// </summary>
        private AirfareSearch GetAirFareSearch(PreferenceRule rule)
        {
            var fareSearch = new AirfareSearch
            {
                IncludePublishedFares = rule.BenchmarkingPreferenceRule.Published,
                IncludeAgencyPrivateFares = rule.AgencyPrivateOnly,
                IncludeAirlinePrivateFares = rule.AirlinePrivateOnly,
            };

            if (BmPreferenceRuleNet)
            {
                if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares)
                {
                    if (fareSearch.IncludePublishedFares)
                    {
                        fareSearch.IncludeAllFaresInclusiveNetFares = true;
                    }
                }
            }

            string accountCodeApplied = string.Empty;

            // Order here: override takes the request's code; otherwise the first Type 0 detail
            // whose key equals the request's carrier; otherwise the default. The assignment inside
            // the else-if test already stores DefaultAccountCode, so with no carrier match the
            // default is kept even when it is empty.
            if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares || BmPreferenceRuleNet)
            {
                if (rule.OverrideAccountCodes) {
                    fareSearch.PrivateFareAccountCode = CurrentPnrAssistRequest.PrivateFareAccountCode;
                } else
                {
                    var matches = rule.PreferenceRuleDetail.Where(p => p.Type == 0 && p.Key.Equals(CurrentPnrAssistRequest.Carrier)).ToList();

                    if (matches.Any())
                    {
                        fareSearch.PrivateFareAccountCode = matches.First().Value;
                    }
                    else if (!string.IsNullOrEmpty(fareSearch.PrivateFareAccountCode = rule.DefaultAccountCode))
                    {
                        fareSearch.PrivateFareAccountCode = rule.DefaultAccountCode;
                    }
                }                   
            }

            if (!string.IsNullOrEmpty(fareSearch.PrivateFareAccountCode))
            {
                accountCodeApplied = fareSearch.PrivateFareAccountCode;
            }
            // When the flag is true, account-code-only, stay, advance-purchase and penalty fields
            // keep their defaults, and the summary prints the original-request line instead.
            if (!BmUsePenaltyModifiersFromRequest)
            {
                fareSearch.IncludeOnlyFaresWithAccountCodeMatch = rule.AccountCodesOnly;
                fareSearch.DisallowMinimumStayRestrictions = rule.NoMinimumStay;
                fareSearch.DisallowMaximumStayRestrictions = rule.NoMaximumStay;
                fareSearch.DisallowAdvancePurchaseRestrictions = rule.NoAdvancePurchase;
                if (rule.HasPenaltyTolerance)
                {
                    fareSearch.AllowedFarePenaltyPercentage = rule.PenaltyTolerance;
                }
                else
                {
                    fareSearch.AllowedFarePenaltyPercentage = null;
                }
            }

            if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares || BmPreferenceRuleNet)
            {
                if (CurrentPnrAssistRequest != null && !string.IsNullOrEmpty(CurrentPnrAssistRequest.PrivateFarePcc))
                {
                    fareSearch.PrivateFarePcc = CurrentPnrAssistRequest.PrivateFarePcc;
                }
            }

            // TaxExemptType 0 exempts all taxes, 1 lists the rule's tax codes, and any other value
            // does neither.
            fareSearch.ExemptAllTaxes = rule.TaxExemptType == 0;
            // BookingClass is taken from the mapped cabin, so an unmapped cabin yields the code of
            // Unknown.
            fareSearch.BookingClass = GetTravelDataCabinClass((Utilities.Enums.PreferenceRules.eCabinType)rule.CabinType).ToCode();

            if (rule.TaxExemptType == 1)
            {
                foreach (string taxExemptValue in rule.TaxExemptList.Select(c => c.Value).ToList())
                {
                    fareSearch.ExemptTaxCodes.Add(taxExemptValue);
                }
            }

            if (BmPreferenceRuleNet && !fareSearch.IncludeAgencyPrivateFares && !fareSearch.IncludeAirlinePrivateFares && !fareSearch.IncludePublishedFares)
            {
                fareSearch.IncludeNetFaresOnly = true;
            }
            // No low-cost search is passed, so the summary takes its class from
            // preferedClassOfService.
            tooltipBuilder(fareSearch, null, rule.CommandType, string.Empty, accountCodeApplied);
            return fareSearch;
        }

        /// <summary>
        /// Renders a flag as "Y" or "N" for the summary lines.
        /// </summary>
        private string ConvertBoolToStr(bool input)
        {
            if (input == true)
            {
                return "Y";
            }

            return "N";
        }

        /// <summary>
        /// Adds a space to the two-word cabin names and to "AS BOOKED"; other values, null and
        /// empty strings are returned unchanged. Example: "PremiumFirst" gives "PREMIUM FIRST", and
        /// "Business" stays "Business".
        /// </summary>
        private string FormatClassOfService(string classOfService)
        {
            var formattedClassOfService = classOfService;
            if (!string.IsNullOrEmpty(classOfService))
            {
                switch (classOfService.ToUpper())
                {
                    case "PREMIUMECONOMY":
                        formattedClassOfService = "PREMIUM ECONOMY";
                        break;
                    case "PREMIUMFIRST":
                        formattedClassOfService = "PREMIUM FIRST";
                        break;
                    case "ASBOOKED":
                        formattedClassOfService = "AS BOOKED";
                        break;
                }
            }

            return formattedClassOfService;
        }

        /// <summary>
        /// Builds the low-cost search. It returns an empty search with no currency when the
        /// agency's AAAandAATInformation is null. Passing benchmarkingSearch false skips the
        /// published, net-only and inclusive-net flags, but the other ungated reads of the Bm flags
        /// still apply.
        /// </summary>
        private LowCostFareSearch GetFareSearch(PreferenceRule rule, bool benchmarkingSearch = true)
        {
			var fareSearch = new LowCostFareSearch();
            if (smartpointCoreService.CurrentConnection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation == null)
                return fareSearch;
			fareSearch.Currency = new Currency(smartpointCoreService.CurrentConnection.HostUserSettings.GetAgencyRelatedTokenInfoParameters().AgencyCurrencyCode);
            //Added B.mark condition as well for Published Fares - quick tickets
            if (benchmarkingSearch)
            {
                // Published fares come only from the benchmarking part, which is why this block is
                // skipped for smartpanel searches.
                fareSearch.IncludePublishedFares = rule.BenchmarkingPreferenceRule.Published;
                if (BmPreferenceRuleNet && !rule.AgencyPrivateOnly && !rule.AirlinePrivateOnly && !fareSearch.IncludePublishedFares)
                {
                    fareSearch.IncludeNetFaresOnly = true;
                }
            }           
            fareSearch.IncludeAgencyPrivateFares = rule.AgencyPrivateOnly;
            fareSearch.IncludeAirlinePrivateFares = rule.AirlinePrivateOnly;
            if (benchmarkingSearch && BmPreferenceRuleNet)
            {
                if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares)
                {
                    if (fareSearch.IncludePublishedFares)
                    {
                        fareSearch.IncludeAllFaresInclusiveNetFares = true;
                    }
                }
            }
            fareSearch.IncludeOnlyFaresWithAccountCodeMatch = rule.AccountCodesOnly;
            string accountCodeApplied = string.Empty;
            // The order here differs from GetAirFareSearch: a non-empty default wins first, then,
            // when a request exists, the override code or the first carrier match. If
            // account-code-only was requested and no detail matches the carrier, that restriction
            // is switched off and the summary records a note. Example: empty default, override
            // off, request carrier XY, details only for ZZ, AccountCodesOnly true → the flag
            // becomes false and the note is written.
            if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares || fareSearch.IncludeOnlyFaresWithAccountCodeMatch || BmPreferenceRuleNet)
            {
                if (!string.IsNullOrEmpty(fareSearch.PrivateFareAccountCode = rule.DefaultAccountCode))
                {
                    fareSearch.PrivateFareAccountCode = rule.DefaultAccountCode;
                }
                else if (CurrentPnrAssistRequest != null)
                {
                    if (rule.OverrideAccountCodes)
                    {
                        fareSearch.PrivateFareAccountCode = CurrentPnrAssistRequest.PrivateFareAccountCode;
                    }
                    else
                    {
                        var matches = rule.PreferenceRuleDetail.Where(p => p.Type == 0 && p.Key.Equals(CurrentPnrAssistRequest.Carrier)).ToList();
                        if (matches.Any())
                        {
                            fareSearch.PrivateFareAccountCode = matches.First().Value;
                        }
                        else if (fareSearch.IncludeOnlyFaresWithAccountCodeMatch)
                        {
                            fareSearch.IncludeOnlyFaresWithAccountCodeMatch = false;
                            accountCodeApplied = "Account code defined for another carrier";
                        }
                    }
                }
            }
            // A non-empty code replaces the note; in the no-match case the code is empty, so the
            // note survives.
            if (!string.IsNullOrEmpty(fareSearch.PrivateFareAccountCode))
            {
                accountCodeApplied = fareSearch.PrivateFareAccountCode;
            }
            if (!BmUsePenaltyModifiersFromRequest)
            {
                fareSearch.DisallowMinimumStayRestrictions = rule.NoMinimumStay;
                fareSearch.DisallowMaximumStayRestrictions = rule.NoMaximumStay;
                fareSearch.DisallowAdvancePurchaseRestrictions = rule.NoAdvancePurchase;
                if (rule.HasPenaltyTolerance)
                {
                    fareSearch.AllowedFarePenaltyPercentage = rule.PenaltyTolerance;
                }
                else
                {
                    fareSearch.AllowedFarePenaltyPercentage = null;
                }
            }
			
			// These properties are set by name through reflection, so renaming them on
			// LowCostFareSearch breaks only at run time, when GetProperty returns null. Connection
			// and overnight limits are written only when the rule has them.
			if (rule.HasConnection)
            {
                fareSearch.GetType().GetProperty("RestrictConnectionTime").SetValue(fareSearch, rule.Connection, null);
            }
            if (rule.HasOvernights)
            {
                fareSearch.GetType().GetProperty("RestrictOvernightConnectionTime").SetValue(fareSearch, rule.Overnights, null);
            }

            fareSearch.GetType().GetProperty("RestrictMultipleAirportConnections").SetValue(fareSearch, rule.MultiAirport, null);

            if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares || BmPreferenceRuleNet)
            {
                if (CurrentPnrAssistRequest != null && !string.IsNullOrEmpty(CurrentPnrAssistRequest.PrivateFarePcc))
                {
                    fareSearch.PrivateFarePcc = CurrentPnrAssistRequest.PrivateFarePcc;
                }
            }

            ClassOfService currentClassOfService = GetTravelDataCabinClass((Utilities.Enums.PreferenceRules.eCabinType)rule.CabinType);

            // The summary reads this to print the preferred class; Unknown leaves the class line
            // out.
            fareSearch.GetType().GetProperty("PreferredClassOfService").SetValue(fareSearch, currentClassOfService, null);
            fareSearch.ExemptAllTaxes = rule.TaxExemptType == 0;
            if (rule.TaxExemptType == 1)
            {
                foreach (string taxCodeExemptValue in rule.TaxExemptList.Select(c => c.Value).ToList())
                {
                    fareSearch.ExemptTaxCodes.Add(taxCodeExemptValue);
                }
            }
            string discountCheck = string.Empty;
            // The discount text is "<discountCode name> <amount>", built only for a non-zero
            // discount whose type is a defined discountCode value.
            if (rule.Discount != 0 && rule.DiscountType != null && Enum.IsDefined(typeof(discountCode), rule.DiscountType))
            {
                discountCheck = string.Format("{0} {1}", Enum.GetName(typeof(discountCode), rule.DiscountType), rule.Discount.ToString());                
            }
            // The search is passed as both arguments, so the summary includes the low-cost-only
            // lines for connections and class.
            tooltipBuilder(fareSearch, fareSearch, rule.CommandType, discountCheck, accountCodeApplied);
            return fareSearch;
        }
        
        /// <summary>
        /// Maps the rule cabin to the travel-data class. Unmapped values become Unknown, which
        /// the summary leaves out.
        /// </summary>
        private ClassOfService GetTravelDataCabinClass(Utilities.Enums.PreferenceRules.eCabinType cabinType)
        {
            switch (cabinType)
            {
                case Utilities.Enums.PreferenceRules.eCabinType.Business:
                    return ClassOfService.Business;
                case Utilities.Enums.PreferenceRules.eCabinType.Economy:
                    return ClassOfService.Economy;
                case Utilities.Enums.PreferenceRules.eCabinType.First:
                    return ClassOfService.First;
                case Utilities.Enums.PreferenceRules.eCabinType.PremiumBusiness:
                    return ClassOfService.PremiumBusiness;
                case Utilities.Enums.PreferenceRules.eCabinType.PremiumEconomy:
                    return ClassOfService.PremiumEconomy;
                case Utilities.Enums.PreferenceRules.eCabinType.PremiumFirst:
                    return ClassOfService.PremiumFirst;
                case Utilities.Enums.PreferenceRules.eCabinType.AsBooked:
                    return ClassOfService.AsBooked;
                default:
                    return ClassOfService.Unknown;
            }
        }

        /// <summary>
        /// Builds the search criteria used by low-fare shop, best buy and fare quote. Unlike
        /// GetAirFareSearch, the stay, advance-purchase and penalty settings are always taken from
        /// the rule, whatever BmUsePenaltyModifiersFromRequest says; only the summary follows that
        /// flag.
        /// </summary>
        private AirfareSearchCriteria GetAirfareSearchCriteria(PreferenceRule rule)
        {
            var fareSearch = new AirfareSearchCriteria();

            // Currency comes from the agency's country here, while GetFareSearch uses the agency
            // token currency code.
            var agencyCurrency = smartpointCoreService.CurrentConnection.HostUserSettings.CurrentAgencyInformation.Country.Currency;

            fareSearch.Currency = agencyCurrency;
            fareSearch.IncludePublishedFares = rule.BenchmarkingPreferenceRule.Published;
            fareSearch.IncludeAgencyPrivateFares = rule.AgencyPrivateOnly;
            fareSearch.IncludeAirlinePrivateFares = rule.AirlinePrivateOnly;
            fareSearch.IncludeOnlyFaresWithAccountCodeMatch = rule.AccountCodesOnly;
            if (BmPreferenceRuleNet)
            {
                if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares)
                {
                    if (fareSearch.IncludePublishedFares)
                    {
                        fareSearch.IncludeAllFaresInclusiveNetFares = true;
                    }
                }
            }

            string accountCodeApplied = string.Empty;
            // Default code first, then the request's code when override is on, then the first
            // carrier match; with no match, account-code-only is cleared and the summary records a
            // note.
            if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares || fareSearch.IncludeOnlyFaresWithAccountCodeMatch || BmPreferenceRuleNet)
            {
                if (!string.IsNullOrEmpty(fareSearch.PrivateFareAccountCode = rule.DefaultAccountCode))
                {
                    fareSearch.PrivateFareAccountCode = rule.DefaultAccountCode;
                }
                else if (rule.OverrideAccountCodes)
                {
                    fareSearch.PrivateFareAccountCode = CurrentPnrAssistRequest.PrivateFareAccountCode;
                }
                else
                {
                    var matches = rule.PreferenceRuleDetail.Where(p => p.Type == 0 && p.Key.Equals(CurrentPnrAssistRequest.Carrier)).ToList();

                    if (matches.Any())
                    {
                        fareSearch.PrivateFareAccountCode = matches.First().Value;
                    }
                    else if (fareSearch.IncludeOnlyFaresWithAccountCodeMatch)
                    {
                        fareSearch.IncludeOnlyFaresWithAccountCodeMatch = false;
                        accountCodeApplied = "Account code defined for another carrier";
                    }
                }
            }

            if (!string.IsNullOrEmpty(fareSearch.PrivateFareAccountCode))
            {
                accountCodeApplied = fareSearch.PrivateFareAccountCode;
            }

            // Set unconditionally, unlike in the other two builders.
            fareSearch.DisallowMinimumStayRestrictions = rule.NoMinimumStay;
            fareSearch.DisallowMaximumStayRestrictions = rule.NoMaximumStay;
            fareSearch.DisallowAdvancePurchaseRestrictions = rule.NoAdvancePurchase;
            if (rule.HasPenaltyTolerance)
            {
                fareSearch.AllowedFarePenaltyPercentage = rule.PenaltyTolerance;
            }
            else
            {
                fareSearch.AllowedFarePenaltyPercentage = null;
            }

            if (fareSearch.IncludeAgencyPrivateFares || fareSearch.IncludeAirlinePrivateFares || BmPreferenceRuleNet)
            {
                if (CurrentPnrAssistRequest != null && !string.IsNullOrEmpty(CurrentPnrAssistRequest.PrivateFarePcc))
                {
                    fareSearch.PrivateFarePcc = CurrentPnrAssistRequest.PrivateFarePcc;
                }
            }

            // A direct cast of CabinType, stored so the summary can show it, since no low-cost
            // search is passed below.
            preferedClassOfService = (ClassOfService) rule.CabinType;

            fareSearch.ExemptAllTaxes = rule.TaxExemptType == 0;
            if (rule.TaxExemptType == 1)
            {
                foreach (string taxExemptValue in rule.TaxExemptList.Select(c => c.Value).ToList())
                {
                    fareSearch.ExemptTaxCodes.Add(taxExemptValue);
                }
            }
            if (BmPreferenceRuleNet && !fareSearch.IncludeAgencyPrivateFares && !fareSearch.IncludeAirlinePrivateFares && !fareSearch.IncludePublishedFares)
            {
                fareSearch.IncludeNetFaresOnly = true;
            }
            tooltipBuilder(fareSearch, null, rule.CommandType, string.Empty, accountCodeApplied);
            return fareSearch;
        }

        /// <summary>
        /// Writes the modifier summary line by line: a heading for known command types, the fare
        /// flags, the account code, the penalty part, the low-cost-only lines, the PCC, the class,
        /// the discount, the taxes and net-only. It replaces CurrentModifiersUsed rather than
        /// appending to it, so each call discards any earlier summary.
        /// </summary>
        private void tooltipBuilder(AirfareSearchCriteria fareSearch, LowCostFareSearch lowCostFareSearch, int commandType, string discount, string accountCode)
        {
            StringBuilder tooltipBuilder = new StringBuilder();
            switch (commandType)
            {
                case (int)Utilities.Enums.PreferenceRules.eCommandType.NewLowFareshop:
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_TransactionType_LowFareShop__);
                    break;
                case (int)Utilities.Enums.PreferenceRules.eCommandType.FareDisplay:
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_TransactionType_FareDisplay);
                    break;
                case (int)Utilities.Enums.PreferenceRules.eCommandType.BestBuyAsBooked:
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_TransactionType_BestBuyAsBooked);
                    break;
                case (int)Utilities.Enums.PreferenceRules.eCommandType.FareQuote:
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_TransactionType_FareQuote);
                    break;
                default:
                    break;
            }
            tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_IncludePublishedFares__ + ConvertBoolToStr(fareSearch.IncludePublishedFares));
            tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_IncludeAgencyPrivateFares__ + ConvertBoolToStr(fareSearch.IncludeAgencyPrivateFares));
            tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_IncludeAirlinePrivateFares__ + ConvertBoolToStr(fareSearch.IncludeAirlinePrivateFares));
            // The inclusive-net line appears only when that flag is set; otherwise it is omitted
            // rather than printed as "N".
            if (fareSearch.IncludeAllFaresInclusiveNetFares)
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_NetFare__ + ConvertBoolToStr(fareSearch.IncludeAllFaresInclusiveNetFares));
            }
            tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_IncludeOnlyFaresWithAccountCodeMatch__ + ConvertBoolToStr(fareSearch.IncludeOnlyFaresWithAccountCodeMatch));
            if (!string.IsNullOrEmpty(accountCode))
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_Fare_Account_Code__ + accountCode);
            }
            // The stay and penalty lines come from the search only when the rule does not defer to
            // the original request.
            if (BmUsePenaltyModifiersFromRequest)
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_PenaltyModifierFromOriginalRequest);  
            }
            else
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_NoMinimumStay__ + ConvertBoolToStr(fareSearch.DisallowMinimumStayRestrictions));
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_NoMaximumStay__ + ConvertBoolToStr(fareSearch.DisallowMaximumStayRestrictions));
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper__NoAdvancePurchase__ + ConvertBoolToStr(fareSearch.DisallowAdvancePurchaseRestrictions));
                int faresPenaltyPercentage = 0;
                // Only a value whose text parses as a non-zero integer is listed; anything else
                // writes the no-penalty line. Example: 25 prints the percentage line with 25, and
                // 0 prints the no-penalty line.
                if (int.TryParse(fareSearch.AllowedFarePenaltyPercentage.ToString(), out faresPenaltyPercentage) && faresPenaltyPercentage != 0 )
                {
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_AllowedFarePenaltyPercentage__ + faresPenaltyPercentage.ToString());
                }
                else
                {
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_NoPenalty__);
                }
            }
			
			if (lowCostFareSearch != null)
            {
                if (lowCostFareSearch.RestrictConnectionTime.HasValue)
                {
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetFareSearch_Restrict_Connection_Time__ + lowCostFareSearch.RestrictConnectionTime);
                }
                if (lowCostFareSearch.RestrictOvernightConnectionTime.HasValue)
                {
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetFareSearch_Restrict_Overnight_Connection_Time__ + lowCostFareSearch.RestrictOvernightConnectionTime);
                }
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetFareSearch_Restrict_Multiple_Airport_Connections__ + ConvertBoolToStr(lowCostFareSearch.RestrictMultipleAirportConnections));
                if (lowCostFareSearch.PreferredClassOfService != ClassOfService.Unknown)
                {
                    tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetFareSearch_Preferred_Class_Of_Service__ + FormatClassOfService(lowCostFareSearch.PreferredClassOfService.ToString()));
                }
            }
            if (!string.IsNullOrEmpty(fareSearch.PrivateFarePcc))
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_Private_Fare_PCC__ + fareSearch.PrivateFarePcc);
            }
            // When no low-cost search is given, the class comes from preferedClassOfService
            // instead, and Unknown again leaves the line out.
            if (lowCostFareSearch == null && preferedClassOfService != ClassOfService.Unknown)
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetFareSearch_Preferred_Class_Of_Service__ + FormatClassOfService(preferedClassOfService.ToString()));
            }
            if (!string.IsNullOrEmpty(discount))
            {
                tooltipBuilder.AppendLine(string.Format("{0} {1}", Properties.Resource.PolicyHighlightingHelper_DiscountModifier__, discount));
            }
            tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_Exempt_All_Taxes__ + ConvertBoolToStr(fareSearch.ExemptAllTaxes));
            if (fareSearch.ExemptTaxCodes.Count > 0)
            {
                // Codes are joined with commas, for example "XA,XB".
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetAirFareSearch_Exempt_Tax_Codes__ + string.Join(",", fareSearch.ExemptTaxCodes));
            }
            if (fareSearch.IncludeNetFaresOnly)
            {
                tooltipBuilder.AppendLine(Properties.Resource.PolicyHighlightingHelper_GetFareSearch_Include_Net_Fares_Only__ + ConvertBoolToStr(fareSearch.IncludeNetFaresOnly));
            }
            // Replaces the builder object CurrentModifiersUsed referred to, so any text appended
            // to the old builder earlier is dropped once a builder call runs afterwards.
            this.CurrentModifiersUsed = tooltipBuilder;
        }
    }
}
