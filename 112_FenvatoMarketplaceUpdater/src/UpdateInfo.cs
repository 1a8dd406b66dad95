using System;

namespace Fenvato.Marketplace.Updater
{
    using Smartpoint.Marketplace.Core;

    /// <summary>
    /// Describes one pending plug-in update. A new instance has status Ok and Global scope.
    /// </summary>
    public class UpdateInfo
    {
        public UpdateInfo()
        {
            this.Status = UpdateInfoStatus.Ok;
            // An update that never sets a scope is treated as Global.
            this.Scope = PackageScope.Global;
        }

        /// <summary>
        /// Gets/Sets the guid of the update
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets/Sets the extracted package folder
        /// </summary>
        public string PackageFolder { get; set; }

        /// <summary>
        /// Gets/Sets whether this update must be installed from an admin session
        /// </summary>
        public bool RequiresAdmin { get; set; }

        /// <summary>
        /// Gets/Sets the name of the update
        /// </summary>
        public string ManifestName { get; set; }

        /// <summary>
        /// Gets/Sets the xsd version of the update
        /// </summary>
        public string ManifestVersion { get; set; }

        /// <summary>
        /// Gets/Sets the current status of the update
        /// </summary>
        public UpdateInfoStatus Status { get; set; }

        /// <summary>
        /// Gets/Sets InstallMode for this update
        /// </summary>
        public InstallModes InstallMode { get; set; }

        /// <summary>
        /// Gets/Sets the scope for this update
        /// </summary>
        public PackageScope Scope { get; set; }

        /// <summary>
        /// Indicates whether the update must be priority installed (require installation before allowing other updates)
        /// </summary>
        public bool IsPriority { get; set; }

        /// <summary>
        /// Indicates whether the umpdate must install silently
        /// </summary>
        public bool IsSilent { get; set; }

        /// <summary>
        /// Indicates whether the update is an uninstall operation
        /// </summary>
        public bool IsUninstall { get; set; }

        /// <summary>
        /// Indicates whether the update is marked as selected by the user
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Indicates is the update is selectable or not
        /// </summary>
        public bool IsSelectable { get; set; }

        /// <summary>
        /// FirstDate has no default assignment, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime FirstDate { get; set; }
    }
}
