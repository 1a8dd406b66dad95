/*
 * Adapts two delegates to ICommand: Execute passes the parameter to the action, and CanExecute
 * asks the predicate, or reports true when no predicate was given.
 */
using System;
using System.Windows.Input;

namespace Fenvato.Controls.Common
{
    public class DelegateCommand : ICommand
    {
        private readonly Predicate<object> canExecute;
        private readonly Action<object> execute;

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #region Implementation of ICommand

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        /// <summary>
        /// CanExecuteChanged is raised only here, so owners must call this after anything the
        /// predicate reads changes, or bound controls keep their old enabled state.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
