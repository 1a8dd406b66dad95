using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.APISManager.Views
{
    /// <summary>
    /// Lets the agent choose which of two passports and two visas of the booking file fill the
    /// APIS window; it binds to the plug-in (its ApisViewModel and commands).
    /// </summary>
    public partial class ChoosePrepopulatedValuesView : UserControl
    {
        public ChoosePrepopulatedValuesView()
        {
            InitializeComponent();
        }
    }
}
