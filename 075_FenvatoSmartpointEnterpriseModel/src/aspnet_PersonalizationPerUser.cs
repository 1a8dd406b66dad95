namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// The personalization of one ASP.NET user.
    /// </summary>
    public class aspnet_PersonalizationPerUser
    {
        [Key]
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid? UserId { get; set; }
    }
}
