/*
 * Holds one priced air itinerary: a key, a few single-valued pricing details, and ten lists such
 * as segments, pricing infos, fare notes, string references, host tokens, result messages, taxes
 * and fees. Each list is kept as a private List paired with a ReadOnlyCollection view. Public
 * getters hand out only the view, and every change goes through an Add method. Each Add method
 * checks its argument, asks ValidationHelper for a message about the list and the number of items
 * to add, and appends only when that message is null or empty, returning the message either way.
 * Clone copies the object and gives the copy its own list and view for each pair.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;


namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Air pricing solution is the main element that houses all relevant air pricing information.
    /// <para>
    /// This object represents information about the solutions and price associated with a particular itinerary. It contains references to air segments and fare notes in the TravelData,
    /// as well as (optionally) all the associated air segments and fare notes, required for processing.
    /// </para>
    /// <para>
    /// For example: Let's we want to quote Airfare for an air operation with some air segment details then we just need to pass air segments in collection
    /// of air segments.
    /// </para>
    /// <para>
    /// Below are the details of air pricing items that is expected by the below example code:
    /// <list type="ordered">
    /// <item>
    /// <term>AirSegment Details</term>
    /// </item>
    /// </list>
    /// </para>
    /// <list type="table">
    /// <listheader>
    /// <term>Key</term>
    /// <description>Description</description>
    /// </listheader>
    /// <item>
    /// <term>AirSegment1</term>
    /// <description>Air segment is for DEL-MUM</description>
    /// </item>
    /// <item>
    /// <term>AirSegment2</term>
    /// <description>Air segment is for MUM-DOH</description>
    /// </item>
    /// <item>
    /// <term>AirSegment3</term>
    /// <description>Air segment is for DOH-ATH</description>
    /// </item>
    /// </list>
    /// <para>
    /// <list type="ordered">
    /// <item>
    /// <term>AirPricing Quote Details</term>
    /// </item>
    /// </list>
    /// </para>
    /// <list type="table">
    /// <item>
    /// <term>AirPricingSolution Key="AirPricingSolution1"</term>
    /// <description>This air solution has above three segments added</description>
    /// </item>
    /// <item>
    /// <term>   AirItineraryReference Key="AirItineryRef1"</term>
    /// <description>This item is added by system and used to map priced solution with orignal search itinerary</description>
    /// </item>
    /// <item>
    /// <term>   AirPricingInfos</term>
    /// <description>List of all the air pricing info.</description>
    /// </item>
    /// <item>
    /// <term>      AirPricingInfo Key="AirPricingItem1"</term>
    /// <description>Air pricing info value for given key</description>
    /// </item>
    /// <item>
    /// <term>        PassengerType Code="ADT"</term>
    /// <description>Traveller type is Adult</description>
    /// </item>
    /// <item>
    /// <term>        FareInfos</term>
    /// <description>Fare information is only available if ticket is not stored</description>
    /// </item>
    /// <item>
    /// <term>          FareInfo Key="FareInfo1"</term>
    /// <description>Fare information for segment 1</description>
    /// </item>
    /// <item>
    /// <term>          FareInfo Key="FareInfo2"</term>
    /// <description>Fare information for segment 2</description>
    /// </item>
    /// <item>
    /// <term>          FareInfo Key="FareInfo3"</term>
    /// <description>Fare information for segment 3</description>
    /// </item>
    /// <item>
    /// <term>        AirSegmentPricingModifiers Key="AirSegmentPricingModifiers1"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>          AirSegmentRef Key="AirSegment1"</term>
    /// <description>Add reference for first segment details.</description>
    /// </item>
    /// <item>
    /// <term>          AirSegmentRef Key="AirSegment2"</term>
    /// <description>Add reference for second sgement details.</description>
    /// </item>
    /// <item>
    /// <term>          AirSegmentRef Key="AirSegment3"</term>
    /// <description>Add reference for third segment details.</description>
    /// </item>
    /// <item>
    /// <term>          FareInfoRef Key="FareInfo1"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>          FareInfoRef Key="FareInfo2"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>          FareInfoRef Key="FareInfo3"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>       TaxInfo Key="Tax1" Amount="5000" Category="YQT" </term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>       AirPricingInfoDetail Key="AirPricingInfoDetail1"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>         AmountInfo Key="AmountInfo1"</term>
    /// <description>This info is only available if the tickets are not issued.</description>
    /// </item>
    /// <item>
    /// <term>          FareReference Key="FareInfo1"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>          FareReference Key="FareInfo2"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>          FareReference Key="FareInfo3"</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>    AirSegments</term>
    /// <description></description>
    /// </item>
    /// <item>
    /// <term>       AirSegment Key="AirSegment1"</term>
    /// <description>Air routing decription for DEL-MUM</description>
    /// </item>
    /// <item>
    /// <term>       AirSegment Key="AirSegment2"</term>
    /// <description>Air routing decription for MUM-DOH</description>
    /// </item>
    /// <item>
    /// <term>       AirSegment Key="AirSegment3"</term>
    /// <description>Air routing decription for DOH-ATH</description>
    /// </item>
    /// </list>
    /// </summary>
    public class AirPricingSolution : ICloneable
    {

        #region Constructors

        /// <summary>
        /// The key is not stored as given; the constructor keeps whatever
        /// KeyGenerationHelper.ValidateKey returns for it. No list is created here, so every list
        /// and view field starts null on a new object until the helper is called for that pair.
        /// </summary>
        public AirPricingSolution(string key)
        {
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Callers get a read-only view, so they cannot add to it directly; to add an itinerary
        /// reference they call AddAirItineraryReference, which returns a message instead of adding
        /// when validation fails.
        /// </summary>
        public ReadOnlyCollection<string> AirItineraryReferences
        {
            get
            {
                // Both the list field and its view field are passed by reference, so the helper
                // can work on the pair together; the getter then returns the view field as it
                // stands after that call. Every public getter and private Underlying property in
                // this class follows this same call-then-return pattern for its own pair.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirItineraryReferences, ref _readOnlyAirItineraryReferences);
                return _readOnlyAirItineraryReferences;
            }
        }

        /// <summary>
        /// Read-only counterpart of the list that both AddAirPricingInfo overloads append to.
        /// </summary>
        public ReadOnlyCollection<AirPricingInfo> AirPricingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingInfos, ref _readOnlyAirPricingInfos);
                return _readOnlyAirPricingInfos;
            }
        }

        /// <summary>
        /// Holds the segment objects themselves, while AirSegmentReferences holds string keys;
        /// nothing in this class ties one list to the other or checks that they agree.
        /// </summary>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// String references to segments, filled by AddAirSegmentReference. The single-item
        /// overload passes its string to Verify.ArgumentIsNotNullOrEmpty, whereas the collection
        /// overload passes only the collection to Verify.ArgumentIsNotNull.
        /// </summary>
        public ReadOnlyCollection<string> AirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentReferences,
                    ref _readOnlyAirSegmentReferences);
                return _readOnlyAirSegmentReferences;
            }
        }      

        /// <summary>
        /// FareNote objects, kept in a separate pair from the string keys in FareNoteReferences.
        /// </summary>
        public ReadOnlyCollection<FareNote> FareNotes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareNotes, ref _readOnlyFareNotes);
                return _readOnlyFareNotes;
            }
        }

        /// <summary>
        /// String keys for fare notes; like the other reference lists, the entries are plain
        /// strings that this class stores without resolving them to objects.
        /// </summary>
        public ReadOnlyCollection<string> FareNoteReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareNoteReferences, ref _readOnlyFareNoteReferences);
                return _readOnlyFareNoteReferences;
            }
        }

        /// <summary>
        /// Host tokens added through AddHostToken; exposed read-only in the same way as every other
        /// list in this class.
        /// </summary>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>
        /// Nullable, so it starts as null and a null value stays distinct from false; only code in
        /// the same assembly can assign it.
        /// </summary>
        public bool? IsCompleteItinerary
        {
            get;
            internal set;
        }

        /// <summary>
        /// Set in the constructor from ValidateKey's result; the internal setter lets code in the
        /// same assembly replace it later.
        /// </summary>
        public string Key
        {
            get;
            internal set;
        }

        /// <summary>
        /// A single object rather than a list, so it has no Add method and no count check; it stays
        /// null until same-assembly code sets it.
        /// </summary>
        public PriceInfo PriceInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Like PriceInfo, a single object with an internal setter and no validation on assignment.
        /// </summary>
        public OptionalServiceInfo OptionalServiceInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Result messages are validated with the labels "Air Pricing Solution" and "Result
        /// Message", unlike the object lists, which pass string.Empty as the first label.
        /// </summary>
        public ReadOnlyCollection<ResultMessage> ResultMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResultMessages, ref _readOnlyResultMessages);
                return _readOnlyResultMessages;
            }
        }

        /// <summary>
        /// Internal setter only; null on a new object until same-assembly code assigns it.
        /// </summary>
        public SpecialServiceRequestInfo SpecialServiceRequestInfo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Taxes added through AddTaxInfo; the class stores them as given and computes no totals
        /// from them.
        /// </summary>
        public ReadOnlyCollection<TaxInfo> TaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxInfos, ref _readOnlyTaxInfos);
                return _readOnlyTaxInfos;
            }
        }

        /// <summary>
        /// Fees added through AddFeeInfo, the last of the ten list pairs; Clone copies this pair as
        /// well.
        /// </summary>
        public ReadOnlyCollection<FeeInfo> FeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFeeInfos, ref _readOnlyFeeInfos);
                return _readOnlyFeeInfos;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Private write-side twin of AirItineraryReferences: it makes the same helper call on the
        /// same pair but returns the mutable list. The Add methods and Clone reach each list only
        /// through these Underlying properties, never through the raw fields.
        /// </summary>
        private List<string> UnderlyingAirItineraryReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirItineraryReferences, ref _readOnlyAirItineraryReferences);
                return _underlyingAirItineraryReferences;
            }
        }
        /// <summary>
        /// Same pattern for pricing infos; each Add method reads this property twice, once for
        /// validation and once to add, and each read repeats the helper call.
        /// </summary>
        private System.Collections.Generic.List<AirPricingInfo> UnderlyingAirPricingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingInfos, ref _readOnlyAirPricingInfos);
                return _underlyingAirPricingInfos;
            }
        }
        /// <summary>
        /// Mutable segment list used by both AddAirSegment overloads and by Clone.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }
        
        /// <summary>
        /// Mutable list behind AirSegmentReferences, written only by the two AddAirSegmentReference
        /// overloads.
        /// </summary>
        private List<string> UnderlyingAirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences);
                return _underlyingAirSegmentReferences;
            }
        }

        /// <summary>
        /// Mutable list behind FareNotes, written only by the two AddFareNote overloads.
        /// </summary>
        private List<FareNote> UnderlyingFareNotes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareNotes, ref _readOnlyFareNotes);
                return _underlyingFareNotes;
            }
        }

        /// <summary>
        /// Mutable list behind FareNoteReferences, written only by the two AddFareNoteReference
        /// overloads.
        /// </summary>
        private List<string> UnderlyingFareNoteReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareNoteReferences, ref _readOnlyFareNoteReferences);
                return _underlyingFareNoteReferences;
            }
        }

        /// <summary>
        /// Mutable list behind HostTokens, written only by the two AddHostToken overloads.
        /// </summary>
        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }
        }

        /// <summary>
        /// Mutable list behind ResultMessages, written only by the two AddResultMessage overloads.
        /// </summary>
        private List<ResultMessage> UnderlyingResultMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResultMessages, ref _readOnlyResultMessages);
                return _underlyingResultMessages;
            }
        }

        /// <summary>
        /// Mutable list behind TaxInfos, written only by the two AddTaxInfo overloads.
        /// </summary>
        private List<TaxInfo> UnderlyingTaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTaxInfos, ref _readOnlyTaxInfos);
                return _underlyingTaxInfos;
            }
        }

        /// <summary>
        /// Mutable list behind FeeInfos, written only by the two AddFeeInfo overloads.
        /// </summary>
        private List<FeeInfo> UnderlyingFeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFeeInfos, ref _readOnlyFeeInfos);
                return _underlyingFeeInfos;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Appends one itinerary reference in three steps: argument check, validation with a count
        /// of 1, then the add. A validation failure is reported only through the return value, so
        /// callers must test the returned string to learn whether the reference was stored.
        /// </summary>
        public string AddAirItineraryReference(string airItineraryReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("airItineraryReference", airItineraryReference);

            // The arguments are the current list, two labels for the message, the number of items
            // about to be added (1 here) and 400; every Add method in this class passes that same
            // 400.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirItineraryReferences, "Air Itinerary", "Reference", 1, 400);
            // A null or empty message counts as success; any other text means the list is left as
            // it was.
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirItineraryReferences.Add(airItineraryReference);
            }

            // Null or empty after a successful add, otherwise the message from ValidationHelper
            // with nothing appended.
            return validationMessage;
        }

        /// <summary>
        /// Batch form: the whole collection is validated in one call using its Count, so it is all
        /// or nothing. For example, passing three references either appends all three in their
        /// enumeration order or appends none and returns the message.
        /// </summary>
        public string AddAirItineraryReference(ICollection<string> airItineraryReferences)
        {
            // Only the collection itself goes to Verify; the individual strings in it are not
            // checked the way the single-item overload checks its one string.
            Verify.ArgumentIsNotNull("airItineraryReferences", airItineraryReferences);

            // Count is read only after the Verify call on the collection.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirItineraryReferences, "Air Itinerary", "Reference", airItineraryReferences.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                // AddRange copies the items into the list, so later changes to the caller's
                // collection do not change this list.
                UnderlyingAirItineraryReferences.AddRange(airItineraryReferences);
            }

            return validationMessage;
        }

        /// <summary>
        /// Same check-validate-append sequence for one pricing info; string.Empty is passed as the
        /// first label where the reference methods pass a name such as "Air Itinerary".
        /// </summary>
        public string AddAirPricingInfo(AirPricingInfo airPricingInfo)
        {
            Verify.ArgumentIsNotNull("airPricingInfo", airPricingInfo);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingInfos, string.Empty, "AirPricingInfo", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirPricingInfos.Add(airPricingInfo);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch form for pricing infos; the count passed is airPricingInfos.Count, so an empty
        /// collection passes 0, and if validation then succeeds AddRange adds nothing.
        /// </summary>
        public string AddAirPricingInfo(ICollection<AirPricingInfo> airPricingInfos)
        {
            Verify.ArgumentIsNotNull("airPricingInfos", airPricingInfos);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingInfos, string.Empty, "AirPricingInfo", airPricingInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirPricingInfos.AddRange(airPricingInfos);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single segment: validated with a count of 1 against the current segment list and
        /// appended only on a null or empty message.
        /// </summary>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirSegments.Add(airSegment);
            }

            return validationMessage;
        }

        /// <summary>
        /// Adds the air segments.
        /// </summary>
        /// <param name="airSegments">The air segments.</param>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // Same all-or-nothing rule: the segments are appended only if validation with the
            // combined count succeeds; otherwise none of them are added.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", airSegments.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirSegments.AddRange(airSegments);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single segment reference; unlike AddAirSegment, the argument goes to
        /// ArgumentIsNotNullOrEmpty, since it is a string key.
        /// </summary>
        public string AddAirSegmentReference(string airSegmentReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegmentReferences, "Air Segment", "Reference", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirSegmentReferences.Add(airSegmentReference);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of segment references, validated once with their Count and appended together or
        /// not at all.
        /// </summary>
        public string AddAirSegmentReference(ICollection<string> airSegmentReferences)
        {
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegmentReferences, "Air Segment", "Reference", airSegmentReferences.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirSegmentReferences.AddRange(airSegmentReferences);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single fare note; the validation label is "FareNote" with an empty first label.
        /// </summary>
        public string AddFareNote(FareNote fareNote)
        {
            Verify.ArgumentIsNotNull("fareNote", fareNote);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareNotes, string.Empty, "FareNote", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFareNotes.Add(fareNote);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of fare notes, validated once with fareNotes.Count and appended together or not at
        /// all.
        /// </summary>
        public string AddFareNote(ICollection<FareNote> fareNotes)
        {
            Verify.ArgumentIsNotNull("fareNotes", fareNotes);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareNotes, string.Empty, "FareNote", fareNotes.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFareNotes.AddRange(fareNotes);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single fare note reference, labelled "Fare Note" / "Reference" for the validation
        /// message.
        /// </summary>
        public string AddFareNoteReference(string fareNoteReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("fareNoteReference", fareNoteReference);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareNoteReferences, "Fare Note", "Reference", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFareNoteReferences.Add(fareNoteReference);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of fare note references; individual strings are passed to AddRange without a
        /// per-item Verify call.
        /// </summary>
        public string AddFareNoteReference(ICollection<string> fareNoteReferences)
        {
            Verify.ArgumentIsNotNull("fareNoteReferences", fareNoteReferences);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFareNoteReferences, "Fare Note", "Reference", fareNoteReferences.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFareNoteReferences.AddRange(fareNoteReferences);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single host token, appended after the same count check with a count of 1.
        /// </summary>
        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingHostTokens.Add(hostToken);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of host tokens, appended with AddRange only when validation of hostTokens.Count
        /// succeeds.
        /// </summary>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingHostTokens.AddRange(hostTokens);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single result message; this is one of the methods that passes a non-empty first label,
        /// "Air Pricing Solution".
        /// </summary>
        public string AddResultMessage(ResultMessage resultMessage)
        {
            Verify.ArgumentIsNotNull("resultMessage", resultMessage);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingResultMessages, "Air Pricing Solution", "Result Message", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingResultMessages.Add(resultMessage);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of result messages, all appended or none, depending on the single validation call.
        /// </summary>
        public string AddResultMessage(ICollection<ResultMessage> resultMessages)
        {
            Verify.ArgumentIsNotNull("resultMessages", resultMessages);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingResultMessages, "Air Pricing Solution", "Result Message", resultMessages.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingResultMessages.AddRange(resultMessages);
            }

            return validationMessage;
        }

        /// <summary>
        /// Single tax entry, appended after the count check with a count of 1.
        /// </summary>
        public string AddTaxInfo(TaxInfo taxInfo)
        {
            Verify.ArgumentIsNotNull("taxInfo", taxInfo);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTaxInfos, string.Empty, "TaxInfo", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTaxInfos.Add(taxInfo);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of tax entries, validated once with taxInfos.Count and appended together or not at
        /// all.
        /// </summary>
        public string AddTaxInfo(ICollection<TaxInfo> taxInfos)
        {
            Verify.ArgumentIsNotNull("taxInfos", taxInfos);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTaxInfos, string.Empty, "TaxInfo", taxInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTaxInfos.AddRange(taxInfos);
            }

            return validationMessage;
        }

        /// <summary>
        /// MemberwiseClone copies fields only, so each underlying list is then copied into a new
        /// list with its own read-only view. An item added through either object does not appear
        /// in the other, but the items themselves, and PriceInfo, OptionalServiceInfo and
        /// SpecialServiceRequestInfo, still point to the same objects.
        /// </summary>
        public object Clone()
        {
            AirPricingSolution returnCloneAirPricingSolution = (AirPricingSolution)this.MemberwiseClone();
            // Reading through UnderlyingAirItineraryReferences rather than the field makes the
            // helper run on this instance first, and new List<T>(source) throws
            // ArgumentNullException on a null source. Each following line does the same for one
            // more pair, so all ten pairs are replaced in the clone.
            CopyList(UnderlyingAirItineraryReferences, out returnCloneAirPricingSolution._underlyingAirItineraryReferences, out returnCloneAirPricingSolution._readOnlyAirItineraryReferences);
            CopyList(UnderlyingAirPricingInfos, out returnCloneAirPricingSolution._underlyingAirPricingInfos, out returnCloneAirPricingSolution._readOnlyAirPricingInfos);
            CopyList(UnderlyingAirSegments, out returnCloneAirPricingSolution._underlyingAirSegments, out returnCloneAirPricingSolution._readOnlyAirSegments);
            CopyList(UnderlyingAirSegmentReferences, out returnCloneAirPricingSolution._underlyingAirSegmentReferences, out returnCloneAirPricingSolution._readOnlyAirSegmentReferences);
            CopyList(UnderlyingFareNotes, out returnCloneAirPricingSolution._underlyingFareNotes, out returnCloneAirPricingSolution._readOnlyFareNotes);
            CopyList(UnderlyingFareNoteReferences, out returnCloneAirPricingSolution._underlyingFareNoteReferences, out returnCloneAirPricingSolution._readOnlyFareNoteReferences);
            CopyList(UnderlyingHostTokens, out returnCloneAirPricingSolution._underlyingHostTokens, out returnCloneAirPricingSolution._readOnlyHostTokens);
            CopyList(UnderlyingResultMessages, out returnCloneAirPricingSolution._underlyingResultMessages, out returnCloneAirPricingSolution._readOnlyResultMessages);
            CopyList(UnderlyingTaxInfos, out returnCloneAirPricingSolution._underlyingTaxInfos, out returnCloneAirPricingSolution._readOnlyTaxInfos);
            CopyList(UnderlyingFeeInfos, out returnCloneAirPricingSolution._underlyingFeeInfos, out returnCloneAirPricingSolution._readOnlyFeeInfos);

            // The returned object keeps this instance's Key, IsCompleteItinerary and single-object
            // properties, because MemberwiseClone copied them and nothing here replaces them.
            return returnCloneAirPricingSolution;
        }

        /// <summary>
        /// Builds a new list holding the same items in the same order plus a view bound to that new
        /// list; both come back through out parameters so they can be written straight into the
        /// clone's fields.
        /// </summary>
        private static void CopyList<T>(List<T> source, out List<T> list, out ReadOnlyCollection<T> view)
        {
            // The List constructor copies the elements, so adding to either list afterwards does
            // not change the other.
            list = new List<T>(source);
            // The view field copied by MemberwiseClone still wraps the original object's list, so
            // a view made from the new list is needed for the clone's view and list to match.
            view = list.AsReadOnly();
        }


        /// <summary>
        /// Single fee, following the same check-validate-append sequence as the other Add methods.
        /// </summary>
        public string AddFeeInfo(FeeInfo feeInfo)
        {
            Verify.ArgumentIsNotNull("FeeInfo", feeInfo);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFeeInfos, string.Empty, "feeInfo", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFeeInfos.Add(feeInfo);
            }

            return validationMessage;
        }

        /// <summary>
        /// Batch of fees, validated once with feeInfos.Count and appended together or not at all.
        /// </summary>
        public string AddFeeInfo(ICollection<FeeInfo> feeInfos)
        {
            Verify.ArgumentIsNotNull("feeInfos", feeInfos);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFeeInfos, string.Empty, "feeInfos", feeInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingFeeInfos.AddRange(feeInfos);
            }

            return validationMessage;
        }

        #endregion

        

        #region Member Variables

        /// <summary>
        /// Each collection is held as a pair of a view field and the list it exposes. None has an
        /// initializer, so both members of a pair are null on a new object until the helper is
        /// called for that pair.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyAirItineraryReferences;
        /// <summary>
        /// Only the Add methods in this class and Clone write to these list fields; outside code
        /// receives just the read-only views.
        /// </summary>
        private List<string> _underlyingAirItineraryReferences;
        private ReadOnlyCollection<AirPricingInfo> _readOnlyAirPricingInfos;
        private List<AirPricingInfo> _underlyingAirPricingInfos;
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;
        private ReadOnlyCollection<string> _readOnlyAirSegmentReferences;
        private List<string> _underlyingAirSegmentReferences;
        private ReadOnlyCollection<FareNote> _readOnlyFareNotes;
        private List<FareNote> _underlyingFareNotes;
        private ReadOnlyCollection<string> _readOnlyFareNoteReferences;
        private List<string> _underlyingFareNoteReferences;
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<ResultMessage> _readOnlyResultMessages;
        private List<ResultMessage> _underlyingResultMessages;
        private ReadOnlyCollection<TaxInfo> _readOnlyTaxInfos;
        private List<TaxInfo> _underlyingTaxInfos;
        private ReadOnlyCollection<FeeInfo> _readOnlyFeeInfos;
        private List<FeeInfo> _underlyingFeeInfos;

        #endregion

    }
}
