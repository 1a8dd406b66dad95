// Stand-in for the event aggregator of Caliburn.Micro 3 (IHandle, IHandle<T>, IHandleWithTask<T>,
// IEventAggregator, EventAggregator and its publishing extensions), which no registry here serves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    /// <summary>Marks a class that handles messages; see <see cref="IHandle{TMessage}"/>.</summary>
    public interface IHandle
    {
    }

    /// <summary>Handles each published message of type <typeparamref name="TMessage"/> (or derived from it).</summary>
    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }

    /// <summary>Handles each published message of type <typeparamref name="TMessage"/> with asynchronous work.</summary>
    public interface IHandleWithTask<TMessage> : IHandle
    {
        Task Handle(TMessage message);
    }

    /// <summary>Passes published messages on to the subscribers that handle them.</summary>
    public interface IEventAggregator
    {
        /// <summary>Subscribes every IHandle&lt;T&gt;/IHandleWithTask&lt;T&gt; the subscriber implements.</summary>
        void Subscribe(object subscriber);

        /// <summary>Delivers the message to each handler, with <paramref name="marshal"/> choosing the thread.</summary>
        void Publish(object message, Action<Action> marshal);
    }

    /// <summary>
    /// Keeps its subscribers by weak reference (a subscriber that is collected drops out) and
    /// delivers each published message to every subscriber that handles the message's type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly List<Handler> handlers = new List<Handler>();

        public virtual void Subscribe(object subscriber)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));

            lock (handlers)
            {
                if (handlers.Any(handler => handler.Matches(subscriber)))
                {
                    return;
                }

                handlers.Add(new Handler(subscriber));
            }
        }

        public virtual void Publish(object message, Action<Action> marshal)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (marshal == null) throw new ArgumentNullException(nameof(marshal));

            Handler[] toNotify;
            lock (handlers)
            {
                toNotify = handlers.ToArray();
            }

            marshal(() =>
            {
                Type messageType = message.GetType();
                List<Handler> dead = toNotify.Where(handler => !handler.Handle(messageType, message)).ToList();

                if (dead.Count > 0)
                {
                    lock (handlers)
                    {
                        handlers.RemoveAll(dead.Contains);
                    }
                }
            });
        }

        private sealed class Handler
        {
            private readonly WeakReference reference;
            private readonly Dictionary<Type, MethodInfo> supportedHandlers = new Dictionary<Type, MethodInfo>();

            public Handler(object handler)
            {
                reference = new WeakReference(handler);

                foreach (Type @interface in handler.GetType().GetInterfaces())
                {
                    if (!@interface.IsGenericType)
                    {
                        continue;
                    }

                    Type definition = @interface.GetGenericTypeDefinition();
                    if (definition == typeof(IHandle<>) || definition == typeof(IHandleWithTask<>))
                    {
                        Type messageType = @interface.GetGenericArguments()[0];
                        supportedHandlers[messageType] = @interface.GetMethod("Handle");
                    }
                }
            }

            public bool Matches(object instance)
            {
                return reference.Target == instance;
            }

            /// <summary>Delivers the message; false once the subscriber has been collected.</summary>
            public bool Handle(Type messageType, object message)
            {
                object target = reference.Target;
                if (target == null)
                {
                    return false;
                }

                foreach (KeyValuePair<Type, MethodInfo> pair in supportedHandlers)
                {
                    if (!pair.Key.IsAssignableFrom(messageType))
                    {
                        continue;
                    }

                    try
                    {
                        // An IHandleWithTask handler's task runs on by itself; PublishOnUIThreadAsync
                        // waits for it.
                        object returned = pair.Value.Invoke(target, new[] { message });
                        if (returned is Task task)
                        {
                            HandlerTasks.Add(task);
                        }
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException != null)
                    {
                        // The handler's own exception is passed on, not the reflection wrapper.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        throw;
                    }
                }

                return true;
            }
        }
    }

    /// <summary>The ways to publish: on a background thread or on the UI thread.</summary>
    public static class EventAggregatorExtensions
    {
        public static void PublishOnBackgroundThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, action => Task.Factory.StartNew(action, default(System.Threading.CancellationToken), TaskCreationOptions.None, TaskScheduler.Default));
        }

        /// <summary>Publishes on the UI thread and returns once every handler has run.</summary>
        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, Execute.OnUIThread);
        }

        /// <summary>Queues publishing on the UI thread and returns at once.</summary>
        public static void BeginPublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, Execute.BeginOnUIThread);
        }

        /// <summary>
        /// Publishes on the UI thread; the task ends once every handler has been called and the
        /// tasks of the IHandleWithTask handlers have ended.
        /// </summary>
        public static async Task PublishOnUIThreadAsync(this IEventAggregator eventAggregator, object message)
        {
            Task task = null;
            var handlerTasks = new List<Task>();
            eventAggregator.Publish(message, action => task = new Action(() => HandlerTasks.Collect(action, handlerTasks)).OnUIThreadAsync());
            await task;
            await Task.WhenAll(handlerTasks);
        }
    }

    /// <summary>Gathers the tasks the IHandleWithTask handlers return while a message is delivered.</summary>
    internal static class HandlerTasks
    {
        [ThreadStatic]
        private static List<Task> collector;

        public static void Collect(Action deliver, List<Task> tasks)
        {
            List<Task> previous = collector;
            collector = tasks;
            try
            {
                deliver();
            }
            finally
            {
                collector = previous;
            }
        }

        public static void Add(Task task)
        {
            collector?.Add(task);
        }
    }
}
