namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents the header object of the segment column
    /// </summary>
    public class SegmentColumnHeader : DataModelBase
    {
        #region Fields

        private string _title;
        private double _cost;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets whether this header is a group
        /// </summary>
        /// <value>
        /// true if this header is a group; otherwise, false. 
        /// </value>
        public bool IsGroup { get; set; }

        /// <summary>
        /// Gets the title of the column
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Gets the default item cost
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
        /// Gets the <see cref="SegmentDetails"/> to be displayed in the popup
        /// </summary>
        public SegmentDetails SegmentDetails { get; set; }

        /// <summary>
        /// Gets the popup control object.
        /// </summary>
        public object Popup
        {
            get
            {
                // A new view is built on every read, so each access yields a separate control
                // bound to the same SegmentDetails instance.
                return new Views.SegmentDetailsView() {DataContext = SegmentDetails};
            }
        }

        /// <summary>
        /// Gets or sets the associated key
        /// </summary>
        public object Key { get; set; }

        #endregion
        #region Constructor

        /// <summary>
        /// Constructs a <see cref="SegmentColumnHeader"/> object
        /// </summary>
        public SegmentColumnHeader()
        {

        }

        /// <summary>
        /// Constructs a <see cref="SegmentColumnHeader"/> object
        /// </summary>
        /// <param name="isGroup">true if the header is a group</param>
        /// <param name="title">The title</param>
        /// <param name="cost">The default item cost</param>
        /// <param name="segmentDetails">The <see cref="SegmentDetails"/> of the associated segment</param>
        /// <param name="key">The associated segment key</param>
        public SegmentColumnHeader(bool isGroup, string title, double cost, SegmentDetails segmentDetails, object key = null)
        {
            IsGroup = isGroup;
            // Assigning through the properties raises change notifications during construction,
            // which is harmless since no binding exists yet.
            Title = title;
            Cost = cost;
            SegmentDetails = segmentDetails;
            Key = key;
        }

        /// <summary>
        /// Constructs a <see cref="SegmentColumnHeader"/> object
        /// </summary>
        /// <param name="segmentColumnHeader">Instance of the <see cref="SegmentColumnHeader"/>.</param>
        public SegmentColumnHeader(SegmentColumnHeader segmentColumnHeader)
        {
            IsGroup = segmentColumnHeader.IsGroup;
            // The copy shares the same SegmentDetails and Key references as the source header;
            // only the value fields are duplicated.
            SegmentDetails = segmentColumnHeader.SegmentDetails;
            Title = segmentColumnHeader.Title;
            Cost = segmentColumnHeader.Cost;
            Key = segmentColumnHeader.Key;
        }

        #endregion
    }
}
