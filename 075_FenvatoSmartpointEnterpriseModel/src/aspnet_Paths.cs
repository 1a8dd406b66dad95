/*
 * Holds one path row with its own key and the ApplicationId of its application, matched by the
 * navigation property. It also holds a single reference to an all-users personalization record,
 * not a collection.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// A personalization path of an ASP.NET application.
    /// </summary>
    public class aspnet_Paths
    {
        [Key]
        [DataMember]
        public Guid PathId { get; set; }

        [DataMember]
        public Guid ApplicationId { get; set; }

        [DataMember]
        public virtual aspnet_Applications aspnet_Applications { get; set; }

        [DataMember]
        public virtual aspnet_PersonalizationAllUsers aspnet_PersonalizationAllUsers { get; set; }
    }
}
