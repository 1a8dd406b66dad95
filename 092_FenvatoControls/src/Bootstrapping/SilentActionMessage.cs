using System;
using System.Windows;
using Caliburn.Micro;

namespace Fenvato.Controls.Bootstrapping
{
    /// <summary>
    /// An action message whose failures are handed to an error handler (which logs them) instead
    /// of being thrown into the event that started the action.
    /// </summary>
    public class SilentActionMessage : ActionMessage
    {
        private readonly Action<Exception> onError;

        public SilentActionMessage(Action<Exception> onError)
        {
            this.onError = onError;
        }

        protected override void Invoke(object eventArgs)
        {
            try
            {
                base.Invoke(eventArgs);
            }
            catch (Exception ex)
            {
                onError?.Invoke(ex);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new SilentActionMessage(onError);
        }
    }
}
