/*
 * Runs the application's Caliburn.Micro bootstrapper on top of a SimpleInjector container.
 * Initialize triggers Configure, which installs the view lookup through ModelViewMapper, builds
 * the container once and hands it the three private relay methods as callbacks, and replaces
 * action parsing and error logging. GetInstance and GetAllInstances then serve every Caliburn
 * resolution from that container. The public shell methods publish window events through the event
 * aggregator, which WindowManager handles. EnableNestedViewModelActionBinding lets an action name
 * such as "Child.Method" run on a nested view model property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interactivity;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;
using Fenvato.Core.Logging;
using SimpleInjector;
using Container = SimpleInjector.Container;

namespace Fenvato.Controls.Bootstrapping
{
    public class Bootstrapper : BootstrapperBase, IDisposable
    {
        /// <summary>
        /// Raised by ShellClosing with the caller's CancelEventArgs, so a subscriber that sets
        /// Cancel changes the same object the sender sees.
        /// </summary>
        public event CancelEventHandler ShellClosed;

        public event Action SearchFormOpen;

        public event Action<string> SmartpointTerminalMessageShow;

        /// <summary>
        /// Only the second constructor assigns this; the parameterless one leaves the enum default,
        /// which still reaches SimpleInjectorConfig.Register.
        /// </summary>
        private readonly ApplicationStartupSource appStartSource;

        private Container container;
        private ModelViewMapper modelViewMapper;

        public Bootstrapper()
            : base(true)
        {
            Initialize();
        }

        public Bootstrapper(
            ApplicationStartupSource appStartSource,
            bool useApplication = true
            )
            : base(useApplication)
        {
            // Must be assigned before Initialize, because Initialize runs Configure, which passes
            // this value into the container registration.
            this.appStartSource = appStartSource;
            Initialize();
        }

        public IntPtr TmcGuiWindowMainWindowHandle
        {
            get
            {
                // The cast targets this namespace's WindowManager; if the container returns any
                // other IWindowManager the handle falls back to IntPtr.Zero.
                var windowManager = GetInstance(typeof(IWindowManager), null) as WindowManager;

                if (windowManager == null)
                {
                    return IntPtr.Zero;
                }

                return windowManager.TmcGuiWindowMainWindowHandle;
            }
        }

        public void DisplayShell(Dictionary<string, object> settings)
        {
            base.DisplayRootViewFor<ShellViewModel>(settings);
        }

        public void MinimizeShell()
        {
            // The event aggregator is resolved here, and the published event is handled by
            // WindowManager on the UI thread.
            var windowManager = GetInstance(typeof(IEventAggregator), null) as IEventAggregator;

            if (windowManager == null)
            {
                return;
            }

            windowManager.PublishOnUIThread(new TmcGuiMinimizeWindowEvent());
        }

        public void MaximizeShell()
        {
            var windowManager = GetInstance(typeof(IEventAggregator), null) as IEventAggregator;

            if (windowManager == null)
            {
                return;
            }

            windowManager.PublishOnUIThread(new TmcGuiMaximizeWindowEvent());
        }

        public void BringToFront()
        {
            var windowManager = GetInstance(typeof(IEventAggregator), null) as IEventAggregator;

            if (windowManager == null)
            {
                return;
            }

            windowManager.PublishOnUIThread(new TmcGuiBringToFrontEvent());
        }

        protected override void Configure()
        {
            // Wraps Caliburn's current action hooks, so it has to run before any view binds its
            // actions.
            EnableNestedViewModelActionBinding();

            modelViewMapper = new ModelViewMapper();

            // Replaces convention-based view lookup entirely; displayLocation is ignored and only
            // the model type and context decide the view.
            ViewLocator.LocateTypeForModelType =
                (modelType, displayLocation, context) => modelViewMapper.ResolveView(modelType, context);

            // The container is built only once, so a second Configure call keeps the existing
            // registrations.
            if (container == null)
            {
                container = new Container();

                ModelViewMapper.Register(container);                

                SimpleInjectorConfig.Register(
                                        container
                                        , appStartSource
                                        , ShellClosing
                                        , SearchFormOpening
                                        , SmartpointTerminalMessage);
            }

            // Every action text becomes a SilentActionMessage whose failures are logged with the
            // target. A leading "Action" is stripped and the rest trimmed, e.g. "ActionSave "
            // becomes "Save".
            Parser.InterpretMessageText = (target, text) => new SilentActionMessage(
                ex => Log.LogFatalError("Exception in SilentActionMessage target: " + target, ex))
            {
                MethodName = Regex.Replace(text, "^Action", string.Empty).Trim()
            };

            // Any coroutine that completes with an error is logged as fatal rather than surfacing
            // elsewhere.
            Coroutine.Completed += (sender, args) =>
            {
                if (args.Error != null)
                {
                    Log.LogFatalError("Exception while invoking ActionMessage", args.Error);
                }
            };
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            // Asks for IEnumerable<service> through IServiceProvider, which yields null for an
            // unregistered collection. It then falls back to a single registration wrapped in a
            // one-element array, and finally to an empty sequence.
            var result = (IEnumerable<object>)((IServiceProvider)this.container).GetService(typeof(IEnumerable<>).MakeGenericType(service));

            if (result == null)
            {
                object instance = ((IServiceProvider)this.container).GetService(service);
                if (instance != null)
                {
                    result = new[] { instance };
                }
            }

            return result ?? Enumerable.Empty<object>();
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            // The key is ignored; resolution is by type only.
            return this.container.GetInstance(serviceType);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // Null settings make WindowManager.ShowWindow skip launch-parameter handling and only
            // create the window handle.
            DisplayShell(null);
        }

        protected override IEnumerable<Assembly> SelectAssemblies()
        {
            // Returns the executing assembly only when AssemblySource does not already contain it,
            // so it is not added twice.
            var executingAssembly = Assembly.GetExecutingAssembly();

            if (AssemblySource.Instance.Contains(executingAssembly) == false)
            {
                return new[] { executingAssembly };
            }

            return new Assembly[0];
        }

        private static void EnableNestedViewModelActionBinding()
        {
            // The previous delegates are captured so the new hooks can chain to them after
            // retargeting.
            var baseGetTargetMethod = ActionMessage.GetTargetMethod;

            ActionMessage.GetTargetMethod = (message, target) =>
            {
                // For "Booking.Confirm" on a shell, target becomes the shell's Booking value and
                // the lookup continues with "Confirm".
                string realMethodName = GetRealMethodName(message.MethodName, ref target);

                if (realMethodName == null)
                {
                    return null;
                }

                var realActionMessage = new ActionMessage { MethodName = realMethodName };

                // Parameters are copied so the base resolver matches overloads with the same
                // arguments as the original message.
                foreach (Parameter parameter in message.Parameters)
                {
                    realActionMessage.Parameters.Add(parameter);
                }

                return baseGetTargetMethod(realActionMessage, target);
            };

            var baseSetMethodBinding = ActionMessage.SetMethodBinding;

            ActionMessage.SetMethodBinding = context =>
            {
                // After the base binding runs, the target is moved to the nested object so the
                // method is invoked there. On a failed path GetRealMethodName leaves target
                // unchanged.
                baseSetMethodBinding(context);

                object target = context.Target;

                if (target != null)
                {
                    GetRealMethodName(context.Message.MethodName, ref target);
                    context.Target = target;
                }
            };
        }

        /// <summary>
        /// Treats every segment except the last as a readable property, matched case-insensitively,
        /// and returns the last segment. Without a dot the loop does nothing and the name is
        /// returned whole. A null intermediate or a missing or unreadable property returns null and
        /// leaves target untouched. The last property read may itself be null and still becomes the
        /// target.
        /// </summary>
        private static string GetRealMethodName(string methodName, ref object target)
        {
            string[] methodNameParts = methodName.Split('.');

            object nextTarget = target;

            foreach (string targetMemberName in methodNameParts.Take(methodNameParts.Length - 1))
            {
                if (nextTarget == null)
                {
                    return null;
                }

                PropertyInfo containerProperty = ConventionManager.GetPropertyCaseInsensitive(nextTarget.GetType(), targetMemberName);

                if (containerProperty == null || containerProperty.CanRead == false)
                {
                    return null;
                }

                nextTarget = containerProperty.GetValue(nextTarget, null);
            }

            target = nextTarget;

            return methodNameParts.Last();
        }
        /// <summary>
        /// Relay methods passed to SimpleInjectorConfig; they forward to the public events only
        /// when those events have subscribers.
        /// </summary>
        private void ShellClosing(object sender, CancelEventArgs e)
        {
            if (this.ShellClosed != null)
            {
                this.ShellClosed(sender, e);
            }
        }

        private void SearchFormOpening()
        {
            if (this.SearchFormOpen != null)
            {
                this.SearchFormOpen();
            }
        }

        private void SmartpointTerminalMessage(string message)
        {
            if (this.SmartpointTerminalMessageShow != null)
            {
                this.SmartpointTerminalMessageShow(message);
            }
        }

        /// <summary>
        /// Disposes the container Configure created, along with whatever it disposes.
        /// </summary>
        public void Dispose()
        {
            if (container != null)
            {
                container.Dispose();
            }
        }
    }
}
