namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;

    /// <summary>
    /// Identifies a particular rail element. If this element has an identifier within the distribution channel, it must also
    /// pass this identifier on this element (RCH 2.13)
    /// </summary>
    public class UniqueId : Resource, IUniqueId
    {
        /// <summary>
        /// Sets the identifier; company, type, instance and context are left null.
        /// </summary>
        public UniqueId(string id) : base(id) { }

        public UniqueId() { }

        /// <summary>
        /// Id Company
        /// </summary>
        public Company Company { get; set; }

        /// <summary>
        /// Id Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// ID Instance
        /// </summary>
        public string Instance { get; set; }

        /// <summary>
        /// Id Context
        /// </summary>
        public string Id_Context { get; set; }
    }
}
