/*
 * A Dictionary<string, string> subtype that adds no members of its own.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System.Collections.Generic;

    public class InformationCreditCardType : Dictionary<string, string>
    {
    }
}
