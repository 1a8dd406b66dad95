/*
 * Where a booking detail value came from. Unknown sits mid-list, so its numeric value is 6.
 */
namespace Fenvato.Controls.Models.Booking
{
    public enum BookingDetailsSourceType
    {
        Remarks,
        FormOfPayment,
        TravelScreen,
        IWF,
        Command,
        DefaultTableData,

        Unknown,
        IssuingAgent,
        Profile
    }
}
