/*
 * Defines a bindable record for one flight segment, used on its own and as the base for the
 * multi-segment AirAvailModel row. Most fields are plain auto-properties that raise no change
 * notification, and only IsSelected raises it here. The virtual members let AirAvailModel replace
 * single-flight values with logic derived from its segment list. Derived classes raise
 * notifications through the protected OnPropertyChanged overloads.
 */
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;
using System.ComponentModel;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    public class AirAvailSegment : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Segments start selected, so every new instance counts as chosen until it is cleared.
        /// </summary>
        public AirAvailSegment()
        {
            IsSelected = true;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public string OriginCode { get; set; }
        public string OriginName { get; set; }
        public string DestinationCode { get; set; }
        public string DestinationName { get; set; }
        public string DepartureTime { get; set; }
        public virtual string ArrivalDate { get; set; }
        public virtual string ArrivalTime { get; set; }
        public virtual string CarrierCode { get; set; }
        public virtual string CarrierName { get; set; }
        public virtual string FlightNumber { get; set; }
        public virtual string AircraftType { get; set; }
        public string TotalPrice { get; set; }
        /// <summary>
        /// A single segment always reports "Direct". Origin and Destination always use the "Name
        /// (Code)" form, whatever the LocationContent setting is, unlike AirAvailModel.
        /// </summary>
        public virtual string Connections { get { return "Direct"; } }
        public virtual string Origin { get { return string.Format("{0} ({1})", OriginName, OriginCode); } }
        public virtual string Destination { get { return string.Format("{0} ({1})", DestinationName, DestinationCode); } }
        public string Id { get; set; }
        public string DepartureDate { get; set; }
        public bool IsCodeShare { get; set; }
        public virtual string OperatingCarrier { get; set; }
        public virtual string OperatingCarrierCode { get; set; }
        public virtual string FareBasis { get; set; }
        /// <summary>
        /// Reads the stored setting on each access and raises no notification when it changes.
        /// </summary>
        public bool ShowGridHeader { get { return Properties.Settings.Default.ShowGridHeader; } }

        protected void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // subscriber list, even if a handler unsubscribes in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, args);
        }
    }
}
