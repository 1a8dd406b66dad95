// Stand-in for Caliburn.Micro.IWindowManager and WindowManager (Caliburn.Micro 3), which no
// registry here serves.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>Shows view models in windows.</summary>
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    /// <summary>
    /// Finds the view of a view model, puts it in a window (unless the view is a window), binds
    /// the window to the model, applies the settings (each key names a window property to set)
    /// and activates the model when shown.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, context, settings).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context, settings).Show();
        }

        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            Window window = EnsureWindow(ViewLocator.LocateForModel(rootModel, null, context), isDialog);
            ViewModelBinder.Bind(rootModel, window, context);
            ApplySettings(window, settings);

            if (rootModel is IActivate activate)
            {
                activate.Activate();
            }

            return window;
        }

        private static Window EnsureWindow(UIElement view, bool isDialog)
        {
            var window = view as Window;
            if (window == null)
            {
                window = new Window
                {
                    Content = view,
                    SizeToContent = SizeToContent.WidthAndHeight
                };
            }

            Window owner = isDialog ? ActiveWindow() : null;
            if (owner != null && owner != window)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            return window;
        }

        private static Window ActiveWindow()
        {
            return Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
        }

        private static void ApplySettings(object target, IDictionary<string, object> settings)
        {
            if (settings == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> pair in settings)
            {
                // Keys that name no property of the window are left for the caller.
                var property = target.GetType().GetProperty(pair.Key);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, pair.Value, null);
                }
            }
        }
    }
}
