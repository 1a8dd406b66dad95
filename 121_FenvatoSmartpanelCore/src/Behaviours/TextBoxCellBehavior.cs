/*
 * Makes a text box inside a grid cell move on by itself. On key-up, when the caret reaches
 * MaxLength or the text is a single space, it clears text that fails the optional ValidationRegex,
 * or clears the lone space when no regex is set, and then raises a synthetic Tab key-down. Losing
 * focus also clears text that fails the regex. The synthetic Tab is skipped in the grid's last
 * cell, which is found by walking visual parents with FindAncestor.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class TextBoxCellBehavior: Behavior<TextBox>
    {
        public static readonly DependencyProperty ValidationRegexProperty 
            = DependencyProperty.Register("ValidationRegex", typeof (string), typeof (TextBoxCellBehavior), 
                                          new FrameworkPropertyMetadata(string.Empty, ValidationRegexChanged));
        
        private Regex regularExpression;
        
        public bool AutoTab { get; set; }

        public string ValidationRegex
        {
            get { return (string)GetValue(ValidationRegexProperty); }
            set { SetValue(ValidationRegexProperty, value); }
        }

        private static void ValidationRegexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBoxCellBehavior tb = d as TextBoxCellBehavior;
            string pattern = e.NewValue as string;

            if (pattern == null || tb == null) return;

            tb.regularExpression = new Regex(pattern, (RegexOptions.IgnoreCase | RegexOptions.Compiled));
        }

        protected override void OnAttached()
        {
            AssociatedObject.KeyUp += (s, e) =>
                {
                    if (regularExpression != null)
                    {
                        // Match succeeds on any substring, so an unanchored pattern such as \d
                        // accepts "a1". Only a failed match clears the text.
                        bool match = regularExpression.Match(AssociatedObject.Text).Success;

                        if (AssociatedObject.SelectionStart == AssociatedObject.MaxLength ||
                            AssociatedObject.Text == " ")
                        {
                            if (!match)
                            {
                                AssociatedObject.Text = string.Empty;                                
                            }

                            Tab();
                        }
                    }
                    else if (AssociatedObject.SelectionStart == AssociatedObject.MaxLength ||
                             AssociatedObject.Text == " ")
                    {
                        // Without a regex, only the lone space is cleared; a full box keeps its
                        // text as typed.
                        if (AssociatedObject.Text == " ")
                        {
                            AssociatedObject.Text = string.Empty;
                        }

                        Tab();
                    }    
                };

            AssociatedObject.LostFocus += LostFocus;
        }

        private void LostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            if (regularExpression != null)
            {
                bool match = regularExpression.Match(AssociatedObject.Text).Success;

                if (!match)
                {
                    AssociatedObject.Text = string.Empty;
                    return;
                }
            }
        }

        private void Tab()
        {
            // If the box is not inside a grid, this is null and the Tab is always raised.
            RadGridView grid = FindAncestor<RadGridView>(AssociatedObject);

            // This compares the box's own cell with the last GridViewCell found among the grid's
            // visual descendants, so the final cell keeps focus instead of tabbing out.
            if (grid != null && FindAncestor<GridViewCell>(AssociatedObject) == grid.FindVisualChildren<GridViewCell>().Last())
            {
                return;
            }

            Key key = Key.Tab;
            // The event goes to whatever element holds keyboard focus, normally this box, and
            // bubbles up from it. Handlers see it as a Tab key-down with a timestamp of zero.
            UIElement target = Keyboard.FocusedElement as UIElement;
            RoutedEvent routedEvent = Keyboard.KeyDownEvent;

            if (target != null && routedEvent != null)
            {
                target.RaiseEvent(
                    new KeyEventArgs(
                        Keyboard.PrimaryDevice, PresentationSource.FromVisual(target), 0, key) { RoutedEvent = routedEvent });
            }
        }

        /// <summary>
        /// The search starts at obj itself, so an obj that is already a T is returned unchanged.
        /// Otherwise it climbs visual parents until one is a T, and it returns null once it passes
        /// the root.
        /// </summary>
        public static T FindAncestor<T>(System.Windows.DependencyObject obj) where T : System.Windows.DependencyObject
        {
            while (obj != null)
            {
                T o = obj as T;
                if (o != null)
                    return o;
                
                obj = System.Windows.Media.VisualTreeHelper.GetParent(obj);
            }
            return default(T);
        }
    }
}
