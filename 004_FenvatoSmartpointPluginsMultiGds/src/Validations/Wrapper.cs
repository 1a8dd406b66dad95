/*
 * Holds a GdsSelected value as a WPF dependency property, so the value can take part in data
 * binding. Its default is BothGdsOption.
 */
using System.Windows;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models.Enumerator;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Validations
{
    public class Wrapper : DependencyObject
    {
        /// <summary>
        /// The property is registered under the name "CurrentGdsOption". The CLR property below
        /// goes through GetValue and SetValue, so bindings and direct code share one stored value.
        /// </summary>
        public static readonly DependencyProperty CurrentGdsOptionProperty =
            DependencyProperty.Register("CurrentGdsOption", typeof(GdsSelected), typeof(Wrapper),
                                        new FrameworkPropertyMetadata(GdsSelected.BothGdsOption));

        public GdsSelected CurrentGdsOption
        {
            get
            {
                return (GdsSelected)GetValue(CurrentGdsOptionProperty);
            }
            set
            {
                SetValue(CurrentGdsOptionProperty, value);
            }
        }
    }
}
