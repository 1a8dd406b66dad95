using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml;
using Fenvato.PolicyGateway;
using Fenvato.PolicyGateway.Interfaces;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.PolicyGateway.Models.Preferencing;

namespace Fenvato.PolicyProvider.Demo
{
    /// <summary>
    /// MEF discovers this class as an IPolicyProvider, and the gateway can select it by the "DEMO"
    /// provider code in its export metadata.
    /// </summary>
    [Export(typeof(IPolicyProvider))]
    [ExportMetadata("ProviderCode", "DEMO")]
    public class PolicyExtension : IPolicyProvider
    {
        /// <summary>
        /// Handle Policies for Air
        /// </summary>
        /// <param name="policyRequest">Contains: List of TravelComponents in PNR, Advance search parameters</param>
        /// <returns>PolicyResponseModel: contains highlighting air policies and preferencing air policies.</returns>
        public PolicyResponseModel RetrieveAirPolicies(PolicyRequestModel policyRequest)
        {
            // A null request still gets a response object, but both rule collections stay unset.
            PolicyResponseModel policyResponse = new PolicyResponseModel();
            if (policyRequest != null)
            {
                //Get MockUp Highlighting Policies  and  add those calls to the HighlightingRulesCollection
                policyResponse.HighlightingRulesCollection = GetAirMockUpHighlightingRules(policyRequest);

                //Get MockUp Preferencing Policies  and  add those calls to the PreferencingRulesCollection
                policyResponse.PreferencingRulesCollection = GetAirMockUpPreferencingRules(policyRequest);
            }

            //return policies
            return policyResponse;
        }

        /// <summary>
        /// Handle Policies for Cars
        /// </summary>
        /// <param name="policyRequest">Contains: List of TravelComponents in PNR, Advance search parameters</param>
        /// <returns>PolicyResponseModel: contains highlighting car policies and preferencing car policies.</returns>
        public PolicyResponseModel RetrieveCarPolicies(PolicyRequestModel policyRequest)
        {
            // This follows the same pattern as the air path: a null request returns a response
            // with no rule collections.
            PolicyResponseModel policyResponse = new PolicyResponseModel();
            if (policyRequest != null)
            {
                //Get MockUp Highlighting Policies  and  add those calls to the HighlightingRulesCollection
                policyResponse.HighlightingRulesCollection = GetCarMockUpHighlightingRules(policyRequest);

                //Get MockUp Preferencing Policies  and  add those calls to the PreferencingRulesCollection
                policyResponse.PreferencingRulesCollection = GetCarMockUpPreferencingRules(policyRequest);
            }

            //return policies
            return policyResponse;
        }
        /// <summary>
        /// Handle Policies for Hotels
        /// </summary>
        /// <param name="policyRequest">Contains: List of TravelComponents in PNR, Advance search parameters</param>
        /// <returns>PolicyResponseModel: contains highlighting hotel policies and preferencing hotel policies.</returns>
        public PolicyResponseModel RetrieveHotelPolicies(PolicyRequestModel policyRequest)
        {
            // This follows the same pattern as the air path: a null request returns a response
            // with no rule collections.
            PolicyResponseModel policyResponse = new PolicyResponseModel();
            if (policyRequest != null)
            {
                //Get MockUp Highlighting Policies  and  add those calls to the HighlightingRulesCollection
                policyResponse.HighlightingRulesCollection = GetHotelMockUpHighlightingRules(policyRequest);

                //Get MockUp Preferencing Policies  and  add those calls to the PreferencingRulesCollection
                policyResponse.PreferencingRulesCollection = GetHotelMockUpPreferencingRules(policyRequest);
            }

            //return policies
            return policyResponse;
        }

        /// <summary>
        /// Handle Policies for Rail
        /// </summary>
        /// <param name="policyRequest">Contains: List of TravelComponents in PNR, Advance search parameters</param>
        /// <returns>PolicyResponseModel: no rail policies, with highlighting and preferencing marked as completed.</returns>
        public PolicyResponseModel RetrieveRailPolicies(PolicyRequestModel policyRequest)
        {
            // Both statuses are set to Completed so the gateway does not wait for rail rules that
            // never come, and both collections stay unset.
            PolicyResponseModel responseObj = new PolicyResponseModel { PreferencingStatus = ProviderStatus.Completed, HighlightingStatus = ProviderStatus.Completed };

            return responseObj;
        }
        /// <summary>
        /// This method will create preferencing rules out of the boilerplate XML from the PolicySettings.xml
        /// </summary>
        /// <param name="policyRequest">PolicyRequestModel data sent from the UAPI which includes reference to airs, Low Cost fare params, Client and Traveler Id, PCC, and ihtinerary.</param>
        /// <returns>List of BasePreferencingRuleModel rules that the UAPI will use whilst executing a search</returns>
        private List<BasePreferencingRuleModel> GetAirMockUpPreferencingRules(PolicyRequestModel policyRequest)
        {
            // This stays null, not empty, when the itinerary is missing or has no entries, so
            // callers must handle null.
            List<BasePreferencingRuleModel> preferencingRules = null;
            //Only get policies if we have an itinerary
            if (policyRequest.Itinerary != null && policyRequest.Itinerary.Count > 0)
            {
                //get policies from external source
                preferencingRules = GetAirMockUpPreferencingPolicies();
            }

            return preferencingRules;
        }

        /// <summary>
        /// This method will get the Highlighting policies out of the boilerplate XML data as
        /// specified in the PolicySettings.xml.
        /// </summary>
        /// <param name="policyRequest">PolicyRequestModel data sent from the UAPI which includes reference to airs, Low Cost fare params, Client and Traveler Id, PCC, and ihtinerary.</param>
        /// <returns>List of BaseHighlightingRuleModel data that the UAPI will use whilst highlighting airs on the response, based on the currect policy request data</returns>
        private List<BaseHighlightingRuleModel> GetAirMockUpHighlightingRules(PolicyRequestModel policyRequest)
        {
            // This stays null, not empty, when the itinerary is missing or has no entries, so
            // callers must handle null.
            List<BaseHighlightingRuleModel> highlightingRules = null;
            //Only get policies if we have an itinerary
            if (policyRequest.Itinerary != null && policyRequest.Itinerary.Count > 0)
            {
                //get policies from external source
                highlightingRules = this.GetAirMockUpPolicies();
            }

            return highlightingRules;
        }

        /// <summary>
        /// This method will get the Highlighting policies out of the boilerplate XML data as
        /// specified in the PolicySettings.xml.
        /// </summary>
        /// <param name="policyRequest">PolicyRequestModel data sent from the UAPI which includes reference to hotels, Low Cost fare params, Client and Traveler Id, PCC, and ihtinerary.</param>
        /// <returns>List of BaseHighlightingRuleModel data that the UAPI will use whilst highlighting hotels on the response, based on the currect policy request data</returns>
        private List<BaseHighlightingRuleModel> GetHotelMockUpHighlightingRules(PolicyRequestModel policyRequest)
        {
            // This stays null when there is no itinerary, matching the air and car paths.
            List<BaseHighlightingRuleModel> highlightingRules = null;
            //Only get policies if we have an itinerary
            if (policyRequest.Itinerary != null && policyRequest.Itinerary.Count > 0)
            {
                //get policies from external source
                highlightingRules = this.GetHotelMockUpPolicies();
            }

            return highlightingRules;
        }

        /// <summary>
        /// This method will create preferencing rules out of the boilerplate XML from the PolicySettings.xml
        /// </summary>
        /// <param name="policyRequest">PolicyRequestModel data sent from the UAPI which includes reference to hotels, Low Cost fare params, Client and Traveler Id, PCC, and ihtinerary.</param>
        /// <returns>List of BasePreferencingRuleModel rules that the UAPI will use whilst executing a search</returns>
        private List<BasePreferencingRuleModel> GetHotelMockUpPreferencingRules(PolicyRequestModel policyRequest)
        {
            // This stays null when there is no itinerary, matching the air and car paths.
            List<BasePreferencingRuleModel> preferencingRules = null;
            //Only get policies if we have an itinerary
            if (policyRequest.Itinerary != null && policyRequest.Itinerary.Count > 0)
            {
                //get policies from external source
                preferencingRules = GetHotelMockUpPreferencingPolicies();
            }

            return preferencingRules;
        }

        /// <summary>
        /// This method will create preferencing rules out of the boilerplate XML from the PolicySettings.xml
        /// </summary>
        /// <param name="policyRequest">PolicyRequestModel data sent from the UAPI which includes reference to cars, Low Cost fare params, Client and Traveler Id, PCC, and ihtinerary.</param>
        /// <returns>List of BasePreferencingRuleModel rules that the UAPI will use whilst executing a search</returns>
        private List<BasePreferencingRuleModel> GetCarMockUpPreferencingRules(PolicyRequestModel policyRequest)
        {
            // This stays null when there is no itinerary, matching the air and hotel paths.
            List<BasePreferencingRuleModel> preferencingRules = null;
            //Only get policies if we have an itinerary
            if (policyRequest.Itinerary != null && policyRequest.Itinerary.Count > 0)
            {
                //get policies from external source
                preferencingRules = GetCarMockUpPreferencingPolicies();
            }

            return preferencingRules;
        }

        /// <summary>
        /// This method will get the Highlighting policies out of the boilerplate XML data as
        /// specified in the PolicySettings.xml.
        /// </summary>
        /// <param name="policyRequest">PolicyRequestModel data sent from the UAPI which includes reference to cars, Low Cost fare params, Client and Traveler Id, PCC, and ihtinerary.</param>
        /// <returns>List of BaseHighlightingRuleModel data that the UAPI will use whilst highlighting cars on the response, based on the currect policy request data</returns>
        private List<BaseHighlightingRuleModel> GetCarMockUpHighlightingRules(PolicyRequestModel policyRequest)
        {
            // This stays null when there is no itinerary, matching the air and hotel paths.
            List<BaseHighlightingRuleModel> highlightingRules = null;
            //Only get policies if we have an itinerary
            if (policyRequest.Itinerary != null && policyRequest.Itinerary.Count > 0)
            {
                //get policies from external source
                highlightingRules = this.GetCarMockUpPolicies();
            }

            return highlightingRules;
        }

        private List<BasePreferencingRuleModel> GetAirMockUpPreferencingPolicies()
        {
            // The section name must match a child element of the PolicySettings root exactly,
            // because the XPath lookup is case-sensitive.
            return this.GetMockUpPreferencingPolicies("AirlinePolicies");
        }

        private List<BasePreferencingRuleModel> GetHotelMockUpPreferencingPolicies()
        {
            return this.GetMockUpPreferencingPolicies("HotelPolicies");
        }

        private List<BasePreferencingRuleModel> GetCarMockUpPreferencingPolicies()
        {
            return this.GetMockUpPreferencingPolicies("CarPolicies");
        }


        private List<BaseHighlightingRuleModel> GetAirMockUpPolicies()
        {
            // The air, hotel and car highlighting readers differ only in the section name passed
            // to the shared reader.
            return this.GetMockUpPolicies("AirlinePolicies");
        }

        private List<BaseHighlightingRuleModel> GetHotelMockUpPolicies()
        {
            return this.GetMockUpPolicies("HotelPolicies");
        }

        private List<BaseHighlightingRuleModel> GetCarMockUpPolicies()
        {
            return this.GetMockUpPolicies("CarPolicies");
        }

       
        /// <summary>
        /// Method used to query the PolicySettings XML, boilerplate XML data, and return the list of Preferencing policies as specified in the BasePreferencingRuleModel of the PolicyGateway.
        /// </summary>
        /// <param name="policiesType">Policies node to search for within the PolicySettings XML document</param>
        /// <returns>List of BasePreferencingRuleModel collection of preferencing rules</returns>
        private List<BasePreferencingRuleModel> GetMockUpPreferencingPolicies(string policiesType)
        {
            // An empty list is returned when the section is absent. A missing or malformed file
            // throws instead.
            List<BasePreferencingRuleModel> airPreferencingPolicies = new List<BasePreferencingRuleModel>();

            // With a null resolver, loading never fetches external DTDs or entities referenced by
            // the file.
            XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
            // This relative path resolves against the process working directory, not the assembly
            // folder. The file is read again on every call.
            xmlDoc.Load(@"PolicyProviders\PolicySettings\PolicySettings.xml");

            // This selects only the first matching section under the root PolicySettings element.
            XmlNode policies = xmlDoc.SelectSingleNode(string.Format(@"PolicySettings/{0}", policiesType));
            if (policies != null)
            {
                // Preferencing rules do not depend on the section's content. A single fixed rule
                // is added whenever the section exists.
                this.parsePreferencingPolicies(policies, ref airPreferencingPolicies);
            }

            return airPreferencingPolicies;
        }

        /// <summary>
        /// Method used to query the PolicySettings XML, boilerplate XML data,
        /// and return the list of Highlighting policies as specified in the BaseHighlightingRuleModel of the PolicyGateway.
        /// </summary>
        /// <param name="policiesType">Policies node to search for within the PolicySettings XML document</param>
        /// <returns>List of BaseHighlightingRuleModel collection of highlighting policies</returns>
        private List<BaseHighlightingRuleModel> GetMockUpPolicies(string policiesType)
        {
            // An empty list is returned when the section is absent. A missing or malformed file
            // throws instead.
            List<BaseHighlightingRuleModel> airPolicies = new List<BaseHighlightingRuleModel>();

            // With a null resolver, loading never fetches external DTDs or entities referenced by
            // the file.
            XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
            xmlDoc.Load(@"PolicyProviders\PolicySettings\PolicySettings.xml");

            // This selects only the first matching section under the root PolicySettings element.
            XmlNode policies = xmlDoc.SelectSingleNode(string.Format(@"PolicySettings/{0}", policiesType));
            if (policies != null)
            {
                this.parsePolicies(policies, ref airPolicies);
            }

            return airPolicies;
        }

        /// <summary>
        /// Adds a sample air preferencing rule with a dummy metadata field and a private fare account code.
        /// The content of the XML node is not read.
        /// </summary>
        /// <param name="airLinePolicies">XML Node that contains policies for car, air or rail.</param>
        /// <param name="airPreferencingPolicies">Reference to the list of policies that the rule is added to.</param>
        private void parsePreferencingPolicies(XmlNode airLinePolicies, ref List<BasePreferencingRuleModel> airPreferencingPolicies)
        {
            // Each call builds new metadata and search objects, so returned rules never share
            // instances between requests.
            List<PreferencingMetadataModel> airMetadata = new List<PreferencingMetadataModel>();
            PreferencingMetadataModel airMetadataEntity = new PreferencingMetadataModel();

            //Add Air fields data
            airMetadataEntity = new PreferencingMetadataModel { FieldName = "DUMMY_FIELD", FieldValue = true };
            airMetadata.Add(airMetadataEntity);

            // The account code set here is what the rule carries into the low cost fare search.
            Fenvato.TravelData.Search.LowCostFareSearch lcfSearchArgs = new Fenvato.TravelData.Search.LowCostFareSearch();
            lcfSearchArgs.PrivateFareAccountCode = "DEMO001";

            //Add air preferencing rule
            airPreferencingPolicies.Add(new AirPreferencingRuleModel { MetadataCollection = airMetadata, LowCostFareSearch = lcfSearchArgs });
        }

        /// <summary>
        /// Parses highlighting policies from the parent XML node provided - in this case, air policies.
        /// In case of a rail or car boilerplate XML, pass the appropriate parent node to this method, instead.
        /// </summary>
        /// <param name="airLinePolicies">XML Node that contains policies for air, car or rail.</param>
        /// <param name="airPolicies">Reference to the list of policies to be filled with the extracted XML data.</param>
        private void parsePolicies(XmlNode airLinePolicies, ref List<BaseHighlightingRuleModel> airPolicies)
        {
            // This allocation matters only when a caller passes null. The shared reader always
            // passes a new list.
            if (airPolicies == null)
            {
                airPolicies = new List<BaseHighlightingRuleModel>();
            }
            string vendorCode;
            string warningMessage;
            bool isRisk;
            bool isBanned;

            // Every child must be an element carrying attributes. Children are processed in
            // document order, and that order is kept in the output list.
            foreach (XmlNode mockUpPolicy in airLinePolicies.ChildNodes)
            {
                // A missing code gives an empty vendor code, and the rules are still added.
                vendorCode = mockUpPolicy.Attributes["code"] != null ? mockUpPolicy.Attributes["code"].InnerText : string.Empty;
                // The isRisk and isBanned attributes accept "true" or "false" in any letter case.
                // Any other text throws a FormatException.
                isRisk = mockUpPolicy.Attributes["isRisk"] != null ? Convert.ToBoolean(mockUpPolicy.Attributes["isRisk"].InnerText) : false;
                isBanned = mockUpPolicy.Attributes["isBanned"] != null ? Convert.ToBoolean(mockUpPolicy.Attributes["isBanned"].InnerText) : false;
                warningMessage = mockUpPolicy.Attributes["warningMessage"] != null ? mockUpPolicy.Attributes["warningMessage"].InnerText : string.Empty;

                // A vendor gets either warning rules or ranking rules, never both. Banned or risky
                // vendors skip the Agency, Client and Traveller ranks.
                if (isBanned == false && isRisk == false)
                {
                    // Only the first Agency, Client and Traveller child is read for each vendor.
                    // Any of them may be absent.
                    XmlNode agencyNode = mockUpPolicy.SelectSingleNode("Agency");
                    XmlNode clientNode = mockUpPolicy.SelectSingleNode("Client");
                    XmlNode travellerNode = mockUpPolicy.SelectSingleNode("Traveller");

                    //Agency node
                    this.GetVendorPolicies(agencyNode, "Agency", vendorCode, ref airPolicies);

                    //Client Policies
                    this.GetVendorPolicies(clientNode, "Client", vendorCode, ref airPolicies);

                    //Traveller Policies
                    this.GetVendorPolicies(travellerNode, "Traveller", vendorCode, ref airPolicies);
                }
                else
                {
                    // When a vendor is marked both banned and risky, the Prohibited status takes
                    // precedence.
                    airPolicies.Add(new HighlightingWarningRuleModel
                    {
                        WarningType = WarningType.Neutral,
                        Status = isBanned ? WarningStatus.Prohibited : WarningStatus.Risk,
                        VendorCode = vendorCode,
                        Message = warningMessage,
                        AssociatedAirports = new List<string>()
                    });
                }
            }
        }

        /// <summary>
        /// Extracts XmlNode data and adds it to the list of airPolicies pass by reference.
        /// </summary>
        /// <param name="currentNode">The node that contains the data to be extracted.</param>
        /// <param name="level">An indication of wether the policies correspond to the Agency, Client or Traveller.</param>
        /// <param name="vendorCode">A code that identifies the data being retrieved as an airline. A 2-letter IATA-standardized airline code is expected.</param>
        /// <param name="airPolicies">Reference of the list of airPolicies that need to be filled with the information in the XmlNode.</param>
        private void GetVendorPolicies(XmlNode currentNode, string level, string vendorCode, ref List<BaseHighlightingRuleModel> airPolicies)
        {
            // An absent level node adds no rule, so one vendor yields between zero and three
            // ranking rules.
            if (currentNode != null)
            {
                // A missing isPreferred attribute gives Neutral. For example, "true" gives
                // Preferred and "false" gives NonPreferred.
                RankingStatus rankingStatus = (currentNode.Attributes["isPreferred"] != null) ?
                                              ((Convert.ToBoolean(currentNode.Attributes["isPreferred"].Value)) ? RankingStatus.Preferred : RankingStatus.NonPreferred) :
                                              RankingStatus.Neutral;

                if (airPolicies == null)
                {
                    airPolicies = new List<BaseHighlightingRuleModel>();
                }
                // The rank attribute is required whenever the level node exists. If it is missing
                // this throws, and if it is not an integer it throws a FormatException.
                airPolicies.Add(new HighlightingRankingRuleModel
                {
                    Level = level,
                    Rank = Convert.ToInt32(currentNode.Attributes["rank"].Value),
                    Status = rankingStatus,
                    VendorCode = vendorCode
                });
            }
        }
    }
}
