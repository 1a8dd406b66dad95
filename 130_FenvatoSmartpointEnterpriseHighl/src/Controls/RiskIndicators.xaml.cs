using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Controls
{
	/// <summary>
	/// Interaction logic for RiskIndicators.xaml
	/// </summary>
	public partial class RiskIndicators : SmartSpan
	{
		/// <summary>
		/// Like PolicyIndicators, this span adds no resources of its own.
		/// </summary>
		public RiskIndicators()
		{
			InitializeComponent();
		}
	}
}
