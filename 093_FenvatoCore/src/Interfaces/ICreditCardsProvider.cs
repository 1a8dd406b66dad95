/*
 * Maps card-type enums to codes and back; Enum keys compare by both type and value.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.Core.Interfaces
{
    public interface ICreditCardsProvider : IProvider
    {
        Dictionary<Enum, string> GetCreditCardsList(bool sorted = false);
        string GetCreditCardCode(Enum creditCardType);
        Enum GetCreditCardType(string creditCardCode);
    }
}
