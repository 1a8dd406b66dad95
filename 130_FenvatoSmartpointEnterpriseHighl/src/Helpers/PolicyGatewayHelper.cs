/*
 * Asks the policy gateway for air or car policies and reads preferencing details out of an air
 * response. Each air query builds a one-leg request from origin, destination and travel date. It
 * adds the GDS of the current terminal connection and the business and personal titles of the
 * client file, and calls the gateway anew. Only the first preferencing rule is read, and only when
 * it is an air rule. Out values are filled from that rule, while the returned flag reports whether
 * the response's preferencing status is Enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.PolicyGateway;
using Fenvato.PolicyGateway.Helpers;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Enterprise.Highlighting.Properties;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Helpers
{
	public static class PolicyGatewayHelper
	{
		/// <summary>
		/// Returns false with an empty list when there is no response, no rules, a first rule that
		/// is not an air rule, or no private fare account code. Otherwise the codes are filled even
		/// if the provider status is not Enabled.
		/// </summary>
		public static bool GetPreferredAccountCodes(string origin, string destination, DateTime travelDate, out List<string> accountCodes)
		{
			PolicyResponseModel policyResponse = GetAirPolicyData(origin, destination, travelDate);

			accountCodes = new List<string>();
			if (policyResponse == null
				|| !policyResponse.PreferencingRulesCollection.Any<BasePreferencingRuleModel>()
				|| !(policyResponse.PreferencingRulesCollection.First() is AirPreferencingRuleModel preferencingRule)
				|| preferencingRule.LowCostFareSearch == null
				|| string.IsNullOrEmpty(preferencingRule.LowCostFareSearch.PrivateFareAccountCode))
			{
				return false;
			}

			accountCodes.Add(preferencingRule.LowCostFareSearch.PrivateFareAccountCode);
			// Extra codes come from metadata entries named AdditionalPrivateFareAccountCode and
			// follow the primary code in collection order; for example, a primary code plus two
			// such entries yields three codes.
			if (preferencingRule.MetadataCollection.Any(m => m.FieldName.Equals("AdditionalPrivateFareAccountCode")))
			{
				List<string> additionalAccountCodes = (from m in preferencingRule.MetadataCollection
													   where m.FieldName.Equals("AdditionalPrivateFareAccountCode")
													   select m.FieldValue.ToString()).ToList();
				if (additionalAccountCodes.Any())
				{
					accountCodes.AddRange(additionalAccountCodes);
				}
			}

			// Reached only with at least one code in the list, so false here means codes exist but
			// preferencing is not Enabled.
			return policyResponse.PreferencingStatus.Equals(ProviderStatus.Enabled);
		}

		public static bool GetPreferredTimeWindow(string origin, string destination, DateTime travelDate, out string timeWindow)
		{
			PolicyResponseModel policyResponse = GetAirPolicyData(origin, destination, travelDate);
			timeWindow = string.Empty;

			if (policyResponse == null
				|| !policyResponse.PreferencingRulesCollection.Any<BasePreferencingRuleModel>()
				|| !(policyResponse.PreferencingRulesCollection.First() is AirPreferencingRuleModel preferencingRule)
				|| !preferencingRule.MetadataCollection.Any<PreferencingMetadataModel>(m => m.FieldName.Equals("TimeWindow")))
			{
				return false;
			}

			// Worldspan connections prefix the window with D and every other GDS with DT; the hour
			// count follows the prefix.
			string offsetChar = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds.Equals(Gds.Worldspan) ? "D" : "DT";
			// Only the first TimeWindow entry is read; if its value does not parse as an integer,
			// timeWindow stays empty, yet the method still returns the preferencing status.
			if (int.TryParse(preferencingRule.MetadataCollection.First<PreferencingMetadataModel>(m => m.FieldName.Equals("TimeWindow")).FieldValue.ToString(), out int hours))
			{
				timeWindow = $"{offsetChar}{TimeSpan.FromMinutes(hours).Hours}";
			}

			return policyResponse.PreferencingStatus.Equals(ProviderStatus.Enabled);
		}

		public static bool GetPreferredCabins(string origin, string destination, DateTime travelDate, out List<string> cabinCodes, out List<IMessage> cabinAdvices)
		{
			PolicyResponseModel policyResponse = GetAirPolicyData(origin, destination, travelDate);
			// Stays false, with both lists empty, unless the first rule is an air rule whose low
			// cost search names a known preferred class of service.
			bool result = false;
			cabinCodes = new List<string>();
			cabinAdvices = new List<IMessage>();

			if (policyResponse != null && policyResponse.PreferencingRulesCollection.Any<BasePreferencingRuleModel>())
			{
				if (policyResponse.PreferencingRulesCollection.First() is AirPreferencingRuleModel preferencingRule
				&& preferencingRule.LowCostFareSearch != null
				&& preferencingRule.LowCostFareSearch.PreferredClassOfService != ClassOfService.Unknown)
				{
					// The cabin code comes from the preferred class. Apollo connections pass false
					// as the second argument and every other GDS passes true, with the GDS read
					// from the Smartpoint user control.
					string cabinCode = (UIHelper.Instance.CurrentSmartpointUserControl.CurrentConnectionType.Gds == Gds.Apollo ? PolicyGateway.Helpers.ExtensionMethods.ParseToSimpleCabinCode(preferencingRule.LowCostFareSearch.PreferredClassOfService, false) : PolicyGateway.Helpers.ExtensionMethods.ParseToSimpleCabinCode(preferencingRule.LowCostFareSearch.PreferredClassOfService, true));
					cabinCodes.Add(cabinCode);
					// Additional cabins from AdditionalPreferredClassOfService metadata are
					// appended as stored, after the converted primary code.
					if (preferencingRule.MetadataCollection.Any(m => m.FieldName.Equals("AdditionalPreferredClassOfService")))
					{
						List<string> list = (from m in preferencingRule.MetadataCollection
											 where m.FieldName.Equals("AdditionalPreferredClassOfService")
											 select m.FieldValue.ToString()).ToList();
						if (list.Any())
						{
							cabinCodes.AddRange(list);
						}
					}
					if (preferencingRule.MetadataCollection.Any(m => m.FieldName.StartsWith("PreferredClassOfServiceAdvice-")))
					{
						List<PreferencingMetadataModel> preferredClassOfServiceAdvices = (from m in preferencingRule.MetadataCollection
																						  where m.FieldName.StartsWith("PreferredClassOfServiceAdvice-")
																						  select m).ToList();
						// Each cabin code is matched to the advice entry whose name is the prefix
						// plus that code, so code C looks for PreferredClassOfServiceAdvice-C.
						// Entries with a null or empty value are dropped. Each remaining one
						// becomes an information message in the Agency category with summary-only
						// content, in cabin-code order.
						cabinAdvices = cabinCodes.Select(c => new
						{
							id = c,
							cabinAdviceMetadata = preferredClassOfServiceAdvices.First(p => p.FieldName.Equals("PreferredClassOfServiceAdvice-" + c))
						}).Where(c => c.cabinAdviceMetadata.FieldValue != null && !string.IsNullOrEmpty(c.cabinAdviceMetadata.FieldValue.ToString())).Select(c => new PolicyMessageModel
						{
							Title = Resources.POLICIES_MESSAGE_FROM_AGENT,
							MessageType = MessageTypeEnum.Information,
							ContentType = MessageContentTypeEnum.SummaryMessageOnly,
							SummaryMessage = c.cabinAdviceMetadata.FieldValue.ToString(),
							Category = "Agency"
						}).ToList<IMessage>();
					}

					result = policyResponse.PreferencingStatus.Equals(ProviderStatus.Enabled);
				}
			}

			return result;
		}

		/// <summary>
		/// Car requests carry only the origin and travel date, with no destination and no client
		/// file titles, and the gateway response is returned as is.
		/// </summary>
		public static PolicyResponseModel GetCarPolicyData(string origin, DateTime travelDate)
		{
			RoutingModel initialRouting = new RoutingModel
			{
				OriginCode = origin,
				DepartureDate = travelDate
			};

			PolicyRequestModel policyRequest = new PolicyRequestModel
			{
				GdsCode = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds,
				Itinerary = new List<RoutingModel>
				{
					initialRouting
				},
				BookingDate = DateTime.Now
			};

			return PolicyGateway.PolicyGateway.Instance.GetCarPolicies(policyRequest, Settings.Default.ProviderCode);
		}

		private static PolicyResponseModel GetAirPolicyData(string origin, string destination, DateTime travelDate)
		{
			RoutingModel initialRouting = new RoutingModel
			{
				OriginCode = origin,
				DestinationCode = destination,
				DepartureDate = travelDate
			};
			// Without a client file, both the business and personal identifiers are sent as empty
			// strings.
			var file = Enterprise.Helpers.BookingFileHelper.Instance.GetClientFileFromBookingFile();
			PolicyRequestModel policyRequest = new PolicyRequestModel
			{
				GdsCode = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds,
				Itinerary = new List<RoutingModel>
				{
					initialRouting
				},
				BookingDate = DateTime.Now,
				BARIdentifier = file != null ? file.BusinessTitle : string.Empty,
				PARIdentifier = file != null ? file.PersonalTitle : string.Empty
			};

			// The provider code comes from application settings.
			return PolicyGateway.PolicyGateway.Instance.GetAirPolicies(policyRequest, Settings.Default.ProviderCode);
		}
	}
}
