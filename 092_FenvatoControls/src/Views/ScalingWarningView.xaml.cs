using System.Windows;
using System.Windows.Controls;
using Fenvato.Controls.ViewModels;

namespace Fenvato.Controls.Views
{
    /// <summary>
    /// Represents a view for displaying a scaling warning dialog.
    /// </summary>
    public partial class ScalingWarningView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScalingWarningView"/> class.
        /// </summary>
        public ScalingWarningView()
        {
            InitializeComponent();
        }
    }
}
