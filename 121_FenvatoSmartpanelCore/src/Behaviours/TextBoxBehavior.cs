/*
 * Moves focus to the next control when AutoTab is set and, on a key-down, the text box is full
 * with the caret at its end. It also keeps a case-insensitive compiled regex that is rebuilt
 * whenever ValidationRegex changes.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class TextBoxBehavior: Behavior<TextBox>
    {
        public static readonly DependencyProperty ValidationRegexProperty 
                = DependencyProperty.Register("ValidationRegex", typeof(string), typeof(TextBoxBehavior), 
                                              new FrameworkPropertyMetadata(string.Empty, ValidationRegexChanged));               

        private Regex regularExpression;
        
        public bool AutoTab { get; set; }

        public string ValidationRegex
        {
            get { return (string)GetValue(ValidationRegexProperty); }
            set { SetValue(ValidationRegexProperty, value); }
        }

        /// <summary>
        /// WPF does not run this callback for the empty default, so the regex stays null until a
        /// pattern is set. A null value or a sender that is not this behavior is ignored, and an
        /// invalid pattern makes the Regex constructor throw.
        /// </summary>
        private static void ValidationRegexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBoxBehavior tb = d as TextBoxBehavior;
            string pattern = e.NewValue as string;

            if(pattern == null || tb == null) return;

            tb.regularExpression = new Regex(pattern,(RegexOptions.IgnoreCase | RegexOptions.Compiled));                        
        }

        protected override void OnAttached()
        {
            AssociatedObject.KeyDown += OnKeyDown;            
        }

        private void OnKeyDown(object sender, KeyEventArgs parameter)
        {
            // Both the text length and the caret must equal MaxLength, so a full box with the
            // caret moved back keeps focus.
            if (AutoTab &&
                AssociatedObject.Text.Length == AssociatedObject.MaxLength &&
                AssociatedObject.SelectionStart == AssociatedObject.MaxLength)
            {
                AssociatedObject.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));                
            }
        }
    }
}
