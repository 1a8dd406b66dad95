namespace Fenvato.Smartpoint.Plugins.AirAvailability.Module.Highlighting.ViewModels
{
    using System.Collections.Generic;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.PolicyGateway.Models.Highlighting;

    /// <summary>
    /// A line of the availability screen with the policy risks the highlighting found for it.
    /// </summary>
    public class AvailabilityLineViewModel : SimpleViewModelBase
    {
        public AvailabilityLineViewModel()
        {
            this.CurrentRisksRelated = new List<HighlightingWarningRuleModel>();
        }

        /// <summary>
        /// Gets the risks found for the line.
        /// </summary>
        public List<HighlightingWarningRuleModel> CurrentRisksRelated { get; private set; }
    }
}
