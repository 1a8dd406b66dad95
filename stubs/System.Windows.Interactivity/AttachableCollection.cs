// Stand-in for System.Windows.Interactivity.AttachableCollection<T> (Blend behaviours), which no
// registry here serves.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// A collection that is attached to one host element; every item in it is attached to that
    /// host too, items added later are attached when added, and removed items are detached.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
        where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> attachedItems = new List<T>();
        private DependencyObject associatedObject;

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        protected DependencyObject AssociatedObject
        {
            get
            {
                ReadPreamble();
                return associatedObject;
            }
        }

        DependencyObject IAttachedObject.AssociatedObject
        {
            get { return AssociatedObject; }
        }

        /// <summary>
        /// Unlike the library, this sets the associated object even when the element is in design
        /// mode, and it gives derived classes no OnAttached, OnDetaching, ItemAdded or ItemRemoved
        /// hooks to override.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }

            if (associatedObject != null)
            {
                throw new InvalidOperationException("The collection is already attached to another object.");
            }

            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();

            foreach (T item in this)
            {
                AttachItem(item);
            }
        }

        public void Detach()
        {
            foreach (T item in attachedItems.ToArray())
            {
                DetachItem(item);
            }

            WritePreamble();
            associatedObject = null;
            WritePostscript();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    DetachItem(item);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset (Clear) names no old items: detach whatever is no longer in the list.
                foreach (T item in attachedItems.ToArray())
                {
                    if (!Contains(item))
                    {
                        DetachItem(item);
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems)
                {
                    AttachItem(item);
                }
            }
        }

        private void AttachItem(T item)
        {
            // An item that is already in attachedItems is skipped, so adding the same instance
            // twice leaves it attached once; the library instead throws InvalidOperationException
            // when the same instance is added to the collection a second time.
            if (associatedObject == null || item == null || attachedItems.Contains(item))
            {
                return;
            }

            attachedItems.Add(item);
            item.Attach(associatedObject);
        }

        private void DetachItem(T item)
        {
            if (item == null || !attachedItems.Remove(item))
            {
                return;
            }

            item.Detach();
        }
    }

    /// <summary>The behaviors of one element (see <see cref="Interaction.GetBehaviors"/>).</summary>
    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        internal BehaviorCollection()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }
    }

    /// <summary>The triggers of one element (see <see cref="Interaction.GetTriggers"/>).</summary>
    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        internal TriggerCollection()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection();
        }
    }

    /// <summary>The actions that one trigger runs.</summary>
    public class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        internal TriggerActionCollection()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerActionCollection();
        }
    }
}
