using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;


namespace Fenvato.LimoBooking
{
    // Provides all technical paths on a Focalpoint Viewpoint installation. 
    public class FocalpointPathnames
    {
        private string _currentUserDir;
        private string _datadir;
        private string _machineDir;
        private string _swdir;
        private string _wstn;


        /// <summary>
        /// Loads the interop assembly from the given file and reads all five paths once; the
        /// properties then return these cached strings.
        /// </summary>
        public FocalpointPathnames(string locationManagerPathname)
        {
            Assembly assem = Assembly.LoadFrom(locationManagerPathname);
            object inst = null;
            try
            {
                // A COM failure here is the sign that the host is missing or broken, so it is
                // turned into ElsavanDesktopNotInstalledException for the installer to catch.
                inst = assem.CreateInstance("LOCATIONMGRLib.DirsClass");
            }
            catch (COMException e)
            {
                // creation of object has failed. DLL could not call Elsavan Desktop, meaning Elsavan Desktop
                // is either uninstalled or corrupted. We throw down the exception saying the installation cannot continue
                throw new ElsavanDesktopNotInstalledException("Elsavan Desktop not installed", e);
            }

            // Other failures, such as a missing property, are not converted and reach the caller
            // as they are.
            _currentUserDir = inst.GetType().GetProperty("CurrentUserDir").GetValue(inst, null).ToString();
            _datadir = inst.GetType().GetProperty("DATADIR").GetValue(inst, null).ToString();
            _machineDir = inst.GetType().GetProperty("MachineDir").GetValue(inst, null).ToString();
            _swdir = inst.GetType().GetProperty("SWDIR").GetValue(inst, null).ToString();
            _wstn = inst.GetType().GetProperty("WSTN").GetValue(inst, null).ToString();
        }


        // The following properties are Wrapped from OLE classes a VB-supporting developer would call.
        // See the "Focalpoint Developer Guide" for more details about those properties
        public string CurrentUserDir { get { return _currentUserDir; } }
        public string DATADIR { get { return _datadir; } }
        public string MachineDir { get { return _machineDir; } }
        /// <summary>
        /// Callers append subpaths directly, as in SWDIR + "XmlJustify.exe", so this value is
        /// relied on to end with a separator.
        /// </summary>
        public string SWDIR { get { return _swdir; } }
        public string WSTN { get { return _wstn; } }


        /// <summary>
        /// This exception is thrown when we try to get technical pathnames from the 
        /// Dirs component but it is not installed (Elsavan Desktop is not installed)
        /// </summary>
        public class ElsavanDesktopNotInstalledException : Exception
        {
            public ElsavanDesktopNotInstalledException(string message, Exception innerException) : base(message, innerException) { }
        }
    }

}
