/*
 * Bindable wrapper around a single IATA string that raises PropertyChanged only when the new value
 * differs by ordinal comparison.
 */
using System;
using System.ComponentModel;

namespace Fenvato.Controls.Models.Booking
{
    public class IataDetailsDisplayModel : INotifyPropertyChanged
    {
        private string _iata;

        public string Iata
        {
            get { return _iata; }
            set
            {
                if (string.Equals(_iata, value)) return;
                _iata = value;
                OnPropertyChanged(nameof(Iata));
            }
        }

        /// <summary>
        /// NonSerialized keeps the event's subscribers out of serialized state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
