/*
 * Plain ComboBox subclass that declares one ComboBox template part and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls
{
	[TemplatePart(Name = "PART_ConnectionSelector", Type = typeof(ComboBox))]
	public class ConnectionSelector : ComboBox
	{
	}
}
