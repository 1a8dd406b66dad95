// Stand-in for Microsoft.Expression.Interactivity.Core.ActionCommand (Microsoft.Expression.Interactions),
// which no registry here serves.
using System;
using System.Windows.Input;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>A command that runs the given delegate; it can always execute.</summary>
    public sealed class ActionCommand : ICommand
    {
        private readonly Action action;
        private readonly Action<object> objectAction;

        public ActionCommand(Action action)
        {
            this.action = action;
        }

        public ActionCommand(Action<object> objectAction)
        {
            this.objectAction = objectAction;
        }

        // The command never changes whether it can execute, so nothing ever raises this.
        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (objectAction != null)
            {
                objectAction(parameter);
            }
            else if (action != null)
            {
                action();
            }
        }
    }
}
