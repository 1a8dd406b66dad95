/*
 * Loads the actions of a corporate account that are tied to no account activity, matching the
 * given id against CorporateAccountIdFky. For each action it then fills in its commands and, when
 * it names a target, the target account activity together with that activity and its triggers.
 */
using System.Collections.Generic;
using System.Linq;

using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    public class ActivityActionRepository : BaseRepository, IActivityActionRepository
    {
        public List<AccountActivityAction> GetActionsByFlowId(long id)
        {
            var actions =
                context.AccountActivityAction.Where(
                    a => a.CorporateAccountIdFky == id
                    && a.AccountActivityIdFky == null).ToList();

            foreach (var action in actions)
            {
                action.AccountActivityActionCommand = context.AccountActivityActionCommand.Where(a => a.AccountActivityActionIdFky == action.Id).ToList();

                if (action.TargetAccountActivityIdFky != null)
                {
                    // Single throws if no row or more than one row matches, so a target id without
                    // exactly one account activity, or one whose activity id matches no single
                    // activity, makes the whole call fail.
                    var targetAccountActivity = context.AccountActivity.Single(a => a.Id == action.TargetAccountActivityIdFky);
                    var activity = context.Activity.Single(a => a.Id == targetAccountActivity.ActivityIdFky);
                    targetAccountActivity.Activity = activity;
                    activity.ActivityTrigger = context.ActivityTrigger.Where(t => t.ActivityIdFky == activity.Id).ToList();
                    action.TargetAccountActivity = targetAccountActivity;
                }
            }

            return actions;
        }
    }
}
