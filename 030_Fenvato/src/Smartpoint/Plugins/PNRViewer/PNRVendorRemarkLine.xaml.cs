/*
 * Shows one vendor remark as a Span. The constructor builds a short vendor tag, then FillData adds
 * the creation time and date to the remark and wraps the result. The first part goes into the
 * bound VRemark, and any remainder is appended as extra rows after the XAML content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Fenvato.TravelData;

using Fenvato.Smartpoint.Animations;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRVendorRemarkLine.xaml
    /// </summary>
    public partial class PNRVendorRemarkLine : Span
    {
        #region Properties.-
        public BookingFileVendorRemark VendorRemarkProperty { get; private set; }
        public String VTypeVendor { get; set; }
        public String VRemark { get; set; }
        #endregion

        #region Constructor.-
        public PNRVendorRemarkLine(Fenvato.TravelData.BookingFileVendorRemark vendorRemark)
        {
            InitializeComponent();
            this.VendorRemarkProperty = vendorRemark;
            // The tag is the first character of the vendor type's ToString plus the vendor code; a
            // type named Hotel with code XY gives HXY.
            this.VTypeVendor = (this.VendorRemarkProperty.VendorType).ToString().Substring(0, 1) + this.VendorRemarkProperty.VendorCode;
            FillData();
            DataContext = this;
        }
        #endregion

        private void FillData()
        {
            string remarkText = "";
            remarkText = "*" + this.VendorRemarkProperty.Remark + " " + Common.formatedTime(this.VendorRemarkProperty.CreatedDateTime) + "Z " + Common.formatedDate(this.VendorRemarkProperty.CreatedDateTime);
            // The first row holds at most 52 characters and each further row at most 64, so a
            // 150-character remark becomes rows of 52, 64 and 34.
            if (remarkText.Length <= 52) { this.VRemark = remarkText; }
            else
            {
                this.VRemark = remarkText.Substring(0, 52);
                remarkText = remarkText.Substring(52);
                while (remarkText.Length > 0)
                {
                    // Each continuation row begins with a LineBreak appended to this Span, so it
                    // follows whatever the XAML placed before it.
                    this.Inlines.Add(new LineBreak());
                    if (remarkText.Length > 64)
                    {
                        this.Inlines.Add(remarkText.Substring(0, 64));
                        remarkText = remarkText.Substring(64);
                    }
                    else
                    {
                        this.Inlines.Add(remarkText);
                        break;
                    }
                }
            }
        }
    }
}
