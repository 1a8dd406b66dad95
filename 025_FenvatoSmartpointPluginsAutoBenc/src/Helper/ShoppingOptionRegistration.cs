using System;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    /// <summary>
    /// A shopping option line shown in a terminal, kept under the key of the itinerary it was
    /// searched for (<see cref="ShoppingOptionKeyCalculator"/>), so a later benchmarking of that
    /// itinerary can reprice its options; it goes stale once the terminal sends another entry.
    /// </summary>
    public class ShoppingOptionRegistration
    {
        /// <summary>Raised by <see cref="Invalidate"/>.</summary>
        public event EventHandler RegistrationInvalidated;

        /// <summary>Gets or sets the key of the searched itinerary.</summary>
        public int Key { get; set; }

        /// <summary>Gets or sets the option line.</summary>
        public ShoppingOptionViewModelBase ViewModel { get; set; }

        /// <summary>Gets or sets the terminal that shows the line.</summary>
        public TEControl ParentControl { get; set; }

        /// <summary>Tells the holders of the registration that the line went stale.</summary>
        public void Invalidate()
        {
            RegistrationInvalidated?.Invoke(this, EventArgs.Empty);
        }
    }
}
