namespace Fenvato.Marketplace.Updater
{
    using System;

    /// <summary>
    /// Describes one Smartpoint update package. A new instance starts with status Ok and every
    /// other member at its type default, so versions and strings stay null until set.
    /// </summary>
    public class SmartpointUpdateInfo
    {
        public SmartpointUpdateInfo()
        {
            // An instance reports Ok until something assigns another status.
            this.Status = SmartpointUpdateInfoStatus.Ok;
        }

        /// <summary>
        /// Order index of update
        /// </summary>
        public int OrderIndex { get; set; }

        /// <summary>
        /// Guid of update
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Integrity hash of the update package
        /// </summary>
        public string IntegrityHash { get; set; }

        /// <summary>
        /// Folder where the extracted package is located
        /// </summary>
        public string PackageFolder { get; set; }

        /// <summary>
        /// Name of the update manifest
        /// </summary>
        public string ManifestName { get; set; }

        /// <summary>
        /// Version of the update manifest
        /// </summary>
        public string ManifestVersion { get; set; }

        /// <summary>
        /// Indicates the current status of the uopdate
        /// </summary>
        public SmartpointUpdateInfoStatus Status { get; set; }

        /// <summary>
        /// Gets/Sets to which version will Smartpoint be updated after successfully installing this update
        /// </summary>
        public Version ToVersion { get; set; }

        /// <summary>
        /// Gets/Sets the version of the updater that should be used by this update
        /// </summary>
        public Version UpdaterVersion { get; set; }

        /// <summary>
        /// Gets/Sets wether the update requires user agreement during download or during install
        /// </summary>
        public bool RequiresUserAgreement { get; set; } 

        /// <summary>
        /// Indicates whether this update must install silently
        /// </summary>
        public bool IsSilent { get; set; }

        /// <summary>
        /// Gets/Sets wether the update is a full update overwritting everything or a partial one
        /// If true, the Toversion is the full version intall, gotten from the Finalized version
        /// </summary>
        public bool IsFullUpdate { get; set; }
    }
}
