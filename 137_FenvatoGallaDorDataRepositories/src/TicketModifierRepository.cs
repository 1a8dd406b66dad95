/*
 * Loads the ticket modifier for a corporate account id and fills its related data with separate
 * queries. These load the external connection, the ticket preferences and, per preference, its
 * preference modifiers and carrier. Returns null when the account has no modifier.
 */
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Context;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class TicketModifierRepository : BaseRepository, ITicketModifierRepository
    {
        public TicketModifier GetTicketModifierByFlowId(long flowId)
        {
            // SingleOrDefault throws if two modifiers carry the same account id.
            var result = this.context.TicketModifier.SingleOrDefault(t => t.CorporateAccountIdFky == flowId);

            if (result == null)
            {
                return null;
            }

            result.ExternalConnection = context.ExternalConnection.SingleOrDefault(e => e.Id == result.ExternalConnectionIdFky);

            result.TicketPreference = context.TicketPreference.Where(tp => tp.TicketModifierIdFky == result.Id).ToList();

            foreach (TicketPreference preference in result.TicketPreference)
            {
                preference.PreferenceModifier =
                    context.PreferenceModifier.Where(pm => pm.TicketPreferenceIdFky == preference.Id).ToList();
                // Gives null when no carrier has this preference's CarrierIdFky.
                preference.Carrier = context.Carriers.SingleOrDefault(c => c.Id == preference.CarrierIdFky);
            }

            return result;
        }


    }
}
