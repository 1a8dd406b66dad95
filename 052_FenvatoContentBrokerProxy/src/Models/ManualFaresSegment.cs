/*
 * Binds one flight segment to the manual fare view; only IsSelected raises PropertyChanged, so
 * selection changes reach a bound view while changes to the flight details go unannounced.
 */
using System.ComponentModel;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ManualFaresSegment : INotifyPropertyChanged
    {
        #region Properties

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string ACCode { get; set; }
        public string FlightNumber { get; set; }
        public string StatusCode { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string CabinClass { get; set; }
        /// <summary>
        /// Dates, times and the seat count are kept as strings; nothing here parses them or checks
        /// their format.
        /// </summary>
        public string StartDate { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string NumberOfSeats { get; set; }
        /// <summary>
        /// SegmentNumber and the carrier fields carry no notification; SegmentNumber defaults to 0.
        /// </summary>
        public int SegmentNumber { get; set; }
        public string PlatingCarrier { get; set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));            
        }

        #endregion
    }
}
