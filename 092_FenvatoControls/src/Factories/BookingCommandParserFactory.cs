/*
 * Chooses the booking command parser from the launch parameters each time it is asked, and gives
 * both parser types the same credit cards provider.
 */
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models.Terminal.Parsers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Factories
{
    public class BookingCommandParserFactory : IBookingCommandParserFactory
    {
        private readonly ILaunchParametersService launchParametersService;
        private readonly ICreditCardsProvider creditCardsProvider;

        public BookingCommandParserFactory(ILaunchParametersService launchParametersService, ICreditCardsProvider creditCardsProvider)
        {
            this.creditCardsProvider = creditCardsProvider;
            this.launchParametersService = launchParametersService;
        }

        public IBookingCommandParser GetBookingCommandParser()
        {
            // Only a GdsProvider of exactly "1P" yields H0CommandParser; any other value, or a
            // null service or parameters, falls through the null-conditional chain to
            // InsideCommandParser.
            return launchParametersService?.LaunchParameters?.GdsProvider == "1P"
                ? (IBookingCommandParser)new H0CommandParser(creditCardsProvider)
                : new InsideCommandParser(creditCardsProvider);
        }
    }
}
