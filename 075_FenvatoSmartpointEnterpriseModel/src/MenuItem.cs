/*
 * Models menu items as a tree: each item has a command, title, visibility and row order, may point
 * to a parent item through ParentIdFky, and may belong to a MenuFlow through MenuFlowIdFky.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class MenuItem : BaseEntityAggregate
    {
        [DataMember][MaxLength(50)] public string Command { get; set; }
        [DataMember][MaxLength(500)] public string Title { get; set; }
        [DataMember] public Nullable<bool> IsVisible { get; set; }
        [DataMember] public Nullable<int> RowOrder { get; set; }
        /// <summary>
        /// A null ParentIdFky means the item has no parent. Childs has no constructor here, so it
        /// is null on a new instance until it is assigned or loaded.
        /// </summary>
        [DataMember] public Nullable<long> ParentIdFky { get; set; }
        [ForeignKey("ParentIdFky")] public virtual MenuItem Parent { get; set; }
        public virtual ICollection<MenuItem> Childs { get; set; }
        [DataMember] public Nullable<long> MenuFlowIdFky { get; set; }
        [ForeignKey("MenuFlowIdFky")] public virtual MenuFlow MenuFlow { get; set; }

    }
}
