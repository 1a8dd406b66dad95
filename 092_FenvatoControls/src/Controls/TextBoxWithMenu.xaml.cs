using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// Interaction logic for TextBoxWithMenu.xaml
    /// </summary>
    public partial class TextBoxWithMenu : TextBox
    {
        public TextBoxWithMenu()
        {
            InitializeComponent();
        }
    }
}
