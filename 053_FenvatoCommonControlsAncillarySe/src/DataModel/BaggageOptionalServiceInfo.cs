namespace Fenvato.Common.Controls.AncillaryServices.DataModel
{
    /// <summary>
    /// Data model that represents a baggage enhanced optional service price information.
    /// </summary>
    public class BaggageOptionalServiceInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets minimum range.
        /// </summary>
        public int? MinRange { get; private set; }

        /// <summary>
        /// Gets maximum range.
        /// </summary>
        public int? MaxRange { get; private set; }

        /// <summary>
        /// Gets the associated type like "baggageCode", "Plane", "Compartment" etc. 
        /// </summary>
        public string AssociatedType { get; private set; }

        /// <summary>
        /// Gets the price of the service.
        /// </summary>
        public double Price { get; private set; }

        /// <summary>
        /// Gets the currency code.
        /// </summary>
        public string CurrencyCode { get; private set; }

        /// <summary>
        /// Gets the fee application type like "lifetime","slice", "trip" etc.
        /// </summary>
        public string FeeApplicationType { get; private set; }

        /// <summary>
        /// Gets the quantity of baggage.
        /// </summary>
        public int? Quantity { get; private set; }

        /// <summary>
        /// Gets the booked quantity of baggage.
        /// </summary>
        public string BookedQuantity { get; private set; }
        #endregion Public Properties

        #region Public Constructors
        /// <summary>
        /// Initializes an instance of a <see cref="BaggageOptionalServiceInfo"/> class.
        /// </summary>
        /// <param name="minRange">Minimum range.</param>
        /// <param name="maxRange">Maximum range.</param>
        /// <param name="associatedType">Associated type.</param>
        /// <param name="price">Price.</param>
        /// <param name="currencyCode">Currency code.</param>
        /// <param name="feeApplicationType">Fee Application Type.</param>
        /// <param name="quantity">Quantity</param>
        /// <param name="bookedQuantity">Booked Quantity</param>
        public BaggageOptionalServiceInfo(int? minRange, int? maxRange, string associatedType, double price, string currencyCode, string feeApplicationType, int? quantity, string bookedQuantity)
        {
            // Every value is set only here, through private setters, so Equals and GetHashCode
            // stay stable while an instance is held in a hash set.
            MinRange = minRange;
            MaxRange = maxRange;
            AssociatedType = associatedType;
            Price = price;
            CurrencyCode = currencyCode;
            FeeApplicationType = feeApplicationType;
            Quantity = quantity;
            BookedQuantity = bookedQuantity;
        }
        #endregion Public Constructors

        #region Public Methods
        /// <summary>
        /// Check equality between objects.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>A value indicating if the objects are equal or not.</returns>
        public override bool Equals(object obj)
        {
            var another = obj as BaggageOptionalServiceInfo;
            // All eight fields must match. Two null nullables count as equal, and strings compare
            // case-sensitively.
            return another != null &&
                AssociatedType == another.AssociatedType &&
                MinRange == another.MinRange &&
                MaxRange == another.MaxRange &&
                Price == another.Price &&
                CurrencyCode == another.CurrencyCode &&
                FeeApplicationType == another.FeeApplicationType &&
                Quantity == another.Quantity &&
                BookedQuantity == another.BookedQuantity;
        }

        /// <summary>
        /// The GetHashCode function for this class.
        /// </summary>
        /// <returns>An integer value of this hashcode.</returns>
        public override int GetHashCode()
        {
            // The hash starts at seed 5 and multiplies by 13 per field, in the same order Equals
            // checks them. With every field null and Price 0, the result is 5·13^8 =
            // 4,078,653,605, which wraps to -216,313,691 in unchecked int arithmetic.
            int hashCode = 5;
            hashCode = hashCode * 13 + (AssociatedType != null ? AssociatedType.GetHashCode() : 0);
            // A missing nullable adds 0 to the hash, just as a null string does.
            hashCode = hashCode * 13 + (MinRange.HasValue ? MinRange.GetHashCode() : 0);
            hashCode = hashCode * 13 + (MaxRange.HasValue ? MaxRange.GetHashCode() : 0);
            hashCode = hashCode * 13 + Price.GetHashCode();
            hashCode = hashCode * 13 + (CurrencyCode != null ? CurrencyCode.GetHashCode() : 0);
            hashCode = hashCode * 13 + (FeeApplicationType != null ? FeeApplicationType.GetHashCode() : 0);
            hashCode = hashCode * 13 + (Quantity.HasValue ? Quantity.GetHashCode() : 0);
            hashCode = hashCode * 13 + (BookedQuantity != null ? BookedQuantity.GetHashCode() : 0);
            return hashCode;
        }
        #endregion Public Methods
    }
}
