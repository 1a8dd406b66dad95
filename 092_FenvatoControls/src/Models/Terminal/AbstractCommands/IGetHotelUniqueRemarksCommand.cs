namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that shows the hotel remarks of the booking file.
    /// </summary>
    public interface IGetHotelUniqueRemarksCommand : IGetUniqueRemarksCommand
    {
    }
}
