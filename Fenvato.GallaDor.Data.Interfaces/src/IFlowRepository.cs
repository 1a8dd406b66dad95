/*
 * Declares the flow lookups, each answered with CorporateAccount data: one flow by par marking or
 * by name, several by bar marking, a flow's information rows by id, and its profile move
 * conflicts.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the FlowRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface IFlowRepository
    {
        CorporateAccount GetFlowByParMarking(string parIdentifier);
        List<CorporateAccount> GetFlowByBarMarking(string barIdentifier);
        CorporateAccount GetFlowByName(string flowName);
        List<CorporateAccountInformation> GetFlowInformationByFlowId(long id);
        List<ProfileMoveElement> GetFlowConflicts(CorporateAccount flow);
    }
}
