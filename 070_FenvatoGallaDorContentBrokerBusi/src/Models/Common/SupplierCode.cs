/*
 * Supplier-specific code whose Code is the inherited Id, together with the supplier it belongs to.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;
    
    public class SupplierCode : Resource, ISupplierCode
    {
        /// <summary>
        /// Has no setter; change the code by setting Id.
        /// </summary>
        public string Code
        {
            get { return Id; }
        }

        public Supplier Supplier { get; set; }

        public SupplierCode()
        {
        }
    }
}
