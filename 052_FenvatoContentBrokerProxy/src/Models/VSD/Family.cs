/*
 * One fare family option with its total, currency, cabin and description, plus its tokens and a
 * price breakdown per passenger type. The constructor creates both the tokens and the breakdown
 * list.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class Family
    {
        public Family()
        {
            this.TokenAry = new TokenAry();
            this.PriceBreakDownList = new List<PriceBreakDown>();
        }

        /// <summary>
        /// XmlSerializer writes Selected as an attribute of the Family element, not as a child
        /// element.
        /// </summary>
        [XmlAttribute]
        public bool Selected { get; set; }
        public double TotalAmount { get; set; }
        public string Currency { get; set; }
        public string FamilyId { get; set; }
        public string CabinClass { get; set; }
        public string FamilyDescription { get; set; }
        public bool IsMixedFamily { get; set; }
        public string ImageUrl { get; set; }
        public bool IsEnabled { get; set; }
        public TokenAry TokenAry { get; set; }
        public List<PriceBreakDown> PriceBreakDownList { get; set; }
    }
}
