namespace Fenvato.Smartpoint.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Shapes;

    /// <summary>
    /// Represents a simple span of text, has to be used in FlowDocument context.
    /// </summary>
    public class SpanControl : Span
    {
        #region Constructors and Destructors

        public SpanControl()
        {
        }

        #endregion        

        #region Public Properties

        /// <summary>
        /// The property is registered under the name "SpanBinding", matching the CLR wrapper, even
        /// though the field is called SpanProperty.
        /// </summary>
        public static readonly DependencyProperty SpanProperty = DependencyProperty.Register("SpanBinding", typeof(Span), typeof(SpanControl), new PropertyMetadata(null, SpanChangedCallback));
        public Span SpanBinding
        {
            get
            {
                return (Span)this.GetValue(SpanProperty);
            }

            set
            {
                this.SetValue(SpanProperty, value);
            }
        }

        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(SpanControl), new PropertyMetadata(true, VisibleChangedCallback));
        public bool Visible
        {
            get
            {
                return (bool)this.GetValue(VisibleProperty);
            }
            set
            {
                SetValue(VisibleProperty, value);
            }
        }

        #endregion

        #region Class Event Handlers

        /// <summary>
        /// Will be called when the SpanBinding value property is changed.
        /// Invokes the Inline.Add method of the TextSpanFlow instane.
        /// </summary>
        /// <param name="d">Span description.</param>
        /// <param name="e">EventArgs description.</param>
        private static void SpanChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scontrol = d as SpanControl;
            var newspan = e.NewValue as Span;
            if (newspan != null && scontrol != null)
            {
                // The new span replaces all current inlines; a null value leaves the old content
                // in place.
                scontrol.Inlines.Clear();
                scontrol.Inlines.Add(newspan);
                scontrol.inlineCollection = null;
            }
        }

        #endregion                      

        private static void VisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var spControl = d as SpanControl;

            if (spControl != null)
            {
                // The original inlines are captured on the first visibility change after the span is
                // bound, so later changes restore that same set. If the collection is empty when captured, it is
                // captured again on the next change.
                if (spControl.inlineCollection == null || spControl.inlineCollection.Count == 0)
                {
                    spControl.inlineCollection = spControl.Inlines.ToList();
                }

                
                spControl.Inlines.Clear();

                bool vis = (bool)e.NewValue;

                if (vis)
                {                    
                    foreach (Inline i in spControl.inlineCollection)
                    {
                        // The DataContext is copied back onto each inline so bindings inside it
                        // resolve again once it is put back.
                        i.DataContext = spControl.DataContext;
                        spControl.Inlines.Add(i);
                    }
                }
                else
                {
                    // A zero-length line stands in for the hidden content, so the span is never
                    // left with no inlines while hidden.
                    var line = new Line();
                    line.X1 = 0;
                    line.Y1 = 0;
                    line.X2 = 0;
                    line.Y2 = 0;
                    spControl.Inlines.Add(line);
                }
            }            
        }

        private List<Inline> inlineCollection;
    }
}
