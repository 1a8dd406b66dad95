/*
 * Section whose IsVisible property swaps its blocks. On the first change it takes a snapshot of
 * the current blocks. Showing restores the snapshot with the section's DataContext, and hiding
 * replaces the blocks with one empty paragraph.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls
{
	public class SectionControl : Section
	{
		/// <summary>
		/// Registered with owner type Section and default true, so the callback first runs when the
		/// value changes away from true.
		/// </summary>
		public static readonly DependencyProperty IsVisiblePropertie = DependencyProperty.Register(
			"IsVisible",
			typeof(bool),
			typeof(Section),
			new PropertyMetadata(true, VisibilityCallback)
		);

		public bool IsVisible
		{
			get { return (bool)GetValue(IsVisiblePropertie); }
			set { SetValue(IsVisiblePropertie, value); }
		}

		private List<Block> blockCollection;

		private static void VisibilityCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var section = d as SectionControl;
			if (section == null)
			{
				return;
			}

			// The snapshot is retaken only while it is null or empty, so blocks added to Blocks
			// after a non-empty capture are lost on the next toggle.
			if (section.blockCollection == null || section.blockCollection.Count == 0)
			{
				section.blockCollection = section.Blocks.ToList();
			}

			section.Blocks.Clear();
			var visible = (bool)e.NewValue;
			if (visible)
			{
				foreach (var block in section.blockCollection)
				{
					block.DataContext = section.DataContext;
					section.Blocks.Add(block);
				}
			}
			else
			{
				// The placeholder paragraph is the only block at this point. Font size 1 keeps it
				// as small as possible while the section is hidden.
				const int defaultFontSize = 1;
				var span = new Span(new Run(string.Empty));
				var paragraph = new Paragraph(span);
				section.Blocks.Add(paragraph);
				foreach (var block in section.Blocks)
				{
					block.FontSize = defaultFontSize;
				}
			}
		}
	}
}
