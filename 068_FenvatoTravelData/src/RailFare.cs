using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The rail fare.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "DeclareDeserializationConstructorRule", Justification = "Constructor is private.")]
    public sealed class RailFare
    {
        internal RailFare()
        {
            // The list is created here so that Passengers never sees a null list.
            this.PassengerList = new List<Person>();
        }

        /// <summary>
        /// The base amount of the rail fare.
        /// </summary>
        public double BaseAmount { get; internal set; }

        /// <summary>
        /// The currency of the base amount.
        /// </summary>
        public string BaseAmountCurrency { get; internal set; }

        /// <summary>
        /// The total amount of the rail fare.
        /// </summary>
        public double TotalAmount { get; internal set; }

        /// <summary>
        /// The currency of the total amount.
        /// </summary>
        public string TotalAmountCurrency { get; internal set; }

        /// <summary>
        /// The associated fee or rebate for the rail fare.
        /// </summary>
        public double FeeOrRebateAmount { get; internal set; }

        /// <summary>
        /// The Currency of the associated fee or rebate.
        /// </summary>
        public string FeeOrRebateCurrency { get; internal set; }

        /// <summary>
        /// The tax on the rail fare.
        /// </summary>
        public double TaxAmount { get; internal set; }

        /// <summary>
        /// The currency of the tax.
        /// </summary>
        public string TaxCurrency { get; internal set; }

        /// <summary>
        /// The fare components for this rail rail fare.
        /// </summary>
        public ReadOnlyCollection<RailFareComponent> FareComponents { get; internal set; }

        /// <summary>
        /// The list of passengers for which this rail fare applies.
        /// </summary>
        public ReadOnlyCollection<Person> Passengers
        {
            get
            {
                // Returns a read-only wrapper over the internal list, so later additions to
                // PassengerList show through.
                return this.PassengerList.AsReadOnly();
            }
        }

        /// <summary>
        /// The passenger list.
        /// </summary>
        internal List<Person> PassengerList { get; set; }
    }
}
