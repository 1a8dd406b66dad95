/*
 * Shows one flight segment's booking classes as a row of clickable hyperlinks in an availability
 * display and turns clicks or context-menu choices into seat sells. Setting BookingClasses pads
 * the line with spaces, fills the first links with class text and colors, and removes the unused
 * links. The setter reads LineNumber, IsJourneyTimeRequested and MaximumNumberOfBookingClasses, so
 * those must be set before it. A click records a class on the segment; once every leg of its
 * connection group has a class, ProcessSegmentSellRequest sends either a low-cost-carrier
 * availability command or the SellAirSegments plugin command. The _isSelected flag and the
 * segment's BookingClass carry the selection from one click to the next.
 */
namespace Fenvato.Smartpoint.Plugins.AirAvailability;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

public partial class BookingClassGroup
{
    #region Private Fields
    /// <summary>
    /// Backing list for BookingClasses; its order matches the order of the hyperlinks, and the
    /// context-menu handlers index into it by position.
    /// </summary>
    private List<AirBookingClass> _bookingClasses;
    /// <summary>
    /// True after this group has a highlighted class; it makes the next click either confirm that
    /// class or clear the selection.
    /// </summary>
    private bool _isSelected;
    #endregion

    #region Initializations
    public BookingClassGroup()
    {
        this.InitializeComponent();
        // Bindings declared in the XAML resolve against this control's own properties.
        this.DataContext = this;
    }
    #endregion

    #region Properties
    public Int32 LineNumber { get; set; }

    /// <summary>
    /// Depends on ParentLine, so it throws an InvalidCastException if the parent is not an
    /// AvailabilityLine.
    /// </summary>
    public AirSegment Segment => this.ParentLine.Segment;

    public AvailabilityLine ParentLine => (AvailabilityLine)this.Parent;

    /// <summary>
    /// Walks up the logical tree from the AvailabilityLine to its Span and then to the screen.
    /// Lines under the span named SponsoredAvailLines sit one Span deeper, so that extra level is
    /// skipped first.
    /// </summary>
    public AvailabilityScreen AirScreen
    {
        get
        {
            AvailabilityLine line = (AvailabilityLine)this.Parent;
            Span span = (Span)line.Parent;

            if (span.Name == "SponsoredAvailLines")
            {
                span = (Span)span.Parent;
            }

            return (AvailabilityScreen)span.Parent;
        }
    }

    public Int32 MaximumNumberOfBookingClasses { get; set; }

    public Boolean IsJourneyTimeRequested { get; set; }

    public List<AirBookingClass> BookingClasses
    {
        get
        {
            return _bookingClasses;
        }

        set
        {
            _bookingClasses = value;

            // Let's make some spaces so AIR doc will look like native availability doc
            Int32 spaces = 58 - (_bookingClasses.Count * 3);

            if (IsJourneyTimeRequested)
            {
                spaces -= 6;
            }

            this.LineIndent.Text = string.Empty.PadLeft(spaces, ' ');
            this.SetBookingClasses();

            // Pads the first line on the right so that later columns line up. For example, a
            // maximum of 10 classes with 7 shown appends (10 - 7) * 3 = 9 spaces after the
            // classes.
            if (_bookingClasses.Count < this.MaximumNumberOfBookingClasses && this.LineNumber == 1)
            {
                Int32 spaces2 = (this.MaximumNumberOfBookingClasses - _bookingClasses.Count) * 3;
                this.BicSpan.Inlines.Add(string.Empty.PadLeft(spaces2, ' '));
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Restores the unselected colors on every class link in this group. Links with no
    /// AirBookingClass in their Tag are skipped. The _isSelected flag is not changed here.
    /// </summary>
    public void DeselectClasses()
    {
        IEnumerable<Hyperlink> hyperlinks = this.BicSpan.Inlines.OfType<Hyperlink>();

        // The query is evaluated again on each Count and ElementAt, so it always reflects the
        // current inlines.
        for (Int32 i = 0; i < hyperlinks.Count(); i++)
        {
            Hyperlink link = hyperlinks.ElementAt(i);
            AirBookingClass bookingClass = (AirBookingClass)link.Tag;

            if (bookingClass != null)
            {
                this.SetBookingClassColors((Hyperlink)link, bookingClass.ClassAvailability, false);
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Binds the template's hyperlinks to _bookingClasses by position, so BookingClasses must
    /// already be assigned.
    /// </summary>
    private void SetBookingClasses()
    {
        // The first line of a group starts on the current row, so its indent and line break are
        // dropped.
        if (this.LineNumber == 1)
        {
            this.Inlines.Remove(this.LineIndent);
            this.Inlines.Remove(this.CarriageReturn);
        }

        IEnumerable<Hyperlink> hyperlinks = this.BicSpan.Inlines.OfType<Hyperlink>();

        // set the text of the Hyperlink equal to the available booking class
        // then set the color of Hyperlink based on available letters
        // otherwise remove the unused Hyperlink and its leading space
        for (Int32 bookingClassIndex = 0; bookingClassIndex < hyperlinks.Count(); bookingClassIndex++)
        {
            Hyperlink link = hyperlinks.ElementAt(bookingClassIndex);

            // set the context menu headers
            MenuItem contextMenu = (MenuItem)link.ContextMenu.Items[0];
            contextMenu.Header = TranslationManager.Instance.Translate("AIR_BIC_CONTEXT_MENU_SELL_HK").ToString();

            string sellText = string.Empty;
            // Only Amadeus and Elsavan hosts get a translated passive-sell label. Every other host
            // falls through to the fixed text below.
            Gds hostName = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            if (hostName == Gds.Amadeus)
            {
                sellText = TranslationManager.Instance.Translate("AIR_BIC_CONTEXT_MENU_SELL_AK").ToString();
            }
            else if (hostName == Gds.Elsavan)
            {
                sellText = TranslationManager.Instance.Translate("AIR_BIC_CONTEXT_MENU_SELL_GK").ToString();
            }
            else
            {
                sellText = "MENU ITEM TEXT NOT FOUND";
            }

            MenuItem sellHeader = (MenuItem)link.ContextMenu.Items[1];
            sellHeader.Header = sellText;

            // set availability text and color
            if (bookingClassIndex < this.BookingClasses.Count)
            {
                AirBookingClass bookingClass = this.BookingClasses[bookingClassIndex];
                // The first Run inside the link holds the display text, for example "Y9" or "YL".
                Run bookingClassText = link.Inlines.OfType<Run>().ElementAt(0);
                bookingClassText.Text = this.GetBicString(bookingClass);
                bookingClassText.Style = (Style)this.FindResource("LinkedRun");
                this.SetBookingClassColors((Hyperlink)link, bookingClass.ClassAvailability, false);
            }
            else
            {
                // The Run just before an unused link is its separating space, so it is removed
                // together with the link to keep the row's spacing.
                if (link.PreviousInline != null && link.PreviousInline.GetType().Equals(typeof(Run)))
                {
                    this.BicSpan.Inlines.Remove(link.PreviousInline);
                }

                this.BicSpan.Inlines.Remove(link);
                bookingClassIndex -= 1;
            }
        }
    }

    /// <summary>
    /// Builds the class code followed by either its numeric seat count or a status letter. For
    /// example, class Y with 9 seats gives "Y9", and class Y with no number and a waitlisted status
    /// gives "YL". Unknown statuses, and any value not listed, leave a single space, as in "Y ".
    /// </summary>
    private string GetBicString(AirBookingClass bic)
    {
        string result = bic.BookingClass;

        if (bic.NumericAvailability.HasValue)
        {
            result = result + bic.NumericAvailability.ToString();
        }
        else
        {
            string letter = " ";

            switch (bic.ClassAvailability)
            {
                case ClassAvailability.Available:
                    letter = "A";
                    break;
                case ClassAvailability.Restricted:
                    letter = "R";
                    break;
                case ClassAvailability.WaitListed:
                    letter = "L";
                    break;
                case ClassAvailability.Closed:
                    letter = "C";
                    break;
            }

            result = result + letter;
        }

        return result;
    }

    /// <summary>
    /// Unselected links get a foreground by availability, set through resource references so that
    /// they follow later changes to those resources. A selected link is drawn inverted: the screen
    /// background color becomes its foreground and InfoColor its background.
    /// </summary>
    private void SetBookingClassColors(Hyperlink link, ClassAvailability classAvail, Boolean isClassSelected)
    {
        if (!isClassSelected)
        {
            AirBookingClass val = (AirBookingClass)link.Tag;
            ClassAvailability classAvailability = classAvail;

            switch (classAvailability)
            {
                case ClassAvailability.Available:
                    link.SetResourceReference(Control.ForegroundProperty, "ActionColor");
                    break;
                case ClassAvailability.Restricted:
                case ClassAvailability.WaitListed:
                    link.SetResourceReference(Control.ForegroundProperty, "OtherColor");
                    break;
                case ClassAvailability.Unknown:
                case ClassAvailability.Closed:
                    link.SetResourceReference(Control.ForegroundProperty, "DefaultTextColor");
                    break;
                // Values not listed keep whatever foreground the link already had.
                default:
                    break;
            }

            link.Background = (SolidColorBrush)this.FindResource("ScreenBackground");
        }
        else
        {
            link.Foreground = (SolidColorBrush)this.FindResource("ScreenBackground");
            link.Background = (SolidColorBrush)this.FindResource("InfoColor");
        }
    }

    /// <summary>
    /// A closed class with no numeric availability ignores the click.
    /// </summary>
    private void BookingClass_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
    {
        Hyperlink link = (Hyperlink)sender;
        AirBookingClass bookingClass = (AirBookingClass)link.Tag;

        if (!bookingClass.NumericAvailability.HasValue && bookingClass.ClassAvailability == ClassAvailability.Closed)
        {
            return;
        }

        // First click: clears the selections on other lines and on this line, then records the
        // class and request status on the segment and highlights the link. It sells at once only
        // if every leg of the connection group already has a class.
        if (!this._isSelected)
        {
            // deselect all the other lines in the availabiltiy screen
            this.AirScreen.DeselectOtherLineGroups(this.ParentLine);

            // deselect the booking classes for this specific booking class group
            this.ParentLine.DeselectBookingClasses();

            // set the segments booking class availability
            this.Segment.BookingClass = bookingClass.BookingClass;

            // A waitlisted or closed choice is requested as a waitlist. Any other choice is
            // requested as a normal sell.
            if (bookingClass.ClassAvailability == ClassAvailability.WaitListed || bookingClass.ClassAvailability == ClassAvailability.Closed)
            {
                this.Segment.RequestStatus = AirSegmentRequestStatus.Waitlist;
            }
            else
            {
                this.Segment.RequestStatus = AirSegmentRequestStatus.NormalSell;
            }

            // set the new colors of the selected the segments booking class availability
            this.SetBookingClassColors((Hyperlink)sender, bookingClass.ClassAvailability, true);
            this._isSelected = true;

            // Ensure that all the segments have the class selected for both host and SP
            Collection<AirSegment> segments = this.Segment.GetConnectionGroup();

            if (this.CheckAllLegsSelectedForSell(segments))
            {
                // NumberOfPax from the bottom toolbar is passed as the count to sell.
                Int32 numberOfSegments = this.AirScreen.BottomToolbar.NumberOfPax;
                this.ProcessSegmentSellRequest(segments, numberOfSegments);
            }
        }
        else
        {
            // A second click on the already recorded class is read as confirmation. The class must
            // be Available on every connecting leg; it is then copied to all of them and sold.
            if (this.Segment.BookingClass == bookingClass.BookingClass)
            {
                Collection<AirSegment> segments = this.Segment.GetConnectionGroup();

                // Ensure that all the segments have the class available
                if (this.CheckAllLegsHasClassTypeAvailable(segments, bookingClass.BookingClass))
                {
                    // apply the booking class to all the connecting segments
                    for (Int32 segIndex = 0; segIndex < segments.Count; segIndex++)
                    {
                        segments[segIndex].BookingClass = this.Segment.BookingClass;
                    }

                    var numberOfOccup = this.AirScreen.BottomToolbar.NumberOfPax;
                    this.ProcessSegmentSellRequest(segments, numberOfOccup);
                }
                else
                {
                    App.UIHelper.ShowMessageDialog(bookingClass.BookingClass + " class not available on all connecting flights");
                }
            }
            else
            {
                // Clicking a different class while one is selected clears the segment's class and
                // the flag and redraws the clicked link as unselected, so the next click starts a
                // new selection.
                this.Segment.BookingClass = null;
                this.SetBookingClassColors((Hyperlink)sender, bookingClass.ClassAvailability, false);
                this._isSelected = false;
            }
        }
    }

    /// <summary>
    /// Returns true only when the low-cost interceptor is present, every segment's carrier is an
    /// interceptor carrier, each carrier equals the previous segment's carrier under !=, and no
    /// segment is a passive request. Any failed check returns false at once. An empty collection
    /// returns the initial false.
    /// </summary>
    private Boolean IsIntecepterAvailabilityRequestRequired(Collection<AirSegment> segments)
    {
        Boolean result = false;

        // Check LCC validation rules
        if (!AirAvailablityFactory.IsLccInterceptorPresent())
        {
            return false;
        }

        AirVendor carrier = null;

        foreach (AirSegment segment in segments)
        {
            if (AirAvailablityFactory.IsLowCostInterceptorCarrier(segment.Carrier.Code))
            {
                if (carrier != null && segment.Carrier != carrier)
                {
                    // Querries mixed LCC
                    result = false;
                    break;
                }

                if (segment.RequestStatus == AirSegmentRequestStatus.Passive)
                {
                    // Passive sell
                    result = false;
                    break;
                }

                result = true;
            }
            else
            {
                result = false;
                break;
            }

            carrier = segment.Carrier;
        }

        return result;
    }

    /// <summary>
    /// Returns true when every leg has a non-empty booking class, and also for an empty collection.
    /// This overload serves the click path, which passes the whole connection group.
    /// </summary>
    private Boolean CheckAllLegsSelectedForSell(Collection<AirSegment> segments)
    {
        foreach (AirSegment leg in segments)
        {
            if (string.IsNullOrEmpty(leg.BookingClass))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The same check for a List. The context-menu path uses it with the legs other than this
    /// segment.
    /// </summary>
    private Boolean CheckAllLegsSelectedForSell(List<AirSegment> segments)
    {
        foreach (AirSegment leg in segments)
        {
            if (string.IsNullOrEmpty(leg.BookingClass))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Requires each leg to list the class with status Available. A leg where the class is only
    /// Restricted or WaitListed fails. An empty collection passes.
    /// </summary>
    private Boolean CheckAllLegsHasClassTypeAvailable(Collection<AirSegment> segments, String classType)
    {
        foreach (AirSegment leg in segments)
        {
            Int32 numOfAvailClassType = leg.BookingClassAvailability.Where(p => p.BookingClass == classType && p.ClassAvailability == ClassAvailability.Available).Count();

            if (numOfAvailClassType == 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Despite its name, numberOfSegments receives the passenger count and is forwarded as the
    /// number of seats.
    /// </summary>
    private void ProcessSegmentSellRequest(Collection<AirSegment> segments, Int32 numberOfSegments)
    {
        Gds gds = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

        // Send command through LCC interpreter only if all the conditions are fullfilled
        if (gds == Gds.Amadeus && this.IsIntecepterAvailabilityRequestRequired(segments))
        {
            // The command is built from the screen's search, not from the segments. For example, a
            // 5 March departure from LHR to CDG becomes "A05MARLHRCDG*" followed by this segment's
            // carrier code. Invariant culture fixes the English month abbreviation, which ToUpper
            // then capitalizes.
            AirAvailabilitySearch searchParams = this.AirScreen.SearchParameters;

            String sellCommand = "A" +
                searchParams.DepartureDate.ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture) +
                searchParams.Origin.Code +
                searchParams.Destination.Code +
                "*" +
                Segment.Carrier.Code;

            App.HostContainer.SendHostCommand(sellCommand.ToUpper(), App.UIHelper.CurrentTEControl, true);
        }
        else
        {
            this.SellSegments(segments, numberOfSegments);

            // reset the segment booking classes after a sell is required
            foreach (AirSegment leg in segments)
            {
                leg.BookingClass = string.Empty;
            }
        }
    }

    /// <summary>
    /// Delegates the sell to the screen's parent plugin through the host container, passing the
    /// segments, seat count, terminal and a request to display results.
    /// </summary>
    private void SellSegments(Collection<AirSegment> segments, Int32 numberOfSeats)
    {
        TEControl terminalControl = this.AirScreen.TerminalControl;
        HostPlugin airPlugin = this.AirScreen.ParentPlugin;

        String functionName = "SellAirSegments";

        Dictionary<String, Object> parameters = new Dictionary<String, Object>();
        parameters.Add("Segments", segments);
        parameters.Add("NumberOfSeats", numberOfSeats);
        parameters.Add("DisplayResults", true);
        parameters.Add("Terminal", terminalControl);

        Dictionary<String, Object> results = App.HostContainer.InvokePluginCommand(functionName, parameters, airPlugin);
        // The Dictionary indexer throws if the result has no ExceptionMessage entry. A non-empty
        // message is shown to the user in a dialog.
        String exceptionMessage = results["ExceptionMessage"].ToString();

        if (!string.IsNullOrEmpty(exceptionMessage))
        {
            App.UIHelper.ShowMessageDialog(exceptionMessage);
        }
    }

    /// <summary>
    /// bookingClassIndex is a position in _bookingClasses and must be below its count, or the
    /// indexer throws.
    /// </summary>
    private void ProcessContextMenuAction(Int32 bookingClassIndex, AirSegmentRequestStatus requestStatus)
    {
        // Sell and passive sell using the context menus
        // get other BCG legs from the connection group that are not selected
        Collection<AirSegment> connectionGroup = this.Segment.GetConnectionGroup();
        var otherBcgLegs = connectionGroup.Where(p => !p.Equals(this.Segment)).ToList();
        Boolean sellApplicableToAllLegs = false;

        // When other legs lack a class, this leg's choice is only recorded and highlighted and the
        // user is asked to select the remaining segments. No sell is sent on that path.
        if (otherBcgLegs.Count > 0)
        {
            if (this.CheckAllLegsSelectedForSell(otherBcgLegs))
            {
                sellApplicableToAllLegs = true;
            }
            else
            {
                AirBookingClass newBic = this._bookingClasses[bookingClassIndex];

                // deselect previously selected class
                this.AirScreen.DeselectOtherLineGroups(this.ParentLine);
                this.ParentLine.DeselectBookingClasses();

                // set the new booking class
                this.Segment.BookingClass = newBic.BookingClass;

                // A passive request is kept as passive. Otherwise, a waitlisted or closed class
                // becomes a waitlist request; a Restricted class keeps the requested status on
                // this path.
                if (requestStatus == AirSegmentRequestStatus.Passive)
                {
                    this.Segment.RequestStatus = AirSegmentRequestStatus.Passive;
                }
                else if (newBic.ClassAvailability == ClassAvailability.WaitListed || newBic.ClassAvailability == ClassAvailability.Closed)
                {
                    this.Segment.RequestStatus = AirSegmentRequestStatus.Waitlist;
                }
                else
                {
                    this.Segment.RequestStatus = requestStatus;
                }

                // set the new colors
                Hyperlink newLink = this.GetHyperlink(newBic);
                if (newLink != null)
                {
                    this.SetBookingClassColors(newLink, newBic.ClassAvailability, true);
                    this._isSelected = true;
                }

                String message = TranslationManager.Instance.Translate("AIR_BIC_PLEASE_SELECT_ALL_SEGMENTS").ToString();

                App.UIHelper.ShowMessageDialog(message);
            }
        }
        else
        {
            sellApplicableToAllLegs = true;
        }

        // Reached for a single-leg group or once all the other legs have classes. The whole
        // connection group is sold, and then every line on the screen is deselected.
        if (sellApplicableToAllLegs)
        {
            this.Segment.BookingClass = this._bookingClasses[bookingClassIndex].BookingClass;

            // A passive request marks every leg passive, not just this one.
            if (requestStatus == AirSegmentRequestStatus.Passive)
            {
                foreach (AirSegment segment in otherBcgLegs)
                {
                    segment.RequestStatus = AirSegmentRequestStatus.Passive;
                }

                this.Segment.RequestStatus = AirSegmentRequestStatus.Passive;
            }
            else if (this._bookingClasses[bookingClassIndex].ClassAvailability == ClassAvailability.WaitListed ||
                     this._bookingClasses[bookingClassIndex].ClassAvailability == ClassAvailability.Restricted ||
                     this._bookingClasses[bookingClassIndex].ClassAvailability == ClassAvailability.Closed)
            {
                this.Segment.RequestStatus = AirSegmentRequestStatus.Waitlist;
            }
            else
            {
                this.Segment.RequestStatus = requestStatus;
            }

            Int32 numberOfPassengers = this.AirScreen.BottomToolbar.NumberOfPax;
            this.ProcessSegmentSellRequest(connectionGroup, numberOfPassengers);

            this.AirScreen.DeselectAllLines();
        }
    }

    /// <summary>
    /// Matches by reference equality on Tag and returns null when no link in BicSpan carries that
    /// booking class.
    /// </summary>
    private Hyperlink GetHyperlink(AirBookingClass abc)
    {
        Hyperlink selectedHyperlink = null;

        foreach (Hyperlink hyperlink in this.BicSpan.FindChildren<Hyperlink>())
        {
            if (hyperlink.Tag == abc)
            {
                selectedHyperlink = hyperlink;
                break;
            }
        }

        return selectedHyperlink;
    }
    #endregion

    #region Event Handlers
    #region ContextMenu Events
    /// <summary>
    /// Each Active/Passive pair of handlers passes a fixed class position, from 0 to 9, with a
    /// normal-sell or passive request status.
    /// </summary>
    private void MenuItemActive_0_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(0, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_0_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(0, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_1_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(1, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_1_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(1, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_2_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(2, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_2_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(2, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_3_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(3, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_3_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(3, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_4_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(4, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_4_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(4, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_5_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(5, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_5_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(5, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_6_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(6, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_6_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(6, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_7_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(7, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_7_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(7, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_8_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(8, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_8_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(8, AirSegmentRequestStatus.Passive);
    }

    private void MenuItemActive_9_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(9, AirSegmentRequestStatus.NormalSell);
    }

    private void MenuItemPassive_9_Click(Object sender, RoutedEventArgs e)
    {
        this.ProcessContextMenuAction(9, AirSegmentRequestStatus.Passive);
    }
    #endregion
    #endregion
}
