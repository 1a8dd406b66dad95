/*
 * FocalpointPathnames is given the path of an assembly and creates the location manager class by
 * name from it. The test passes this test assembly's own path, so the DirsClass declared here
 * under LOCATIONMGRLib is the object it reads. Each property returns a distinct fixed value, so
 * each assertion shows that the matching property was read.
 */
using Fenvato.SmartRefunds.InstallerLibrary;
using Xunit;

namespace LOCATIONMGRLib
{
    /// <summary>
    /// Test double of the desktop's location manager component (the class FocalpointPathnames
    /// creates by name from the assembly it is given).
    /// </summary>
    public class DirsClass
    {
        public string CurrentUserDir { get { return @"C:\FP\User"; } }
        public string DATADIR { get { return @"C:\FP\Data"; } }
        public string MachineDir { get { return @"C:\FP\Machine"; } }
        public string SWDIR { get { return @"C:\FP\Software"; } }
        public string WSTN { get { return "1A2B3C"; } }
    }
}

namespace Fenvato.Tests.SmartRefundsInstaller
{
    public class FocalpointPathnamesTests
    {
        [Fact]
        public void Reads_the_desktop_folders_from_the_location_manager()
        {
            var paths = new FocalpointPathnames(typeof(LOCATIONMGRLib.DirsClass).Assembly.Location);

            Assert.Equal(@"C:\FP\User", paths.CurrentUserDir);
            Assert.Equal(@"C:\FP\Data", paths.DATADIR);
            Assert.Equal(@"C:\FP\Machine", paths.MachineDir);
            Assert.Equal(@"C:\FP\Software", paths.SWDIR);
            Assert.Equal("1A2B3C", paths.WSTN);
        }
    }
}
