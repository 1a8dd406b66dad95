using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelSell
{
    /// <summary>
    /// Interaction logic for AdvancedSellControl.xaml
    /// </summary>
    public partial class AdvancedSellControl : UserControl
    {
        /// <summary>
        /// These arrays are the item lists for the combo boxes. Rooms run from 1 to 8, extra guests
        /// from 0 to 8, and rollaways and cribs from 0 to 9. Each combo starts at index 0, so it
        /// opens on the first value.
        /// </summary>
        private int[] numberRooms = new int[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
        private int[] numberExtraAdults = new int[9] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        private int[] numberExtraChildren = new int[9] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
        private int[] numberAdultRollaway = new int[10] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        private int[] numberChildRollaway = new int[10] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        private int[] numberCrib = new int[10] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

        /// <summary>
        /// The order of the items is 0 card guarantee, 1 agent reference, 2 deposit. The switch in
        /// LoadBookingParameters and the index checks in ValidInput depend on this order.
        /// </summary>
        private string[] creditCardGuarantee = new string[] { TranslationManager.Instance.Translate("CC_GUARD_COMBO_ITEM").ToString(), TranslationManager.Instance.Translate("AGENT_COMBO_ITEM").ToString(), TranslationManager.Instance.Translate("DEPOSIT_COMBO_ITEM").ToString() };
        /// <summary>
        /// This array is indexed by the guarantee combo's SelectedIndex, so it must keep the same
        /// length and order as creditCardGuarantee.
        /// </summary>
        private string[] exampleMessageCreditCardGuarantee = new string[] { TranslationManager.Instance.Translate("CEDIT_CARD_EXAMPLE").ToString(), TranslationManager.Instance.Translate("AGENT_TEXTBLOC").ToString(), TranslationManager.Instance.Translate("CEDIT_CARD_EXAMPLE").ToString() };

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSellControl"/> class.
        /// </summary>
        public AdvancedSellControl()
        {
            InitializeComponent();
            this.ErrorMessages = new List<string>();
            this.DataContext = this;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedSellControl"/> class.
        /// </summary>
        /// <param name="searchParameters">The search parameters.</param>
        /// <param name="room">The room.</param>
        /// <param name="parent">Parent screen.</param>
        /// <param name="previousScreen">The previous screen displayed</param>
        /// <param name="insertAfter">The line number after which the hotel should be inserted</param>
        public AdvancedSellControl(HotelSearch searchParameters, HotelRoom room, SmartParagraph parent, 
            PositionedFlowDocument previousScreen, int? insertAfter)
        {
            InitializeComponent();
            this.ErrorMessages = new List<string>();
            // The control takes the fixed size of its root grid so the hosting window can size
            // itself to the 480 x 560 layout.
            this.Width = this.GridConatiner.Width;
            this.Height = this.GridConatiner.Height;
            this.Room = room;
            this.ParentScreen = parent;
            this.PreviousScreen = previousScreen;
            this.SearchParameters = searchParameters;
            this.InsertAfter = insertAfter;
            // These calls read SearchParameters and Room, so they must stay after those properties
            // are assigned.
            this.ShowRollAwaysAndCribsExpander();
            this.LoadCorporateDiscountNumber();
            // DataContext is set last. The combo boxes bind their ItemsSource to the array
            // properties of this control through it.
            this.DataContext = this;
        }

        /// <summary>
        /// Gets the number rooms.
        /// </summary>
        /// <value>The number rooms.</value>
        public int[] NumberRooms
        {
            get
            {
                return this.numberRooms;
            }
        }

        /// <summary>
        /// Gets the number extra adults.
        /// </summary>
        /// <value>The number extra adults.</value>
        public int[] NumberExtraAdults
        {
            get
            {
                return this.numberExtraAdults;
            }
        }

        /// <summary>
        /// Gets the number extra children.
        /// </summary>
        /// <value>The number extra children.</value>
        public int[] NumberExtraChildren
        {
            get
            {
                return this.numberExtraChildren;
            }
        }

        /// <summary>
        /// Gets the number adult rollaway.
        /// </summary>
        /// <value>The number adult rollaway.</value>
        public int[] NumberAdultRollaway
        {
            get
            {
                return this.numberAdultRollaway;
            }
        }

        /// <summary>
        /// Gets the number child rollaway.
        /// </summary>
        /// <value>The number child rollaway.</value>
        public int[] NumberChildRollaway
        {
            get
            {
                return this.numberChildRollaway;
            }
        }

        /// <summary>
        /// Gets the number crib.
        /// </summary>
        /// <value>The number crib.</value>
        public int[] NumberCrib
        {
            get
            {
                return this.numberCrib;
            }
        }

        /// <summary>
        /// Gets the credit card guarantee.
        /// </summary>
        /// <value>The credit card guarantee.</value>
        public string[] CreditCardGuarantee
        {
            get
            {
                return this.creditCardGuarantee;
            }
        }

        /// <summary>
        /// Gets the message examples depending on the guarantee type
        /// </summary>
        /// <value>The example message.</value>
        public string[] ExampleMessageCreditCardGuarantee
        {
            get
            {
                return this.exampleMessageCreditCardGuarantee;
            }
        }

        /// <summary>
        /// Gets or sets the room we are going to sell.
        /// </summary>
        /// <value>The room.</value>
        public HotelRoom Room { get; set; }

        /// <summary>
        /// Gets or sets the parent paragraph.
        /// </summary>
        /// <value>The parent.</value>
        public SmartParagraph ParentScreen { get; set; }

        /// <summary>
        /// Gets or sets the previous screen where the user came from.
        /// </summary>
        /// <value>The tariffs "Smart document"</value>
        public PositionedFlowDocument PreviousScreen { get; set; }

        /// <summary>
        /// Gets or sets the search parameters.
        /// </summary>
        /// <value>The search parameters.</value>
        public HotelSearch SearchParameters { get; set; }

        /// <summary>
        /// Gets or sets the line number after which the hotel should be inserted
        /// </summary>
        /// <value>The insert after.</value>
        public int? InsertAfter { get; set; }

        /// <summary>
        /// Gets or sets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        private List<string> ErrorMessages { get; set; }

        #region Event Handlers

        /// <summary>
        /// Closes the screen if the user clicks on the Cancel button.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The hosting window is only hidden, not closed. Topmost is cleared first so the
            // hidden window no longer sits above other windows.
            SmartpointWindow smartpointWindow = (SmartpointWindow)this.Parent;
            smartpointWindow.Topmost = false;
            smartpointWindow.Hide();
        }

        /// <summary>
        /// Handles the guarantee type was changed by the user.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        private void Guarantee_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The hint under the text box follows the selected guarantee type by using the same
            // index in the parallel example array.
            this.GuaranteeLabel.Text = this.ExampleMessageCreditCardGuarantee[this.CreditCardCombo.SelectedIndex];
        }

        /// <summary>
        /// Sells the hotel if the user clicks on the sell button.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        private void SellButton_Click(object sender, RoutedEventArgs e)
        {
            SmartpointWindow smartpointWindow = (SmartpointWindow)this.Parent;

            this.SellHotelRoom();

            // When validation fails, the window stays open so the agent can correct the input. The
            // booking is not sent in that case.
            if (this.ErrorMessages.Count > 0)
            {
                this.ShowErrorMessages();
                return;
            }

            // The window is hidden whenever ErrorMessages is empty after the sell attempt. This
            // includes the case where a general exception was caught and reported in the terminal.
            smartpointWindow.Topmost = false;
            smartpointWindow.Hide();
        }

        #endregion

        #region Auxiliary Functions

        /// <summary>
        /// Shows messages of error.
        /// </summary>
        private void ShowErrorMessages()
        {
            // Only the first message is shown. Validation stops at the first failure anyway, so at
            // most one message is collected.
            Window window = Window.GetWindow(this);
            App.UIHelper.ShowMessageDialog(this.ErrorMessages.First(), window);
        }

        /// <summary>
        /// Sells the hotel.
        /// </summary>
        private void SellHotelRoom()
        {
            // Nothing is sent to the host unless every filled-in field passes its format check.
            if (this.ValidInput())
            {
                try
                {
                    ElsavanFactory elsavan = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                    HotelBookingParameters bookingParameters = this.LoadBookingParameters();
                    BookingFileResponse serverResponse = null;
                    
                    // With no InsertAfter line, the overload without a position is used. Otherwise
                    // the segment goes after the given line number.
                    if (this.InsertAfter == null)
                    {
                        serverResponse = elsavan.BookHotelSegment(this.Room, bookingParameters);
                    }
                    else
                    {
                        serverResponse = elsavan.BookHotelSegment(this.Room, bookingParameters, (int)this.InsertAfter, false, null);
                    }

                    // The response screen replaces the terminal content and keeps PreviousScreen
                    // so the agent can return to the tariffs display.
                    HotelSellResponseScreen responseScreen = new HotelSellResponseScreen(serverResponse, this.Room, bookingParameters, null, this.PreviousScreen);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, responseScreen, true);
                }
                catch (DesktopUserNotSignedOnException)
                {
                    Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing SellHotelRoom method");
                    throw;
                }
                catch (DesktopGeneralException)
                {
                    Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing SellHotelRoom method");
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
                catch (DesktopKeyboardLockedException)
                {
                    Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing SellHotelRoom method");
                    throw;
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                    App.UIHelper.ShowMessageInTerminal(ex.Message,  App.UIHelper.CurrentTEControl);
                }
            }
        }

        /// <summary>
        /// Checks if the input is valid.
        /// </summary>
        /// <returns>True if the input is valid.</returns>
        private bool ValidInput()
        {
            bool retVal = true;
            // Messages from an earlier attempt are cleared so that only this attempt's result
            // counts.
            this.ErrorMessages.Clear();

            // Only the card-based choices, guarantee at index 0 and deposit at index 2, are
            // checked as card numbers. An agent reference is accepted as typed. An empty box skips
            // the check.
            if (this.CreditCardCombo.SelectedIndex == 0 || this.CreditCardCombo.SelectedIndex == 2)
            {
                if (!string.IsNullOrEmpty(this.CreditCardTextBox.Text))
                {
                    retVal = this.CheckCreditCardNumber(this.CreditCardTextBox.Text);
                }
            }

            // Each check runs only while the earlier ones passed, so the first invalid field
            // decides the message.
            if (retVal && !string.IsNullOrEmpty(this.FrequentFlyerTextBox.Text))
            {
                retVal = this.CheckFequentNumber(this.FrequentFlyerTextBox.Text);
            }

            if (retVal && !string.IsNullOrEmpty(this.FrequentGuestTextBox.Text))
            {
                retVal = this.CheckFequentNumber(this.FrequentGuestTextBox.Text);
            }

            if (retVal && !string.IsNullOrEmpty(this.CorporateDiscountTextBox.Text))
            {
                retVal = this.CheckCorporateDiscountNumber(this.CorporateDiscountTextBox.Text);
            }

            return retVal;
        }

        /// <summary>
        /// Checks if a credit card number is well structuring.
        /// </summary>
        /// <param name="creditCard">Number of the credit card.</param>
        /// <returns>True if the credit card is well structuring</returns>
        private bool CheckCreditCardNumber(string creditCard)
        {
            bool retVal = false;

            // The expected shape is a two-letter issuer code, 13 to 16 digits, the letters EXP in
            // any case, and four digits. An example is VI4111111111111111EXP1226.
            string pattern = "^(([a-zA-Z]{2})([0-9]{13,16})([Ee][Xx][Pp])([0-9]{4}))$";
            Regex re = new Regex(pattern, RegexOptions.Compiled);
            Match match = re.Match(creditCard);
            retVal = match.Success;

            if (!retVal)
            {
                this.ErrorMessages.Add(TranslationManager.Instance.Translate("INVALID_CC_ERR_MSG").ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Checks if a frequent flyer or frequent guest number is well structuring.
        /// </summary>
        /// <param name="frequentNumber">The number of the function.</param>
        /// <returns>True if the number is well structuring</returns>
        private bool CheckFequentNumber(string frequentNumber)
        {
            bool retVal = false;

            // The expected shape is a two-letter vendor code followed by six digits, for example
            // AB123456.
            string pattern = "(([a-zA-Z]{2})([0-9]{6}))";
            Regex re = new Regex(pattern, RegexOptions.Compiled);
            Match match = re.Match(frequentNumber);
            retVal = match.Success;

            if (!retVal)
            {
                this.ErrorMessages.Add(TranslationManager.Instance.Translate("INVALID_FREQUENT_GUEST_ERR_MSG").ToString());
            }

            return retVal;
        }

        /// <summary>
        /// Checks if s corporate discount number is well structuring.
        /// </summary>
        /// <param name="discountNumber">The discount number.</param>
        /// <returns>True if the number is well structuring.</returns>
        private bool CheckCorporateDiscountNumber(string discountNumber)
        {
            bool retVal = false;
            
            // The expected shape is 1 to 15 letters or digits.
            string pattern = "([a-zA-Z0-9]{1,15})";
            Regex re = new Regex(pattern, RegexOptions.Compiled);
            Match match = re.Match(discountNumber);
            retVal = match.Success;

            if (!retVal)
            {
                this.ErrorMessages.Add(TranslationManager.Instance.Translate("INVALID_CORP_DISCOUNT_NUMB_ERR_MSG").ToString());
            }
            return retVal;
        }       

        /// <summary>
        /// Loads the parameters to book a room.
        /// </summary>
        /// <returns>Hotel booking parameters.</returns>
        private HotelBookingParameters LoadBookingParameters()
        {
            HotelBookingParameters bookingParameters = new HotelBookingParameters(); 
            // SelectedValue comes from the bound int arrays and starts at index 0, so it always
            // parses back to an int.
            bookingParameters.NumberOfRooms = int.Parse(this.NumberOfRoomsCombo.SelectedValue.ToString());
            bookingParameters.ExtraAdults = int.Parse(this.NumberOfAdultsCombo.SelectedValue.ToString());
            bookingParameters.ExtraChildren = int.Parse(this.NumberOfChildrenCombo.SelectedValue.ToString());
            
            // A room that already carries a corporate discount number has it pre-filled by
            // LoadCorporateDiscountNumber, so this value can come from the room unless the agent
            // edited it.
            if (!string.IsNullOrEmpty(this.CorporateDiscountTextBox.Text))
            {
                bookingParameters.CorporateDiscountNumber = this.CorporateDiscountTextBox.Text;
            }

            // An empty text box sends no guarantee or deposit at all, whatever type is selected.
            if (!string.IsNullOrEmpty(this.CreditCardTextBox.Text))
            {
                switch (this.CreditCardCombo.SelectedIndex.ToString())
                {
                    case "0": // Use credit card for the guarantee
                        bookingParameters.CreditCardForGuarantee = this.BuildCreditCard(this.CreditCardTextBox.Text);
                        break;
                    case "1": // Use agent reference for the guarantee
                        // The AGT prefix is added only when it is missing, so 123 becomes AGT123
                        // and AGT123 is left as it is.
                        if (this.CreditCardTextBox.Text.StartsWith("AGT"))
                        {
                            bookingParameters.GuaranteeText = this.CreditCardTextBox.Text;
                        }
                        else
                        {
                            bookingParameters.GuaranteeText = "AGT" + this.CreditCardTextBox.Text;
                        }

                        break;
                    case "2": // Use credit card for the deposit
                        bookingParameters.CreditCardForDeposit = this.BuildCreditCard(this.CreditCardTextBox.Text);
                        break;
                }
            }

            if (!string.IsNullOrEmpty(this.SpecialServiceTextBox.Text))
            {
                bookingParameters.SpecialServiceRequest = this.SpecialServiceTextBox.Text;
            }

            if (!string.IsNullOrEmpty(this.FrequentFlyerTextBox.Text))
            {
                bookingParameters.FrequentFlyer = this.BuildFrequentFlyer(this.FrequentFlyerTextBox.Text);
            }

            if (!string.IsNullOrEmpty(this.FrequentGuestTextBox.Text))
            {
                bookingParameters.FrequentGuest = this.BuildFrequentGuest(this.FrequentGuestTextBox.Text);
            }

            if (!string.IsNullOrEmpty(this.CorporateDiscountTextBox.Text))
            {
                bookingParameters.CorporateDiscountNumber = this.CorporateDiscountTextBox.Text;
            }

            if (!string.IsNullOrEmpty(this.NameOverrideTextBox.Text))
            {
                // The name is trimmed first so that a leading space cannot put the first space at
                // index 0.
                string name = this.NameOverrideTextBox.Text.Trim();
                
                // The text is split at the first space only. SMITH JOHN PAUL gives last name SMITH
                // and first name JOHN PAUL. With no space, the whole text becomes the last name
                // and the first name stays empty.
                int idx = name.IndexOf(' ');
                string lastName = string.Empty;
                string firstName = string.Empty;
                if (idx > 0)
                {
                    lastName = name.Substring(0, idx);
                    firstName = name.Substring(idx + 1, name.Length - (idx + 1));
                }
                else
                {
                    lastName = name;
                }

                bookingParameters.LastName = lastName;
                bookingParameters.FirstName = firstName;
            }

            if (!string.IsNullOrEmpty(this.AddressTextBox.Text))
            {
                bookingParameters.CustomerAddress = this.AddressTextBox.Text;
            }

            if (!string.IsNullOrEmpty(this.TourNumberTextBox.Text))
            {
                bookingParameters.TourNumber = this.TourNumberTextBox.Text;
            }

            // The rollaway and crib counts are always sent, as 0 when nothing was chosen, even
            // while the expander is collapsed.
            bookingParameters.NumberOfAdultRollaways = int.Parse(this.AdultRollawayCombo.SelectedValue.ToString());
            bookingParameters.NumberOfChildRollaways = int.Parse(this.ChildRollawayCombo.SelectedValue.ToString());
            bookingParameters.NumberOfCribs = int.Parse(this.CribCombo.SelectedValue.ToString());
            
            return bookingParameters;
        }

        /// <summary>
        /// Builds the credit card.
        /// </summary>
        /// <param name="creditCardText">The credit card text.</param>
        /// <returns>The credit card.</returns>
        private CreditCard BuildCreditCard(string creditCardText)
        {
            // This relies on the text having passed CheckCreditCardNumber. The first two
            // characters are the issuer code, and the rest is split at EXP.
            string creditCardIssuer = creditCardText.Substring(0, 2);
            creditCardText = creditCardText.Remove(0, 2);

            // The text is uppercased first because the format check accepts exp in any case, while
            // the split looks only for EXP.
            string[] credentials = creditCardText.ToUpper(CultureInfo.InvariantCulture).Split(new string[] { "EXP" }, StringSplitOptions.RemoveEmptyEntries);

            // For VI4111111111111111EXP1226, the number is 4111111111111111. The four digits 1226
            // are passed as 12 and 26, the first and second pairs after EXP.
            string creditCardNumber = credentials[0];
            string expirationDateText = credentials[1];

            CreditCard creditCard = new CreditCard(this.GetCreditCardIssuer(creditCardIssuer), creditCardNumber, 
                                                   int.Parse(expirationDateText.Substring(0, 2)), int.Parse(expirationDateText.Substring(2, 2)), 
                                                   string.Empty);

            return creditCard;
        }

        /// <summary>
        /// Gets the type of the credit card issuer according to the credit card issuer code.
        /// </summary>
        /// <param name="issuerCode">The issuer code.</param>
        /// <returns>Type of the credit card.</returns>
        private CreditCardIssuer GetCreditCardIssuer(string issuerCode)
        {
            // The code is normalised so that lowercase input matches. Any code not listed maps to
            // Other rather than failing.
            issuerCode = issuerCode.ToUpper(CultureInfo.InvariantCulture).Trim();

            switch (issuerCode)
            {
                case "AX":
                    return CreditCardIssuer.AmericanExpress;
                case "DC":
                    return CreditCardIssuer.DinersClub;
                case "DS":
                    return CreditCardIssuer.Discover;
                case "MC":
                    return CreditCardIssuer.MasterCard;
                case "VI":
                    return CreditCardIssuer.VisaCard;
                case "JC":
                    return CreditCardIssuer.Jcb;
                case "TP":
                    return CreditCardIssuer.AirPlus;
                case "CA":
                    return CreditCardIssuer.CarteBlanche;
                default:
                    return CreditCardIssuer.OtherIssuer;
            }
        }

        /// <summary>
        /// Builds the frequent guest.
        /// </summary>
        /// <param name="frequentGuest">The frequent guest.</param>
        /// <returns>The frequent guest.</returns>
        private FrequentHotelGuest BuildFrequentGuest(string frequentGuest)
        {
            FrequentHotelGuest retVal = new FrequentHotelGuest();
            // The first two characters are the vendor code and the rest is the number. For
            // AB123456, the vendor is AB and the number is 123456. This relies on the format check
            // having required at least two leading letters.
            retVal.Vendor = new HotelVendor(frequentGuest.Substring(0, 2));
            retVal.GuestNumber = frequentGuest.Substring(2, frequentGuest.Length - 2);

            return retVal;
        }

        /// <summary>
        /// Builds the frequent flyer.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <returns>The frequent flyer.</returns>
        private FrequentFlyer BuildFrequentFlyer(string frequentFlyer)
        {
            FrequentFlyer retVal = new FrequentFlyer();
            // This uses the same split as the frequent guest: a two-character airline code, then
            // the member number.
            retVal.Airline = new AirVendor(frequentFlyer.Substring(0, 2));
            retVal.Number = frequentFlyer.Substring(2, frequentFlyer.Length - 2);

            return retVal;
        }

        /// <summary>
        /// Shows if the roll aways and cribs expander.
        /// </summary>
        private void ShowRollAwaysAndCribsExpander()
        {
            // The rollaway and crib section opens on its own when the original search asked for
            // any rollaway or crib, so those counts are visible to the agent.
            if ((this.SearchParameters.NumberOfAdultRollaways > 0) ||
                (this.SearchParameters.NumberOfChildRollaways > 0) ||
                (this.SearchParameters.NumberOfCribs > 0))
            {
                this.RollAwaysAndCribsExpander.IsExpanded = true;
            }
            else
            {
                this.RollAwaysAndCribsExpander.IsExpanded = false;
            }            
        }

        /// <summary>
        /// Loads the corporate discount number.
        /// </summary>
        private void LoadCorporateDiscountNumber()
        {
            // The box is filled only when the room carries a discount number, so an empty box
            // still means no corporate discount.
            if (!string.IsNullOrEmpty(this.Room.CorporateDiscountNumber))
            {
                this.CorporateDiscountTextBox.Text = this.Room.CorporateDiscountNumber;
            }
        }

        #endregion        
    }
}
