/*
 * Renders one fare-related segment row of a filed fare display. The constructor turns the
 * segment's filed fare info into display strings: fare basis with ticket designator, start date,
 * baggage allowance, and not-valid-before and not-valid-after dates. Only after that does it set
 * DataContext so that the markup bindings find them filled. The fare basis is shown as a link
 * unless the caller turns links off, in which case it is swapped for plain text in the same place.
 * Clicking the link builds fare search criteria from the fare construction and the ptc, and opens
 * the "ShowFareFinder" plugin command with them and the parent window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.DesktopHelper;
using System.Globalization;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    /// <summary>
    /// Interaction logic for SegmentLine.xaml
    /// </summary>
    public partial class SegmentLine : Span
    {
        /// <summary>
        /// Kept only for the fare basis link click, where it builds the search criteria.
        /// </summary>
        private FareConstruction fareConstruction;

        string ptc = string.Empty;
        public SegmentLine(FareRelatedSegment segment, FareConstruction construction, string PTC, bool showFareBasisLinks)
        {
            InitializeComponent();
            this.RelatedSegment = segment;
            this.fareConstruction = construction;
            this.ptc = PTC;
            // Every formatter reads RelatedSegment.FiledFareInfo, so the segment must be assigned
            // before this line and carry non-null FiledFareInfo.
            FormatFareBasisCode();
            FormatStartDate();
            FormatBaggageAllowance();
            FormatNotValidBeforeDate();
            FormatNotValidAfterDate();
            // Set after the display fields, so that the markup's bindings read them filled.
            this.DataContext = this;

            if (!showFareBasisLinks)
            {
                RemoveFareBasisLink();
            }
            
        }

        public FareRelatedSegment RelatedSegment { get; set; }
        public string FareBasisCode { get; private set; }
        public string StartDate { get; private set; }
        public string BaggageAllowance { get; private set; }
        public string NotValidBeforeDate { get; private set; }
        public string NotValidAfterDate { get; private set; }

        private void FormatFareBasisCode()
        {
            // The designator follows a slash only when present, so a basis "ABC" with designator
            // "XY" gives "ABC/XY" and without one just "ABC".
            StringBuilder linkText = new StringBuilder(RelatedSegment.FiledFareInfo.FareBasis);
            if (!string.IsNullOrEmpty(RelatedSegment.FiledFareInfo.TicketDesignator))
            {
                linkText.Append("/");
                linkText.Append(RelatedSegment.FiledFareInfo.TicketDesignator);
            }

            FareBasisCode = linkText.ToString();
        }

        private void FormatStartDate()
        {
            // In the upper-case form of the not-valid dates below: "05MAR".
            StartDate = RelatedSegment.StartDate.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper();
        }

        private void FormatBaggageAllowance()
        {
            StringBuilder baggageAllowance = new StringBuilder("");
            // A null allowance shows the fixed "CHARGES MAY APPLY" text; otherwise the allowance
            // object's own ToString is shown.
            if (RelatedSegment.FiledFareInfo.BaggageAllowance == null)
            {
                baggageAllowance.Append("CHARGES MAY APPLY");
            }
            else
            {
                baggageAllowance.Append(RelatedSegment.FiledFareInfo.BaggageAllowance.ToString());
            }

            BaggageAllowance = baggageAllowance.ToString();
        }

        private void FormatNotValidBeforeDate()
        {
            StringBuilder linkText = new StringBuilder("");
            // With no date the property is an empty string, so the bound field shows nothing; a
            // date of the 5th of March gives "NB-05MAR" after the invariant "Mar" is uppercased.
            if (RelatedSegment.FiledFareInfo.NotValidBeforeDate != null)
            {
                linkText.Append("NB");
                linkText.Append("-");
                linkText.Append(RelatedSegment.FiledFareInfo.NotValidBeforeDate.Value.ToString("ddMMM", CultureInfo.InvariantCulture));
            }

            NotValidBeforeDate = linkText.ToString().ToUpper();
        }

        private void FormatNotValidAfterDate()
        {
            StringBuilder linkText = new StringBuilder("");
            if (RelatedSegment.FiledFareInfo.NotValidAfterDate != null)
            {
                linkText.Append("NA");
                linkText.Append("-");
                // Built the same way as the not-valid-before field, with the "NA-" prefix.
                linkText.Append(RelatedSegment.FiledFareInfo.NotValidAfterDate.Value.ToString("ddMMM", CultureInfo.InvariantCulture));
            }

            NotValidAfterDate = linkText.ToString().ToUpper();
        }

        private void RemoveFareBasisLink()
        {
            // The plain run is inserted right after the link before the link is removed, so the
            // text keeps the link's position among the span's inlines.
            SmartRun plainText = new SmartRun();
            plainText.PadRight = 14;
            plainText.BoundText = FareBasisCode;
            this.Inlines.InsertAfter(FareBasisLink, plainText);
            this.Inlines.Remove(FareBasisLink);


        }

        private void FareBasisLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An empty ptc falls back to "ADT", and the fallback is stored in the field, so later
            // clicks reuse it.
            if (string.IsNullOrEmpty(ptc)) { ptc = "ADT"; }
            AirfareSearch fareSearchObject = fareConstruction.GetFareSearchCriteria(RelatedSegment, ptc);
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("SearchCriteria", fareSearchObject);
            
            SmartpointWindow parentWindow = Globals.App.UIHelper.LookForParentTypeInLogicalTree<SmartpointWindow>(this) as SmartpointWindow;
            parameters.Add("ParentWindow", parentWindow);

            try
            {
                // Errors raised while the fare finder command runs are shown in a dialog rather
                // than escaping the click handler.
                Globals.App.HostContainer.InvokePluginCommand("ShowFareFinder", parameters, null);
            }
            catch (Exception ex)
            {
                Globals.App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

    }
}
