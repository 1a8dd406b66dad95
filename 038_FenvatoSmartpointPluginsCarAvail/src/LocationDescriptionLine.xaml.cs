using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{

    /// <summary>
    /// Interaction logic for LocationDescriptionLine.xaml
    /// </summary>
    public partial class LocationDescriptionLine : Span
    {
        /// <summary>
        /// Initializes a new instance of the LocationDescriptionLine class.
        /// </summary>
        /// <param name="removeLineBreak">Flag to remove LineBreak</param>
        /// <param name="crypticCommand">Cryptic command</param>
        /// <param name="lineNumber">Line number in response</param>
        /// <param name="menuItemName">Menu item name</param>
        /// <param name="menuItemDescription">Menu item description</param>
        public LocationDescriptionLine(bool removeLineBreak, string crypticCommand, int lineNumber, string menuItemName, string menuItemDescription)
        {
            InitializeComponent();
            this.LineNumber = lineNumber;
            this.MenuItemName = menuItemName;
            this.MenuItemDescription = menuItemDescription;
            this.CrypticCommand = crypticCommand;

            // The first item of a two-column response row drops its line break so the second item
            // continues on the same visual line.
            if (removeLineBreak)
            {
                this.Inlines.Remove(EvenLineBreak);
            }

            // start using data bind for as many pieces as possible
            this.DataContext = this;
        }

        public int LineNumber { get; set; }

        public string MenuItemName { get; set; }

        public string MenuItemDescription { get; set; }

        public string CrypticCommand { get; set; }

        private void MenuItemLink_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowDescription();
        }

        public void ShowDescription()
        {
            // Assumes the line sits in a Span whose parent is a LocationDescriptionScreen; any
            // other nesting makes the cast throw.
            var locationsDescriptionParagraph = (LocationDescriptionScreen)((Span)this.Parent).Parent;
            LocationDescriptionItemScreen ldip = new LocationDescriptionItemScreen(CrypticCommand, this.LineNumber, locationsDescriptionParagraph);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, ldip, true);
        }
    }
}
