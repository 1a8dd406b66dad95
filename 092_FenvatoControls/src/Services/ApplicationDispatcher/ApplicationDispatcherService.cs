/*
 * Runs actions on the WPF application's UI dispatcher or as new tasks, and logs an info entry on
 * each public call. The dispatcher is captured once, in the constructor, from Application.Current.
 * ExecuteOnUiThread picks between inline execution and the dispatcher depending on the calling
 * thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Core.Services;

namespace Fenvato.Controls.Services.ApplicationDispatcher
{
    public class ApplicationDispatcherService : IApplicationDispatcherService
    {
        private readonly ILoggingService loggingService;

        private readonly Dispatcher dispatcher;

        public ApplicationDispatcherService(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
            this.dispatcher = Application.Current?.Dispatcher;
        }

        public void Invoke(Action action)
        {
            this.loggingService.LogInfo();
            this.dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            this.loggingService.LogInfo();
            this.dispatcher.BeginInvoke(action);
        }

        public Task RunNewTask(Action action)
        {
            this.loggingService.LogInfo();
            return Task.Factory.StartNew(action);
        }

        public bool CheckAccess()
        {
            loggingService.LogInfo();
            return this.dispatcher.CheckAccess();
        }

        public Task<TResult> RunNewTask<TResult>(Func<TResult> func)
        {
            this.loggingService.LogInfo();
            return Task.Factory.StartNew(func);
        }

        /// <summary>
        /// Runs the action inline when already on the UI thread; otherwise waitForResult chooses a
        /// blocking Invoke or a queued BeginInvoke.
        /// </summary>
        public void ExecuteOnUiThread(Action action, bool waitForResult)
        {
            // CheckAccess writes the one log entry for this call; the dispatcher calls below
            // bypass Invoke and BeginInvoke, so they log nothing further.
            if (this.CheckAccess())
            {
                action?.Invoke();
            }
            else
            {
                if (waitForResult)
                {
                    dispatcher.Invoke(action);
                }
                else
                {
                    dispatcher.BeginInvoke(action);
                }
            }
        }
    }
}
