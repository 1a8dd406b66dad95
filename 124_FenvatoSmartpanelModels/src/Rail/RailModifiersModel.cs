/*
 * Keeps a rail leg's modifier choices as bindable properties that raise PropertyChanged on every
 * set. Nothing links a value to its flag: a via station or code can be stored while its flag is
 * false, and it stays in place when the flag is cleared.
 */
using System;
using System.ComponentModel;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Rail;

namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// The modifiers of a rail leg: up to two via stations, the most connections and the fare
    /// flexibility, each with the flag that says whether it is asked for. A new model asks for
    /// none of them.
    /// </summary>
    [Serializable]
    public class RailModifiersModel : IRailModifiersModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The via stations are held as interface references and are not marked non-serialized, so
        /// they travel with the model whenever it is serialized.
        /// </summary>
        private IRailStationModel singleVia;
        private IRailStationModel doubleVia;
        /// <summary>
        /// None of these fields is initialized here, so the enums begin at their zero value and the
        /// four flags at false.
        /// </summary>
        private ConnectionType maximunConnectionsCode;
        private FlexibilityType flexibilityCode;
        private bool isFlexibilitySelected;
        private bool isConnectionsSelected;
        private bool isSingleVia;
        private bool isDoubleVia;

        /// <summary>
        /// Subscribers are left out of serialization, so a restored model starts with no listeners
        /// and the raise does nothing until one subscribes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public IRailStationModel SingleVia
        {
            get { return this.singleVia; }
            // Setting DoubleVia neither requires SingleVia to be set nor changes IsDoubleVia.
            set { this.singleVia = value; this.OnPropertyChanged("SingleVia"); }
        }

        public IRailStationModel DoubleVia
        {
            get { return this.doubleVia; }
            set { this.doubleVia = value; this.OnPropertyChanged("DoubleVia"); }
        }

        public ConnectionType MaximunConnectionsCode
        {
            get { return this.maximunConnectionsCode; }
            set { this.maximunConnectionsCode = value; this.OnPropertyChanged("MaximunConnectionsCode"); }
        }

        public FlexibilityType FlexibilityCode
        {
            get { return this.flexibilityCode; }
            set { this.flexibilityCode = value; this.OnPropertyChanged("FlexibilityCode"); }
        }

        public bool IsFlexibilitySelected
        {
            get { return this.isFlexibilitySelected; }
            set { this.isFlexibilitySelected = value; this.OnPropertyChanged("IsFlexibilitySelected"); }
        }

        public bool IsConnectionsSelected
        {
            get { return this.isConnectionsSelected; }
            set { this.isConnectionsSelected = value; this.OnPropertyChanged("IsConnectionsSelected"); }
        }

        public bool IsSingleVia
        {
            get { return this.isSingleVia; }
            set { this.isSingleVia = value; this.OnPropertyChanged("IsSingleVia"); }
        }

        public bool IsDoubleVia
        {
            get { return this.isDoubleVia; }
            set { this.isDoubleVia = value; this.OnPropertyChanged("IsDoubleVia"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
