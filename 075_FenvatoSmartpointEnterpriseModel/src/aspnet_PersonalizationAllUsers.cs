namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// The personalization shared by all users of a path; it shares the path's key.
    /// </summary>
    public class aspnet_PersonalizationAllUsers
    {
        [Key]
        [DataMember]
        public Guid PathId { get; set; }

        [DataMember]
        public virtual aspnet_Paths aspnet_Paths { get; set; }
    }
}
