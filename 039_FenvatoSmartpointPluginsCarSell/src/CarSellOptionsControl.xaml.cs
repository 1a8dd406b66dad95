/*
 * Collects optional booking details for one car rental segment, then books the segment and shows
 * the host's response in the terminal. The details are the guarantee, name overrides, frequent
 * traveller and renter numbers, an electronic voucher, billing data, and delivery and collection
 * addresses. The constructor stores the segment, the availability search and the placement data,
 * pre-fills a corporate discount from the search, and makes the control its own data context.
 * Clicking sell runs ValidInput, which stops at the first failing check and shows a dialog;
 * LoadBookingParameters then turns the fields into CarBookingParameters for BookCarSegment. After
 * a sale or a cancel the hosting window is hidden rather than closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Car;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CarSell
{
    /// <summary>
    /// Interaction logic for CarSellOptionsControl.xaml
    /// </summary>
    public partial class CarSellOptionsControl : System.Windows.Controls.UserControl
    {
        #region Fields and Properties

        /// <summary>
        /// Translated once when the control is built. Index 0 is the credit-card guarantee item and
        /// index 1 the agent item, and both ValidInput and Guarantee_SelectionChanged read the
        /// combo's selected index against these positions.
        /// </summary>
        private string[] creditCardGuarantee = new string[] { TranslationManager.Instance.Translate("CC_GUARD_COMBO_ITEM").ToString(), TranslationManager.Instance.Translate("AGENT_COMBO_ITEM").ToString() };
        /// <summary>
        /// Kept parallel to creditCardGuarantee, so the hint shown for a selected index matches the
        /// guarantee item at the same index.
        /// </summary>
        private string[] exampleMessageCreditCardGuarantee = new string[] { TranslationManager.Instance.Translate("CEDIT_CARD_EXAMPLE").ToString(), TranslationManager.Instance.Translate("AGENT_TEXTBLOC").ToString() };

        /// <summary>
        /// Gets the credit card guarantee.
        /// </summary>
        /// <value>The credit card guarantee.</value>
        public string[] CreditCardGuarantee
        {
            get { return creditCardGuarantee; }
        }

        /// <summary>
        /// Gets or sets the parent screen.
        /// </summary>
        /// <value>The parent screen.</value>
        public SmartParagraph ParentScreen { get; set; }

        /// <summary>
        /// Gets or sets the car segment.
        /// </summary>
        /// <value>The car segment.</value>
        public CarRentalSegment CarSegment { get; set; }

        /// <summary>
        /// Gets or sets the search.
        /// </summary>
        /// <value>The search.</value>
        public CarAvailabilitySearch CarSearch { get; set; }

        /// <summary>
        /// Gets the example message credit card guarantee.
        /// </summary>
        /// <value>The example message credit card guarantee.</value>
        public string[] ExampleMessageCreditCardGuarantee
        {
            get { return exampleMessageCreditCardGuarantee; }
        }

        /// <summary>
        /// Gets or sets the previous screen.
        /// </summary>
        /// <value>The previous screen.</value>
        public PositionedFlowDocument PreviousScreen { get; set; }

        /// <summary>
        /// Gets or sets the insert after position.
        /// </summary>
        /// <value>The insert after.</value>
        public int? InsertAfter { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// A null insertAfter books the segment without a position; otherwise the value is passed
        /// to BookCarSegment as the position to insert after.
        /// </summary>
        public CarSellOptionsControl(SmartParagraph parent, CarRentalSegment carSegment, CarAvailabilitySearch carSearch,
            PositionedFlowDocument previousScreen, int? insertAfter)
        {
            this.InitializeComponent();
            // GridContainer only exists once InitializeComponent has run, so this line has to stay
            // after that call.
            this.Width = this.GridContainer.Width;
            ParentScreen = parent;
            CarSegment = carSegment;
            CarSearch = carSearch;

            PreviousScreen = previousScreen;
            InsertAfter = insertAfter;

            // LoadDefaultData reads CarSearch and CarSegment, so it must run after both are
            // assigned above.
            LoadDefaultData();
            // Pointing the data context at the control itself lets bindings reach
            // CreditCardGuarantee, ExampleMessageCreditCardGuarantee and the other properties.
            this.DataContext = this;
        }

        #endregion

        #region Methods

        #region Static Methods

        /// <summary>
        /// Checks the credit card number.
        /// </summary>
        /// <param name="creditCardNumber">The credit card number.</param>
        /// <returns></returns>
        private static bool CheckCreditCardNumber(string creditCardNumber)
        {
            // Regex.IsMatch also succeeds on a partial match, so how strict this check is depends
            // on whether the configured CcPattern is anchored.
            return Regex.IsMatch(creditCardNumber, Fenvato.Smartpoint.Plugins.CarSell.Properties.Settings.Default.CcPattern);
        }

        /// <summary>
        /// Checks the credit card expiration date.
        /// Note: To check monthyear must be after current monthyear.
        /// </summary>
        /// <param name="creditCardNumber">The credit card number.</param>
        /// <returns></returns>
        private static bool CheckCreditCardExpirationDate(string creditCardNumber)
        {
            // Replaces the match with the pattern's third capture group to leave the expiration
            // part. The next line expects its first four characters to be a two-digit month
            // followed by a two-digit year, and this is only called after CheckCreditCardNumber
            // has passed.
            string expirationDate = Regex.Replace(creditCardNumber, Fenvato.Smartpoint.Plugins.CarSell.Properties.Settings.Default.CcPattern, "$3");
            // Builds the first day of the stated month in year 2000 plus YY, then moves to the
            // first day of the following month, so a card counts as valid through the last day of
            // its stated month. AddMonths rolls month 12 into January of the next year.
            DateTime ccExpirationDate = new DateTime(2000 + int.Parse(expirationDate.Substring(2, 2)), int.Parse(expirationDate.Substring(0, 2)), 1).AddMonths(1);

            return ccExpirationDate > DateTime.Now;
        }

        #endregion

        /// <summary>
        /// Loads the default data.
        /// </summary>
        private void LoadDefaultData()
        {
            // The discount and renter identifiers carried by the search that produced this
            // segment.
            Collection<Fenvato.TravelData.FrequentCarRenterOrCorporateDiscount> discountsAndRenters = this.CarSearch.FrequentRenterOrCorporateDiscountIdentifiers;

            //Corporate discount number
            if (discountsAndRenters.Count > 0)
            {
                foreach (Fenvato.TravelData.FrequentCarRenterOrCorporateDiscount discountAndRenter in discountsAndRenters)
                {
                    // Takes the first entry whose vendor code equals the segment's vendor code,
                    // ignoring case, and that has a corporate discount number; the break leaves
                    // any later matches unused.
                    if (discountAndRenter.Vendor.Code.Equals(this.CarSegment.Vendor.Code, StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrEmpty(discountAndRenter.CorporateDiscountNumber))
                    {
                        // LoadBookingParameters reads this field back and upper-cases it again, so
                        // the prefilled number is sent unless the user changes it.
                        this.CorporateDiscount.Text = discountAndRenter.CorporateDiscountNumber.ToUpper();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sales the car.
        /// </summary>      
        private void SellCar()
        {
            // Nothing is booked when a check fails; ValidInput has already shown the reason in a
            // dialog.
            if (ValidInput())
            {
                try
                {

                    // The cast requires the current terminal's connection factory to be an
                    // ElsavanFactory. Any other type raises InvalidCastException, which lands in
                    // the general catch below and is shown in the terminal.
                    Fenvato.TravelData.Factory.ElsavanFactory connection = (Fenvato.TravelData.Factory.ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                    Fenvato.TravelData.CarBookingParameters bookingParameters = this.LoadBookingParameters();

                    Fenvato.TravelData.BookingFileResponse response = null;

                    // Without InsertAfter the two-argument overload is used; otherwise the stored
                    // position is passed as well.
                    if (this.InsertAfter == null)
                        response = connection.BookCarSegment(this.CarSegment, bookingParameters);
                    else
                        response = connection.BookCarSegment(this.CarSegment, bookingParameters, (int)this.InsertAfter);

                    // Wraps the response together with the segment and the previous screen, and
                    // this wrapper becomes the terminal's new content.
                    SegmentSellResponse containerResponse = new SegmentSellResponse(response, null, this.CarSegment, this.PreviousScreen);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, containerResponse, true);

                    // Parent must be a SmartpointWindow. The window drops Topmost and is hidden,
                    // not closed.
                    SmartpointWindow win = (SmartpointWindow)this.Parent;
                    win.Topmost = false;
                    win.Hide();
                }
                catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
                {
                    Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing SellCar method");
                    throw;
                }
                catch (Fenvato.TravelData.DesktopGeneralException)
                {
                    Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing SellCar method");
                    throw;
                }
                catch (Fenvato.TravelData.DesktopKeyboardLockedException)
                {
                    Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing SellCar method");
                    throw;
                }
                catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
                {
                    Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                    throw;
                }
                catch (Fenvato.TravelData.DesktopResponseNullException)
                {
                    Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                    throw;
                }
                catch (Exception ex)
                {
                    Trace.Write(ex.ToString());
                    App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
                }
            }
        }

        /// <summary>
        /// Loads the booking parameters.
        /// </summary>
        /// <returns></returns>
        private CarBookingParameters LoadBookingParameters()
        {
            // Text fields are upper-cased before being sent, while the address fields further down
            // are sent exactly as typed.
            CarBookingParameters param = new CarBookingParameters();

            param.ArrivalAirSegment = this.CarSearch.ArrivalSegment;
            // The guarantee text is sent whichever combo item is selected; validation only
            // inspected it when the credit-card item was selected.
            param.Guarantee = this.CreditCard.Text.ToUpper();
            param.LastNameOverride = this.LastNameOverride.Text.ToUpper();
            param.FirstNameOverride = this.FirstNameOverride.Text.ToUpper();
            // ReplaceCharacters runs after upper-casing and alters only plus signs.
            param.SpecialServiceInformation = ReplaceCharacters(this.SpecialServiceInfo.Text.ToUpper());

            FrequentFlyer frequentFlyer = new FrequentFlyer();
            // Validation guarantees two letters followed by at least one letter or digit, so both
            // Substring calls stay in range: "AB12345" gives airline AB and number 12345. The
            // value is not upper-cased, and when the field is empty FrequentTravelerNumber is left
            // unset.
            string frequentTraveller = this.FrequentTraveller.Text.Trim();
            if (!string.IsNullOrEmpty(frequentTraveller))
            {
                frequentFlyer.Number = frequentTraveller.Substring(2);
                frequentFlyer.Airline = new AirVendor(frequentTraveller.Substring(0, 2));
                param.FrequentTravelerNumber = frequentFlyer;
            }
            
            param.SpecialEquipment = ReplaceCharacters(this.SpecialEquipment.Text.ToUpper());
            param.CorporateDiscountNumber = this.CorporateDiscount.Text.ToUpper();
            param.FrequentRenterNumber = this.CustomerID.Text.ToUpper();
            param.DropLocation = this.DropOffLocation.Text.ToUpper();
            // Parses the same trimmed upper-case form that IsValidVoucher accepted. FC and GDA are
            // fixed types; anything else must be three capital letters followed by an amount.
            if (!string.IsNullOrEmpty(this.eVoucher.Text))
            {
                string voucher = this.eVoucher.Text.ToUpper().Trim();
                if (voucher.Equals("FC"))
                {
                    param.ElectronicVoucherType = CarElectronicVoucherType.FullCredit;
                }
                else if (voucher.Equals("GDA"))
                {
                    param.ElectronicVoucherType = CarElectronicVoucherType.GroupOrDay;
                }
                else if (IsValidSpecifiedValueVoucher(voucher))
                {
                    param.ElectronicVoucherType = CarElectronicVoucherType.SpecifiedValueVoucher;
                    Dictionary<string, string> electronicVoucherValues = new Dictionary<string, string>();
                    // Parses the same trimmed upper-case form that the type check used.
                    electronicVoucherValues = this.GetElectronicVoucherValues(voucher);
                    // For "USD150.50" the currency group is "USD" and the amount group is
                    // "150.50".
                    Currency currency = new Currency(electronicVoucherValues["currency"]);
                    param.ElectronicVoucherCurrency = currency;

                    double amount = 0.00;
                    // Parsed with en-US rules, so the dot is the decimal separator and "150.50"
                    // becomes 150.5. If parsing fails, ElectronicVoucherAmount is left unset.
                    if (double.TryParse(electronicVoucherValues["amount"], NumberStyles.Currency, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out amount))
                    {
                        param.ElectronicVoucherAmount = amount;
                    }
                }
            }
            // The billing number and reference are sent even when no voucher was entered.
            param.ElectronicVoucherBillingNumber = this.BillingNumber.Text.ToUpper();
            param.BillingReference = this.BillingReference.Text.ToUpper();

            // Delivery Information
            CarAddress deliveryAddress = new CarAddress();
            deliveryAddress.SiteIdentification = this.SiteIdDI.Text;
            deliveryAddress.Street = this.AddressDI.Text;
            deliveryAddress.City = this.CityNameDI.Text;
            deliveryAddress.StateCode = this.StateProvinceCodeDI.Text;
            deliveryAddress.LocationName = this.LocationDI.Text;
            deliveryAddress.CountryCode = this.CountryCodeDI.Text;
            deliveryAddress.PostalCode = this.PostalCodeDI.Text;
            deliveryAddress.PhoneNumber = this.CustomerPhoneNumberDI.Text;
            param.DeliveryAddress = deliveryAddress;

            // Collection Information
            if (this.SameAsDeliveryAddressCI.IsChecked.Value)
            {
                param.CollectionAddress = deliveryAddress;
            }
            else
            {
                CarAddress collectionAddress = new CarAddress();
                collectionAddress.SiteIdentification = this.SiteCI.Text;
                collectionAddress.Street = this.AddressCI.Text;
                collectionAddress.City = this.CityNameCI.Text;
                collectionAddress.StateCode = this.StateProvinceCodeCI.Text;
                collectionAddress.LocationName = this.LocationCI.Text;
                collectionAddress.CountryCode = this.CountryCodeCI.Text;
                collectionAddress.PostalCode = this.PostalCodeCI.Text;
                collectionAddress.PhoneNumber = this.CustomerPhoneNumberCI.Text;
                param.CollectionAddress = collectionAddress;
            }
            return param;
        }

        /// <summary>
        /// Replaces the characters.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private string ReplaceCharacters(string text)
        {
            // Asks for the host system of the current terminal. Only Apollo gets the substitution,
            // so "A+B" becomes "A|B"; every other host receives the text unchanged.
            Gds gds = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
            if (gds == Gds.Apollo)
            {
                return text.Replace("+", "|");
            }

            return text;
        }

        /// <summary>
        /// Valid the input.
        /// </summary>
        /// <returns></returns>
        private bool ValidInput()
        {
            // Each later check also requires isOk, so the checks run top to bottom and at most one
            // dialog appears per click.
            bool isOk = true;
            // The card format and expiry are only checked when the credit-card item (index 0) is
            // selected.
            if (this.CreditCardCombo.SelectedIndex == 0 && !string.IsNullOrEmpty(this.CreditCard.Text) && !CheckCreditCardNumber(this.CreditCard.Text))
            {
                App.UIHelper.ShowMessageDialog("Credit Card number incorrect. Valid format: 4444333322221111EXP1111", this.GetParentWindow());
                isOk = false;
            }
            // Validar expiración de la fecha de la tarjeta de crédito.
            if (isOk && this.CreditCardCombo.SelectedIndex == 0 && !string.IsNullOrEmpty(this.CreditCard.Text) && !CheckCreditCardExpirationDate(this.CreditCard.Text))
            {
                App.UIHelper.ShowMessageDialog("Credit Card expiration date number incorrect. Cannot use Credit Card with past expiration date.", this.GetParentWindow());
                isOk = false;
            }
            // The first and last name overrides must be both filled or both empty. A
            // whitespace-only name counts as filled, because IsNullOrEmpty does not trim.
            if (isOk && !string.IsNullOrEmpty(this.FirstNameOverride.Text) && string.IsNullOrEmpty(this.LastNameOverride.Text))
            {
                App.UIHelper.ShowMessageDialog("Last Name is required if First Name is entered", this.GetParentWindow());
                isOk = false;
            }
            else if (isOk && string.IsNullOrEmpty(this.FirstNameOverride.Text) && !string.IsNullOrEmpty(this.LastNameOverride.Text))
            {
                App.UIHelper.ShowMessageDialog("First Name is required if Last Name is entered", this.GetParentWindow());
                isOk = false;
            }
            // Both operands of & are evaluated. An empty field still yields false here, because
            // the first operand is false.
            if (isOk && !string.IsNullOrEmpty(this.FrequentTraveller.Text) & !CheckFrecuentTraveller(this.FrequentTraveller.Text.Trim()))
            {
                App.UIHelper.ShowMessageDialog("Frequent Traveller number incorrect", this.GetParentWindow());
                isOk = false;
            }
            #region Electronic Voucher validation
            // The voucher is checked in the same trimmed upper-case form that
            // LoadBookingParameters later parses.
            if (isOk && !string.IsNullOrEmpty(this.eVoucher.Text) && !this.IsValidVoucher(this.eVoucher.Text.ToUpper().Trim()))
            {
                App.UIHelper.ShowMessageDialog("Voucher value introduced is incorrect", this.GetParentWindow());
                isOk = false;
            }
            #endregion
            return isOk;
        }

        /// <summary>
        /// Determines whether [is valid voucher] [the specified voucher].
        /// </summary>
        /// <param name="voucher">The voucher.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid voucher] [the specified voucher]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValidVoucher(string voucher)
        {
            // The comparisons are exact and case-sensitive, so callers upper-case and trim the
            // voucher first.
            return (voucher.Equals("FC")
                    || voucher.Equals("GDA")
                    || this.IsValidSpecifiedValueVoucher(voucher));
        }

        /// <summary>
        /// Determines whether [is valid specified value voucher] [the specified voucher].
        /// </summary>
        /// <param name="voucher">The voucher.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid specified value voucher] [the specified voucher]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValidSpecifiedValueVoucher(string voucher)
        {
            // Matches three capital letters followed by digits with an optional fractional part.
            // "USD150.50" and "EUR20" match, while "USD.5", "USD150." and "US150" do not.
            string pattern = "^([A-Z]{3})([0-9]+(\\.[0-9]+)?)$";
            return Regex.IsMatch(voucher, pattern);
        }

        /// <summary>
        /// Checks the frecuent traveller.
        /// </summary>
        /// <param name="frecuentTraveler">The frecuent traveler.</param>
        /// <returns></returns>
        private bool CheckFrecuentTraveller(string frecuentTraveler)
        {
            // Matches two letters followed by one or more letters or digits, in either case, so
            // the shortest valid value has three characters. The Regex is rebuilt on every call.
            string patternPass = @"(^[a-zA-Z]{2})([a-zA-Z0-9]+)$";
            Regex matcher = new Regex(patternPass, RegexOptions.Compiled);
            System.Text.RegularExpressions.Match match = matcher.Match(frecuentTraveler);
            return match.Success;
        }

        /// <summary>
        /// Gets the electronic voucher values.
        /// </summary>
        /// <param name="value">The electronic voucher.</param>
        /// <returns></returns>
        private Dictionary<string, string> GetElectronicVoucherValues(string value)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();

            // The pattern is not anchored at the end, and the amount group accepts any run of
            // digits and dots. It is only reached after IsValidSpecifiedValueVoucher has passed,
            // so "USD150.50" yields "USD" and "150.50"; without a match both groups come back as
            // empty strings.
            string strregex = @"(?<currency>^[A-Z]{3})(?<amount>[\d\.]*)";
            var myregex = new Regex(strregex, RegexOptions.Compiled);
            Match m = myregex.Match(value);

            values.Add("currency", m.Groups["currency"].Value);
            values.Add("amount", m.Groups["amount"].Value);

            return values;
        }

        /// <summary>
        /// Enables the collection information controls.
        /// </summary>
        private void EnableCollectionInformationControls()
        {
            // Clears the collection fields on every toggle, in both directions, so unchecking the
            // box always starts from empty fields.
            this.SiteCI.Text = string.Empty;
            this.AddressCI.Text = string.Empty;
            this.CityNameCI.Text = string.Empty;
            this.CountryCodeCI.Text = string.Empty;
            this.CustomerPhoneNumberCI.Text = string.Empty;
            this.LocationCI.Text = string.Empty;
            this.PostalCodeCI.Text = string.Empty;
            this.StateProvinceCodeCI.Text = string.Empty;

            // The collection fields are editable only while the collection address is not the same
            // as the delivery address.
            this.SiteCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.AddressCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.CityNameCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.CountryCodeCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.CustomerPhoneNumberCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.LocationCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.PostalCodeCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
            this.StateProvinceCodeCI.IsEnabled = !this.SameAsDeliveryAddressCI.IsChecked.Value;
        }

        #endregion

        #region UI Events

        private void Guarantee_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 shows the credit-card example and index 1 the agent text, taken from the
            // parallel example array.
            this.GuaranteeLabel.Text = this.ExampleMessageCreditCardGuarantee[this.CreditCardCombo.SelectedIndex];
        }

        /// <summary>
        /// All validation and booking happen in SellCar.
        /// </summary>
        private void SellCarButton_Click(object sender, RoutedEventArgs e)
        {
            this.SellCar();
        }

        private void SameAsDeliveryAddressCI_Click(object sender, RoutedEventArgs e)
        {
            this.EnableCollectionInformationControls();
        }

        /// <summary>
        /// Cancel hides the window the same way a successful sale does, but without booking; the
        /// control and the values entered stay in the hidden window.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            SmartpointWindow win = (SmartpointWindow)this.Parent;
            win.Topmost = false;
            win.Hide();
        }

        #endregion
    }
}
