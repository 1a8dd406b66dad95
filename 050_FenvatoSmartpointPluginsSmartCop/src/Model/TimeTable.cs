using System.ComponentModel;
using Fenvato.Smartpoint.Plugins.SmartCopy.Interface;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for rows of time table
    /// </summary>
    public class TimeTable : INotifyPropertyChanged, ISelectable
    {
        #region Constructor

        /// <summary>
        /// Time table model constructor
        /// </summary>
        public TimeTable()
        {
            // Schedule rows start selected, so every row is copied unless the user unticks it; no
            // handler is attached yet, so the event reaches nobody.
            this.IsSelected = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Event handler for Property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Private

        /// <summary>
        /// Holds if time table row is selected or not
        /// </summary>
        private bool _isSelected;

        #endregion

        #region Public

        /// <summary>
        /// Set or Get start date to apply schedule
        /// </summary>
        public string FromDate { get; set; }
        
        /// <summary>
        /// Set or Get end date of schedule
        /// </summary>
        public string ToDate { get; set; }

        /// <summary>
        /// Set or Get Mon operation status
        /// </summary>
        public string Mon { get; set; }

        /// <summary>
        /// Set or Get Tue operation status
        /// </summary>
        public string Tue { get; set; }

        /// <summary>
        /// Set or Get Wed operation status
        /// </summary>
        public string Wed { get; set; }

        /// <summary>
        /// Set or Get Thu operation status
        /// </summary>
        public string Thu { get; set; }

        /// <summary>
        /// Set or Get Fri operation status
        /// </summary>
        public string Fri { get; set; }

        /// <summary>
        /// Set or Get Sat operation status
        /// </summary>
        public string Sat { get; set; }

        /// <summary>
        /// Set or Get Sun operation status
        /// </summary>
        public string Sun { get; set; }

        /// <summary>
        /// Set or Get origin of the flight
        /// </summary>
        public string Origin { get; set; }

        /// <summary>
        /// Set or Get destination of the flight
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Set or Get departure time of the flight
        /// </summary>
        public string DepartureTime { get; set; }

        /// <summary>
        /// Set or Get arrival time of the flight
        /// </summary>
        public string ArrivalTime { get; set; }

        /// <summary>
        /// Set or Get flight number
        /// </summary>
        public string FlightNumber { get; set; }

        /// <summary>
        /// Set or Get carrier of the flight
        /// </summary>
        public string Carrier { get; set; }

        /// <summary>
        /// Set or Get equipment of the flight
        /// </summary>
        public string Equipment { get; set; }

        /// <summary>
        /// Set or Get more information
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Set or Get flight is selected or not
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // The event is raised even when the value is unchanged, so bound check boxes
                // refresh on each assignment.
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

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
            // Copying to a local means a handler removed after the null check cannot cause a null
            // call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        #endregion

    }
}
