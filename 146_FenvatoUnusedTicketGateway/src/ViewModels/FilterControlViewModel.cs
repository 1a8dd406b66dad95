namespace Fenvato.UnusedTicketGateway.ViewModels
{
    using System.Collections.Generic;

    using Fenvato.MvvmHelper.ViewModels;

    /// <summary>
    /// The view model behind the unused tickets' filter (plating carriers and amount): each kind of
    /// tab collection filters its tickets its own way and chooses the tab shown first.
    /// </summary>
    public abstract class FilterControlViewModel : SimpleViewModelBase
    {
        /// <summary>
        /// Keeps the tickets of the given plating carriers; an empty list shows them all again.
        /// </summary>
        public abstract bool FilterTicketsByCarrier(List<string> carriersFilter);

        /// <summary>
        /// Keeps the tickets up to the given amount.
        /// </summary>
        public abstract bool FilterTicketsByAmount(string amountFilter);

        /// <summary>
        /// Shows every ticket again.
        /// </summary>
        public abstract void ResetFilterTickets();

        /// <summary>
        /// The index of the tab shown first.
        /// </summary>
        protected abstract int GetInitialTab();
    }
}
