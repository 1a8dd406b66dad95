using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Merchandising;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// A Brand defines the products associated to price points for a particular portion (or all)  of a trip. 
    /// </summary>
    /// <remarks>
    /// For example, WorldPerks defines a number of brands specific to a route. Each brand provides a different combination of ancillary services including meals,  baggage, and other positive offers.
    /// </remarks>
    public class Brand
    {
        #region Private fields
        /// <summary>
        /// These caps are stricter than the shared itinerary limit and apply only to images and
        /// titles on this class.
        /// </summary>
        private const int _maximumImages = 5;
        private const int _maximumTitles = 2;
        /// <summary>
        /// Every list below follows the same pattern: a private list and a read-only view, created
        /// together on first access and changed only through this class.
        /// </summary>
        private ReadOnlyCollection<ApplicableSegment> _readOnlyApplicableSegments;
        private List<ApplicableSegment> _underlyingApplicableSegments;

        private ReadOnlyCollection<BrandOptionalService> _readOnlyOptionalServices;
        private List<BrandOptionalService> _underlyingOptionalServices;

        private ReadOnlyCollection<Image> _readOnlyImages;
        private List<Image> _underlyingImages;

        private ReadOnlyCollection<string> _readOnlyRuleMessages;
        private List<string> _underlyingRuleMessages;

        private ReadOnlyCollection<NameValueInfo> _readOnlyTextMessages;
        private List<NameValueInfo> _underlyingTextMessages;

        private ReadOnlyCollection<NameValueInfo> _readOnlyTitles;
        private List<NameValueInfo> _underlyingTitles;
        #endregion
        #region Private properties

        /// <summary>
        /// Going through this getter ensures the list exists before any count or add, so an Add
        /// method never meets a null list.
        /// </summary>
        private List<ApplicableSegment> UnderlyingApplicableSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApplicableSegments,
                                                                           ref _readOnlyApplicableSegments);
                return _underlyingApplicableSegments;
            }
        }

        private List<BrandOptionalService> UnderlyingOptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices,
                                                                           ref _readOnlyOptionalServices);
                return _underlyingOptionalServices;
            }
        }

        private List<Image> UnderlyingImages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingImages, ref _readOnlyImages);
                return _underlyingImages;
            }
        }

        private List<string> UnderlyingRuleMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRuleMessages,
                                                                           ref _readOnlyRuleMessages);
                return _underlyingRuleMessages;
            }
        }

        private List<NameValueInfo> UnderlyingTextMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages,
                                                                           ref _readOnlyTextMessages);
                return _underlyingTextMessages;
            }
        }

        private List<NameValueInfo> UnderlyingTitles
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTitles, ref _readOnlyTitles);
                return _underlyingTitles;
            }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Brand"/>.
        /// </summary>
        /// <param name="carrierCode">The carrier code.</param>
        /// <param name="id">The id.</param>
        /// <param name="key">The key.</param>
        /// <param name="name">The name.</param>
		/// <remarks>
		/// <para>Format: <see cref="BrandDisplayFormat.NameValueElement"/></para>
		/// <para>Page Number: PSS Reference Manual Page 293</para>
		/// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
        /// <para><strong>Carrier</strong></para>
        /// <list type="bullet">
        /// <item>Default: LCC</item>
        /// </list>
        /// <para><strong>Key</strong></para>
		/// <list type="bullet">
		///     <item>Minimum Values: 1</item>
		/// </list> 
        /// <para><strong>Name</strong></para>
		/// <list type="bullet">
		///     <item>Example: Go Red</item>
		///     <item>Minimum Values: 1</item>
		///     <item>Format: <see cref="CommonFormats.CorporateCode"/></item>
		/// </list>
		/// </remarks>
        public Brand(string carrierCode, string id, string key, string name)
            : this(carrierCode, id, key, name, (bool?) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Brand"/>.
        /// </summary>
        /// <param name="carrierCode">The carrier code.</param>
        /// <param name="id">The id.</param>
        /// <param name="key">The key.</param>
        /// <param name="name">The name.</param>
        /// <param name="moreDetailsAreAvailable">if set to <c>true</c> [more details are available].</param>
		/// <remarks>
		/// <para>Format: <see cref="BrandDisplayFormat.NameValueElement"/></para>
		/// <para>Page Number: PSS Reference Manual Page 293</para>
		/// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
        /// <para><strong>Carrier</strong></para>
        /// <list type="bullet">
        /// <item>Default: LCC</item>
        /// </list>
        /// <para><strong>Key</strong></para>
		/// <list type="bullet">
		///     <item>Minimum Values: 1</item>
		/// </list> 
        /// <para><strong>Name</strong></para>
		/// <list type="bullet">
		///     <item>Example: Go Red</item>
		///     <item>Minimum Values: 1</item>
		///     <item>Format: <see cref="CommonFormats.CorporateCode"/></item>
		/// </list>
		/// </remarks>
        public Brand(string carrierCode, string id, string key, string name, bool? moreDetailsAreAvailable)
        {
            // Setup is shared with the sequence constructor; here the sequence stays null and only
            // the details flag is passed.
            CreateNewBrand(carrierCode, id, key, name, moreDetailsAreAvailable, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Brand"/> class.
        /// </summary>
        /// <param name="carrierCode">The carrier code.</param>
        /// <param name="id">The id.</param>
        /// <param name="key">The key.</param>
        /// <param name="name">The name.</param>
        /// <param name="sequence">The sequence.</param>
        /// <remarks>
        /// <para>Format: <see cref="BrandDisplayFormat.NameElement"/></para>
        /// <para>Page Number: PSS Reference Manual Page 293</para>
        /// <para>Parameter Category: <see cref="ParameterCategory.Required"/></para>
        /// <para><strong>Carrier</strong></para>
        /// <list type="bullet">
        /// <item>Default: LCC</item>
        /// </list>
        /// <para><strong>Key</strong></para>
        /// <list type="bullet">
        ///     <item>Minimum Values: 1</item>
        /// </list> 
        /// <para><strong>Name</strong></para>
        /// <list type="bullet">
        ///     <item>Example: Go Red</item>
        ///     <item>Minimum Values: 1</item>
        ///     <item>Format: <see cref="CommonFormats.CorporateCode"/></item>
        /// </list>
        /// </remarks>
        public Brand(string carrierCode, string id, string key, string name, long sequence)
        {
            // This overload always leaves MoreDetailsAreAvailable null; the flag and the sequence
            // can only be set one at a time, by separate constructors.
            CreateNewBrand(carrierCode, id, key, name, null, sequence);
        }

        /// <summary>
        /// Gets a value indicating the unique id assigned to each Brand.
        /// </summary>
        /// <value>The id.</value>
        /// <remarks>
        /// <para><strong>Minimum Values:</strong></para>
        /// <list type="bullet">
        ///     <item>1 (CommonLimits.MinimumFieldRepresentation)</item>
        /// </list>
        /// </remarks>
        public string Id { get; private set; }

        /// <summary>
        /// Gets a value indicating the content provider, or brand categorization, that is used to comparisonally evaluate multiple Brands.
        /// </summary>
        /// <value>The carrier code.</value>
        /// <remarks>
        /// <para><strong>Minimum Values:</strong></para>
        /// <list type="bullet">
        ///     <item>2 (CommonLimits.Brand_MinimumCarrierRepresentation)</item>
        /// </list>
        /// <para><strong>Default Value</strong></para>
        /// <list type="bullet">
        ///     <item>LCC</item>
        /// </list>
        /// <para>Format: <see cref="CommonFormats.CarrierRepresentation"/></para>
        /// </remarks>
        public string CarrierCode { get; private set; }

        /// <summary>
        /// Gets a value indicating the reference (element id) of the itinerary that the general information about a brand is about
        /// </summary>
        /// <value>The itinerary reference.</value>
        /// <remarks>
        /// <para><strong>Minimum Values:</strong></para>
        /// <list type="bullet">
        ///     <item>1 (CommonLimits.MinimumFieldRepresentation)</item>
        /// </list>
        /// </remarks>
        public string ItineraryReference { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether more details are available on a given brand.
        /// </summary>
        /// <value><c>true</c> if [more details are available]; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <para>Not Present Meaning: No details are available on the brand, the availability of more details as defined the rule</para>
		/// </remarks>
        public bool? MoreDetailsAreAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating the unique identifier for the information about a given Brand taken from the TFD file used in the brand fare display.
        /// </summary>
        /// <value>The key.</value>
        /// <remarks>
        /// <para><strong>Minimum Values:</strong></para>
        /// <list type="bullet">
        ///     <item>1 (CommonLimits.MinimumFieldRepresentation)</item>
        /// </list>
        /// </remarks>
        public string Key { get; private set; }

        /// <summary>
        /// Gets a value indicating the name of the brand.
        /// </summary>
        /// <value>The name.</value>
        /// <remarks>
        /// <para><strong>Minimum Values:</strong></para>
		/// <list type="bullet">
		///     <item>1 (CommonLimits.MinimumFieldRepresentation)</item>
		/// </list>
        /// <para><strong>Example</strong></para>
        /// <list type="bullet">
		///     <item>Go Red</item>
        /// </list>
        /// <para>Format: <see cref="CommonFormats.CorporateCode"/></para>
        /// </remarks>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating a ranking by brand to indicate the best or preferred brand to display to a customer.
        /// </summary>
        /// <value>The sequence number.</value>
		/// <remarks>
		/// <para><strong>Minimum Values:</strong></para>
		/// <list type="bullet">
		///     <item>1 (CommonLimits.MinimumFieldRepresentation)</item>
		/// </list>
		/// </remarks>
        public long? SequencyNumber { get; private set; }

        /// <summary>
        /// Gets the applicable segments.
        /// </summary>
        /// <value>The applicable segments.</value>
        public ReadOnlyCollection<ApplicableSegment> ApplicableSegments
        {
            // Returns an empty collection rather than null before any segment is added.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApplicableSegments,
                                                                           ref _readOnlyApplicableSegments);
                return _readOnlyApplicableSegments;
            }
        }

        /// <summary>
        /// Gets the images.
        /// </summary>
        /// <value>The images.</value>
        public ReadOnlyCollection<Image> Images
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingImages, ref _readOnlyImages);
                return _readOnlyImages;
            }
        }

        /// <summary>
        /// Gets the optional services.
        /// </summary>
        /// <value>The optional services.</value>
        public ReadOnlyCollection<BrandOptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices,
                                                                           ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }

        /// <summary>
        /// Gets the rule messages.
        /// </summary>
        /// <value>The rule messages.</value>
        public ReadOnlyCollection<string> RuleMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRuleMessages,
                                                                           ref _readOnlyRuleMessages);
                return _readOnlyRuleMessages;
            }
        }

        /// <summary>
        /// Gets the text messages.
        /// </summary>
        /// <value>The text messages.</value>
        public ReadOnlyCollection<NameValueInfo> TextMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages,
                                                                           ref _readOnlyTextMessages);
                return _readOnlyTextMessages;
            }
        }

        /// <summary>
        /// Gets the titles.
        /// </summary>
        /// <value>The titles.</value>
        public ReadOnlyCollection<NameValueInfo> Titles
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTitles, ref _readOnlyTitles);
                return _readOnlyTitles;
            }
        }

        /// <summary>
        /// Adds the applicable segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        public string AddApplicableSegment(ApplicableSegment segment)
        {
            // Unlike the baggage classes, the brand Add methods do not check their argument for
            // null, so a null segment passes the limit check and is stored.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicableSegments, "Applicable",
                                                                         "Segment", 1, CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingApplicableSegments.Add(segment);

            return result;
        }

        /// <summary>
        /// Adds the applicable segment.
        /// </summary>
        /// <param name="segments">The segments.</param>
        public string AddApplicableSegment(ICollection<ApplicableSegment> segments)
        {
            // A null collection throws when Count is read, before any check; otherwise the whole
            // batch is checked against the itinerary limit as one unit.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicableSegments, "Applicable",
                                                                         "Segment", segments.Count,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingApplicableSegments.AddRange(segments);

            return result;
        }

        /// <summary>
        /// Adds the image.
        /// </summary>
        /// <param name="image">The image.</param>
        public string AddImage(Image image)
        {
            // Images are capped at _maximumImages, so with 5 held any further image is refused and
            // the message is returned instead.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingImages, "Brand", "Image", 1,
                                                                         _maximumImages);
            if (string.IsNullOrEmpty(result))
                UnderlyingImages.Add(image);

            return result;
        }

        /// <summary>
        /// Adds the images.
        /// </summary>
        /// <param name="images">The images.</param>
        public string AddImage(ICollection<Image> images)
        {
            // With 3 images held, a batch of 3 is refused in full because 6 exceeds the cap of 5;
            // none of the batch is kept.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingImages, "Brand", "Image",
                                                                         images.Count, _maximumImages);
            if (string.IsNullOrEmpty(result))
                UnderlyingImages.AddRange(images);

            return result;
        }

        /// <summary>
        /// Adds the optional service.
        /// </summary>
        /// <param name="optionalService">The optional service.</param>
        public string AddOptionalService(BrandOptionalService optionalService)
        {
            // The label "Brand" with "Optional Service" only shapes the message; the cap is the
            // shared itinerary limit.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingOptionalServices, "Brand",
                                                                         "Optional Service", 1, CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingOptionalServices.Add(optionalService);

            return result;
        }

        /// <summary>
        /// Adds the optional service.
        /// </summary>
        /// <param name="optionalServices">The optional services.</param>
        public string AddOptionalService(ICollection<BrandOptionalService> optionalServices)
        {
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingOptionalServices, "Brand",
                                                                         "Optional Service", optionalServices.Count,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingOptionalServices.AddRange(optionalServices);

            return result;
        }

        /// <summary>
        /// Addes the rule message.
        /// </summary>
        /// <param name="ruleMessage">The rule message.</param>
        public string AddRuleMessage(string ruleMessage)
        {
            // Rule messages are plain strings, and neither null nor empty messages are filtered
            // out before they are stored.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingRuleMessages, string.Empty,
                                                                         "RuleMessage", 1, CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingRuleMessages.Add(ruleMessage);

            return result;
        }

        /// <summary>
        /// Addes the rule message.
        /// </summary>
        /// <param name="ruleMessages">The rule messages.</param>
        public string AddRuleMessage(ICollection<string> ruleMessages)
        {
            // The batch is added only when the whole count fits under the limit.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingRuleMessages, string.Empty,
                                                                         "RuleMessage", ruleMessages.Count,
                                                                         CommonLimits.MaximumItinerary);
            if (string.IsNullOrEmpty(result))
                UnderlyingRuleMessages.AddRange(ruleMessages);

            return result;
        }

        /// <summary>
        /// Adds the text.
        /// </summary>
        /// <param name="textMessages">The text messages.</param>
        public void AddText(ICollection<NameValueInfo> textMessages)
        {
            // Text messages have no cap and return no message; a null collection is skipped
            // silently rather than refused.
            if (textMessages != null)
                UnderlyingTextMessages.AddRange(textMessages);
        }

        /// <summary>
        /// Adds the title.
        /// </summary>
        /// <param name="title">The title.</param>
        public string AddTitle(NameValueInfo title)
        {
            // Titles are capped at _maximumTitles, so a third title is refused and reported
            // through the returned string.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingTitles, string.Empty, "Title", 1,
                                                                         _maximumTitles);
            if (string.IsNullOrEmpty(result))
                UnderlyingTitles.Add(title);

            return result;
        }

        /// <summary>
        /// Adds the title.
        /// </summary>
        /// <param name="titles">The titles.</param>
        public string AddTitle(ICollection<NameValueInfo> titles)
        {
            // With 1 title held, a batch of 2 fails as a whole because 3 exceeds the cap of 2.
            string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingTitles, string.Empty, "Title",
                                                                         titles.Count, _maximumTitles);
            if (string.IsNullOrEmpty(result))
                UnderlyingTitles.AddRange(titles);

            return result;
        }

        /// <summary>
        /// Creates the new brand.
        /// </summary>
        /// <param name="carrierCode">The carrier code.</param>
        /// <param name="id">The id.</param>
        /// <param name="key">The key.</param>
        /// <param name="name">The name.</param>
        /// <param name="moreDetailsAreAvailable">Whether more details are available.</param>
        /// <param name="sequence">The sequence.</param>
        /// <returns></returns>
        private void CreateNewBrand(string carrierCode, string id, string key, string name, bool? moreDetailsAreAvailable,
                                    long? sequence)
        {
            // Carrier code, id and name must be non-empty; the key is not checked here but is
            // handed to the key validator below.
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);
            Verify.ArgumentIsNotNullOrEmpty("id", id);
            Verify.ArgumentIsNotNullOrEmpty("name", name);

            // The key is validated and assigned before the carrier check, so if that check throws
            // the key is set but the object is never returned.
            Key = KeyGenerationHelper.ValidateKey(key);

            // A non-empty message from the carrier check is turned into an exception, because a
            // constructor cannot return a validation message the way the Add methods do.
            string carrierResult = ValidationHelper.ValidateCarrierCode(carrierCode);
            if (!string.IsNullOrEmpty(carrierResult))
                throw new ArgumentException(carrierResult);

            // The remaining values are assigned only after every check has passed.
            CarrierCode = carrierCode;
            Id = id;
            Name = name;
            MoreDetailsAreAvailable = moreDetailsAreAvailable;
            SequencyNumber = sequence;
        }
    }
}
