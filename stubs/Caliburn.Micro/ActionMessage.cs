// Stand-in for Caliburn.Micro.ActionMessage, Parameter, ActionExecutionContext, Parser and
// Coroutine (Caliburn.Micro 3), which no registry here serves.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using TriggerAction = System.Windows.Interactivity.TriggerAction;

namespace Caliburn.Micro
{
    /// <summary>A value passed to the method an action calls.</summary>
    public class Parameter : Freezable
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value),
            typeof(object),
            typeof(Parameter),
            null);

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new Parameter();
        }
    }

    /// <summary>What one run of an action works on.</summary>
    public class ActionExecutionContext
    {
        public ActionMessage Message { get; set; }

        /// <summary>The object the method is called on.</summary>
        public object Target { get; set; }

        public MethodInfo Method { get; set; }
    }

    /// <summary>
    /// A trigger action that calls the method named <see cref="MethodName"/>, with
    /// <see cref="Parameters"/>, on the data context of the element it is attached to (or, where that has
    /// no such method, of the nearest element around it whose data context has).
    /// </summary>
    [System.Windows.Markup.ContentProperty("Parameters")]
    public class ActionMessage : TriggerAction
    {
        public static readonly DependencyProperty MethodNameProperty = DependencyProperty.Register(
            nameof(MethodName),
            typeof(string),
            typeof(ActionMessage),
            null);

        /// <summary>Finds the method for a message on a target: a public method of the name with as many parameters.</summary>
        public static Func<ActionMessage, object, MethodInfo> GetTargetMethod = (message, target) =>
            target.GetType().GetMethods()
                .FirstOrDefault(method => method.Name == message.MethodName && method.GetParameters().Length == message.Parameters.Count);

        /// <summary>Sets the method of the context for its message and target.</summary>
        public static Action<ActionExecutionContext> SetMethodBinding = context =>
        {
            context.Method = context.Target == null ? null : GetTargetMethod(context.Message, context.Target);
        };

        public ActionMessage()
        {
            Parameters = new FreezableCollection<Parameter>();
        }

        public string MethodName
        {
            get { return (string)GetValue(MethodNameProperty); }
            set { SetValue(MethodNameProperty, value); }
        }

        public FreezableCollection<Parameter> Parameters { get; private set; }

        protected override void Invoke(object eventArgs)
        {
            var context = new ActionExecutionContext { Message = this };

            // The data context of the element is tried first; where it has no such method, the
            // data contexts of the elements around it are tried, up the tree (so an action in an
            // item of a list reaches the list's view model).
            for (DependencyObject element = AssociatedObject; element != null && context.Method == null; element = ParentOf(element))
            {
                context.Target = (element as FrameworkElement)?.DataContext ?? (element as FrameworkContentElement)?.DataContext;
                SetMethodBinding(context);
            }

            if (context.Method == null)
            {
                throw new InvalidOperationException("No target found for method " + MethodName + ".");
            }

            ParameterInfo[] parameterInfos = context.Method.GetParameters();
            object[] values = Parameters
                .Select((parameter, index) => Coerce(SpecialValue(parameter.Value, eventArgs), parameterInfos[index].ParameterType))
                .ToArray();

            context.Method.Invoke(context.Target, values);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new ActionMessage();
        }

        private static DependencyObject ParentOf(DependencyObject element)
        {
            DependencyObject parent = element is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }

        /// <summary>"$eventArgs" stands for the data of the event, "$source" for the element the action is attached to.</summary>
        private object SpecialValue(object value, object eventArgs)
        {
            switch (value as string)
            {
                case "$eventArgs":
                    return eventArgs;
                case "$source":
                    return AssociatedObject;
                default:
                    return value;
            }
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    public static class Parser
    {
        /// <summary>Turns the text of a message (a method name) into the action attached to the target.</summary>
        public static Func<DependencyObject, string, TriggerAction> InterpretMessageText = (target, text) =>
            new ActionMessage { MethodName = text.Trim() };
    }

    /// <summary>What a finished coroutine reports.</summary>
    public class ResultCompletionEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }

    public static class Coroutine
    {
        /// <summary>
        /// Raised when a coroutine (a sequence of results an action returns) has finished. This
        /// stand-in runs no coroutines, so nothing raises it.
        /// </summary>
        public static event EventHandler<ResultCompletionEventArgs> Completed;
    }
}
