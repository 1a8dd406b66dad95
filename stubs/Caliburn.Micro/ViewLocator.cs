// Stand-in for Caliburn.Micro.ViewLocator, ViewModelBinder and ConventionManager
// (Caliburn.Micro 3), which no registry here serves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>Finds and creates the view of a view model.</summary>
    public static class ViewLocator
    {
        /// <summary>
        /// Gives the view type for a model type (display location and context as passed to
        /// <see cref="LocateForModel"/>). By default the model's full name with "ViewModel" turned
        /// into "View", searched in the model's assembly and the assemblies of AssemblySource.
        /// </summary>
        public static Func<Type, DependencyObject, object, Type> LocateTypeForModelType = (modelType, displayLocation, context) =>
        {
            string viewTypeName = modelType.FullName.Replace("ViewModel", "View");
            return new[] { modelType.Assembly }
                .Concat(AssemblySource.Instance)
                .Select(assembly => assembly.GetType(viewTypeName, false))
                .FirstOrDefault(type => type != null && type != modelType);
        };

        internal static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            // A view the model already has is reused unless it is a window or sits in another
            // element already.
            if (model is IViewAware viewAware && viewAware.GetView(context) is UIElement existing
                && !(existing is Window) && (existing as FrameworkElement)?.Parent == null)
            {
                return existing;
            }

            Type viewType = LocateTypeForModelType(model.GetType(), displayLocation, context);
            if (viewType == null)
            {
                return new TextBlock { Text = "Cannot find view for " + model.GetType() + "." };
            }

            return GetOrCreateViewType(viewType);
        }

        private static UIElement GetOrCreateViewType(Type viewType)
        {
            // The container is asked first, so views it holds (for example as singletons) are used.
            UIElement view = IoC.GetAllInstances(viewType).FirstOrDefault() as UIElement;
            if (view != null)
            {
                InitializeComponent(view);
                return view;
            }

            if (viewType.IsInterface || viewType.IsAbstract || !typeof(UIElement).IsAssignableFrom(viewType))
            {
                return new TextBlock { Text = "Cannot create " + viewType.FullName + "." };
            }

            view = (UIElement)Activator.CreateInstance(viewType);
            InitializeComponent(view);
            return view;
        }

        /// <summary>
        /// Loads the markup of a view whose constructor does not: calls its InitializeComponent,
        /// which loads the markup only once.
        /// </summary>
        private static void InitializeComponent(object view)
        {
            view.GetType()
                .GetMethod("InitializeComponent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
                ?.Invoke(view, null);
        }
    }

    /// <summary>Joins a view to its view model.</summary>
    internal static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
            }

            if (viewModel is IViewAware viewAware)
            {
                viewAware.AttachView(view, context);
            }
        }
    }

    public static class ConventionManager
    {
        /// <summary>The property of the type with the name, matched without regard to case.</summary>
        public static PropertyInfo GetPropertyCaseInsensitive(Type type, string propertyName)
        {
            IEnumerable<Type> types = new[] { type }.Concat(type.IsInterface ? type.GetInterfaces() : Type.EmptyTypes);
            return types
                .SelectMany(t => t.GetProperties())
                .FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
