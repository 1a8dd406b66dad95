using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.Search.Views
{
    /// <summary>
    /// The hotel / car search form (FacilitiesSearchViewModel).
    /// </summary>
    public partial class FacilitiesSearch : UserControl
    {
        public FacilitiesSearch()
        {
            InitializeComponent();
        }
    }
}
