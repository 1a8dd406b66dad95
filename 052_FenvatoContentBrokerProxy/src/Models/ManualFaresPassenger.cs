/*
 * Binds one passenger to the manual fare view: selection, id, name, type and type code raise
 * PropertyChanged when set, while the numbering fields, age and specific type code are
 * auto-properties that announce nothing.
 */
using System.ComponentModel;
using Fenvato.TravelData;
using System;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ManualFaresPassenger : INotifyPropertyChanged
    {
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { 
                isSelected = value;
                OnPropertyChanged("IsSelected");    
            }
        }
        
        private int passengerId;
        public int PassengerId
        {
            get { return passengerId; }
            set { 
                passengerId = value;
                OnPropertyChanged("PassengerId");
            }
        }

        /// <summary>
        /// These three numbers default to 0 and change without notification, so a bound view does
        /// not refresh when they are set later.
        /// </summary>
        public int PassengerNumber { get; set; }
        public int FirstNameNumber { get; set; }
        public int LastNameNumber { get; set; }

        private string name;
        public string Name
        {
            get { return name; }
            set { 
                name = value;
                OnPropertyChanged("Name");
            }
        }
        
        private PassengerType passengerType;
        public PassengerType PassengerType
        {
            get { return passengerType; }
            set { 
                passengerType = value;
                OnPropertyChanged("PassengerTypeCode");
            }
        }
        
        private string passengerTypeCode;
        public string PassengerTypeCode
        {
            get { return passengerTypeCode; }
            set { 
                passengerTypeCode = value;
                OnPropertyChanged("PassengerTypeCode");
            }
        }

        /// <summary>
        /// A nullable byte, so it holds 0 to 255, or null when unknown.
        /// </summary>
        public byte? Age { get; set; }

        public string SpecificPassengerTypeCode { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises only when a handler is attached; the name passed must match a property name for a
        /// binding to refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }        
    }
}
