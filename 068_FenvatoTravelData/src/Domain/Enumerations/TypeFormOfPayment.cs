/*
 * Forms of payment; AgencyPayment is zero and the default, and Cash is declared last, after the
 * alphabetical run.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum TypeFormOfPayment
    {
        AgencyPayment,

        AgentVoucher,

        Certificate,

        Check,

        Credit,

        Debit,

        DirectPayment,

        MiscFormOfPayment,

        Requisition,

        TicketNumber,

        UnitedNations,

        Cash
    }
}
