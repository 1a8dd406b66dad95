/*
 * Wraps the dispatching of actions: direct and queued invocation, new tasks with or without a
 * result, a thread access check, and ExecuteOnUiThread, whose waitForResult flag defaults to true.
 */
using System;
using System.Threading.Tasks;

namespace Fenvato.Controls.Services.ApplicationDispatcher
{
    public interface IApplicationDispatcherService
    {
        void Invoke(Action action);

        void BeginInvoke(Action action);

        Task RunNewTask(Action action);

        bool CheckAccess();

        Task<TResult> RunNewTask<TResult>(Func<TResult> func);

        void ExecuteOnUiThread(Action action, bool waitForResult = true);
    }
}
