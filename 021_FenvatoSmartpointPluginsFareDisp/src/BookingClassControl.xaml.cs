/*
 * Sizes the control to gridContainer, which exists only after InitializeComponent, and makes it
 * its own DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
	public partial class BookingClassControl : UserControl
	{
		public BookingClassControl()
		{
			InitializeComponent();
			Width = gridContainer.Width;
			Height = gridContainer.Height;
			DataContext = this;
		}
	}
}
