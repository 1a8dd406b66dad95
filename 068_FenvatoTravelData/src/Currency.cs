using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a currency.
    /// </summary>
    public sealed class Currency : IEquatable<Currency>, ICloneable
    {
        /// <summary>
        /// Shared by the whole process and filled once on first read. It is not locked.
        /// </summary>
        private static ReadOnlyCollection<Currency> _allCurrenciesCollection;

        #region Public Properties

        /// <summary>
        /// Gets a unique three letter code which represents a specific currency. Examples include USD or EUR.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets the name of the currency. Examples include Dollars or Euro.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the number of decimal digits used in the currency. Examples includes 2 (USD) or 0 (JPY). 
        /// This value controls the number of digits after the decimal when performing an air booking.
        /// </summary>
        /// <value>
        /// The decimal digits.
        /// </value>
        public int DecimalDigits { get; set; }

        /// <summary>
        /// Gets a value indicating the code and the currency name joined together.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                // Hidden-code currencies show only their name. This also affects equality, because
                // Description is compared there.
                if (IsCodeHidden)
                {
                    return Name;
                }

                return string.Format("{0} - {1}", Code, Name);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the currency code should be hidden when returning a description. 
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is code hidden]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCodeHidden
        {
            get;
            set;
        }

        /// <summary>
        /// Gets all the currencies.
        /// </summary>
        /// <value>
        /// All currencies.
        /// </value>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Having as property to get better perfomance (only query DB one time)")]
		public static ReadOnlyCollection<Currency> AllCurrencies
        {
            get
            {
                if (_allCurrenciesCollection == null)
                {
                    // Read from the cache only once, so later changes to the cache do not reach
                    // this list.
                    var currencyRows = CacheHelper.GetAllCurrencies();
                    var allCurrencies = currencyRows.Select(row => new Currency(row));
                    _allCurrenciesCollection = new ReadOnlyCollection<Currency>(allCurrencies.ToList());
                }
                
                return _allCurrenciesCollection;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Currency"/> class.
        /// </summary>
        /// <param name="code">The three letter currency code which represents a currency.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public Currency(string code)
        {
            Initialize(code);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Currency"/> class.
        /// </summary>
        /// <param name="code">The three letter currency code which represents a currency.</param>
        /// <param name="decimalDigits">The number of decimal digits to use with an air booking.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public Currency(string code, int decimalDigits)
        {
            Initialize(code, decimalDigits);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Currency"/> class.
        /// </summary>
        /// <param name="currencyRow">The DataRow created from a currency XML import into <see cref="CacheHelper"/>.</param>
        private Currency(CacheDataset.CurrencyRow currencyRow)
        {
            // A null row leaves every field at its default value: null code and name, and zero
            // decimal digits.
            if (currencyRow == null)
            {
                return;
            }

            Name = currencyRow.Name;
            DecimalDigits = currencyRow.DecimalDigits;
            Code = currencyRow.Code;
        }

        #endregion

        #region IEquatable overrides

        /// <summary>
        /// Determines whether the specified currency has the same value
        /// </summary>
        /// <param name="other">An Object.</param>
        /// <returns>
        /// True if the specified currency is the same.
        /// </returns>
        public bool Equals(Currency other)
        {
            if (other == null)
            {
                return false;
            }

            // Description is made from Code, Name and IsCodeHidden, so comparing it adds no new
            // condition.
            return Code == other.Code && DecimalDigits == other.DecimalDigits &&
                Description == other.Description && IsCodeHidden == other.IsCodeHidden &&
                Name == other.Name;
        }

        /// <summary>
        /// Determines whether the specified Object has the same value
        /// </summary>
        /// <param name="obj">An Object</param>
        /// <returns>
        /// True if the specified Object is the same.
        /// </returns>
        public override bool Equals(object obj)
        {
            var currency = obj as Currency;
            if (currency == null)
            {
                // A null or non-currency object gives false.
                return (object)this == obj; // comparing references
            }

            return Equals(currency);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            if (IsCodeHidden)
            {
                return Name;
            }

            return string.Format("{0} - {1}", Code, Name);
        }
        #endregion

        #region Public Methods

        private void Initialize(string code)
        {
            // The length is checked before trimming, so " US" passes and becomes "US", which is
            // only two letters.
            if (string.IsNullOrEmpty(code) || code.Length < 3 || code.Length > 3)
            {
                throw new ArgumentOutOfRangeException("code", "Code must be three characters");
            }

            // Stored in upper case, so "usd" and "USD" make equal currencies and use the same
            // cache lookup.
            Code = code.Trim().ToUpper();
            var currencyRow = CacheHelper.GetCurrency(Code);
            if (currencyRow == null)
            {
                // An unknown code keeps its code, with a null name and zero decimal digits.
                return;
            }

            Name = currencyRow.Name;
            DecimalDigits = currencyRow.DecimalDigits;
        }

        private void Initialize(string code, int decimalDigits)
        {
            Initialize(code);
            // This overrides the decimal digits from the cache, even when a cached row exists.
            DecimalDigits = decimalDigits;
        }

        /// <summary>
        /// Gets a subset of available currencies which match the filter code.
        /// </summary>
        /// <param name="currencyCode">The filter code.</param>
        /// <returns>A collection of matching currencies.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Consistent member methods")]
		public static ReadOnlyCollection<Currency> Search(string currencyCode)
        {
            if (string.IsNullOrWhiteSpace(currencyCode))
            {
                // A blank filter returns the shared full list itself, not a copy.
                return AllCurrencies;
            }

            // This is an exact match that ignores case, not a partial search, so the result has at
            // most the currencies with that code.
            var foundMatches = from c in AllCurrencies
                               where string.Compare(currencyCode, c.Code, StringComparison.OrdinalIgnoreCase) == 0
                               select c;

            return new ReadOnlyCollection<Currency>(foundMatches.ToList());
        }

        /// <summary>
        /// Finds the specified currency by code.
        /// </summary>
        /// <param name="currencyCode">The three character currency code.</param>
        /// <returns>The currency object matching the code. Null if none found.</returns>
        public static Currency Find(string currencyCode)
        {
            // The code is passed without trimming or changing case, unlike the constructors, so
            // "usd" may find no row.
            CacheDataset.CurrencyRow row = CacheHelper.GetCurrency(currencyCode);
            if (row != null)
            {
                return new Currency(row);
            }

            // Unknown codes give null here, whereas the constructors still build a currency.
            return null;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current object.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // MemberwiseClone already copies these fields. CopyTo repeats the same values.
            var clone = (Currency)MemberwiseClone();
            CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Copy the properties of this instance in to the given instance.
        /// </summary>
        /// <param name="clone">The object to copy properties to.</param>
        public void CopyTo(Currency clone)
        {
            clone.Code = Code;
            clone.DecimalDigits = DecimalDigits;
            clone.IsCodeHidden = IsCodeHidden;
            clone.Name = Name;
        }
        #endregion
    }
}
