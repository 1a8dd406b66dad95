/*
 * Wraps a ClassOfService value for binding and display. CabinCode is derived on each read from the
 * class of service and from whether the connection is Apollo, and ToString pairs that code with
 * the enum's description.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Models.Helpers;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;

namespace Fenvato.Smartpanel.Models.Air
{
    [Serializable]
    public class CabinClassModel : ICabinClassModel, INotifyPropertyChanged
    {
        ClassOfService classOfService;
        public ClassOfService ClassOfService
        {
            get { return this.classOfService; }
            set { this.classOfService = value; this.OnPropertyChanged("ClassOfService"); }
        }

        public string CabinCode
        {
            // The code is recomputed on every read. Setting ClassOfService raises a notification
            // only for ClassOfService, not for CabinCode.
            get { return ExtensionMethods.ParseToSimpleCabinCode(this.ClassOfService, CommonHelper.IsApolloConnection()); }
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
            string description = string.Empty;
            // The description entry is matched by comparing enum names as text. AsBooked always
            // displays as 'As Booked', whatever its stored description, so the result is the cabin
            // code followed by ' - As Booked'.
            var cos = EnumerableDescriptionHelper.GetValues(typeof(ClassOfService)).FirstOrDefault(x => x.Key.ToString() == this.ClassOfService.ToString());
            description = cos.Value;
            if ((ClassOfService)cos.Key == ClassOfService.AsBooked)
            {
                description = "As Booked";
            }
            return string.Format("{0} - {1}", this.CabinCode, description);
        }
    }
}
