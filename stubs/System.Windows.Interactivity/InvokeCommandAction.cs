// Stand-in for System.Windows.Interactivity.InvokeCommandAction (Blend triggers), which no
// registry here serves.
using System.Windows.Input;

namespace System.Windows.Interactivity
{
    /// <summary>Executes <see cref="Command"/> when its trigger fires, if the command can execute.</summary>
    public sealed class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command),
            typeof(ICommand),
            typeof(InvokeCommandAction),
            null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            if (AssociatedObject == null)
            {
                return;
            }

            ICommand command = Command;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
