/*
 * A Supplier built from a code and a short name, adding nothing beyond the ICompany interface.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Company : Supplier, ICompany
    {
        public Company(string code, string shortName) : base(code, shortName) { }
    }
}
