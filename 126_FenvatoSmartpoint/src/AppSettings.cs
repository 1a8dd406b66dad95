namespace Fenvato.Smartpoint
{
    /// <summary>
    /// The application settings form under its older name (the program's content window opens it).
    /// </summary>
    public class AppSettings : Controls.Views.AppSettings
    {
    }
}

namespace Fenvato.Smartpoint.Common.AppSettings
{
    /// <summary>Folders under the local application data folder.</summary>
    public static class Folders
    {
        public const string CacheFolderName = "Cache";
    }

    /// <summary>Files of the program.</summary>
    public static class Filenames
    {
        /// <summary>Marks a running program; deleted when it closes.</summary>
        public const string LockAppFile = "Smartpoint.lock";
    }
}
