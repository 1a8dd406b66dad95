using System;
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Fenvato.Controls.Controls;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Views
{
	/// The view implementation responsible for the the hotel grid
	public partial class HotelsGrid : UserControl
	{
		/// <summary>
		/// Matches any single non-digit character, so both the test and the strip step treat every
		/// character except 0-9 as invalid.
		/// </summary>
		private readonly Regex nonNumericRegExp = new Regex(@"\D");

		public HotelsGrid()
		{
			InitializeComponent();
			this.Loaded += HotelsGridLoaded;
		}

		private void HotelsGridLoaded(object sender, RoutedEventArgs e)
		{
			(this.FindChildByName("HotelListItemsPresenter") as ItemsPresenter)?.InvalidateMeasure();
		}

		/// Exception-safe occupancy value setter
		/// <param name="sender">The event invoker</param>
		/// <param name="e">Arguments from the event invokation</param>
		private void TestNumericValue(object sender, TextCompositionEventArgs e)
		{
			byte parsedValue;
			// Typed text arrives one composition at a time; anything that does not parse as a
			// byte, such as a letter or a minus sign, is swallowed before it reaches the box.
			if (!byte.TryParse(e.Text, out parsedValue))
			{
				e.Handled = true;
			}
		}

		/// Exception-safe occupancy value setter
		/// <param name="sender">The event invoker</param>
		/// <param name="e">Arguments from the event invokation</param>
		private void TestNumericText(object sender, TextChangedEventArgs e)
		{
			// The sender is cast to a combo box, so this handler must only be wired to an editable
			// combo box.
			var textBox = (ComboBox)sender;
			if (nonNumericRegExp.IsMatch(textBox.Text))
			{
				// Pasted or programmatic text bypasses the keystroke filter, so non-digits are
				// removed here; "a1b2" becomes "12".
				textBox.Text = nonNumericRegExp.Replace(textBox.Text, string.Empty);
			}
		}

		private void CommandManager_OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Blocking clipboard commands keeps pasted text out of the page box, alongside the
			// per-keystroke filter.
			if (e.Command == ApplicationCommands.Copy ||
				e.Command == ApplicationCommands.Cut ||
				e.Command == ApplicationCommands.Paste)
			{
				e.Handled = true;
			}
		}
	}
}
