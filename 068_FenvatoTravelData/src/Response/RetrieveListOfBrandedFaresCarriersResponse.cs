/*
 * Holds the brandable carriers for a branded-fares lookup; internal AddCarriers sets the
 * collection after a null check, while the public setter accepts any value.
 */
#region Using Directives

using System.Collections.Generic;
using Fenvato.TravelData.Domain.Merchandising;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// Response object for the RetrieveListOfBrandedFaresCarriers Helper class.
    /// </summary>
    public class RetrieveListOfBrandedFaresCarriersResponse : BaseResponse
    {
        #region Public members

        /// <summary>
        /// Brandable Carriers list.
        /// </summary>
        public ICollection<BrandableCarrier> BrandableCarriers { get; set; }

        internal void AddCarriers(ICollection<BrandableCarrier> carriers)
        {
            // Checks for null before assigning, so this path never leaves BrandableCarriers null.
            Verify.ArgumentIsNotNull("carriers", carriers);

            // Replaces rather than appends, so a second call drops the carriers from the first.
            BrandableCarriers = carriers;
        }

        #endregion
    }
}
