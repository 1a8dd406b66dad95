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
        private IAirLegModel currentAirLeg;
        private IAirPricingModifiersModel currentPricingModifiers;
        private IAirAvailabilityModifiersModel currentAvailabilityModifiers;
        private AirModifiersDisplayMode displayMode;
        private bool applyToAllSegments;

        public AirModifiersViewModel(IAirLegModel airLeg, IAirPricingModifiersModel pricingModifiers, IAirAvailabilityModifiersModel availabilityModifiers)
        {
            this.currentAirLeg = airLeg;
            this.currentPricingModifiers = pricingModifiers;
            this.currentAvailabilityModifiers = availabilityModifiers;
        }

        /// <summary>
        /// The leg whose modifiers are edited.
        /// </summary>
        public IAirLegModel CurrentAirLeg
        {
            get { return this.currentAirLeg; }
            private set { this.currentAirLeg = value; this.OnPropertyChanged("CurrentAirLeg"); }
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
        /// Which modifiers the dialog shows (availability, shopping or pricing).
        /// </summary>
        public AirModifiersDisplayMode DisplayMode
        {
            get { return this.displayMode; }
            private set { this.displayMode = value; this.OnPropertyChanged("DisplayMode"); }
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
        /// Shows the modifiers of <paramref name="airLeg"/> in the given mode: copies of them are
        /// edited, so that a cancelled dialog changes nothing.
        /// </summary>
        public void LoadData(IAirLegModel airLeg, AirModifiersDisplayMode mode, bool applyToAllSegments)
        {
            this.CurrentAirLeg = airLeg;
            this.CurrentPricingModifiers = airLeg.AirPricingModifiers.DeepCopy();
            this.CurrentAvailabilityModifiers = airLeg.AirAvailabilityModifiers.DeepCopy();
            this.DisplayMode = mode;
            this.ApplyToAllSegments = applyToAllSegments;
        }
    }
}
