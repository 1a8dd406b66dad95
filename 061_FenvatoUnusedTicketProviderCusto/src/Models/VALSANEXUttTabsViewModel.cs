namespace Fenvato.UnusedTicketProvider.Custom.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Fenvato.UnusedTicketGateway.Models;
    using Fenvato.UnusedTicketGateway.ViewModels;

    /// <summary>
    /// UttTabsViewModel: The corresponding ViewModel of the UnusedTicketTabs.
    /// </summary>
    public class VALSANEXUttTabsViewModel : UttTabsViewModel
    {
        /// <summary>
        /// ValsanexUttResultsCollection: The collection of all ValsanexUttTableViewModels
        /// </summary>
        protected ObservableCollection<ValsanexUttTableViewModel> originalValsanexUttResultsCollection;

        /// <summary>
        /// ValsanexUttResultsCollection: The collection of all ValsanexUttTableViewModels
        /// that could be refreshed
        /// </summary>
        protected ObservableCollection<ValsanexUttTableViewModel> valsanexUttResultsCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="VALSANEXUttTabsViewModel"/> class.
        /// </summary>
        public VALSANEXUttTabsViewModel()
        {
            this.originalValsanexUttResultsCollection = new ObservableCollection<ValsanexUttTableViewModel>();
            this.valsanexUttResultsCollection = new ObservableCollection<ValsanexUttTableViewModel>();
            this.UttSelectedTabItem = -1;
        }

        /// <summary>
        /// Gets or Sets the selected ValsanexUttTableViewModels
        /// which would allow to refresh the list
        /// of the ValsanexUttTableViewModels
        /// </summary> 
        public ObservableCollection<ValsanexUttTableViewModel> UttResultsCollection
        {
            get
            {
                return this.valsanexUttResultsCollection;
            }

            set
            {
                this.valsanexUttResultsCollection = value;
                this.OnPropertyChanged("UttResultsCollection");
            }
        }

        /// <summary>
        /// Gets or Sets the original collection
        /// of the ValsanexUttTableViewModels
        /// </summary>
        public ObservableCollection<ValsanexUttTableViewModel> OriginalUttResultsCollection
        {
            get
            {
                return this.originalValsanexUttResultsCollection;
            }

            set
            {
                this.originalValsanexUttResultsCollection = value;
                this.OnPropertyChanged("OriginalUttResultsCollection");
            }
        }

        /// <summary>
        /// Filters the tickets by carrier.
        /// </summary>
        /// <param name="carriersFilter">The carriers filter.</param>
        public override bool FilterTicketsByCarrier(List<string> carriersFilter)
        {
            // Every tab's request is checked before any is touched, so a single tab with no
            // request leaves all carrier filters unchanged and returns false.
            if (this.valsanexUttResultsCollection.All(x => x.Request != null))
            {
                this.valsanexUttResultsCollection.ToList().ForEach(utt =>
                {
                    // Only the first three carriers in the list are used; an unused slot is sent
                    // as "00", which is also the value the reset puts back.
                    utt.Request.Carrier1 = carriersFilter.Any() ? carriersFilter[0] : "00";
                    utt.Request.Carrier2 = carriersFilter.Count > 1 ? carriersFilter[1] : "00";
                    utt.Request.Carrier3 = carriersFilter.Count > 2 ? carriersFilter[2] : "00";
                });

                // Only the request fields change here; no new retrieval starts until the amount
                // filter or the reset calls UpdateTickets.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the tickets.
        /// </summary>
        private bool UpdateTickets()
        {
            if (this.valsanexUttResultsCollection.All(x => x.Request != null))
            {
                this.valsanexUttResultsCollection.ToList().ForEach(utt =>
                {
                    // Both ticket lists are cleared and the page is set back to "1" before the
                    // call, so the new results replace the old ones rather than being added to
                    // them.
                    utt.OriginalUnusedTicketCollection.Clear();
                    utt.UnusedTicketCollection.Clear();
                    utt.Request.PageNumber = "1";
                    utt.IsRetreivalCompleted = false;

                    utt.Extension.GetUtt(utt.Request, utt);
                    // The handler is removed before it is added, so one completion fires this view
                    // model's event once however many updates have run.
                    utt.Extension.OnUttsRetreivalIsCompleted -= this.Extension_OnUttsRetreivalIsCompleted;
                    utt.Extension.OnUttsRetreivalIsCompleted += this.Extension_OnUttsRetreivalIsCompleted;
                });

                return true;
            }

            return false;
        }

        /// <summary>
        /// Extensions the on utts retreival is completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Extension_OnUttsRetreivalIsCompleted(object sender, EventArgs e)
        {
            // The delegate is copied to a local first, so a listener that unsubscribes between the
            // null check and the call cannot cause a null reference.
            EventHandler handler = this.OnUttsRetreivalIsCompleted;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Filters the tickets by amount.
        /// </summary>
        /// <param name="amountFilter">The amount filter.</param>
        public override bool FilterTicketsByAmount(string amountFilter)
        {
            if (this.valsanexUttResultsCollection.All(x => x.Request != null))
            {
                // The typed amount is switched to the current culture's decimal separator, so in a
                // culture using a comma, "12.50" becomes "12,50".
                char decimalSeparator = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                amountFilter = amountFilter.Replace(',', decimalSeparator).Replace('.', decimalSeparator);

                // An empty amount, after the replacement, means no limit and is sent as "999999",
                // the same value the reset uses.
                if (string.IsNullOrEmpty(amountFilter))
                {
                    amountFilter = "999999";
                }

                this.valsanexUttResultsCollection.ToList().ForEach(utt =>
                {
                    if (utt.Request != null)
                    {
                        utt.Request.Amount = amountFilter;
                    }
                });

                this.UpdateTickets();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets the filter tickets.
        /// </summary>
        public override void ResetFilterTickets()
        {
            if (this.valsanexUttResultsCollection.All(x => x.Request != null))
            {
                this.valsanexUttResultsCollection.ToList().ForEach(utt =>
                {
                    utt.Request.Amount = "999999";
                    utt.Request.Carrier1 = "00";
                    utt.Request.Carrier2 = "00";
                    utt.Request.Carrier3 = "00";
                });

                this.UpdateTickets();
            }
        }

        /// <summary>
        /// Gets the initial tab.
        /// </summary>
        /// <returns>the index of the first tab holding tickets</returns>
        protected override int GetInitialTab()
        {
            foreach (var item in this.OriginalUttResultsCollection)
            {
                if (item.UnusedTicketCollection.Any())
                {
                    // The index is taken from the original collection, so it points to the
                    // original tab order. If no tab has tickets, or the collection is empty, the
                    // first tab (0) is chosen.
                    return this.OriginalUttResultsCollection.ToList().IndexOf(item);
                }
            }
            return 0;
        }
    }
}
