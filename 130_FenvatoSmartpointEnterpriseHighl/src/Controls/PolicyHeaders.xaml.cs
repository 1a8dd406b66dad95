/*
 * Code-behind for a SmartSpan header control: once its XAML loads, it merges the tooltip texts and
 * header symbols built by ResourcesHelper into its own resources.
 */
using System.Windows.Controls;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Enterprise.Highlighting.Helpers;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Controls
{
	/// <summary>
	/// Interaction logic for PolicyHeaders.xaml
	/// </summary>
	public partial class PolicyHeaders : SmartSpan
	{
		public PolicyHeaders()
		{
			this.InitializeComponent();
			this.Resources.MergedDictionaries.Add(ResourcesHelper.GetCustomTooltips());
			this.Resources.MergedDictionaries.Add(ResourcesHelper.GetPolicyHeaderSymbols());
		}
	}
}
