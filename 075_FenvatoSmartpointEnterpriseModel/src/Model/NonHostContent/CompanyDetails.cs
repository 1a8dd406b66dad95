using System;

using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    /// <summary>
    /// One company detail with its code and value for Elsavan and for Apollo, owned by a product.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CompanyDetails : BaseEntityAggregate
    {
        [DataMember]
        public string ElsavanCode { get; set; }

        [DataMember]
        public string ElsavanValue { get; set; }

        [DataMember]
        public string ApolloCode { get; set; }

        [DataMember]
        public string ApolloValue { get; set; }

        /// <summary>
        /// Required foreign key: every row needs an existing Product.
        /// </summary>
        [DataMember]
        public long ProductIdFky { get; set; }

        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }
    }
}
