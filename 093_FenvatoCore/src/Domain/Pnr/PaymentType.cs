/*
 * Payment kinds with explicit numbers 0 through 20, so reordering the members keeps each value.
 * Unknown is 0 and is therefore what an uninitialised field holds.
 */
namespace Fenvato.Core.Domain.Pnr
{
    public enum PaymentType
    {
        Unknown = 0,
        Cash = 1,
        Cheque = 2,
        NonRef = 3,
        Miscellaneous = 4,
        Invoice = 5,
        CreditCard = 6,
        GovernmentRequest = 7,
        PseudoCash = 8,
        CreditNonCreditCard = 9,
        DebitCard = 10,
        AKBons = 11,
        PayLate = 12,
        Exchange = 13,
        MoneyOrder = 14,
        TravelersCheck = 15,
        SpecialGovernment = 16,
        MultipleReceivable = 17,
        UnitedCertificate = 18,
        Freeform = 19,
        eNettVan = 20,
    }
}
