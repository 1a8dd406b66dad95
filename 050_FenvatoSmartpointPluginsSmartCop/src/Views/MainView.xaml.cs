using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Views
{
    /// <summary>
    ///     Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
