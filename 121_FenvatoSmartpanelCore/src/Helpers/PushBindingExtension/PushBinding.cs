namespace Fenvato.Smartpanel.Core.Helpers.PushBindingExtension
{
    using System.Windows;

    /// <summary>
    /// One binding of a <see cref="PushBindingCollection"/>: tied to the element whose collection
    /// it is added to.
    /// </summary>
    public class PushBinding : Freezable
    {
        private FrameworkElement targetObject;

        /// <summary>
        /// Ties this binding to the element that holds the collection.
        /// </summary>
        /// <param name="targetObject">The element.</param>
        public void SetupTargetBinding(FrameworkElement targetObject)
        {
            this.targetObject = targetObject;
        }

        protected override Freezable CreateInstanceCore()
        {
            return new PushBinding();
        }
    }
}
