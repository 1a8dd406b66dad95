/*
 * Contract for a service that shows a terminal's cheapest fare as a toolbar-linked view, removes
 * its toolbar buttons and remembers the terminal.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.Interfaces
{
    using Fenvato.Smartpoint.Controls;

    public interface IPriceAsOneTicketService
    {
        TEControl PriceAsOneTicketTeControl { get; set; }

        void RemoveButtonFromClassicToolbar();

        void RemoveButtonFromFlexToolbar();

        void DisplayPriceAsOneTicket(TEControl lastTeControl, TETabControl tabControl, bool executeCommand = true);
    }
}
