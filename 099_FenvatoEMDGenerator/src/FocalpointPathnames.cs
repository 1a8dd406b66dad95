using System.Reflection;

namespace Fenvato.EMDGenerator
{
    public class FocalpointPathnames
    {
        /// <summary>
        /// To access the Elsavan Desktop directories, it is necessary to use the LocMgrHelper object in the LOCATIONMGRLib.dll assembly
        /// </summary>
        /// <param name="locationManagerPathname">The path to the LOCATIONMGRLib.dll library. It can be found under the ElsavanDesktopInstallPath</param>
        public FocalpointPathnames(string locationManagerPathname)
        {
            // The library is loaded from the given path at run time, so no reference to it is
            // needed at build time; a bad path fails here, before the try block.
            Assembly ass = System.Reflection.Assembly.LoadFrom(locationManagerPathname);
            object locMgr = null;
            try
            {
#pragma warning disable 618
                // Only a COMException from creating the COM object is turned into
                // ElsavanDesktopNotInstalledException; other failures pass through unchanged.
                locMgr = ass.CreateInstance("LOCATIONMGRLib.DirsClass");
#pragma warning restore 618
            }
            catch (System.Runtime.InteropServices.COMException cmex)
            {
                throw new ElsavanDesktopNotInstalledException("Elsavan Desktop not installed", cmex);
            }

            // Each property is read by reflection and converted with ToString, so a missing
            // property or a null value throws here instead of leaving a null field.
            _currentUserDir = locMgr.GetType().GetProperty("CurrentUserDir").GetValue(locMgr, null).ToString();
            _datadir = locMgr.GetType().GetProperty("DATADIR").GetValue(locMgr, null).ToString();
            _machineDir = locMgr.GetType().GetProperty("MachineDir").GetValue(locMgr, null).ToString();
            _swdir = locMgr.GetType().GetProperty("SWDIR").GetValue(locMgr, null).ToString();
            _wstn = locMgr.GetType().GetProperty("WSTN").GetValue(locMgr, null).ToString();
        }

        /// <summary>
        /// Nested, so callers catch it as FocalpointPathnames.ElsavanDesktopNotInstalledException.
        /// </summary>
        public class ElsavanDesktopNotInstalledException : System.Exception
        {

            public ElsavanDesktopNotInstalledException(string message, System.Exception innerException) : base(message, innerException)
            {
            }
        }

        string _currentUserDir = null;
        public string CurrentUserDir
        {
            get { return _currentUserDir; }
        }

        string _datadir = null;
        public string DATADIR
        {
            get { return _datadir; }
        }

        string _machineDir = null;
        public string MachineDir
        {
            get { return _machineDir; }
        }

        string _swdir = null;
        public string SWDIR
        {
            get { return _swdir; }
        }

        string _wstn = null;
        public string WSTN
        {
            get { return _wstn; }
        }
    }


}
