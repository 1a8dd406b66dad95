/*
 * Application class whose startup override is empty, so nothing runs when it starts.
 */
using System.Windows;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
        }
    }
}
