using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Booking file remarks are used throughout the reservation by travel consultants and carriers to mark and track reservations.
    /// </summary>
    public sealed class BookingFileRemark : IEquatable<BookingFileRemark>
    {
        #region Fields

        /// <summary>
        /// A remark counts as an ENETT remark when its text starts with this prefix, compared
        /// ordinally and ignoring case.
        /// </summary>
        internal const string TextBeginsWithForEnett = "ENETT";
        internal const char TextForEnettDelimiter = '/';
        /// <summary>
        /// This is the zero-based index of the slash-separated field that holds the amount followed
        /// by the currency, so it selects the second field.
        /// </summary>
        internal const int TextIndexForAmountAndCurrency = 1;
        internal static readonly char[] TextForEnettDelimiters = { TextForEnettDelimiter };
        private string _text;

        #endregion

        #region Constructors

        /// <summary>
        /// BookingFileRemark constructor.
        /// </summary>
        /// <param name="category">Category of the remark.</param>
        /// <param name="text">Text of the remark.</param>
        public BookingFileRemark(string category, string text)
        {
            // Initialize members.
            Category = category;
            // The Text setter also works out EnettAmount and EnettCurrencyCode, so assigning it
            // has side effects.
            Text = text;
        }

        /// <summary>
        /// BookingFileRemark constructor.
        /// </summary>
        /// <param name="text">Text of the remark.</param>
        public BookingFileRemark(string text)
        {
            // Initialize members.
            Text = text;
        }

        /// <summary>
        /// BookingFileRemark constructor.
        /// </summary>
        /// <param name="category">Category of the remark.</param>
        /// <param name="text">Text of the remark.</param>
        /// <param name="category2">Second category of the remark.</param>
        public BookingFileRemark(string category, string category2, string text)
        {
            // Initialize members.
            Category = category;
            Category2 = category2;
            Text = text;
        }

        /// <summary>
        /// Default BookingFileRemark constructor for internal use.
        /// </summary>
        internal BookingFileRemark()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the identifier of the agent that created the remark.
        /// </summary>
        public string AgentInitials { get; internal set; }

        /// <summary>
        /// Gets or sets the category of the remark.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets the second category of the remark.
        /// </summary>
        public string Category2 { get; internal set; }

        /// <summary>
        /// Contains the time stamp of the remark. The time stamp is defined as the date and time value when the remark was stored to the PNR.
        /// </summary>
        public DateTime CreationDateTime { get; internal set; }

        /// <summary>
        /// Gets the amount of an "ENETT" remark, or null when the amount
        /// could not be extracted.
        ///
        /// The amount is taken from the second statement, delimited by forward
        /// slashes, up to the first letter.
        /// </summary>
        public decimal? EnettAmount { get; private set; }

        /// <summary>
        /// Gets the currency code of an "ENETT" remark, or an empty string when the
        /// remark text is empty.
        ///
        /// The currency code is taken from the characters that follow the amount
        /// in the second statement, delimited by forward slashes.
        /// </summary>
        public string EnettCurrencyCode { get; private set; }

        /// <summary>
        /// Returns result of comparing the first 5 characters of the remark text
        /// (ignoring case) with this string: "ENETT".
        /// </summary>
        public bool IsForEnett
        {
            get
            {
                return CheckTextPropertyForEnettRemark(Text);
            }
        }

        /// <summary>
        /// Remark number. This number is currently only available via the save and retrieve methods and cannot be set via the
        /// PnrRemAdd or PnrRemove methods.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "This is required even though it may not be used")]
        public int Number { get; set; }

        /// <summary>
        /// Remark type.
        /// </summary>
        public RemarkType? RemarkType { get; set; }

        /// <summary>
        /// Remark segment, if it exists.
        /// </summary>
        public int? SegmentNumber { get; internal set; }

        /// <summary>
        /// Equals does not compare this value, and Category2 is not compared either.
        /// </summary>
        public int? RelativeRemarkNumber { get; internal set; }
		
        /// <summary>
        /// Contains a free-form text description of the remark. The maximum allowed size is 3,000 characters; including a carriage return.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;

                // Parsing runs only for non-empty text that carries the ENETT prefix. For other
                // non-empty text, any ENETT values worked out earlier are kept and not cleared.
                if (!string.IsNullOrEmpty(_text))
                {
                    // For ENETT text with the wrong shape, the parse below changes nothing and the
                    // earlier values stay.
                    if (IsForEnett)
                    {
                        ProcessTextForEnettValues();
                    }
                }
                else
                {
                    // Null or empty text resets both values; the currency becomes empty rather
                    // than null.
                    EnettAmount = null;
                    EnettCurrencyCode = string.Empty;
                }
            }
        }
        #endregion Methods

        #region Methods

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="other">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public bool Equals(BookingFileRemark other)
        {
            // Validate parameters and state.
            if (other == null)
            {
                return false;
            }

            // Compare objects.
            return (other.AgentInitials == AgentInitials
                    && other.Category == Category
                    && other.CreationDateTime == CreationDateTime
                    && other.Number == Number
                    && other.RemarkType == RemarkType
                    && other.SegmentNumber == SegmentNumber
                    && other.Text == Text);
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null.
            BookingFileRemark otherBookingFileRemark = obj as BookingFileRemark;

            if (otherBookingFileRemark == null)
            {
                return ReferenceEquals(this, obj);
            }

            // Use strongly-typed method.
            return Equals(otherBookingFileRemark);
        }

        /// <summary>
        /// Returns the text of the remark.
        /// </summary>
        /// <returns>The remark text.</returns>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// A null segment is ignored, and any SegmentNumber already set is kept.
        /// </summary>
        public void AddAssociateSegment(Segment segment)
        {
            if(segment != null)
            {
                SegmentNumber = segment.SegmentNumber;
            }
        }

        private static bool CheckTextPropertyForEnettRemark(string text)
        {
            // A null or whitespace-only text is never treated as an ENETT remark.
            if (!string.IsNullOrWhiteSpace(text) && text.StartsWith(TextBeginsWithForEnett, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        private void ProcessTextForEnettValues()
        {
            // Parsing happens only when the text splits into exactly three fields, that is, when
            // it has exactly two slashes.
            string[] splitOnForwardSlash = Text.Split(TextForEnettDelimiters);

            if (splitOnForwardSlash.Length == 3)
            {
                // The scan records the index of the last digit or period that comes before the
                // first letter. Other characters such as spaces or commas are skipped without
                // stopping the scan.
                StringBuilder stringBuilderFromIndex = splitOnForwardSlash[TextIndexForAmountAndCurrency].ToStringBuilder();
                int indexOfRuleNumberEnd = -1;

                for (int i = 0; i < stringBuilderFromIndex.Length; i++)
                {
                    if (char.IsDigit(stringBuilderFromIndex[i]) || stringBuilderFromIndex[i] == '.')
                    {
                        // If the character is a digit or a period, set the indexOfRuleNumberEnd value.
                        indexOfRuleNumberEnd = i;
                    }
                    else if (char.IsLetter(stringBuilderFromIndex[i]))
                    {
                        // If the character is a letter, we are on to the currency code, so break out.
                        // We are not interested in validating the currency code, because a currency code might
                        // be a code that is no longer valid, so just get whatever purports to be the currency code by
                        // assuming the currency code is an in-tact block of alphabetic characters.
                        break;
                    }
                }

                // When the numeric part ends at index 0 (a single-character amount), it is not
                // used, because the test is greater than zero. Example: "5USD" is skipped, while
                // "12USD" gives 12 and "USD".
                if (indexOfRuleNumberEnd > 0)
                {
                    string amountAndCurrency = splitOnForwardSlash[TextIndexForAmountAndCurrency];
                    // The currency is at most three characters long and can be shorter or empty
                    // when the field ends early. Example: in "100.50EUR" the number ends at index
                    // 5, so the currency starts at 6 and has length Math.Min(3, 9 - 6) = 3, giving
                    // "EUR".
                    int currencyLength = Math.Min(3, amountAndCurrency.Length - (indexOfRuleNumberEnd + 1));
                    EnettCurrencyCode = amountAndCurrency.Substring(indexOfRuleNumberEnd + 1, currencyLength);
                    // The amount is every character up to and including the last digit or period.
                    // Skipped characters before that point stay in it, and TryParse with
                    // NumberStyles.Any may still accept them.
                    StringBuilder text = splitOnForwardSlash[TextIndexForAmountAndCurrency].Substring(0, indexOfRuleNumberEnd + 1).ToStringBuilder();
                    decimal number;
                    // If the parse fails, EnettAmount keeps its previous value while
                    // EnettCurrencyCode has already been overwritten.
                    if (decimal.TryParse(text.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                    {
                        EnettAmount = number;
                    }
                }
            }
        }

        #endregion
    }
}
