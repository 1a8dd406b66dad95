using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the session variables of a flow (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ISessionVariablesRepository
    {
        SessionVariableDetail GetStringSessionVariableByNameAndFlow(string name, CorporateAccount flow);

        List<SessionVariableDetail> GetListSessionVariableByNameAndFlow(string name, CorporateAccount flow);

        ExternalConnection GetExternalConnectionSessionVariableByNameAndFlow(string name, CorporateAccount flow);
    }
}
