// Stand-in for Caliburn.Micro.View (Caliburn.Micro 3: the View.Model and View.Context attached
// properties), which no registry here serves.
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// Shows the view of a view model inside an element: setting View.Model on a content control
    /// finds the model's view (for the View.Context, when one is set), binds it to the model and
    /// makes it the control's content.
    /// </summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model",
            typeof(object),
            typeof(View),
            new PropertyMetadata(null, OnModelOrContextChanged));

        public static readonly DependencyProperty ContextProperty = DependencyProperty.RegisterAttached(
            "Context",
            typeof(object),
            typeof(View),
            new PropertyMetadata(null, OnModelOrContextChanged));

        public static object GetModel(DependencyObject d)
        {
            return d.GetValue(ModelProperty);
        }

        public static void SetModel(DependencyObject d, object value)
        {
            d.SetValue(ModelProperty, value);
        }

        public static object GetContext(DependencyObject d)
        {
            return d.GetValue(ContextProperty);
        }

        public static void SetContext(DependencyObject d, object value)
        {
            d.SetValue(ContextProperty, value);
        }

        private static void OnModelOrContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var host = d as ContentControl;
            if (host == null)
            {
                return;
            }

            object model = GetModel(d);
            if (model == null)
            {
                host.Content = null;
                return;
            }

            object context = GetContext(d);
            UIElement view = ViewLocator.LocateForModel(model, d, context);
            ViewModelBinder.Bind(model, view, context);
            host.Content = view;
        }
    }
}
