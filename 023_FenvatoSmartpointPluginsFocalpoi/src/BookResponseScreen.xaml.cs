using System.Media;
using System.Windows;
using System.Windows.Controls;
using Fenvato.CrypticConverter;
using Fenvato.CrypticConverter.Commands.DataStructures;
using Fenvato.CrypticConverter.Commands.DataStructures.Air;
using Fenvato.CrypticConverter.Interfaces;
using Fenvato.CrypticConverter.FareModel;
using Fenvato.CrypticConverter.Vpc;
using Fenvato.DesktopHelper.Entity;
using Fenvato.DesktopHelper.Services;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Entity;
using Fenvato.Smartpoint.Infrastructure;
using Fenvato.Smartpoint.Interface;
using Fenvato.TravelData;
using Fenvato.TravelData.Builtins.SinglePcc.Air;


namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// Interaction logic for BookResponseScreen.xaml
    /// </summary>
    public partial class BookResponseScreen : SmartParagraph
    {

        /// <summary>
        /// Only loads the markup; the spans start empty.
        /// </summary>
        public BookResponseScreen()
            : base()
        {
            // InitializeComponent builds the four spans declared in the XAML (SellHeader,
            // SellSpan, StoreFareHeader, StoreFareSpan); their fields stay null until it runs, so
            // keep any code that touches them after this call.
            InitializeComponent();
        }





    }
}
