namespace Fenvato.TravelData
{
    /// <summary>
    /// Keyword of an invoice remark; ToCode gives its host code.
    /// </summary>
    public enum InvoiceRemarksType
    {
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
        UDIDS2
    }
}
