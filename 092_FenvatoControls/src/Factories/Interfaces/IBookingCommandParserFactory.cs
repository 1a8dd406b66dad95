/*
 * Supplies the IBookingCommandParser that callers use, hiding how it is built.
 */
using Fenvato.Controls.Models.Terminal.Parsers;

namespace Fenvato.Controls.Factories.Interfaces
{
    public interface IBookingCommandParserFactory
    {
        IBookingCommandParser GetBookingCommandParser();
    }
}
