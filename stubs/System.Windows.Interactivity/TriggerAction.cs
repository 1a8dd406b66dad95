// Stand-in for System.Windows.Interactivity.TriggerAction (Blend triggers), which no registry here
// serves.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    /// <summary>Something a trigger runs; it is attached to the trigger's element.</summary>
    public abstract class TriggerAction : Animatable, IAttachedObject
    {
        private DependencyObject associatedObject;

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
                throw new InvalidOperationException("An action can be attached to only one object.");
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

        internal void CallInvoke(object parameter)
        {
            // Runs Invoke on every call; Blend's TriggerAction also has an IsEnabled property and
            // skips a disabled action at this point.
            Invoke(parameter);
        }

        /// <summary>Does the action's work; <paramref name="parameter"/> is what the trigger passes.</summary>
        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
