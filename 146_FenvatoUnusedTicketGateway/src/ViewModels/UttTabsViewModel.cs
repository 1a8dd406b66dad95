/*
 * Drives a tab control of unused ticket tables, one UttTableViewModel per tab, and applies carrier
 * filters to them. Each table keeps an original ticket collection, and filtering or resetting
 * replaces the shown UnusedTicketCollection with a deep copy of that original, so filters never
 * change the originals. The selected tab is resolved lazily: -1 means unset, and the first read
 * picks the first original table that holds any tickets. A command lets the view select a
 * RadTabItem directly.
 */
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.UnusedTicketGateway.Helpers;
using Fenvato.UnusedTicketGateway.Models;
using Microsoft.Practices.EnterpriseLibrary.Common.Utility;
using System;
using System.Linq;

namespace Fenvato.UnusedTicketGateway.ViewModels
{
    public class UttTabsViewModel : FilterControlViewModel
    {
        private RelayCommand changeSelectedTabCommand;

        /// <summary>
        /// The original collection is used only to choose the initial tab; the filters walk
        /// uttResultsCollection.
        /// </summary>
        protected ObservableCollection<UttTableViewModel> originalUttResultsCollection;
        protected ObservableCollection<UttTableViewModel> uttResultsCollection;

        public EventHandler OnUttsRetreivalIsCompleted;

        private int uttSelectedTabItem;

        public UttTabsViewModel()
        {
            originalUttResultsCollection = new ObservableCollection<UttTableViewModel>();
            uttResultsCollection = new ObservableCollection<UttTableViewModel>();
            // -1 marks the tab as unresolved so that the first read of UttSelectedTabItem computes
            // it.
            this.UttSelectedTabItem = -1;
        }

        public UttTabsViewModel(ObservableCollection<UttTableViewModel> uttCollection, ObservableCollection<UttTableViewModel> originalUttCollection, int selectedTabitem)
        {
            originalUttResultsCollection = originalUttCollection;
            uttResultsCollection = uttCollection;
            this.UttSelectedTabItem = -1;
        }

        public RelayCommand ChangeSelectedTabCommand
        {
            get
            {
                return changeSelectedTabCommand ?? (changeSelectedTabCommand = new RelayCommand(ChangeSelectedTab));
            }
        }

        public ObservableCollection<UttTableViewModel> OriginalUttResultsCollection
        {
            get { return originalUttResultsCollection; }
            set
            {
                originalUttResultsCollection = value;
                this.OnPropertyChanged("OriginalUttResultsCollection");
            }
        }

        public ObservableCollection<UttTableViewModel> UttResultsCollection
        {
            get { return uttResultsCollection; }
            set
            {
                uttResultsCollection = value;
                this.OnPropertyChanged("UttResultsCollection");
            }
        }

        public int UttSelectedTabItem
        {
            get
            {
                // The sentinel is replaced on first read: if tabs 0 and 1 have no tickets and tab
                // 2 has some, the first read returns 2 and later reads return the stored 2.
                if (uttSelectedTabItem == -1)
                {
                    this.uttSelectedTabItem = this.GetInitialTab();
                }
                return uttSelectedTabItem;
            }
            set
            {
                uttSelectedTabItem = value;
                this.OnPropertyChanged("UttSelectedTabItem");
            }
        }

        public override bool FilterTicketsByCarrier(System.Collections.Generic.List<string> carriersFilter)
        {
            if (carriersFilter != null && carriersFilter.Count > 0)
            {
                uttResultsCollection.ForEach(utt =>
                {
                    // Each filter starts from a fresh copy of the table's originals, so filters do
                    // not stack; filtering by one carrier and then another shows only the second
                    // carrier's tickets.
                    ObservableCollection<BaseUnusedTicketModel> filteredUnusedTicket = utt.OriginalUnusedTicketCollection.DeepCopy<ObservableCollection<BaseUnusedTicketModel>>();
                    if (filteredUnusedTicket == null)
                    {
                        return;
                    }

                    // A ticket is kept when any of its segments has a carrier in the list, matched
                    // exactly and case-sensitively; with filter [XX], a ticket with segments XX
                    // and YY stays, while one with only YY is dropped.
                    var filtered = filteredUnusedTicket.Where(un => un.Segments.Any(s => !string.IsNullOrEmpty(s.Carrier) && carriersFilter.Contains(s.Carrier)));

                    utt.UnusedTicketCollection = new ObservableCollection<BaseUnusedTicketModel>(filtered);
                });
            }
            else
            {
                // A null or empty filter restores every table to its full original tickets.
                this.ResetFilterTickets();
            }

            return true;
        }

        public override bool FilterTicketsByAmount(string amountFilter)
        {
            return true;
        }

        public override void ResetFilterTickets()
        {
            foreach (UttTableViewModel utt in this.uttResultsCollection)
            {
                // Assigns a copy rather than the original itself, so later edits to the shown
                // collection cannot alter the originals.
                utt.UnusedTicketCollection = utt.OriginalUnusedTicketCollection.DeepCopy<ObservableCollection<BaseUnusedTicketModel>>();
            }
        }

        /// <summary>
        /// Gets the first Utt tab with Unused Tickets to show.
        /// </summary>
        /// <returns>Selected Tab.</returns>
        protected override int GetInitialTab()
        {
            foreach (UttTableViewModel originalResultUttTicket in this.OriginalUttResultsCollection)
            {
                // The check reads each table's shown UnusedTicketCollection, not its original
                // tickets.
                if (originalResultUttTicket != null && originalResultUttTicket.UnusedTicketCollection.Any())
                {
                    // Returns the position of the first table with tickets; 0 is returned when no
                    // table has any, including when there are no tabs.
                    return this.OriginalUttResultsCollection.ToList().IndexOf(originalResultUttTicket);
                }
            }

            return 0;
        }

        /// <summary>
        /// Selects the received TabItem.
        /// </summary>
        /// <param name="obj">RadTabItem</param>
        private void ChangeSelectedTab(object obj)
        {
            // Anything that is not a RadTabItem is ignored.
            if (obj != null)
            {
                var tabItem = obj as RadTabItem;
                if (tabItem != null)
                {
                    tabItem.IsSelected = true;
                }
            }
        }
    }
}
