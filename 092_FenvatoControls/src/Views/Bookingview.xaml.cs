using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Controls.Views
{
	/// Interaction logic for BookingView.xaml
	public partial class BookingView : UserControl
	{
	}
}
