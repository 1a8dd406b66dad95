/*
 * Models a special service request on a booking file and parses its slash-delimited text into
 * typed fields. Assigning Text drives the parsing: the setter picks field positions from Code,
 * strips a trailing passenger-name tail and splits the rest on '/', then copies each positioned
 * field into a Text* property, taking names from a regex or the Passenger when Code has no name
 * positions. CTCM and CTCE codes take a separate regex path for mobile number and email. For a
 * Garrino host, DOCS, DOCO and DOCA texts are then rebuilt by the same builders that the static
 * FromParameters helpers call, so Code, HostType and Passenger must be set before Text.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Cache;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData
{
    /// <summary>
    /// BookingFileManualSsr entity class.
    /// </summary>
    [DebuggerDisplay("Number = {Number}, Code = {Code}, VendorCode = {VendorCode}, StatusCode = {StatusCode}, Text = {Text}")]
    public sealed class BookingFileManualSsr : IEquatable<BookingFileManualSsr>
    {
        #region Constants

        internal const string CarrierConfirmedStatusCode = "HK";

        /// <summary>
        /// Substituted for a blank date of birth when a DOCS text is built, so that position never
        /// ends up empty.
        /// </summary>
        internal const string MaskedDateOfBirth = "0000000";
        internal const string PassportTextCode = "P";

        /// <summary>
        /// DOCA, DOCS and DOCO are the only codes that get a fixed field layout in
        /// SetTextFieldIndexes and a rebuild in the Text setter for Garrino hosts.
        /// </summary>
        internal const string ResidenceAndDestinationAddressCode = "DOCA";

        internal const string SecureFlightAndPrimaryDocumentCode = "DOCS";
        internal const string VisaAndKnownTravelerRedressNumbersCode = "DOCO";
        /// <summary>
        /// A DOCO text code equal to this selects the eight-field layout, which also carries the
        /// infant flag and the expiration date.
        /// </summary>
        internal const string VisaIndicatorCode = "V";
        /// <summary>
        /// Written at DOCO position 6 for an infant; when parsing, any non-empty value at that
        /// position gives IsInfant true.
        /// </summary>
        private const string InfantIndicatorCode = "I";

        internal const string CustomerMobileNumber = "CTCM"; // SSR Code to display Mobile No. in PNR
        internal const string CustomerEmail = "CTCE"; // SSR Code to display Customer email address in PNR

        internal const char TextDelimiter = '/';

        #endregion

        #region Constructors

        /// <summary>
        /// Used by the static builder helpers, which need an instance only to call the private
        /// builders; Code stays null, so no field layout applies.
        /// </summary>
        internal BookingFileManualSsr()
        {
        }

        /// <summary>
        /// Code is assigned before Text because the Text setter picks its field layout from Code.
        /// HostType keeps its default here, so the Garrino rebuild in the setter only runs if that
        /// default is Garrino.
        /// </summary>
        public BookingFileManualSsr(string code, string statusCode, string vendorCode, string text)
        {
            Code = code;
            StatusCode = statusCode;
            VendorCode = vendorCode;
            Text = text;
        }

        /// <summary>
        /// HostType and Passenger are assigned before Text because the setter reads both: HostType
        /// decides whether the text is rebuilt, and Passenger supplies names when none can be
        /// parsed.
        /// </summary>
        public BookingFileManualSsr(string code, string statusCode, string vendorCode, string text, Person passenger, Gds hostType)
        {
            HostType = hostType;
            Passenger = passenger;
            Code = code;
            StatusCode = statusCode;
            VendorCode = vendorCode;
            Text = text;
        }
        #endregion

        #region Properties

        public int Number
        {
            get;
            internal set;
        }

        public string Code
        {
            get;
            set;
        }

        public string StatusCode
        {
            get;
            set;
        }

        public string VendorCode
        {
            get;
            set;
        }

        public Gds HostType
        {
            get;
            set;
        }

        public Person Passenger { get; set; }

        public int RelatedSsrNumber { get; set; }

        /// <summary>
        /// Gets or sets the entire SSR text.
        /// </summary>
        public string Text
        {
            // Returns the stored text. For Garrino DOCS, DOCO and DOCA this is the rebuilt form,
            // which can differ from what was assigned.
            get
            {
                return _text;
            }
            set
            {
                // Order matters: positions must come from Code before SetPropertyValues reads
                // them, and TextProperties must be split from the new value before any field is
                // taken from it.
                SetTextFieldIndexes();
                SetTextProperties(value);
                SetPropertyValues(value);

                // For Garrino document codes the text is rebuilt from the parsed fields. This
                // normalises it: a blank date of birth becomes the masked value, and a
                // four-character number is zero-padded.
                if (HostType == Gds.Garrino)
                {
                    // Any other code under Garrino keeps the assigned value, the same result as
                    // the non-Garrino path.
                    switch (Code)
                    {
                        case SecureFlightAndPrimaryDocumentCode:
                            // The rebuild uses the parsed fields, so a DOCS text whose last-name
                            // or first-name field is blank is stored as an empty string.
                            _text = CreateDelimitedDOCSTextString(TextCode,
                                                                  TextIssuingCountryCode,
                                                                  TextMaskedDocumentNumber,
                                                                  TextNationalityCode,
                                                                  TextGenderCode,
                                                                  TextDocumentExpirationDate,
                                                                  TextLastName,
                                                                  TextFirstName,
                                                                  TextMiddleName,
                                                                  TextNameTitle,
                                                                  TextDateOfBirth);
                            break;
                        case VisaAndKnownTravelerRedressNumbersCode:
                            // IsInfant and the expiration date reach the rebuilt text only when
                            // TextCode is the visa indicator; other DOCO text codes rebuild to six
                            // fields.
                            _text = CreateDelimitedDOCOTextString(TextCode,
                                                                  TextIssuingCountryCode,
                                                                  TextMaskedDocumentNumber,
                                                                  TextNationalityCode,
                                                                  TextDocumentIssueDate,
                                                                  TextDocumentValidInCountryCode,
                                                                  TextDocumentExpirationDate,
                                                                  IsInfant);
                            break;
                        case ResidenceAndDestinationAddressCode:
                            // Reads TextAddressCountryCode through TextPinCode, which
                            // SetPropertyValues always takes from positions 1 to 5 of the split
                            // text.
                            _text = CreateDelimitedDOCATextString(TextCode,
                                                                  TextAddressCountryCode,
                                                                  TextAddress,
                                                                  TextCity,
                                                                  TextState,
                                                                  TextPinCode);
                            break;
                        default:
                            _text = value;
                            break;
                    }
                    // Returning here keeps the rebuilt value from being overwritten by the raw
                    // assignment below.
                    return;
                }

                _text = value;
            }
        }

        public string TextFirstName { get; private set; }
        public string TextLastName { get; private set; }
        public string TextMiddleName { get; private set; }
        public string TextNameTitle { get; private set; }
        public string TextGenderCode { get; private set; }
        public string TextIssuingCountryCode { get; private set; }

        [Obsolete("This property will soon be deprecated. Use TextMaskedDocumentNumber instead.")]
        public string TextMaskedPassportNumber
        {
            // Alias that reads and writes TextMaskedDocumentNumber, so both names always hold the
            // same value.
            get { return TextMaskedDocumentNumber; }
            private set { TextMaskedDocumentNumber = value; }
        }

        public string TextMaskedDocumentNumber { get; private set; }
        public string TextNationalityCode { get; private set; }

        [Obsolete("This property will soon be deprecated. Use TextDocumentExpirationDate instead.")]
        public string TextPassportExpirationDate
        {
            // Alias that reads and writes TextDocumentExpirationDate, so both names always hold
            // the same value.
            get { return TextDocumentExpirationDate; }
            private set { TextDocumentExpirationDate = value; }
        }

        public string TextDocumentExpirationDate { get; private set; }
        public string TextDocumentIssueDate { get; private set; }
        public string TextDocumentValidInCountryCode { get; private set; }
        public string TextDateOfBirth { get; private set; }
        public string TextAddressCountryCode { get; private set; }
        public string TextAddress { get; private set; }
        public string TextCity { get; private set; }
        public string TextState { get; private set; }
        public string TextPinCode { get; private set; }
        public string TextCode { get; private set; }
        public Guid ID { get; set; }
        public string TextMobileNumber { get; private set; }
        public string TextEmailAddress { get; private set; }
        public string TextMobileCountryCode { get; private set; }
        public bool IsInfant { get; private set; }

        #endregion

        #region Public methods

        public bool Equals(BookingFileManualSsr other)
        {
            if (other == null)
            {
                return false;
            }

            // Compares Code, Number, StatusCode, Text and VendorCode with ordinal string equality.
            // HostType, Passenger, ID and the parsed Text* properties are not compared, although
            // for Garrino hosts the stored Text is already the rebuilt form.
            return other.Code == Code
                   && other.Number == Number
                   && other.StatusCode == StatusCode
                   && other.Text == Text
                   && other.VendorCode == VendorCode;
        }

        public override bool Equals(object obj)
        {
            if (obj is BookingFileManualSsr ssr)
            {
                return Equals(ssr);
            }

            // Reached only when obj is null or another type, so this reference check returns
            // false.
            return ReferenceEquals(this, obj);
        }

        public bool TextContainsNames(string firstName, string lastName)
        {
            // The last name must equal TextLastName ignoring case, but firstName only has to be a
            // case-sensitive, culture-sensitive prefix of TextFirstName: 'ANN' matches 'ANNA
            // MARIE', while 'ann' does not. A blank argument or an empty Text gives false.
            return !string.IsNullOrWhiteSpace(firstName) &&
                   !string.IsNullOrWhiteSpace(lastName) &&
                   !string.IsNullOrEmpty(Text) &&
                   string.Compare(lastName, TextLastName, StringComparison.OrdinalIgnoreCase) == 0 &&
                   TextFirstName.StartsWith(firstName);
        }

        internal bool SsrTextContainsNames(Person person)
        {
            if (person != null)
            {
                // Prefixes from the person's StandardNamePrefixes list are removed from both first
                // names before they are compared.
                string firstNameFromPerson = GetFormattedPersonName(person.FirstName, person.StandardNamePrefixes);
                string firstNameFromSsrText = GetFormattedPersonName(TextFirstName, person.StandardNamePrefixes);
                // The person's first name is compared with the SSR first name plus middle name;
                // for example 'ANNA' with middle name 'MARIE' gives 'ANNA MARIE'.
                string fullNameFromSsrTExt = !string.IsNullOrWhiteSpace(TextMiddleName)
                    ? firstNameFromSsrText + " " + TextMiddleName
                    : firstNameFromSsrText;
                // The second comparison drops spaces from the SSR side only, so a person first
                // name 'ANNAMARIE' also matches. Last names are checked only after a first name
                // matches, and a null person gives false.
                if (CompareNames(firstNameFromPerson, fullNameFromSsrTExt)
                    || CompareNames(firstNameFromPerson, fullNameFromSsrTExt?.Replace(" ", string.Empty)))
                {
                    return CompareNames(person.LastName, TextLastName);
                }

                return false;
            }

            return false;
        }

        #region DOCS/DOCO/DOCA

        internal static string CreateDelimitedDOCSTextStringFromParameters(string textCode,
                                                                           NameValueInfo issuingCountry,
                                                                           string passportNumber,
                                                                           NameValueInfo nationalityCountry,
                                                                           NameValueInfo gender,
                                                                           string passportExpirationDate,
                                                                           string lastName,
                                                                           string firstName,
                                                                           string middleName,
                                                                           string title,
                                                                           string dateOfBirthText)
        {
            // Each NameValueInfo selection becomes its Value, and null becomes empty. Work is
            // handed to the instance builder through a throwaway instance. A blank first or last
            // name returns an empty string before any building.
            if (!string.IsNullOrWhiteSpace(firstName) && !string.IsNullOrWhiteSpace(lastName))
            {
                string issuingCountryCode = issuingCountry != null ? issuingCountry.Value : string.Empty;
                string nationalityCountryCode = nationalityCountry != null ? nationalityCountry.Value : string.Empty;
                string genderCode = gender != null ? gender.Value : string.Empty;

                BookingFileManualSsr ssr = new BookingFileManualSsr();
                return ssr.CreateDelimitedDOCSTextString(textCode,
                                                         issuingCountryCode,
                                                         passportNumber,
                                                         nationalityCountryCode,
                                                         genderCode,
                                                         passportExpirationDate,
                                                         lastName,
                                                         firstName,
                                                         middleName,
                                                         title,
                                                         dateOfBirthText);
            }

            return string.Empty;
        }

        internal static string CreateDelimitedDOCOTextStringFromParameters(string textCode,
                                                                           NameValueInfo issuingCountry,
                                                                           string documentNumber,
                                                                           NameValueInfo nationalityCountry,
                                                                           string documentIssueDate,
                                                                           NameValueInfo validCountry,
                                                                           string documentExpiryDate,
                                                                           bool isInfant)
        {
            // If Visa number is of four, use zeros as a prefix
            if (!string.IsNullOrEmpty(documentNumber) && documentNumber.Length == 4)
            {
                // For example, '1234' becomes '000000000001234'.
                documentNumber = "00000000000" + documentNumber;
            }

            string issuingCountryCode = issuingCountry != null ? issuingCountry.Value : string.Empty;
            string nationalityCountryCode = nationalityCountry != null ? nationalityCountry.Value : string.Empty;
            string validCountryCode = validCountry != null ? validCountry.Value : string.Empty;

            BookingFileManualSsr ssr = new BookingFileManualSsr();

            return ssr.CreateDelimitedDOCOTextString(textCode,
                                                     issuingCountryCode,
                                                     documentNumber,
                                                     nationalityCountryCode,
                                                     documentIssueDate,
                                                     validCountryCode,
                                                     documentExpiryDate,
                                                     isInfant);
        }

        internal static string CreateDelimitedDOCATextStringFromParameters(string textCode,
                                                                           NameValueInfo country,
                                                                           string address,
                                                                           string city,
                                                                           string state,
                                                                           string pinCode)
        {
            // Only the country is converted; address, city, state and pin code pass through
            // unchanged, and nulls format as empty fields.
            string countryCode = country != null ? country.Value : string.Empty;

            BookingFileManualSsr ssr = new BookingFileManualSsr();

            return ssr.CreateDelimitedDOCATextString(textCode,
                                                     countryCode,
                                                     address,
                                                     city,
                                                     state,
                                                     pinCode);
        }

        #endregion

        #endregion

        #region Private methods

        private string CreateDelimitedDOCSTextString(string textCode,
                                                     string issuingCountry,
                                                     string passportNumber,
                                                     string nationalityCountry,
                                                     string gender,
                                                     string passportExpirationDate,
                                                     string lastName,
                                                     string firstName,
                                                     string middleName,
                                                     string title,
                                                     string dateOfBirthText)
        {
            // Builds the DOCS layout that SetTextFieldIndexes reads back: code, issuing country,
            // number, nationality, birth date, gender, expiry, last name, first name, then
            // optional middle name and title.
            if (!(string.IsNullOrWhiteSpace(firstName) || string.IsNullOrWhiteSpace(lastName)))
            {
                // If passport number is of four, use zeros as a prefix
                if (!string.IsNullOrEmpty(passportNumber) && passportNumber.Length == 4)
                {
                    // A four-character number is padded to fifteen, e.g. '1234' becomes
                    // '000000000001234'.
                    passportNumber = "00000000000" + passportNumber;
                }

                if (string.IsNullOrWhiteSpace(dateOfBirthText))
                {
                    dateOfBirthText = MaskedDateOfBirth;
                }

                // string.Format writes null arguments as empty text, so a missing field still
                // leaves its slash and the later positions stay in place.
                string text = string.Format("{0}/{1}/{2}/{3}/{4}/{5}/{6}/{7}/{8}",
                                            textCode,
                                            issuingCountry,
                                            passportNumber,
                                            nationalityCountry,
                                            dateOfBirthText,
                                            gender,
                                            passportExpirationDate,
                                            lastName,
                                            firstName);

                // Middle name and title are appended only when non-blank, so a title with no
                // middle name lands at position 9, which the parser reads as the middle name.
                text = !string.IsNullOrWhiteSpace(middleName) ? text + "/" + middleName : text;
                text = !string.IsNullOrWhiteSpace(title) ? text + "/" + title : text;

                return text;
            }

            return string.Empty;
        }

        private string CreateDelimitedDOCOTextString(string textCode,
                                                     string issuingCountry,
                                                     string documentNumber,
                                                     string nationalityCountry,
                                                     string documentIssueDate,
                                                     string validCountry,
                                                     string expirationDate,
                                                     bool isInfant)
        {
            // If Visa number is of four, use zeros as a prefix
            if (!string.IsNullOrEmpty(documentNumber) && documentNumber.Length == 4)
            {
                documentNumber = "00000000000" + documentNumber;
            }

            // Visa layout: nationality, V, number, issuing country, issue date, valid-in country,
            // infant flag, expiry, matching DOCO positions 0 to 7. The infant slot stays empty
            // unless isInfant is true.
            if (!string.IsNullOrEmpty(textCode) && string.Equals(textCode, VisaIndicatorCode))
            {
                string text = string.Format("{0}/{1}/{2}/{3}/{4}/{5}/{6}/{7}",
                                nationalityCountry,
                                textCode,
                                documentNumber,
                                issuingCountry,
                                documentIssueDate,
                                validCountry,
                                isInfant? InfantIndicatorCode: string.Empty,
                                expirationDate);
                return text;
            }

            // Any other text code gives only the first six fields, so the infant flag and the
            // expiry are left out.
            return string.Format("{0}/{1}/{2}/{3}/{4}/{5}",
                                 nationalityCountry,
                                 textCode,
                                 documentNumber,
                                 issuingCountry,
                                 documentIssueDate,
                                 validCountry);
        }

        private string CreateDelimitedDOCATextString(string textCode,
                                                     string country,
                                                     string address,
                                                     string city,
                                                     string state,
                                                     string pinCode)
        {
            // Same order as the DOCA positions set in SetTextFieldIndexes; nulls format as empty
            // fields.
            return string.Format("{0}/{1}/{2}/{3}/{4}/{5}",
                                 textCode,
                                 country,
                                 address,
                                 city,
                                 state,
                                 pinCode);
        }

        private void SetCustomerEmailAddress(string ssrText)
        {
            //"/" characters must be '//' escaped. Source - https://stackoverflow.com/questions/3154663/email-address-regular-expression-with-the-net-regex-class
            const string emailRegexPattern = @"^/(?<EmailAddress>([a-zA-Z0-9_\-\.]+)//((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?))";
            // The text must be '/', then the address, then '-', one digit, last name, '/', first
            // name. For example, '/A.B//EXAMPLE.COM-1LAST/FIRST' captures 'A.B//EXAMPLE.COM', with
            // the '//' kept. When there is no match, TextEmailAddress keeps its previous value.
            Regex emailRegex = new Regex(emailRegexPattern + @"-\d(?<LastName>[A-Z]*)\/(?<FirstName>[A-Z]*)$", RegexOptions.IgnoreCase);
            Match emailRegexMatch = emailRegex.Match(ssrText);
            if (emailRegexMatch.Success)
            {
                TextEmailAddress = emailRegexMatch.Groups["EmailAddress"].Value;
            }
        }

        private void SetCustomerMobileNumber(string ssrText)
        {
            // Matches '/', the number, an optional '/' and two-letter country code, then '-', a
            // digit and 'LAST/FIRST'. For example, '/5551234/GB-1LAST/FIRST' gives number
            // '5551234' and country 'GB'; without the country part the code is empty. When there
            // is no match, both keep their previous values.
            Regex mobileNoRegex = new Regex(@"^/(?<MobileNo>[a-zA-Z0-9]*)/?(?<CountryCode>[A-Za-z]{2})?-\d(?<LastName>[A-Z]*)\/(?<FirstName>[A-Z]*)$", RegexOptions.IgnoreCase);
            Match mobileNoRegexMatch = mobileNoRegex.Match(ssrText);
            if (mobileNoRegexMatch.Success)
            {
                TextMobileNumber = mobileNoRegexMatch.Groups["MobileNo"].Value;
                TextMobileCountryCode = mobileNoRegexMatch.Groups["CountryCode"].Value;
            }
        }

        private static string GetTextProperty(string[] textProperties, int? propertyIndex)
        {
            // Returns empty for a null array, a null index or an index past the end, e.g. index 9
            // on a nine-field DOCS text; this is how absent optional fields become empty.
            if (textProperties != null && propertyIndex.HasValue && propertyIndex.Value < textProperties.Length)
            {
                return textProperties[propertyIndex.Value];
            }

            return string.Empty;
        }

        private void SetTextFieldIndexes()
        {
            // A blank Code leaves every position as it was, and codes other than DOCS, DOCO and
            // DOCA set none here.
            if (string.IsNullOrWhiteSpace(Code))
            {
                return;
            }

            if (Code == SecureFlightAndPrimaryDocumentCode)
            {
                _textIndexForTextCode = 0;
                _textIndexForIssuingCountryCode = 1;
                _textIndexForMaskedDocumentNumber = 2;
                _textIndexForNationalityCountryCode = 3;
                _textIndexForMaskedDateOfBirth = 4;
                _textIndexForGenderCode = 5;
                _textIndexForExpirationDate = 6;
                _textIndexForLastName = 7;
                _textIndexForFirstName = 8;
                _textIndexForMiddleName = 9;
                _textIndexForTitle = 10;
            }
            else if (Code == VisaAndKnownTravelerRedressNumbersCode)
            {
                // In DOCO the nationality comes first and the text code second, the reverse of
                // DOCS.
                _textIndexForNationalityCountryCode = 0;
                _textIndexForTextCode = 1;
                _textIndexForMaskedDocumentNumber = 2;
                _textIndexForIssuingCountryCode = 3;
                _textIndexForIssueDate = 4;
                _textIndexForDocumentValidCountry = 5;
                _textIndexForInfant = 6;
                _textIndexForExpirationDate = 7;
            }
            else if (Code == ResidenceAndDestinationAddressCode)
            {
                _textIndexForTextCode = 0;
                _textIndexForAddressCountryCode = 1;
                _textIndexForAddress = 2;
                _textIndexForCity = 3;
                _textIndexForState = 4;
                _textIndexForPinCode = 5;
                // DOCA uses the same infant position as DOCO, so a non-empty seventh field in a
                // DOCA text parses as IsInfant true.
                _textIndexForInfant = 6;
            }
        }

        private void SetPropertyValues(string ssrText)
        {
            // Null text returns before any property is touched, so values parsed from an earlier
            // Text stay. An empty string continues with TextProperties already null.
            if (ssrText == null)
            {
                return;
            }
            // Name tail: '-', one digit, an optional 'I/', letters, '/', then a first name of two
            // space-separated words at the end, e.g. '-1I/LAST/ANNA MARIE'.
            Regex lastNameFirstNameRegex = new Regex(@"\s*-\d(I\/)?(?<lastName>[A-Z]+)\/(?<firstName>[A-Z]+ [A-Z]+)$", RegexOptions.IgnoreCase);

            // Only DOCS sets both name positions; DOCO, DOCA and other codes take their names from
            // the tail regex or from Passenger.
            if (_textIndexForFirstName.HasValue && _textIndexForLastName.HasValue)
            {
                TextFirstName = GetTextProperty(TextProperties, _textIndexForFirstName);
                TextLastName = GetTextProperty(TextProperties, _textIndexForLastName);
            }
            else
            {
                Match Match = lastNameFirstNameRegex.Match(ssrText);
                if (Match.Success)
                {
                    TextLastName = Match.Groups["lastName"].Value;
                    TextFirstName = Match.Groups["firstName"].Value;
                }
                else if (string.IsNullOrEmpty(TextFirstName) && string.IsNullOrEmpty(TextLastName) && Passenger != null)
                {
                    TextFirstName = Passenger.FirstName;
                    TextLastName = Passenger.LastName;
                }
            }

            #region SSR CTCM/CTCE
            // CTCM and CTCE stop here, so none of the other Text* fields are refreshed by this
            // assignment.
            if (string.Equals(Code, CustomerMobileNumber, StringComparison.OrdinalIgnoreCase))
            {
                SetCustomerMobileNumber(ssrText);
                return;
            }
            else if (string.Equals(Code, CustomerEmail, StringComparison.OrdinalIgnoreCase))
            {
                SetCustomerEmailAddress(ssrText);
                return;
            }
            #endregion
            // Last name and First name should not contain spaces for SSR.
            ssrText = lastNameFirstNameRegex.Replace(ssrText, string.Empty);

            // Address positions are fixed at 1 to 5 whatever the Code. For DOCS these five
            // properties therefore hold issuing country, number, nationality, birth date and
            // gender. For DOCO they hold text code, number, issuing country, issue date and
            // valid-in country.
            _textIndexForAddressCountryCode = 1;
            _textIndexForAddress = 2;
            _textIndexForCity = 3;
            _textIndexForState = 4;
            _textIndexForPinCode = 5;

            // Each property reads TextProperties, which SetTextProperties split from the text
            // after removing the name tail; a position that is null or past the end yields empty.
            TextCode = _textIndexForTextCode.HasValue ? GetTextProperty(TextProperties, _textIndexForTextCode) : string.Empty;
            TextIssuingCountryCode = _textIndexForIssuingCountryCode.HasValue ? GetTextProperty(TextProperties, _textIndexForIssuingCountryCode) : string.Empty;
            TextMaskedDocumentNumber = _textIndexForMaskedDocumentNumber.HasValue ? GetTextProperty(TextProperties, _textIndexForMaskedDocumentNumber) : string.Empty;
            TextNationalityCode = _textIndexForNationalityCountryCode.HasValue ? GetTextProperty(TextProperties, _textIndexForNationalityCountryCode) : string.Empty;
            TextDateOfBirth = _textIndexForMaskedDateOfBirth.HasValue ? GetTextProperty(TextProperties, _textIndexForMaskedDateOfBirth) : string.Empty;
            TextGenderCode = _textIndexForGenderCode.HasValue ? GetTextProperty(TextProperties, _textIndexForGenderCode) : string.Empty;
            TextDocumentExpirationDate = _textIndexForExpirationDate.HasValue ? GetTextProperty(TextProperties, _textIndexForExpirationDate) : string.Empty;
            TextMiddleName = _textIndexForMiddleName.HasValue ? GetTextProperty(TextProperties, _textIndexForMiddleName) : string.Empty;
            TextNameTitle = _textIndexForTitle.HasValue ? GetTextProperty(TextProperties, _textIndexForTitle) : string.Empty;
            TextDocumentIssueDate = _textIndexForIssueDate.HasValue ? GetTextProperty(TextProperties, _textIndexForIssueDate) : string.Empty;
            TextDocumentValidInCountryCode = _textIndexForDocumentValidCountry.HasValue ? GetTextProperty(TextProperties, _textIndexForDocumentValidCountry) : string.Empty;
            TextAddressCountryCode = _textIndexForAddressCountryCode.HasValue ? GetTextProperty(TextProperties, _textIndexForAddressCountryCode) : string.Empty;
            TextAddress = _textIndexForAddress.HasValue ? GetTextProperty(TextProperties, _textIndexForAddress) : string.Empty;
            TextCity = _textIndexForCity.HasValue ? GetTextProperty(TextProperties, _textIndexForCity) : string.Empty;
            TextState = _textIndexForState.HasValue ? GetTextProperty(TextProperties, _textIndexForState) : string.Empty;
            TextPinCode = _textIndexForPinCode.HasValue ? GetTextProperty(TextProperties, _textIndexForPinCode) : string.Empty;
            // True when the infant position holds any non-empty field, e.g. 'I' at DOCO position
            // 6; a missing position or a short text gives false.
            IsInfant = _textIndexForInfant.HasValue ? !string.IsNullOrEmpty(GetTextProperty(TextProperties, _textIndexForInfant)) : false;
        }

        private void SetTextProperties(string ssrText)
        {
            // Blank text sets TextProperties to null, so every positioned property later reads as
            // empty.
            if (string.IsNullOrWhiteSpace(ssrText))
            {
                TextProperties = null;
                return;
            }

            // The '-digit LAST/FIRST' tail is removed first so its slash is not counted as a
            // field. For example, 'GB/V/X1234/GB/01JAN20/US/I/01JAN30-1LAST/FIRST' splits into
            // eight fields.
            ssrText = ssrTextWithWhitespaceInLastNameRegex.Replace(ssrText, string.Empty);
            TextProperties = ssrText.Split(TextDelimiters);
        }

        private static string GetFormattedPersonName(string firstName, ReadOnlyCollection<string> standardPrefixes)
        {
            // Strips the first listed prefix that ends the name. With prefixes 'Mr' and 'Mrs',
            // both 'ANNA MRS' and 'ANNAMRS' become 'ANNA'. Removal needs the upper-case prefix
            // inside the name, so 'anna mrs' comes back unchanged. A blank name is returned as is.
            if (!string.IsNullOrWhiteSpace(firstName))
            {
                foreach (string prefix in standardPrefixes)
                {
                    string namePrefix = firstName.Contains(' ')
                        ? firstName.Split(' ').LastOrDefault()
                        : firstName.EndsWith(prefix.ToUpper()) ? prefix.ToUpper() : string.Empty;
                    bool isStandardPrefix = string.Compare(namePrefix, prefix?.ToUpper(), StringComparison.OrdinalIgnoreCase) == 0;
                    int prefixIndex = firstName.LastIndexOf(prefix?.ToUpper());
                    if (isStandardPrefix && prefixIndex > -1)
                    {
                        return firstName.Remove(prefixIndex).Trim();
                    }
                }
            }

            return firstName;
        }

        private bool CompareNames(string nameToBeCompared, string nameComparedWith)
        {
            // Both names must be non-blank; the comparison is ordinal and ignores case.
            return !string.IsNullOrWhiteSpace(nameToBeCompared)
                   && !string.IsNullOrWhiteSpace(nameComparedWith)
                   && string.Compare(nameToBeCompared, nameComparedWith, StringComparison.OrdinalIgnoreCase) == 0;
        }

        internal static readonly char[] TextDelimiters = { '/' };
        /// <summary>
        /// Looser than the name regex in SetPropertyValues: spaces are allowed in the last name and
        /// the first name may be empty, so some tails are removed before splitting that are never
        /// read as names.
        /// </summary>
        private static readonly string ssrTextWithWhitespaceInLastNameFormat = @"\s*-\d(I\/)?(?<lastName>[A-Z\s]*)\/(?<firstName>[A-Z ]*)$";

        /// <summary>
        /// This is an instance field, so each SSR object builds its own compiled regex.
        /// </summary>
        private readonly Regex ssrTextWithWhitespaceInLastNameRegex = new Regex(ssrTextWithWhitespaceInLastNameFormat, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private string[] TextProperties { get; set; }

        /// <summary>
        /// Position of each field in TextProperties for the current Code; null means the field is
        /// not part of that layout, and its property reads as empty.
        /// </summary>
        private int? _textIndexForTextCode;
        private int? _textIndexForIssuingCountryCode;
        private int? _textIndexForMaskedDocumentNumber;
        private int? _textIndexForNationalityCountryCode;
        private int? _textIndexForMaskedDateOfBirth;
        private int? _textIndexForGenderCode;
        private int? _textIndexForExpirationDate;
        private int? _textIndexForIssueDate;
        private int? _textIndexForLastName;
        private int? _textIndexForFirstName;
        private int? _textIndexForMiddleName;
        private int? _textIndexForTitle;
        private int? _textIndexForDocumentValidCountry;
        private int? _textIndexForAddressCountryCode;
        private int? _textIndexForAddress;
        private int? _textIndexForCity;
        private int? _textIndexForState;
        private int? _textIndexForPinCode;
        private int? _textIndexForInfant;
        private string _text;

        #endregion
    }
}
