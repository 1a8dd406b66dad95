/*
 * Location built from one supplier's own code: its Id joins supplier Id and code, and the code is
 * also stored under the supplier Id.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class SupplierCodeLocation : Location
    {
        /// <summary>
        /// With supplier Id "AB" and code "123" the base Id is "AB::123"; supplier must not be
        /// null, since its Id is read before the body runs.
        /// </summary>
        public SupplierCodeLocation(string code, Supplier supplier) : base(string.Format(@"{0}::{1}", supplier.Id, code))
        {
            Supplier = supplier;
            this.SupplierCodes[supplier.Id] = code;
        }
        
        public Supplier Supplier { get; private set; }

        public override bool IsSupplierCode
        {
            get { return true; }
        }
    }
}
