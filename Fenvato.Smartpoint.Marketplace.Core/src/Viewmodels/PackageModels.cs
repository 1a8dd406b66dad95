using System;

namespace Fenvato.Smartpoint.Marketplace.Core.Viewmodels
{
    /// <summary>
    /// A package the downloaders fetch: which one, which version, from where, and its state.
    /// </summary>
    public interface IPackageModel
    {
        Guid Guid { get; }

        string Name { get; }

        Version Version { get; }

        string Url { get; }

        DownloadStates State { get; set; }
    }

    public abstract class PackageModelBase : ViewModelBase, IPackageModel
    {
        private DownloadStates state;

        public Guid Guid { get; set; }

        public string Name { get; set; }

        public Version Version { get; set; }

        public string Url { get; set; }

        public DownloadStates State
        {
            get { return state; }
            set { state = value; OnPropertyChanged("State"); }
        }
    }

    /// <summary>
    /// A Smartpoint (core) update package; OrderIndex is the order updates install in.
    /// </summary>
    public class CorePackageModel : PackageModelBase
    {
        public int OrderIndex { get; set; }

        /// <summary>
        /// Base64 MD5 of the package's binaries.zip, as the update service gives it.
        /// </summary>
        public string IntegrityHash { get; set; }
    }

    /// <summary>
    /// A marketplace plugin or application package offered to the user, with the user's signed
    /// licence for it.
    /// </summary>
    public class PluginsPackageModel : PackageModelBase
    {
        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// Pushed by the marketplace: downloaded without the user asking.
        /// </summary>
        public bool MandatoryUpdate { get; set; }

        public PackageTypeEnum PackageType { get; set; }

        public PackageScope Scope { get; set; }

        /// <summary>
        /// The licence XML, stored with the downloaded package for the updater to install.
        /// </summary>
        public string License { get; set; }
    }
}
