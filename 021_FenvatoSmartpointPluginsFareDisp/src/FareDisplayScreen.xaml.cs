using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// Interaction logic for FareDisplayScreen.xaml
    /// </summary>
    public partial class FareDisplayScreen : SmartParagraph
    {
        private ExpansionSpan unsaleableFaresExpander;

        #region Constructors

        /// <summary>
        /// Creates a new FareDisplayScreen.
        /// </summary>
        /// <param name="plugin">The HostPlugin this screen is being created from.</param>
        /// <param name="fareSearch">The AirfareSearch criteria used for this fare display.</param>
        public FareDisplayScreen(HostPlugin plugin, AirfareSearch fareSearch)
        {
            this.InitializeComponent();
            this.DataContext = this;

            // Format fixes.
            this.Padding = new Thickness(0.0, 0.0, 0.0, 0.0);
            this.Margin = new Thickness(0.0);

            // Remove unsaleable fares option for other hosts
            if (FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds) != Gds.Apollo)
            {
                Inlines.Remove(UnsaleableFaresSpan);
            }

            this.ParentPlugin = plugin;
            this.Lines = new Dictionary<int, FareLine>();
            this.SearchCriteria = fareSearch;
            // The fare rules plug-in takes FN* / $V entries after a fare display (its back link
            // then shows this display again).
            App.HostContainer.StoreValueInGeneralStorage("LastCommandForFareRule", LastCommandForFareRule.FareDisplay);

            ProcessFareDisplaySearch(false);
        }

        #endregion // Constructors

        #region Public Properties

        /// <summary>
        /// Gets the host plugin this fare display was created from.
        /// </summary>
        public HostPlugin ParentPlugin { get; private set; }

        /// <summary>
        /// A dictionary containing the FareLines for this fare display.
        /// </summary>
        public Dictionary<int, FareLine> Lines { get; private set; }

        /// <summary>
        /// Gets or sets whether it's a North American display of a fare search.
        /// </summary>
        public bool IsNorthAmericanDisplay { get; set; }

        /// <summary>
        /// Gets or sets the currently active expander of this screen.
        /// </summary>
        public ExpansionSpan ActiveExpander { get; set; }

        /// <summary>
        /// The search criteria used for this screen.
        /// </summary>
        public AirfareSearch SearchCriteria { get; private set; }

        /// <summary>
        /// The fare display command.
        /// </summary>
        public string Command { get; private set; }

        #endregion // Properties

        #region Helper Methods

        /// <summary>
        /// Clears and resets screen lines 
        /// </summary>
        private void ReInitializeScreen()
        {
            // An earlier search may have removed ErrorSpan when it had no messages; it is put back
            // ahead of HeaderSpan so errors stay above the header on a repeat search.
            if (!Inlines.Contains(ErrorSpan))
            {
                Inlines.InsertBefore(HeaderSpan, ErrorSpan);
            }

            ErrorSpan.Inlines.Clear();
            HeaderSpan.Inlines.Clear();
            FareLines.Inlines.Clear();

            // Detaching also clears ActiveExpander, so a stale unsaleable fares expansion does not
            // outlive the results it belonged to.
            if (unsaleableFaresExpander != null)
            {
                unsaleableFaresExpander.Detach();
                ActiveExpander = null;
            }

            // Clearing Lines restarts fare line numbering at 1 for the next search.
            Lines.Clear();
        }

        /// <summary>
        /// Executes fare display search and populates the 
        /// screen with resulting data
        /// </summary>
        private void ProcessFareDisplaySearch(bool isAlternateCurrencyRequest)
        {
            CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            // Perform search
            AirfareResponse fareResponse = communicationFactory.GetFares(SearchCriteria);
            
            // Check if north american display and if so set property            
            SetDisplayType(fareResponse);

            // Check for errors/warnings
            ShowAnyErrorsOrWarnings(fareResponse);

            // Construct header
            BuildHeader(fareResponse);

            // Process result and add lines
            AddLines(fareResponse);

            // The offer to drop modifiers only comes after an alternate currency search that
            // returns no tariffs, and only if a fare basis, carrier or passenger type narrowed it.
            if (isAlternateCurrencyRequest && fareResponse.Tariffs.Count == 0)
            {
                if (!string.IsNullOrEmpty(SearchCriteria.FareBasis)
                        || SearchCriteria.PassengerTypeCodes.Count > 0
                        || SearchCriteria.Carriers.Count > 0)
                {
                    OfferSearchWithoutModifiers();
                }
            }
        }

        /// <summary>
        /// Checks if north american display and if so set property         
        /// </summary>
        private void SetDisplayType(AirfareResponse fareResponse)
        {
            // Only the first tariff decides the display type. The flag is set here and never
            // reset, so once true it stays true for later searches on this screen.
            if (fareResponse.Tariffs.Count > 0 && fareResponse.Tariffs[0].NorthAmericanTariffDisplay)
            {
                IsNorthAmericanDisplay = true;
            }
        }

        /// <summary>
        /// Parse errors and add result to screen
        /// </summary>
        private void ShowAnyErrorsOrWarnings(AirfareResponse fareResponse)
        {
            // With no messages ErrorSpan is taken out of the paragraph. The trailing line break is
            // still added to the detached span, and ReInitializeScreen clears it before
            // reinserting the span.
            if (fareResponse.ErrorAndWarningMessages.Count == 0)
            {
                Inlines.Remove(ErrorSpan);
            }            
                        
            foreach (string errorLine in fareResponse.ErrorAndWarningMessages)
            {
                HeaderLine line = new HeaderLine(errorLine);
                ErrorSpan.Inlines.Add(line);
            }
            ErrorSpan.Inlines.Add(new LineBreak());                  
        }

        /// <summary>
        /// Parses and builds Header
        /// </summary>
        private void BuildHeader(AirfareResponse fareResponse)
        {
            // With no tariffs there are no fares to expand, so the unsaleable fares link is
            // removed. The constructor may already have removed it for non-Apollo hosts.
            if (fareResponse.Tariffs.Count == 0)
            {
                Inlines.Remove(UnsaleableFaresSpan);
            }

            foreach (string messageLine in fareResponse.InfoMessages)
            {
                string tmp = messageLine;

                // "END" lines and leading blanks on route lines such as "ABC-DEF DEPART ..." are
                // only handled for non North American displays; there every line is kept as
                // received.
                if (!IsNorthAmericanDisplay)
                {
                    if (Regex.IsMatch(messageLine, @"^\s*[A-Z]{3}-[A-Z]{3} DEPART(.*)$", RegexOptions.IgnoreCase))
                    {
                        tmp = tmp.Trim();
                    }

                    if (tmp.Trim() == "END")
                    {
                        continue;
                    }
                }

                // Currency lines take priority. The "currency fares exist" link is only offered
                // when the search found no tariffs.
                if (CheckLineForCurrencyCode(tmp))
                {
                    AddChangeCurrencyLink(tmp);
                }
                else if (fareResponse.Tariffs.Count == 0 && CheckForAlternateCurrencyFaresLine(tmp))
                {
                    AddDisplayAlternateCurrencyFaresLink(tmp);
                }
                else
                {
                    HeaderLine headerline = new HeaderLine(tmp);
                    HeaderSpan.Inlines.Add(headerline);
                }
            }
        }

        /// <summary>
        /// Check if message contains a currency code requiring a link for changing currency
        /// </summary>        
        private bool CheckLineForCurrencyCode(string message)
        {
            // Matches a three-letter code followed by BASIS and MAX, e.g. " USD BASIS MAX".
            if (Regex.IsMatch(message, @"^\s*[A-Z]{3}\s*BASIS\s*MAX$", RegexOptions.IgnoreCase))
            {
                return true;
            }

            // Matches a three-letter code followed by FARE MIN and any trailing text.
            if (Regex.IsMatch(message, @"^\s*[A-Z]{3}\s*FARE\s*MIN(.*)$", RegexOptions.IgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if message contains a no fare available message for currency code requiring a link for searching alternate currency fares
        /// </summary>        
        private bool CheckForAlternateCurrencyFaresLine(string message)
        {
            // Matches a line such as "CAD CURRENCY FARES EXIST"; only the leading three letters
            // are used later.
            if (Regex.IsMatch(message, @"^\s*[A-Z]{3}\s*CURRENCY FARES EXIST\s*$", RegexOptions.IgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds message & link for changing currency
        /// </summary>
        private void AddChangeCurrencyLink(string message)
        {
            // Add beginning part of string
            HeaderSpan.Inlines.Add(message.Substring(0, message.IndexOf(message.TrimStart().Substring(0, 3))));

            // Add currency link
            CurrencyLine currency = new CurrencyLine(message.TrimStart().Substring(0, 3), SearchCriteria);
            // The line is split around the first three non-blank characters: text before them, a
            // link on the code, and the rest as a header line. IndexOf finds the first match, and
            // for the lines matched above that is the code itself.
            HeaderSpan.Inlines.Add(currency);

            // Add ending message part
            HeaderLine headerline = new HeaderLine(message.Substring(message.IndexOf(message.TrimStart().Substring(0, 3)) + 3));
            HeaderSpan.Inlines.Add(headerline);
        }

        /// <summary>
        /// Adds line with link for searching with alternate currency
        /// </summary>
        private void AddDisplayAlternateCurrencyFaresLink(string message)
        {
            // Extract currency code
            string currencyCode = message.Trim().Substring(0, 3);

            // Build Link
            Hyperlink link = new Hyperlink();
            link.Style = (Style)FindResource("ActionLink");
            // The currency code is kept on the link's Tag for the click handler to read back.
            link.Tag = currencyCode;
            link.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(AlternateCurrencyFaresLink_PreviewMouseLeftButtonDown);

            SmartRun linkText = new SmartRun();
            linkText.BoundText = currencyCode + " CURRENCY FARES";
            linkText.Style = (Style)FindResource("LinkedRun");

            link.Inlines.Add(linkText);

            // Add to header
            HeaderSpan.Inlines.Add(link);
            // Together with the link this rebuilds the received line as "<code> CURRENCY FARES
            // EXIST".
            HeaderSpan.Inlines.Add(" EXIST");

            HeaderSpan.Inlines.Add(new LineBreak());
        }

        /// <summary>
        /// Adds fare lines
        /// </summary>
        private void AddLines(AirfareResponse fareResponse)
        {
            foreach (AirTariff tariff in fareResponse.Tariffs)
            {
                // Keys run from 1 upward in tariff order, so line numbers follow display order.
                int lineNumber = Lines.Count + 1;
                FareLine fareLine = new FareLine(this, tariff, lineNumber);
                Lines.Add(lineNumber, fareLine);

                FareLines.Inlines.Add(fareLine);
                FareLines.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Inovke dialog offering fare search without unsupported modifiers
        /// </summary>
        private void OfferSearchWithoutModifiers()
        {
            // Create modifiers message
            string modifiersText = string.Empty;

            if (!string.IsNullOrEmpty(SearchCriteria.FareBasis))
            {
                modifiersText += "Fare basis: " + SearchCriteria.FareBasis + Environment.NewLine;
            }

            if (SearchCriteria.Carriers.Count > 0)
            {
                modifiersText += "Airlines: ";

                foreach (AirVendor airVendor in SearchCriteria.Carriers)
                {
                    modifiersText += airVendor + " ";
                }

                modifiersText += Environment.NewLine;
            }

            if (SearchCriteria.PassengerTypeCodes.Count > 0)
            {
                modifiersText += "PTC codes: ";

                foreach (string ptc in SearchCriteria.PassengerTypeCodes)
                {
                    modifiersText += ptc + " ";
                }

                modifiersText += Environment.NewLine;
            }

            // Invoke messagebox
            string message = TranslationManager.Instance.Translate("FARE_DISPLAY_SEARCH_AGAIN_OPTION_1") + Environment.NewLine +                     
                TranslationManager.Instance.Translate("FARE_DISPLAY_SEARCH_AGAIN_OPTION_2") + Environment.NewLine + Environment.NewLine +
                    modifiersText + Environment.NewLine +
                    TranslationManager.Instance.Translate("FARE_DISPLAY_SEARCH_AGAIN_OPTION_3");

            MessageBoxResult result = MessageBox.Show(message, "Smartpoint", MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                // Dropping modifiers changes SearchCriteria itself, so they stay dropped for any
                // later search through this object.
                SearchCriteria.FareBasis = string.Empty;
                SearchCriteria.Carriers.Clear();
                SearchCriteria.PassengerTypeCodes.Clear();

                ReInitializeScreen();
                // Runs as another alternate currency request, so if it again returns no tariffs
                // the dialog only comes back when a modifier is still set.
                ProcessFareDisplaySearch(true);
            }
        }
                
        #endregion // Helper Methods

        #region Event Handling

        /// <summary>
        /// Expands or collapses the unsaleable fares.
        /// </summary>
        private void UnsaleableFaresLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the link while its own content is shown collapses it; otherwise it expands.
            if (unsaleableFaresExpander != null && unsaleableFaresExpander.IsContentActive((Hyperlink)sender))
            {
                unsaleableFaresExpander.Detach();
                ActiveExpander = null;
            }
            else
            {
                // Only one expander is open at a time, so a different active one is detached
                // first.
                if (ActiveExpander != null && ActiveExpander != unsaleableFaresExpander)
                {
                    ActiveExpander.Detach();
                }

                // The expander is created once and reused, so the close handler is subscribed only
                // once.
                if (unsaleableFaresExpander == null)
                {
                    unsaleableFaresExpander = new ExpansionSpan();
                    unsaleableFaresExpander.CloseLink.PreviewMouseLeftButtonDown +=
                        new MouseButtonEventHandler(UnsaleableFaresCloseLink_PreviewMouseLeftButtonDown);
                    unsaleableFaresExpander.Activators = new Collection<DependencyObject>() { UnsaleableFaresLink };
                }

                unsaleableFaresExpander.Attach(UnsaleableFaresSpan);
                ActiveExpander = unsaleableFaresExpander;
                // The unsaleable fares entry is always written in Apollo format and translated for
                // the current terminal.
                unsaleableFaresExpander.ProcessTerminalEntry(
                    FormatsHelper.TranslateFormat(@"FU*", Gds.Apollo, App.UIHelper.CurrentTEControl));                
            }

            unsaleableFaresExpander.ToggleActivatorStatus((Hyperlink)sender);
        }

        /// <summary>
        /// Perfoms search with alternative currency 
        /// </summary>
        private void AlternateCurrencyFaresLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            string currencyCode = link.Tag.ToString();

            // SearchCriteria is changed in place, so the chosen currency stays for later searches
            // on this screen.
            this.SearchCriteria.SellCurrency = new Currency(currencyCode);

            ReInitializeScreen();
            ProcessFareDisplaySearch(true);
        }

        /// <summary>
        /// Closes an expander. 
        /// </summary>
        private void UnsaleableFaresCloseLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            unsaleableFaresExpander.Detach();
            ActiveExpander = null;
        }

        #endregion // Event Handling
    }
}
