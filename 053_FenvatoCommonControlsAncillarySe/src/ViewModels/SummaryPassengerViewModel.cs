namespace Fenvato.Common.Controls.AncillaryServices.ViewModels
{
    using System.Collections.ObjectModel;
    using Fenvato.Smartpoint.Controls;

    /// <summary>
    /// The model that exposes an optional service's properties and methods for display in a DataGrid.
    /// </summary>
    public class SummaryPassengerViewModel : DataModelBase, IBindableColumnDataGridRow
    {
        #region FIELDS
        /// <summary>
        /// Service rows store NaN here and never read it; only subtotal rows return this value from
        /// Total and OriginalTotal.
        /// </summary>
        private readonly double _total;
        private readonly OptionalService _optionalService;
        private readonly ObservableCollection<object> _dataGridColumns;
        private readonly ObservableCollection<SpecialServiceRequestViewModel> _specialServiceRequests;
        #endregion FIELDS

        #region PROPERTIES

        /// <summary>
        /// Gets the index.
        /// </summary>
        public int PassengerIndex { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string PassengerName { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string AncillaryName
        {
            // Subtotal rows have no optional service, so IsSubTotal must be tested before
            // _optionalService is dereferenced.
            get { return IsSubTotal ? Fenvato.Common.Controls.AncillaryServices.Properties.Resources.HeaderSubtotal : _optionalService.Ancillary.Name; }
        }

        /// <summary>
        /// Gets the AirlineCode.
        /// </summary>
        public string AirlineCode
        {
            // Subtotal rows show no airline, since they have no optional service to take one from.
            get { return IsSubTotal ? string.Empty : _optionalService.AirlineCode; }
        }

        /// <summary>
        /// Gets the total for this optional service.
        /// </summary>
        public double Total
        {
            get 
            {
                // A rejected service counts as zero in both totals. A subtotal row has no service,
                // so IsRejected is always false there.
                if (IsRejected)
                    return 0;
                return IsSubTotal ? _total : _optionalService.Total; 
            }
        }

        /// <summary>
        /// Gets the original total for this optional service.
        /// </summary>
        public double OriginalTotal
        {
            get 
            {
                if (IsRejected)
                    return 0;
                return IsSubTotal ? _total : _optionalService.OriginalTotal; 
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value of the Total property has changed.
        /// </summary>
        public bool HasTotalChanged
        {
            // The short-circuit keeps subtotal rows from dereferencing the null service.
            get { return !IsSubTotal && _optionalService.HasTotalChanged; }
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        public OptionalServiceStatus Status
        {
            // A subtotal row has no service, so it reports None.
            get { return _optionalService == null ? OptionalServiceStatus.None : _optionalService.Status; }
        }

        /// <summary>
        /// Gets the total count.
        /// </summary>
        public string TotalCount
        {
            get { return _optionalService == null ? string.Empty : _optionalService.TotalCount; }
        }

        /// <summary>
        /// Gets the cost.
        /// </summary>
        public double Cost
        {
            get { return _optionalService == null ? 0 : _optionalService.Cost; }
        }

        /// <summary>
        /// Gets a value indicating whether the status rejected.
        /// </summary>
        public bool IsRejected
        {
            get { return _optionalService != null && _optionalService.IsRejected; }
        }

        /// <summary>
        /// Gets a value indicating whether the reprice failed.
        /// </summary>
        public bool IsRepriceFailed
        {
            get { return _optionalService != null && _optionalService.IsRepriceFailed; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is sub total.
        /// </summary>
        public bool IsSubTotal { get; private set; }

        /// <summary>
        /// Gets the special service requests.
        /// </summary>
        public ObservableCollection<SpecialServiceRequestViewModel> SpecialServiceRequests
        {
            get { return _specialServiceRequests; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has special service requests.
        /// </summary>
        public bool HasSpecialServiceRequests
        {
            // Subtotal rows never show SSRs, even though they still have an empty list.
            get { return !IsSubTotal && _specialServiceRequests.Count > 0; }
        }

        /// <summary>
        /// Gets the data grid columns.
        /// </summary>
        public ObservableCollection<object> DataGridColumns
        {
            get
            {
                // A subtotal row returns its own empty collection. A service row returns the
                // service's collection itself, so changes to it show here.
                if (IsSubTotal)
                    return _dataGridColumns;

                return _optionalService.DataGridColumns;
            }
        }
        #endregion PROPERTIES

        #region CONSTRUCTORS
        /// <summary>
        /// Initializes an instance of the <see cref="SummaryPassengerViewModel" /> class.
        /// </summary>
        /// <param name="optionalService">The optional service.</param>
        /// <param name="passengerIndex">The index of the passenger.</param>
        /// <param name="passengerName">The passengers name.</param>
        public SummaryPassengerViewModel(OptionalService optionalService, int passengerIndex, string passengerName)
        {
            this.IsSubTotal = false;
            this.PassengerName = passengerName;
            this.PassengerIndex = passengerIndex;
            // NaN marks that this value is not used for a service row.
            this._total = double.NaN;
            _optionalService = optionalService;
            _specialServiceRequests = new ObservableCollection<SpecialServiceRequestViewModel>();
            // optionalService and its DataGridColumns must not be null. One SSR entry is added for
            // each SegmentColumn that has a request, in column order, and duplicates are kept.
            foreach (var item in optionalService.DataGridColumns)
            {
                var segmentColumn = item as SegmentColumn;

                if (segmentColumn != null && segmentColumn.SpecialServiceRequest != null)
                {
                    _specialServiceRequests.Add(new SpecialServiceRequestViewModel(
                        segmentColumn.Title,
                        segmentColumn.SpecialServiceRequest.SsrCode,
                        optionalService.AirlineCode,
                        segmentColumn.SpecialServiceRequest.Notes));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryPassengerViewModel" /> class for a total.
        /// </summary>
        /// <param name="passengerIndex">The index of the passenger.</param>
        /// <param name="passengerName">The passengers name.</param>
        /// <param name="total">The total.</param>
        public SummaryPassengerViewModel(int passengerIndex, string passengerName, double total)
        {
            this.IsSubTotal = true;
            this.PassengerName = passengerName;
            this.PassengerIndex = passengerIndex;
            // _optionalService stays null for this row, which every getter above must allow for.
            this._total = total;
            this._dataGridColumns = new ObservableCollection<object>();
            // Subtotal rows still get an empty list, so bindings and HasSpecialServiceRequests
            // never see null.
            _specialServiceRequests = new ObservableCollection<SpecialServiceRequestViewModel>();
        }
        #endregion CONSTRUCTORS
    }
}
