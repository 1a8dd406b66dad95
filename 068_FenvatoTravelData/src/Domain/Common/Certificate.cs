#region Namespace Declarations

using System;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This element represents a coupon or miscellaneous booking document.
    /// </summary>
    public class Certificate
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="number">Certificate reference in the remote system.</param>
        /// <exception cref="ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="ArgumentException">Raised when supplied argument is empty.</exception>
        public Certificate(string number)
        {
            // The number is required and cannot be empty. It has a private setter, so only the
            // constructor assigns it.
            Verify.ArgumentIsNotNullOrEmpty("number", number);
            Number = number;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Amount
        /// </summary>
        public Amount Amount { get; internal set; }

        /// <summary>
        /// Gets or sets DiscountAmount
        /// </summary>
        public Amount DiscountAmount { get; internal set; }

        /// <summary>
        /// Gets or sets DiscountPercentage
        /// </summary>
        public int? DiscountPercentage { get; internal set; }

        /// <summary>
        /// Gets or sets ExpirationDate
        /// </summary>
        public DateTime? ExpirationDate { get; internal set; }

        /// <summary>
        /// Gets or sets NotValidBefore
        /// </summary>
        public DateTime? NotValidBefore { get; internal set; }

        /// <summary>
        /// Gets Number
        /// Certificate reference in the remote system.
        /// </summary>
        public string Number { get; private set; }
        #endregion
    }
}
