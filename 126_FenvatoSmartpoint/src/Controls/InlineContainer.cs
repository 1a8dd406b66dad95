/*
 * Span that turns its bound Item into one inline child. Each Item change runs BuildInline, which
 * prefers the InlineRendererFunc delegate and otherwise instantiates DefaultItemViewType. The
 * result is appended to Inlines, and a view-model item becomes the new inline's DataContext.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Controls
{
	public class InlineContainer : Span
	{
		public static readonly DependencyProperty InlineRendererFuncProperty =
			DependencyProperty.Register("InlineRendererFunc", typeof(Func<object, Inline>), typeof(InlineContainer), new PropertyMetadata(null));

		public static readonly DependencyProperty ItemProperty =
			DependencyProperty.Register("Item", typeof(object), typeof(InlineContainer), new PropertyMetadata(null, OnItemChanged));

		public Func<object, Inline> InlineRendererFunc
		{
			get { return (Func<object, Inline>)GetValue(InlineRendererFuncProperty); }
			set { SetValue(InlineRendererFuncProperty, value); }
		}

		/// <summary>
		/// Plain CLR property, not a dependency property, so it cannot be bound. It is read only
		/// when Item changes, so setting it later does not rebuild inlines that already exist.
		/// </summary>
		public Type DefaultItemViewType { get; set; }

		/// <summary>
		/// Each change appends and never removes, so setting Item twice leaves two inlines. A null
		/// result from BuildInline is not added.
		/// </summary>
		private static void OnItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var inlineIterator = (InlineContainer)d;
			var inline = BuildInline(e.NewValue, inlineIterator);
			if (inline != null)
			{
				inlineIterator.Inlines.Add(inline);
			}
		}

		public object Item
		{
			get { return GetValue(ItemProperty); }
			set { SetValue(ItemProperty, value); }
		}

		internal static Inline BuildInline(object item, InlineContainer inlineIterator)
		{
			Inline inline = null;
			if (inlineIterator.InlineRendererFunc != null)
			{
				inline = inlineIterator.InlineRendererFunc(item);
			}
			else if (inlineIterator.DefaultItemViewType != null)
			{
				// Activator.CreateInstance throws if the type has no public parameterless
				// constructor. A type that is not an Inline gives null through the as cast.
				inline = Activator.CreateInstance(inlineIterator.DefaultItemViewType) as Inline;
			}

			// Only ViewModelBase items are assigned as DataContext; for any other item the inline
			// keeps whatever DataContext it inherits.
			if (item is ViewModelBase && inline != null)
			{
				inline.DataContext = item;
			}

			return inline;
		}
	}
}
