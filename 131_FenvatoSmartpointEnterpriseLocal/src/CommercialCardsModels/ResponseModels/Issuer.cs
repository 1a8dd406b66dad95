/*
 * Pairs an issuer code with a readable description.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    public class Issuer
    {
        public string IssuerCode { get; set; }
        public string Description { get; set; }
    }

}
