/*
 * Code-behind for a WPF window whose constructor only loads its XAML markup and adds no other
 * behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
