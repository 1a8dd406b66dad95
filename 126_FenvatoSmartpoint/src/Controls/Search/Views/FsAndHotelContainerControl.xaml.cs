using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.Search.Views
{
    /// <summary>
    /// The fare shopping and hotel search form (FsAndHotelContainerViewModel).
    /// </summary>
    public partial class FsAndHotelContainerControl : UserControl
    {
        public FsAndHotelContainerControl()
        {
            InitializeComponent();
        }
    }
}
