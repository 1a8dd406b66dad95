using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of a tenant's web service connections (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ITqWsdlConnectionRepository
    {
        List<WsdlConnection> GetWsdlConnections(Tenant tenant);

        List<WsdlConnectionParameter> GetWsdlConnectionParameters(Tenant tenant, WsdlConnection wsdlConnection);
    }
}
