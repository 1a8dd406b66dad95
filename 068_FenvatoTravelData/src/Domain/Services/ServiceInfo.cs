namespace Fenvato.TravelData.Domain.Services
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Description and media associated with a given service.
    /// </summary>
    public class ServiceInfo
    {
        /// <summary>
        /// The maximum media items in the information collection.
        /// </summary>
        private const int _mediaItemMaximum = 2;

        /// <summary>
        /// Initialize a new instance of the ServiceInformation class with the 
        /// specified description.
        /// </summary>
        /// <param name="description">Description of a particular information.</param>
        public ServiceInfo(string description)
        {
            // This constructor adds the description directly without running the capped add. The
            // list starts empty, so one item is always within the limit.
            Verify.ArgumentIsNotNullOrEmpty("description", description);
            this.UnderlyingDescriptions.Add(description);
        }

        /// <summary>
        /// Initialize a new instance of the ServiceInformation class with 
        /// descriptions list.
        /// </summary>
        /// <param name="descriptions">Description of a particular information.</param>
        public ServiceInfo(ICollection<string> descriptions)
        {
            Verify.ArgumentIsNotNull("descriptions", descriptions);
            // This path goes through the capped add. More than 400 descriptions leaves the list
            // empty, and the message is not surfaced.
            AddDescription(descriptions);
        }

        /// <summary>
        /// Initialize a new instance of the ServiceInformation class with 
        /// descriptions and media item.
        /// </summary>
        /// <param name="description">Description of a particular information.</param>
        /// <param name="mediaItem">Media item of ServiceInformation.</param>
        public ServiceInfo(string description, MediaItem mediaItem)
        {
            Verify.ArgumentIsNotNullOrEmpty("description", description);
            Verify.ArgumentIsNotNull("mediaItem", mediaItem);
            // The description and the media item are added directly. Each list starts empty, so
            // one item is within its cap.
            this.UnderlyingDescriptions.Add(description);
            this.UnderlyingMediaItems.Add(mediaItem);
        }

        /// <summary>
        /// Initialize a new instance of the ServiceInformation class with 
        /// description list and media item.
        /// </summary>
        /// <param name="descriptions">Description of a particular information.</param>
        /// <param name="mediaItem">Media item of ServiceInformation.</param>
        public ServiceInfo(ICollection<string> descriptions, MediaItem mediaItem)
        {
            Verify.ArgumentIsNotNull("descriptions", descriptions);
            Verify.ArgumentIsNotNull("mediaItem", mediaItem);

            // Descriptions are capped at 400 here. The single media item is then added directly,
            // which fits the limit of 2.
            AddDescription(descriptions);
            this.UnderlyingMediaItems.Add(mediaItem);
        }

        /// <summary>
        /// Unmodifiable list of underlying descriptions in this object.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyDescriptions = null;

        /// <summary>
        /// Underlying list of description.
        /// </summary>
        private List<string> _underlyingDescriptions = null;

        /// <summary>
        /// Gets or sets a list of description.
        /// </summary>
        private List<string> UnderlyingDescriptions
        {
            get
            {
                // Descriptions use the lazy list-and-wrapper pairing.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingDescriptions, ref this._readOnlyDescriptions);
                return this._underlyingDescriptions;
            }
        }

        /// <summary>
        /// Gets a list of unmodifiable description.
        /// </summary>
        public ReadOnlyCollection<string> Descriptions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingDescriptions, ref this._readOnlyDescriptions);
                return this._readOnlyDescriptions;
            }
        }

        /// <summary>
        /// Add description to list of descriptions.
        /// </summary>
        /// <param name="description">Description of a particular information.</param>
        public string AddDescription(string description)
        {
            Verify.ArgumentIsNotNullOrEmpty("description", description);
            // Descriptions are capped at 400. For example, 400 stored descriptions reject one
            // more.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingDescriptions, string.Empty, "Description", 1, 400);

            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingDescriptions.Add(description);
            }

            return validationMessageResult;
        }

        /// <summary>
        /// Add descriptions to list of descriptions.
        /// </summary>
        /// <param name="descriptions">List of description.</param>
        public string AddDescription(ICollection<string> descriptions)
        {
            Verify.ArgumentIsNotNull("descriptions", descriptions);
            // The description batch is accepted or rejected as a whole.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingDescriptions, string.Empty, "Description", descriptions.Count, 400);

            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingDescriptions.AddRange(descriptions);
            }
            return validationMessageResult;
        }

        /// <summary>
        /// Unmodifiable list of underlying media items in this object.
        /// </summary>
        private ReadOnlyCollection<MediaItem> _readOnlyMediaItems = null;

        /// <summary>
        /// Underlying list of media items.
        /// </summary>
        private List<MediaItem> _underlyingMediaItems = null;

        /// <summary>
        /// Gets or sets a list of media items.
        /// </summary>
        private List<MediaItem> UnderlyingMediaItems
        {
            get
            {
                // Media items use the lazy list-and-wrapper pairing.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingMediaItems, ref this._readOnlyMediaItems);
                return this._underlyingMediaItems;
            }
        }

        /// <summary>
        /// Gets a list of unmodifiable media item.
        /// </summary>
        public ReadOnlyCollection<MediaItem> MediaItems
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingMediaItems, ref this._readOnlyMediaItems);
                return this._readOnlyMediaItems;
            }
        }

        /// <summary>
        /// Add media item to list of media items.
        /// </summary>
        /// <param name="mediaItem">Media item of service information.</param>
        public string AddMediaItem(MediaItem mediaItem)
        {
            Verify.ArgumentIsNotNull("mediaItem", mediaItem);
            // Media items are capped at 2. Up to one existing item accepts one more.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingMediaItems, string.Empty, "MediaItem", 1, _mediaItemMaximum);

            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingMediaItems.Add(mediaItem);
            }

            return validationMessageResult;
        }

        /// <summary>
        /// Add media items to list of media items.
        /// </summary>
        /// <param name="mediaItems">List of media item.</param>
        public string AddMediaItem(ICollection<MediaItem> mediaItems)
        {
            Verify.ArgumentIsNotNull("mediaItems", mediaItems);
            // The batch is stored only if the existing count plus the batch size is 2 or fewer.
            // For example, one existing item plus a batch of 2 is rejected.
            string validationMessageResult = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingMediaItems, string.Empty, "MediaItem", mediaItems.Count, _mediaItemMaximum);

            if (string.IsNullOrEmpty(validationMessageResult))
            {
                UnderlyingMediaItems.AddRange(mediaItems);
            }

            return validationMessageResult;
        }
    }
}
