using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Fenvato.Common.Controls.AncillaryServices.Views;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents an OptionalService class which implements <see cref="IBindableColumnDataGridRow"/> interface
    /// </summary>
    public class OptionalService : DataModelBase, IBindableColumnDataGridRow
    {
        #region Fields

        private double _cost;
        private double _minimumCost;
        private double _maximumCost;
        private OptionalServiceStatus _status;
        private ObservableCollection<object> _dataGridColumns;

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the associated ancillary
        /// </summary>
        public Ancillary Ancillary { get; set; }

        /// <summary>
        /// Gets or sets the airline code of the ancillary. <para/>
        /// Note: Airline code can be blank for last segment
        /// </summary>
        /// <value>
        /// The airline code.
        /// </value>
        public string AirlineCode { get; private set; }

        /// <summary>
        /// Gets whether the associated ancillary is enabled/can be made ssr
        /// </summary>
        public bool IsSsrEnabled { get; private set; }

        /// <summary>
        /// Gets or sets the ssr code associated with the ancillary
        /// </summary>
        public string SsrCode { get; set; }

        /// <summary>
        /// Gets whether the ancillary has min/max cost
        /// </summary>
        public bool HasCostRange { get; private set; }

        /// <summary>
        /// Gets or sets whether the price needs refresh
        /// </summary>
        public bool IsRepriceRequired { get; set; }

        /// <summary>
        /// Gets or sets the minimum cost of the ancillary
        /// </summary>
        public double MinimumCost
        {
            get
            {
                return _minimumCost;
            }
            set
            {
                _minimumCost = value;
                OnPropertyChanged("MinimumCost");
            }
        }

        /// <summary>
        /// Gets the cost of the ancillary
        /// </summary>
        public double Cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
                OnPropertyChanged("Cost");
            }
        }

        /// <summary>
        /// Gets or sets the maximum cost of the ancillary
        /// </summary>
        public double MaximumCost
        {
            get
            {
                return _maximumCost;
            }
            set
            {
                _maximumCost = value;
                OnPropertyChanged("MaximumCost");
            }
        }

        /// <summary>
        /// Gets the DataGridColumns for this <see cref="Fenvato.Smartpoint.Controls.IBindableColumnDataGridRow"/>.
        /// </summary>
        public ObservableCollection<object> DataGridColumns
        {
            get
            {
                // Created lazily so the collection-changed handler is attached exactly once,
                // before any column can be added.
                if (_dataGridColumns == null)
                {
                    _dataGridColumns = new ObservableCollection<object>();
                    _dataGridColumns.CollectionChanged += OnDataGridColumnsCollectionChanged;
                }
                return _dataGridColumns;
            }
        }

        /// <summary>
        /// Gets the popup control object.
        /// </summary>
        public object Popup
        {
            get
            {
                return new AncillaryDetailsView() {DataContext = Ancillary};
            }
        }

        /// <summary>
        /// Gets whether the row has count in atleast a cell
        /// </summary>
        public bool HasCount
        {
            get
            {
                return DataGridColumns.OfType<SegmentColumn>().Any(segmentColumn => segmentColumn.HasCount);
            }
        }

        /// <summary>
        /// Gets the total
        /// </summary>
        public double Total
        {
            get
            {
                // A rejected row contributes nothing to totals regardless of the counts still held
                // in its cells.
                if (IsRejected)
                    return 0;
                return DataGridColumns.OfType<SegmentColumn>().Sum(segmentColumn => segmentColumn.Total);
            }
        }

        /// <summary>
        /// Gets the total count
        /// </summary>
        public string TotalCount
        {
            get
            {
                if (IsRejected)
                    return string.Empty;
                // Sums the displayed count per segment, so in review mode this reflects the
                // summary counts rather than the edited ones.
                return Convert.ToString(DataGridColumns.OfType<SegmentColumn>().Sum(segmentColumn => segmentColumn.GetItemCount()));
            }
        }

        /// <summary>
        /// Gets the original total
        /// </summary>
        public double OriginalTotal
        {
            get
            {
                if (IsRejected)
                    return 0;
                return DataGridColumns.OfType<SegmentColumn>().Sum(segmentColumn => segmentColumn.OriginalTotal);
            }
        }

        /// <summary>
        /// Gets whether any of the segment columns in a row has been updated
        /// </summary>
        /// <value>
        /// true if the total has changed; otherwise, false.
        /// </value>
        public bool HasTotalChanged
        {
            get
            {
                return DataGridColumns.OfType<SegmentColumn>().Any(segmentColumn => segmentColumn.HasTotalChanged);
            }
        }

        /// <summary>
        /// Gets or sets the optional service status
        /// </summary>
        /// <value>
        /// The optional service status
        /// </value>
        public OptionalServiceStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Gets whether the optional service status is rejected
        /// </summary>
        /// <value>
        /// true if rejected; false otherwise.
        /// </value>
        public bool IsRejected
        {
            get
            {
                return Status == OptionalServiceStatus.Rejected;
            }
        }

        /// <summary>
        /// Gets the associated unique key
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; private set; }

        /// <summary>
        /// Gets or sets whether the service is only for viewing
        /// </summary>
        public bool? IsViewableOnly { get; set; }

        /// <summary>
        /// Gets if the description exists for this instance
        /// </summary>
        public bool HasBaggageRangeInfo
        {
            get
            {
                return !string.IsNullOrEmpty(OptionalServiceRangeDescription);
            }
        }

        /// <summary>
        /// Gets the constructed baggage range info
        /// </summary>
        public string OptionalServiceRangeDescription
        {
            get
            {
                // Reads Ancillary on every call, so this throws if the row was built with a null
                // ancillary.
                return Ancillary.ConstructBaggageRangeDescription(FeeApplicationType);
            }
        }

        /// <summary>
        /// Gets the currency code/symbol of the ancillary.
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                return ApplicationManager.Currency.Code;
            }
        }

        /// <summary>
        /// Gets or sets the fee application type of the ancillary
        /// </summary>
        public string FeeApplicationType { get; set; }

        /// <summary>
        /// Gets or sets the fee application of the ancillary
        /// </summary>
        public FeeApplication FeeApplication { get; set; }

        /// <summary>
        /// Gets or sets whether the service row is visible
        /// </summary>
        public bool IsVisible
        {
            get; set;
        }

        public int GroupNumber { get; set; }
        public bool IsRepriceFailed { get; set; }

        #region Provider Details
        /// <summary>
        /// Gets or sets Provider Defined Type property
        /// </summary>
        public string ProviderDefinedType { get; set; }
        /// <summary>
        /// Gets or sets Secondary Option Code property
        /// </summary>
        public string SecondaryOptionCode { get; set; }
        /// <summary>
        /// Gets or sets Supplier Code property
        /// </summary>
        public string SupplierCode { get; set; }
        /// <summary>
        /// Gets or sets Sub Code property
        /// </summary>
        public string SubCode { get; set; }
        #endregion

        #endregion
        #region Constructor

        /// <summary>
        /// Constructs an <see cref="OptionalService"/> object. <para/>
        /// If min and max cost is required use the constructor <see cref="OptionalService(Fenvato.Common.Controls.AncillaryServices.Ancillary,string,bool,string,double,double,string)"/>
        /// </summary>
        /// <param name="ancillary">Instance of the <see cref="Ancillary"/>.</param>
        /// <param name="airlineCode">The airline code</param>
        /// <param name="isSsrEnabled">Whether the ssr codes enabled</param>
        /// <param name="ssrCode">The ssr code</param>
        /// <param name="cost">The default cost. <para/>
        /// Note: The cost value is ignored it the price request call is made</param>
        /// <param name="key">The row group key</param>
        public OptionalService(Ancillary ancillary, string airlineCode, bool isSsrEnabled, string ssrCode, double cost, string key = "")
        {
            Ancillary = ancillary;
            AirlineCode = airlineCode;
            IsSsrEnabled = isSsrEnabled;
            SsrCode = ssrCode;
            _cost = cost;
            HasCostRange = false;
            // NaN marks the range as absent; a single-cost row never has meaningful minimum or
            // maximum values.
            _minimumCost = double.NaN;
            _maximumCost = double.NaN;
            _status = OptionalServiceStatus.None;
            Key = key;
            IsViewableOnly = false;
        }

        /// <summary>
        /// Constructs an <see cref="OptionalService"/> object
        /// </summary>
        /// <param name="ancillary">Instance of the <see cref="Ancillary"/>.</param>
        /// <param name="airlineCode">The airline code</param>
        /// <param name="isSsrEnabled">Whether the ssr codes enabled</param>
        /// <param name="ssrCode">The ssr code</param>
        /// <param name="minimumCost">The minimum cost</param>
        /// <param name="maximumCost">The maximum cost</param>
        /// <param name="key">The row group key</param>
        public OptionalService(Ancillary ancillary, string airlineCode, bool isSsrEnabled, string ssrCode, double minimumCost, double maximumCost, string key = "")
        {
            Ancillary = ancillary;
            AirlineCode = airlineCode;
            IsSsrEnabled = isSsrEnabled;
            SsrCode = ssrCode;
            // NaN marks the single cost as absent when the row is built from a min/max range.
            _cost = double.NaN;
            HasCostRange = true;
            _minimumCost = minimumCost;
            _maximumCost = maximumCost;
            _status = OptionalServiceStatus.None;
            Key = key;
            IsViewableOnly = false;
        }

        /// <summary>
        /// Constructs an <see cref="OptionalService"/> object
        /// </summary>
        /// <param name="ancillary">Instance of the <see cref="Ancillary"/>.</param>
        /// <param name="airlineCode">The airline code</param>
        /// <param name="isSsrEnabled">Whether the ssr codes enabled</param>
        /// <param name="ssrCode">The ssr code</param>
        /// <param name="cost">The default cost</param>
        /// <param name="status">The optional service status</param>
        /// <param name="key">The row group key</param>
        public OptionalService(Ancillary ancillary, string airlineCode, bool isSsrEnabled, string ssrCode, double cost, OptionalServiceStatus status, string key = "")
        {
            Ancillary = ancillary;
            AirlineCode = airlineCode;
            IsSsrEnabled = isSsrEnabled;
            SsrCode = ssrCode;
            _cost = cost;
            HasCostRange = false;
            _minimumCost = double.NaN;
            _maximumCost = double.NaN;
            _status = status;
            Key = key;
            IsViewableOnly = false;
        }

        /// <summary>
        /// Constructs an <see cref="OptionalService"/> object
        /// </summary>
        /// <param name="ancillary">Instance of the <see cref="Ancillary"/>.</param>
        /// <param name="airlineCode">The airline code</param>
        /// <param name="isSsrEnabled">Whether the ssr codes enabled</param>
        /// <param name="ssrCode">The ssr code</param>
        /// <param name="minimumCost">The minimum cost</param>
        /// <param name="maximumCost">The maximum cost</param>
        /// <param name="status">The optional service status</param>
        /// <param name="key">The row group key</param>
        public OptionalService(Ancillary ancillary, string airlineCode, bool isSsrEnabled, string ssrCode, double minimumCost, double maximumCost, OptionalServiceStatus status, string key = "")
        {
            Ancillary = ancillary;
            AirlineCode = airlineCode;
            IsSsrEnabled = isSsrEnabled;
            SsrCode = ssrCode;
            _cost = double.NaN;
            HasCostRange = true;
            _minimumCost = minimumCost;
            _maximumCost = maximumCost;
            _status = status;
            Key = key;
            IsViewableOnly = false;
        }

        #endregion
        #region Events

        private void OnDataGridColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove rewire the recalculation handler; Replace and Reset leave
            // existing subscriptions untouched.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                PopulateSegmentColumn(e.NewItems, true);
                // A status already settled as Submitted or Rejected, or any change in Overview
                // mode, is left as is.
                if (ValidateOptionalServiceStatus()) return;
                // The backing field is set directly, so no Status change notification is raised
                // here.
                _status = HasCount ? OptionalServiceStatus.Submitted : OptionalServiceStatus.None;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Unsubscribing removed columns keeps them from updating this row's status after
                // they leave the grid.
                PopulateSegmentColumn(e.OldItems, false);
                if (ValidateOptionalServiceStatus()) return;
                _status = HasCount ? OptionalServiceStatus.Submitted : OptionalServiceStatus.None;
            }
        }

        private void PopulateSegmentColumn(System.Collections.IList source, bool shouldHookUp)
        {
            foreach (var item in source)
            {
                var segmentColumn = item as SegmentColumn;
                // Non-column items in the collection are ignored; only SegmentColumn cells carry
                // counts.
                if (segmentColumn == null)
                    continue;

                if (shouldHookUp)
                {
                    segmentColumn.RecalculateColumnTotal += OnRecalculateColumnTotal;
                }
                else
                    segmentColumn.RecalculateColumnTotal -= OnRecalculateColumnTotal;
            }
        }

        private void OnRecalculateColumnTotal(object sender, RecalculateColumnTotalEventArgs e)
        {
            // Same rule as on add or remove: once Submitted or Rejected, edits to counts no longer
            // move the status.
            if (ValidateOptionalServiceStatus()) return;
            _status = HasCount ? OptionalServiceStatus.Submitted : OptionalServiceStatus.None;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// True means the status must not be recomputed from counts.
        /// </summary>
        private bool ValidateOptionalServiceStatus()
        {
            return _status == OptionalServiceStatus.Submitted || _status == OptionalServiceStatus.Rejected || ApplicationManager.AncillaryServiceMode == AncillaryServiceMode.Overview;
        }

        #endregion
    }
}
