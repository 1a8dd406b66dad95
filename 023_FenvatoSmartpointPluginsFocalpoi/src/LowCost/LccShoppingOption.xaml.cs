/*
 * Renders one low-cost pricing option as a span of terminal text: a heading, a total and currency
 * bound through DataContext, one numbered line per flight segment, and action links. The
 * constructor stores the option data, builds the segment lines and removes the inlines that do not
 * apply. It also collects the segments into the shared segments list, which booking later uses.
 * Clicking Book stores each segment with the host, sells them through a host plugin command and
 * files the fare only if the sell succeeded; the results go into a BookResponseScreen shown in the
 * terminal. Clicking More lists every trip solution that has the same total fare.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost
   {
       using System;
       using System.Collections.Generic;
       using System.Collections.ObjectModel;
       using System.Globalization;
       using System.Linq;
       using System.Windows;
       using System.Windows.Documents;
       using System.Windows.Input;
       using System.Diagnostics;

       using Fenvato.Smartpoint.Common;
       using Fenvato.Smartpoint.Helpers;
       using Fenvato.TravelData;
       using Fenvato.TravelData.Search;
       using Fenvato.CrypticConverter;

       /// <summary>
       /// Interaction logic for LccShoppingOption.xaml
       /// </summary>
       public partial class LccShoppingOption : Span
       {
           private bool isDetailSectionVisible;
           private double totalFareAmount;
           /// <summary>
           /// Culture is en-US and user overrides are ignored, so amounts always use a dot as the
           /// decimal separator whatever the machine's regional settings are.
           /// </summary>
           private NumberFormatInfo usaNumberFormat = new CultureInfo("en-US", false).NumberFormat;
           /// <summary>
           /// Filled once by LoadSegments in the constructor, in ShopOption order, and later handed
           /// to the host commands when booking.
           /// </summary>
           private Collection<AirSegment> segments = new Collection<AirSegment>();
           private Collection<LccTripSolution> lccTripSolutions;

           /// <summary>
           /// InitializeComponent must run first, because the later steps remove named inlines
           /// created by the XAML. Setting DataContext to this lets the XAML bind to properties
           /// such as OptionHeading, TotalAmount and TotalFareCurrency.
           /// </summary>
           public LccShoppingOption(Collection<LccTripSolution> lccTripSolutions, Collection<LccFlightShopOption> lccShopOption, double totalFareAmount, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, string groundTime)
               {
                   this.InitializeComponent();
                   this.LccTripSolutions = lccTripSolutions;

                   this.TotalFareAmount = totalFareAmount;
                   this.IsUnbookedRequest = isUnbookedRequest;
                   this.IsMoreDisplay = isMoreDisplay;
                   this.IsBestBuyDisplay = isBestBuyDisplay;
                   this.LineNumber = lineNumber;
                   this.ShopOption = lccShopOption;
                   this.ItineraryIndex = itineraryIndex;
                   this.GroundTime = groundTime;

                       this.DataContext = this;

                       // Must come after ShopOption is assigned, because LoadSegments walks that
                       // collection.
                       this.LoadSegments(itineraryIndex);

                       // The message line is always removed from this option's text.
                       this.Inlines.Remove(this.MessageLine);

                       // The ground time text is kept only when the flights fall on the same day.
                       if (!isSameDayFlights)
                           {
                               this.Inlines.Remove(this.GroundTimeSpan);
                           }

                       // For an unbooked request the rebook link is dropped and replaced with
                       // blank spaces of the same width, so the columns after it stay aligned.
                       if (isUnbookedRequest)
                           {
                               this.EnableRebookLinkSpacer();
                               this.Inlines.Remove(this.RebookLink);
                           }


                           // The More link is kept only when the caller asks for it.
                           if (!this.IsMoreDisplay)
                               {
                                   this.Inlines.Remove(this.MoreLink);
                               }
               }

           public bool IsUnbookedRequest { get; set; }

           public bool IsMoreDisplay { get; set; }

           public bool IsBestBuyDisplay { get; set; }

           public int LineNumber { get; set; }

           public Collection<LccFlightShopOption> ShopOption { get; set; }

           public int ItineraryIndex { get; set; }

           public string GroundTime { get; set; }

           public string MoreLinkText
               {
                   get
                       {
                        return "«" + Application.Current.FindResource("MORE_LINK") + "*" + this.LineNumber.ToString() + "»";
                    }
               }

           public string OptionHeading
               {
                   get
                       {
                           var optionHeading = "PRICING OPTION ";

                           optionHeading += this.LineNumber.ToString();
                           optionHeading += this.IsBestBuyDisplay ? " - BOOKED ITIN" : string.Empty;


                           return optionHeading;
                       }
               }

           public double TotalFareAmount
               {
                   get
                       {
                           return this.totalFareAmount;
                       }

                   set
                       {
                           this.totalFareAmount = value;
                       }
               }

           /// <summary>
           /// Always shows two decimals and no thousands separator. For example, 1234.5 becomes
           /// "1234.50".
           /// </summary>
           public string TotalAmount
               {
                   get
                       {
                           return string.Format(this.usaNumberFormat, "{0:0.00}", this.TotalFareAmount);
                       }
               }

           /// <summary>
           /// The currency comes from the first shop option only, so ShopOption must not be empty
           /// when this binding is read.
           /// </summary>
           public string TotalFareCurrency
               {
                   get
                       {
                           return this.ShopOption[0].AirfareQuote.TotalFareCurrency;
                       }
               }

           public string PassengerType
               {
                   get
                       {
                           var passengerTypeString = string.Empty;

                           return passengerTypeString;
                       }
               }

           public Collection<LccTripSolution> LccTripSolutions
               {
                   get
                       {
                           return lccTripSolutions;
                       }
                   set
                       {
                           lccTripSolutions = value;
                       }
               }

           private void EnableBookLinkSpacer()
               {
                   var bookLink = Application.Current.FindResource("BOOK_LINK").ToString();

                   var spacesLen = bookLink.Length + 2;

                       // discounting the books and the [ ]

                       string spacesText = string.Empty.PadLeft(spacesLen);

                       this.BookLinkSpacer.Text = spacesText;
               }

           /// <summary>
           /// The width is the resource text's length plus 2 for the surrounding brackets. For
           /// example, a 6-character link text gives 8 spaces.
           /// </summary>
           private void EnableRebookLinkSpacer()
               {
                   var rebookLink = Application.Current.FindResource("REBOOK_LINK").ToString();

                   var spacesLen = rebookLink.Length + 2;

                       // discounting the rebooks and the [ ]

                       string spacesText   = string.Empty.PadLeft(spacesLen);

                       this.RebookLinkSpacer.Text = spacesText;
               }

           /// <summary>
           /// Segments are numbered from 1. Each one gets a display line in SegmentsSpan and is
           /// added to the segments list used for booking.
           /// </summary>
           private void LoadSegments(int itineraryIndex)
               {
                   var segCounter = 0;

                   foreach (LccFlightShopOption flight in this.ShopOption)
                       {
                           segCounter++;

                               this.SegmentsSpan.Inlines.Add(new ShoppingSegment(flight.Segment, segCounter));

                               this.segments.Add(flight.Segment);
                       }
               }

           private bool RebookSegmentsAndAddResponse(BookResponseScreen screen)
               {
                   var success = true;

                   try
                       {
                           string failureMessage;

                           success = this.RebookBestBuyItinerary(out failureMessage);

                           if (success)
                               {
                                   screen.SellSpan.Inlines.Add("REBOOK SUCCESSFUL");
                               }
                           else
                               {
                                   screen.SellSpan.Inlines.Add(failureMessage);
                               }
                       }
                   catch (Exception e)
                       {
                           App.UIHelper.ShowMessageDialog(e.Message);
                           return false;
                       }

                   return success;
               }

           /// <summary>
           /// Steps run in this order: each segment is stored with the host, every segment is
           /// marked RequestAvailable, the segments are sold, and the sell response is copied into
           /// the screen. Desktop exceptions are traced and rethrown to the click handler. Any
           /// other exception, including one built from the sell command's ExceptionMessage, shows
           /// a dialog and returns false, so the fare is not filed.
           /// </summary>
           private bool SellSegmentsAndAddResponse(BookResponseScreen screen, bool cancelExisting)
               {
                   var success = true;

                   try
                       {
                           SmartParagraph sellResponse = null;

                               this.StoreLccSegment(this.segments);

                               this.segments.ToList().ForEach(seg => seg.RequestStatus = AirSegmentRequestStatus.RequestAvailable);

                               success = this.SellSegments(this.segments, out sellResponse);

                               // ToList takes a snapshot of the response's inlines before they are
                               // added one by one to the screen's sell span.
                               sellResponse.Inlines.ToList().ForEach(i => screen.SellSpan.Inlines.Add(i));
                       }
                   catch (DesktopUserNotSignedOnException)
                       {
                           Trace.Write("User not signed-on in [" + this.ToString() + "] in SellSegmentsAndAddResponse");
                           throw;
                       }
                   catch (DesktopGeneralException)
                       {
                           Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing SellSegmentsAndAddResponse method");
                           throw;
                       }
                   catch (DesktopKeyboardLockedException)
                       {
                           Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing SellSegmentsAndAddResponse method");
                           throw;
                       }
                   catch (DesktopInvalidXmlOrVersionException)
                       {
                           Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                           throw;
                       }
                   catch (DesktopResponseNullException)
                       {
                           Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                           throw;
                       }
                   catch (Exception e)
                       {
                           App.UIHelper.ShowMessageDialog(e.Message);
                           return false;
                       }

                   return success;
               }

           private void StoreLccSegment(Collection<AirSegment> segments)
               {
                   segments.ToList().ForEach(seg => this.StoreLccSegment(seg));
               }

           /// <summary>
           /// Hands one segment to the host's AddUapiLccSegment command. Failures are only logged,
           /// so one failing segment does not stop the rest or the sell that follows.
           /// </summary>
           private void StoreLccSegment(AirSegment Segment)
               {
                   try
                       {
                           var parameters = new Dictionary<string, object>();

                           parameters.Add("Segment", Segment);

                           App.HostContainer.InvokePluginCommand("AddUapiLccSegment", parameters);
                       }
                   catch (Exception ex)
                       {
                           HostContainerClass.Log("Invoking AddUapiLccSegment: " + ex.ToString());
                       }
               }

           /// <summary>
           /// Uses the same exception rules as the sell step, except that a general failure adds an
           /// error line to the store-fare section instead of returning a status.
           /// </summary>
           private void FileFareAndAddResponse(BookResponseScreen screen)
               {
                   try
                       {
                           var storeFareResponse = this.StoreFare();

                               screen.StoreFareSpan.Inlines.Add(storeFareResponse);
                       }
                   catch (DesktopUserNotSignedOnException)
                       {
                           Trace.Write("User not signed-on in [" + this.ToString() + "] in FileFareAndAddResponse");
                           throw;
                       }
                   catch (DesktopGeneralException)
                       {
                           Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing FileFareAndAddResponse method");
                           throw;
                       }
                   catch (DesktopKeyboardLockedException)
                       {
                           Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing FileFareAndAddResponse method");
                           throw;
                       }
                   catch (DesktopInvalidXmlOrVersionException)
                       {
                           Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                           throw;
                       }
                   catch (DesktopResponseNullException)
                       {
                           Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                           throw;
                       }
                   catch (Exception e)
                       {
                           App.UIHelper.ShowMessageDialog(e.Message);
                           screen.StoreFareSpan.Inlines.Add("ERROR OCCURRED WHILE ATTEMPTING TO FILE FARE");
                       }
               }

           /// <summary>
           /// The seat count is the number of passengers in the first shop option's original search
           /// criteria. The host result must contain the keys SellSuccess, SellResponse and
           /// ExceptionMessage. A non-empty ExceptionMessage is turned into an exception even after
           /// sellResponse has been assigned.
           /// </summary>
           private bool SellSegments(Collection<AirSegment> segments, out SmartParagraph sellResponse)
               {
                   var success = false;
                   var parameters = new Dictionary<string, object>();

                   parameters.Add("Segments", segments);
                   parameters.Add("NumberOfSeats", ((AirfareSearchCriteria)this.ShopOption[0].OriginalSearchParameters).Passengers.Count);
                   parameters.Add("Terminal", App.UIHelper.CurrentTEControl);
                   parameters.Add("DisplayResults", false);

                   var sellCommandResult = App.HostContainer.InvokePluginCommand("SellAirSegments", parameters);

                   success = (bool)sellCommandResult["SellSuccess"];
                   sellResponse = (SmartParagraph)sellCommandResult["SellResponse"];

                   var exceptionMessage = sellCommandResult["ExceptionMessage"].ToString();

                   if (!String.IsNullOrEmpty(exceptionMessage))
                       {
                           throw new Exception(exceptionMessage);
                       }

                   return success;
               }

           private bool CancelSegments(ReadOnlyCollection<AirSegment> segmentsToCancel)
               {
                   var success = false;

                       return success;
               }

           private bool RebookBestBuyItinerary(out string failureMessage)
               {
                   failureMessage = string.Empty;

                       return false;
               }

           private Span StoreFare()
               {
                   var span = new Span();

                       return span;
               }

           /// <summary>
           /// A fresh response screen is built for each click. The fare is filed only when the sell
           /// returns true, and the screen is shown in the terminal either way unless a Desktop
           /// exception propagates out.
           /// </summary>
           private void BookLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
               {

                   var screen    = new BookResponseScreen();

                   var success = this.SellSegmentsAndAddResponse(screen, false);

                   if (success)
                       {
                           this.FileFareAndAddResponse(screen);
                       }

                   App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen);
               }

           private void RebookLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
               {
               }

           private void DetailsLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
               {

               }

           private void RulesLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
               {
               }

           /// <summary>
           /// The more screen gets a flow document tied to the current terminal's rich text box and
           /// the trip solutions priced the same as this option. A "&gt;" prompt is then appended
           /// before the screen is shown.
           /// </summary>
           private void MoreLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
               {
                   var flowDocument  = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));

                   var lccShopOptions = GetShopOptions();

                   var moreScreen    = new MoreFlightsScreen(lccShopOptions, this.IsUnbookedRequest, flowDocument);

                   moreScreen.Inlines.Add(">");

                   App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, moreScreen);
               }

           /// <summary>
           /// Uses exact equality on the double totals. For example, a total of 250.00 keeps only
           /// trips whose TotalFareAmount is exactly 250.00, and that set can include this option's
           /// own trip.
           /// </summary>
           private Collection<LccTripSolution> GetShopOptions()
               {
                   var sameTotalPrice = from trip in LccTripSolutions where trip.TotalFareAmount == this.TotalFareAmount select trip;

                   return new Collection<LccTripSolution>(sameTotalPrice.ToList());
               }
       }
   }
