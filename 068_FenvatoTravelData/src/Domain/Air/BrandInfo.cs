using System.Collections.Generic;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Merchandising;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// BrandInfo contains the details associated with the Brand.
    /// </summary>
    public class BrandInfo
    {
        #region Fields

        // Maximum values.
        private const int _maximumTitles = 2;
        /// <summary>
        /// Limit on text entries. It is used by both AddTextInfo overloads, while AddImage uses a
        /// literal 5 and the included-services methods use a literal 400.
        /// </summary>
        private const int _maximumTextInfos = 5;

        // Images.
        private List<Image> _underlyingImages;
        /// <summary>
        /// Read-only view of the image list. It is handed out by Images so callers can read but not
        /// add, and all additions go through AddImage.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<Image> _readOnlyImages;

        // Title infos.
        private List<NameValueInfo> _underlyingTitleInfos;
        private System.Collections.ObjectModel.ReadOnlyCollection<NameValueInfo> _readOnlyTitleInfos;

        // Text categories.
        private List<NameValueInfo> _underlyingTextCategories;
        private System.Collections.ObjectModel.ReadOnlyCollection<NameValueInfo> _readOnlyTextCategories;

        // Included optional services.
        private List<BrandOptionalService> _underlyingIncludedOptionalServices;
        private System.Collections.ObjectModel.ReadOnlyCollection<BrandOptionalService> _readOnlyIncludedOptionalServices;

        #endregion

        #region Private Properties

        /// <summary>
        /// Every Add method reaches the list through this getter, so the list and its read-only
        /// view are set up by the same initializer before the first add.
        /// </summary>
        private List<Image> UnderlyingImages
        {
            // Both fields are passed by reference together, so whichever getter runs first, public
            // or private, sets up the pair at once.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingImages, ref _readOnlyImages); return _underlyingImages; }
        }

        private List<NameValueInfo> UnderlyingTitleInfos
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTitleInfos, ref _readOnlyTitleInfos); return _underlyingTitleInfos; }
        }

        private List<NameValueInfo> UnderlyingTextCategories
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextCategories, ref _readOnlyTextCategories); return _underlyingTextCategories; }
        }

        private List<BrandOptionalService> UnderlyingIncludedOptionalServices
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingIncludedOptionalServices, ref _readOnlyIncludedOptionalServices); return _underlyingIncludedOptionalServices; }
        }

        #endregion

        /// <summary>
        /// Constructor for a new instance of the BrandInfo.
        /// </summary>
        public BrandInfo()
        {
        }

        #region Properties

        /// <summary>
        /// The Brand Details Available Boolean indicates that there is further Brand Details with "Specific" Brand Information related to the Air Segment Reference.
        /// Brand Details are not available with EN merchandising currently.
        /// This value can also be found in the EN or UR and indicates if the Brand Details Service is available.
        /// </summary>
        public bool? BrandDetailsAvailable { get; internal set; }

        /// <summary>
        /// The Brand Found Boolean that was found within the Brand Group for the Brand ID.  There is other non-existant data that is in the response that is not used by Fenvato application.
        /// </summary>
        public bool? BrandFound { get; internal set; }

        /// <summary>
        /// Brand Identifier that is associated with the Internal Brand ID within NNWAC2 Service. This value is the same as the Brand Identifier in the NNXVD service.
        /// </summary>
        public string BrandId { get; internal set; }

        /// <summary>
        /// The Brand Information allows for any number of images that can be displayed to the end client provided the Fare Family does not restrict the number of images that can be sent and displayed.
        /// For example, a consumer may restrict the number of images that the API and display must adhere to.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Image> Images
        {
            // This goes through the same initializer as UnderlyingImages, so reading Images before
            // any add still returns a collection rather than relying on the field having been set.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingImages, ref _readOnlyImages); return _readOnlyImages; }
        }

        /// <summary>
        /// Defines the Optional Service Information that is flagged as "Included" as being part of the overall fare. This defines the OptionalServiceKey that is used to link back to the "Optional Service Information" to gain more details on the service and to determine what has been included.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<BrandOptionalService> IncludedOptionalService
        {
            // The property is singular in name but returns every included optional service added
            // so far.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingIncludedOptionalServices, ref _readOnlyIncludedOptionalServices); return _readOnlyIncludedOptionalServices; }
        }

        /// <summary>
        /// Key within the service response that associates a brand to a flight segment.  For example, more than one brand 
        /// could be available per flight based on the NProvider response.  Each Brand Key is unique. 
        /// The Brand Id is used to gather the Brand Content from the UI Merchandising Service. This value 
        /// is found in Merchandising NNXVD service and NNWAC2 service and is defined as the
        /// "OriginDestination.AssociatedBrands" containing a specific entry per brand, "AssociatedBrand.BrandFeatureKey".   
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// The name of the Brand being displayed. This defines the title for the brand.  This is used for terms and conditions defined by the provider as well as terms and conditions defined by each client of the Brand.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// The textual description of the Brand, this will be used to describe the brand to the client.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<NameValueInfo> Text
        {
            // Text is backed by the text-category list that AddTextInfo fills, so its entries are
            // subject to the _maximumTextInfos limit.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextCategories, ref _readOnlyTextCategories); return _readOnlyTextCategories; }
        }

        /// <summary>
        /// The numerous "Titles" are provided for flexibility within the Brand Management design. For example, a Provider could come up with 3 titles for example that could be displayed within the section of the Brand Content to provide a catchy description of the Brand.
        /// This information is part of the UR Merchandising Service.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<NameValueInfo> Titles
        {
            // Titles is filled by AddTitleInfo. Single additions are checked against
            // _maximumTitles (2).
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTitleInfos, ref _readOnlyTitleInfos); return _readOnlyTitleInfos; }
        }

        /// <summary>
        /// This is the Upsell Brand Information for the Brand responses, which is available on the gateway.  This is an advanced feature of the Brand Management that is available to restricted clients.
        /// </summary>
        public UpsellBrand UpsellBrand
        {
            get; internal set;
        }

        /// <summary>
        /// Instead of simply having a blank Upsell Brand object this flag indicates whether an Upsell Brand was present in the response.
        /// This is an advanced feature of the Brand Management that is available to restricted clients.
        /// </summary>
        public bool? UpsellBrandFound { get; internal set; }

        /// <summary>
        /// Includes the Upsell Brand Information by associating a Brand Id to a specific Flight Segment (Air Segment Reference). So when the upsell is presented, there are two specific brands one for the original flight and one for the upsell flight.  The storage of the upgrade is the grey area that the Multi Brand Server must rectify before presentation to the Travel Agent.
        /// </summary>
        public string UpsellBrandId { get; internal set; }
        #endregion


        /// <summary>
        /// Indicates the Brand Tier. On HostToken transactions this value will
        /// be the same as the FareFamilyTier. Formally we do not expose this
        /// value to the public API.  We do expose FareFamilyTier. However, we
        /// have a need to expose a similarly named property for brands as we
        /// will eventually be migrating over to BrandInfos. As such, using
        /// BrandInfos for the HostToken transactions will expose the value
        /// using Brand nomenclature.
        /// </summary>
        public string BrandTier { get; internal set; }

        #region Public Methods

        /// <summary>
        /// This methods simply adds each image individually to the underlying list.
        /// </summary>
        /// <param name="image">Is the class the describes the individual image to be added.</param>
        public string AddImage(Image image)
        {
            // The helper is given the current list, the number being added (1) and the limit (5).
            // A non-empty message means the image is not added.
            string message = ValidationHelper.ValidateMaximumInCollection<Image>(UnderlyingImages, "Brand", "Image", 1, 5);
            // An empty or null message is the only signal to add. The method never throws for
            // exceeding the limit and instead returns the message to the caller.
            if (string.IsNullOrEmpty(message))
            {
                UnderlyingImages.Add(image);
            }
            // On success this is the empty or null message. Callers must inspect it, because a
            // refused image leaves the list unchanged.
            return message;
        }

        /// <summary>
        /// This methods simply adds the images to the underlying list.
        /// </summary>
        /// <param name="images">Is the collection of images to be added.</param>
        public string AddImage(ICollection<Image> images)
        {
            // The whole batch is checked at once against the limit, using images.Count. For
            // example, with 4 images held and 2 offered, the count 2 is checked against 5. This
            // needs images to be non-null, since Count is read before any other check.
            string message = ValidationHelper.ValidateMaximumInCollection<Image>(UnderlyingImages, "Brand", "Image", images.Count, 5);
            if (string.IsNullOrEmpty(message))
            {
                // Either all the offered images are added or none are. There is no partial add
                // when the limit would be exceeded.
                UnderlyingImages.AddRange(images);
            }
            return message;
        }

        /// <summary>
        /// This methods simply adds each title information individually to the underlying list.
        /// </summary>
        /// <param name="titleInfo">Is the class the describes the individual title info to be added.</param>
        public string AddTitleInfo(NameValueInfo titleInfo)
        {
            // Verify that the Title Info is not null.
            Verify.ArgumentIsNotNull("titleInfo", titleInfo);

            // Validate the maximum check for the Title Info.
            string message = ValidationHelper.ValidateMaximumInCollection<NameValueInfo>(UnderlyingTitleInfos, "Title Info", "NameValueInfo", 1, _maximumTitles);
            // The title is added only when validation returns no message, so the list size stays
            // bounded by _maximumTitles through this path.
            if (string.IsNullOrEmpty(message))
                UnderlyingTitleInfos.Add(titleInfo);

            // A non-empty message tells the caller the title was dropped.
            return message;
        }

        /// <summary>
        /// This methods simply adds each title information individually to the underlying list.
        /// </summary>
        /// <param name="titleInfos">Is the collection that describes the individual title infos to be added.</param>
        public void AddTitleInfo(ICollection<NameValueInfo> titleInfos)
        {
            // Verify that the Title Info is not null.
            Verify.ArgumentIsNotNull("titleInfos", titleInfos);

            // Add the range to the underlying collection.
            UnderlyingTitleInfos.AddRange(titleInfos);
        }

        /// <summary>
        /// This methods simply adds each text info individually to the underlying list.
        /// </summary>
        /// <param name="textInfo">Is the class the describes the individual text info to be added.</param>
        public string AddTextInfo(NameValueInfo textInfo)
        {
            // Verify that the Text Info is not null.
            Verify.ArgumentIsNotNull("textInfo", textInfo);

            // Validate the maximum check for the Text Info.
            string message = ValidationHelper.ValidateMaximumInCollection<NameValueInfo>(UnderlyingTextCategories, "Text Category Info", "NameValueInfo", 1, _maximumTextInfos);
            // The entry is appended only if validation produced no message.
            if (string.IsNullOrEmpty(message))
                UnderlyingTextCategories.Add(textInfo);

            // The returned message is the only indication of whether the text entry was stored.
            return message;
        }

        /// <summary>
        /// This methods simply adds each text info individually to the underlying list.
        /// </summary>
        /// <param name="textInfos">Is the collection that describes the individual text infos to be added.</param>
        public string AddTextInfo(ICollection<NameValueInfo> textInfos)
        {
            // Verify that the Text Infos are not null.
            Verify.ArgumentIsNotNull("textInfos", textInfos);

            // Validate the maximum check for the Text Info.
            string message = ValidationHelper.ValidateMaximumInCollection<NameValueInfo>(UnderlyingTextCategories, "Text Category Info", "NameValueInfo", textInfos.Count, _maximumTextInfos);
            // The batch is validated as a whole using textInfos.Count against _maximumTextInfos
            // (5). For example, 3 held plus 3 offered gives a count of 3 checked against 5. The
            // range is added entirely or not at all.
            if (string.IsNullOrEmpty(message))
                UnderlyingTextCategories.AddRange(textInfos);

            // An empty or null message means every entry in textInfos was appended, in the order
            // given.
            return message;
        }

        /// <summary>
        /// This methods simply adds each included optional service individually to the underlying list.
        /// </summary>
        /// <param name="includedOptionalService">Is the class the describes the individual included optional service to be added.</param>
        public string AddIncludedOptionalService(BrandOptionalService includedOptionalService)
        {
            // Verify that the Brand Optional Service is not null.
            Verify.ArgumentIsNotNull("includedOptionalService", includedOptionalService);

            // Validate the maximum check for the included optional services.
            string message = ValidationHelper.ValidateMaximumInCollection<BrandOptionalService>(UnderlyingIncludedOptionalServices, "Included", "BrandOptionalService", 1, 400);
            // A single service is checked against a limit of 400 and appended only when the
            // message is empty.
            if (string.IsNullOrEmpty(message))
                UnderlyingIncludedOptionalServices.Add(includedOptionalService);

            // Return the message.
            return message;
        }

        /// <summary>
        /// This methods simply adds the included optional services to the underlying list.
        /// </summary>
        /// <param name="includedOptionalServices">Is the collection of included optional services to be added.</param>
        public string AddIncludedOptionalService(ICollection<BrandOptionalService> includedOptionalServices)
        {
            // Verify that the Brand Optional Services are not null.
            Verify.ArgumentIsNotNull("includedOptionalServices", includedOptionalServices);

            // Add the range to the underlying list.
            UnderlyingIncludedOptionalServices.AddRange(includedOptionalServices);
            // This overload always returns an empty string, so callers see success for any
            // non-null collection.
            return string.Empty;
        }

        #endregion
    }
}
