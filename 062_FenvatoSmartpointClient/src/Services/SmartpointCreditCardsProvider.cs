using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.TravelData;
using Fenvato.TravelData.Converters;

namespace Fenvato.SmartpointClient.Services
{
	/// <summary>
	/// Represents credit cards info provider.
	/// </summary>
	public class SmartpointCreditCardsProvider : ICreditCardsProvider, IProvider
	{
        /// <summary>
        /// Provider type.
        /// </summary>
        public ProviderType ProviderType => ProviderType.Smartpoint;

		/// <summary>
		/// Gets all available credit card types.
		/// </summary>
		/// <param name="sorted">Sort credit card types by name.</param>
		/// <returns>All available credit card types.</returns>
		public Dictionary<Enum, string> GetCreditCardsList(bool sorted = false)
        {
	        // GetValues returns a new array, so sorting it in place leaves the enum untouched.
	        var creditCards = (CreditCardIssuer[]) Enum.GetValues(typeof(CreditCardIssuer));
			if (sorted)
	        {
		        // The order is by the enum member name, not by the display name from the
		        // converter, so the displayed names may not come out in alphabetical order.
		        Comparison<CreditCardIssuer> comparison = (card1, card2) => card1.ToString().CompareTo(card2.ToString());

		        Array.Sort(creditCards,comparison);
	        }
            // The capacity counts NotSpecified too, which leaves one unused slot.
            var list = new Dictionary<Enum, string>(creditCards.Length);
            foreach (var card in creditCards)
            {
                // NotSpecified is never offered as a choice.
                if (card != CreditCardIssuer.NotSpecified)
                {
                    var name = CreditCardIssuerConverter.ToCreditCardName(card);
                    list.Add(card, name);
                }
            }
            return list;
        }

        /// <summary>
        /// Gets code of credit card type.
        /// </summary>
        /// <param name="creditCardType">Credit card type.</param>
        /// <returns>Credit card code.</returns>
        public string GetCreditCardCode(Enum creditCardType)
        {
            // The argument is cast straight to CreditCardIssuer, so an Enum of any other type
            // throws InvalidCastException.
            return CreditCardIssuerConverter.ToCode((CreditCardIssuer) creditCardType);
        }

        /// <summary>
        /// Gets type of credit card corresponding to specified code.
        /// </summary>
        /// <param name="creditCardCode">Credit card code.</param>
        /// <returns>Type of credit card corresponding to specified code.</returns>
        public Enum GetCreditCardType(string creditCardCode)
        {
            // A null or empty code gives null without calling the converter.
            if (string.IsNullOrEmpty(creditCardCode))
                return null;

            var code = CreditCardIssuerConverter.ToCreditCardIssuer(creditCardCode);
            // A code the converter maps to NotSpecified also gives null, so callers see one null
            // for both missing and unknown codes.
            return code != CreditCardIssuer.NotSpecified ? code : (Enum) null;
        }
    }
}
