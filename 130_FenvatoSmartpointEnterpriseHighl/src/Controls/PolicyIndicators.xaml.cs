using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Controls
{
	/// <summary>
	/// Interaction logic for PolicyIndicators.xaml
	/// </summary>
	public partial class PolicyIndicators : SmartSpan
	{
		/// <summary>
		/// No resources are merged here, unlike PolicyHeaders, so any lookups come from inherited
		/// resources.
		/// </summary>
		public PolicyIndicators()
		{
			InitializeComponent();
		}
	}
}
