using System;
using System.Collections.ObjectModel;
using Fenvato.Common.Controls.AncillaryServices.Properties;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents the segment column in the ancillary grid. 
    /// </summary>
    public class SegmentColumn : DataModelBase
    {
        #region Private Variables & Constants

        private int _itemCount;
        private double _costPer;
        private bool _isInError;
        private string _errorMessage;
        private SpecialServiceRequest _specialServiceRequest;

        /// <summary>
        /// Default range is 0 to 1, so a cell accepts a single item unless the caller widens it.
        /// </summary>
        private int _minimumItemCount = 0;
        private int _maximumItemCount = 1;
        private Collection<SegmentColumn> _segmentsInGroup;

        #endregion
        #region Constructor

        /// <summary>
        /// Constructs a <see cref="SegmentColumn"/> object
        /// </summary>
        /// <param name="title">The column title</param>
        /// <param name="isGroup">true if the column is a group</param>
        /// <param name="segmentColumnType">The column type. </param>
        /// <param name="isCostVaried">true if the cost is varied</param>
        /// <param name="costPer">The default cost</param>
        /// <param name="itemCount">The item count</param>
        /// <param name="indexer">The indexer of the column. <para/> 
        /// Those grouped need not have any indexer and hence -1 value is passed.</param>
        /// <param name="key">The key associated with the column. <para/>
        /// Pass null or empty if <see cref="SegmentColumnType"/> is not Segment or any other segmenttype that has Multiple FlightSegment/BookingTravelSpace mappings</param>
        public SegmentColumn(string title, bool isGroup, SegmentColumnType segmentColumnType, bool isCostVaried, double costPer, int itemCount, int indexer, object key = null)
        {
            Title = title;
            IsGroup = isGroup;
            SegmentColumnType = segmentColumnType;
            IsCostVaried = isCostVaried;
            _costPer = costPer;
            // Kept apart from CostPer so HasTotalChanged and OriginalTotal can compare against the
            // starting price.
            OriginalCostPer = _costPer; //Stores the origial cost. Required for submit. Submit will only work for items with count
            _itemCount = itemCount;
            SummaryItemCount = itemCount;
            // The baseline for IsBook, IsRebook and IsCancel, and for refusing reductions outside
            // prebook.
            OriginalItemCount = _itemCount; //Stores the original item count. Required for submit
            Indexer = indexer;
            Key = key;
            SpecialServiceRequest = null; //By default, it is set to null
        }

        #endregion
        #region Events

        /// <summary>
        /// Fires when the segmentcolumns requires total recalculation
        /// </summary>
        public event EventHandler<RecalculateColumnTotalEventArgs> RecalculateColumnTotal;

        #endregion
        #region Properties

        /// <summary>
        /// Gets the title of the column
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// Gets the type of the Column
        /// </summary>
        public SegmentColumnType SegmentColumnType { get; private set; }
        /// <summary>
        /// Gets whether the segment column represents group
        /// </summary>
        public bool IsGroup { get; private set; }

        /// <summary>
        /// Gets the segments in the group
        /// </summary>
        public Collection<SegmentColumn> SegmentsInGroup
        {
            get
            {
                return _segmentsInGroup ?? (_segmentsInGroup = new Collection<SegmentColumn>());
            }
        }

        /// <summary>
        /// Gets the indexer to be passed to the collection in the <see cref="OptionalService"/>
        /// </summary>
        public int Indexer { get; private set; }

        /// <summary>
        /// Gets the original cost per item
        /// </summary>
        public double OriginalCostPer { get; private set; }
        /// <summary>
        /// Gets whether the cost varies. This property is set to true when the count in the cell is greater than 0. <para/>
        /// Also, use this property to disable the textbox when the column cell is a ineditable cell for the user. eg: duration, days to end line     
        /// </summary>
        public bool IsCostVaried { get; private set; }

        /// <summary>
        /// Gets / sets the cost per item.
        /// </summary>
        public double CostPer
        {
            get
            {
                return _costPer;
            }
            set
            {
                _costPer = value;
                OnPropertyChanged("CostPer");
                OnPropertyChanged("HasTotalChanged");
                OnPropertyChanged("Total");
                // Fires on every assignment, even when the value is unchanged.
                if (RecalculateColumnTotal != null)
                {
                    RecalculateColumnTotal(this, new RecalculateColumnTotalEventArgs(Indexer, null));
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum quantity for the <see cref="SegmentColumn"/>
        /// </summary>
        public int MaximumQuantity
        {
            get { return _maximumItemCount; }
            set { _maximumItemCount = value; }
        }
        /// <summary>
        /// Gets or sets the minimum quantity for the <see cref="SegmentColumn"/>
        /// </summary>
        public int MinimumQuantity
        {
            get { return _minimumItemCount; }
            set { _minimumItemCount = value; }
        }

        /// <summary>
        /// Gets the original item count for the cell
        /// </summary>
        public int OriginalItemCount { get; private set; }
        /// <summary>
        /// Gets or sets the item count for the cell
        /// </summary>
        public string ItemCount
        {
            get
            {
                // Formats with no grouping separator and up to twelve digits before any rounding;
                // e.g. 7 becomes "7".
                return string.Format("{0:###########0}", GetItemCount());//Max 11 digits is restricted
            }
            set
            {
                int itemCount;
                // Invalid input leaves the stored count untouched and only sets IsInError and
                // ErrorMessage.
                if (!Validate(value, out itemCount))
                    return;
                // Re-entering the same count skips notifications and the recalculation event.
                if (_itemCount == itemCount)
                {
                    return;
                }
                // Both counts are set together so the review-mode value stays in step with the
                // edited one.
                _itemCount = itemCount; //Associated quantity as per the ancillary server
                SummaryItemCount = itemCount; //The quantity displayed

                IsCostVaried = HasCount;
                Refresh();
                // Clearing a cell to zero drops its special service request as well.
                if (_itemCount == 0 && SpecialServiceRequest != null)
                {
                    SpecialServiceRequest = null;
                }
                if (RecalculateColumnTotal != null)
                {
                    RecalculateColumnTotal(this, new RecalculateColumnTotalEventArgs(Indexer, AssociatedAncillary, itemCount.ToString()));
                }
            }
        }

        /// <summary>
        /// Gets or sets the summary item count
        /// </summary>
        public int SummaryItemCount { get; set; }
        /// <summary>
        /// Gets the total item count
        /// </summary>
        public int TotalItemCount { get { return _itemCount; } }

        /// <summary>
        /// Gets whether the item count has changed from the previous value
        /// </summary>
        public bool HasItemCountChanged
        {
            // Compares against GetItemCount, so in review mode the summary count is what counts as
            // the change.
            get { return !(OriginalItemCount == GetItemCount()); }
        }

        /// <summary>
        /// This property was added for checking the whole tier group if the item count for all segments is same 
        /// because there exist case where number of tier group segments is not coming proper because of subcode
        /// </summary>
        public bool HasTierItemCountChanged { get; set; }

        /// <summary>
        /// Gets whether the item count has changed from the previous value
        /// </summary>
        [System.Obsolete("This property is depreciated. Use HasItemCountChanged instead")]
        public bool HasChanges
        {
            get { return !(OriginalItemCount == GetItemCount()); }
        }
        /// <summary>
        /// Gets whether the quantity has count
        /// </summary>
        public bool HasCount
        {
            get
            {
                return GetItemCount() > 0;
            }
        }
        /// <summary>
        /// Gets whether the quantity is created
        /// </summary>
        public bool IsBook
        {
            // Booked means the cell started empty and now has items.
            get { return OriginalItemCount == 0 && GetItemCount() > 0; }
        }
        /// <summary>
        /// Gets whether the quantity is the updated/rebooked
        /// </summary>
        public bool IsRebook
        {
            // Rebooked means the count changed while staying above zero on both sides, e.g. 1 to
            // 2.
            get { return OriginalItemCount != GetItemCount() && OriginalItemCount > 0 && GetItemCount() > 0; }
        }
        /// <summary>
        /// Gets whether the quantity has been canceled
        /// </summary>
        public bool IsCancel
        {
            // Cancelled means a nonzero starting count went to zero.
            get { return OriginalItemCount > 0 && GetItemCount() == 0; }
        }

        /// <summary>
        /// Gets the total of the column based on the new item count value
        /// </summary>
        public double Total
        {
            get
            {
                //If the cost is from the ancillary search call, it will have either minimum or maximum cost
                return AncillaryService.IsPreBook ? CostPer * _itemCount : AssociatedAncillary.CalculateTotalCost(_itemCount, CostPer);
            }
        }

        /// <summary>
        /// Gets the total of the column based on the original cost value
        /// </summary>
        public double OriginalTotal
        {
            get
            {
                //If the cost is from the ancillary search call, it will have either minimum or maximum cost
                return AncillaryService.IsPreBook ? OriginalCostPer * _itemCount : AssociatedAncillary.CalculateTotalCost(_itemCount, CostPer);
            }
        }

        /// <summary>
        /// Gets whether any of the segment column in a row has been updated by checking the cost.
        /// </summary>
        /// <value>
        /// true if the total has changed; otherwise, false.
        /// </value>
        public bool HasTotalChanged
        {
            // Any nonzero difference counts as changed; a NaN cost on either side makes this
            // false.
            get { return Math.Abs(OriginalCostPer - CostPer) > 0; } //For prebooking cost will change because of minimum and maximum cost
        }

        /// <summary>
        /// Gets or sets the SsrCode associated with the <see cref="SegmentColumn"/>
        /// </summary>
        public SpecialServiceRequest SpecialServiceRequest
        {
            get { return _specialServiceRequest; }
            set
            {
                _specialServiceRequest = value;
                OnPropertyChanged("SpecialServiceRequest");
                OnPropertyChanged("HasSpecialServiceRequest");
            }
        }

        /// <summary>
        /// Gets whether the <see cref="SegmentColumn"/> has SsrCodes
        /// </summary>
        public bool HasSpecialServiceRequest
        {
            get
            {
                return _specialServiceRequest != null;
            }
        }

        /// <summary>
        /// Gets or sets whether the <see cref="SegmentColumn"/> has error.
        /// </summary>
        public bool IsInError
        {
            get
            {
                return _isInError;
            }
            set
            {
                _isInError = value;
                OnPropertyChanged("IsInError");
            }
        }
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Gets whether the column represents sub total. Returns false for base implementation
        /// </summary>
        public bool IsSubTotal
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the associated unique key
        /// </summary>
        public object Key { get; set; }

        /// <summary>
        /// Gets the associated <see cref="Ancillary"/> object
        /// </summary>
        public Ancillary AssociatedAncillary { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// OnPropertyChanged fires both for <see cref="ItemCount"/> and <see cref="SummaryItemCount"/>
        /// <para/> 
        /// Syncs the changes.
        /// </summary>
        public int GetItemCount()
        {
            // Review mode reads the summary count; every other mode reads the edited count.
            return AncillaryService.IsReviewMode ? SummaryItemCount : _itemCount;
        }

        /// <summary>
        /// Refreshes the UI
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("ItemCount");
            OnPropertyChanged("HasItemCountChanged");
            OnPropertyChanged("HasChanges");
            OnPropertyChanged("HasCount");
            OnPropertyChanged("IsCancel");
            OnPropertyChanged("IsRebook");
            OnPropertyChanged("IsBook");
            OnPropertyChanged("Total");
            OnPropertyChanged("IsCostVaried");
        }

        /// <summary>
        /// Initializes all the quantity
        /// </summary>
        /// <param name="quantity">The quantity to set</param>
        public void InitializeAllQuantity(int quantity)
        {
            // Sets both counts without validation, notifications or the recalculation event, and
            // leaves OriginalItemCount as is.
            _itemCount = quantity;
            SummaryItemCount = quantity;
        }

        #endregion
        #region Private Methods

        private bool Validate(string value, out int itemCount)
        {
            IsInError = false;
            // Empty or whitespace input is treated as zero rather than as an error.
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                itemCount = 0;
            }
            else if (!int.TryParse(value, out itemCount) || ((itemCount < _minimumItemCount || itemCount > _maximumItemCount) && itemCount != 0))
            {
                ErrorMessage = string.Format(Resources.MessageNumberOutOfRange, _minimumItemCount, _maximumItemCount);
                IsInError = true;
                return false;
            }

            // Outside prebook a count may never drop below the original, e.g. original 2 rejects
            // entries 0 or 1.
            if (!AncillaryService.IsPreBook && itemCount < OriginalItemCount)//Cannot cancel if count is less than the original. Sync issue
            {
                ErrorMessage = string.Format(Resources.MessageACHCannotBeCanceled, Title, OriginalItemCount);
                IsInError = true;
                return false;
            }
            return true;
        }

        #endregion
    }
}
