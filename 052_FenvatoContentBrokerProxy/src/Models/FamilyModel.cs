/*
 * Describes a fare family with id, titles, total price, cabin class and pricing entries.
 * MixedFamily nests further FamilyModel instances, so one family can contain others; like the
 * other lists it starts null.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class FamilyModel
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string TokenAry { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsSelected { get; set; }
        public double TotalAmount { get; set; }
        public string Currency { get; set; }
        public List<FamilyModel> MixedFamily { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public List<PtcPricingModel> PriceAry { get; set; }
        public string CabinClass { get; set; }
    }
}
