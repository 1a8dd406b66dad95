namespace Fenvato.GallaDor.Container
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Autofac;
    using Fenvato.GallaDor.Business.Services;
    using Fenvato.GallaDor.Data.Interfaces;
    using Fenvato.GallaDor.Data.Repositories;
    using Fenvato.GallaDor.Framework;
    using Fenvato.GallaDor.Utils.Logging;
    using Fenvato.Smartpanel.Enumerations;
    using Fenvato.Smartpanel.Interfaces.Models.Air;
    using Fenvato.Smartpanel.Models.Air;
    using Fenvato.Smartpoint.Enterprise.Helpers;

    /// <summary>
    /// The container the PNR Assist framework and the enterprise plug-ins resolve their services
    /// and models from. Initialized once the plug-ins are loaded, it holds every class of the
    /// GallaDor assemblies and of the loaded assemblies built on them that implements the interface of
    /// its own name (FlowService as IFlowService, TenantRepository as ITenantRepository, ...):
    /// services, repositories, managers and helpers are shared (one instance), models are new at
    /// each resolution.
    /// </summary>
    public static class PnrAssistContainer
    {
        private static readonly object Padlock = new object();

        private static readonly string[] SharedSuffixes = { "Service", "Repository", "Manager", "Helper", "Checker", "Wrapper" };

        /// <summary>
        /// Gets the container; null until <see cref="Initialize"/> ran.
        /// </summary>
        public static IContainer Instance { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the container was built.
        /// </summary>
        public static bool IsInitialized => Instance != null;

        /// <summary>
        /// Gets the builder the plug-ins register their own types in (from their constructors,
        /// before they are loaded); <see cref="Initialize"/> builds the container from it, and
        /// what a plug-in registered stays the default of its service.
        /// </summary>
        public static ContainerBuilder Builder { get; } = new ContainerBuilder();

        /// <summary>
        /// Builds the container from the GallaDor assemblies and the loaded assemblies built on them
        /// (the plug-ins'); a second call keeps the container already built.
        /// </summary>
        public static void Initialize()
        {
            lock (Padlock)
            {
                if (Instance != null)
                {
                    return;
                }

                var assemblies = new List<Assembly>
                {
                    typeof(SmartpointCoreService).Assembly,
                    typeof(FlowService).Assembly,
                    typeof(TenantRepository).Assembly,
                    typeof(LoggingHandler).Assembly
                };
                assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && IsFrameworkBased(a)));

                var builder = Builder;

                // A template's columns are the air search's, as the template manager builds them;
                // 010 and 011 name their own modality when they resolve them.
                builder.RegisterType<ColumnsVisibilityModel>().As<IColumnsVisibilityModel>().PreserveExistingDefaults()
                    .WithParameter("visibilityModality", ColumnsVisibilityModality.AirSearchVisibilityMode);
                foreach (var assembly in assemblies.Distinct())
                {
                    foreach (var type in LoadableTypes(assembly).Where(IsComponent))
                    {
                        var contract = OwnInterface(type);
                        var registration = builder.RegisterType(type).As(contract).PreserveExistingDefaults();
                        if (SharedSuffixes.Any(suffix => type.Name.EndsWith(suffix, StringComparison.Ordinal)))
                        {
                            registration.SingleInstance();
                        }
                    }
                }

                // The PNR Assist status manager is taken by its class.
                builder.RegisterType<Fenvato.GallaDor.Business.Managers.PnrAssistStatusManager>().AsSelf().SingleInstance();

                Instance = builder.Build();

                // The tenant switches (TenantHelper) are read from the enterprise data's tenant.
                TenantHelper.Instance.TenantRepository = Instance.Resolve<ITenantRepository>();
            }
        }

        /// <summary>
        /// Whether <paramref name="assembly"/> is an assembly of the PNR Assist or smart panel
        /// framework or built on it (it references one of their assemblies), whatever its own file
        /// name (the smart panel core is 0098.00.Smartpanel.Core, its rail tab 0105.00.Smartpanel.Rail):
        /// only those hold classes implementing the framework's interfaces.
        /// </summary>
        private static bool IsFrameworkBased(Assembly assembly)
        {
            bool IsFramework(string name) => name.StartsWith("Fenvato.GallaDor.", StringComparison.Ordinal) || name.StartsWith("Fenvato.Smartpanel.", StringComparison.Ordinal);
            return IsFramework(assembly.GetName().Name) || assembly.GetReferencedAssemblies().Any(reference => IsFramework(reference.Name));
        }

        private static bool IsComponent(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type.IsPublic && OwnInterface(type) != null
                    && type.GetConstructors().Length > 0;
            }
            catch (Exception exception) when (exception is TypeLoadException || exception is System.IO.FileNotFoundException)
            {
                // A type that cannot be loaded here (one built on WPF where WPF is missing) is no
                // component.
                return false;
            }
        }

        /// <summary>The interface named after <paramref name="type"/> ("I" and its name, in any case: CrypticFactory as ICrypticfactory) that it implements; null when none.</summary>
        private static Type OwnInterface(Type type)
        {
            return type.GetInterfaces().FirstOrDefault(i => string.Equals(i.Name, "I" + type.Name, StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }
    }
}
