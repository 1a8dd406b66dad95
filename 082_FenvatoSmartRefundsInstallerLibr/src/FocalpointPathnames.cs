/*
 * Resolves a set of directory paths once, when the object is built. It loads an assembly from a
 * given path, creates a COM interop object from it by type name through reflection, and reads five
 * of its properties as strings. The values are cached in private fields and returned unchanged by
 * read-only properties, so later reads never touch the loaded object again.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Fenvato.SmartRefunds.InstallerLibrary
{
    public class FocalpointPathnames 
    {
        private string _currentUserDir;
        private string _datadir;
        private string _machineDir;
        private string _swdir;
        private string _wstn;

        public FocalpointPathnames(string locationManagerPathname)
        {
            // Assembly.LoadFrom runs before the try block, so a missing or unloadable file raises
            // the loader's own exception rather than the wrapped one.
            Assembly assem = Assembly.LoadFrom(locationManagerPathname);
            object locationManager = null; 
            
            try
            {
                // Only this creation call is guarded: a COMException raised here is rethrown as
                // the nested exception type.
                locationManager = assem.CreateInstance("LOCATIONMGRLib.DirsClass");
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw new ElsavanDesktopNotInstalledException("Elsavan Desktop not installed", e);
            }

            // Each property is found by name on the object's runtime type and read with no index
            // arguments. None of the five reads is covered by the try block.
            _currentUserDir = locationManager.GetType().GetProperty("CurrentUserDir").GetValue(locationManager, null).ToString();
            _datadir = locationManager.GetType().GetProperty("DATADIR").GetValue(locationManager, null).ToString();
            _machineDir = locationManager.GetType().GetProperty("MachineDir").GetValue(locationManager, null).ToString();
            _swdir = locationManager.GetType().GetProperty("SWDIR").GetValue(locationManager,null).ToString();
            _wstn = locationManager.GetType().GetProperty("WSTN").GetValue(locationManager, null).ToString();
        }

        public string CurrentUserDir
        {
            get
            {
                return _currentUserDir;
            }
        }
        public string DATADIR
        {
            get
            {
                return _datadir;
            }
        }
        public string MachineDir
        {
            get
            {
                return _machineDir;
            }
        }
        public string SWDIR
        {
            get
            {
                return _swdir;
            }
        }
        public string WSTN
        {
            get
            {
                return _wstn;
            }
        }

        /// <summary>
        /// Nested type, so callers catch FocalpointPathnames.ElsavanDesktopNotInstalledException;
        /// the original COMException stays as the inner exception.
        /// </summary>
        [Serializable()]
        public class ElsavanDesktopNotInstalledException : System.Exception
        {
            public ElsavanDesktopNotInstalledException(string message, Exception innerException) : base(message, innerException) { }
        }
    }

}
