/*
 * Holds a code snippet with a description, its text and a numeric type, and relates it to account
 * activity actions, account activity groups, group visibility entries and auto-populate sources.
 * Description and Snippet fail validation when they are empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class CodeSnippet : BaseEntityAggregate
    {
        /// <summary>
        /// Three of the four collections start as empty sets, but AccountActivityAction stays null
        /// on a new instance until it is assigned or loaded.
        /// </summary>
        public CodeSnippet()
        {
            AccountActivityGroup = new HashSet<AccountActivityGroup>();
            GroupVisibility = new HashSet<GroupVisibility>();
            AutoPopulateSources = new HashSet<AutoPopulateSource>();
        }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(50)]
        public string Description { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        public string Snippet { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public virtual ICollection<AccountActivityAction> AccountActivityAction { get; set; }
        [DataMember]
        public virtual ICollection<AccountActivityGroup> AccountActivityGroup {get;set;}
        [DataMember]
        public virtual ICollection<GroupVisibility> GroupVisibility { get; set; }

        /// <summary>
        /// This collection has no DataMember attribute, so it is left out when the snippet is
        /// serialized, unlike the three collections above.
        /// </summary>
        public virtual ICollection<AutoPopulateSource> AutoPopulateSources { get; set; }
    }
}
