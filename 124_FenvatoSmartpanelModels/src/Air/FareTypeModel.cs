/*
 * Wraps a FareType value for binding and display. FareCode is derived from it on each read, and
 * ToString formats the code followed by the enum's description.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Models.Helpers;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;


namespace Fenvato.Smartpanel.Models.Air
{
    [Serializable]
    public class FareTypeModel : IFareTypeModel, INotifyPropertyChanged
    {
        FareType fareType;
        public FareType FareType
        {
            get { return this.fareType; }
            // Only FareType is announced, so bindings to FareCode are not notified when FareType
            // changes.
            set { this.fareType = value; this.OnPropertyChanged("FareType"); }
        }

        public string FareCode
        {
            get { return ExtensionMethods.ParseToFareTypeCode(this.FareType); }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override string ToString()
        {
            // This uses First, so a FareType with no matching description entry throws
            // InvalidOperationException here. CabinClassModel.ToString uses FirstOrDefault
            // instead.
            return string.Format("{0} - {1}", this.FareCode, EnumerableDescriptionHelper.GetValues(typeof(FareType)).First(x => x.Key.ToString() == this.FareType.ToString()).Value);
        }
    }
}
