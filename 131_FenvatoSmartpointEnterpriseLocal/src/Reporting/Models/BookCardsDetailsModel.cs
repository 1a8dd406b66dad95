/*
 * Reporting row for a purchased card; every field, dates included, is a string, and Id comes from
 * BaseEntityModel.
 */
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class BookCardsDetailsModel: BaseEntityModel
    {
        public string VendorLocator { get; set; }
        public string CardType { get; set; }
        public string CardNumber { get; set; }
        public string CardHolderFirstName { get; set; }
        public string CardHolderLastName { get; set; }
        public string CardHolderLastDateOfBirth { get; set; }
        public string PurchaseDate { get; set; }
    }
}
