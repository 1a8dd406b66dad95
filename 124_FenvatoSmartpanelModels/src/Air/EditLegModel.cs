namespace Fenvato.Smartpanel.Models.Air
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using Fenvato.Smartpanel.Enumerations;
    using Fenvato.Smartpanel.Interfaces.Models.Air;
    using Fenvato.Smartpanel.Models.Helpers;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;

    /// <summary>
    /// This EditLegModel class represents the lowest level model in the class hierarchy. This class represents
    /// a single airline segment.
    /// </summary>
    [Serializable]
    public class EditLegModel : IEditLegModel, INotifyPropertyChanged, IEquatable<IEditLegModel>
    {
        #region Fields

        private AirSegment segment;

        private int segmentNumber;
        private string carrier;
        private string flightNumber;
        private DateTime departureDateEdit;
        private string from;
        private string to;
        private string cabinCode;
        private string selectedSegmentStatusValue;
        private Gds currentGds;
        private bool isIncluded;
        private bool isError;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Fields To Update
        /// </summary>
        public List<EditLegUpdateField> FieldsToUpdate { get; set; }

        /// <summary>
        /// Gets or sets current segment
        /// </summary>
        public AirSegment Segment
        {
            get
            {
                return this.segment;
            }

            set
            {
                this.segment = value;
                this.OnPropertyChanged("Segment");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if leg is included or not
        /// </summary>
        public bool IsIncluded
        {
            get
            {
                return this.isIncluded;
            }

            set
            {
                this.isIncluded = value;
                this.OnPropertyChanged("IsIncluded");
            }
        }

        /// <summary>
        ///  Gets the segment number
        /// </summary>
        public int SegmentNumber
        {
            get 
            { 
                return this.segmentNumber; 
            }

            internal set 
            { 
                this.segmentNumber = value;
                this.OnPropertyChanged("SegmentNumber");
            }
        }

        public string Carrier
        {
            get
            {
                return this.carrier;
            }

            internal set
            {
                // Every assigned code passes through the carrier mapping, so reading Carrier back
                // may give a different code than was set.
                this.carrier = this.GetRealCarrierCode(value);
                this.OnPropertyChanged("Carrier");
            }
        }

        /// <summary>
        /// Gets the flight number
        /// </summary>
        public string FlightNumber
        {
            get
            {
                return this.flightNumber;
            }

            internal set
            {
                this.flightNumber = value;
                this.OnPropertyChanged("FlightNumber");
            }
        }

        /// <summary>
        /// Gets or sets the departure date
        /// </summary>
        public DateTime DepartureDateEdit
        {
            get
            {
                return this.departureDateEdit;
            }

            set
            {
                // Any date more than two days before today is taken as next year, e.g. today 10
                // May and a value of 1 May become 1 May next year. The adjusted value is what gets
                // compared, so re-entering an already rolled date records no change.
                DateTime valueDateToCompare = value.Date < DateTime.Now.Date.AddDays(-2) ? value.AddYears(1) : value; // This to include Year to Days like (+1Apr) as on PNR Days only Depart date+3(1Apr -26Apr) as Limitations on SW because we disable -2

                if (this.departureDateEdit != valueDateToCompare)
                {
                    // Entries are appended on every real change and never removed, so repeated
                    // edits leave duplicates of the same field in the list.
                    this.FieldsToUpdate.Add(EditLegUpdateField.DepartureDate);

                    this.departureDateEdit = value.Date < DateTime.Now.Date.AddDays(-2) ? value.AddYears(1) : value; // This to include Year to Days like (+1Apr) as on PNR Days only Depart date+3(1Apr -26Apr) as Limitations on SW because we disable -2
                    this.OnPropertyChanged("DepartureDateEdit");
                }
            }
        }

        /// <summary>
        /// Gets the origin code
        /// </summary>
        public string From
        {
            get
            {
                return this.from;
            }

            internal set
            {
                this.from = value;
                this.OnPropertyChanged("From");
            }
        }

        /// <summary>
        /// Gets the destination code
        /// </summary>
        public string To
        {
            get
            {
                return this.to;
            }

            internal set
            {
                this.to = value;
                this.OnPropertyChanged("To");
            }
        }

        /// <summary>
        /// Gets or sets Cabin Code
        /// </summary>
        public string CabinCode
        {
            get
            {
                return this.cabinCode;
            }

            set
            {
                if (this.cabinCode != value)
                {
                    this.FieldsToUpdate.Add(EditLegUpdateField.CabinCode);
                    this.cabinCode = value;
                    this.OnPropertyChanged("CabinCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets selected Segment Status Value
        /// </summary>
        public string SelectedSegmentStatusValue
        {
            get
            {
                return this.selectedSegmentStatusValue;
            }

            set
            {
                if (this.selectedSegmentStatusValue != value)
                {
                    // The first status assigned while the stored value is still null is not
                    // counted as an edit. This keeps the constructor's initial load out of
                    // FieldsToUpdate.
                    if (this.selectedSegmentStatusValue != null)
                    {
                        this.FieldsToUpdate.Add(EditLegUpdateField.SegmentStatus);
                    }

                    this.selectedSegmentStatusValue = value;
                    this.OnPropertyChanged("SelectedSegmentStatusValue");
                }
            }
        }

        /// <summary>
        /// Gets segment Status list
        /// </summary>
        public Collection<SegmentStatus> SegmentStatusListEdit
        {
            // A new collection is built on each read, so callers that keep it will not see later
            // changes. It is empty for any GDS other than the two handled below.
            get
            {
                return this.GetSegmentStatus(this.currentGds);
            }
        }

        /// <summary>
        /// Gets a value indicating if current segment is in error 
        /// </summary>
        public bool IsError
        {
            get
            {
                return this.isError;
            }

            internal set
            {
                this.isError = value;
                this.OnPropertyChanged("IsError");
            }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the EditLegModel class.
        /// </summary>
        public EditLegModel()
        {
            this.Init();
        }

        /// <summary>
        /// Initializes a new instance of the EditLegModel class.
        /// </summary>
        /// <param name="segment">The valid airline segment.</param>
        public EditLegModel(AirSegment segment)
        {
            // Init must run first because the date, cabin and status setters append to
            // FieldsToUpdate, which Init creates.
            this.Init();

            if (segment != null)
            {
                this.Segment = segment;

                // Backing fields are written directly so that loading the segment records no
                // changes and raises no notifications. Only the status goes through its property,
                // and its setter skips the first value.
                this.segmentNumber = segment.SegmentNumber;
                this.carrier = segment.Carrier.Code;
                // The flight number carries the carrier prefix, e.g. carrier "XY" and number 123
                // give "XY123".
                this.flightNumber = segment.Carrier.Code + segment.FlightNumber.ToString();
                // The date is stored as received; the roll-forward to next year only applies
                // through the setter.
                this.departureDateEdit = segment.StartDateTime;
                this.from = segment.Origin.Code;
                this.to = segment.Destination.Code;
                this.SelectedSegmentStatusValue = segment.SegmentStatusCode;
                this.cabinCode = segment.BookingClass;
                this.isError = false;
            }
        }
        /// <summary>
        /// Indicates whether the current Leg/Segment is equal to the given one.
        /// </summary>
        /// <param name="otherLeg">The leg to compare with.</param>
        /// <returns>True when both legs hold the same values. False otherwise</returns>
        public bool Equals(IEditLegModel otherLeg)
        {
            bool equals = false;
            if (otherLeg != null)
            {
                // Only the edited values are compared; Segment, IsIncluded and IsError are
                // ignored. The string comparisons are ordinal and case-sensitive, and the date
                // comparison uses ticks only, ignoring DateTimeKind.
                if (
                    otherLeg.SegmentNumber.Equals(this.SegmentNumber)
                    && otherLeg.Carrier == this.Carrier
                    && otherLeg.FlightNumber == this.FlightNumber
                    && otherLeg.From == this.From
                    && otherLeg.To == this.To
                    && otherLeg.DepartureDateEdit.Equals(this.DepartureDateEdit)
                    && otherLeg.SelectedSegmentStatusValue == this.SelectedSegmentStatusValue
                    && otherLeg.CabinCode == this.CabinCode
                    )
                {
                    equals = true;
                }
            }

            return equals;
        }

        private void Init()
        {
            // The GDS is read once per instance from the active connection, so the status list
            // follows the connection that was open at construction. Every link in this chain must
            // be set before a model is created.
            this.currentGds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;

            this.FieldsToUpdate = new List<EditLegUpdateField>();
        }

        private string GetRealCarrierCode(string carrierCode)
        {
            string realCode = carrierCode;

            string[] BSCarrierCodes = new string[] { "BS", "NS" };  //US-Bangla Airlines carrier code coming as BS (flightStats service)
            string BNCarrierCode = "BN"; // real code
            // The match ignores case. A null code matches nothing and is returned unchanged.
            if (BSCarrierCodes.Any((cc) => cc.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase)))
            {
                realCode = BNCarrierCode;
            }

            return realCode;
        }

        /// <summary>
        /// Gets the segment status list for the given GDS.
        /// </summary>
        /// <param name="currentGds">The current GDS</param>
        /// <returns>The segment statuses available for the given GDS</returns>
        private Collection<SegmentStatus> GetSegmentStatus(Gds currentGds)
        {
            Collection<SegmentStatus> statusCollection = new Collection<SegmentStatus>();

            // An unhandled GDS falls through both branches and yields an empty list.
            if (currentGds.Equals(Gds.Elsavan))
            {
                foreach (var status in EnumerableDescriptionHelper.GetValues(typeof(SegmentStatusElsavan)))
                {
                    // Only each entry's Value reaches SegmentStatus; any description returned by
                    // the helper is dropped.
                    statusCollection.Add(new SegmentStatus(status.Value));
                }
            }
            else if (currentGds.Equals(Gds.Worldspan))
            {
                foreach (var status in EnumerableDescriptionHelper.GetValues(typeof(SegmentStatusApollo)))
                {
                    statusCollection.Add(new SegmentStatus(status.Value));
                }
            }

            return statusCollection;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged
    }
}
