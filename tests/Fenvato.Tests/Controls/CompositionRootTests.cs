using System.Reflection;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Controls.Bootstrapping;
using Xunit;
using Container = SimpleInjector.Container;

namespace Fenvato.Tests.Controls
{
    public class CompositionRootTests
    {
        /// <summary>
        /// The composition root's backend and service groups, as Register calls them; the groups after
        /// them build WPF screens and styles, which Mono cannot load.
        /// </summary>
        [Fact]
        public void TheCompositionRootBuildsTheBackendService()
        {
            var container = new Container();
            foreach (var group in new[] { "RegisterBackendServices", "RegisterServices" })
            {
                typeof(SimpleInjectorConfig).GetMethod(group, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { container });
            }

            Assert.IsType<Fenvato.BackendService.BackendService>(container.GetInstance<IBackendService>());
        }
    }
}
