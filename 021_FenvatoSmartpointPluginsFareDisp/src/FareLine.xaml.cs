/*
 * Renders one line of a fare display for a single tariff and reacts to clicks on its parts. The
 * constructor picks North American or international detail inlines and removes optional spans the
 * tariff has no data for. Most links open an expansion panel below the line. Only one expansion is
 * open per screen at a time, tracked through Screen.ActiveExpander. Fare rules are fetched from
 * the host on the first rules request, split into numbered categories and cached for later clicks.
 * The line-number link runs availability searches, and the booking-class link opens a window whose
 * OK button sends a fare entry to the expander.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using System.Windows;
using Fenvato.Smartpoint.Helpers;
using System.Globalization;
using Fenvato.CrypticConverter.Elsavan;
using Fenvato.CrypticConverter.Apollo;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
using Fenvato.DesktopHelper;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
  public partial class FareLine
  {
    #region Instance Fields

    /// <summary>
    /// Null until the first link click; ActivateExpander creates it, and the toggle methods treat
    /// null as "nothing open".
    /// </summary>
    private ExpansionSpan expander;
    /// <summary>
    /// Rule category number to the raw lines of that category, in host order, filled by
    /// ParseFareRuleParagaphs. An empty dictionary makes GetRuleParagraphsSpan try loading again.
    /// </summary>
    private Dictionary<int, List<string>> fareRuleParagraphs = new Dictionary<int, List<string>>();
    /// <summary>
    /// Raw rule lines from the host. Null until LoadFareRules succeeds; FareBasisLink uses that
    /// null to decide whether to fetch.
    /// </summary>
    private ReadOnlyCollection<string> fareRuleLines;

    #endregion


    #region Instance Properties


    /// <summary>
    /// Only set when the tariff has a passenger type code; PtcLink reads it to build the decode
    /// text.
    /// </summary>
    private string PtcDescription {get; set;}

    #endregion


    #region Public Interface

    /// <summary>
    /// InitializeComponent must run first because the helper methods below remove or change named
    /// inlines. Tariff must be assigned before them because each reads it. DataContext is this
    /// line, so bindings read its indicator properties.
    /// </summary>
    public FareLine(FareDisplayScreen screen, AirTariff tariff, int lineNumber)
    {
      this.InitializeComponent();
      this.DataContext = this;
      this.Screen = screen;
      this.Tariff = tariff;
      this.LineNumber = lineNumber;
      this.BookingClassWindow = null;

      this.LoadRegionSpecificFormat();
      this.SetPassengerTypeCode();
      this.SetAccountCode();
      this.SetFreeFormText();
    }


    public FareDisplayScreen Screen { get; private set; }
    public AirTariff Tariff { get; set; }
    public int LineNumber { get; set; }
    public NorthAmericanFareDetails NorthAmericanDetails { get; set; }
    public InternationalFareDetails InternationalDetails { get; set; }
    public SmartpointWindow BookingClassWindow { get; set; }
    public string Carrier { get; set; }

    public bool IsDefault { get; set; }
    public bool IsSecondary { get; set; }

    public string PrivateFareIndicator
    {
      get
      {
        // A space keeps the column width the same whether or not the marker is shown.
        return Tariff.PrivateFare ? "-" : " ";
      }
    }


    public string RulesUnavailableIndicator
    {
      get
      {
        return Tariff.RuleDataAvailable ? " " : "X";
      }
    }


    public string FareAmount
    {
      get
      {
        // Always formats with a period and two decimals whatever the user's culture, e.g. 123.5
        // becomes "123.50".
        NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

        return string.Format(nfi, "{0:0.00}", Tariff.FareAmount);
      }
    }


    public string JourneyTypeIndicator
    {
      get
      {
        return Tariff.RoundtripFare ? "R" : " ";
      }
    }


    public string FreeFormText
    {
      get
      {
        // The pieces are joined with spaces. The "PTC" check uses the trimmed text, but the
        // returned value is untrimmed, e.g. ["", "abc"] gives " ABC", while ["PTC ADT"] gives an
        // empty string.
        if (string.IsNullOrEmpty(string.Join(" ", Tariff.FreeFormTextData)))
          return string.Empty;

        var text = string.Join(" ", Tariff.FreeFormTextData).TrimStart().ToUpper();

        return text.StartsWith("PTC") ? string.Empty : string.Join(" ", Tariff.FreeFormTextData).ToUpper();
      }
    }

    #endregion



    #region Private Methods

    /// <summary>
    /// North American lines drop the rules-available run and pad the amount to 7. International
    /// lines pad it to 8. Each variant's links get wired to the rule handlers, and the details
    /// object is kept for AddExpansionActivatorLinks.
    /// </summary>
    private void LoadRegionSpecificFormat()
    {
      if (Tariff.NorthAmericanTariffDisplay)
      {
        //NorthAmerica is "RULES AVAILABLE/RULES UNAVAILABLE"
        this.Inlines.Remove(this.RulesAvailableRun);

        this.FareAmountRun.PadLeft = 7;

        NorthAmericanFareDetails nafd = new NorthAmericanFareDetails(Tariff);
        nafd.AdvancePurchaseLink.PreviewMouseLeftButtonDown += this.AdvancePurchaseLink_PreviewMouseLeftButtonDown;
        nafd.MinMaxLink.PreviewMouseLeftButtonDown += this.MinMaxLink_PreviewMouseLeftButtonDown;
        nafd.TravelDatesLink.PreviewMouseLeftButtonDown += this.TravelDatesLink_PreviewMouseLeftButtonDown;
        nafd.TicketDatesLink.PreviewMouseLeftButtonDown += this.TicketDatesLink_PreviewMouseLeftButtonDown;

        this.DetailSpan.Inlines.Add(nafd);
        this.NorthAmericanDetails = nafd;
      }
      else
      {
        this.FareAmountRun.PadLeft = 8;

        InternationalFareDetails ifd = new InternationalFareDetails(Tariff);

        // The international booking-class and routing/mileage links can be null, so they are only
        // wired when present.
        if (ifd.BookingClassLink != null)
          ifd.BookingClassLink.PreviewMouseLeftButtonDown += this.BookingClassLink_PreviewMouseLeftButtonDown;

        ifd.AdvancePurchaseLink.PreviewMouseLeftButtonDown += this.AdvancePurchaseLink_PreviewMouseLeftButtonDown;
        ifd.MinMaxLink.PreviewMouseLeftButtonDown += this.MinMaxLink_PreviewMouseLeftButtonDown;
        ifd.SeasonsLink.PreviewMouseLeftButtonDown += this.SeasonsLink_PreviewMouseLeftButtonDown;

        if (ifd.RoutingOrMileageLink != null)
          ifd.RoutingOrMileageLink.PreviewMouseLeftButtonDown += this.RoutingOrMileageLink_PreviewMouseLeftButtonDown;

        ifd.GlobalIndicatorLink.PreviewMouseLeftButtonDown += this.GlobalIndicatorLink_PreviewMouseLeftButtonDown;
        ifd.DayTimeRestraintsLink.PreviewMouseLeftButtonDown += this.DayTimeRestraintsLink_PreviewMouseLeftButtonDown;

        this.DetailSpan.Inlines.Add(ifd);
        this.InternationalDetails = ifd;
      }
    }


    /// <summary>
    /// No code removes the whole PTC span. A code without a description keeps the plain code and
    /// drops the link. A code with a description keeps the link and drops the plain code.
    /// </summary>
    private void SetPassengerTypeCode()
    {
      if (string.IsNullOrEmpty(Tariff.SpecificPassengerTypeCode))
      {
        this.Inlines.Remove(this.PtcSpan);

        return;
      }

      this.PtcDescription = TravelCodeTranslator.GetPassengerTypeCodeDescription(Tariff.SpecificPassengerTypeCode);

      if (string.IsNullOrEmpty(this.PtcDescription))
        this.PtcSpan.Inlines.Remove(this.PtcLink);
      else
        this.PtcSpan.Inlines.Remove(this.PtcCodeNoLink);
    }


    private void SetAccountCode()
    {
      if (string.IsNullOrEmpty(Tariff.PrivateFareAccountCode))
        this.Inlines.Remove(this.AccountCodeSpan);
    }


    /// <summary>
    /// Uses the FreeFormText property, so text starting with "PTC" also removes the span.
    /// </summary>
    private void SetFreeFormText()
    {
      if (string.IsNullOrEmpty(this.FreeFormText))
        this.Inlines.Remove(this.FreeFormTextSpan);
    }


    /// <summary>
    /// Tells the expander which links belong to this line. Only the links of the region variant
    /// built in the constructor are added, so the matching details property must already be set.
    /// </summary>
    private void AddExpansionActivatorLinks()
    {
      Collection<DependencyObject> links = new Collection<DependencyObject> {
        this.VendorLink, this.FareAmountLink
      };

      if (Tariff.NorthAmericanTariffDisplay)
      {
        NorthAmericanFareDetails nafd = this.NorthAmericanDetails;

        links.Add(nafd.AdvancePurchaseLink);
        links.Add(nafd.MinMaxLink);
        links.Add(nafd.TravelDatesLink);
        links.Add(nafd.TicketDatesLink);
      }
      else
      {
        InternationalFareDetails ifd = this.InternationalDetails;

        links.Add(ifd.BookingClassLink);
        links.Add(ifd.AdvancePurchaseLink);
        links.Add(ifd.DayTimeRestraintsLink);
        links.Add(ifd.GlobalIndicatorLink);
        links.Add(ifd.MinMaxLink);
        links.Add(ifd.RoutingOrMileageLink);
        links.Add(ifd.SeasonsLink);
      }

      this.expander.Activators = links;
    }


    /// <summary>
    /// Detaching another line's expander first keeps only one expansion open on the screen. The
    /// expander and its activator list are built on first use, so AddExpansionActivatorLinks runs
    /// once per line.
    /// </summary>
    private void ActivateExpander(DependencyObject link)
    {
      //Make sure existing expansions are removed in this FareDisplay
      if (Screen.ActiveExpander != null && Screen.ActiveExpander != this.expander)
        Screen.ActiveExpander.Detach();

      //Lazy-impl of activator links
      if (expander == null)
      {
        expander = new ExpansionSpan();
        expander.CloseLink.PreviewMouseLeftButtonDown += CloseLink_PreviewMouseLeftButtonDown;

        this.AddExpansionActivatorLinks();
      }

      expander.Attach(this);
      // Marks the clicked link as the active one, which IsContentActive later checks to decide
      // whether a second click closes the panel.
      expander.ToggleActivatorStatus(link);

      Screen.ActiveExpander = expander;
    }


    /// <summary>
    /// Host errors of the listed desktop types are logged and rethrown to the caller. Any other
    /// exception is shown in a dialog and swallowed, leaving fareRuleLines unchanged and the
    /// paragraph cache possibly empty.
    /// </summary>
    private void LoadFareRules()
    {
      try
      {
        // The cast expects the connection's communication factory to be an ElsavanFactory; any
        // other type throws, which lands in the general catch and is shown as a message.
        Fenvato.TravelData.Factory.ElsavanFactory factory = (Fenvato.TravelData.Factory.ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
        this.fareRuleLines = factory.GetFareRules(Tariff);

        this.ParseFareRuleParagaphs();
      }
      catch (DesktopUserNotSignedOnException )
      {
        Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in LoadFareRules method.");
        throw;
      }
      catch (DesktopGeneralException )
      {
        Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] in LoadFareRules method.");
        throw;
      }
      catch (DesktopKeyboardLockedException )
      {
        Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] in LoadFareRules method.");
        throw;
      }

      catch(DesktopInvalidXmlOrVersionException)
      {
        Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch (DesktopResponseNullException)
      {
        Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
        throw;
      }
      catch (Exception ex)
      {
        App.UIHelper.ShowMessageDialog(ex.Message);
      }
    }


    /// <summary>
    /// Splits the raw lines into categories. A category starts at a trimmed line matching one or
    /// two digits, a period and whitespace. Lines before the first such header are dropped. Later
    /// lines go to the most recent header's list, untrimmed. Example: "5. ADVANCE RES" starts
    /// category 5, and the following "  TICKET..." line is added to 5. A repeated header number
    /// appends to the existing list.
    /// </summary>
    private void ParseFareRuleParagaphs()
    {
      if (this.fareRuleLines == null)
        return;

      Regex rgx = new Regex(@"^([0-9]{1,2})\.\s", RegexOptions.IgnoreCase);

      int currentarea = -1;

      foreach (var line in this.fareRuleLines)
      {
        Match m = rgx.Match(line.Trim());
        if (m.Success)        
          currentarea=  Convert.ToInt32(m.Groups[1].ToString()); 

        if (currentarea >=0)
        {
          List<string> pars;
          if (fareRuleParagraphs.ContainsKey(currentarea))
          {
            pars = fareRuleParagraphs[currentarea];
          }
          else
          {
            pars = new List<string>();
            fareRuleParagraphs.Add(currentarea, pars);
          }
          pars.Add(line);
        }
      }
    }


    private Span GetRuleParagraphsSpan(int paragraphNumber) 
    {
      return GetRuleParagraphsSpan(new List<int> { paragraphNumber });      
    }


    /// <summary>
    /// Loads rules only while the cache is empty. If parsing still found no headers, the result is
    /// just "RULES NOT FOUND". Otherwise each requested category is listed in order, or replaced by
    /// "CATEGORY n NOT FOUND", and followed by a blank line. Example: {6, 7} with only 6 cached
    /// gives 6's lines, a blank line, the not-found text and another blank line.
    /// </summary>
    private Span GetRuleParagraphsSpan(List<int> paragraphNumbers)
    {
      if (fareRuleParagraphs.Count == 0)
        LoadFareRules();

      Span result = new Span();

      if (fareRuleParagraphs.Count == 0)
      {
        result.Inlines.Add(@"RULES NOT FOUND");
        result.Inlines.Add(new LineBreak());
      }
      else
      {
        foreach (var paragraphNumber in paragraphNumbers)
        {
          if (fareRuleParagraphs.Count > 0 && fareRuleParagraphs.ContainsKey(paragraphNumber))
          {
            var paragraph = fareRuleParagraphs[paragraphNumber];

            foreach (string line in paragraph)
            {
              result.Inlines.Add(line);
              result.Inlines.Add(new LineBreak());
            }
          }
          else
          {
            result.Inlines.Add(@"CATEGORY " + paragraphNumber.ToString() + " NOT FOUND");
            result.Inlines.Add(new LineBreak());
          }
          result.Inlines.Add(new LineBreak());
        }
      }

      return result;
    }


    /// <summary>
    /// Opens the panel with the span unless this link's content is already showing, in which case
    /// the same click closes it. ActiveExpander is cleared on close, so the next activation
    /// elsewhere has nothing to detach.
    /// </summary>
    private void ToggleExpansionDisplay(object clickedLink, Span contentSpan)
    {
      if (expander == null || !expander.IsContentActive((DependencyObject)clickedLink))
      {
        this.ActivateExpander((DependencyObject)clickedLink);
        expander.ShowContent(contentSpan);
      }
      else
      {
        expander.Detach();
        Screen.ActiveExpander = null;
      }
    }


    /// <summary>
    /// Same toggle as the span overload, but the expander produces its content by processing the
    /// given terminal entry.
    /// </summary>
    private void ToggleExpansionDisplay(object clickedLink, string terminalEntry)
    {
      if (expander == null || !expander.IsContentActive((DependencyObject)clickedLink))
      {
        this.ActivateExpander((DependencyObject)clickedLink);
        expander.ProcessTerminalEntry(terminalEntry);
      }
      else
      {
        expander.Detach();
        Screen.ActiveExpander = null;
      }
    }


    /// <summary>
    /// Builds one availability search for the tariff's carrier. Outbound goes origin to destination
    /// on the outbound date; inbound swaps the cities and uses the inbound date. The class is the
    /// booking class, or else the fare basis's first character, and is set only when it starts with
    /// a letter, e.g. fare basis "YLXAP" gives 'Y'.
    /// </summary>
    private AirAvailabilitySearch GetAirAvailabilitySearch(AirfareSearch fareSearch, bool isOutBound)
    {
      AirAvailabilitySearch avSearch = new AirAvailabilitySearch();
      // Only the Elsavan and Apollo hosts get availability defaults; other hosts keep the object's
      // own values.
      Gds gds = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

      if (gds == Gds.Elsavan)
        Fenvato.CrypticConverter.Elsavan.AirHelper.SetAvailabilityDefaults(avSearch);
      else if (gds == Gds.Apollo)
        Fenvato.CrypticConverter.Apollo.AirHelper.SetAvailabilityDefaults(avSearch);

      avSearch.AllowFactoryToDetermineCityOrAirportForOrigin = true;
      avSearch.AllowFactoryToDetermineCityOrAirportForDestination = true;

      if (isOutBound)
      {
        avSearch.Origin = fareSearch.Origin;
        avSearch.Destination = fareSearch.Destination;
        avSearch.DepartureDate = fareSearch.OutboundDate;
      }
      else
      {
        avSearch.Origin = fareSearch.Destination;
        avSearch.Destination = fareSearch.Origin;
        avSearch.DepartureDate = fareSearch.InboundDate;
      }

      string bookingClassValue = String.Empty;

      if (!string.IsNullOrEmpty(Tariff.BookingClass))
        bookingClassValue = Tariff.BookingClass;
      else if (!string.IsNullOrEmpty(Tariff.FareBasis))
        bookingClassValue = Tariff.FareBasis.Substring(0, 1);

      if (!string.IsNullOrEmpty(bookingClassValue))
      {
        if (char.IsLetter(bookingClassValue, 0))
        {
          avSearch.SpecificClass = Convert.ToChar(bookingClassValue);
        }
      }

      avSearch.DirectAccessCarrier = Tariff.Carrier;
      avSearch.SortOrder = ResultSortOrder.FareAccordingToClassOfServiceRequested;

      return avSearch;
    }


    /// <summary>
    /// Runs availability through the plugin command on the given terminal. If the command throws,
    /// its message is shown and the result is not read. Otherwise the result must contain
    /// "IsError", and "Message" when that is true.
    /// </summary>
    private void DoAirAvailability(AirAvailabilitySearch search, TEControl terminal)
    {
      Dictionary<string, object> parameters = new Dictionary<string, object>();
      parameters.Add("Terminal", terminal);
      parameters.Add("AvailabilitySearch", search);

      Dictionary<string, object> dictResult = new Dictionary<string, object>();

      try
      {
        dictResult = App.HostContainer.InvokePluginCommand("ProcessAirAvailability", parameters, Screen.ParentPlugin);
      }
      catch (Exception ex)
      {
        App.UIHelper.ShowMessageDialog(ex.Message);

        return;
      }

      bool IsError = (bool)dictResult["IsError"];

      if (IsError)
      {
        string strMessage = (string)dictResult["Message"];
        App.UIHelper.ShowMessageDialog(strMessage);
      }
    }

    private void GetBookingClassWindow()
    {
      // Closes every open booking-class window, matched by ID prefix without regard to case, so
      // only one is ever shown.
      var windowExists = App.SmartpointWindows.Where(i => i.SmartWindowID.ToUpper().StartsWith("BOOKINGCLASSSMARTWINDOW")).ToList();
      foreach (var item in windowExists)
      {
        item.Close();
      }

      BookingClassControl content = new BookingClassControl();
      content.acceptButton.PreviewMouseLeftButtonDown += this.OKButton_PreviewMouseLeftButtonDown;

      content.defaultRadioButton.Checked += defaultRadioButton_Checked;
      content.secondaryRadioButton.Checked += secondaryRadioButton_Checked;
      content.secondaryCarrierText.TextChanged += secondaryCarrierText_TextChanged;

      // Set after the handlers are attached so defaultRadioButton_Checked runs and resets
      // IsDefault, IsSecondary and Carrier for the new window.
      content.defaultRadioButton.IsChecked = true;

      SmartpointWindow bookingWindow = SmartpointWindow.CreateControl("BOOKINGCLASSSMARTWINDOW");
      bookingWindow.Title = TranslationManager.Instance.Translate("ALTERNATIVE_CARRIER_TITLE_WINDOW").ToString();
      bookingWindow.Content = content;
      bookingWindow.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
      bookingWindow.ResizeMode = System.Windows.ResizeMode.NoResize;
      bookingWindow.Owner = App.UIHelper.CurrentTEControl.GetParentWindow();
      bookingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      // Bringing the window to front
      bookingWindow.Topmost = true;
      bookingWindow.Show();
      // Setting Topmost to true and then false raises the window above others without keeping it
      // always on top.
      bookingWindow.Topmost = false;
      bookingWindow.Show();

      if (BookingClassWindow != null)
        BookingClassWindow.Close();

      BookingClassWindow = bookingWindow;
    }

    #endregion



    #region Event Handlers
    
    private void CloseLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      expander.Detach();
      Screen.ActiveExpander = null;
    }


    /// <summary>
    /// A round trip is searched when ValidateSearch is set and an inbound date exists. It uses the
    /// container's first child terminal for outbound and the second for inbound, and collapses the
    /// outbound one first. A one-way search uses the current terminal. GetAirAvailabilitySearch
    /// always returns an object, so the outbound search always runs.
    /// </summary>
    private void LineNumberLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      AirfareSearch fareSearch = Screen.SearchCriteria;

      AirAvailabilitySearch avSearchOB = GetAirAvailabilitySearch(fareSearch, true);

      AirAvailabilitySearch avSearchIB = null;      
      if(fareSearch.ValidateSearch && fareSearch.InboundDate != DateTime.MinValue)
          avSearchIB = GetAirAvailabilitySearch(fareSearch, false);

      var currentTE = App.UIHelper.CurrentTEControl;
      TEControl teOB = null;
      TEControl teIB = null;

      if(avSearchOB != null)
      {
          if(avSearchIB == null)
            teOB = currentTE;
          else
          {
              teOB = currentTE.ParentSmartpointContainer.SmartpointChildControls[0];
              teIB = currentTE.ParentSmartpointContainer.SmartpointChildControls[1];
              App.UIHelper.CollapseTEControl(teOB);
          }
      }

      // The outbound terminal is expanded whenever its text box is hidden, including right after
      // the collapse above.
      if (!App.UIHelper.GetTerminalRTB(teOB).IsVisible)
        App.UIHelper.ExpandTEcontrol(teOB);

      App.UIHelper.EnsureTEControlIsVisible(teOB);
      DoAirAvailability(avSearchOB, teOB);

      if(avSearchIB != null)
      {
          App.UIHelper.EnsureTEControlIsVisible(teIB);
          DoAirAvailability(avSearchIB, teIB);
      }
    }


    private void VendorLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Shows the carrier name, upper-cased and indented eight spaces.
      Span carrierSpan = new Span(new Run("        " + Tariff.Carrier.Name.ToUpper()));
      ToggleExpansionDisplay(sender, carrierSpan);
    }


    private void FareAmountLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The fare amount link shows rule category 16.
      Span ruleSpan = GetRuleParagraphsSpan(16);
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    /// <summary>
    /// Shows the full rule text in place of the terminal content, passing the current content to
    /// the rules screen. Nothing is shown if no rule lines could be loaded.
    /// </summary>
    void FareBasisLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (this.fareRuleLines == null)
        LoadFareRules();

      if (this.fareRuleLines != null)
      {
        FlowDocument content = App.UIHelper.GetTerminalContent(App.UIHelper.CurrentTEControl);
        RulesScreen rulesScreen = new RulesScreen(fareRuleLines, content);

        App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, rulesScreen, true);
      }

    }


    private void BookingClassLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      GetBookingClassWindow();
    }

    /// <summary>
    /// Keeps the latest secondary carrier text for OKButton to validate.
    /// </summary>
    private void secondaryCarrierText_TextChanged(object sender, TextChangedEventArgs e)
    {
      Carrier = ((System.Windows.Controls.TextBox)sender).Text;
    }


    /// <summary>
    /// Choosing the default carrier clears any typed carrier so a later OK cannot send it.
    /// </summary>
    private void defaultRadioButton_Checked(object sender, System.Windows.RoutedEventArgs e)
    {
      IsDefault = true;
      IsSecondary = !IsDefault;
      Carrier = "";
    }


    private void secondaryRadioButton_Checked(object sender, System.Windows.RoutedEventArgs e)
    {
      IsSecondary = true;
      IsDefault = !IsSecondary;
    }
  

    private void OKButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (IsDefault)
      {
        var ruleSpan = FormatsHelper.TranslateFormat("FDC*" + LineNumber.ToString(), Gds.Elsavan, App.UIHelper.CurrentTEControl);
        ToggleExpansionDisplay(sender, ruleSpan);
        BookingClassWindow.Close();
      }
      else if (IsSecondary)
      {
        this.Carrier = this.Carrier.EmptyIfNull();

        if (this.Carrier.Trim().Length == 2)
        {
          var line = "FDC*" + LineNumber.ToString() + "//" + this.Carrier;
          var ruleSpan = FormatsHelper.TranslateFormat(line, Gds.Elsavan, App.UIHelper.CurrentTEControl);
          ToggleExpansionDisplay(sender, ruleSpan);
          BookingClassWindow.Close();
        }
        else
        {
          string errorMsg = TranslationManager.Instance.Translate("CARRIER_CODE_MESSAGE").ToString();
          Window parentWindow = Window.GetWindow(this);
          App.UIHelper.ShowMessageDialog(errorMsg, parentWindow);
        }
      }
    }


    void AdvancePurchaseLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The advance purchase link shows rule category 5.
      Span ruleSpan = GetRuleParagraphsSpan(5);
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    void MinMaxLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Categories 6 and 7 are shown together in one panel.
      Span ruleSpan = GetRuleParagraphsSpan(new List<int> { 6, 7 });
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    private void SeasonsLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The seasons link shows rule category 3.
      Span ruleSpan = GetRuleParagraphsSpan(3);
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    /// <summary>
    /// Route-based fares send "FR*" and mileage-based fares send "FM*" plus the line number,
    /// translated for Elsavan. If the fare is neither, the text stays empty and the click does
    /// nothing.
    /// </summary>
    private void RoutingOrMileageLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      string ruleSpan = string.Empty;

      if (Tariff.RouteBasedFare)
      {
        var line = "FR*" + LineNumber.ToString();
        ruleSpan = FormatsHelper.TranslateFormat(line, Gds.Elsavan, App.UIHelper.CurrentTEControl);
      }
      else if (Tariff.MileageBasedFare)
      {
        var line = "FM*" + LineNumber.ToString();
        ruleSpan = FormatsHelper.TranslateFormat(line, Gds.Elsavan, App.UIHelper.CurrentTEControl);
      }

      if (ruleSpan != string.Empty)
      {
        ToggleExpansionDisplay(sender, ruleSpan);
      }

    }


    private void TravelDatesLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The travel dates link shows rule category 14.
      Span ruleSpan = GetRuleParagraphsSpan(14);
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    private void TicketDatesLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The ticket dates link shows rule category 15.
      Span ruleSpan = GetRuleParagraphsSpan(15);
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    private void GlobalIndicatorLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The indicator is converted to its code and looked up for a description, which is shown
      // indented eight spaces.
      string giDescription = TravelCodeTranslator.GetGlobalIndicatorDescription(Fenvato.TravelData.Helpers.Extensions.ToCode(Tariff.GlobalIndicator));

      Span desriptionSpan = new Span(new Run("        " + giDescription));

      ToggleExpansionDisplay(sender, desriptionSpan);
    }


    private void DayTimeRestraintsLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The day/time restraints link shows rule category 2.
      Span ruleSpan = GetRuleParagraphsSpan(2);
      ToggleExpansionDisplay(sender, ruleSpan);
    }


    /// <summary>
    /// A second click clears the decode text shown by the first. Otherwise the upper-cased
    /// description is written between line breaks in the secondary text colour, and the span is
    /// added at the end of the line.
    /// </summary>
    private void PtcLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (PtcDecodeSpan.Inlines.Count > 0)
      {
        PtcDecodeSpan.Inlines.Clear();
        return;
      }

      PtcDecodeSpan.Foreground = (SolidColorBrush)this.FindResource("SecondaryTextColor");
      PtcDecodeSpan.Inlines.Add(new LineBreak());
      PtcDecodeSpan.Inlines.Add("     " + PtcDescription.ToUpper());
      PtcDecodeSpan.Inlines.Add(new LineBreak());
      PtcDecodeSpan.Inlines.Add(new LineBreak());

      this.Inlines.Add(PtcDecodeSpan);
    }
    
    #endregion
  }
}
