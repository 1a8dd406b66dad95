using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using Fenvato.GDTools;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Fenvato.TicketReport
{
    static class Program
    {
        #region PartialRefund
        /// <summary>
        /// The partial refund state is static and shared across the whole application, so it is set
        /// and read without any per-form copy.
        /// </summary>
        private static List<Ticket> partialErrorTickets = new List<Ticket>();
        private static string partialErrorMessage = string.Empty;
        private static bool partialConditionalLogic = false;
        private static string partialErrorType = string.Empty;

        public static List<Ticket> PartialErrorTickets
        {
            get { return partialErrorTickets; }
            set { partialErrorTickets = value; }
        }

        public static string PartialErrorMessage
        {
            get { return partialErrorMessage; }
            set { partialErrorMessage = value; }
        }

        public static bool PartialConditionalLogic
        {
            get { return partialConditionalLogic; }
            set { partialConditionalLogic = value; }
        }

        public static List<String> PartialAlertAirlines
        {
            get
            {
                // A new list is built on every read, so changes made by a caller never persist.
                return new List<String> { "LH" };
            }
        }

        public static List<String> PartialErrorAirlines
        {
            get
            {
                // These airlines are listed for partial refund errors, while LH is in the separate
                // alert list.
                return new List<String> { "AF", "AZ", "IB", "TK", "QR" };
            }
        }

        public static string PartialErrorType
        {
            get { return partialErrorType; }
            set { partialErrorType = value; }
        }
        #endregion

        private static GDApp gdApp = null;
        private static List<string> errorList = new List<string>();
        private static bool bIsETATReport;

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName); 

        public static List<string> ErrorList
        {
            get { return errorList; }
            set { errorList = value; }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            gdApp = new GDApp();

            // The terminal must already be running. Nothing below is configured and no form opens
            // otherwise.
            if(!Utilities.IsGDRunning)
            {
                MessageBox.Show("Elsavan Desktop must be running to launch this application");
                return;
            }

            gdApp.UseXmlDesktopAPI = true;
            gdApp.CatchUnhandledExceptions = true;
            gdApp.AppName = Application.ProductName;
            gdApp.Version = Application.ProductVersion;

            // Host is set separately from gdApp, and the sign-on checks that follow go through
            // Host.
            Host.UseXmlDesktopAPI = true;

            // check if we are signed on
            bool bTest = true;
            bTest = IsSignedOnOrEmulating();
            if (bTest)
            {
                Application.Run(new MainForm());
            }
            else
            {
                Application.Exit();
            }
        }

        public static bool IsSignedOnOrEmulating()
        { 
            bool bOk = true;
            // UserSON and PCC are read after this call, so it must run before the checks below.
            Host.RetrievePccAndUserSON(true, true);
            if (Host.UserSON == string.Empty)
            {
                MessageBox.Show("Please sign on and retry.", "Ticket Report - " + Application.ProductName + " " + new Version(Application.ProductVersion), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bOk = false;
            }
            // Both checks run even when the first fails, so the agent can see both warnings before
            // the method returns false.
            if (Host.PCC == "XDB" || Host.PCC == "QSB" || Host.PCC == string.Empty)
            {
                MessageBox.Show("Please emulate your default PCC and retry.", "Ticket Report - " + Application.ProductName + " " + new Version(Application.ProductVersion), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bOk = false;
            }
            return bOk;
        }

        public static bool RestartElsavanWindow()
        {
            try
            {
                int iCntViewPointProcess = Process.GetProcessesByName("viewpoint").Length;
                Process[] viewPointProcesses = Process.GetProcessesByName("viewpoint");
                // All viewpoint processes are killed and waited on before the new one starts, so
                // only one terminal remains afterwards.
                for (int i = 0; i < iCntViewPointProcess; i++)
                {
                    Process procToKill = viewPointProcesses[i];

                    procToKill.Kill();
                    procToKill.WaitForExit();
                }

                //process was not responding start desktop
                Process procStart = Process.Start("C:\\fp\\swdir\\viewpoint.exe");
                // Waits for the first message loop, but the session modules may load later, which
                // is why the polling loop follows.
                procStart.WaitForInputIdle();

                // The counter is declared outside the loop and reset at the start of each pass, so
                // only matches found on the current pass count toward the total of two.
                int iCntModules = 0;
                // This loop has no timeout. It exits only once the new process is responding and
                // the two modules have been counted, and it checks about every ten seconds.
                while (true)
                {
                    iCntModules = 0;
                    // Refresh first so that Responding and Modules describe the process as it is
                    // now rather than a cached snapshot.
                    procStart.Refresh();
                    Thread.Sleep(10000);
                    for (int i = 0; i < procStart.Modules.Count; i++)
                    {
                        if (procStart.Modules[i].ModuleName == "PartitionManager.dll")
                        {
                            iCntModules++;

                        }

                        else if (procStart.Modules[i].ModuleName == "dat32com.DLL")
                        {
                            iCntModules++;

                        }

                    }

                    //if the current process isnt responding 
                    //if the number of modules is not > 1 (each of these may not be there until into the session
                    if ((!procStart.Responding) || iCntModules < 2)
                        continue;
                    //process was successfully restarted
                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error restarting Elsavan Desktop");
                // Returning true here means the restart failed, so callers treat true as an error
                // and false as success.
                return true;
            }

            // False is the success result: every viewpoint process was killed and a new one
            // reached the ready state below.
            return false;
        }

        public static bool CheckElsavanWindow()
        {
            try
            {
                // verify if there is no communication with the GD window
                // do this by looking up the main window of Elsavan
                // if the Elsavan Window is not available the handle will be zero.
                IntPtr mainWindowsHandle;
                mainWindowsHandle = FindWindow("FrameWndClass", null);

                //if it is not available restart Elsavan
                if (mainWindowsHandle == IntPtr.Zero && Process.GetProcessesByName("viewpoint").Length > 0)
                {
                    return RestartElsavanWindow();

                }
                else //Elsavan Window is running but we need to verify that the window is responding
                {
                    // Even when the frame window exists, any single process that is not responding
                    // or has no main window forces a restart.
                    for (int i = 0; i < Process.GetProcessesByName("viewpoint").Length; i++)
                    {
                        Process currentProc = Process.GetProcessesByName("viewpoint")[i];
                        currentProc.Refresh();
                        if (!currentProc.Responding || currentProc.MainWindowHandle == IntPtr.Zero)
                        {
                            return RestartElsavanWindow();

                        }
                    }

                    //if Elsavan is not running then we need to start it
                    if (mainWindowsHandle == IntPtr.Zero)
                    {
                        Process procStart = Process.Start("C:\\fp\\swdir\\viewpoint.exe");
                        procStart.WaitForInputIdle();

                        int iCntModules = 0;
                        while (true)
                        {
                            iCntModules = 0;
                            procStart.Refresh();
                            Thread.Sleep(10000);
                            for (int i = 0; i < procStart.Modules.Count; i++)
                            {
                                if (procStart.Modules[i].ModuleName == "PartitionManager.dll")
                                {
                                    iCntModules++;

                                }

                                else if (procStart.Modules[i].ModuleName == "dat32com.DLL")
                                {
                                    iCntModules++;

                                }

                            }

                            //if the current process isnt responding 
                            //if the number of modules is not > 1 (each of these may not be there until into the session
                            if ((!procStart.Responding) || iCntModules < 2)
                                continue;
                            //process was successfully started
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error starting Elsavan Desktop");
                // Same convention as RestartElsavanWindow: true reports failure, false reports
                // success.
                return true;
            }

            return false;
        }

        // Detect if ETAT report
        public static bool IsETATReport
        {
            get { return bIsETATReport; }
            set { bIsETATReport = value; }
        }
    }
}
