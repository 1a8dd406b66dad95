/*
 * Holds one passenger's ancillary data for the editing grid: optional services, a filtered view of
 * them, per-segment column headers whose Cost holds column totals, and frequent flyer details
 * shown in a popup. Callers fill the collection returned by OptionalServices, then call
 * Initialize. Initialize reorders that list, copies the segment headers and subscribes to every
 * segment column's recalculation event. FilterOptionalServices rebuilds the filtered view and
 * recomputes every header total. OnRecalculateColumnTotal updates a single column and forwards the
 * new cost through the passenger's own event. SetSpecialServiceRequests attaches matching requests
 * to each segment column.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using Fenvato.Common.Controls.AncillaryServices.ViewModels;
    using Fenvato.Common.Controls.AncillaryServices.Views;

    public class Passenger : DataModelBase
    {
        #region Fields

        /// <summary>
        /// Created once and then only cleared and refilled, so bindings to FilteredOptionalServices
        /// keep seeing the same instance.
        /// </summary>
        private readonly ObservableCollection<OptionalService> _filteredOptionalServices;
        private readonly ObservableCollection<FrequentFlyerDetails> _frequentFlyerDetails;
        private RelayCommand _frequentFlyerCommand;
        private bool _isAncillaryNoteDirty;
        private bool _isFrequentFlyerOpen;
        private ObservableCollection<OptionalService> _optionalServices;
        private FrequentFlyerDetailsView _popUp;
        private RelayCommand _popupClosedCommand;
        private ObservableCollection<object> _segmentColumnHeaders;

        #endregion

        public Passenger(object key = null)
        {
            Key = key;
            this._isAncillaryNoteDirty = false;
            this._frequentFlyerDetails = new ObservableCollection<FrequentFlyerDetails>();
            this._filteredOptionalServices = new ObservableCollection<OptionalService>();
        }

        #region Events

        /// <summary>
        /// Re-raised by OnRecalculateColumnTotal with this passenger as sender, after the matching
        /// header's Cost has been updated.
        /// </summary>
        public event EventHandler<RecalculateColumnTotalEventArgs> RecalculateColumnTotal;

        #endregion

        #region Properties

        public ObservableCollection<OptionalService> FilteredOptionalServices
        {
            get
            {
                return this._filteredOptionalServices;
            }
        }

        public RelayCommand FrequentFlyerCommand
        {
            get
            {
                // Built on first use. CanExecute follows IsFrequentFlyer, which raises no change
                // notification, so the enabled state is refreshed only when WPF requeries
                // commands.
                return this._frequentFlyerCommand ?? (this._frequentFlyerCommand = new RelayCommand(this.ExecuteFrequentFlyerCommand, this.CanExecuteFrequentFlyerCommand));
            }
        }

        public ObservableCollection<FrequentFlyerDetails> FrequentFlyerDetails
        {
            get
            {
                return this._frequentFlyerDetails;
            }
        }

        public bool IsAncillaryNoteDirty
        {
            get
            {
                return this._isAncillaryNoteDirty;
            }
            set
            {
                this._isAncillaryNoteDirty = value;
                this.OnPropertyChanged("IsAncillaryNoteDirty");
            }
        }

        public bool IsFrequentFlyer { get; set; }

        public bool IsFrequentFlyerOpen
        {
            get
            {
                return this._isFrequentFlyerOpen;
            }

            set
            {
                this._isFrequentFlyerOpen = value;
                this.OnPropertyChanged("IsFrequentFlyerOpen");
            }
        }

        public object Key { get; private set; }

        public ObservableCollection<OptionalService> OptionalServices
        {
            get
            {
                // Creates an empty list on first read and returns the live instance, which is how
                // callers fill it. The private setter is used only by Initialize to swap in the
                // sorted list.
                return this._optionalServices ?? (this._optionalServices = new ObservableCollection<OptionalService>());
            }

            private set
            {
                this._optionalServices = value;
                this.OnPropertyChanged("OptionalServices");
            }
        }

        public string PassengerName { get; set; }

        public object Popup
        {
            get
            {
                // One FrequentFlyerDetailsView per passenger, created on first read and bound to
                // this passenger.
                return this._popUp ?? (this._popUp = new FrequentFlyerDetailsView
                {
                    DataContext = this
                });
            }
        }

        public RelayCommand PopupClosedCommand
        {
            get
            {
                return this._popupClosedCommand ?? (this._popupClosedCommand = new RelayCommand(this.ExecutePopupClosedCommand));
            }
        }

        public ObservableCollection<object> SegmentColumnHeaders
        {
            get
            {
                return this._segmentColumnHeaders ?? (this._segmentColumnHeaders = new ObservableCollection<object>());
            }
        }

        /// <summary>
        /// Write-only hook for a binding: each new selection refilters with view-only services
        /// included.
        /// </summary>
        public AncillaryGroup SelectedAncillaryGroup
        {
            set
            {
                this.FilterOptionalServices(value);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// When both codes are set, a service must match GroupCode and the ancillary's Code. When
        /// only the group code is set, it must match GroupCode. With no group, or an empty group
        /// code, every service is kept even if a subgroup code is set. For example, group "BG" with
        /// subgroup "PP" keeps only services whose Ancillary carries both values. Null entries and
        /// entries without an Ancillary are always dropped, and comparisons are ordinal, so case
        /// matters.
        /// </summary>
        public void FilterOptionalServices(AncillaryGroup selectedAncillaryGroup, bool includeViewOnlyServices = true)
        {
            this._filteredOptionalServices.Clear();
            var groupCode = selectedAncillaryGroup != null ? selectedAncillaryGroup.GroupCode : string.Empty;
            var subGroupCode = selectedAncillaryGroup != null ? selectedAncillaryGroup.SubGroupCode : string.Empty;

            IEnumerable<OptionalService> filteredOptionalServices =
                this.OptionalServices.Where(optionalService => (optionalService != null && optionalService.Ancillary != null));

            if (!string.IsNullOrEmpty(groupCode) && !string.IsNullOrEmpty(subGroupCode))
            {
                filteredOptionalServices =
                    filteredOptionalServices.Where(
                        optionalService =>
                        string.CompareOrdinal(groupCode, optionalService.Ancillary.GroupCode) == 0
                        && string.CompareOrdinal(subGroupCode, optionalService.Ancillary.Code) == 0);
            }
            else if (!string.IsNullOrEmpty(groupCode))
            {
                filteredOptionalServices =
                    filteredOptionalServices.Where(
                        optionalService => string.CompareOrdinal(groupCode, optionalService.Ancillary.GroupCode) == 0);
            }

            // Drops services marked IsViewableOnly when the caller asks for editable services
            // only.
            if (!includeViewOnlyServices)
            {
                filteredOptionalServices = filteredOptionalServices.Where(optionalService => optionalService.IsViewableOnly == false);
            }

            // The query is materialised and then copied in, after which the header totals are
            // recomputed over the new filtered set and the change is announced.
            filteredOptionalServices.ToList().ForEach(this._filteredOptionalServices.Add);
            this.TotalColumns();
            this.OnPropertyChanged("FilteredOptionalServices");
        }

        /// <summary>
        /// Call after OptionalServices has been filled. Headers are appended rather than replaced,
        /// and handlers are added again on every call, so the method expects a single call per
        /// passenger.
        /// </summary>
        public void Initialize(ObservableCollection<object> segmentColumnHeaders)
        {
            // Replaces the list with a reordered one holding the same service objects.
            this.OptionalServices = this.SortOptionalServices();

            if (segmentColumnHeaders != null)
            {
                foreach (SegmentColumnHeader segmentColumnHeader in segmentColumnHeaders.OfType<SegmentColumnHeader>())
                {
                    // Each header is re-created through the SegmentColumnHeader constructor rather
                    // than adding the caller's object, and entries that are not headers are
                    // skipped.
                    this.SegmentColumnHeaders.Add(new SegmentColumnHeader(segmentColumnHeader));
                }
            }

            foreach (OptionalService optionalService in this.OptionalServices)
            {
                if (optionalService == null)
                {
                    continue;
                }

                foreach (SegmentColumn segmentColumn in optionalService.DataGridColumns.OfType<SegmentColumn>())
                {
                    // Subscribed on the full list, not the filtered one, so columns of hidden
                    // services still trigger a recalculation, though only filtered services enter
                    // the sum.
                    segmentColumn.RecalculateColumnTotal += this.OnRecalculateColumnTotal;
                }
            }
        }

        /// <summary>
        /// Each segment column receives the first request that matches the service's ancillary
        /// name, airline code and SSR code and also lists the column's title as a segment. A column
        /// with no match gets null, which clears any earlier request.
        /// </summary>
        public void SetSpecialServiceRequests(Collection<SpecialServiceRequestViewModel> specialServiceRequests)
        {
            foreach (OptionalService optionalService in this.OptionalServices)
            {
                if (optionalService == null)
                {
                    continue;
                }

                foreach (object gridColumn in optionalService.DataGridColumns)
                {
                    var segmentColumn = gridColumn as SegmentColumn;
                    if (segmentColumn == null)
                    {
                        continue;
                    }

                    segmentColumn.SpecialServiceRequest = this.FindSpecialServiceRequest(optionalService.Ancillary.Name, optionalService.AirlineCode, optionalService.SsrCode, segmentColumn.Title, specialServiceRequests);
                }
            }
        }

        #endregion

        #region Methods

        private bool CanExecuteFrequentFlyerCommand(object parameter)
        {
            return this.IsFrequentFlyer;
        }

        private void ExecuteFrequentFlyerCommand(object parameter)
        {
            this.IsFrequentFlyerOpen = true;
        }

        private void ExecutePopupClosedCommand(object parameter)
        {
            this.IsFrequentFlyerOpen = false;
        }

        /// <summary>
        /// String equality here is ordinal. A request whose three values match but whose segments
        /// lack the title is passed over and the search continues. Only the request's notes are
        /// carried into the new SpecialServiceRequest.
        /// </summary>
        private SpecialServiceRequest FindSpecialServiceRequest(string name, string airlineCode, string ssrCode, string segmentTitle, IEnumerable<SpecialServiceRequestViewModel> specialServiceRequests)
        {
            foreach (SpecialServiceRequestViewModel specialServiceRequestViewModel in specialServiceRequests)
            {
                if (specialServiceRequestViewModel.Name != name || specialServiceRequestViewModel.AirlineCode != airlineCode || specialServiceRequestViewModel.SsrCode != ssrCode)
                {
                    continue;
                }

                if (specialServiceRequestViewModel.SpecialServiceSegments.Any(specialServiceSegment => specialServiceSegment.SegmentTitle == segmentTitle))
                {
                    return new SpecialServiceRequest(specialServiceRequestViewModel.Notes);
                }
            }

            return null;
        }

        /// <summary>
        /// e.Indexer is used both as the position in SegmentColumnHeaders and as the column
        /// position in each service's DataGridColumns, so the two lists are expected to line up.
        /// Services with fewer columns than that index are skipped. For example, filtered services
        /// whose column 2 totals are 10 and 15 give header 2 a Cost of 25, and the event is
        /// re-raised with 25 while the selected ancillary and quantity pass through unchanged.
        /// </summary>
        private void OnRecalculateColumnTotal(object sender, RecalculateColumnTotalEventArgs e)
        {
            var segmentColumnHeader = this.SegmentColumnHeaders[e.Indexer] as SegmentColumnHeader;
            if (segmentColumnHeader == null)
            {
                return;
            }

            var cost = this._filteredOptionalServices
                .Where(optionalService => e.Indexer < optionalService.DataGridColumns.Count)
                .Select(optionalService => optionalService.DataGridColumns[e.Indexer])
                .OfType<SegmentColumn>()
                .Sum(segmentColumn => segmentColumn.Total);

            segmentColumnHeader.Cost = cost;

            this.RecalculateColumnTotal?.Invoke(this, new RecalculateColumnTotalEventArgs(e.Indexer, cost, e.SelectedAncillary, e.SelectedAncillaryQuantity));
        }

        /// <summary>
        /// Orders services with GroupCode "BG" and Code "PP" first, then the other "BG" services,
        /// then everything else, each block sorted by its own keys. A final sort by IsViewableOnly
        /// then moves view-only services behind the rest.
        /// </summary>
        private ObservableCollection<OptionalService> SortOptionalServices()
        {
            var result = new ObservableCollection<OptionalService>();
            var mealDrink = new ObservableCollection<OptionalService>();
            var businessClass = new ObservableCollection<OptionalService>();
            foreach (OptionalService p in this.OptionalServices)
            {
                if (p != null && p.Ancillary != null && p.Ancillary.GroupCode == "BG")
                {
                    if (p.Ancillary.Code == "PP")
                    {
                        businessClass.Add(p);
                    }
                    else
                    {
                        mealDrink.Add(p);
                    }
                    continue;
                }

                result.Add(p);
            }

            // The null-conditional keys let null services or null ancillaries sort first instead
            // of throwing.
            var sortedResult = result.OrderBy(a => a?.Ancillary?.GroupCode).ThenBy(a => a?.Ancillary?.Code).ThenBy(a => a?.Ancillary?.Description1).ThenBy(a => a?.Ancillary?.Description2);
            result = new ObservableCollection<OptionalService>(sortedResult);
            if (mealDrink.Any())
            {
                var mealDrinkSorted = mealDrink.OrderBy(a => a.Ancillary.Code).ThenBy(a => a.Ancillary.Description1).ThenBy(a => a.Ancillary.Description2);
                mealDrink = new ObservableCollection<OptionalService>(mealDrinkSorted);
                // Inserting from the last item back to the first, always at index 0, keeps the
                // sorted order: mealDrink [M1, M2] in front of [R1] gives M1, M2, R1.
                for (var i = mealDrink.Count; i > 0; i--)
                {
                    result.Insert(0, mealDrink[i - 1]);
                }
            }

            // Inserted after the other "BG" block, so these items end up ahead of it: B1, B2, M1,
            // M2, R1.
            if (businessClass.Any())
            {
                var businessClassSorted = businessClass.OrderBy(a => a.Ancillary.Description1).ThenBy(a => a.Ancillary.Description2);
                businessClass = new ObservableCollection<OptionalService>(businessClassSorted);
                for (var i = businessClass.Count; i > 0; i--)
                {
                    result.Insert(0, businessClass[i - 1]);
                }
            }

            // OrderBy is stable, so the block order above survives within each IsViewableOnly
            // value. False sorts before true, and null services, whose key is null, come first.
            var optionalServices = new ObservableCollection<OptionalService>(result.OrderBy(p => p?.IsViewableOnly));

            return optionalServices;
        }

        /// <summary>
        /// Recomputes every header's Cost from the filtered services. The index advances only on
        /// SegmentColumnHeader entries, so it counts headers rather than positions in
        /// SegmentColumnHeaders. A service that lacks that column, or whose column there is not a
        /// SegmentColumn, adds nothing, and a header with no contributions gets 0.
        /// </summary>
        private void TotalColumns()
        {
            var segmentColumnHeaderIndex = 0;
            foreach (object segmentColumnHeaderObject in this.SegmentColumnHeaders)
            {
                var segmentColumnHeader = segmentColumnHeaderObject as SegmentColumnHeader;
                if (segmentColumnHeader == null)
                {
                    continue;
                }

                double columnTotal = 0;
                foreach (OptionalService optionalService in this.FilteredOptionalServices)
                {
                    if (optionalService == null || segmentColumnHeaderIndex < 0 || segmentColumnHeaderIndex >= optionalService.DataGridColumns.Count)
                    {
                        continue;
                    }

                    var segmentColumn = optionalService.DataGridColumns[segmentColumnHeaderIndex] as SegmentColumn;
                    if (segmentColumn == null)
                    {
                        continue;
                    }

                    columnTotal += segmentColumn.Total;
                }

                segmentColumnHeader.Cost = columnTotal;
                segmentColumnHeaderIndex++;
            }
        }

        #endregion
    }
}
