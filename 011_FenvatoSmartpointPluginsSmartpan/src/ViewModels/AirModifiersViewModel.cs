using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Enterprise.Extensions;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.ViewModels
{
    /// <summary>
    /// The air modifiers dialog of a leg: it edits copies of the leg's pricing and availability
    /// modifiers, which the pricing tab gives to the legs (the leg's search group, or all legs)
    /// when the dialog is confirmed; a cancelled dialog leaves the legs as they were.
    /// </summary>
    public class AirModifiersViewModel : ViewModelBase
    {
        private IAirPricingModifiersModel currentPricingModifiers;
        private IAirAvailabilityModifiersModel currentAvailabilityModifiers;
        private bool applyToAllSegments;

        public AirModifiersViewModel(IAirLegModel airLeg, IAirPricingModifiersModel pricingModifiers, IAirAvailabilityModifiersModel availabilityModifiers)
        {
            this.currentPricingModifiers = pricingModifiers;
            this.currentAvailabilityModifiers = availabilityModifiers;
        }

        /// <summary>
        /// The pricing modifiers being edited (a copy of the leg's).
        /// </summary>
        public IAirPricingModifiersModel CurrentPricingModifiers
        {
            get { return this.currentPricingModifiers; }
            private set { this.currentPricingModifiers = value; this.OnPropertyChanged("CurrentPricingModifiers"); }
        }

        /// <summary>
        /// The availability modifiers being edited (a copy of the leg's).
        /// </summary>
        public IAirAvailabilityModifiersModel CurrentAvailabilityModifiers
        {
            get { return this.currentAvailabilityModifiers; }
            private set { this.currentAvailabilityModifiers = value; this.OnPropertyChanged("CurrentAvailabilityModifiers"); }
        }

        /// <summary>
        /// Whether the modifiers go to every leg rather than to the leg's search group only.
        /// </summary>
        public bool ApplyToAllSegments
        {
            get { return this.applyToAllSegments; }
            set { this.applyToAllSegments = value; this.OnPropertyChanged("ApplyToAllSegments"); }
        }

        /// <summary>
        /// Shows the modifiers of <paramref name="airLeg"/>: copies of them are edited, so that a
        /// cancelled dialog changes nothing.
        /// </summary>
        public void LoadData(IAirLegModel airLeg, AirModifiersDisplayMode mode, bool applyToAllSegments)
        {
            this.CurrentPricingModifiers = airLeg.AirPricingModifiers.DeepCopy();
            this.CurrentAvailabilityModifiers = airLeg.AirAvailabilityModifiers.DeepCopy();
            this.ApplyToAllSegments = applyToAllSegments;
        }
    }
}
