/*
 * Renders a car availability response as a WPF paragraph of numbered vendor location lines grouped
 * under category headers. The constructor stores the plugin, terminal, search, response and insert
 * position, then calls AddLines, which appends headers and lines to AvailLines and records each
 * line in Lines by its number.
 */
using System.Collections.Generic;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

#region Using Directives

using System.Windows;
using System.Windows.Controls;

#endregion

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for CarIndexScreen.xaml
    /// </summary>
    public partial class CarIndexScreen : SmartParagraph
    {
        public CarIndexScreen(Fenvato.Smartpoint.Common.HostPlugin plugin, TEControl terminal, CarAvailabilitySearch carSearch, CarAvailabilityResponse carResponse, int? insertAfter)
        {
            InitializeComponent();

            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            ParentPlugin = plugin;
            TerminalControl = terminal;
            CarSearch = carSearch;
            CarResponse = carResponse;
            // Lines must exist before AddLines runs, because AddLines derives line numbers from
            // its count.
            this.Lines = new Dictionary<int, CarIndexLine>();

            InsertAfter = insertAfter;

            // Lets XAML bindings resolve against this object's properties.
            this.DataContext = this;

            AddLines();
        }

        public Fenvato.Smartpoint.Common.HostPlugin ParentPlugin { get; set; }
        public CarAvailabilitySearch CarSearch { get; set; }
        public TEControl TerminalControl { get; set; }
        public Dictionary<int, CarIndexLine> Lines { get; private set; }
        public CarAvailabilityResponse CarResponse { get; set; }
        public int? InsertAfter { get; set; }

        private void AddLines()
        {
            CarVendorLocation vl = new CarVendorLocation();

            // Starting at zero gives the first location a header unless its Category is the zero
            // value.
            CarPickupLocation lastCat = 0;

            foreach (CarVendorLocation cvl in CarResponse.VendorLocations)
            {

                if (lastCat != cvl.Category)
                {
                    CarIndexAreaHeader hdr = new CarIndexAreaHeader(cvl, CarSearch, CarResponse, InsertAfter);
                    this.AvailLines.Inlines.Add(hdr);
                    lastCat = cvl.Category;
                }

                // Line numbers start at 1; the third location gets 3.
                int lineNo = this.Lines.Count + 1;
                CarIndexLine carIndexLine = new CarIndexLine(cvl, lineNo, CarSearch, InsertAfter);

                this.Lines.Add(lineNo, carIndexLine);

                this.AvailLines.Inlines.Add(carIndexLine);
            }

            return;
        }
    }
}
