namespace Fenvato.Smartpanel.Core.Helpers.PushBindingExtension
{
    using System.Collections.Specialized;
    using System.Windows;

    /// <summary>
    /// Push Binding Collection
    /// </summary>
    /// <seealso cref="System.Windows.FreezableCollection&lt;Fenvato.Smartpanel.Core.Helpers.PushBindingExtension.PushBinding&gt;" />
    public class PushBindingCollection : FreezableCollection<PushBinding>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PushBindingCollection" /> class.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        public PushBindingCollection(FrameworkElement targetObject)
        {
            // Every binding added later is wired to this element, fixed here for the collection's
            // lifetime.
            this.TargetObject = targetObject;
            ((INotifyCollectionChanged)this).CollectionChanged += this.CollectionChanged;
        }

        /// <summary>
        /// Gets the target object.
        /// </summary>
        /// <value>
        /// The target object.
        /// </value>
        public FrameworkElement TargetObject { get; private set; }

        /// <summary>
        /// Collections the changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        public void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only added items are set up against the target element; other collection actions do
            // nothing here.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (PushBinding newItem in e.NewItems)
                {
                    newItem.SetupTargetBinding(this.TargetObject);
                }
            }
        }
    }
}
