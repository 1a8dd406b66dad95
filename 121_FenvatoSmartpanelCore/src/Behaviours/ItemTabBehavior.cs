/*
 * Attaches a KeyDown handler to a RadGridView and carries MoveToNext, which advances the grid
 * through RadGridViewCommands.MoveNext.
 */
using System.Windows.Input;
using System.Windows.Interactivity;

using Telerik.Windows.Controls;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class ItemTabBehavior : Behavior<RadGridView>
    {
        protected override void OnAttached()
        {
            AssociatedObject.KeyDown += KeyDown;
        }

        private void KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    break;
                default:
                    break;
            }
        }
        private void MoveToNext()
        {
            // The command runs with the grid itself as target, and only when MoveNext is a
            // RoutedUICommand; otherwise nothing happens.
            if (RadGridViewCommands.MoveNext != null)
            {
                var uiCommand = RadGridViewCommands.MoveNext as RoutedUICommand;
                if (uiCommand != null)
                {
                    uiCommand.Execute(null, AssociatedObject);
                }
            }
        }
    }
}
