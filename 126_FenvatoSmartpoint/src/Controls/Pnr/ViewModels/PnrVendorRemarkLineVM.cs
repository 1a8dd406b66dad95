#region Usings

using System.Collections.ObjectModel;
using System.Globalization;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.TravelData;

#endregion

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Vendor remark lines view model
    /// </summary>
    public class PnrVendorRemarkLineVM : Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase
    {
        #region Properties

        /// <summary>
        /// The PnrVendor Remark Line View
        /// </summary>
        public PnrVendorRemarkLine PnrVendorRemarkLine
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Vendor remark line value
        /// </summary>
        public string VRemark
        {
            get
            {
                return remark;
            }
            set
            {
                remark = value;
                OnPropertyChanged("VRemark");
            }
        }

        /// <summary>
        /// Vendor remark prefix, made up of RM and the type of remark
        /// </summary>
        public string VRemarkPrefix
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Type of vendor and the vendor code
        /// </summary>
        public string VTypeVendor
        { 
            get; 
            set; 
        }

        /// <summary>
        /// View model of <see cref="Fenvato.TravelData.BookingFileVendorRemark"/> 
        /// </summary>
        public BookingFileVendorRemark VendorRemarkProperty
        {
            get; 
            private set;
        }

        /// <summary>
        /// Data from vendor remark in a list
        /// </summary>
        public Collection<string> InformationList
        {
            get
            {
                return informationList;
            }
            private set
            {
                informationList = value;
                OnPropertyChanged("InformationList");
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of <see cref="Fenvato.Smartpoint.Controls.Pnr.ViewModels.PnrVendorRemarkLineVM"/> 
        /// </summary>
        public PnrVendorRemarkLineVM(BookingFileVendorRemark vendorRemark, PnrVendorRemarkLine pnrVendorRemarkLine)
        {
            // The list is created before anything else so that it is never null, even if a later
            // step throws. Nothing in this class adds to it.
            InformationList = new Collection<string>();
            VendorRemarkProperty = vendorRemark;            
            PnrVendorRemarkLine = pnrVendorRemarkLine;            
            VRemarkPrefix = string.Format(CultureInfo.InvariantCulture, "RM{0}", VendorRemarkProperty.RemarkPrefix);
            // Only the first character of the vendor type name is kept, followed by a hyphen and
            // the vendor code. An enum value whose name is "Hotel" with code "XX" gives "H-XX".
            VTypeVendor = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", VendorRemarkProperty.VendorType.ToString().Substring(0, 1), VendorRemarkProperty.VendorCode);
            FillData();
        }
        #endregion

        #region Variables

        /// <summary>
        /// Vendor remark raw data
        /// </summary>
        private string remark;

        private Collection<string> informationList;
        #endregion

        #region Functions

        /// <summary>
        /// Fill the properties with the values of remarks
        /// </summary>
        private void FillData()
        {
            // The remark text comes first, then the time, then the date, each separated by two
            // spaces. The order is time then date, the reverse of the vendor locator line.
            var stringDate = string.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2}", VendorRemarkProperty.Remark, VendorRemarkProperty.CreatedDateTime.ToHHMMFormatString(), Common.FormatedDate(VendorRemarkProperty.CreatedDateTime));
            VRemark = stringDate;
        }
        #endregion
    }
}
