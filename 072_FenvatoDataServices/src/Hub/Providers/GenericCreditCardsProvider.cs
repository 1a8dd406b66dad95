/*
 * Exposes the members of CreditCardCommandType as credit cards: it lists each member with a
 * description string and converts between members and their names.
 */
using System;
using System.Collections.Generic;

using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.DataServices.Hub.Providers
{
    public class GenericCreditCardsProvider : ICreditCardsProvider, IProvider
    {
        public ProviderType ProviderType
        {
            get { return ProviderType.Smartpoint; }
        }

        /// <summary>
        /// Sorting compares ToDescriptionString(false, false) while the stored values use (false,
        /// true); sorting only changes the order in which entries are added. Dictionary.Add throws
        /// if two enum members share a value, because GetValues returns both.
        /// </summary>
        public Dictionary<Enum, string> GetCreditCardsList(bool sorted = false)
        {
            CreditCardCommandType[] cardTypes = (CreditCardCommandType[])Enum.GetValues(typeof(CreditCardCommandType));

            if (sorted) {
                Comparison<CreditCardCommandType> descriptionComparison = (card1, card2) => {
                    return card1.ToDescriptionString(false, false).CompareTo(card2.ToDescriptionString(false, false));
                };
                Array.Sort(cardTypes, descriptionComparison);
            }

            var list = new Dictionary<Enum, string>(cardTypes.Length);
            foreach (var cardType in cardTypes) {
                string str = cardType.ToDescriptionString(false, true);

                list.Add(cardType, str);
            }

            return list;
        }

        public string GetCreditCardCode(Enum creditCardType)
        {
            return creditCardType.ToString();
        }

        /// <summary>
        /// Matches member names case-sensitively; an unknown or null code returns null instead of
        /// throwing.
        /// </summary>
        public Enum GetCreditCardType(string creditCardCode)
        {
            CreditCardCommandType cardType;
            if (Enum.TryParse(creditCardCode, out cardType))
            {
                return cardType;
            }
            else
            {
                return null;
            }
        }
    }
}
