#region Namespace Declarations

using System;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This element allows for various payment types to be specified 
    /// in a web service document. While the 14 credit card types specified 
    /// by the EDIFACT PAY message have been represented explicitly in the schema, 
    /// this element provides a generic to alleviate schema changes for the occasions 
    /// when some other form of payment not explicitly represented is to be used. 
    /// When other payment types are defined in EDIFACT, they may be added to the 
    /// schema explicitly as well.
    /// </summary>
    public class OtherFormOfPayment
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="category">Represents the type of the payment</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        public OtherFormOfPayment(string category)
        {
            // The category is required and cannot be empty. It is the only value set by the
            // constructor, and the other fields remain null until assigned internally.
            Verify.ArgumentIsNotNullOrEmpty("category", category);
            Category = category;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets AcceptanceOverride
        /// </summary>
        public bool? AcceptanceOverride { get; internal set; }

        /// <summary>
        /// Gets or sets CardCode
        /// </summary>
        public string CardCode { get; internal set; }

        /// <summary>
        /// Gets or sets CardNumber
        /// </summary>
        public string CardNumber { get; internal set; }

        /// <summary>
        /// Gets Category
        /// Represents the type of the payment
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Gets or sets ExpirationDate
        /// </summary>
        public DateTime? ExpirationDate { get; internal set; }

        /// <summary>
        /// Gets or sets Text
        /// Contains the details for the payment
        /// </summary>
        public string Text { get; internal set; }
        #endregion
    }
}
