/*
 * Common base for preferencing rules; each rule starts with an empty list of name/value metadata
 * entries.
 */
using System.Collections.Generic;

namespace Fenvato.PolicyGateway.Models.Preferencing
{
    public class BasePreferencingRuleModel
    {
        public BasePreferencingRuleModel()
        {
            MetadataCollection = new List<PreferencingMetadataModel>();
        }

        public List<PreferencingMetadataModel> MetadataCollection { get; set; }
    }
}
