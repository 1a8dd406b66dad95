// Stand-in for System.Windows.Interactivity.EventTrigger (Blend triggers), which no registry here
// serves.
using System.Reflection;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Runs its actions each time the element it is attached to raises the event named by
    /// <see cref="EventName"/>; the event arguments are passed to the actions.
    /// </summary>
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            nameof(EventName),
            typeof(string),
            typeof(EventTrigger),
            new FrameworkPropertyMetadata("Loaded", OnEventNameChanged));

        private static readonly MethodInfo OnEventMethod =
            typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        private object hookedSource;
        private EventInfo hookedEvent;
        private Delegate hookedHandler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Listens only on the associated object; Blend's EventTrigger can also take its event
            // source from SourceObject or SourceName and rehooks when those change.
            HookEvent(AssociatedObject, EventName);
        }

        protected override void OnDetaching()
        {
            UnhookEvent();
            base.OnDetaching();
        }

        private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            if (trigger.AssociatedObject == null)
            {
                return;
            }

            trigger.UnhookEvent();
            trigger.HookEvent(trigger.AssociatedObject, (string)e.NewValue);
        }

        private void HookEvent(object source, string eventName)
        {
            if (source == null || string.IsNullOrEmpty(eventName))
            {
                return;
            }

            EventInfo eventInfo = source.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new ArgumentException(
                    string.Format("{0} has no event named {1}.", source.GetType().Name, eventName));
            }

            // Any handler type of the (object sender, SomeEventArgs e) form binds to OnEvent.
            Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, OnEventMethod, false);
            if (handler == null)
            {
                throw new ArgumentException(
                    string.Format("The event {0} of {1} does not have the (sender, EventArgs) form.", eventName, source.GetType().Name));
            }

            eventInfo.AddEventHandler(source, handler);
            hookedSource = source;
            hookedEvent = eventInfo;
            hookedHandler = handler;
        }

        private void UnhookEvent()
        {
            if (hookedEvent != null)
            {
                hookedEvent.RemoveEventHandler(hookedSource, hookedHandler);
            }

            hookedSource = null;
            hookedEvent = null;
            hookedHandler = null;
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }
    }
}
