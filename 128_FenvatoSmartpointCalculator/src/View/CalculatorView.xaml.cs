/*
 * Code-behind for the calculator user control; the constructor only calls InitializeComponent,
 * which loads the XAML-defined layout, so no logic lives here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Fenvato.Smartpoint.Calculator.ViewModel;

namespace Fenvato.Smartpoint.Calculator.View
{
    /// <summary>
    /// Interaction logic for CalculatorView.xaml
    /// </summary>
    public partial class CalculatorView : UserControl
    {
        #region CN
        public CalculatorView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
