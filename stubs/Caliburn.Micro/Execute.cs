// Stand-in for Caliburn.Micro.Execute (Caliburn.Micro 3), which no registry here serves. Runs work
// on the UI thread once a bootstrapper has named it; before that (and where there is no UI, as in
// tests) the work runs on the calling thread.
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    internal static class Execute
    {
        // Held as delegates so that nothing here touches WPF types until a dispatcher is set.
        private static Func<bool> checkAccess;
        private static Action<Action> invoke;
        private static Action<Action> beginInvoke;

        /// <summary>Takes the current thread's dispatcher as the UI thread.</summary>
        public static void InitializeWithDispatcher()
        {
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            checkAccess = dispatcher.CheckAccess;
            invoke = action => dispatcher.Invoke(action);
            beginInvoke = action => dispatcher.BeginInvoke(action);
        }

        private static bool OnUIThreadNow
        {
            get { return checkAccess == null || checkAccess(); }
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void OnUIThread(this Action action)
        {
            if (OnUIThreadNow)
            {
                action();
            }
            else
            {
                invoke(action);
            }
        }

        /// <summary>Queues the action on the UI thread without waiting.</summary>
        public static void BeginOnUIThread(this Action action)
        {
            if (beginInvoke == null)
            {
                action();
            }
            else
            {
                beginInvoke(action);
            }
        }

        /// <summary>Runs the action on the UI thread; the task ends when it has run.</summary>
        public static Task OnUIThreadAsync(this Action action)
        {
            if (OnUIThreadNow)
            {
                try
                {
                    action();
                    return Task.FromResult(true);
                }
                catch (Exception ex)
                {
                    var failed = new TaskCompletionSource<bool>();
                    failed.SetException(ex);
                    return failed.Task;
                }
            }

            var completion = new TaskCompletionSource<bool>();
            beginInvoke(() =>
            {
                try
                {
                    action();
                    completion.SetResult(true);
                }
                catch (Exception ex)
                {
                    completion.SetException(ex);
                }
            });
            return completion.Task;
        }
    }
}
