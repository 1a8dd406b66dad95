/*
 * Looks up CorporateAccount records and their related rows through the inherited context. Accounts
 * are found by par identifier, bar identifier or account name, all compared case-insensitively.
 * Rows whose identifier or name is null or empty are filtered out first, so a null or empty
 * argument finds nothing. The remaining methods use an account's id to load its information rows,
 * with their list items, and its ProfileMoveElement rows.
 */
using Fenvato.Smartpoint.Enterprise.Context;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

// ReSharper disable once CheckNamespace
namespace Fenvato.GallaDor.Data.Repositories
{
    public class FlowRepository : BaseRepository, IFlowRepository
    {
        public CorporateAccount GetFlowByParMarking(string parIdentifier)
        {
            // SingleOrDefault returns null when no account matches and throws when two accounts
            // share this par identifier.
            var flow = context.CorporateAccount.SingleOrDefault(
                    c => !string.IsNullOrEmpty(c.ParIdentifier) &&
                         c.ParIdentifier.Equals(parIdentifier, System.StringComparison.InvariantCultureIgnoreCase));

            return flow;
        }

        public List<CorporateAccount> GetFlowByBarMarking(string barIdentifier)
        {
            // Unlike the par lookup, several accounts may share a bar identifier; none gives an
            // empty list.
            var flowList = context.CorporateAccount.Where(
                    c => !string.IsNullOrEmpty(c.BarIdentifier) &&
                         c.BarIdentifier.Equals(barIdentifier, System.StringComparison.InvariantCultureIgnoreCase)).ToList();

            return flowList;
        }

        public CorporateAccount GetFlowByName(string flowName)
        {
            // FirstOrDefault tolerates duplicate names and returns whichever match the source
            // yields first.
            var flow = context.CorporateAccount.FirstOrDefault(
                    c => !string.IsNullOrEmpty(c.AccountName) &&
                         c.AccountName.Equals(flowName, System.StringComparison.InvariantCultureIgnoreCase));

            return flow;
        }

        public List<CorporateAccountInformation> GetFlowInformationByFlowId(long id)
        {
            var corpAccInfos = context.CorporateAccountInformation.Where(i => i.CorporateAccountIdFky == id).ToList();

            if (corpAccInfos.Any())
            {
                foreach (var corporateAccountInformation in corpAccInfos)
                {
                    // Runs one lookup per row; the HasValue test leaves ListItem null for rows
                    // without a ListItemIdFky.
                    corporateAccountInformation.ListItem = context.ListItem.FirstOrDefault(b => corporateAccountInformation.ListItemIdFky.HasValue && b.Id == corporateAccountInformation.ListItemIdFky.Value);
                }
            }

            return corpAccInfos;
        }

        public List<ProfileMoveElement> GetFlowConflicts(CorporateAccount flow)
        {
            // Starting from an empty list means a null flow yields an empty list, not null.
            List<ProfileMoveElement> flowConflicts = new List<ProfileMoveElement>();

            if (flow != null)
            {
                flowConflicts = context.ProfileMoveElement.Where(p => p.CorporateAccountIdFky == flow.Id).ToList();
            }

            return flowConflicts;
        }
    }
}
