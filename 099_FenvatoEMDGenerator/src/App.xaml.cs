/*
 * Makes sure the user's local application data folder holds current copies of the data files
 * bundled in the install folder, before the rest of the app runs. Startup first fixes the thread
 * culture and then runs two checks in turn. The first check keeps the Traveldata.sdf database in a
 * cache subfolder and points the AppDomain's DataDirectory at it. The second check keeps the XML
 * files and saves their folder in user settings. Any exception that reaches the startup handler
 * shows a message and shuts the application down; the copy helpers deal with their own
 * IOExceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace Fenvato.EMDGenerator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // Fixes the startup thread's culture to en-US, so number and date formatting on
                // this thread does not follow the machine's regional settings.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Logging.TraceLog.WriteLog("*********************", "", "*********************************");
                Logging.TraceLog.WriteLog("StartUp Appliction", "", "Start_Application_Startup()");

                CheckForTravelDataFile();
                Logging.TraceLog.WriteLog("Check successfully with TravelDataFile", "", "CheckForTravelDataFile()");
                CheckForXmlDataFile();
                Logging.TraceLog.WriteLog("Check successfully for Xml Data File", "", "CheckForXmlDataFile()");
                Logging.TraceLog.WriteLog("StartUp Appliction Successfully", "", "End_Application_Startup()");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to start the application" + Environment.NewLine + ex.Message, "EMD-S Generator");
                this.Shutdown();
            }
        }

        private static void CheckForTravelDataFile()
        {
            DirectoryInfo directory = null;
            string fileName = "Traveldata.sdf";
            directory = new DirectoryInfo(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Fenvato\EMDGenerator\TravelData");

            // A copy is needed when the TravelData folder is missing or has no subfolder named
            // "cache"; the name is matched case-insensitively.
            if (!directory.Exists || directory.GetDirectories().SingleOrDefault(directoryname => directoryname.Name.Equals("cache", StringComparison.OrdinalIgnoreCase)) == null)
            {
                CopyFile(directory, fileName);
            }
            else
            {
                FileInfo sourcefile = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"\cache\" + fileName);
                FileInfo destfile = new FileInfo(directory + @"\cache\" + fileName);

                // Copies again when the installed database was created later than the local copy,
                // or the local copy is gone. Because CopyFile stamps the copy with the current
                // time, an install created at 10:00 and copied at 11:00 is not copied again at the
                // next start. A reinstall created at 12:00 compares newer and is copied again.
                if (sourcefile.CreationTime > destfile.CreationTime || !(destfile.Exists))
                    CopyFile(directory, fileName);
                else
                    AppDomain.CurrentDomain.SetData("DataDirectory", directory.FullName);
            }
        }

        private static void CheckForXmlDataFile()
        {
            DirectoryInfo directory = null;
            string fileName = "CarriersAndRFIInfo.xml";
            string EMDConfigure = "EMDConfiguration.xml";
            directory = new DirectoryInfo(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Fenvato\EMDGenerator\XMLs");

            // Only CarriersAndRFIInfo.xml is compared, by last write time. When it is newer, or
            // the folder is missing, both XML files are copied. EMDConfiguration.xml alone being
            // newer triggers nothing.
            if (!directory.Exists)
            {
                CopyXmlFile(directory, fileName);
                CopyXmlFile(directory, EMDConfigure);
            }
            else
            {
                FileInfo sourcefile = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + @"XMLs\" + fileName);

                FileInfo destfile = new FileInfo(directory + @"\" + fileName);

                if (sourcefile.LastWriteTime > destfile.LastWriteTime)
                {
                    CopyXmlFile(directory, fileName);
                    CopyXmlFile(directory, EMDConfigure);
                }
            }
        }

        private static void CopyFile(DirectoryInfo destinationFolder, string fileName)
        {
            try
            {
                UIHelper.CreateDirectory(destinationFolder);
                destinationFolder.CreateSubdirectory("cache");
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"\cache\" + fileName, destinationFolder + @"\cache\" + fileName, true);
                // Resets the copy's creation time to now, which is what the creation-time
                // comparison in CheckForTravelDataFile measures against on later starts.
                File.SetCreationTime(destinationFolder + @"\cache\" + fileName, DateTime.Now);
                // Points DataDirectory at the local folder when a copy runs; on a run that copies
                // nothing CheckForTravelDataFile sets it.
                AppDomain.CurrentDomain.SetData("DataDirectory", destinationFolder.FullName);
            }
            catch (IOException ex)
            {
#pragma warning disable 618
                MessageBox.Show(string.Format("A required database (Traveldata.sdf) was about to be copied to {0} but an error happened. The error is {1}",
                    destinationFolder.FullName, ex.Message), "EMD-S Generator");
                // Only IOException is handled here, with exit code -1; other exceptions propagate
                // to the catch in Application_Startup.
                Application.Current.Shutdown(-1);
#pragma warning restore 618
            }
        }

        private static void CopyXmlFile(DirectoryInfo destinationFolder, string fileName)
        {
            try
            {
                UIHelper.CreateDirectory(destinationFolder);
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"XMLs\" + fileName, destinationFolder + @"\" + fileName, true);
                // The folder path is saved to user settings only when a copy runs; on other starts
                // the previously saved value stays.
                Fenvato.EMDGenerator.Properties.Settings.Default.XmlRFIFileLocation = destinationFolder.FullName;
                Fenvato.EMDGenerator.Properties.Settings.Default.Save();
            }
            catch (IOException ex)
            {
#pragma warning disable 618
                MessageBox.Show(string.Format("A required file (CarriersAndRFIInfo.xml) was about to be copied to {0} but an error happened. The error is {1}",
                    destinationFolder.FullName, ex.Message), 
                    "EMD-S Generator");
                Application.Current.Shutdown(-1);
#pragma warning restore 618
            }
        }
    }
}
