/*
 * Rebuilds a span's inlines from a sequence of strings. On each ItemsSource change it clears the
 * existing inlines, then adds one Run and one LineBreak for each string, in the order of the
 * sequence.
 */
namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Documents;

    /// <summary>
    /// Control to iterate string inlines and draw on flow control.
    /// </summary>
    public class StringInlineIterator : SmartSpan
    {
        #region Constructors and Destructors

        public StringInlineIterator()
        {
        }

        #endregion

        #region Public Properties

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable<string>),
            typeof(StringInlineIterator),
            new PropertyMetadata(null, OnSpanInlineChanged));

        public IEnumerable<string> ItemsSource
        {
            get { return (IEnumerable<string>)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        #endregion

        private static void OnSpanInlineChanged(DependencyObject dependenciObject, DependencyPropertyChangedEventArgs arguments)
        {
            // Take in consideration only not null values
            if (((StringInlineIterator)dependenciObject).ItemsSource == null)
            {
                // A null ItemsSource returns before anything is cleared, so setting null leaves
                // the previously built lines in place rather than emptying the span.
                return;
            }

            if (!(dependenciObject is StringInlineIterator))
            {
                throw new ArgumentException("This object only works on STRING INLINE ITERATOR.");
            }

            if (!(arguments.NewValue is IEnumerable<string>))
            {
                throw new ArgumentException("Inlines must be IEnumerable.");
            }

            var sControl = dependenciObject as StringInlineIterator;
            var allInlines = arguments.NewValue as IEnumerable<string>;
            if (sControl != null)
            {
                sControl.Inlines.Clear();
                if (allInlines != null)
                {
                    // Each string is followed by a LineBreak, the last one included: ["A", "B"]
                    // yields Run A, LineBreak, Run B, LineBreak, which is four inlines.
                    foreach (var sInline in allInlines)
                    {
                        sControl.Inlines.Add(new Run(sInline));
                        sControl.Inlines.Add(new LineBreak());
                    }
                }
            }
        }
    }
}
