/*
 * Holds one passenger type's fare change: a quantity, the original fare, the new fare and the
 * change fee.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class FareModel
    {
        public string Ptc { get; set; }
        public int Quantity { get; set; }
        public OriginalFareModel OriginalFare { get; set; }
        public NewFareModel NewFare { get; set; }
        public ChangeFeeModel ChangeFee { get; set; }

        /// <summary>
        /// All three parts are created here, each with an empty component list from its base
        /// constructor, so none is null at first.
        /// </summary>
        public FareModel()
        {
            this.OriginalFare = new OriginalFareModel();
            this.NewFare = new NewFareModel();
            this.ChangeFee = new ChangeFeeModel();
        }
    }    
}
