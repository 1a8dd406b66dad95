/*
 * Bridges a policy gateway into search models: each public method builds a request, asks the
 * gateway singleton for policies, takes the first matching preferencing rule and copies its
 * settings into the caller's air legs, air template, hotel rate access code list, car discount
 * numbers or rail card models. Air, hotel and car use the provider code from application settings,
 * while rail uses a fixed provider constant. For air the order is fixed: fetch policies, restore
 * each leg's account codes, then either apply the rule or only clear stale account code
 * selections. Each leg keeps account code state between calls: PolicyAccountCodes records which
 * codes a policy added, so the next restore can strip them, and PnrAccountCodes holds codes that
 * are put back. Metadata values are looked up by field name through GetParameterValues, which
 * yields an empty list when the field is absent.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.Smartpanel.Interfaces;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpanel.Models;
using Fenvato.Smartpanel.Models.Air;
using Fenvato.PolicyGateway;
using Fenvato.PolicyGateway.Helpers;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.SharedServices;
using Fenvato.GallaDor.Container;
using Fenvato.SmartPanelPlus.PolicyBridge.Helpers;
using Fenvato.SmartPanelPlus.PolicyBridge.Properties;

namespace Fenvato.SmartPanelPlus.PolicyBridge
{
    /// <summary>
    /// Exported through MEF under the IPolicyBridge contract, with a BridgeOwner metadata value
    /// that importers can filter on when several bridges are exported.
    /// </summary>
    [Export(typeof(IPolicyBridge))]
    [ExportMetadata("BridgeOwner", "SmartPanelPlus")]
    public class PolicyBridge : IPolicyBridge
    {
        /// <summary>
        /// Provider code passed only to the rail gateway call; unlike the other travel types, rail
        /// does not read the provider code from settings.
        /// </summary>
        private const string DefaulRailPreferencingProvider = "GALLADOR";

        public static IContainer Instance { get; private set; }

        /// <summary>
        /// Applies the provider's air policies to the given air legs.
        /// </summary>
        /// <param name="currentItinerary">Air legs model</param>
        /// <param name="currentGds">Current GDS</param>
        public void SetAirPreferencing(List<IAirLegModel> currentItinerary, Gds currentGds)
        {
            // The request built here reads only departure dates and airport codes from the legs,
            // so fetching before RestoreDefaults changes the account codes does not alter what is
            // sent.
            var result = GetAirPolicies(currentItinerary, currentGds);
            // Strips the codes a previous policy application added and re-adds PNR codes, so
            // calling this method repeatedly does not pile up policy account codes on the legs.
            RestoreDefaults(currentItinerary);
            // When the provider is Blocked, no rule is applied and the only change after the
            // restore is clearing selections that point at codes no longer on the leg.
            if (result.PreferencingStatus != ProviderStatus.Blocked)
            {
                // Only a rule with a LowCostFareSearch and at least one metadata entry qualifies;
                // the result is null when none does.
                var airPreferencingRules = GetAirPreferencingRules(result.PreferencingRulesCollection.OfType<AirPreferencingRuleModel>().ToList());
                if (airPreferencingRules != null)
                {
                    // Notifications are enabled on this path, so cabin advice metadata can be
                    // shown to the user.
                    SetAirLegPreferences(airPreferencingRules, currentItinerary, currentGds, true);
                }
                else
                {
                    // Without a qualifying rule, a selected account code that is no longer in the
                    // restored list is reset to an empty string.
                    SetAccountCodeSelection(currentItinerary);
                }
            }
            else
            {
                SetAccountCodeSelection(currentItinerary);
            }
        }

        /// <summary>
        /// Applies the provider's air policies to the given air template.
        /// </summary>
        /// <param name="currentTemplate">Air template model</param>
        /// <param name="currentGds">Current GDS</param>
        public void SetPoliciesIntoTemplate(ITemplateModel currentTemplate, Gds currentGds)
        {
            // Same fetch, restore and apply sequence as SetAirPreferencing, but against the
            // template's own itinerary, with notifications turned off.
            var result = GetAirPolicies(currentTemplate.AirSearchItinerary, currentGds);
            RestoreDefaults(currentTemplate.AirSearchItinerary);
            if (result.PreferencingStatus != ProviderStatus.Blocked)
            {
                var airPreferencingRules = GetAirPreferencingRules(result.PreferencingRulesCollection.OfType<AirPreferencingRuleModel>().ToList());
                if (airPreferencingRules != null)
                {
                    // The description is the first "Description" metadata value, or null when the
                    // rule carries none.
                    currentTemplate.LoadedFromPolicy = true;
                    currentTemplate.TemplateDescription = GetParameterValues(airPreferencingRules.MetadataCollection, "Description").FirstOrDefault();
                    // The template overload also copies the rule's SearchAction onto the template
                    // before applying the per-leg settings.
                    SetAirLegPreferences(airPreferencingRules, currentTemplate, currentGds, false);
                    // Column visibility is touched only when a qualifying rule exists; otherwise
                    // the template's columns keep their current state.
                    SetColumnsVisibility(currentTemplate.AirSearchColumnsVisibility, airPreferencingRules.MetadataCollection);
                }
                else
                {
                    SetAccountCodeSelection(currentTemplate.AirSearchItinerary);
                }

                // Runs after the per-leg settings and decides again whether "POLICY" stays in each
                // leg's time-of-day list: it is kept or inserted at index 4 only when a rule with
                // a SearchAction exists and the list has more than four entries, and removed in
                // every other case. With five entries and a search action, "POLICY" becomes the
                // fifth item; with exactly four entries it is removed.
                if (currentTemplate.AirSearchItinerary != null)
                    foreach (var airLeg in currentTemplate.AirSearchItinerary)
                        if (airPreferencingRules != null
                            && airPreferencingRules.SearchAction != null
                            && airLeg.TimeOfDay.Count > 4)
                        {
                            if (!airLeg.TimeOfDay.Contains("POLICY"))
                                airLeg.TimeOfDay.Insert(4, "POLICY");
                        }
                        else
                            airLeg.TimeOfDay.Remove("POLICY");
            }
            else
                SetAccountCodeSelection(currentTemplate.AirSearchItinerary);
        }

        /// <summary>
        /// Applies the provider's hotel policies.
        /// </summary>
        /// <param name="defaultRateAccessCodes">The list the default rate access codes are added to</param>
        public void SetHotelPreferencing(List<string> defaultRateAccessCodes)
        {
            // The hotel request is null, so only the provider code selects the policies.
            var result = PolicyGateway.PolicyGateway.Instance.GetHotelPolicies(null, Settings.Default.PolicyProviderCode);
            // Only the first hotel rule in the response is used; any further hotel rules are
            // ignored.
            HotelPreferencingRuleModel hotelPreferencingRules = result.PreferencingRulesCollection.OfType<HotelPreferencingRuleModel>()
                                                                .FirstOrDefault();
            if (hotelPreferencingRules != null)
            {
                // Appends the rule's rate access codes to the caller's list in place; existing
                // entries stay and duplicates are not filtered.
                SetDefaultRateAccessCodes(defaultRateAccessCodes, hotelPreferencingRules);
            }
        }
        /// <summary>
        /// Applies the provider's car policies.
        /// </summary>
        /// <param name="pickUpCity">The pick up city</param>
        /// <param name="defaultDiscountNumbers">Returns a list of discount numbers</param>
        public void SetCarPreferencing(string pickUpCity, out List<DiscountNumber> defaultDiscountNumbers)
        {
            // Initialised first so the caller receives an empty list, not null, when the response
            // holds no car rule.
            defaultDiscountNumbers = new List<DiscountNumber>();
            // The car request carries a single routing with only the pick-up city as origin; no
            // dates or destination are sent.
            var originCar = new RoutingModel
            {
                OriginCode = pickUpCity,
            };
            var carPoliciesRequest = new PolicyRequestModel
            {
                Itinerary = new List<RoutingModel>
                {
                    originCar
                }
            };
            // The response's rules are filtered to car rules and only the first one is used.
            var carPolicyResult = PolicyGateway.PolicyGateway.Instance.GetCarPolicies(carPoliciesRequest, Settings.Default.PolicyProviderCode);
            var carPreferencingRules = carPolicyResult.PreferencingRulesCollection.OfType<CarPreferencingRuleModel>()
                                                      .FirstOrDefault();
            if (carPreferencingRules != null)
            {
                // Replaces the empty list with discount numbers parsed from the rule's rate code
                // metadata.
                SetDefaultDiscountNumbers(out defaultDiscountNumbers, carPreferencingRules);
            }
        }
        /// <summary>
        /// Retrieves the rail policies as card population models.
        /// </summary>
        /// <returns>Returns a list of card population models</returns>
        public List<ICardPopulationModel> GetRailPreferencing()
        {
            // The rail request carries only session and security tokens and a JSON web token, with
            // no itinerary.
            var policiesRequest = CreateRailPolicyRequest();
            List<ICardPopulationModel> cardPopulation = new List<ICardPopulationModel>();

            // Uses the fixed rail provider constant instead of the provider code from settings.
            var policyResult = PolicyGateway.PolicyGateway.Instance.GetRailPolicies(policiesRequest, DefaulRailPreferencingProvider);
            var railPreferencingRules = policyResult.PreferencingRulesCollection.OfType<RailPreferencingRuleModel>().FirstOrDefault();
            if (railPreferencingRules != null)
            {
                cardPopulation = SetCardsPopulation(railPreferencingRules);
            }
            // Empty list when the response contains no rail rule.
            return cardPopulation;
        }

        /// <summary>
        /// Retrieves current Policy Provider Code.
        /// </summary>
        /// <returns>The current Policy Provider Code</returns>
        public string GetCurrentPolicyProviderCode()
        {
            // Read from application settings on every call, so a changed setting takes effect on
            // the next policy request.
            return Settings.Default.PolicyProviderCode;
        }

        /// <summary>
        /// Retrieves the air policies from the policy gateway.
        /// </summary>
        /// <param name="currentItinerary">The current itinerary</param>
        /// <param name="currentGds">Current GDS</param>
        /// <returns>The Policy Response Model</returns>
        private PolicyResponseModel GetAirPolicies(List<IAirLegModel> currentItinerary, Gds currentGds)
        {
            // Converts the legs into a gateway request together with the booking file's client
            // identifiers.
            var request = CreatePolicyRequest(currentItinerary, currentGds);
            return PolicyGateway.PolicyGateway.Instance.GetAirPolicies(request, Settings.Default.PolicyProviderCode);
        }

        /// <summary>
        /// Search for the Air Preferencing rule that has a low cost fare search and metadata.
        /// </summary>
        /// <param name="preferencingRules">The preferencing rules</param>
        /// <returns>The first Air Preferencing rule found</returns>
        private AirPreferencingRuleModel GetAirPreferencingRules(List<AirPreferencingRuleModel> preferencingRules)
        {
            // Picks the first rule in response order that has a low cost fare search and at least
            // one metadata entry, so the order the gateway returns rules in decides which one
            // wins.
            return preferencingRules.FirstOrDefault(p => p.LowCostFareSearch != null
                                                         && p.MetadataCollection.Any());
        }

        /// <summary>
        /// Creates Policy request from current Itinerary.
        /// </summary>
        /// <param name="currentItinerary">Air legs model</param>
        /// <param name="currentGds">Current GDS</param>
        /// <returns>Returns a Policy request</returns>
        private PolicyRequestModel CreatePolicyRequest(List<IAirLegModel> currentItinerary, Gds currentGds)
        {
            // Stays empty when the legs are null or empty; otherwise each leg becomes one routing
            // with its date, origin and destination.
            List<RoutingModel> itinerary = new List<RoutingModel>();
            if (currentItinerary != null && currentItinerary.Any())
                itinerary = currentItinerary.Select(i => new RoutingModel
                {
                    DepartureDate = i.DepartureDate,
                    OriginCode = i.From,
                    DestinationCode = i.To
                }).ToList();

            // The BAR and PAR identifiers below fall back to empty strings when no client file is
            // associated with the booking file.
            ClientFileAssociation clientFileObj = BookingFileHelper.Instance.GetClientFileFromBookingFile();
            
            // BookingDate is the local machine time at the moment the request is built.
            return new PolicyRequestModel
            {
                BookingDate = DateTime.Now,
                GdsCode = currentGds,
                Itinerary = itinerary,
                BARIdentifier = clientFileObj != null ? clientFileObj.BusinessTitle : string.Empty,
                PARIdentifier = clientFileObj != null ? clientFileObj.PersonalTitle : string.Empty
            };
        }

        /// <summary>
        /// Gets the list of values based on the parameter's name.
        /// </summary>
        /// <param name="preferenceParameters">All the metadata parameters</param>
        /// <param name="parameterName">The name of the parameter to be found</param>
        /// <returns>The value of the parameter or an empty list if not found</returns>
        private List<string> GetParameterValues(List<PreferencingMetadataModel> preferenceParameters, string parameterName)
        {
            //backwards compatibility conversion
            if (string.Equals(parameterName, "AdditionalPrivateFareAccountCode", StringComparison.InvariantCultureIgnoreCase)
                && preferenceParameters != null
                && !preferenceParameters.Any(m => m.FieldName.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase)))
            {
                // The fallback applies only when metadata exists and has no entry under the new
                // name; the name comparison stays case-insensitive with the invariant culture.
                parameterName = "ACCOUNT CODES";
            }

            // Starts empty so every path that finds nothing returns an empty list, and callers can
            // safely call FirstOrDefault or Any on the result.
            List<string> values = new List<string>();
            // Field names match case-insensitively here, unlike several direct lookups further
            // down that compare names exactly.
            if (preferenceParameters != null && preferenceParameters.Any(m => m.FieldName.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase)))
            {
                var parameter = preferenceParameters.FirstOrDefault(m => m.FieldName.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase));
                if (parameter != null)
                {
                    var fieldValue = parameter.FieldValue;
                    // When the first matching value is exactly a List<string>, that same list
                    // object is returned rather than a copy, so a caller adding to the result also
                    // changes the metadata's list.
                    if (fieldValue != null && fieldValue.GetType() == typeof(List<string>))
                    {
                        values = (List<string>)preferenceParameters.Where(preferenceParameter =>
                                                                            string.Compare(preferenceParameter.FieldName, parameterName, StringComparison.InvariantCultureIgnoreCase) == 0)
                                                                    .Select(preferenceParameter => preferenceParameter.FieldValue).FirstOrDefault();
                    }
                    else
                    {
                        // Otherwise every entry with the name contributes its value as text, in
                        // metadata order; for example two "TimeWindow" entries "0800" and "1000"
                        // give ["0800", "1000"], and callers take the first.
                        values = preferenceParameters.Where(m => m.FieldName.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase))
                                                     .Select(m => m.FieldValue.ToString()).ToList();
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Sets the Air Preferencing into the current template.
        /// </summary>
        /// <param name="preferencingRules">All the Air Preferencing models</param>
        /// <param name="currentTemplate">The current template</param>
        /// <param name="currentGds">The current GDS</param>
        /// <param name="displayNotifications">True to display notification, False to not</param>
        private void SetAirLegPreferences(AirPreferencingRuleModel preferencingRules, ITemplateModel currentTemplate, Gds currentGds, bool displayNotifications)
        {
            // The as-cast yields null when SearchAction holds a delegate of another type, which
            // clears any previous search action on the template.
            currentTemplate.AirSearchAction = preferencingRules.SearchAction as System.Action<List<IAirLegModel>>;
            // Delegates to the list overload, which writes the same rule into every leg of the
            // template's itinerary.
            SetAirLegPreferences(preferencingRules, currentTemplate.AirSearchItinerary, currentGds, displayNotifications);
        }

        /// <summary>
        /// Sets the a Air Preferencing to the model.
        /// </summary>
        /// <param name="preferencingRules">All the Air Preferencing models</param>
        /// <param name="currentItinerary">The selected Air Leg(s)</param>
        /// <param name="currentGds">The current GDS</param>
        /// <param name="displayNotifications">True to display notification, False to not</param>
        private void SetAirLegPreferences(AirPreferencingRuleModel preferencingRules, List<IAirLegModel> currentItinerary, Gds currentGds, bool displayNotifications)
        {
            // An empty itinerary receives one new leg so the policy settings have somewhere to
            // land; this adds to the caller's list.
            if (!currentItinerary.Any())
                currentItinerary.Add(new AirLegModel());

            //MetaData Area
            string fareType = GetParameterValues(preferencingRules.MetadataCollection, "Fare Type").FirstOrDefault();
            // Fare type and time of day are read once and applied identically to every leg.
            string timeOfDay = GetParameterValues(preferencingRules.MetadataCollection, "Time of Day").FirstOrDefault();

            // Every leg receives the same settings; routing details always come from the rule's
            // first routing, whatever the number of legs.
            foreach (var airLeg in currentItinerary)
            {
                //Air Search Criteria Area
                if (preferencingRules.LowCostFareSearch.Routing.Any()
                    && preferencingRules.LowCostFareSearch.Routing[0] != null)
                {
                    // Both expand flags follow RestrictMultipleAirportConnections: "Y" when it is
                    // true, empty otherwise.
                    airLeg.ExpandToAllAirportFromOrigin = preferencingRules.LowCostFareSearch.RestrictMultipleAirportConnections ? "Y" : string.Empty;
                    airLeg.ExpandToAllAirportFromDestination = preferencingRules.LowCostFareSearch.RestrictMultipleAirportConnections ? "Y" : string.Empty;

                    //Carrier
                    SetCarrierPreferences(airLeg, preferencingRules.LowCostFareSearch);
                }

                //Account Code
                SetAccountCodes(airLeg, preferencingRules);
                //Cabin
                SetCabinClasses(airLeg, preferencingRules, currentGds, displayNotifications);
                
                //Fare Type
                if (!string.IsNullOrEmpty(fareType))
                {
                    // Enum.Parse is case-sensitive here and throws when the metadata text is not a
                    // FareType member name.
                    airLeg.FareType = (FareType)Enum.Parse(typeof(FareType), fareType);
                }

                //Availability Modifiers
                SetAvailabilityModifiers(airLeg, preferencingRules);

                //Pricing Modifiers
                SetPricingModifiers(airLeg, preferencingRules);

                // A rule with a search action adds the "POLICY" option at index 4 unless it is
                // already present; without one the option is removed from the leg.
                if (preferencingRules.SearchAction != null)
                {
                    if (!airLeg.TimeOfDay.Contains("POLICY"))
                        airLeg.TimeOfDay.Insert(4, "POLICY");
                }
                else
                {
                    airLeg.TimeOfDay.Remove("POLICY");
                }

                // Chooses the first time-of-day option that the metadata value starts with,
                // ignoring case; for a metadata value "Morning 6-12" and options that include
                // "Morning", "Morning" is selected, and with no matching prefix the selected value
                // becomes null.
                if (!string.IsNullOrEmpty(timeOfDay))
                {
                    string selectedTimeOfDay = airLeg.TimeOfDay.DefaultIfEmpty(airLeg.TimeOfDay.First())
                                                               .FirstOrDefault(t => timeOfDay != null && timeOfDay.StartsWith(t, StringComparison.InvariantCultureIgnoreCase));
                    airLeg.SelectedTimeOfDayValue = selectedTimeOfDay;
                }
            }
        }

        /// <summary>
        /// Sets the Account Code Selection.
        /// Also removes the policy sent account codes (if present) in the same operation.
        /// </summary>
        /// <param name="airLeg">The current air leg model</param>
        /// <param name="preferencingRules">The preferencing rules available</param>
        private void SetAccountCodes(IAirLegModel airLeg, AirPreferencingRuleModel preferencingRules)
        {
            // Combines metadata account codes, or the "ACCOUNT CODES" field when the newer field
            // is absent, with the search's private fare account code.
            List<string> accountCodes = GetParameterValues(preferencingRules.MetadataCollection, "AdditionalPrivateFareAccountCode");
            if (preferencingRules.LowCostFareSearch.PrivateFareAccountCode != null)
                accountCodes.Add(preferencingRules.LowCostFareSearch.PrivateFareAccountCode);
            if (accountCodes != null && accountCodes.Any())
                {
                // Add policy based account codes to list
                foreach (var account in accountCodes)
                    if (!airLeg.AccountCodes.Contains(account)) {
                        // A code is added to both lists only when the leg lacks it, so codes
                        // already present, for example from the PNR, are not recorded as policy
                        // codes and survive the next RestoreDefaults.
                        airLeg.AccountCodes.Add(account);
                        airLeg.PolicyAccountCodes.Add(account);
                        }

                // Remove policy transmitted account codes that are not preferred
                List<string> accountRemoval = airLeg.PnrAccountCodes.Where(a => !accountCodes.Contains(a)).ToList();
                // PNR codes missing from the policy's list are removed from AccountCodes but kept
                // in PnrAccountCodes, so the next restore puts them back; afterwards a selection
                // no longer in the list becomes the only remaining code when exactly one is left
                // and empty otherwise, so [A] selects A while [A, B] clears the selection.
                RemoveAccountCodes(airLeg, accountRemoval);

                //if there are available accounts and they do not match the currently selected account
                if (airLeg.AccountCodes.Any() && !airLeg.AccountCodes.Any(a => a.Equals(airLeg.SelectedAccountCode, StringComparison.InvariantCulture)))
                    airLeg.SelectedAccountCode = airLeg.AccountCodes.Count == 1 ? airLeg.AccountCodes.First() : string.Empty;
            }
            else
                airLeg.SelectedAccountCode = string.Empty;
        }

        /// <summary>
        /// Sets the Cabin Class(s).
        /// </summary>
        /// <param name="airLeg">The current air leg model</param>
        /// <param name="preferencingRules">The preferencing rules available</param>
        /// <param name="currentGds">The current GDS</param>
        /// <param name="displayNotifications">True to display notification, False to not</param>
        private void SetCabinClasses(IAirLegModel airLeg, AirPreferencingRuleModel preferencingRules, Gds currentGds, bool displayNotifications)
        {
            // Collects the primary cabin first and then any additional cabins, skipping
            // duplicates.
            var classOfServices = new Collection<TravelData.ClassOfService>();
            // An Unknown (unset) preferred cabin leaves the leg untouched. Additional cabins are only
            // read alongside a defined primary.
            if (preferencingRules.LowCostFareSearch.PreferredClassOfService != ClassOfService.Unknown)
            {
                ClassOfService classOfService = preferencingRules.LowCostFareSearch.PreferredClassOfService;
                classOfServices.Add(classOfService);

                // The field name is compared exactly and case-sensitively here, unlike the lookups
                // done through GetParameterValues.
                if (preferencingRules.MetadataCollection.Any(m => m.FieldName.Equals("AdditionalPreferredClassOfService")))
                {
                    List<string> additionalCos = preferencingRules.MetadataCollection.Where(m => m.FieldName.Equals("AdditionalPreferredClassOfService"))
                                                                  .Select(m => m.FieldValue.ToString()).ToList();
                    if (additionalCos.Any())
                    {
                        foreach (var fareType in additionalCos)
                        {
                            // Each additional value is converted with ParseToClassOfService and
                            // added only if that cabin is not already collected.
                            var cos = fareType.ParseToClassOfService();
                            if (!classOfServices.Any(c => c.Equals(cos)))
                                classOfServices.Add(cos);
                        }
                    }
                }

                // The leg always receives the primary cabin, because it was the first item added.
                airLeg.SelectedClassServiceValue = classOfServices.First();

                //Notifications
                if (preferencingRules.MetadataCollection.Any(m => m.FieldName.StartsWith("PreferredClassOfServiceAdvice-")) && displayNotifications)
                {
                    // Gathers the text of every metadata entry whose name begins with the advice
                    // prefix, in metadata order.
                    var notifications = preferencingRules.MetadataCollection.Where(m => m.FieldName.StartsWith("PreferredClassOfServiceAdvice-"))
                                                                        .Select(m => m)
                                                                        .ToList()
                                                                        .Select(p => p.FieldValue.ToString())
                                                                        .ToList();

                    // The notification texts travel to the plugin command under the
                    // "NOTIFICATIONS" key; this is reached only when displayNotifications is true,
                    // that is from SetAirPreferencing.
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("NOTIFICATIONS", notifications);
                    CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_DISPLAYNOTIFICATIONS", parameters, null);
                }
            }
        }

        /// <summary>
        /// Sets the carrier preferences.
        /// </summary>
        /// <param name="airLeg">The current air leg model</param>
        /// <param name="lowCostFareSearch">The low cost airfare</param>
        private void SetCarrierPreferences(IAirLegModel airLeg, LowCostFareSearch lowCostFareSearch)
        {
            // Callers reach this method only after checking that the first routing exists and is
            // not null.
            if (lowCostFareSearch.Routing.Any())
            {
                var carriers = new List<string>();
                // Carrier codes from every search item of the first routing are gathered and
                // joined with "/", so carriers "XX" and "YY" give "XX/YY".
                foreach (var item in lowCostFareSearch.Routing[0].CarrierSearchItems)
                {
                    foreach (var carrier in item.Carriers)
                    {
                        carriers.Add(carrier.Code);
                    }
                }
                // With no carriers the joined text is empty and the include/exclude choice below
                // is not updated.
                airLeg.AirAvailabilityModifiers.CarrierIncludeExclude = string.Join("/", carriers.ToArray());

                // The include, exclude or only choice comes from the first search item alone; any
                // other search type leaves SelectedCarrierValue unchanged.
                if (!string.IsNullOrEmpty(airLeg.AirAvailabilityModifiers.CarrierIncludeExclude))
                    switch (lowCostFareSearch.Routing[0].CarrierSearchItems[0].SearchType)
                    {
                        // Exclude is shown as "E".
                        case CarrierSearchType.ExcludeCarrier:
                            airLeg.AirAvailabilityModifiers.SelectedCarrierValue = "E";
                            break;
                        // Include is shown as "I".
                        case CarrierSearchType.IncludeCarrier:
                            airLeg.AirAvailabilityModifiers.SelectedCarrierValue = "I";
                            break;
                        // Only selected carriers is shown as "O".
                        case CarrierSearchType.OnlySelectedCarrier:
                            airLeg.AirAvailabilityModifiers.SelectedCarrierValue = "O";
                            break;
                    }
            }
        }

        /// <summary>
        /// Sets the air availability modifiers.
        /// </summary>
        /// <param name="airLeg">The current air leg model</param>
        /// <param name="preferencingRules">All the preferencing rules</param>
        private void SetAvailabilityModifiers(IAirLegModel airLeg, AirPreferencingRuleModel preferencingRules)
        {
            // Unlike SetAirLegPreferences, this method checks LowCostFareSearch for null before
            // reading its routing.
            LowCostFareSearch lowCostFare = preferencingRules.LowCostFareSearch;

            //Air Criteria Area - Handle the Air Availability Modifiers
            if (lowCostFare != null
                && lowCostFare.Routing.Any()
                && lowCostFare.Routing[0] != null)
            {
                // The direct, stop and connection flags are all copied from the first routing
                // only.
                airLeg.AirAvailabilityModifiers.StopDirectOnly = lowCostFare.Routing[0].IncludeDirectFlights;
                airLeg.AirAvailabilityModifiers.NoneStopDirectOnly = lowCostFare.Routing[0].IncludeDirectNonstopFlights;
                airLeg.AirAvailabilityModifiers.Single = lowCostFare.Routing[0].AllowOneConnection;
                airLeg.AirAvailabilityModifiers.Double = lowCostFare.Routing[0].AllowTwoConnections;
                airLeg.AirAvailabilityModifiers.Online = lowCostFare.Routing[0].IncludeOnlineConnections;
                airLeg.AirAvailabilityModifiers.Interline = lowCostFare.Routing[0].IncludeInterlineConnections;
                // Via locations are matched by exact field name and written only when present, so
                // a leg keeps its previous via location when the rule omits one.
                PreferencingMetadataModel singleViaLocation = preferencingRules.MetadataCollection.FirstOrDefault(p => p.FieldName.Equals("SingleViaLocation"));
                if (singleViaLocation != null && singleViaLocation.FieldValue != null)
                {
                    airLeg.AirAvailabilityModifiers.SingleViaLocation = singleViaLocation.FieldValue.ToString();
                }
                PreferencingMetadataModel doubleViaLocation = preferencingRules.MetadataCollection.FirstOrDefault(p => p.FieldName.Equals("DoubleViaLocation"));
                if (doubleViaLocation != null && doubleViaLocation.FieldValue != null)
                {
                    airLeg.AirAvailabilityModifiers.DoubleViaLocation = doubleViaLocation.FieldValue.ToString();
                }

                // A restricted connection time of 45 is formatted as "0045"; values with more than
                // four digits, such as 12345, keep all their digits.
                if (lowCostFare.RestrictConnectionTime.HasValue)
                {
                    airLeg.AirAvailabilityModifiers.ReduceFlightTimesCheck = true;
                    //ReduceFlightTimesText: Ensure that the text is between "0000-9999" to match the User Interface's definition.
                    //Otherwise, the APM would throw an exception message.
                    string reduceFlightTimesText = string.Format("{0:0000}", lowCostFare.RestrictConnectionTime);
                    airLeg.AirAvailabilityModifiers.ReduceFlightTimesText = reduceFlightTimesText;
                }
                // Formatted the same way as the connection time, for example 7 becomes "0007".
                if (lowCostFare.RestrictOvernightConnectionTime.HasValue)
                {
                    airLeg.AirAvailabilityModifiers.ReduceOvernightsCheck = true;
                    //ReduceOvernightsText: Ensure that the text is between "0000-9999" to match the User Interface's definition.
                    //Otherwise, the APM would throw an exception message.
                    string reduceOvernightsText = string.Format("{0:0000}", lowCostFare.RestrictOvernightConnectionTime);
                    airLeg.AirAvailabilityModifiers.ReduceOvernightsText = reduceOvernightsText;
                }
                // Copies the same flag that also drives the two expand-to-all-airports values on
                // the leg.
                airLeg.AirAvailabilityModifiers.MultipleAirportConnections = lowCostFare.RestrictMultipleAirportConnections;
            }
            //Get TimeWindow from metadata
            List<string> timeWindows = GetParameterValues(preferencingRules.MetadataCollection, "TimeWindow");
            if (timeWindows.Any())
            {
                airLeg.AirAvailabilityModifiers.TimeWindow = timeWindows.First();
            }
        }

        /// <summary>
        /// Sets the air pricing modifiers.
        /// </summary>
        /// <param name="airLeg">The current air leg model</param>
        /// <param name="preferencingRules">The preferencing rules available</param>
        private void SetPricingModifiers(IAirLegModel airLeg, AirPreferencingRuleModel preferencingRules)
        {
            // Each discount field is checked in turn and every non-empty value overwrites the
            // amount and selected code, so when several are present the last one checked wins; a
            // selected code becomes null when the leg's discount code list has no matching entry.
            string dpValue = GetParameterValues(preferencingRules.MetadataCollection, "DP").FirstOrDefault();
            if (!string.IsNullOrEmpty(dpValue))
            {
                airLeg.AirPricingModifiers.DiscountCodeAmount = dpValue;
                airLeg.AirPricingModifiers.SelectedDiscountCode = airLeg.AirPricingModifiers.DiscountCodes.FirstOrDefault(dc => dc.Value == "DP");
            }
            string daValue = GetParameterValues(preferencingRules.MetadataCollection, "DA").FirstOrDefault();
            if (!string.IsNullOrEmpty(daValue))
            {
                airLeg.AirPricingModifiers.DiscountCodeAmount = daValue;
                airLeg.AirPricingModifiers.SelectedDiscountCode = airLeg.AirPricingModifiers.DiscountCodes.FirstOrDefault(dc => dc.Value == "DB");
            }
            string ipValue = GetParameterValues(preferencingRules.MetadataCollection, "IP").FirstOrDefault();
            if (!string.IsNullOrEmpty(ipValue))
            {
                airLeg.AirPricingModifiers.DiscountCodeAmount = ipValue;
                airLeg.AirPricingModifiers.SelectedDiscountCode = airLeg.AirPricingModifiers.DiscountCodes.FirstOrDefault(dc => dc.Value == "IP");
            }
            string iaValue = GetParameterValues(preferencingRules.MetadataCollection, "IA").FirstOrDefault();
            if (!string.IsNullOrEmpty(iaValue))
            {
                airLeg.AirPricingModifiers.DiscountCodeAmount = iaValue;
                airLeg.AirPricingModifiers.SelectedDiscountCode = airLeg.AirPricingModifiers.DiscountCodes.FirstOrDefault(dc => dc.Value == "IF");
            }
            string datValue = GetParameterValues(preferencingRules.MetadataCollection, "DAT").FirstOrDefault();
            if (!string.IsNullOrEmpty(datValue))
            {
                airLeg.AirPricingModifiers.DiscountCodeAmount = datValue;
                airLeg.AirPricingModifiers.SelectedDiscountCode = airLeg.AirPricingModifiers.DiscountCodes.FirstOrDefault(dc => dc.Value == "DAT");
            }
            // A plain "Discount" value replaces only the amount and keeps whichever discount code
            // was selected above.
            string discountValue = GetParameterValues(preferencingRules.MetadataCollection, "Discount").FirstOrDefault();
            if (!string.IsNullOrEmpty(discountValue))
            {
                airLeg.AirPricingModifiers.DiscountCodeAmount = discountValue;
            }
            // bool.Parse accepts "true" or "false" in any letter case and throws on any other
            // text.
            string noCabinDowngradeValue = GetParameterValues(preferencingRules.MetadataCollection, "NoCabinDowngrade").FirstOrDefault();
            if (!string.IsNullOrEmpty(noCabinDowngradeValue))
            {
                airLeg.AirPricingModifiers.CabinDowngrade = bool.Parse(noCabinDowngradeValue);
            }
            string noMinimumStayValue = GetParameterValues(preferencingRules.MetadataCollection, "NoMinimumStay").FirstOrDefault();
            if (!string.IsNullOrEmpty(noMinimumStayValue))
            {
                airLeg.AirPricingModifiers.NoMinimumStay = bool.Parse(noMinimumStayValue);
            }
            string noMaximumStayValue = GetParameterValues(preferencingRules.MetadataCollection, "NoMaximumStay").FirstOrDefault();
            if (!string.IsNullOrEmpty(noMaximumStayValue))
            {
                airLeg.AirPricingModifiers.NoMaximumStay = bool.Parse(noMaximumStayValue);
            }

            // These fare flags are copied directly from the search, overwriting any earlier values
            // on the leg.
            if (preferencingRules.LowCostFareSearch != null)
            {
                airLeg.AirPricingModifiers.AgencyPrivateOnly = preferencingRules.LowCostFareSearch.IncludeAgencyPrivateFares;
                airLeg.AirPricingModifiers.AirlinePrivateOnly = preferencingRules.LowCostFareSearch.IncludeAirlinePrivateFares;
                airLeg.AirPricingModifiers.AccountCodeOnly = preferencingRules.LowCostFareSearch.IncludeOnlyFaresWithAccountCodeMatch;
                airLeg.AirPricingModifiers.TaxExempt = preferencingRules.LowCostFareSearch.ExemptAllTaxes;

                airLeg.AirPricingModifiers.NoAdvancedPurchase = preferencingRules.LowCostFareSearch.DisallowAdvancePurchaseRestrictions;

                // Restricted fares being disallowed forces both stay flags on, overriding the
                // NoMinimumStay and NoMaximumStay metadata parsed above.
                if (preferencingRules.LowCostFareSearch.DisallowFaresWithRestrictions)
                {
                    airLeg.AirPricingModifiers.NoMaximumStay = true;
                    airLeg.AirPricingModifiers.NoMinimumStay = true;
                }

                // The penalty tolerance is switched on only when a percentage is supplied, and
                // that percentage becomes the selected tolerance.
                if (preferencingRules.LowCostFareSearch.AllowedFarePenaltyPercentage.HasValue)
                {
                    airLeg.AirPricingModifiers.PenaltyTolerance = true;
                    airLeg.AirPricingModifiers.SelectedPenaltyTolerance = preferencingRules.LowCostFareSearch.AllowedFarePenaltyPercentage.Value;
                }
            }
        }

        /// <summary>
        /// Sets the columns visibility.
        /// The Columns Visibility are sent as metadata parameters.
        /// Expand to all airports from origin is MultiAirport From, Expand to all aityports from destination is MultiAirport To.
        /// TimeOfDayValue is Time, ClassService is Cabin, DirectFlightsOnly is Direct, Include/Exclude Carrier is I/E/O Carriers,
        /// Connection One is I/E/S Connection one, Connection Two is I/E/S Connection two.
        /// </summary>
        /// <param name="columnsVisibility">The columns visibility</param>
        /// <param name="preferenceParameters">The collection of metadata sent by the provider.</param>
        private void SetColumnsVisibility(IColumnsVisibilityModel columnsVisibility, List<PreferencingMetadataModel> preferenceParameters)
        {
            if (columnsVisibility != null)
            {
                // "Column Picker" is matched exactly, and its value must be a List<string>; any
                // other value type leaves every column unchanged.
                if (preferenceParameters.Any(p => p.FieldName.Equals("Column Picker")))
                {
                    List<string> column = preferenceParameters.First(p => p.FieldName.Equals("Column Picker")).FieldValue as List<string>;
                    if (column != null)
                    {
                        // Each column is visible only when its label appears in the list; labels
                        // are compared exactly.
                        columnsVisibility.ExpandToAllAirportFromOriginVisibility = column.Contains("MultiAirport From");
                        columnsVisibility.ExpandToAllAirportFromDestinationVisibility = column.Contains("MultiAirport To");
                        columnsVisibility.TimeOfDayValueVisibility = column.Contains("Time");
                        columnsVisibility.ClassServiceVisibility = column.Contains("Cabin");
                        columnsVisibility.DirectFlightsOnlyVisibility = column.Contains("Direct");
                        columnsVisibility.IncludeExcludeCarrierVisibility = column.Contains("I/E/O Carriers");
                        columnsVisibility.ConnectionOneVisibility = column.Contains("I/E/S Connection one");
                        columnsVisibility.ConnectionTwoVisibility = column.Contains("I/E/S Connection two");
                    }
                }
                else
                {
                    // Without a column picker only these four columns are hidden; the time, cabin,
                    // direct and carrier columns keep their current visibility.
                    columnsVisibility.ExpandToAllAirportFromOriginVisibility = false;
                    columnsVisibility.ExpandToAllAirportFromDestinationVisibility = false;
                    columnsVisibility.ConnectionOneVisibility = false;
                    columnsVisibility.ConnectionTwoVisibility = false;
                }
            }
        }

        /// <summary>
        /// Restores the current itinerary to be as search
        /// </summary>
        /// <param name="currentItinerary">The air leg models</param>
        private void RestoreDefaults(List<IAirLegModel> currentItinerary)
        {
            foreach (var airLeg in currentItinerary)
            {
                // Policy-added codes are removed before PNR codes are re-added, so a code found in
                // both lists ends up present after the restore.
                RemoveAccountCodes(airLeg, airLeg.PolicyAccountCodes);
                // The tracking list is replaced so the next policy application starts recording
                // its additions from nothing.
                airLeg.PolicyAccountCodes = new List<string>();

                // Re-adds PNR codes that SetAccountCodes removed because the previous policy did
                // not prefer them.
                foreach (var pnrAccount in airLeg.PnrAccountCodes)
                {
                    if (!airLeg.AccountCodes.Contains(pnrAccount))
                    {
                        airLeg.AccountCodes.Add(pnrAccount);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the Account Codes.
        /// </summary>
        /// <param name="airLeg">The air leg model</param>
        /// <param name="accountCodes">The account codes</param>
        private void RemoveAccountCodes(IAirLegModel airLeg, List<string> accountCodes)
        {
            // Removes each listed code from the leg's available codes; codes the leg does not hold
            // are skipped.
            foreach (var account in accountCodes)
            {
                if (airLeg.AccountCodes.Contains(account))
                {
                    airLeg.AccountCodes.Remove(account);
                }
            }
        }

        /// <summary>
        /// Sets the default rate access codes from the preferencing rules.
        /// </summary>
        /// <param name="defaultRateAccessCodes">The default rate access codes</param>
        /// <param name="preferencingRules">The hotel preferencing rules</param>
        private void SetDefaultRateAccessCodes(List<string> defaultRateAccessCodes, HotelPreferencingRuleModel preferencingRules)
        {
            if (defaultRateAccessCodes == null)
            {
                defaultRateAccessCodes = new List<string>();
            }
            // Adds the rule's multi-level rate access codes after any codes already in the list.
            defaultRateAccessCodes.AddRange(preferencingRules.HotelAvailabilitySearch.MultiLevelRateAccessCodes);
        }

        /// <summary>
        /// Sets the default discount numbers from the preferencing rules
        /// </summary>
        /// <param name="defaultDiscountNumbers">The default discount numbers</param>
        /// <param name="preferencingRules">The car preferencing rules</param>
        private void SetDefaultDiscountNumbers(out List<DiscountNumber> defaultDiscountNumbers, CarPreferencingRuleModel preferencingRules)
        {
            // Each "SpecificRateCode" or "AdditionalSpecificRateCode" value is split after its
            // second character into vendor and CD number, so "XY123456" gives vendor "XY" and
            // number "123456"; a value shorter than two characters makes Substring throw.
            defaultDiscountNumbers = preferencingRules.MetadataCollection
                                                        .Where(m => m.FieldName.Equals("SpecificRateCode") || m.FieldName.Equals("AdditionalSpecificRateCode"))
                                                        .Select(m => new
                                                        {
                                                            m,
                                                            vendorCode = m.FieldValue.ToString().Substring(0, 2)
                                                        })
                                                        .Select(a => new
                                                        {
                                                            a.vendorCode,
                                                            discountNumber = a.m.FieldValue.ToString().Substring(2),
                                                        })
                                                        .Select(a => new DiscountNumber
                                                        {
                                                            Vendor = a.vendorCode,
                                                            CdNumber = a.discountNumber
                                                        })
                                                        .ToList();
        }

        /// <summary>
        /// Sets the Account Code Selection.
        /// </summary>
        /// <param name="currentItinerary">Current Itinerary</param>
        private void SetAccountCodeSelection(List<IAirLegModel> currentItinerary)
        {
            // Solution for when Policies are not loaded
            currentItinerary
                .Where(i => !i.AccountCodes.Any(a => a.Equals(i.SelectedAccountCode, StringComparison.InvariantCulture)))
                .ToList()
                .ForEach(i => i.SelectedAccountCode = string.Empty);
        }

        /// <summary>
        /// Creates the rail policy request.
        /// </summary>
        /// <returns>The Policy Request Model</returns>
        private PolicyRequestModel CreateRailPolicyRequest()
        {
            // Only credentials are sent; no itinerary, GDS or client identifiers are included in
            // the rail request.
            return new PolicyRequestModel
            {
                SessionToken = TokenInfo.Instance.SessionToken, //Needed to retrieve credentials.
                SecurityContextToken = TokenInfo.Instance.SecurityContextToken, //Needed to retrieve credentials.
                JsonWebToken = TokenHelper.GetJsonWebToken()
            };
        }

        /// <summary>
        /// Sets the cards population.
        /// </summary>
        /// <param name="railRules">The rail preferencing rules</param>
        /// <returns>A list of card population models</returns>
        private List<ICardPopulationModel> SetCardsPopulation(RailPreferencingRuleModel railRules)
        {
            // Starts empty, so a rule with no populated cards yields an empty list.
            List<ICardPopulationModel> cardPopulation = new List<ICardPopulationModel>();
            foreach (var cardPopulated in railRules.CardsPopulated)
            {
                // Each card model is resolved from the container rather than constructed here, so
                // the concrete type depends on the container's registration.
                ICardPopulationModel populatedCard = PnrAssistContainer.Instance.Resolve<ICardPopulationModel>();
                // Every field of the rule's card is copied one-to-one onto the resolved model.
                populatedCard.VendorCode = cardPopulated.VendorCode;
                populatedCard.CardCodeType = cardPopulated.CardCodeType;
                populatedCard.CardTypeDescription = cardPopulated.CardTypeDescription;
                populatedCard.Code = cardPopulated.Code;
                populatedCard.ReferenceNumber = cardPopulated.ReferenceNumber;
                populatedCard.AllowedPTC = cardPopulated.AllowedPTC;
                populatedCard.PreSelectCard = cardPopulated.PreSelectCard;

                cardPopulation.Add(populatedCard);
            }

            // Cards are returned in the same order as the rule's CardsPopulated list.
            return cardPopulation;
        }
    }
}
