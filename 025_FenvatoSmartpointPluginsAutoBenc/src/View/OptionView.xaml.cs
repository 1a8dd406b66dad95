/*
 * Code-behind for the options WPF user control; the constructor just loads its XAML markup.
 */
using System.Windows.Controls;

using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.View
{
	public partial class OptionView : UserControl
	{
		public OptionView()
		{
			InitializeComponent();
		}
	}
}
