/*
 * Runs the activation client against an ActivationServiceStandIn whose URL replaces the client's
 * service address in the settings. The application name is unique to each test instance. A refusal
 * is checked three ways: the operations the service received, the caption of the message box the
 * client shows, and the absence of a Signature value in the registry. Dispose shuts the service
 * down and removes the application's registry key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ActivationService;
using Fenvato.Activation.Client;
using Xunit;

namespace Fenvato.Tests.Activation
{
    public class ActivationRefusalTests : IDisposable
    {
        private readonly ActivationServiceStandIn service = new ActivationServiceStandIn();
        /// <summary>
        /// The GUID suffix gives each run its own registry key under Software\Fenvato\Scripts.
        /// </summary>
        private readonly string application = "ActivationTest" + Guid.NewGuid().ToString("N");

        public ActivationRefusalTests()
        {
            // Set in the constructor, so the client's settings point at the local service before
            // any test runs.
            Fenvato.Activation.Client.Properties.Settings.Default["Fenvato_Activation_Client_ActivationService_ActivationServiceV2"] = service.Url;
        }

        public void Dispose()
        {
            service.Dispose();
            // Passing false means no exception when the key was never created, which is the
            // expected case after a refusal.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Fenvato\Scripts\" + application, false);
        }

        [Fact]
        public void An_unregistered_application_asks_the_service_is_refused_and_does_not_run()
        {
            var messages = new List<string>();
            // The refusal is told to the agent in a message box; its caption is read and it is closed here.
            var closer = new Timer { Interval = 200 };
            // A WinForms timer ticks only while a message loop runs; the modal message box
            // provides one, so the tick can record and close the box that ProcessActivation is
            // blocked on.
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    messages.Add(form.Text);
                    form.Close();
                }
            };

            bool activated;
            try
            {
                closer.Start();
                // The call returns only after the tick has closed the message box.
                activated = new Fenvato.Activation.Client.Activation(false)
                    .ProcessActivation(application, new Version(1, 2, 0, 0), "00ABC1", "7XK1", new Version(4, 0), "TestOS");
            }
            finally
            {
                // Stopping in finally keeps the timer from ticking after the call, even if the
                // call throws.
                closer.Stop();
            }

            Assert.False(activated);
            // A single ActivateProduct entry shows that the client made no further service call
            // after the refusal.
            Assert.Equal(new[] { "ActivateProduct" }, service.Operations);
            // the agent is told, in a message under the application's name
            Assert.Equal(new[] { application }, messages);
            Assert.Null(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Fenvato\Scripts\" + application, "Signature", null));
        }
    }
}
