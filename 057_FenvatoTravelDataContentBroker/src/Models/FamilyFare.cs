/*
 * Describes one fare-family option with its price, selection flags and token. It doubles as its
 * own comparer, so any instance can be passed to a sort call to order fares by TotalAmount,
 * ascending.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class FamilyFare : IComparer<FamilyFare>
    {
        public string NameAndAmount
        {
            // Truncates Name to ten characters before appending the amount. For example,
            // EconomyFlexPlus with 120.5 gives "EconomyFle 120.5". A null Name throws, and the
            // amount is formatted with the current culture.
            get { return (Name.Length > 10 ? Name.Substring(0, 10) : Name) + " " + TotalAmount; }
        }

        public string Name { get; set; }

        public int Number { get; set; }

        public double TotalAmount { get; set; }

        public string Currency { get; set; }

        public bool FlightPassValid { get; set; }

        public string FlightPassId { get; set; }

        public TokenAry Token { get; set; }

        public bool DefaultSelection { get; set; }

        public string Cabin { get; set; }

        public bool PrivateFareUsed { get; set; }

        public string PrivateFareAccountCode { get; set; }

        public string AccountProgramNameFlightPass { get; set; }

        public List<MixedFamilyCombination> MixedFamilyCombinations { get; set; }

        /// <summary>
        /// Orders by TotalAmount only, so two fares with equal totals compare as equal whatever
        /// their names. A null x or y throws, and NaN sorts before every number.
        /// </summary>
        public int Compare(FamilyFare x, FamilyFare y)
        {
            return x.TotalAmount.CompareTo(y.TotalAmount);
        }
    }
}
