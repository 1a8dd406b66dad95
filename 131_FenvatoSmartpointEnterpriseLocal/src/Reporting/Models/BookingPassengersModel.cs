namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    /// <summary>
    /// A passenger of a reported booking.
    /// </summary>
    public class BookingPassengersModel : BaseEntityModel
    {
    }
}
