/*
 * Stores a float amount with a currency, defaulting to EUR, that must be three uppercase letters
 * after normalising. Every constructor routes through the Currency setter, so an invalid code
 * throws FormatException at construction. The + and - operators return new Price objects and leave
 * the operand unchanged.
 */
using System.Text.RegularExpressions;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// represent the base price model
    /// </summary>
    public class Price : IPrice
    {
        public const string DefaultCurrency = "EUR";

        /// <summary>
        /// Matches exactly three letters A to Z as the whole string; it is applied after
        /// upper-casing and trimming.
        /// </summary>
        private static Regex currencyRegexp = new Regex(@"^[A-Z]{3}$");
        private float amount;
        private string currency;

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Price() : this(0, DefaultCurrency)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="currency"></param>
        public Price(string currency) : this(0, currency)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="currency"></param>
        public Price(float amount, string currency = DefaultCurrency)
        {
            Amount = amount;
            Currency = currency;
        }

        #endregion constructor

        public float Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
            }
        }

        public bool NegativeIndicator
        {
            get;
            set;
        }

        public string Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                // Null skips the check and is stored; otherwise " eur " becomes "EUR" and passes,
                // while "EU" or "EURO" throws FormatException.
                if (value != null)
                {
                    value = value.ToUpper().Trim();
                    if (!currencyRegexp.IsMatch(value))
                    {
                        throw new FormatException(string.Format("{0} is not a valid currency", value));
                    }
                }
                this.currency = value;
            }
        }

        public static Price operator -(Price p, float amount)
        {
            // Only amount and currency carry over, so NegativeIndicator resets to false, and a
            // PriceComponent operand comes back as a plain Price.
            return new Price((p.Amount - amount), p.Currency);
        }

        public static Price operator +(Price p, float amount)
        {
            return new Price((p.Amount + amount), p.Currency);
        }

        public override string ToString()
        {
            // Reads the fields directly, so 10 and EUR give "10 EUR"; a null currency leaves a
            // trailing space.
            return string.Format("{0} {1}", amount, currency);
        }
    }
}
