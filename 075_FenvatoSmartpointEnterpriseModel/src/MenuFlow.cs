/*
 * Holds a titled menu flow together with collections of corporate accounts and menu items.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Fenvato.Smartpoint.Enterprise.Model.Core;

    [DataContract]
    [Serializable]
    public class MenuFlow : BaseEntityAggregate
    {
        /// <summary>
        /// Both collections start as empty sets, so callers can add to a new instance without a
        /// null check. Neither collection is a DataMember, so of the members declared here only
        /// Title is serialized.
        /// </summary>
        public MenuFlow()
        {
            CorporateAccounts = new HashSet<CorporateAccount>();
            MenuItems = new HashSet<MenuItem>();
        }

        [DataMember]
        public string Title { get; set; }

        public virtual ICollection<CorporateAccount> CorporateAccounts { get; set; }

        public virtual ICollection<MenuItem> MenuItems { get; set; }
    }
}
