/*
 * Renders one keyword line under a hotel description; clicking the hotel name swaps the terminal
 * content for a screen on that keyword, which receives the parent description screen and the
 * captured terminal position.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.TravelData;
using System.Collections.Generic;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for KeywordLine.xaml
    /// </summary>
    public partial class KeywordLine : System.Windows.Documents.Span
    {

        public Keyword Keyword
        {
            get;
            private set;
        }

        public int LineNumber
        {
            get;
            private set;
        }

        public HotelProperty Hotel
        {
            get;
            private set;
        }

        public KeywordLine(Keyword keyword, int lineNumber, HotelProperty hotel)
        {
            InitializeComponent();

            Keyword = keyword;
            LineNumber = lineNumber;
            Hotel = hotel;

            if (lineNumber % 2 == 0) {
                Inlines.Remove(EvenLineBreak);
            }
            this.DataContext = this;
        }

        private void HotelNameLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Null unless the line sits in a Span whose parent is a HotelDescriptionScreen; a
            // parent that is not a Span makes this access throw.
            HotelDescriptionScreen parentParagraph = (this.Parent as Span).Parent as HotelDescriptionScreen;

            PositionedFlowDocument savedPosition = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

            HotelDescriptionItemScreen screen = new HotelDescriptionItemScreen(Hotel, Keyword, LineNumber, parentParagraph, savedPosition);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
        }
    }
}
