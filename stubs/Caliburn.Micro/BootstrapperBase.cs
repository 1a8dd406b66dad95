// Stand-in for Caliburn.Micro.BootstrapperBase and AssemblySource (Caliburn.Micro 3), which no
// registry here serves.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>The assemblies searched for views.</summary>
    public static class AssemblySource
    {
        public static readonly ObservableCollection<Assembly> Instance = new ObservableCollection<Assembly>();
    }

    /// <summary>
    /// Starts the framework for an application: names the UI thread, collects the view
    /// assemblies, lets the subclass configure its container, points IoC at it, and (when it uses
    /// the WPF application) shows the root view when the application starts.
    /// </summary>
    public abstract class BootstrapperBase
    {
        private readonly bool useApplication;
        private bool isInitialized;

        protected BootstrapperBase(bool useApplication = true)
        {
            this.useApplication = useApplication;
        }

        /// <summary>Starts the framework; later calls do nothing.</summary>
        public void Initialize()
        {
            if (isInitialized)
            {
                return;
            }

            isInitialized = true;

            Execute.InitializeWithDispatcher();

            foreach (Assembly assembly in SelectAssemblies().Where(a => !AssemblySource.Instance.Contains(a)))
            {
                AssemblySource.Instance.Add(assembly);
            }

            if (useApplication && Application.Current != null)
            {
                Application.Current.Startup += OnStartup;
            }

            Configure();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
        }

        /// <summary>Sets up the container and conventions.</summary>
        protected virtual void Configure()
        {
        }

        /// <summary>The assemblies that hold views; by default the bootstrapper's own.</summary>
        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        /// <summary>Called when the application starts (only when the bootstrapper uses it).</summary>
        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        /// <summary>Shows the view model's view in a window, through the window manager.</summary>
        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            var windowManager = IoC.Get<IWindowManager>();
            windowManager.ShowWindow(IoC.GetInstance(typeof(TViewModel), null), null, settings);
        }
    }
}
