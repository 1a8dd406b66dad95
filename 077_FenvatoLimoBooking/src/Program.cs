using System;
using System.Windows.Forms;
using Fenvato.GDTools;
using System.Diagnostics;

namespace Fenvato.LimoBooking
{
    public static class Program
    {
        private static GDApp gdApp;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            gdApp = new GDApp();
            // Checked after GDApp is created but before any property is set, so nothing is
            // embedded or run when the host is absent.
            if (!Utilities.IsGDRunning)
            {
                MessageBox.Show("Elsavan Desktop must be running to launch this application");
                return;
            }

            gdApp.UseXmlDesktopAPI = true;
            gdApp.CatchUnhandledExceptions = true;
            gdApp.AppName = Application.ProductName;
            gdApp.Version = Application.ProductVersion;

            // Both the app wrapper and the static Host must use the XML desktop API; setting one
            // alone leaves them talking differently.
            Host.UseXmlDesktopAPI = true;

            bool hasAccess = true;
            if (hasAccess)
            {
                gdApp.PrimaryForm = new MainForm();

                // don't run in ElsavanUI toolbar if SmartPoint installed
                gdApp.EmbedInElsavanDesktop = (!isSmarPointInstalled());

                gdApp.PrimaryForm.Text = Application.ProductName;

                gdApp.Run(args);
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// True only for another process named Fenvato.Smartpoint in the same Windows session, so
        /// another user's session on a shared machine does not count.
        /// </summary>
        public static bool isSmarPointInstalled()
        {
            bool res = false;
            // iterate each process on the computer
            foreach (Process p in Process.GetProcesses())
            {
                // look for SmartPoint application other than this one
                if (p.ProcessName == "Fenvato.Smartpoint" && p.Id != Process.GetCurrentProcess().Id)
                {
                    // make sure this ProcessId is running under the same user session
                    if (p.SessionId.Equals(Process.GetCurrentProcess().SessionId))
                    {
                        // found a version of SmartPoint already running
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }

        public static MainForm LimoMainForm
        {
            // Valid only after Main has assigned PrimaryForm; an earlier call would fail on a null
            // gdApp.
            get { return (MainForm)gdApp.PrimaryForm; }
        }


    }
}
