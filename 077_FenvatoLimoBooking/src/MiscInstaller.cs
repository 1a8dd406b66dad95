using System;
using System.Linq;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Fenvato.LimoBooking.Installer;


namespace Fenvato.LimoBooking
{
    /// <summary>
    /// This class will install some miscelaneous files within the Focalpoint tree. This includes the ToolbarApp XML, 
    /// and DFL files. It also installs a toolbarbutton over the Viewpoint toolbar
    /// </summary>
    public class MiscInstaller
    {

        /// <summary>
        /// Must equal a DisplayName under the Uninstall key exactly; the comparison is
        /// case-sensitive.
        /// </summary>
        const string GDSIGNATURE = "Elsavan Desktop";
        const string SoftwareKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// Static, so the last constructor call sets the folders for every instance and for the
        /// nested installers.
        /// </summary>
        static string _applicationFolder;
        static string _mainFolder;
        static FocalpointPathnames _focalpointPathnames = null;


        /// <summary>
        /// Creates an instance of Misc. Installer using the "old" way of reading files from the disk,
        /// in the TemporaryInstallFiles folder beside this assembly
        /// </summary>
        public MiscInstaller()
        {
            _mainFolder = Path.GetDirectoryName(typeof(MiscInstaller).Assembly.Location) + @"\TemporaryInstallFiles\";
            Init();
        }


        /// <summary>
        /// Creates an instance of MicsInstaller using the folder where the assembly lays from a running SetupProject 
        /// </summary>
        /// <param name="applicationFolder">
        /// This instance requires the application path to retrieve an embeded resrouce
        /// </param>
        public MiscInstaller(string applicationFolder, string temporaryFolder)
        {
            _applicationFolder = applicationFolder;
            _mainFolder = _applicationFolder + temporaryFolder; 
            Init();
        }

        private void Init()
        {
            // write LOCATIONMGRLib to disk
            string locationManagerPathname = Path.GetTempFileName();
            // The interop assembly is embedded as a resource and written to a temp file so it can
            // be loaded whatever the host version on disk.
            System.IO.File.WriteAllBytes(locationManagerPathname, InstallResources.Interop_LOCATIONMGRLib);
            try
            {
                _focalpointPathnames = new FocalpointPathnames(locationManagerPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Reads the registry key to find if Elsavan Desktop is installed
        /// </summary>
        /// <returns></returns>
        public static bool IsElsavanDesktopInstalled()
        {
            bool elsavanDesktopIsInstalled = false;

            // iterate through all the regsitry keys under the Uninstall Section 
            using (RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(SoftwareKey))
            {
                // Only the native registry view at this path is searched; an entry registered
                // elsewhere reads as not installed.
                foreach (string subkeyName in softwareKey.GetSubKeyNames())
                {
                    // iterate through all the installed applications
                    using (RegistryKey subkey = softwareKey.OpenSubKey(subkeyName))
                    {
                        try
                        {
                            // A subkey that cannot be read is skipped rather than failing the
                            // whole search.
                            object displayname = subkey.GetValue("DisplayName");
                            if (displayname != null && GDSIGNATURE == displayname.ToString())
                            {
                                // if we have found the Elsavan Desktop Registry key, we exit the loop since 
                                // there's no need to continue looping
                                elsavanDesktopIsInstalled = true;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            // ignore errors while reading the application's registry key
                        }
                    }
                }
            }

            return elsavanDesktopIsInstalled;
        }

        

        /// <summary>
        /// Placeholder for Install action to this component. It's just a Wrapper that calls .Install on PrviateInstaller 
        /// </summary>
        /// <param name="applicationPathname"></param>
        public void Install(string applicationPathname)
        {
            // In this method, we just call Install in all private classes that are 
            // responsible for install one (and only one) different area in FP

            DFLFilesInstaller DFLInstaller = new DFLFilesInstaller("DFL");
            // DFL files go first; the toolbar step then runs XmlJustify against the installed
            // layout.
            DFLInstaller.Install();

            ToolBarButtonInstaller toolBarButtonInstaller = new ToolBarButtonInstaller("VPToolbar");
            toolBarButtonInstaller.Install(applicationPathname);

            // Remove the temporary folder that the setup project has unziped to disk.
            Directory.Delete(_mainFolder);
        }


        /// <summary>
        /// Placeholder for Uninstall action to this component. It's just a Wrapper that calls .Uninstall on PrviateInstaller 
        /// </summary>
        /// <param name="applicationPathname"></param>
        public void Uninstall(string applicationPathname)
        {
            ToolBarButtonInstaller toolBarButtonInstaller = new ToolBarButtonInstaller("VPToolbar");
            toolBarButtonInstaller.Uninstall(applicationPathname);
        }



        /// <summary>
        /// Installs or uninstalls the ToolbarApp Button
        /// </summary>
        public class ToolBarButtonInstaller
        {
            private string _sourcePath;

            public ToolBarButtonInstaller(string subfolderName)
            {
                // Relies on _mainFolder ending with a separator, as the setup passes
                // TemporaryInstallFiles\.
                _sourcePath = _mainFolder + subfolderName + @"\";
            }

            /// <summary>
            /// This methods Install a button over the Viewpoint Toolbar
            /// </summary>
            public void Install(string applicationPathname)
            {
                string targetPath = _focalpointPathnames.SWDIR + @"Content\Toolbar Artwork\";

                if (!Directory.Exists(_sourcePath))
                    throw new Exception("Error, source folder " + _sourcePath + " does not exist.");

                if (!Directory.Exists(targetPath))
                    throw new Exception("Error, source folder " + _sourcePath + " does not exist.");

                // copy the image
                string imageFileName = @"LimoBooking.bmp";
                string sourceFileName = _sourcePath + imageFileName;
                string targetFileName = targetPath + imageFileName;
                // The toolbar image is always overwritten so a reinstall updates it.
                System.IO.File.Copy(sourceFileName, targetFileName, true);
                System.IO.File.Delete(sourceFileName);

                // copy the VPXML
                string VPXMLFileName = @"VPToolbar.xml";
                string sourceVPXMLFileName = _sourcePath + VPXMLFileName;
                // Two levels above Toolbar Artwork, which is SWDIR itself; an existing file is
                // kept so the user's toolbar is not replaced.
                string targetVPXMLFileName = targetPath + @"..\..\" + VPXMLFileName;
                if (!File.Exists(targetVPXMLFileName))
                {
                    System.IO.File.Copy(sourceVPXMLFileName, targetVPXMLFileName, false);
                }

                // create the new one
                string addToolbarButtonPathName = _sourcePath + @"AddToolbarButton.xml";
                string[] lines = System.IO.File.ReadAllLines(addToolbarButtonPathName);
                string temporaryFilePathname = Path.GetTempFileName();
                StreamWriter writer = new StreamWriter(temporaryFilePathname);
                // Every %PATHTOEXE% token in the template becomes the full executable path, so the
                // button launches this app.
                Regex replaceTokenPath = new Regex("%PATHTOEXE%");

                foreach (string line in lines)
                {
                    writer.WriteLine(replaceTokenPath.Replace(line, applicationPathname));
                }

                writer.Close();

                // Run XMLJustify
                string arguments = "";
                Process XMLJustify = new Process();
                XMLJustify.StartInfo.FileName = _focalpointPathnames.SWDIR + "XmlJustify.exe";
                // XmlJustify is started without waiting; the temporary action file is left for it
                // to read.
                XMLJustify.StartInfo.Arguments = "/actionfile:" + temporaryFilePathname + arguments;
                XMLJustify.Start();

                // Delete the AddToolbarButton.xml file
                System.IO.File.Delete(_sourcePath + @"AddToolbarButton.xml");
                System.IO.File.Delete(_sourcePath + @"License Agreement.rtf");
                System.IO.File.Delete(sourceVPXMLFileName);
                // Only the files deleted above are removed, so this fails if the subfolder holds
                // anything else.
                Directory.Delete(_sourcePath);
            }




            /// <summary>
            /// This methods Uninstall the button from the Viewpoint Toolbar
            /// </summary>
            public void Uninstall(string applicationPathname)
            {
                string targetPath = _focalpointPathnames.SWDIR + @"Content\Toolbar Artwork\";

                if (!Directory.Exists(targetPath))
                    throw new Exception("Error, source folder " + targetPath + " does not exist.");

                // uninstall the Toolbar Button
                // create a temporary Stub with the path to the exe changed
                string temporaryRemoveToolbarButton = Path.GetTempFileName();

                // Built from the embedded resource rather than disk, so uninstall works after the
                // temporary folder is gone.
                System.IO.File.WriteAllBytes(temporaryRemoveToolbarButton, InstallResources.RemoveToolbarButton);

                string[] lines = System.IO.File.ReadAllLines(temporaryRemoveToolbarButton);

                // Lines are read first, then the same temp file is overwritten with the
                // substituted text.
                StreamWriter writer = new StreamWriter(temporaryRemoveToolbarButton);

               Regex replaceTokenPath = new Regex("%PATHTOEXE%");

                foreach (string line in lines)
                {
                    writer.WriteLine(replaceTokenPath.Replace(line, applicationPathname));
                }

                writer.Close();

                // Run XMLJustify

                string arguments = "";
                
                Process XMLJustify = new Process();
                XMLJustify.StartInfo.FileName = _focalpointPathnames.SWDIR + "XmlJustify.exe";
                XMLJustify.StartInfo.Arguments = "/actionfile:" + temporaryRemoveToolbarButton + arguments;
                XMLJustify.Start();


                // Delete the toolbar image
                string imageFileName = @"LimoBooking.bmp";
                string imageFileNamePath = targetPath + imageFileName;
                System.IO.File.Delete(imageFileNamePath);
            }
        }


       
        /// <summary>
        /// Installs or uninstalls the files at [SWDIR][later dirs]DFL
        /// </summary>
        public class DFLFilesInstaller
        {
            private string _sourcePath;

            public DFLFilesInstaller(string subfolderName)
            {
                _sourcePath = _mainFolder + subfolderName + @"\";
            }


            /// <summary>
            /// This method copy the relevant DFL files to Focalpoint's DFL directory
            /// </summary>
            public void Install()
            {
                // The DFL target lives under Common Files, not under SWDIR, so it is found through
                // the special folder.
                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\";

                string targetPath = programFiles + @"Elsavan International Shared\Uta\DFL\";

                // Check that directories exist
                if (!Directory.Exists(_sourcePath))
                    throw new Exception("Error, source folder " + _sourcePath + " does not exist.");
                if (!Directory.Exists(targetPath))
                    throw new Exception("Error, target folder " + targetPath + " does not exist.");

                // Copy all the files that are not there yet
                foreach (string sourceFileName in Directory.GetFiles(_sourcePath))
                {
                    string fileName = Path.GetFileName(sourceFileName);
                    string targetFileName = Path.Combine(targetPath, fileName);
                    // Files already present are left alone, but every source file is deleted
                    // either way so the folder can be removed.
                    if (!File.Exists(targetFileName))
                    {
                        System.IO.File.Copy(sourceFileName, targetFileName, false);
                    }
                    System.IO.File.Delete(sourceFileName);
                }

                Directory.Delete(_sourcePath);
            }



            /// <summary>
            /// This methods will uninstall all DFL files
            /// </summary>
            public void Uninstall()
            {
            }
        }
    }
}
