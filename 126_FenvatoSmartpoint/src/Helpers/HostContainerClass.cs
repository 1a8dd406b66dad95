using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// The host container under its older name: <c>App.HostContainer</c>. It is the
    /// <see cref="CoreHelper"/> (same plug-ins, storage and subscribers), with the members the
    /// older plug-ins call.
    /// </summary>
    public class HostContainerClass : CoreHelper
    {
        /// <summary>
        /// Gets or sets the Smartpoint window that has the focus.
        /// </summary>
        public static ISmartpointWindow CurrentSmartpointWindow { get; set; }

        /// <summary>
        /// Gets or sets the window handle of the Smartpoint window that has the focus.
        /// </summary>
        public static IntPtr CurrentWindowHandle { get; set; }

        public event EventHandler<HostContainerEventArgs> SmartpointReady
        {
            add { Shared.LegacySmartpointReady += value; }
            remove { Shared.LegacySmartpointReady -= value; }
        }

        public event EventHandler<HostContainerEventArgs> Idle
        {
            add { Shared.LegacyIdle += value; }
            remove { Shared.LegacyIdle -= value; }
        }

        public new event EventHandler<HostContainerEventArgs> OnSendEntryInTE
        {
            add { Shared.LegacySendEntryInTE += value; }
            remove { Shared.LegacySendEntryInTE -= value; }
        }

        /// <summary>
        /// Gets the tab stop character.
        /// </summary>
        public string TABSTOP
        {
            get { return this.TabStopCharacter; }
        }

        /// <summary>
        /// Gets whether anything waits for the Smartpoint-ready notification.
        /// </summary>
        public bool AnySmartpointReadySubscriber
        {
            get { return Shared.LegacySmartpointReady != null || AnySmartpointReadySubscribers; }
        }

        /// <summary>
        /// Gets or sets the keyboard mappings read from KeyboardMappings.xml.
        /// </summary>
        public List<KeyboardMapping> AvailableKeyboardMappings
        {
            get { return Shared.KeyboardMappings; }
            set { Shared.KeyboardMappings = value; }
        }

        /// <summary>
        /// Writes a timing line of the older plug-ins to the trace log.
        /// </summary>
        public static void Log(string message)
        {
            Tracing.LogVerbose(message);
        }

        /// <summary>
        /// The keyboard mapping named <paramref name="name"/>; else the one applied by default.
        /// </summary>
        public KeyboardMapping GetKeyboardMapping(string name)
        {
            var mappings = this.AvailableKeyboardMappings ?? new List<KeyboardMapping>();
            return mappings.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? mappings.FirstOrDefault(m => m.ApplyAsDefault);
        }

        /// <summary>
        /// Tells the subscribers the program is ready.
        /// </summary>
        public void TriggerSmartrunReadyEvent()
        {
            var legacy = Shared.LegacySmartpointReady;
            if (legacy != null)
            {
                legacy(this, new HostContainerEventArgs());
            }

            this.RaiseSmartpointReady();
        }

        /// <summary>
        /// Tells the subscribers no entry has been made for the idle time.
        /// </summary>
        public void TriggerIdle()
        {
            var legacy = Shared.LegacyIdle;
            if (legacy != null)
            {
                legacy(this, new HostContainerEventArgs());
            }

            this.RaiseIdle();
        }

        /// <summary>
        /// Tells the subscribers a user signed on from <paramref name="sender"/>.
        /// </summary>
        public void TriggerUserSignedOn(object sender)
        {
            this.RaiseOnUserSignedOn(sender);
        }

        /// <summary>
        /// Puts the window layout back to the factory default (asks first).
        /// </summary>
        public void DoRevertToFactoryDefault()
        {
            if (MessageBox.Show("Your window positions will be reset to the factory default and Smartpoint will restart. Continue?", "SmartPoint", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.RevertToFactoryDefaults();
            }
        }

        /// <summary>
        /// Puts the window layout back to the factory default and restarts.
        /// </summary>
        public void RevertToFactoryDefaults()
        {
            this.ResetWindowsPositionsAndSettings();
        }

        /// <summary>
        /// Machine, program and terminal facts for a problem report.
        /// </summary>
        public string GetSystemInformation()
        {
            var info = new StringBuilder();
            info.AppendLine("Smartpoint version: " + SmartpoinBuildVersion);
            info.AppendLine("Machine: " + Environment.MachineName);
            info.AppendLine("User: " + Environment.UserName);
            info.AppendLine("Operating system: " + Environment.OSVersion);
            info.AppendLine(".NET: " + Environment.Version);
            info.AppendLine("Memory used: " + this.GetSmartpointUsedMemory().ToString(CultureInfo.InvariantCulture) + " bytes");
            info.AppendLine("Desktop: " + this.GetCurrentDesktopEnvironment);
            info.AppendLine("Plugins loaded: " + this.Plugins.Count.ToString(CultureInfo.InvariantCulture));
            foreach (HostPlugin plugin in this.Plugins.OfType<HostPlugin>())
            {
                info.AppendLine("  " + plugin.AssemblyName + " " + plugin.Version + "." + plugin.Build + (plugin.IsEnabled ? string.Empty : " (disabled)"));
            }

            return info.ToString();
        }

        /// <summary>
        /// Asks the agent for feedback and mails it with the system information.
        /// </summary>
        public void ProvideFeedBack()
        {
            var dialog = new SmartDialogInputWindow();
            dialog.Title = "Smartpoint feedback";
            dialog.Message.Text = "Tell us what you think of Smartpoint:";
            dialog.ShowDialog();
            if (!dialog.IsCanceled)
            {
                this.SendEmail(dialog.InputText.Text + Environment.NewLine + this.GetSystemInformation(), "Smartpoint: Feedback", null, MailPriority.Normal);
            }
        }

        /// <summary>
        /// Mails a report through the configured SMTP host to the feedback address, with a
        /// screenshot of the program when one is given. Nothing is sent without an SMTP host.
        /// </summary>
        public void SendEmail(string body, string subject, BitmapSource screenshot, MailPriority priority)
        {
            if (string.IsNullOrEmpty(Settings.Default.SmtpHost) || string.IsNullOrEmpty(Settings.Default.FeedbackEmailAddress))
            {
                Tracing.LogWarning("No SMTP host or feedback address is configured; the report was not sent.");
                return;
            }

            using (var message = new MailMessage())
            {
                message.From = new System.Net.Mail.MailAddress(string.IsNullOrEmpty(Settings.Default.AgentEmail) ? Settings.Default.FeedbackEmailAddress : Settings.Default.AgentEmail);
                message.To.Add(Settings.Default.FeedbackEmailAddress);
                message.Subject = subject;
                message.Body = body;
                message.Priority = priority;

                MemoryStream image = null;
                if (screenshot != null)
                {
                    image = new MemoryStream();
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(screenshot));
                    encoder.Save(image);
                    image.Position = 0;
                    message.Attachments.Add(new Attachment(image, "Smartpoint.png", "image/png"));
                }

                using (var client = new SmtpClient(Settings.Default.SmtpHost))
                {
                    client.UseDefaultCredentials = true;
                    client.Send(message);
                }

                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// A general desktop error: shown in the current terminal.
        /// </summary>
        public void HandleDesktopGeneralException(DesktopGeneralException exception)
        {
            Tracing.LogError(exception, "Desktop general error.");
            ShowInTerminal(exception.Message);
        }

        /// <summary>
        /// The desktop answered with XML it does not understand, or runs in an unsupported version.
        /// </summary>
        public void HandleDesktopInvalidXmlOrVersionException()
        {
            ShowInTerminal("INVALID REQUEST OR UNSUPPORTED DESKTOP VERSION");
        }

        /// <summary>
        /// The host keyboard is locked.
        /// </summary>
        public void HandleDesktopKeyboardLockedException()
        {
            ShowInTerminal("KEYBOARD LOCKED - PRESS RESET AND TRY AGAIN");
        }

        /// <summary>
        /// The desktop gave no response.
        /// </summary>
        public void HandleDesktopResponseNullException()
        {
            ShowInTerminal("NO RESPONSE FROM HOST - TRY AGAIN");
        }

        private static void ShowInTerminal(string message)
        {
            if (UIHelper.Instance.CurrentTEControl != null)
            {
                UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl, true);
            }
            else
            {
                UIHelper.Instance.ShowMessageBox(message, MessageBoxImage.Warning);
            }
        }
    }
}
