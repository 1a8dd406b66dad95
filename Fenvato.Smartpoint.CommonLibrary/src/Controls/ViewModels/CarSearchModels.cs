using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>An entry of a car pick-up or drop-off location list.</summary>
    public class CarLocationModel
    {
        public string Description { get; set; }

        /// <summary>The rental desk; null for "any location in the city".</summary>
        public CarVendorLocation VendorLocation { get; set; }

        public EnumLibrary.TypeItem TypeItem { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }

    /// <summary>A car type offered by the search form.</summary>
    public class VehicleTypeModel
    {
        public CarType CarType { get; set; }

        public override string ToString()
        {
            return this.CarType == null ? string.Empty : this.CarType.PseudoTypeCode + " - " + this.CarType.Description;
        }
    }

    /// <summary>The car type part of the search form: a type from the list, or a typed pseudo type code.</summary>
    public class VehicleTypeViewModel : SimpleViewModelBase
    {
        private ObservableCollection<VehicleTypeModel> vehicleTypeCollection;

        private VehicleTypeModel selectedVehicleType;

        private string vehiclePseudoTypeText;

        /// <summary>The car types of the travel data cache, read when first shown.</summary>
        public ObservableCollection<VehicleTypeModel> VehicleTypeCollection
        {
            get
            {
                if (this.vehicleTypeCollection == null)
                {
                    this.vehicleTypeCollection = new ObservableCollection<VehicleTypeModel>(CarType.Search(string.Empty, true).Select(t => new VehicleTypeModel { CarType = t }));
                }

                return this.vehicleTypeCollection;
            }
        }

        public VehicleTypeModel SelectedVehicleType
        {
            get { return this.selectedVehicleType; }
            set
            {
                this.selectedVehicleType = value;
                this.OnPropertyChanged("SelectedVehicleType");
                if (value != null && value.CarType != null)
                {
                    this.VehiclePseudoTypeText = value.CarType.PseudoTypeCode;
                }
            }
        }

        /// <summary>Pseudo type code of the car asked for (four letters, * for any); empty for any car.</summary>
        public string VehiclePseudoTypeText
        {
            get { return this.vehiclePseudoTypeText; }
            set { this.vehiclePseudoTypeText = value; this.OnPropertyChanged("VehiclePseudoTypeText"); }
        }
    }

    /// <summary>A line of the rate list of the car search: a vendor and the numbers to quote for it.</summary>
    public class RateSearchModel
    {
        /// <summary>Two-letter code of the car rental vendor.</summary>
        public string Vendor { get; set; }

        public string CorporateDiscount { get; set; }

        public string LoyaltyNumber { get; set; }

        public string PromotionalCode { get; set; }

        public string TourNumber { get; set; }
    }
}
