namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Constant values for use against the GWS.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Format string for the custom DateTime stringify conversion to YYYY-MM-DD.
        /// </summary>
        public const string YearMonthDayFormatString = "yyyy-MM-dd";

        /// <summary>
        /// Format string for the custom DateTime stringify conversion to MMYY.
        /// </summary>
        public const string MonthYearFormatString = "MMyy";

        /// <summary>
        /// Format string for the custom DateTime stringify conversion to YYYY-MM.
        /// </summary>
        public const string YearMonthFormatString = "yyyy-MM";

        /// <summary>
        /// Format string for the custom TimeSpan stringify conversion to show hours and minutes.
        /// </summary>
        public const string TimeSpanHoursMinutesFormatString = @"hhmm";

        /// <summary>
        /// A static value storing the arbitrary upper limitation of the quantity of objects a collection
        /// will store before throwing a DataLimitLocalException.  This value is used by
        /// Collections.LimitedCollection.
        /// </summary>
        public const int UpperCollectionContentsLimit = 400;


        //// OB Fee Constants

        public const string PaymentFeeOnlyModifier = "FOPOnly";

        /// <summary>
        /// Each constant's text is the value itself, so renaming a constant is harmless, but
        /// editing the string changes what every caller gets.
        /// </summary>
        public const string TicketingFeeOnlyModifier = "TicketingOnly";

        /// <summary>
        /// This holds the text "None", not null or empty, so a check for an absent modifier will
        /// not match it.
        /// </summary>
        public const string ExcludeAllFeeModifier = "None";

        public const string AllOBFeesModifier = "All";



        //// Form of Payment Constants

        public const string CreditPaymentType = "Credit";

        public const string DebitPaymentType = "Debit";

        #region Transaction.CommitKeepBooking

        /// <summary>
        /// Code refers to these keys by their constant names, which differ from the string values;
        /// renaming one means updating every use.
        /// </summary>
        public const string LastNameNumber = "LNameNum";

        public const string PassangerNumber = "PsgrNum";

        public const string AbsulateNameNumber = "AbsNameNum";
        #endregion
    }
}
