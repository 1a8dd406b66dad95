using System;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Helper class that gets the Elsavan Desktop directories, paths and other COM object location related functions.
    /// </summary>
    public static class LocationManager
    {
        /// <summary>
        /// Returns the software directory.
        /// </summary>
        public static string SoftwareDirectory
        {
            get
            {
                // Unlike SpecialCharacters there is no null check: an unregistered ProgID makes
                // Activator.CreateInstance throw ArgumentNullException.
                Type typeLocationMgr = Type.GetTypeFromProgID("LocationMgr.Dirs");
                // Each property read creates a fresh COM object, so repeated reads pay the
                // activation cost every time.
                dynamic locationMgr = Activator.CreateInstance(typeLocationMgr);
                dynamic dir = locationMgr.SWDIR;
                // The dynamic value is converted to string on return; a non-string COM result
                // throws RuntimeBinderException here.
                return dir;
            }
        }
        /// <summary>
        /// Returns the data directory.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                Type typeLocationMgr = Type.GetTypeFromProgID("LocationMgr.Dirs");
                dynamic locationMgr = Activator.CreateInstance(typeLocationMgr);
                dynamic dir = locationMgr.DATADIR;
                return dir;
            }
        }
        /// <summary>
        /// Returns the path to the current user's profile directory.
        /// </summary>
        public static string CurrentUserDirectory
        {
            get
            {
                Type typeLocationMgr = Type.GetTypeFromProgID("LocationMgr.Dirs");
                dynamic locationMgr = Activator.CreateInstance(typeLocationMgr);
                dynamic dir = locationMgr.CurrentUserDir;
                // The conversion to string happens on this assignment, so a non-string result
                // throws here rather than at the return.
                string path = dir;
                return path;
            }
        }
        /// <summary>
        /// Gets the WSTN variable.
        /// </summary>
        public static string WSTN
        {
            get
            {
                Type typeLocationMgr = Type.GetTypeFromProgID("LocationMgr.Dirs");
                dynamic locationMgr = Activator.CreateInstance(typeLocationMgr);
                // Reads the WSTN value from the same LocationMgr.Dirs object; the same activation
                // and conversion rules apply as for the directory properties.
                dynamic dir = locationMgr.WSTN;
                return dir;
            }
        }
        /// <summary>
        /// Returns the machine's directory.
        /// </summary>
        public static string MachineDir
        {
            get
            {
                Type typeLocationMgr = Type.GetTypeFromProgID("LocationMgr.Dirs");
                dynamic locationMgr = Activator.CreateInstance(typeLocationMgr);
                dynamic dir = locationMgr.MachineDir;
                string path = dir;
                return path;
            }
        }
    }
}
