using System.Windows;
using System.Windows.Controls;
using Fenvato.Controls.ViewModels;

namespace Fenvato.Controls.Views
{
    /// <summary>
    /// Shows dialog about selecting prefered rate codes
    /// </summary>
    public partial class RateCodesSelectionView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RateCodesSelectionView()
        {
            InitializeComponent();
        }
    }
}
