/*
 * Lists every low-cost trip solution except the first as option elements and lets the user go
 * back. The constructor saves the solutions, the unbooked flag and the previous document, then
 * builds the list at once. The back link hands the saved document back to the current terminal
 * control.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost
{
    public partial class MoreFlightsScreen : SmartParagraph
    {
        public Collection<LccTripSolution> ShopOptions { get; set; }
        public bool IsUnbookedRequest { get; set; }
        public PositionedFlowDocument PreviousScreen { get; set; }

        public MoreFlightsScreen(Collection<LccTripSolution> shopOptions, bool isUnbookedRequest, PositionedFlowDocument flowDoc)
        {
            InitializeComponent();
            ShopOptions = shopOptions;
            IsUnbookedRequest = isUnbookedRequest;
            PreviousScreen = flowDoc;

            // Must run after InitializeComponent, which creates OptionsSpan from the markup; a
            // null ShopOptions throws here.
            AddOptions();
        }

        private void AddOptions()
        {
            int i = 0;
            foreach (var option in ShopOptions)
            {
                // With three solutions, the first is skipped, the second is numbered 1 and the
                // third 2.
                if (i == 0)
                {
                    // This is to keep the same numbering and ignore the first
                    // option
                    i++;
                    continue;
                }
                LccShoppingOption optionUiElem = new LccShoppingOption(null, option.FlightShopOptions, option.TotalFareAmount, IsUnbookedRequest, false, false, i, i, true, option.GroundTime);
                OptionsSpan.Inlines.Add(optionUiElem);
                i++;
            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Shows the saved document again instead of building a new one.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, PreviousScreen, true);
        }
    }
}
