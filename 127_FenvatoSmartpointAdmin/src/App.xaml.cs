using System.Windows;

namespace Fenvato.Smartpoint.Admin
{
    public partial class App : Application
    {
    }
}
