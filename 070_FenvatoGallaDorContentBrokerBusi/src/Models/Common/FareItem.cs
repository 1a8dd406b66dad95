/*
 * Wraps one fare with a quantity, which defaults to 1, and an optional flag.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class FareItem : IFareItem
    {
        public FareItem()
        {
            this.Fare = new Fare();
            this.Quantity = 1;
        }

        public int Quantity { get; set; }
        public Fare Fare { get; set; }
        public bool Optional { get; set; }
        public string UID
        {
            get
            {
                // Builds a key such as "2_R1_T" for quantity 2, reference R1 and ticket type T.
                // Null parts become empty, and a null Fare throws.
                return Quantity.ToString() + "_" + this.Fare.Reference + "_" + this.Fare.TicketTypeCode;
            }
        }
    }
}
