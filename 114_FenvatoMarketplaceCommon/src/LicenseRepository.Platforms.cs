namespace Fenvato.Marketplace.Common
{
    public partial class LicenseRepository
    {
        /// <summary>
        /// The platforms a licence repository is opened for, valued as the platform ids the int
        /// constructors take (1 plugins, 2 UD, 3 mobile, 4 stand-alone).
        /// </summary>
        public enum InstallingPlatform
        {
            SCHOLAR = 1,
            Apollo = 2,
            Worldspan = 3,
            SOVErver = 4
        }

        /// <summary>
        /// Creates a repository for a platform under HKCU.
        /// </summary>
        public LicenseRepository(InstallingPlatform platform) : this((int)platform) { }

        /// <summary>
        /// Creates a repository for a platform under HKLM (true) or HKCU (false).
        /// </summary>
        public LicenseRepository(InstallingPlatform platform, bool useHKLM) : this((int)platform, useHKLM) { }
    }
}
