// Stand-in for System.Windows.Interactivity.Interaction (Blend behaviours), which no registry here
// serves.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// Holds the behaviors and triggers of an element. The collections are made on first request
    /// and attached to the element at once, so a behavior added to them (in XAML or in code) is
    /// attached and gets OnAttached.
    /// </summary>
    public static class Interaction
    {
        // The attached properties are registered under names other than "Behaviors" and "Triggers"
        // so that XAML reaches the collections through GetBehaviors/GetTriggers, which create them.
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors",
            typeof(BehaviorCollection),
            typeof(Interaction),
            new FrameworkPropertyMetadata(null, OnCollectionChanged));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers",
            typeof(TriggerCollection),
            typeof(Interaction),
            new FrameworkPropertyMetadata(null, OnCollectionChanged));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));

            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));

            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
            }

            return triggers;
        }

        private static void OnCollectionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var oldCollection = args.OldValue as IAttachedObject;
            var newCollection = args.NewValue as IAttachedObject;

            if (oldCollection == newCollection)
            {
                return;
            }

            if (oldCollection != null && oldCollection.AssociatedObject != null)
            {
                oldCollection.Detach();
            }

            if (newCollection != null && obj != null)
            {
                newCollection.Attach(obj);
            }
        }
    }
}
