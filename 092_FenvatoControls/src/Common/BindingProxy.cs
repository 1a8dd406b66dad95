/*
 * Holds one arbitrary value in the Data dependency property of a Freezable, so an instance
 * declared as a resource can carry a bound value that other bindings then read through Source.
 */
using System.Windows;

namespace Fenvato.Controls.Common
{
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));

        #endregion

        #region Public properties

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        #endregion
    }
}
