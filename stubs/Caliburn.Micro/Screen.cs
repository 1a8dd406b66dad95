// Stand-in for Caliburn.Micro.Screen and the view-aware and activation parts of it
// (Caliburn.Micro 3), which no registry here serves.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>A view model that is told when a view is attached to it.</summary>
    internal interface IViewAware
    {
        void AttachView(object view, object context);

        object GetView(object context = null);
    }

    /// <summary>A view model that is activated when it is shown.</summary>
    internal interface IActivate
    {
        void Activate();
    }

    /// <summary>
    /// A view model with a life cycle: initialized on its first activation, and told when its
    /// view is loaded.
    /// </summary>
    public class Screen : PropertyChangedBase, IViewAware, IActivate
    {
        private static readonly object DefaultContext = new object();

        private readonly Dictionary<object, WeakReference> views = new Dictionary<object, WeakReference>();
        private bool isInitialized;

        /// <summary>The view attached for the context (null for the default view), if it is still alive.</summary>
        public virtual object GetView(object context = null)
        {
            WeakReference view;
            return views.TryGetValue(context ?? DefaultContext, out view) ? view.Target : null;
        }

        void IViewAware.AttachView(object view, object context)
        {
            views[context ?? DefaultContext] = new WeakReference(view);
            CallOnViewLoaded(view);
        }

        void IActivate.Activate()
        {
            if (!isInitialized)
            {
                isInitialized = true;
                OnInitialize();
            }
        }

        /// <summary>Called once, on the first activation.</summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>Called when an attached view has been loaded.</summary>
        protected virtual void OnViewLoaded(object view)
        {
        }

        private void CallOnViewLoaded(object view)
        {
            var element = view as FrameworkElement;
            if (element == null || element.IsLoaded)
            {
                OnViewLoaded(view);
                return;
            }

            RoutedEventHandler handler = null;
            handler = (sender, args) =>
            {
                element.Loaded -= handler;
                OnViewLoaded(view);
            };
            element.Loaded += handler;
        }
    }
}
