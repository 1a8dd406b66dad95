/*
 * Declares settable properties for Conferma payment details and holds no logic, so any rule
 * linking the amounts, currency or payment fields lies with its implementations.
 */
using System.Collections.Generic;


namespace Fenvato.Core.Domain
{
    public interface IConfermaDetails
    {
        ConfermaType ConfermaType { get; set; }

        string AccountId { get; set; }

        string EmailAddress { get; set; }

        string TravelerEmailAddress { get; set; }

        string PaymentType { get; set; }

        string PricingType { get; set; }

        string TotalRateAmount { get; set; }

        string Currency { get; set; }

        /// <summary>
        /// An int, while RateAmount and TotalRateAmount are strings; nothing here relates them.
        /// </summary>
        int DecimalPosition { get; set; }

        string RateAmount { get; set; }

        string HotelFaxNumber { get; set; }

        decimal PaymentLimitAmount { get; set; }

        /// <summary>
        /// Strings, not PaymentInstruction enum values.
        /// </summary>
        List<string> PaymentInstructions { get; set; }

        string PaymentInstructionFreeFormText { get; set; }

        string DeploymentId { get; set; }

        bool IsSendFaxActive { get; set; }

        bool ManualInput { get; set; }
    }
}
