/*
 * Abstract entity with its own key Id and a foreign key value pointing to an authorization record.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    [Serializable]
    [DataContract]
    public abstract class BaseAuthorizationEntity : BaseEntity
    {
        [DataMember, Key]
        public long Id { get; set; }
        /// <summary>
        /// This property has no DataMember attribute, so data contract serialization leaves it out.
        /// </summary>
        public long AuthorizationIdFky { get; set; }
    }
}
