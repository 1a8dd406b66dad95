using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
    /// <summary>
    /// A tenant's web service connections and their parameters.
    /// </summary>
    public class TqWsdlConnectionRepository : BaseRepository, ITqWsdlConnectionRepository
    {
        public List<WsdlConnection> GetWsdlConnections(Tenant tenant)
        {
            return (tenant.WsdlConnection ?? new List<WsdlConnection>()).ToList();
        }

        /// <summary>The parameters of <paramref name="wsdlConnection"/>, in their order, when it is one of the tenant's connections.</summary>
        public List<WsdlConnectionParameter> GetWsdlConnectionParameters(Tenant tenant, WsdlConnection wsdlConnection)
        {
            var connection = this.GetWsdlConnections(tenant).FirstOrDefault(c => c.Id == wsdlConnection.Id);
            if (connection == null || connection.WsdlConnectionParameter == null)
            {
                return new List<WsdlConnectionParameter>();
            }

            return connection.WsdlConnectionParameter.OrderBy(p => p.RowOrder).ToList();
        }
    }
}
