/*
 * Starts the desktop application or hands a command-line request to a copy that is already
 * running. Main reads only the first argument. With no argument, or GDSTART when
 * LaunchWithElsavanDesktop is on, it runs LaunchApplication: splash screen, settings upgrade,
 * optional kill of an older copy, then the WPF App. ACTION, ENTRY and BROWSER requests go over a
 * named pipe to another running process with the same name. If no such process exists, ENTRY and
 * BROWSER start the app instead, and ACTION is dropped. While the app runs,
 * app_DispatcherUnhandledException sends UI exceptions to the host container's handlers or to a
 * warning window, and that window can email a report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Fenvato.DesktopHelper;
 
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint
{
    public class BootStrapper
    {
        /// <summary>
        /// Name of the named pipe that ConnectPipeClient sends forwarded arguments to.
        /// </summary>
        public const string PIPE_NAME = @"\\.\pipe\SmartPointPipe";

        [STAThread]
        [DebuggerNonUserCode]
        public static void Main(string[] arguments)
        {
            Tracing.LogVerbose("Welcome to Smartpoint");
            Tracing.LogVerbose("Arguments  " + arguments.Length);

            bool hasArgs = arguments.Length > 0;
            // The first argument is trimmed and matched without regard to case, and any later
            // arguments are ignored.
            string arg = (hasArgs ? arguments[0].Trim() : string.Empty);
            var launchWithElsavanDesktop = false;

            // Is this arg is GDSTART and Settings.Default.LaunchWithElsavanDesktop is true then launch ST,
            // If this arg is GDSTART and LaunchWithElsavanDesktop is false, then simply return;
            if (arg.Equals("GDSTART", StringComparison.OrdinalIgnoreCase))
            {
                if (Settings.Default.LaunchWithElsavanDesktop)
                {
                    launchWithElsavanDesktop = true;
                }
                else
                {
                    // GDSTART with the setting off exits without starting anything.
                    return;
                }
            }

            // Only two cases reach this launch: no argument at all, or GDSTART with the setting
            // on. Every other argument is handled as a command below.
            if ( launchWithElsavanDesktop || !hasArgs)
            {
                LaunchApplication();
                return;
            }
            else // check for arguments
            if (hasArgs)
            {
                Tracing.LogVerbose("First argument is " + arg);

                // PROCESSES only writes the process list to the trace log and exits.
                if (arg.Equals("PROCESSES", StringComparison.OrdinalIgnoreCase))
                {
                    LogCurrentProcesses();
                    Tracing.LogVerbose("Exit.");
                    return;
                }
                
                else 
                if (arg.StartsWith("ACTION", StringComparison.OrdinalIgnoreCase)
                    || arg.StartsWith("ENTRY", StringComparison.OrdinalIgnoreCase)
                    || arg.StartsWith("BROWSER", StringComparison.OrdinalIgnoreCase)
                    )
                {
                    var processes = GetGallaDorcesses();

                    // GetGallaDorcesses returns a lazy query, so Count() is where the process list
                    // is actually read.
                    if (processes != null && processes.Count() == 0)
                    {
                        Tracing.LogVerbose("There is NO instance of the application running.");

                        // A lone ACTION request is dropped, but ENTRY and BROWSER start a new
                        // instance. The argument itself is not passed on to that instance.
                        if ( arg.StartsWith("ENTRY", StringComparison.OrdinalIgnoreCase)
                          || arg.StartsWith("BROWSER", StringComparison.OrdinalIgnoreCase)
                           )
                        {
                            Tracing.LogVerbose("Launching application to execute ENTRY or BROWSER command-line arg.");
                            LaunchApplication();
                        }

                        Tracing.LogVerbose("Exit.");
                        return;
                    }

                    Tracing.LogVerbose("There is another instance of the application running.");
                    // Another instance is running, so the argument goes to it over the pipe, and
                    // this process blocks until that instance replies.
                    ConnectPipeClient(arg);
                }
                else
                {
                    Console.WriteLine("Unsupported parameter.");
                }
                Tracing.LogVerbose("Exit.");
            }
        }

        private static void LaunchApplication()
        {
            // The splash is shown first and closes by itself once the application has loaded.
            ShowSplashScreen();

            // Settings are upgraded before SingleInstanceApp is read, so a value carried over from
            // the previous settings version takes effect on this launch.
            UpgradeSettings();

            // The handler is attached before RunApp, so every assembly that App loads is written
            // to the trace log.
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);

            if (Settings.Default.SingleInstanceApp)
            {
                KillExistingGallaDorcess();
            }

            RunApp();
        }

        private static void ShowSplashScreen()
        {
            var splashScreen = new SplashScreen("images/splashscreen.png");
            splashScreen.Show(autoClose: true);
        }

        private static IEnumerable<Process> GetGallaDorcesses()
        {
            // Matches other processes with this process's name, in any session. The current
            // process is left out by Id, so it never counts itself.
            IEnumerable<Process> processes =
                    from i in Process.GetProcesses()
                    where i.ProcessName == Process.GetCurrentProcess().ProcessName
                        && i.Id != Process.GetCurrentProcess().Id
                    select i;
            return processes;
        }

        private static void LogCurrentProcesses()
        {
            Tracing.LogVerbose("LISTING PROCESSES");
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                Tracing.LogVerbose(process.ProcessName);
            }
        }

        private static void KillExistingGallaDorcess()
        {
            Tracing.LogVerbose("Restarting Smartpoint");

            // Unlike GetGallaDorcesses, this also requires the same session, so copies running
            // under other logged-on users are not touched.
            IEnumerable<Process> query =
                from i in Process.GetProcesses()
                where i.ProcessName == Process.GetCurrentProcess().ProcessName
                  && i.Id != Process.GetCurrentProcess().Id
                  && i.SessionId.Equals(Process.GetCurrentProcess().SessionId)
                select i;

            if (query != null && query.Count() > 0)
            {
                Tracing.LogVerbose("Process exists");
                // Only the first match is killed. Any further matching processes keep running.
                var process = query.First();

                //Not really needed, just to double check
                if (process.ProcessName == Process.GetCurrentProcess().ProcessName && process.Id != Process.GetCurrentProcess().Id)
                {
                    process.Kill();
                    Tracing.LogVerbose("Process killed");
                }
            }
        }

        // client
        private static void ConnectPipeClient(string argument)
        {
            // Stays true until the other instance answers on the pipe. The lambda below clears it.
            var stopped = true;
            PipeClient ipc_client = new PipeClient() { PipeName = PIPE_NAME };
            ipc_client.Connect();
            // The handler is attached before SendMessage, so a reply to this message is not
            // missed.
            ipc_client.MessageReceived += new PipeClient.MessageReceivedHandler(s => { stopped = false; });
            ipc_client.SendMessage(argument);
            // Spins without sleeping until MessageReceived sets stopped to false. If no reply ever
            // comes, this process never exits.
            while (stopped) { }
        }

        private static void RunApp()
        {
            var app = new App();
            // Values placed in Application.Properties for App to read by key.
            app.Properties.Add("ShowDialogAtShutdown", true);

            app.Properties.Add("CapsLock", KeyboardTools.IsCapsLockOn);

            //call back
            app.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(app_DispatcherUnhandledException);
            // Killing the process on Exit ends it at once, even if other threads are still
            // running.
            app.Exit += new ExitEventHandler((c, d) =>
                {
                    Process.GetCurrentProcess().Kill();
                });

            // Blocks until the application shuts down.
            app.Run();
        }

        //Migrate settings from the old version
        private static void UpgradeSettings()
        {
            // FirstRun is saved as false after the upgrade, so the next start skips this. It runs
            // again only when a fresh settings file still has FirstRun set.
            if (Settings.Default.FirstRun)
            {
                Tracing.LogInformation("Have upgraded the user settings.");
                // ApplicationSettingsBase.Upgrade copies the user's values from the previous
                // settings version into the current one.
                Settings.Default.Upgrade();
                Settings.Default.FirstRun = false;
                Settings.Default.Save();
            }
        }

        private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            Tracing.LogVerbose("Assembly Loaded: " + args.LoadedAssembly.FullName);
        }

        /// <summary>
        /// Runs for exceptions thrown on the UI dispatcher. It resets the busy state of the current
        /// terminal window, logs the exception, and then picks a handler. Because each cast uses
        /// "as", a subclass goes to its base type's branch, and the first matching branch wins.
        /// Setting Handled stops the exception from shutting down the application.
        /// </summary>
        static void app_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            TEControl currentUIinstance = App.UIHelper.CurrentTEControl;

            // The terminal control may be absent or hosted outside a SmartTerminalWindow. In
            // either case the spinner reset is skipped.
            SmartTerminalWindow currentSTW = currentUIinstance != null ? Window.GetWindow(currentUIinstance) as SmartTerminalWindow : null;

            if (currentSTW != null)
            {
                currentSTW.HideSpinner();
                currentSTW.ShowReady();
            }

            if (currentUIinstance != null)
            {
                //stop the busy
                currentUIinstance.DisableTerminalBuffer();
            }

            Tracing.LogVerbose("APPLICATION_ERROR: " + e.Exception.Message);
            Tracing.LogVerbose("APPLICATION_ERROR: " + e.Exception.StackTrace);

            // handle generic exceptions encountered at the UI
            var exception = e.Exception;

            var userNotSignedOn  = exception as DesktopUserNotSignedOnException;
            var generalException = exception as DesktopGeneralException;
            var keyboardLocked   = exception as DesktopKeyboardLockedException;
            var invalidXmlExp    = exception as DesktopInvalidXmlOrVersionException;
            var responseNull     = exception as DesktopResponseNullException;

            if (userNotSignedOn!=null)
            {
                // App.UIHelper.CurrentTEControl is used here without a null check, unlike the
                // reset above.
                App.UIHelper.CurrentTEControl.ShowSignOnWindow(string.Empty);
            }
            else if (generalException!=null)
            { 
                // DesktopGeneralException
                App.HostContainer.HandleDesktopGeneralException(generalException);
            }
            else if (keyboardLocked!=null)
            {
                // DesktopKeyboardLockedException
                App.HostContainer.HandleDesktopKeyboardLockedException();
            }
            else if (invalidXmlExp!=null)
            {
                // DesktopInvalidXmlOrVersionException
                App.HostContainer.HandleDesktopInvalidXmlOrVersionException();
            }
            else if (responseNull!=null)
            {
                // DesktopResponseNullException
                App.HostContainer.HandleDesktopResponseNullException();
            }
            else
            {
                // Any exception type not listed above gets the full warning window.
                ShowExceptionDialog(e);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Shows the exception message and stack trace in a modal warning window sized to three
        /// quarters of the primary screen. The Report button is shown only when an SMTP host is
        /// set.
        /// </summary>
        public static void ShowExceptionDialog(DispatcherUnhandledExceptionEventArgs e)
        {
            WarningWindow WW = new WarningWindow();

            // IsCancel makes Escape trigger the exit button.
            WW.ExitButton.IsCancel = true;

            WW.Width = SystemParameters.FullPrimaryScreenWidth * 0.75;
            WW.Height = SystemParameters.FullPrimaryScreenHeight * 0.75;
            WW.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            WW.Topmost = false;

            if (Settings.Default.SmtpHost == "")
            {
                //SMTP host is empty, we can't send automated email
                WW.ReportButton.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                WW.ReportButton.Visibility = System.Windows.Visibility.Visible;
            }

            WW.TitleDescription.Inlines.Clear();
            WW.TitleDescription.Inlines.Add(new Bold(new Run(TranslationManager.Instance.Translate("EXCEPTION_WARNING_WINDOW_TITLE").ToString())));
            WW.DescriptionTextBlock.Inlines.Clear();
            WW.DescriptionTextBlock.Inlines.Add(new Bold(new Run(e.Exception.Message)));
            WW.DescriptionTextBlock.Inlines.Add(new LineBreak());
            WW.DescriptionTextBlock.Inlines.Add(new Run(e.Exception.StackTrace));

            // Report opens a prefilled feedback form. The warning window closes only if the user
            // sends the report. Cancelling the form leaves the warning window open.
            WW.ReportButton.Click += new RoutedEventHandler((c, d) =>
                {
                    //application feedback window, update comments the same time
                    SmartDialogInputWindow dialogWindow = new SmartDialogInputWindow();
                    dialogWindow.Title = TranslationManager.Instance.Translate("EXCEPTION_FEEDBACK_TITLE").ToString();

                    //Text box for user input
                    var comments = new System.Text.StringBuilder();
                    comments.Append("Your Name: ");
                    comments.Append(Settings.Default.AgentName);
                    comments.Append(Environment.NewLine);
                    comments.Append("A contact Telephone number or email: ");
                    comments.Append(Settings.Default.AgentEmail);
                    comments.Append(Environment.NewLine);
                    comments.Append(" Your Company Name: ");
                    comments.Append(Environment.NewLine);
                    comments.Append("Comments / Steps to reproduce this error: ");
                    comments.Append(Environment.NewLine);

                    dialogWindow.InputText.Text = comments.ToString ();
                    dialogWindow.Message.Text = TranslationManager.Instance.Translate("EXCEPTION_FEEDBACK").ToString();
                    dialogWindow.ShowDialog();

                    if (!dialogWindow.IsCanceled)
                    {
                        string ps = dialogWindow.InputText.Text;
                        // System information is added to the user's text here.
                        // SendEmailWithException also adds its own copy to the body.
                        ps = ps + App.HostContainer.GetSystemInformation();
                        SendEmailWithException(e, ps);
                        WW.Close();
                    }
                });

            WW.ShowDialog();
        }

        /// <summary>
        /// Emails the exception message, stack trace, system information and comments as one body,
        /// separated by asterisk lines. The mail is sent at high priority with a snapshot of the
        /// current terminal window.
        /// </summary>
        private static void SendEmailWithException(DispatcherUnhandledExceptionEventArgs e, string comments)
        {
            string str = "Smartpoint: Unhandled Exception";

            TEControl ComponentTerminalUI = App.UIHelper.CurrentTEControl;

            //Snapshot per SmartTerminalWindow not the TEControl part since TEcontrol is the same
            BitmapSource appSate = ComponentTerminalUI.GetParentWindow().toBitmapSource(1d);

            string sInfo = App.HostContainer.GetSystemInformation();

            App.HostContainer.SendEmail(e.Exception.Message + "\n" + e.Exception.StackTrace + "\n *****************\n" + sInfo + "\n *****************\n" + comments, str, appSate, MailPriority.High);
        }

    }
}
