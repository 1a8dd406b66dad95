#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Merchandising;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// <para>Air Merchandising Response class.</para>
    /// </summary>
    public class AirMerchandisingResponse : BaseResponse
    {
        #region Private Member Variables

        private List<Brand> _underlyingBrands;
        private ReadOnlyCollection<Brand> _readOnlyBrands;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Brand List
        /// </summary>
        public List<Brand> BrandList { get; set; }

        /// <summary>
        /// Gets or sets the Unassociated RDB list
        /// </summary>
        public List<ApplicableSegment> ApplicableSegment { get; set; }

        /// <summary>
        /// Gets the Underlying Brand List.
        /// </summary>
        private List<Brand> UnderlyingBrands
        {
            get
            {
                // Both fields are passed by reference so the helper can assign them before the
                // list is returned.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrands, ref _readOnlyBrands);
                return _underlyingBrands;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AirMerchandisingResponse class.
        /// </summary>
        public AirMerchandisingResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AirMerchandisingResponse class.
        /// </summary>
        /// <param name="brands">Specifies a list of Brands.</param>
        public AirMerchandisingResponse(ICollection<Brand> brands)
        {
            Verify.ArgumentIsNotNull("brands", brands);
            string error = AddBrand(brands);
            if (!string.IsNullOrEmpty(error))
            {
                throw new ArgumentException(error, "brands");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add a list of brands
        /// </summary>
        /// <param name="brands">
        /// Specifies a list of brands.
        /// </param>
        public string AddBrand(ICollection<Brand> brands)
        {
            Verify.ArgumentIsNotNull("brands", brands);
            // The batch size is checked against a limit of 400. A null or empty result means the
            // batch was accepted.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrands, string.Empty, "Brand",
                brands.Count, 400);
            // Brands are added only when validation returns no error, so a batch is either added
            // whole or not at all.
            if (string.IsNullOrEmpty(error))
            {
                // BrandList stays null after the parameterless constructor until the first
                // accepted batch creates it.
                if (BrandList == null)
                {
                    BrandList = new List<Brand>();
                }

                BrandList.AddRange(brands);
            }

            // Callers must check this string, because a non-empty value means nothing was added.
            return error;
        }

        /// <summary>
        /// Add a list of unasociated rdbs
        /// </summary>
        /// <param name="applicableSegment">
        /// Specifies a list of applicable segments.
        /// </param>
        public string AddUnAsociatedRDBList(ICollection<ApplicableSegment> applicableSegment)
        {
            Verify.ArgumentIsNotNull("brands", applicableSegment);
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBrands, string.Empty, "applicableSegment",
                applicableSegment.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                // The segment list is created on first accepted use, so it stays null until then.
                if (ApplicableSegment == null) 
                {
                    ApplicableSegment = new List<ApplicableSegment>();
                }

                ApplicableSegment.AddRange(applicableSegment);
            }

            return error;
        }

        #endregion
    }
}
