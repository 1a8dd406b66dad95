/*
 * Shows the alternative itinerary options of one host shopping option as a separate terminal
 * screen, with a back link that restores the screen it was opened from.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Common;

    /// <summary>
    /// Interaction logic for MoreFlightsScreen.xaml
    /// </summary>
    public partial class MoreFlightsScreen : SmartParagraph
    {        
        public FlightShopOption ShopOption { get; set; }

        public bool IsUnbookedRequest { get; set; }

        public bool IsSameDayFlights { get; set; }

        public PositionedFlowDocument PreviousScreen { get; set; }

        public MoreFlightsScreen(FlightShopOption shopOption, bool isUnbookedRequest, PositionedFlowDocument shopScreen, bool isSameDayFlights)
        {
            this.InitializeComponent();
            this.ShopOption = shopOption;
            this.IsUnbookedRequest = isUnbookedRequest;
            this.IsSameDayFlights = isSameDayFlights;
            this.PreviousScreen = shopScreen;
            this.AddOptions();
            DataContext = this;
        }

        /// <summary>
        /// Adds one ShoppingOption control per itinerary option except the first, passing the
        /// option's position as both its index and its displayed number, so numbering starts at 1.
        /// A shop option with only one itinerary option adds nothing.
        /// </summary>
        private void AddOptions()
        {            
            int optionCount = 0;

            foreach (FlightGroupCollection histoGroupCollection in ShopOption.ItineraryOptions)
            {
                if (optionCount == 0)
                {
                    optionCount++;
                }
                else
                {
                    ShoppingOption shopOption = new ShoppingOption(this.ShopOption, this.IsUnbookedRequest, true, false, optionCount, optionCount, this.IsSameDayFlights);
                
                    this.OptionsSpan.Inlines.Add(shopOption);
                    optionCount++;
                }
            }
        }

        /// <summary>
        /// Puts PreviousScreen back into the current terminal control.
        /// </summary>
        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.PreviousScreen, true);
        }
    }
}
