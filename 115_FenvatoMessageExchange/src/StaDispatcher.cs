/*
 * Thin wrapper over a WPF Dispatcher that runs actions, with or without one argument, on that
 * dispatcher's thread.
 */
using System;
using System.Windows.Threading;

namespace Fenvato.MessageExchange
{
    /// <summary>
    /// Specify a dispatcher when polling to ensure that STA thread is available
    /// </summary>
    public class StaDispatcher
    {
        private Dispatcher dispatcher;

        public StaDispatcher(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public void Invoke<T>(Action<T> action, T state)
        {
            // Invoke blocks until the action has run on the dispatcher thread; the BeginInvoke
            // overloads queue the action and return at once.
            dispatcher.Invoke(action, state);
        }

        public void BeginInvoke<T>(Action<T> action, T state)
        {
            dispatcher.BeginInvoke(action, state);
        }

        public void Invoke(Action action)
        {
            dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            dispatcher.BeginInvoke(action);
        }
    }
}
