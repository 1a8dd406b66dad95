using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for hotel availability
    /// </summary>
    public class Hotel : INotifyPropertyChanged, ISelectable
    {
        #region Fields

        /// <summary>
        /// Holds if hotel is selected or not
        /// </summary>
        private bool _isSelected;

        #endregion

        #region Constructor

        /// <summary>
        /// Model hotel availability default constructor
        /// </summary>
        public Hotel()
        {
            // New rows start selected, so an offer is copied unless the user unticks it; no
            // handler is attached yet, so the event fires to nobody.
            this.IsSelected = true;
        }

        #endregion

        #region Properties

        #region Public

        /// <summary>
        /// Event handler for Property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set or Get value for hotel selection
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // The event is raised even when the value does not change, so bound views refresh
                // on every assignment.
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Set or Get hotel ID
        /// </summary>
        public string HotelId { get; set; }

        /// <summary>
        /// Set or Get hotel name
        /// </summary>
        public string HotelName { get; set; }

        /// <summary>
        /// Set or Get hotel rating
        /// </summary>
        public double Rating { get; set; }

        /// <summary>
        /// Set or Get chain
        /// </summary>
        public string Chain { get; set; }

        /// <summary>
        /// Set or Get chain code
        /// </summary>
        public string ChainCode { get; set; }

        /// <summary>
        /// Set or Get distance from metropolis or miles to search
        /// </summary>
        public decimal Distance { get; set; }

        /// <summary>
        /// Set or Get max price of the room category
        /// </summary>
        public double MaxPrice { get; set; }

        /// <summary>
        /// Set or Get min price of the room category
        /// </summary>
        public double MinPrice { get; set; }

        /// <summary>
        /// Set or Get address of hotel
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Set or Get hotel availability
        /// </summary>
        public string Availability { get; set; } 

        /// <summary>
        /// Set or Get BAR code for room category
        /// </summary>
        public string BAR { get; set; }

        /// <summary>
        /// Gets hotel info
        /// </summary>
        public string Info
        {
            // string.Format writes a null Availability or BAR as empty text, so Info never holds
            // the word null. Example: "AV" and "RAC" give "AVRAC".
            get { return string.Format("{0}{1}", this.Availability, this.BAR); }
        }

        /// <summary>
        /// Set or Get direction to hotel from an Airport
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// Set or Get rate currency
        /// </summary>
        public string Currency { get; set; } 

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the name in event args so the virtual overload stays the single point where the
        /// event is raised.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying to a local means a handler removed between the check and the call cannot
            // cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion
    }
}
