/*
 * Empties the text box whenever it becomes disabled. Re-enabling it leaves the text empty and does
 * not bring back the earlier value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class PostalCodeTextboxBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.IsEnabledChanged += OnIsEnabledChanged;
        }

        protected void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!AssociatedObject.IsEnabled)
            {
                AssociatedObject.Text = string.Empty;
            }
        }
    }
}
