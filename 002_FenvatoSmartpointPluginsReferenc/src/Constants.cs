/*
 * File and folder names shared by the local and remote reference data file managers and the
 * updater.
 */
namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    class Constants
    {
        internal const string FileName = "Traveldata.sdf";
        internal const string CacheFolder = "cache";
        internal const string ChecksumFileName = "TravelDataChecksum.checksum";
    }
}
