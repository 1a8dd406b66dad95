using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    ///     Логика взаимодействия для RateCodesSelectionControl.xaml
    /// </summary>
    public partial class RateCodesSelectionControl : UserControl
    {
        /// <summary>
        ///     Логика взаимодействия для RateCodesSelectionControl.xaml
        /// </summary>
        public RateCodesSelectionControl()
        {
            // Loads the layout for this control from its XAML.
            this.InitializeComponent();
        }
    }
}
