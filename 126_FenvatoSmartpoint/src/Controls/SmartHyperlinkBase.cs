namespace Fenvato.Smartpoint.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;

    /// <summary>
    /// SmartHyperlinkBase
    /// </summary>
    public class SmartHyperlinkBase : Hyperlink
    {
        /// <summary>
        /// Identifies the Visible dependency property.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible",
           typeof(bool),
           typeof(SmartHyperlinkBase),
           new PropertyMetadata(true, VisibleChangedCallback));

        /// <summary>
        /// The inlines kept while the hyperlink is hidden.
        /// </summary>
        private List<Inline> inlineCollection;

        /// <summary>
        /// Gets or sets a value indicating whether [visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [visible]; otherwise, <c>false</c>.
        /// </value>
        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>
        /// The visible changed callback.
        /// </summary>
        /// <param name="d">
        /// The d.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void VisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = d as SmartHyperlinkBase;
            if (sender != null)
            {
                // The inlines are captured only while the list is empty, so while hidden the
                // stored copy is kept and not replaced by the now-empty Inlines.
                if (sender.inlineCollection == null || sender.inlineCollection.Count == 0)
                {
                    sender.inlineCollection = sender.Inlines.ToList();
                }

                // Hiding removes all inlines, so the link takes no space; showing puts the saved
                // ones back.
                sender.Inlines.Clear();
                var newValue = (bool)e.NewValue;
                if (newValue)
                {
                    foreach (var inline in sender.inlineCollection)
                    {
                        // Once removed, the inlines no longer inherit the DataContext from the
                        // link, so it is set again on each one before it is re-added.
                        inline.DataContext = sender.DataContext;
                        sender.Inlines.Add(inline);
                    }
                }
            }
        }
    }
}
