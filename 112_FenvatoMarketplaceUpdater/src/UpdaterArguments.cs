/*
 * Carries the updater's run options: silent mode, local and global plugin paths, and admin status.
 */
namespace Fenvato.Marketplace.Updater
{
    // arguments used by the marketplace updater
    internal class UpdaterArguments
    {
        public bool RunSilently { get; set; }
        public string LocalPluginPath { get; set; }

        public string GlobalPluginPath { get; set; }

        public bool RunningAsAdmin { get; set; }
    }
}
