/*
 * Turns the booking details in an IBookingInfo into one command string.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IBookingCommandCompiler
    {
        string CompileBookingCommand(IBookingInfo bookingInfo);
    }
}
