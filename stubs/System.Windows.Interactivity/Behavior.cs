// Stand-in for System.Windows.Interactivity.Behavior and Behavior<T> (Blend behaviours), which no
// registry here serves.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// A piece of behaviour that is attached to one element: Attach records the element and calls
    /// OnAttached, Detach calls OnDetaching and forgets the element.
    /// </summary>
    public abstract class Behavior : Animatable, IAttachedObject
    {
        private readonly Type associatedType;
        private DependencyObject associatedObject;

        internal Behavior(Type associatedType)
        {
            this.associatedType = associatedType;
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

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }

            if (associatedObject != null)
            {
                throw new InvalidOperationException("A behavior can be attached to only one object.");
            }

            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(
                    string.Format("{0} cannot be attached to a {1}; it needs a {2}.", GetType().Name, dependencyObject.GetType().Name, associatedType.Name));
            }

            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();

            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();

            WritePreamble();
            associatedObject = null;
            WritePostscript();
        }

        /// <summary>Called after the behavior is attached to its AssociatedObject.</summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>Called before the behavior is detached from its AssociatedObject.</summary>
        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>A behavior that can only be attached to elements of type <typeparamref name="T"/>.</summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}
