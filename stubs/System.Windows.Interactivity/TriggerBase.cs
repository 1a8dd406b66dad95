// Stand-in for System.Windows.Interactivity.TriggerBase (Blend triggers), which no registry here
// serves.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Something that, once attached to an element, runs its <see cref="Actions"/> when it fires.
    /// The actions are attached to the same element as the trigger.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable, IAttachedObject
    {
        // The actions are a value of the trigger, so they (and the bindings of their properties)
        // take the data context of the element the trigger is on.
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            "Actions",
            typeof(TriggerActionCollection),
            typeof(TriggerBase),
            new FrameworkPropertyMetadata(null));

        private DependencyObject associatedObject;

        protected TriggerBase()
        {
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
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

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)GetValue(ActionsPropertyKey.DependencyProperty); }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }

            if (associatedObject != null)
            {
                throw new InvalidOperationException("A trigger can be attached to only one object.");
            }

            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();

            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();

            WritePreamble();
            associatedObject = null;
            WritePostscript();

            Actions.Detach();
        }

        /// <summary>Runs every action of the trigger, in order, with <paramref name="parameter"/>.</summary>
        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }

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
