/*
 * Rail preferencing rule listing cards to populate, each with vendor codes, a code type,
 * description, code, reference, allowed PTC values and a preselect flag.
 */
using System.Collections.Generic;

namespace Fenvato.PolicyGateway.Models.Preferencing
{

    public class RailPreferencingRuleModel : BasePreferencingRuleModel
    {
        /// <summary>
        /// Not initialised, so null until set, unlike the inherited metadata list.
        /// </summary>
        public List<CardPopulationModel> CardsPopulated { get; set; }
    }

    public class CardPopulationModel
    {
        public List<string> VendorCode { get; set; }
        public string CardCodeType { get; set; }
        public string CardTypeDescription { get; set; }
        public string Code { get; set; }
        public string ReferenceNumber { get; set; }
        public List<string> AllowedPTC { get; set; }
        public bool PreSelectCard { get; set; }
    }
}
