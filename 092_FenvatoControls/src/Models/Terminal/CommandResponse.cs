/*
 * Lists the outcomes a terminal command can report, each tagged with a System.ComponentModel
 * Description that holds its user-facing text. Most texts come from PredefinedMessages constants,
 * because attribute arguments must be compile-time constants; two members use inline literals
 * instead. Several outcomes share one text, so the text alone does not identify the member: six
 * share NoValidActiveDisplay, for example.
 */
using System.ComponentModel;

namespace Fenvato.Controls.Models.Terminal
{
    public enum CommandResponse
    {
        /// <summary>
        /// Empty text, so success carries no message.
        /// </summary>
        [Description("")]
        Success,

        //--- Internal
        [Description(PredefinedMessages.NoValidActiveDisplay)]
        NotRecognized,

        [Description(PredefinedMessages.NoValidActiveDisplay)]
        ParametersAreInvalid,

        //--- User
        [Description(PredefinedMessages.EnteredValueIsOutOfScope)]
        OutOfScope,

        [Description(PredefinedMessages.EnteredCommandIsNotAvailableAtThisPoint)]
        NotAvailable,

        /// <summary>
        /// Unlikely or unknown error occurred while processing the command
        /// </summary>
        [Description(PredefinedMessages.UnknownErrorOccurred)]
        OtherFailure,

        /// <summary>
        /// Shares its text with NotRecognized, so the user sees the same message for a missing
        /// hotel selection.
        /// </summary>
        [Description(PredefinedMessages.NoValidActiveDisplay)]
        HotelIsNotSelected,
        [Description(PredefinedMessages.RateIsNotSelected)]
        RateIsNotSelected,

        [Description(PredefinedMessages.NoValidActiveDisplay)]
        RateNotFound,

        [Description(PredefinedMessages.NoValidActiveDisplay)]
        HotelNotFound,

        [Description(PredefinedMessages.CannotPrefillCreditCard)]
        CannotPrefillCreditCard,

        [Description(PredefinedMessages.InvalidCurrencyCode)]
        InvalidCurrencyCode,

        [Description(PredefinedMessages.NoValidActiveDisplay)]
        NoActiveListToSelect,
        [Description(PredefinedMessages.PreferencesNotActive)]
        PreferencesNotActive,

        [Description(PredefinedMessages.PrepaymentNotAllowed)]
        PrepaymentNotAllowed,
        [Description(PredefinedMessages.KeywordNotFound)]
        KeywordNotFound,

        [Description(PredefinedMessages.InvalidColumnRequested)]
        InvalidColumnRequested,

        /// <summary>
        /// The member name speaks of rate selection while its text comes from InvalidHovContext.
        /// </summary>
        [Description(PredefinedMessages.InvalidHovContext)]
        InvalidRateSelectionContext,

        [Description("No hotel selected")]
        HotelRetailNoSelectedHotel,

        [Description("Hotel details not loaded")]
        RetailHotelNotLoaded,

        /// <summary>
        /// Same text as OutOfScope.
        /// </summary>
        [Description(PredefinedMessages.EnteredValueIsOutOfScope)]
        InvalidMessageFormat,

        /// <summary>
        /// Same text as InvalidCurrencyCode.
        /// </summary>
        [Description(PredefinedMessages.InvalidCurrencyCode)]
        RequestedCurrencyIsInvalidValue,

        /// <summary>
        /// The command ran but reports a warning; the text is the result's own message.
        /// </summary>
        [Description("")]
        WarningMessage
    }
}
