/*
 * Renders a car availability response as a terminal paragraph. The constructor stores the search,
 * response and routing values and drops the back link when there is no parent screen. For a
 * response with segments it fills vendor marketing, a one-line header and then the availability
 * body. ProcessCarAvailabilitySearch adds advertising headlines, one numbered AvailabilityLine per
 * segment and the warning text, then either fetches the next page or removes the more link. Later
 * pages come from the current connection's ElsavanFactory, each one replacing CarResponse, while
 * numbering continues from the Lines dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    public partial class AvailabilityScreen : SmartParagraph
    {
        #region Constructors

        /// <summary>
        /// Create a new instance of this smartpoint, using the parameter values passed to the plugin.
        /// </summary>
        /// <param name="plugin">The smartpoint plugin instance.</param>
        public AvailabilityScreen(HostPlugin plugin, TEControl terminal, CarAvailabilitySearch carSearch, CarAvailabilityResponse carResponose, string dropOffLocationNumber, int? insertAfter)
            : this(plugin, terminal, carSearch, carResponose, dropOffLocationNumber, insertAfter, null)
        { }

        /// <summary>
        /// A null parentScreen means there is nothing to go back to, so the back link is taken out
        /// of the inlines.
        /// </summary>
        public AvailabilityScreen(HostPlugin plugin, TEControl terminal, CarAvailabilitySearch carSearch, CarAvailabilityResponse carResponose, string dropOffLocationNumber, int? insertAfter, PositionedFlowDocument parentScreen)
            : base()
        {
            this.InitializeComponent();
           
            //Setando as bordas;
            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            this.ParentPlugin = plugin;
            this.TerminalControl = terminal;
            this.SearchParameters = carSearch;
            this.CarResponse = carResponose;
            this.DropOffLocationNumber = dropOffLocationNumber;
            this.InsertAfter = insertAfter;
            this.ParentScreen = parentScreen;
            // Binding expressions on this element resolve against these properties because the
            // element is its own data context.
            this.DataContext = this;
            // Must be created before ProcessCarAvailabilitySearch, because AddLines derives each
            // line number from this dictionary's count.
            this.Lines = new Dictionary<int, AvailabilityLine>();

            if (this.ParentScreen == null)
                this.Inlines.Remove(this.BackLink);

            if (this.CarResponse != null)
            {
                // GetHeader1 reads segment 0, so the header and body are built only when at least
                // one segment exists. A null response adds nothing at all.
                if (CarResponse.Segments.Count > 0)
                {
                    this.LoadVendorMarketing(carResponose.VendorMarketingText);
                    this.Header1.BoundText = GetHeader1();
                    ProcessCarAvailabilitySearch();
                }                
                else
                    this.Inlines.Add("NO CARS SEGMENTS FOUND");
            }
        
        }
        #endregion

        #region Dependency Properties

        public HostPlugin ParentPlugin { get; set; }

        public CarAvailabilitySearch SearchParameters { get; set; }

        public TEControl TerminalControl { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a collection of smartpoint lines in this smartpoint.
        /// </summary>
        public Dictionary<int, AvailabilityLine> Lines { get; private set; }

        public CarAvailabilityResponse CarResponse { get; set; }

        public string DropOffLocationNumber { get; set; }

        public int? InsertAfter { get; internal set; }

        public PositionedFlowDocument ParentScreen
        {
            get;
            set;
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Processes search for car availability
        /// </summary>
        public void ProcessCarAvailabilitySearch()
        {
            // Headlines go in first, so the advertising span sits ahead of the first page of
            // lines.
            this.LoadHeadlines(this.CarResponse);
            this.AddLines(this.CarResponse);            
            this.AddWarningMessagesToTerminal(this.CarResponse);
            // When more availability exists, the first display already pulls one extra page. The
            // more link then stays only if that page also reports more.
            if (CarResponse.MoreAvailabilityAvailable)
            {
                LoadMoreCars();
            }
            else
            {
                this.Inlines.Remove(this.MoreLink);
            }            
        }

        internal void AddWarningMessagesToTerminal(CarAvailabilityResponse carResponse)
        {
            // Clearing first means only the latest response's messages are shown after repeated
            // calls.
            this.WarningLines.Inlines.Clear();
            foreach (string warning in carResponse.ErrorMessages)
            {
                this.WarningLines.Inlines.Add(warning);
            }            
        }

        /// <summary>
        /// Add lines to smartpoint
        /// </summary>
        /// <param name="carResponse">Response from car availability with lines, headlines and more information</param>
        private void AddLines(CarAvailabilityResponse carResponse)
        {
            int lineNumber;
            AvailabilityLine line;
            foreach (CarRentalSegment segment in carResponse.Segments)
            {
                // Numbers continue across pages. A first page of 3 segments gets 1 to 3, and a
                // following page of 2 gets 4 and 5, so keys in Lines never collide.
                lineNumber = this.Lines.Count + 1;
                line = new AvailabilityLine(segment, lineNumber, this.DropOffLocationNumber, this.InsertAfter);
                this.Lines.Add(lineNumber, line);
                this.AvailLines.Inlines.Add(line);
            }
        }

        private void LoadHeadlines(CarAvailabilityResponse carResponse)
        {
            // Detaching before re-adding keeps the span from appearing twice. It also moves the
            // span to the current end of AvailLines, so lines added later follow it.
            this.AvailLines.Inlines.Remove(this.AdvertisingLines);
            this.AdvertisingLines.Inlines.Clear();

            // With no headlines the span stays detached and empty.
            if (carResponse.AdvertisingHeadlines.Count == 0)
            {
                return;
            }


            this.AvailLines.Inlines.Add(this.AdvertisingLines);

            AdvertisingSection adverstingSection = new AdvertisingSection(carResponse.AdvertisingHeadlines);
            this.AdvertisingLines.Inlines.Add(adverstingSection);
        }

        private string GetHeader1()
        {
            // ElementAt(0) would throw on an empty collection, which the constructor's segment
            // count check prevents.
            CarRentalSegment carRentalSegment = this.CarResponse.Segments.ElementAt(0);
            string header = string.Empty;

            #region Location

            // Longer names are cut to 18 characters. For example, "SAN FRANCISCO INTERNATIONAL"
            // becomes "SAN FRANCISCO INTE".
            if (this.CarResponse.ReferencePoint.Trim().Length > 18)
                header = this.CarResponse.ReferencePoint.Trim().Substring(0, 18).ToUpper();
            else
                header = this.CarResponse.ReferencePoint.Trim().ToUpper();

            // PadRight(2) widens a one-character state code to two characters.
            if (!string.IsNullOrEmpty(carRentalSegment.Location.StateCode))
                header += " " + carRentalSegment.Location.StateCode.PadRight(2).ToUpper();

            #endregion

            #region Start Car Date

            // Two-letter weekday taken from the English enum name, so Monday gives "MO".
            header += " * " + carRentalSegment.StartDateTime.DayOfWeek.ToString().Substring(0, 2).ToUpper();
            header += " " + carRentalSegment.StartDateTime.Day.ToString("00");
            // Invariant month names keep the abbreviation English whatever the UI culture. The 5th
            // of March gives " 05" then "MAR".
            header += CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(carRentalSegment.StartDateTime.Month).Substring(0, 3).ToUpper();
            // Unlike the month, the time follows the current culture, for example "10:00 AM" under
            // en-US.
            header += " " + carRentalSegment.StartDateTime.ToShortTimeString();

            #endregion

            #region End Car Date

            // The end date carries no weekday or time, only " -07MAR" style day and month. A full
            // header reads like "SAN FRANCISCO INTE CA * MO 05MAR 10:00 AM -07MAR * ECONOMY *
            // USD".
            header += " -" + carRentalSegment.EndDateTime.Day.ToString("00");
            header += CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(carRentalSegment.EndDateTime.Month).Substring(0, 3).ToUpper();

            #endregion

            #region Rate Category

            header += " * " + carRentalSegment.RateCategoryDescription.ToUpper().Trim();

            #endregion

            #region Currency

            header += " * " + carRentalSegment.Currency.Code;

            #endregion

            return header;
        }

        private void LoadVendorMarketing(System.Collections.ObjectModel.ReadOnlyCollection<string> vendorMarketing)
        {
            foreach (string line in vendorMarketing)
            {
                // Leading whitespace is stripped and each marketing line is followed by its own
                // break.
                this.VendorMarketingSpan.Inlines.Add(line.TrimStart());
                this.VendorMarketingSpan.Inlines.Add(new LineBreak());
            }
        }        

        private void LoadMoreCars()
        {
            try
            {
                // The factory comes from the application's current terminal control, not from the
                // TerminalControl property.
                ElsavanFactory elsavanFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
                // The previous response is passed in, and its result replaces CarResponse, so
                // later MoreAvailabilityAvailable checks refer to the newest page.
                this.CarResponse = elsavanFactory.GetAdditionalCarAvailability(this.SearchParameters, this.CarResponse);
                // New segments are appended after the existing lines rather than replacing them.
                this.AddLines(this.CarResponse);
                if (!this.CarResponse.MoreAvailabilityAvailable)
                    this.Inlines.Remove(this.MoreLink);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // The listed desktop exceptions are only logged here and rethrown to the caller.
                // Any other exception is shown in a dialog and swallowed, leaving the lines
                // already loaded in place.
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in LoadMoreCars method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] in LoadMoreCars method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] in LoadMoreCars method.");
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
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        #endregion

        #region UI Event Handlers

        private void MoreLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Records the bottom edge of the visible area before new content makes the document
            // longer.
            double currentOffSet = App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).VerticalOffset + App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ViewportHeight;

            this.LoadHeadlines(this.CarResponse);
            // A single click can load up to two pages, because a second fetch runs when the first
            // still reports more.
            this.LoadMoreCars();

            if (CarResponse.MoreAvailabilityAvailable)
                this.LoadMoreCars();

            // Warnings are replaced with those of the last page fetched.
            AddWarningMessagesToTerminal(this.CarResponse);

            // Scrolling to the old bottom and then three lines up keeps the last previously
            // visible lines in view above the newly added ones.
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).ScrollToVerticalOffset(currentOffSet);
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();            
            App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl).LineUp();
            
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Swaps the terminal content back to the stored parent screen. The link exists only
            // when ParentScreen was given.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.ParentScreen, true);
        }
        #endregion
    }
}
