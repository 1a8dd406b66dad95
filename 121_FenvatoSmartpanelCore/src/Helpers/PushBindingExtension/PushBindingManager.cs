namespace Fenvato.Smartpanel.Core.Helpers.PushBindingExtension
{
    using System.Windows;

    /// <summary>
    /// Push Binding Manager
    /// </summary>
    public class PushBindingManager
    {
        /// <summary>
        /// The push bindings property
        /// </summary>
        private static DependencyProperty pushBindingsProperty =
            DependencyProperty.RegisterAttached(
                "PushBindingsInternal",
                typeof(PushBindingCollection),
                typeof(PushBindingManager),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Gets the push bindings.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public static PushBindingCollection GetPushBindings(FrameworkElement obj)
        {
            // The collection is made on first read, so each element gets its own collection tied
            // to itself rather than a shared default.
            if (obj.GetValue(pushBindingsProperty) == null)
            {
                obj.SetValue(pushBindingsProperty, new PushBindingCollection(obj));
            }

            return (PushBindingCollection)obj.GetValue(pushBindingsProperty);
        }

        /// <summary>
        /// Sets the push bindings.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetPushBindings(FrameworkElement obj, PushBindingCollection value)
        {
            // A replacement collection keeps the target element it was constructed with, which
            // need not be obj.
            obj.SetValue(pushBindingsProperty, value);
        }
    }
}
