using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Modal class to hold list of available logic flows modules.
    /// Modules are unusual thing - they are seeded, but they are neccessary
    /// as a foreign keys to application logic
    /// </summary>
    [Serializable]
    [DataContract]
    public class Modules
    {
        /// <summary>
        /// Constructor to deal with collections
        /// </summary>
        public Modules()
        {
            // Start with an empty set so rules can be added to a new module without a null check.
            // Code and Description allow empty strings but not null, so a module built here still
            // needs both assigned before validation passes.
            this.Rules = new HashSet<Rules>();
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember(Name = "Id")]
        [Key]
        public Int64 Id { get; set; }

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        /// <value>The Code.</value>
        [DataMember(Name = "Code")]
        [Required(AllowEmptyStrings = true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        [DataMember(Name = "Description")]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Rules.
        /// </summary>
        /// <value>The Rules.</value>
        public virtual ICollection<Rules> Rules { get; set; }
    }
}
