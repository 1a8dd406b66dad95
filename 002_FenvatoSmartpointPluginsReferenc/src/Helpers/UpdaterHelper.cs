/*
 * Forwards each call to one shared Updater instance, created once when the class is first used, so
 * every caller reaches the same object through static methods.
 */
namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Helpers
{
    internal static class UpdaterHelper
    {
        private static readonly Updater Updater = new Updater();
        
        internal static bool CheckIfUpdateAvailable()
        {
            return Updater.CheckIfUpdateAvailable();
        }
        
        internal static void GetNewReferenceDataFile()
        {
            Updater.GetNewReferenceDataFile();
        }

        internal static void GetNewReferenceDataFileSilentMode()
        {
            Updater.GetNewReferenceDataFileSilentMode();
        }
        
        internal static void UpdateReferenceData()
        {
            Updater.UpdateReferenceData();
        }
    }
}
