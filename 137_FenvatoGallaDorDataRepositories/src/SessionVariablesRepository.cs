using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    /// <summary>
    /// The session variables a flow (corporate account) defines, by the variable's name.
    /// </summary>
    public class SessionVariablesRepository : BaseRepository, ISessionVariablesRepository
    {
        /// <summary>The first value of the flow's variable <paramref name="name"/>; null when the flow has none.</summary>
        public SessionVariableDetail GetStringSessionVariableByNameAndFlow(string name, CorporateAccount flow)
        {
            return this.GetListSessionVariableByNameAndFlow(name, flow).FirstOrDefault();
        }

        /// <summary>The values of the flow's variable <paramref name="name"/>, in their order.</summary>
        public List<SessionVariableDetail> GetListSessionVariableByNameAndFlow(string name, CorporateAccount flow)
        {
            return VariablesOf(flow, name)
                .Where(v => v.SessionVariableDetail != null)
                .SelectMany(v => v.SessionVariableDetail)
                .OrderBy(d => d.RowOrder)
                .ToList();
        }

        /// <summary>The external connection the flow's variable <paramref name="name"/> names; null when none.</summary>
        public ExternalConnection GetExternalConnectionSessionVariableByNameAndFlow(string name, CorporateAccount flow)
        {
            return VariablesOf(flow, name).Select(v => v.ExternalConnection).FirstOrDefault(c => c != null);
        }

        private static IEnumerable<CorporateAccountSessionVariable> VariablesOf(CorporateAccount flow, string name)
        {
            if (flow == null || flow.CorporateAccountSessionVariable == null)
            {
                return Enumerable.Empty<CorporateAccountSessionVariable>();
            }

            return flow.CorporateAccountSessionVariable
                .Where(v => v.SessionVariable != null && string.Equals(v.SessionVariable.Name, name, StringComparison.InvariantCultureIgnoreCase))
                .OrderBy(v => v.RowOrder);
        }
    }
}
