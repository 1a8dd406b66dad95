using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Enterprise.Extensions;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel
{
    /// <summary>
    /// The modifiers dialog of a search leg: copies of the leg's availability and pricing
    /// modifiers are edited, and the search tab gives them to the legs only when the dialog is
    /// confirmed.
    /// </summary>
    public class AirModifiersViewModel : ViewModelBase
    {
        private IAirAvailabilityModifiersModel currentAvailabilityModifiers;
        private IAirPricingModifiersModel currentPricingModifiers;
        private bool applyToAllSegments;

        /// <summary>
        /// The availability modifiers being edited.
        /// </summary>
        public IAirAvailabilityModifiersModel CurrentAvailabilityModifiers
        {
            get { return this.currentAvailabilityModifiers; }
            private set { this.currentAvailabilityModifiers = value; this.OnPropertyChanged("CurrentAvailabilityModifiers"); }
        }

        /// <summary>
        /// The pricing modifiers being edited.
        /// </summary>
        public IAirPricingModifiersModel CurrentPricingModifiers
        {
            get { return this.currentPricingModifiers; }
            private set { this.currentPricingModifiers = value; this.OnPropertyChanged("CurrentPricingModifiers"); }
        }

        /// <summary>
        /// Whether the modifiers go to every leg rather than to the leg's search group.
        /// </summary>
        public bool ApplyToAllSegments
        {
            get { return this.applyToAllSegments; }
            set { this.applyToAllSegments = value; this.OnPropertyChanged("ApplyToAllSegments"); }
        }

        /// <summary>
        /// Shows copies of the modifiers of <paramref name="airLeg"/>, so a cancelled dialog
        /// changes nothing.
        /// </summary>
        public void LoadData(IAirLegModel airLeg)
        {
            this.CurrentAvailabilityModifiers = airLeg.AirAvailabilityModifiers.DeepCopy();
            this.CurrentPricingModifiers = airLeg.AirPricingModifiers.DeepCopy();
            this.ApplyToAllSegments = false;
        }
    }
}
