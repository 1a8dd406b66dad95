/*
 * Shows a currency code as a clickable part of a fare display header. A click opens a fixed-size
 * window holding a ChangeCurrencyControl for the stored search criteria. The static CurrencyWindow
 * field is shared by every instance and tracks the last window opened, so the next click closes
 * it. Creating any new CurrencyLine clears that reference.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// Interaktionslogik für CurrencyLine.xaml
    /// </summary>
    public partial class CurrencyLine : Span
    {
        public static SmartpointWindow CurrencyWindow = null;
        public string CurrencyCode { get; set; }

        public HostPlugin ParentPlugin { get; set; }
        
        public AirfareSearch SearchCriteria { get; set; }

        public CurrencyLine(string currencyCode, AirfareSearch searchCriteria)
        {
            InitializeComponent();
            CurrencyCode = currencyCode;
            // After this, a window opened from an earlier instance is no longer tracked, so a
            // later click will not close it.
            CurrencyWindow = null;
            SearchCriteria = searchCriteria;
            // Bindings in the markup read CurrencyCode and the other properties from this
            // instance.
            this.DataContext = this;
        }

        /// <summary>
        /// Opens change currency window
        /// </summary>
        private void currencyLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SmartpointWindow window = SmartpointWindow.CreateControl("CurrencySmartWindow");
            window.Title = TranslationManager.Instance.Translate("ALTERNATIVE_CURRENCY_TITLE_WINDOW").ToString();

            ChangeCurrencyControl changeCurrency = new ChangeCurrencyControl(SearchCriteria);
            window.Content = changeCurrency;

            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ResizeMode = ResizeMode.NoResize;
            window.Owner = App.UIHelper.CurrentTEControl.GetParentWindow();
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Showing the window while Topmost is true brings it in front of the owner. Clearing
            // Topmost afterwards lets other windows cover it again.
            window.Topmost = true;
            window.Show();
            window.Topmost = false;
            window.Show();

            // The previous window is closed only after the new one is shown.
            if (CurrencyWindow != null)
            {
                CurrencyWindow.Close();
            }
            CurrencyWindow = window;
        }
    }
}
