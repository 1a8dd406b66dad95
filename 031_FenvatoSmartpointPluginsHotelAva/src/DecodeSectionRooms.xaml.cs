/*
 * Wraps a currency code, upper-cased, as the bound data of a small inline section.
 */
using System;
using System.Windows;
using System.Windows.Documents;

using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for DecodeSectionRooms.xaml
    /// </summary>
    public partial class DecodeSectionRooms : System.Windows.Documents.Span
    {
        public DecodeSectionRooms(string currency)
        {
            this.InitializeComponent();
            // ToUpper uses the current culture; a null currency throws NullReferenceException.
            this.Currency = currency.ToUpper();
            this.DataContext = this;
        }

        public string Currency { get; set; }


    }
}
