/*
 * Adapts a delegate, plus an optional predicate, to WPF's ICommand so that view models can expose
 * bindable commands.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System;
    using System.Windows.Input;

    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Predicate<object> _canExecuteMethod;

        private readonly Action<object> _executeMethod;

        #endregion

        #region Constructors and Destructors

        public RelayCommand(Action<object> executeMethod)
            : this(executeMethod, null)
        {
        }

        /// <summary>
        /// A null execute delegate is refused up front, and a null predicate means the command is
        /// always enabled.
        /// </summary>
        public RelayCommand(Action<object> executeMethod, Predicate<object> canExecuteMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            this._executeMethod = executeMethod;
            this._canExecuteMethod = canExecuteMethod;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Subscribers are passed straight to CommandManager.RequerySuggested, so CanExecute is
        /// asked again whenever WPF requeries commands, not when the predicate's inputs change.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public bool CanExecute(object parameter)
        {
            return this._canExecuteMethod == null || this._canExecuteMethod(parameter);
        }

        /// <summary>
        /// Runs the delegate without consulting CanExecute.
        /// </summary>
        public void Execute(object parameter)
        {
            this._executeMethod(parameter);
        }

        #endregion
    }
}
