/*
 * Returns the ticket modifier configured for the flow currently active in the flow service, looked
 * up by that flow's id.
 */
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TicketModifiersService : ITicketModifiersService
    {
        private IFlowService flowservice;
        private readonly ITicketModifierRepository ticketModifierRepository;

        public TicketModifiersService(IFlowService flowservice, ITicketModifierRepository ticketModifierRepository)
        {
            this.flowservice = flowservice;
            this.ticketModifierRepository = ticketModifierRepository;
        }

        /// <summary>
        /// Returns null when no flow is current. Otherwise it returns whatever the repository holds
        /// for that flow id, which may itself be null.
        /// </summary>
        public TicketModifier GetTicketModifiersForCurrentFlow()
        {
            var flow = flowservice.CurrentFlow;
            if(flow == null)
            {
                return null;
            }

            var flowId = flow.Id;

            return ticketModifierRepository.GetTicketModifierByFlowId(flowId);
        }
    }
}
