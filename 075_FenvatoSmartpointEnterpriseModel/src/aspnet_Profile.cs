namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// The profile row of an ASP.NET user; it shares the user's key.
    /// </summary>
    public class aspnet_Profile
    {
        [Key]
        [DataMember]
        public Guid UserId { get; set; }

        [DataMember]
        public virtual aspnet_Users aspnet_Users { get; set; }
    }
}
