/*
 * Code-behind for the benchmarking WPF user control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.View
{
	public partial class BenchmarkingView : UserControl
	{
		public BenchmarkingView()
		{
			InitializeComponent();
		}
	}
}
