/*
 * Renders one hotel of a hotel index as a line of bound inline text. The vendor code link toggles
 * a single decode section at the end of the line. The hotel name link swaps the terminal content
 * for a description screen, which receives the parent index screen and the captured terminal
 * position.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.TravelData;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.DesktopHelper;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelIndexLine.xaml
    /// </summary>
    public partial class HotelIndexLine : System.Windows.Documents.Span
    {
        private bool showVendorDecode = false;

        public int LineNumber { get; set; }

        public HotelProperty Property { get; set; }

        /// <summary>
        /// Computed on each read from Property.Direction through Common.GetCompassPoint.
        /// </summary>
        public string Direction

        {
            get
            {
                return Common.GetCompassPoint(Property.Direction);
            }
        }

        public string BestAvailableRateParticipant {
            get;
            set;
        }
        public HotelIndexLine(HotelProperty property, int lineNumber)
        {
            InitializeComponent();
            Property = property;
            LineNumber = lineNumber;
            BestAvailableRateParticipant = Common.SetBestAvailableRateParticipant(Property.BestAvailableRateParticipant);
            // A hotel with no address gets a run of spaces inserted after the hotel name link as
            // padding.
            if(property != null && String.IsNullOrEmpty(property.Address)) {
                Inlines.InsertAfter(this.HotelNameLink, new Run("                      "));   
            }
            // Set last, after Property and the other bound values are filled.
            this.DataContext = this;
        }

        private void VendorCodeLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            showVendorDecode = !showVendorDecode;
            UpdateDecodeSection();
        }

        private void HotelNameLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Needs this line inside a Span whose parent is a HotelIndexScreen; otherwise
            // parentParagraph is null, or the access throws if the direct parent is not a Span.
            HotelIndexScreen parentParagraph = (this.Parent as Span).Parent as HotelIndexScreen;
            
            PositionedFlowDocument savedPosition = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            HotelDescriptionScreen screen = new HotelDescriptionScreen(Property, parentParagraph, savedPosition);

            TEControl terminalWindow = App.UIHelper.CurrentTEControl;
            App.UIHelper.SetTerminalContent(terminalWindow, screen, true);
        }

        private void AddressLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HotelImageViewer imageViewer = new HotelImageViewer(this.Property.PropertyIdentifier);
            HotelAvailability.BrowserWindow.Content = imageViewer;
            HotelAvailability.BrowserWindow.Show();
        }

        private void UpdateDecodeSection()
        {
            // Any HotelIndexDecodeSection already at the end is dropped first, so clicks
            // alternate: the first adds a vendor section and the second removes it.
            if (Inlines.LastInline.GetType() == typeof(HotelIndexDecodeSection)) {
                Inlines.Remove(Inlines.LastInline);
            }
            if (showVendorDecode)
            {
                HotelIndexDecodeSection decodeSection = new HotelIndexDecodeSection(showVendorDecode);
                decodeSection.Property = this.Property;
                Inlines.Add(decodeSection);
            }
        }
    }
}
