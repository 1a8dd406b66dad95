/*
 * Lists the keywords an invoice remark can carry, plus the remark categories read by the EMD
 * generator.
 */
namespace Fenvato.TravelData
{
    /// <summary>
    /// Keyword of an invoice remark; ToCode gives its host code.
    /// </summary>
    public enum InvoiceRemarksType
    {
        /// <summary>
        /// Members take implicit numbers from zero in declaration order, so inserting or reordering
        /// one renumbers every later member.
        /// </summary>
        AccountingFreeText,
        AccountingFreeformText,
        AgencyAccount,
        BackOfficeAccountingField,
        CACustomerNumber,
        CDCustomerNumber,
        CanadianRoutingCode,
        CannedRemarks,
        DefaultInvoiceLayout,
        DesignYourOwn,
        DollarSaver,
        FareSave,
        FaringAgent,
        FreeformPrintabletext,
        FreeformText,
        InvoiceDocumentsAccount,
        PhoneFieldOverride,
        PrepaidFeeWaived,
        PrepaidTicketFee,
        PrepaidTicketNumber,
        ReplaceSignOnCode,
        SACustomerNumber,
        SDCustomerNumber,
        SeerviceFee,
        StoredInvoice,
        TicketNumberField,
        UDIDS1,
        UDIDS2,
        // The remark categories the EMD generator (099) reads.
        Booking,
        Accounting,
        Auction,
        Client,
        FareAndService,
        FareNegotiation,
        Ticket,
        XstarPlus,
        DoYouOverride,
        FreeText,
        AgencyCorporate,
        AgencyRef,
        FareRules,
        FareStatement,
        TicketingArrangements,
        /// <summary>
        /// A new member appended after this one gets the next number, and no existing value shifts.
        /// </summary>
        CancelAll
    }
}
