/*
 * Defines a SmartParagraph screen whose content and layout come from its XAML markup, with code
 * here only constructing it.
 */
using System.Media;
using System.Windows;
using System.Windows.Controls;
using Fenvato.CrypticConverter;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;


namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// Interaction logic for BookResponseScreen.xaml
    /// </summary>
    public partial class BookResponseScreen : SmartParagraph
    {

        public BookResponseScreen()
            : base()
        {
            // Loads the XAML-declared content, so named elements are usable only after this call.
            InitializeComponent();
        }





    }
}
