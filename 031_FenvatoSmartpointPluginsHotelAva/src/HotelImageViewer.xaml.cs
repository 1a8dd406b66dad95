/*
 * Shows a hotel's image page in an embedded browser control, with the address built from the
 * property identifier.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelImageViewer.xaml
    /// </summary>
    public partial class HotelImageViewer : System.Windows.Controls.UserControl
    {
        public HotelImageViewer(string propertyIdentifier)
        {
            this.InitializeComponent();
            // String.Format puts propertyIdentifier unchanged into the query string; new Uri
            // throws if the result is not a valid URI.
            var imagesURL = String.Format("http://www.vfmii.net/exc/aspquery?command=invoke&ipid={0}&pop=N&ripid=PARTNER_ID&tpl=490&ids=ACCOUNT_ID", propertyIdentifier);
            this.Browser.Source = new Uri(imagesURL);
            this.DataContext = this;
        }
    }
}
