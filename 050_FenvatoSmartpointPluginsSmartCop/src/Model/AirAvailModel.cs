/*
 * Models a display row for availability or shopping results that can stand for one flight or for a
 * connection made of several segments. When Segments holds two or more entries, many getters stop
 * using the row's own values. Arrival and destination then come from the last segment, and carrier
 * and fare basis become "Multiple" when segments differ. Per-flight fields read as empty. Location
 * text follows the LocationContent setting on each read. Setters write through to the base
 * properties and raise PropertyChanged. Changing the contents of Segments raises no notification
 * for these derived values, so bound views see new results only when they read again.
 */
using System;
using System.Linq;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;
using System.Collections.ObjectModel;
using System.Windows;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    public class AirAvailModel : AirAvailSegment, ISelectable
    {
        private string _arrivalDate;
        private string _arrivalTime;
        private ObservableCollection<AirAvailSegment> _segments;
        private ObservableCollection<AirAvailSegment> _inboundSegments;

        /// <summary>
        /// Starts selected, with empty collections, so the visibility getters can read Count right
        /// after construction.
        /// </summary>
        public AirAvailModel()
        {
            IsSelected = true;
            Segments = new ObservableCollection<AirAvailSegment>();
            InboundSegments = new ObservableCollection<AirAvailSegment>();
        }
       
        public bool IsExpanded { get; set; }
        /// <summary>
        /// With two or more segments the getter returns the last segment's arrival and ignores the
        /// stored value. The setter still stores that value, and it shows again if the segments
        /// drop below two.
        /// </summary>
        public override string ArrivalDate {
            get {
                if (HasSegment())
                {
                    return Segments.Last().ArrivalDate;
                }
                return _arrivalDate;
            }
            set {
                _arrivalDate = value;
                base.ArrivalDate = value;
                OnPropertyChanged("ArrivalDate");
            }
        }

        public override string ArrivalTime
        {
            get {
                if (HasSegment())
                {
                    return Segments.Last().ArrivalTime;
                }
                return _arrivalTime;
            }
            set
            {
                _arrivalTime = value;
                base.ArrivalTime = value;
                OnPropertyChanged("ArrivalTime");
            }
        }

        /// <summary>
        /// LocationContent 0 gives the name, 1 the code, 2 "Name (Code)", and any other value the
        /// name, for example "London (LHR)" for 2. Unlike Destination, Origin never consults
        /// Segments.
        /// </summary>
        public override string Origin
        {
            get
            {
                var option = Properties.Settings.Default.LocationContent;
                switch (option)
                {
                    case 0:
                        return this.OriginName;
                    case 1:
                        return this.OriginCode;
                    case 2:
                        return string.Format("{0} ({1})", this.OriginName, this.OriginCode);
                    default:
                        return this.OriginName;
                }
            }
        }

        public override string Destination
        {
            get
            {
                var option = Properties.Settings.Default.LocationContent;
                // With two or more segments the final destination comes from the last segment.
                // Otherwise the row's own destination fields are used.
                var Name = HasSegment() ? Segments.Last().DestinationName: this.DestinationName;
                var Code = HasSegment() ? Segments.Last().DestinationCode: this.DestinationCode;
                switch (option)
                {
                    case 0:
                        return Name;
                    case 1:
                        return Code;
                    case 2:
                        return string.Format("{0} ({1})", Name, Code);
                    default:
                        return Name;
                }
            }
        }

        public override string CarrierName
        {
            get
            {
                if (HasSegment())
                {
                    // Distinct on an anonymous type compares by value, so segment carriers A, A, B
                    // count as 2 and return "Multiple". A, A count as 1 and fall through to the
                    // row's own name.
                    var result = Segments.Select(x => new { CarrierName = x.CarrierName }).Distinct().Count();
                    if (result > 1)
                        return "Multiple";
                }
                return base.CarrierName;
            }
            set
            {
                base.CarrierName = value;
                OnPropertyChanged("CarrierName");
            }
        }


        public override string CarrierCode
        {
            get
            {
                if (HasSegment())
                {
                    var result = Segments.Select(x => new { CarrierCode = x.CarrierCode }).Distinct().Count();
                    if (result > 1)
                        return "Multiple";
                }
                return base.CarrierCode;
            }
            set {
                base.CarrierCode = value;
                OnPropertyChanged("CarrierCode");
            }
        }

        public override string FlightNumber
        {
            get
            {
                // Empty whenever HasSegment is true. The value set here is stored and returns once
                // fewer than two segments remain.
                if (HasSegment()) return string.Empty;
                return base.FlightNumber;
            }
            set {
                base.FlightNumber = value;
                OnPropertyChanged("FlightNumber");
            }
        }

        public override string OperatingCarrier
        {
            get
            {
                if (HasSegment()) return string.Empty;
                return base.OperatingCarrier;
            }
            set
            {
                base.OperatingCarrier = value;
                OnPropertyChanged("OperatingCarrier");
            }
        }

        public override string OperatingCarrierCode
        {
            get
            {
                if (HasSegment()) return string.Empty;
                return base.OperatingCarrierCode;
            }
            set
            {
                base.OperatingCarrierCode = value;
                OnPropertyChanged("OperatingCarrierCode");
            }
        }

        public override string AircraftType
        {
            get
            {
                if (HasSegment()) return string.Empty;
                return base.AircraftType;
            }
            set
            {
                base.AircraftType = value;
                OnPropertyChanged("AircraftType");
            }
        }

        public ObservableCollection<AirAvailSegment> Segments
        {
            get { return _segments; }
            set
            {
                _segments = value;
                OnPropertyChanged("Segments");
            }
        }

        public ObservableCollection<AirAvailSegment> InboundSegments
        {
            get { return _inboundSegments; }
            set
            {
                _inboundSegments = value;
                OnPropertyChanged("InboundSegments");
            }
        }

        /// <summary>
        /// Availability rows always use GetConnectionText. Shopping rows that are not returns and
        /// have segments do the same. Return rows with more than two segments give "Multiple".
        /// Return rows with one or two segments, and any shopping row with no segments, give
        /// "Direct".
        /// </summary>
        public override string Connections
        {
            get {
                if (!this.IshShopping)
                {
                    //avail
                    return GetConnectionText();
                }
                if (Segments != null && Segments.Any())
                {
                    if (IsReturn)
                    {
                        if(Segments.Count > 2)
                            return "Multiple";
                    }else{
                        return GetConnectionText();
                    }
                }
                return "Direct";
            }
        }

        public Visibility RowDetailsVisibility { get {
                // Collapsed only when both the outbound and inbound collections are empty.
                if (Segments.Count <= 0  && InboundSegments.Count <= 0)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            } }
        public Visibility ShowSegmentVisibility
        {
            get
            {
                if(Segments.Count <= 0){
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public override string FareBasis
        {
            get
            {
                if (HasSegment())
                {
                    var result = Segments.Select(x => new { FareBasis = x.FareBasis }).Distinct().Count();
                    if (result > 1)
                        return "Multiple";
                }
                return base.FareBasis;
            }
            set
            {
                base.FareBasis = value;
                OnPropertyChanged("FareBasis");
            }
        }

        public bool IshShopping { get; set; }
        public bool IsReturn { get; set; }

        /// <summary>
        /// True only for two or more segments. A list with a single segment is treated the same as
        /// no list.
        /// </summary>
        public bool HasSegment()
        {
            return Segments != null && Segments.Any() && Segments.Count() > 1;
        }

        /// <summary>
        /// The stop count is Segments.Count minus 1, and the listed places are the origin codes of
        /// every segment after the first. For segments JFK-ORD, ORD-DEN, DEN-SFO the result is "2 "
        /// + Text_Stops + " (ORD,DEN)". One stop uses Text_Stop, and zero or one segment gives
        /// "Direct".
        /// </summary>
        string GetConnectionText()
        {
            var text = ((this.Segments.Count - 1) > 1) ? Resources.Text_Stops : Resources.Text_Stop;
            var loc = string.Join(",", this.Segments.Skip(1).Select(x => x.OriginCode).ToList());
            string connections = "";
            if (Segments != null && Segments.Count > 1)
            {
                connections = string.Format("{0} {1} ({2})", this.Segments.Count - 1, text, loc);
            }
            else
            {
                connections = "Direct";
            }
            return connections;
        }
    }
}
