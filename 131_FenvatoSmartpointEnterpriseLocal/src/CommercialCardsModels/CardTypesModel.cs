/*
 * Plain key and value pair describing a card type.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels
{
    public class CardTypesModel
    {
        public string Key { get; set; }
        public string value { get; set; }
    }
}
