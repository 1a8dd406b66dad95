/*
 * Structured person name in which prefixes, given names, middle names and titles are lists that
 * allow several values each, while the surname and its prefix are single strings.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;

    public interface IPersonNameType
    {
        IList<string> NamePrefix { get; set; }

        // First name
        IList<string> GivenName { get; set; }

        IList<string> MiddleName { get; set; }

        string SurnamePrefix { get; set; }

        // Last name
        string Surname { get; set; }

        IList<string> NameTitle { get; set; }

        string NameType { get; set; }
    }
}
