/*
 * Shows one hotel's descriptive text for a chosen keyword as a terminal paragraph. The constructor
 * stores the hotel, keyword, line number and navigation targets, and makes itself the DataContext.
 * It then fetches the descriptions through the current terminal connection and appends one
 * HotelDescriptionItem per entry. CrypticCommand renders the matching terminal command from the
 * same hotel data. The back link restores the screen that the caller captured before this one was
 * shown.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using System.Globalization;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Factory;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    public partial class HotelDescriptionItemScreen : SmartParagraph
    {
        /// <summary>
        /// The line indicator
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// The hotel information
        /// </summary>
        public HotelProperty Hotel { get; private set; }

        /// <summary>
        /// The hotel keyword
        /// </summary>
        public Keyword Keyword { get; private set; }

        /// <summary>
        /// The Hotel Descriptions
        /// </summary>
        public ReadOnlyCollection<Description> Descriptions { get; private set; }

        /// <summary>
        /// The Parent Screen (HotelDescriptionScreen)
        /// </summary>
        public HotelDescriptionScreen ParentScreen { get; set; }

        /// <summary>
        /// The previous screen
        /// </summary>
        public PositionedFlowDocument PreviousScreen { get; set; }

        public string CrypticCommand
        {
            get
            {
                return string.Format(">HOD{0}{1}/{2}", Hotel.CheckInDate.ToString("ddMMM", CultureInfo.GetCultureInfo("en-US")), Hotel.PropertyIdentifier, LineNumber.ToString()).ToUpper();
            }
        }

        public HotelDescriptionItemScreen(HotelProperty hotel, Keyword keyword, int lineNumber, HotelDescriptionScreen parentScreen, PositionedFlowDocument previousScreen)
        {
            InitializeComponent();

            this.Hotel = hotel;
            this.Keyword = keyword;
            this.ParentScreen = parentScreen;
            this.LineNumber = lineNumber;
            this.PreviousScreen = previousScreen;
            // The DataContext is set before the descriptions load, so bindings in the markup
            // resolve against this instance's properties.
            this.DataContext = this;

            // Runs synchronously inside the constructor, so a slow request delays construction and
            // a rethrown exception aborts it.
            LoadDescriptions();
        }

        private void LoadDescriptions()
        {
            try
            {
                CommunicationFactory communication = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // Keyword.Code selects which description content is requested. The returned
                // collection is also exposed as the public Descriptions property.
                Descriptions = communication.GetHotelDescription(Hotel, Keyword.Code);
                foreach (Description description in Descriptions)
                {
                    HotelDescriptionItem item = new HotelDescriptionItem(description);
                    DescriptionsSpan.Inlines.Add(item);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // The desktop-specific exceptions are only logged at verbose level and then
                // rethrown, so they propagate out of the constructor to the code creating the
                // screen.
                Tracing.LogVerbose("User not sign-on on [" + ToString() + "] executing LoadDescription method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing LoadDescription method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing LoadDescription method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and its message is shown in the terminal instead
                // of being rethrown. The screen is still built, holding whatever items were added
                // before the failure.
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);

            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Puts the PreviousScreen document supplied at construction back into the current
            // terminal control.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, PreviousScreen, true);
        }
    }
}
