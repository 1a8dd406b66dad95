/*
 * Carries session and security-context tokens together with a list of providers and their vendors.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels
{
    public class BaseRequest
    {
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }

        public List<Providers> Providers { get; set; }
    }
}
