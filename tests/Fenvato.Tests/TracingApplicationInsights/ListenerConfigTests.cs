using System;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;
using Fenvato.Tests.Smartpoint;
using Fenvato.Tracing.ApplicationInsightsListener;
using Xunit;

namespace Fenvato.Tests.TracingApplicationInsights
{
    /// <summary>
    /// The trace listener (145) with the program's config as it ships (Fenvato.Smartpoint.exe.config,
    /// read in an application domain of its own): its key settings hold no key, so the listener
    /// stays off, and a hybrid browser opens with an empty desktop session id.
    /// </summary>
    public class ListenerConfigTests
    {
        [Fact]
        public void With_the_programs_config_the_listener_stays_off()
        {
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = SmartpointProgram.OutputFolder("Fenvato.Smartpoint.exe.config")
            };
            AppDomain domain = AppDomain.CreateDomain("SmartpointConfig", null, setup);
            try
            {
                var probe = (ListenerProbe)domain.CreateInstanceAndUnwrap(typeof(ListenerProbe).Assembly.FullName, typeof(ListenerProbe).FullName);

                Assert.Equal(string.Empty, probe.DesktopSessionId());
                Assert.Null(probe.InstrumentationKey());
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public sealed class ListenerProbe : MarshalByRefObject
        {
            public string DesktopSessionId()
            {
                return ApplicationsInsightsTraceListenerWrapper.GetDesktopSessionId();
            }

            public string InstrumentationKey()
            {
                return ApplicationsInsightsTraceListener.GetConnectionString();
            }
        }
    }
}
