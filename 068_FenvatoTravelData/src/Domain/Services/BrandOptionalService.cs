/*
 * Holds the description of an optional service: a commercial name, service group, type and
 * sub-code, optionally tied to a carrier code or to air segment references. It also holds capped
 * collections of images, price ranges, rule messages, text messages and titles. Outside code can
 * create instances only through the static factories, which pick one of three private constructors
 * after checking a carrier code or segment references. Each Add method asks ValidationHelper
 * whether the new count fits that collection's cap. It appends only when the returned message is
 * null or empty, and it hands that message back to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Merchandising;


namespace Fenvato.TravelData.Domain.Services
{
    public class BrandOptionalService
    {
        /// <summary>
        /// Cap on images passed to the collection validator by both AddImage overloads.
        /// </summary>
        private const int _maximumImageLocations = 3;
        /// <summary>
        /// Cap on price ranges used by both AddPriceRange overloads; the other collections use
        /// literal caps instead: 400 for air segment references and rule messages, 4 for text
        /// messages and titles.
        /// </summary>
        private const int _maximumPriceRanges = 5;
        /// <summary>
        /// Each collection has a pair of fields: the List that the Add methods append to and a
        /// ReadOnlyCollection that the public getters return. Both start as null and are passed by
        /// reference to CommonHelper on every access, before either is read.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyAirSegmentReferences = null;
        private List<string> _underlyingAirSegmentReferences = null;
        private ReadOnlyCollection<Image> _readOnlyImages = null;
        private List<Image> _underlyingImages = null;
        private ReadOnlyCollection<PriceRange> _readOnlyPriceRanges = null;
        private List<PriceRange> _underlyingPriceRanges = null;
        private ReadOnlyCollection<string> _readOnlyRuleMessages = null;
        private List<string> _underlyingRuleMessages = null;
        private ReadOnlyCollection<NameValueInfo> _readOnlyTextMessages = null;
        private List<NameValueInfo> _underlyingTextMessages = null;
        private ReadOnlyCollection<NameValueInfo> _readOnlyTitlesMessages = null;
        /// <summary>
        /// Titles use the same pair, but their public getter returns this List itself rather than
        /// the read-only field.
        /// </summary>
        private List<NameValueInfo> _underlyingTitleMessages = null;

        #region Private methods and properties

        /// <summary>
        /// Private accessors give the Add methods the writable List. The helper runs first, so the
        /// list gets the same setup as the public read-only view before the validator counts it or
        /// an item is appended.
        /// </summary>
        private List<string> UnderlyingAirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<string>(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences);
                return (_underlyingAirSegmentReferences);
            }
        }

        private List<Image> UnderlyingImages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Image>(ref _underlyingImages, ref _readOnlyImages);
                return (_underlyingImages);
            }
        }

        private List<PriceRange> UnderlyingPriceRanges
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PriceRange>(ref _underlyingPriceRanges, ref _readOnlyPriceRanges);
                return (_underlyingPriceRanges);
            }
        }

        private List<string> UnderlyingRuleMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<string>(ref _underlyingRuleMessages, ref _readOnlyRuleMessages);
                return (_underlyingRuleMessages);
            }
        }

        private List<NameValueInfo> UnderlyingTextMessages
        {
            get
            {  
                    CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<NameValueInfo>(ref _underlyingTextMessages, ref _readOnlyTextMessages);
                    return(_underlyingTextMessages);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Full constructor, reached from the carrier-code factory and from both air-segment
        /// factories, which pass null for carrierCode. commercialName and serviceGroup are checked
        /// before any property is assigned.
        /// </summary>
        private BrandOptionalService(string carrierCode, string commercialName, string key,
                                     ServiceGroup serviceGroup, string serviceSubCode, ServiceType serviceType,
                                     ICollection<string> airSegmentReferences)
        {
            Verify.ArgumentIsNotNullOrEmpty("commercialName", commercialName);
            Verify.ArgumentIsNotNull("serviceGroup", serviceGroup);

            CarrierCode = carrierCode;
            CommercialName = commercialName;
            Key = key;
            ServiceGroup = serviceGroup;
            ServiceType = serviceType;
            ServiceSubCode = serviceSubCode;

            // References go through AddAirSegmentReference so they are checked against the same
            // ceiling of 400 as later additions. Its returned message is not looked at, so the
            // object is built whether or not the references were accepted. A null or empty
            // collection skips the call entirely.
            if (airSegmentReferences != null && airSegmentReferences.Count > 0)
            {
                AddAirSegmentReference(airSegmentReferences);
            }
        }


        /// <summary>
        /// Same as the full constructor but without carrierCode, so CarrierCode stays null; the
        /// five-argument CreateAssociatedToCarrier uses it.
        /// </summary>
        private BrandOptionalService(string commercialName, string key,
                                     ServiceGroup serviceGroup, string serviceSubCode, ServiceType serviceType,
                                     ICollection<string> airSegmentReferences)
        {
            Verify.ArgumentIsNotNullOrEmpty("commercialName", commercialName);
            Verify.ArgumentIsNotNull("serviceGroup", serviceGroup);

            CommercialName = commercialName;
            Key = key;
            ServiceGroup = serviceGroup;
            ServiceType = serviceType;
            ServiceSubCode = serviceSubCode;

            if (airSegmentReferences != null && airSegmentReferences.Count > 0)
            {
                AddAirSegmentReference(airSegmentReferences);
            }
        }

        /// <summary>
        /// Minimal constructor: only the name and type are set. ServiceGroup, Key, ServiceSubCode
        /// and CarrierCode stay null, and no service group is checked.
        /// </summary>
        private BrandOptionalService(string commercialName, ServiceType serviceType)
        {
            Verify.ArgumentIsNotNullOrEmpty("commercialName", commercialName);

            CommercialName = commercialName;
            ServiceType = serviceType;
                   
        }
        #endregion
        #region Public Properties

        public string CarrierCode { get; private set; }

        public string CommercialName { get; private set; }

        /// <summary>
        /// ExternalServiceName, ModifierReference, ServiceChargable and DisplayOrder are not set by
        /// any constructor; only code in the same assembly can assign them after creation.
        /// </summary>
        public string ExternalServiceName { get; internal set; }

        public string Key { get; private set; }

        public string ModifierReference { get; internal set; }        

        public Nullable<ServiceChargeableType> ServiceChargable { get; internal set; }

        public ServiceGroup ServiceGroup { get; private set; }

        public ServiceType ServiceType { get; private set; }

        public string ServiceSubCode { get; private set; }

        #endregion

        #region Public getter-only properties

        /// <summary>
        /// Public getters return the read-only views, so callers cannot add through them. The
        /// helper call comes first because the fields start out null.
        /// </summary>
        public ReadOnlyCollection<string> AirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<string>(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences);
                return (_readOnlyAirSegmentReferences);
            }
        }

        public ReadOnlyCollection<Image> Images
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Image>(ref _underlyingImages, ref _readOnlyImages);
                return (_readOnlyImages);
            }
        }
    
        public ReadOnlyCollection<PriceRange> PriceRanges
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PriceRange>(ref _underlyingPriceRanges, ref _readOnlyPriceRanges);
                return (_readOnlyPriceRanges);
            }
        }

        public ReadOnlyCollection<string> RuleMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<string>(ref _underlyingRuleMessages, ref _readOnlyRuleMessages);
                return (_readOnlyRuleMessages);
            }
        }

        public ReadOnlyCollection<NameValueInfo> TextMessages
        {
            get
            {
                    CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<NameValueInfo>(ref _underlyingTextMessages, ref _readOnlyTextMessages);
                    return(_readOnlyTextMessages);
            }
        }

        /// <summary>
        /// Unlike the other collections, titles are exposed as the List itself. Code outside the
        /// class can add or remove entries directly, without the limit of 4 that AddTitleMessage
        /// checks.
        /// </summary>
        public List<NameValueInfo> TitlesMessages {
            get {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<NameValueInfo>(ref _underlyingTitleMessages, ref _readOnlyTitlesMessages);
                return (_underlyingTitleMessages);
            }         
        }

        /// <summary>
        /// Stays 0 until code in the same assembly assigns it.
        /// </summary>
        public int DisplayOrder { get; internal set; }

        #endregion

        #region Factory methods

        /// <summary>
        /// Builds a service tied to one air segment. The reference is checked, wrapped in a
        /// one-item collection and passed to the full constructor with a null carrier code. For
        /// example, the reference "S1" yields AirSegmentReferences holding just "S1", provided the
        /// validator accepts one addition to an empty list.
        /// </summary>
        public static BrandOptionalService CreateAssociatedToAirSegment(string commercialName, string key,
                                                                        ServiceGroup serviceGroup,
                                                                        string serviceSubCode, ServiceType serviceType,
                                                                        string airSegmentReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);

            Collection<string> airSegmentReferences = new Collection<string>();
            airSegmentReferences.Add(airSegmentReference);

            return(new BrandOptionalService(null, commercialName, key, serviceGroup, serviceSubCode, serviceType,
                                            airSegmentReferences));
        }

        /// <summary>
        /// Collection form: the collection must not be null, but an empty one is allowed. It
        /// produces a service with no segment references, because the constructor skips empty
        /// input.
        /// </summary>
        public static BrandOptionalService CreateAssociatedToAirSegment(string commercialName, string key,
                                                                        ServiceGroup serviceGroup,
                                                                        string serviceSubCode, ServiceType serviceType,
                                                                        ICollection<string> airSegmentReferences)
        {
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);

            return(new BrandOptionalService(null, commercialName, key, serviceGroup, serviceSubCode, serviceType,
                                            airSegmentReferences));
        }

        /// <summary>
        /// Carrier-bound factory: the code must be non-empty and must pass
        /// ValidationHelper.ValidateCarrierCode. Any non-empty message from that check is thrown as
        /// an ArgumentException carrying that message, and no instance is built.
        /// </summary>
        public static BrandOptionalService CreateAssociatedToCarrier(string carrierCode, string commercialName,
                                                                     string key, ServiceGroup serviceGroup,
                                                                     string serviceSubCode, ServiceType serviceType)
        {
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);

            string validationMessage = ValidationHelper.ValidateCarrierCode(carrierCode);

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }

            else
            {
                return(new BrandOptionalService(carrierCode, commercialName, key, serviceGroup, serviceSubCode,
                                                serviceType, null));
            }
        }

        /// <summary>
        /// Builds a service without a carrier code; no carrier validation runs and CarrierCode
        /// stays null.
        /// </summary>
        public static BrandOptionalService CreateAssociatedToCarrier(string commercialName, string key,
                                                                     ServiceGroup serviceGroup,
                                                                     string serviceSubCode, ServiceType serviceType)
        {
            return(new BrandOptionalService(commercialName, key, serviceGroup, serviceSubCode, serviceType, null));
        }
        /// <summary>
        /// Smallest factory, for callers that have only a name and a service type; the two-argument
        /// constructor shows what is left unset.
        /// </summary>
        public static BrandOptionalService CreateAssociatedToCarrier(string commercialName, ServiceType serviceType)
        {
            return (new BrandOptionalService(commercialName, serviceType));
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Appends one reference if the validator accepts adding 1 to the current list under a
        /// ceiling of 400. A null or empty return means success; any other value is the validator's
        /// message, and the list is left unchanged.
        /// </summary>
        public string AddAirSegmentReference(string airSegmentReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<string>
                (
                    UnderlyingAirSegmentReferences,
                    "Air Segment",
                    "Reference",
                    1,
                    400
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirSegmentReferences.Add(airSegmentReference);
            }

            return(validationMessage);
        }

        /// <summary>
        /// Batch form: the collection's whole Count is validated at once, so the batch is added
        /// completely or not at all. Entries inside it are not checked for null or empty, unlike in
        /// the single-item overload.
        /// </summary>
        public string AddAirSegmentReference(ICollection<string> airSegmentReferences)
        {
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<string>
                (
                    UnderlyingAirSegmentReferences,
                    "Air Segment",
                    "Reference",
                    airSegmentReferences.Count,
                    400
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirSegmentReferences.AddRange(airSegmentReferences);
            }

            return(validationMessage);
        }

        /// <summary>
        /// Same validate-then-append pattern, with the image cap of 3 and labels naming a brand
        /// image.
        /// </summary>
        public string AddImage(Image image)
        {
            Verify.ArgumentIsNotNull("image", image);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<Image>
                (
                    UnderlyingImages,
                    "Brand",
                    "Image",
                    1,
                    _maximumImageLocations
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingImages.Add(image);
            }

            return(validationMessage);
        }

        /// <summary>
        /// All images are added by AddRange only if the validator accepts images.Count more. For
        /// example, passing two images sends count 2 with maximum 3, and a rejection leaves Images
        /// as it was.
        /// </summary>
        public string AddImage(ICollection<Image> images)
        {
            Verify.ArgumentIsNotNull("images", images);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<Image>
                (
                    UnderlyingImages,
                    "Brand",
                    "Image",
                    images.Count,
                    _maximumImageLocations
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingImages.AddRange(images);
            }

            return (validationMessage);
        }

        /// <summary>
        /// Price ranges pass an empty first label and the cap of 5 from _maximumPriceRanges.
        /// </summary>
        public string AddPriceRange(PriceRange priceRange)
        {
            Verify.ArgumentIsNotNull("priceRange", priceRange);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<PriceRange>
                (
                    UnderlyingPriceRanges,
                    string.Empty,
                    "PriceRange",
                    1,
                    _maximumPriceRanges
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPriceRanges.Add(priceRange);
            }

            return(validationMessage);
        }

        /// <summary>
        /// Adds every range or none, depending on the validator's answer for priceRanges.Count.
        /// </summary>
        public string AddPriceRange(ICollection<PriceRange> priceRanges)
        {
            Verify.ArgumentIsNotNull("priceRanges", priceRanges);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<PriceRange>
                (
                    UnderlyingPriceRanges,
                    string.Empty,
                    "PriceRange",
                    priceRanges.Count,
                    _maximumPriceRanges
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPriceRanges.AddRange(priceRanges);
            }

            return(validationMessage);
        }

        /// <summary>
        /// Rule messages share the ceiling of 400 used for air segment references, and each message
        /// must be non-empty.
        /// </summary>
        public string AddRuleMessage(string ruleMessage)
        {
            Verify.ArgumentIsNotNullOrEmpty("ruleMessage", ruleMessage);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<string>
                (
                    UnderlyingRuleMessages,
                    "Rule Message",
                    "string",
                    1,
                    400
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingRuleMessages.Add(ruleMessage);
            }

            return(validationMessage);
        }

        /// <summary>
        /// Batch of rule messages; individual entries are not checked before AddRange.
        /// </summary>
        public string AddRuleMessage(ICollection<string> ruleMessages)
        {
            Verify.ArgumentIsNotNull("ruleMessages", ruleMessages);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<string>
                (
                    UnderlyingRuleMessages,
                    "Rule Message",
                    "string",
                    ruleMessages.Count,
                    400
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingRuleMessages.AddRange(ruleMessages);
            }

            return (validationMessage);
        }

        /// <summary>
        /// Text messages are NameValueInfo entries capped at 4 under the "Text with Category"
        /// label.
        /// </summary>
        public string AddTextMessage(NameValueInfo textMessage)
        {
            Verify.ArgumentIsNotNull("textMessage", textMessage);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<NameValueInfo>
                (
                    UnderlyingTextMessages,
                    "Text with Category",
                    "NameValueInfo",
                    1,
                    4
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTextMessages.Add(textMessage);
            }

            return(validationMessage);
        }

        /// <summary>
        /// Adds all text messages or none, based on the validator's answer for textMessages.Count
        /// against the cap of 4.
        /// </summary>
        public string AddTextMessage(ICollection<NameValueInfo> textMessages)
        {
            Verify.ArgumentIsNotNull("textMessages", textMessages);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection<NameValueInfo>
                (
                    UnderlyingTextMessages,
                    "Text with Category",
                    "NameValueInfo",
                    textMessages.Count,
                    4
                );

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTextMessages.AddRange(textMessages);
            }

            return(validationMessage);
        }
        /// <summary>
        /// Titles are validated and appended through the public TitlesMessages getter, which is the
        /// same List, with an empty first label and a cap of 4. titles must not be null, because
        /// its Count is read before anything else.
        /// </summary>
        public string AddTitleMessage(ICollection<NameValueInfo> titles) {
            
                string validationMessage = ValidationHelper.ValidateMaximumInCollection<NameValueInfo>
                   (
                       TitlesMessages,
                       string.Empty,
                       "Title",
                       titles.Count,
                       4
                   );

            if (string.IsNullOrEmpty(validationMessage)) {
                TitlesMessages.AddRange(titles);
            }

            return validationMessage;
        }

 
        #endregion
    }
}
