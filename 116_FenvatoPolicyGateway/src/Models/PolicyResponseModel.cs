/*
 * Result a provider returns: statuses, preferencing and highlighting rules held as base types,
 * messages, an error text and timing.
 */
using System.Collections.Generic;
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;

namespace Fenvato.PolicyGateway.Models
{
    public class PolicyResponseModel
    {
        /// <summary>
        /// Every collection, ErrorMessage and Statistics start non-null, so the gateway can set
        /// ResponseTime without checks. Both statuses start as Enabled, the enum's zero value,
        /// unless they are set.
        /// </summary>
        public PolicyResponseModel()
        {
            HighlightingRulesCollection = new List<BaseHighlightingRuleModel>();
            PreferencingRulesCollection = new List<BasePreferencingRuleModel>();
            MessagesCollection = new List<IMessage>();
            ErrorMessage = string.Empty;
            Statistics = new BaseStatisticsModel();
        }

        public ProviderStatus PreferencingStatus { get; set; }
        public ProviderStatus HighlightingStatus { get; set; }
        public List<BasePreferencingRuleModel> PreferencingRulesCollection { get; set; }
        public List<BaseHighlightingRuleModel> HighlightingRulesCollection { get; set; }
        public List<IMessage> MessagesCollection { get; set; }
        public string ErrorMessage { get; set; }
        public BaseStatisticsModel Statistics { get; set; }
    }
}
