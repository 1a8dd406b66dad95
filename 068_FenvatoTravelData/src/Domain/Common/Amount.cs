/*
 * Pairs a decimal amount with a Currency built from a validated currency code, and records the
 * scale of the stored decimal as DecimalDigits. Both constructors run the same checks: the code
 * must be non-empty, and ValidationHelper.ValidateCurrencyCode must return no message, otherwise
 * an ArgumentException carrying that message is thrown. Clone and CopyTo copy the value, the scale
 * and a cloned Currency into another instance.
 */
using System;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Common
{
    public class Amount : ICloneable
    {
        #region construction

        public Amount(string currencyCode, decimal value)
        {
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);

            string validationMessage = ValidationHelper.ValidateCurrencyCode(currencyCode);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }

            Currency = new Currency(currencyCode);
            Value = value;
            // Must run after Value is assigned, because the scale is read from Value: 12.50m
            // yields 2 and 12.5m yields 1.
            DecimalDigits = GetDecimalDigits();
        }

        public Amount(string currencyCode, float value)
        {
            Verify.ArgumentIsNotNullOrEmpty("currencyCode", currencyCode);

            string validationMessage = ValidationHelper.ValidateCurrencyCode(currencyCode);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }

            Currency = new Currency(currencyCode);
            // The float goes through Convert.ToDecimal, so DecimalDigits reflects the scale of the
            // converted decimal.
            Value = Convert.ToDecimal(value);
            DecimalDigits = GetDecimalDigits();
        }


        #endregion

        #region public properties

        public Currency Currency { get; private set; }

        /// <summary>
        /// Has a public setter, so after construction it can be set to something other than the
        /// scale of Value.
        /// </summary>
        public int DecimalDigits { get; set; }

        public string CurrencyCode
        {
            get { return Currency.Code; }
        }

        public decimal Value { get; private set; }

        #endregion

        #region private methods

        private int GetDecimalDigits()
        {
            // Element 3 of decimal.GetBits holds the scale in bits 16 to 23. Shifting right by 16
            // and masking with 0xFF extracts it, so 1.250m gives 3.
            return (decimal.GetBits(Value)[3] >> 16) & 0x000000FF;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            Amount clone = MemberwiseClone() as Amount;
            CopyTo(clone);
            return clone;
        }

        public void CopyTo(Amount clone)
        {
            clone.Value = Value;
            // Replaces the Currency reference that MemberwiseClone shared with the result of
            // Currency.Clone(), and keeps null as null.
            clone.Currency = (Currency != null ? Currency.Clone() : null) as Currency;
            clone.DecimalDigits = DecimalDigits;
        }

        #endregion
    }
}
