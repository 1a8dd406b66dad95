/*
 * A text span that rebuilds its inlines from Text, Width, Alignment, Visibility and Command. It
 * pads text with spaces to a fixed character width, replaces it with spaces when hidden, and
 * renders it as a clickable hyperlink when a Command is set. Changes to these properties rebuild
 * the content once the span is loaded; before that, the Loaded event builds it. A click on the
 * link runs the Command with CommandParameter, or with the link itself when no parameter is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Controls
{
    public class SmartRunText : Span
    {
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(SmartRunText), new PropertyMetadata(Visibility.Visible, StateChangedChangedCallback));
        public static readonly DependencyProperty TextProperty = 
            DependencyProperty.Register("Text", typeof(string), typeof(SmartRunText), new PropertyMetadata(string.Empty, StateChangedChangedCallback));
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(int), typeof(SmartRunText), new PropertyMetadata(0, StateChangedChangedCallback));
        public static readonly DependencyProperty CommandProperty = 
            DependencyProperty.Register("Command", typeof(ICommand), typeof(SmartRunText), new PropertyMetadata(null, StateChangedChangedCallback));
        /// <summary>
        /// No change callback is registered, because the parameter is only read at click time.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(SmartRunText), new PropertyMetadata(null));
        public static readonly DependencyProperty AlignmentProperty =
            DependencyProperty.Register("Alignment", typeof(HorizontalAlignment), typeof(SmartRunText), new PropertyMetadata((HorizontalAlignment.Left), StateChangedChangedCallback));

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public string Text
        {
            // A null Text reads as empty, so the length arithmetic in SetContent never sees null.
            get { return (string)GetValue(TextProperty) ?? string.Empty; }
            set { SetValue(TextProperty, value);  }
        }

        /// <summary>
        /// Width is counted in characters; 0 means no fixed width.
        /// </summary>
        public int Width
        {
            get { return (int)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public HorizontalAlignment Alignment
        {
            get { return (HorizontalAlignment)GetValue(AlignmentProperty); }
            set { SetValue(AlignmentProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// LinkStyle, RunStyle and LinkToolTip are plain properties, so changing them after load
        /// takes effect only at the next rebuild.
        /// </summary>
        public Style LinkStyle { get; set; }

        public Style RunStyle { get; set; }
        
        public object LinkToolTip { get; set; }

        public SmartRunText()
        {
            Loaded += OnLoaded;
        }

        private static void SetContent(SmartRunText self)
        {
            // Content is always rebuilt from scratch, so repeated changes never stack up inlines.
            self.Inlines.Clear();  

            switch (self.Visibility)
            {
                case Visibility.Hidden:
                    {
                         // Hidden keeps the layout with spaces, e.g. Text "ABC" with Width 0 gives
                         // three spaces, and Width 8 gives eight.
                         self.Inlines.Add(string.Empty.PadLeft(self.Width == 0 ? self.Text.Length : self.Width));
                         return;
                    }
                case Visibility.Collapsed:
                    {
                        // Collapsed leaves the span empty.
                        return;
                    }
                default :
                    {
                        
                        break;
                    }
            }
            string alignmentLeft = string.Empty;
            string alignmentRight = string.Empty;
            // Alignment only works if width is set and the text is shorter than it
            if (self.Width > 0 && self.Text.Length < self.Width)
            {
                switch (self.Alignment)
                {
                    case HorizontalAlignment.Center:
                        {
                            // An odd gap puts the extra space on the right, e.g. Width 10 and
                            // "ABC" leave a gap of 7, split as 3 left and 4 right.
                            if ((self.Width - self.Text.Length) % 2 > 0)
                            {
                                alignmentLeft = string.Empty.PadLeft((self.Width - self.Text.Length) / 2);
                                alignmentRight = string.Empty.PadLeft((self.Width - self.Text.Length) / 2 + 1);
                            }
                            else
                            {
                                alignmentLeft = string.Empty.PadLeft((self.Width - self.Text.Length) / 2);
                                alignmentRight = string.Empty.PadLeft((self.Width - self.Text.Length) / 2);
                            }
                            break;
                        }
                    case HorizontalAlignment.Left:
                        {
                            // E.g. Width 10 and "ABC" append 7 spaces after the text.
                            alignmentRight = string.Empty.PadRight(self.Width - self.Text.Length);
                            break;
                        }
                    case HorizontalAlignment.Right:
                        {
                            alignmentLeft = string.Empty.PadLeft(self.Width - self.Text.Length);
                            break;
                        }
                }
            }
            self.Inlines.Add(alignmentLeft);
            // A Command with empty text falls through to a plain Run.
            if (self.Command != null && ! string.IsNullOrEmpty(self.Text))
            {
                SmartRunHyperlink link = new SmartRunHyperlink();
                link.Style = self.LinkStyle;
                link.BoundText = self.Text;
                link.PreviewMouseLeftButtonDown += CentralInlineOnPreviewMouseLeftButtonDown;
                link.ToolTip = self.LinkToolTip;
                self.Inlines.Add(link);
            }
            else
            {
                Run comment = new Run(self.Text);
                comment.Style = self.RunStyle;
                self.Inlines.Add(comment);
            }
            self.Inlines.Add(alignmentRight);
        }

        private static void CentralInlineOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            SmartRunHyperlink link = sender as SmartRunHyperlink;
            if (link != null)
            {
                // The link's parent is this span, since the link is added to its Inlines.
                SmartRunText parent = (SmartRunText)link.Parent;
                object parameterObject = parent.CommandParameter ?? link;
                if (parent.Command.CanExecute(parameterObject))
                {
                    parent.Command.Execute(parameterObject);
                }
            }
            // The press is always marked handled, even when the command cannot execute.
            mouseButtonEventArgs.Handled = true;
        }

        private static void StateChangedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as SmartRunText;
            // Changes before load are skipped, because OnLoaded builds the content then.
            if (self != null && !self.IsLoaded)
            {
                return;
            }
            SetContent(self);
        }

        private static void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            var self = sender as SmartRunText;
            if (self != null)
            {
                SetContent(self);
            }
        }
    }
}
