namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// The membership row of an ASP.NET user; it shares the user's key.
    /// </summary>
    public class aspnet_Membership
    {
        [Key]
        [DataMember]
        public Guid UserId { get; set; }

        [DataMember]
        public Guid ApplicationId { get; set; }

        [DataMember]
        public virtual aspnet_Applications aspnet_Applications { get; set; }

        [DataMember]
        public virtual aspnet_Users aspnet_Users { get; set; }
    }
}
