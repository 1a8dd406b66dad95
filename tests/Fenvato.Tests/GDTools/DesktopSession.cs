using System;
using ElsavanDesktop;
using Xunit;

namespace Fenvato.Tests.GDTools
{
    /// <summary>
    /// The stand-in Elsavan Desktop on a free loopback port, with the GD tools' DesktopApiPort
    /// setting pointed at it for the test's lifetime.
    /// </summary>
    public sealed class DesktopSession : IDisposable
    {
        public DesktopSession()
        {
            Desktop = new ElsavanDesktopStandIn(0);
            Fenvato.GDTools.Properties.Settings.Default["DesktopApiPort"] = Desktop.Port;
        }

        public ElsavanDesktopStandIn Desktop { get; private set; }

        public void Dispose()
        {
            Desktop.Dispose();
        }
    }
}
