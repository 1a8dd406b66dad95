using System.Collections.Generic;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// The Brand Modifier contains instructions that provides filtering on what specific Brand Ids are desired and which are not.  This provides flexibility for developers to work with thier specific scenarios.  For example, if a Travel Agent has requested only the Base Fare or Lowest Level Fare, there is no point in retrieving all other Brand Ids that Sabre has to offer.
    /// </summary>
    public class BrandModifier
    {
        #region Fields

        // Underlying air segment references.
        private List<string> _underlyingAirSegmentReferences;
        /// <summary>
        /// Read-only view over the segment references, exposed through AirSegmentReferences.
        /// Changes happen only through AddAirSegmentReference.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<string> _readOnlyAirSegmentReferences;

        #endregion

        #region Private Properties

        /// <summary>
        /// The constructors and Add methods all reach the list through this getter, so it exists
        /// before the first reference is stored.
        /// </summary>
        private List<string> UnderlyingAirSegmentReferences
        {
            // The list and its read-only view are initialized together through the same helper
            // used by AirSegmentReferences.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences); return _underlyingAirSegmentReferences; }
        }

        #endregion

        /// <summary>
        /// Creates a new instance of the brand modifier.  This instance allows only basic detail to be returned.
        /// </summary>
        /// <param name="returnBasicDetailsOnly">Values indicates that only basic details for brands are to be returned.</param>
        public BrandModifier(bool returnBasicDetailsOnly)
        {
            // Only this constructor sets ReturnBasicDetailsOnly. The segment-reference
            // constructors leave it null, which is distinct from false.
            ReturnBasicDetailsOnly = returnBasicDetailsOnly;

            //This is the only type currently available for 360
            ModifierType = BrandModifierType.FareFamily;

        }
        /// <summary>
        /// Creates a new instance of the brand modifier.  This instance allows for specific air segment references to be provided along with the necessary alterations to the brand details returned.
        /// </summary>
        /// <param name="airSegmentReference">Is the specific air segment for which detailed information is required.</param>
        public BrandModifier(string airSegmentReference)
        {
            // Verify the air segment reference.
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);

            // Add the air segment reference.
            AddAirSegmentReference(airSegmentReference);

            // Every constructor sets ModifierType to FareFamily. It is the only member with a
            // public setter, so callers can change it afterwards.
            ModifierType = BrandModifierType.FareFamily;
        }

        /// <summary>
        /// Creates a new instance of the brand modifier.  This instance allows for specific air segment references to be provided along with the necessary alterations to the brand details returned.
        /// </summary>
        /// <param name="airSegmentReferences">Is a collection of air segment references for which brand details are needed.</param>
        public BrandModifier(ICollection<string> airSegmentReferences)
        {
            // Verify air segment references.
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);

            // Add the air segment references.
            AddAirSegmentReference(airSegmentReferences);

            //We anticipate only FareFamily briefly
            ModifierType = BrandModifierType.FareFamily;
        }

        #region Properties

        /// <summary>
        /// This indicates that only the Basic details for brand are desired.  The basic details for the brand is the Brand Id, Brand Key, Brand Names, and Brand Tiers.
        /// </summary>
        public bool? ReturnBasicDetailsOnly
        {
            // The private setter means the value is fixed at construction. Null means it was never
            // specified.
            get ;
            private set;
        }

        /// <summary>
        /// Is a collection of air segment references for which brand data is required.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> AirSegmentReferences
        {
            // If no reference was ever added, this returns an empty collection rather than null.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences); return _readOnlyAirSegmentReferences; }
        }

        /// <summary>
        /// Alters the brand modifier type to FareFamily, UR or EN
        /// </summary>
        public string ModifierType { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Allows for the specific addition of a single air segment reference.
        /// </summary>
        /// <param name="airSegmentReference">Is the air segment reference being added.</param>
        public string AddAirSegmentReference(string airSegmentReference)
        {
            // Verify the air segment reference is not null or empty.
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);

            // Validate maximum number of air segment references.
            string message = ValidationHelper.ValidateMaximumInCollection<string>(UnderlyingAirSegmentReferences, "Air Segment Reference", "string", 1, 400);
            // The reference is stored only when validation produces no message. The limit is 400
            // references.
            if (string.IsNullOrEmpty(message))
                UnderlyingAirSegmentReferences.Add(airSegmentReference);

            // Inside the single-reference constructor this return value is discarded, so a refused
            // reference there is not reported.
            return message;
        }

        /// <summary>
        /// Allows for the addition of a collection of air segment references.
        /// </summary>
        /// <param name="airSegmentReferences">Is the air segment references being added.</param>
        public string AddAirSegmentReference(ICollection<string> airSegmentReferences)
        {
            // Verify the air segment reference collection is not null.
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);

            // Validate maximum number of air segment references.
            string message = ValidationHelper.ValidateMaximumInCollection<string>(UnderlyingAirSegmentReferences, "Air Segment Reference", "string", airSegmentReferences.Count, 400);
            // The collection is validated as a whole by its Count against 400. For example, 399
            // held plus 2 offered is checked with count 2. All are added or none are, and an empty
            // collection adds nothing.
            if (string.IsNullOrEmpty(message))
                UnderlyingAirSegmentReferences.AddRange(airSegmentReferences);

            // Inside the collection constructor this return value is discarded, so a refused batch
            // leaves AirSegmentReferences empty without notice.
            return message;
        }

        #endregion
    }
}
