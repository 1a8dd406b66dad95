/*
 * Code-behind for the ReasonCodeCmbView WPF user control; construction only loads its XAML layout.
 */
using System.Windows.Controls;

using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.View
{
	public partial class ReasonCodeCmbView : UserControl
	{
		public ReasonCodeCmbView()
		{
			InitializeComponent();
		}
	}
}
