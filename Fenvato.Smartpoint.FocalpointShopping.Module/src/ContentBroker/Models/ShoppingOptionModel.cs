namespace Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Models
{
    using System.Collections.Generic;
    using Fenvato.PolicyGateway.Models.Highlighting;

    /// <summary>
    /// The content broker's state of one shopping option: whether the agent chose it for selling,
    /// and the policy risks found for it.
    /// </summary>
    public class ShoppingOptionModel
    {
        public ShoppingOptionModel()
        {
            this.Risks = new Dictionary<string, List<HighlightingWarningRuleModel>>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the agent chose the option for selling; the
        /// sell clears it once the option's risks are handled.
        /// </summary>
        public bool IsShoppingOptionSelected { get; set; }

        /// <summary>
        /// Gets the risks of the option, grouped by what they were found for.
        /// </summary>
        public Dictionary<string, List<HighlightingWarningRuleModel>> Risks { get; private set; }
    }
}
