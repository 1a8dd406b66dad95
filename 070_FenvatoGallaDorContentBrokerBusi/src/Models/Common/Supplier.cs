/*
 * Supplier identified by a code, with its short name held in the inherited Value, so ShortName and
 * Value always read and write the same data.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;
    
    public class Supplier : CodedValue, ISupplier
    {
        public Supplier(string code, string shortName): base(code, shortName)
        { }

        public Supplier(string code) : base(code)
        { }

        public Supplier()
        { }

        /// <summary>
        /// Reading or setting ShortName goes straight to the base Value property.
        /// </summary>
        public string ShortName
        {
            get
            {
                return this.Value;
            }
            set
            {
                this.Value = value;
            }
        }
    }
}
