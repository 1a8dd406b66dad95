using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Fenvato.Smartpoint.Common
{
 /// <summary>
/// Smartpoint Attachcched properties
/// </summary>
public class SmartpointAttachProperties : DependencyObject
    {
        //// Using a DependencyProperty as the backing store for AutoFocusOnMouseOver.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AutoFocusOnMouseOverProperty = DependencyProperty.RegisterAttached("AutoFocusOnMouseOver", typeof(bool), typeof(SmartpointAttachProperties), new PropertyMetadata(false, OnAutoFocusChange));

        //// Using a DependencyProperty as the backing store for CommandExecuteKeyDown.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommandExecuteKeyDownProperty = DependencyProperty.RegisterAttached("CommandExecuteKeyDown", typeof(ICommand), typeof(SmartpointAttachProperties), new PropertyMetadata(null, KeyDownChanged));
        
        //// Using a DependencyProperty as the backing store for CloseWindowEscape.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CloseWindowEscapeProperty = DependencyProperty.RegisterAttached("CloseWindowEscape", typeof(bool), typeof(SmartpointAttachProperties), new PropertyMetadata(false, CloseWindowEscapeChanged));

        //// Using a DependencyProperty as the backing store for SetFocusFirst.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FocusFirstProperty = DependencyProperty.RegisterAttached("FocusFirst", typeof(bool), typeof(Control), new PropertyMetadata(false, OnFocusFirstPropertyChanged));

        //// Using a DependencyProperty as the backing store for HighLigthedRegex. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HighLigthedRegexProperty = DependencyProperty.RegisterAttached("HighLigthedRegex", typeof(string), typeof(DependencyObject), new PropertyMetadata(null, new PropertyChangedCallback(OnHighLigthedRegexPropertyChanged)));

        /// <summary>
        /// Called when [auto focus change].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnAutoFocusChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast assumes the property is only attached to a UIElement; any other
            // DependencyObject throws here.
            var control = (UIElement)d;

            // Detaching first keeps the handler from being added twice when the value is set to
            // true again, so focus is requested once per move.
            control.MouseMove -= control_MouseMove;

            // Setting the value back to false leaves the handler detached, which turns the
            // behaviour off.
            if ((bool)e.NewValue)
            {
                control.MouseMove += control_MouseMove;
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs" /> instance containing the event data.</param>
        static void control_MouseMove(object sender, MouseEventArgs e)
        {
            // The handler is only ever attached to UIElements by OnAutoFocusChange, so the cast
            // holds.
            var control = (UIElement)sender;

            // Focus is requested on every mouse move over the element, not just on entry.
            control.Focus();
        }

        /// <summary>
        /// Sets the automatic focus on mouse over.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetAutoFocusOnMouseOver(UIElement element, bool value)
        {
            if (element != null)
            {
                element.SetValue(AutoFocusOnMouseOverProperty, value);
            }
        }

        /// <summary>
        /// Gets the automatic focus on mouse over.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>boolean value</returns>
        public static bool GetAutoFocusOnMouseOver(UIElement element)
        {
            // A null element reads as false instead of throwing.
            return element != null && (bool)element.GetValue(AutoFocusOnMouseOverProperty);
        }

        /// <summary>
        /// Gets the command execute key down.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static ICommand GetCommandExecuteKeyDown(UIElement obj)
        {
            if (obj != null)
            {
                return (ICommand)obj.GetValue(CommandExecuteKeyDownProperty);
            }
            return null;
        }

        /// <summary>
        /// Sets the command execute key down.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetCommandExecuteKeyDown(UIElement obj, ICommand value)
        {
            if (obj != null)
            {
                obj.SetValue(CommandExecuteKeyDownProperty, value);
            }
        }

        /// <summary>
        /// Keys down changes to command ICommand.
        /// </summary>
        private static void KeyDownChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Non-UIElement targets are ignored silently.
            var uiElement = obj as UIElement;
            if (uiElement != null)
            {
                // Removing before adding keeps exactly one subscription no matter how often the
                // command changes. The handler also stays attached when the command becomes null;
                // it then does nothing on Return.
                uiElement.KeyDown -= UiElementOnKeyDown;
                uiElement.KeyDown += UiElementOnKeyDown;
            }
        }

        /// <summary>
        /// Uis the element on key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="keyEventArgs">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private static void UiElementOnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            var element = sender as UIElement;
            // Only Return runs the command, and it always gets a null parameter. The command is
            // not checked with CanExecute first.
            if (element != null && keyEventArgs.Key == Key.Return)
            {
                ICommand executeKeyDown = GetCommandExecuteKeyDown(element);
                if (executeKeyDown != null)
                {
                    executeKeyDown.Execute(null);
                }
            }

            // Escape is handled on every element carrying CommandExecuteKeyDown, even without
            // CloseWindowEscape set, so such elements also close the toolbar and return to the
            // terminal.
            if (element != null && keyEventArgs.Key == Key.Escape)
            {
                // The order is: close the toolbar, focus the terminal window, go to the current
                // terminal, then let pending UI work run. CurrentTEControl must be non-null or
                // focusing throws.
                SmartpointCommands.CloseToolbarToggleButton.Execute(null, null);
                Helpers.UI.UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.Focus();
                SmartpointCommands.GoToCurrentTE.Execute(null, null);
                // Pumping pending dispatcher work lets the close and focus changes apply before
                // the key event finishes.
                Helpers.Core.CoreHelper.Instance.DoEvents();
            }
        }

        /// <summary>
        /// Handles the CloseWindowEscape
        /// </summary>
        public static bool GetCloseWindowEscape(UIElement obj)
        {
            // A null element reads as false instead of throwing.
            return obj != null && (bool)obj.GetValue(CloseWindowEscapeProperty);
        }

        /// <summary>
        /// Sets the close window escape.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetCloseWindowEscape(UIElement obj, bool value)
        {
            if (obj != null)
            {
                obj.SetValue(CloseWindowEscapeProperty, value);
            }
        }

        /// <summary>
        /// Called when the close window escape property changes.
        /// </summary>
        private static void CloseWindowEscapeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var uiElement = obj as UIElement;
            if (uiElement != null)
            {
                // Detaching first prevents duplicate handlers, and setting the value to false
                // leaves the handler removed.
                uiElement.KeyDown -= UiElementOnKeyDownCloseWindowEscape;
                if ((bool)e.NewValue)
                {
                    uiElement.KeyDown += UiElementOnKeyDownCloseWindowEscape;
                }
            }
        }

        /// <summary>
        /// Uis the element on key down close window escape.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="keyEventArgs">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private static void UiElementOnKeyDownCloseWindowEscape(object sender, KeyEventArgs keyEventArgs)
        {
            // This is the same Escape sequence as in UiElementOnKeyDown. An element with both
            // properties set runs it twice for one key press.
            if (keyEventArgs.Key == Key.Escape)
            {
                SmartpointCommands.CloseToolbarToggleButton.Execute(null, null);
                Helpers.UI.UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.Focus();
                SmartpointCommands.GoToCurrentTE.Execute(null, null);
                Helpers.Core.CoreHelper.Instance.DoEvents();
            }
        }

        /// <summary>
        /// Gets the focus first.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        public static bool GetFocusFirst(Control control)
        {
            // FocusFirst is registered with Control as owner rather than this class, but these
            // accessors read and write it through the same field, so the pair stays consistent.
            return control != null && (bool)control.GetValue(FocusFirstProperty);
        }

        /// <summary>
        /// Sets the focus first.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetFocusFirst(Control control, bool value)
        {
            // Unlike the other setters, this one has no null check, so a null control throws.
            control.SetValue(FocusFirstProperty, value);
        }

        /// <summary>
        /// Called when [focus first property changed].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="args">The ars.</param>
        private static void OnFocusFirstPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Only Control instances react, and non-bool values are ignored.
            var control = obj as Control;

            if (control == null || !(args.NewValue is bool))
            {
                return;
            }

            if ((bool)args.NewValue)
            {
                // The lambda is added on every change to true and is never removed. Focus moves to
                // the next element in tab order each time Loaded fires, not only the first time.
                control.Loaded += (sender, e) => control.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Gets the text bar.
        /// </summary>
        /// <param name="flowDocument">The obj.</param>
        /// <returns></returns>
        public static string GetHighLigthedRegex(DependencyObject flowDocument)
        {
            if (flowDocument != null)
            {
                // A null target reads as null.
                return (string)flowDocument.GetValue(HighLigthedRegexProperty);
            }
            return null;
        }

        /// <summary>
        /// Sets the text bar.
        /// </summary>
        /// <param name="flowDocument">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHighLigthedRegex(DependencyObject flowDocument, string value)
        {
            // Setting null first forces a change notification even when the same pattern is set
            // again, so highlighting is reapplied after the document content changes.
            flowDocument.SetValue(HighLigthedRegexProperty, null);
            flowDocument.SetValue(HighLigthedRegexProperty, value);
        }

        /// <summary>
        /// Called when [high light regex document property changed].
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="args">The args.</param>
        private static void OnHighLigthedRegexPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Only FlowDocument targets are highlighted; the property is ignored on any other
            // object.
            var flowDocument = obj as FlowDocument;

            // The null reset set by SetHighLigthedRegex is not a string, so it returns here
            // without clearing anything. Clearing happens on the following non-null call.
            if (flowDocument == null || !(args.NewValue is string))
            {
                return;
            }

            // Documents hosted in a SmartRichTextBox skip the reset, so earlier highlights there
            // are not cleared before new ones are added.
            if (!(flowDocument.Parent is SmartRichTextBox))
            {
                // Repainting the whole content with the document's own foreground removes the
                // colour of earlier matches.
                var reset = new TextEffect
                {
                    Foreground = flowDocument.Foreground
                };

                var range = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);

                foreach (TextEffectTarget target in TextEffectResolver.Resolve(range.Start, range.End, reset))
                {
                    target.Enable();
                }
            }

            // An empty pattern only resets colours and highlights nothing.
            if (!string.IsNullOrEmpty((string)args.NewValue))
            {
                // The pattern is matched case-insensitively. The Regex is compiled again on every
                // change, and an invalid pattern throws ArgumentException from this callback.
                var regex = new Regex((string)args.NewValue, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                // The highlight brush comes from an application resource. FindResource throws if
                // the key is missing, and the cast yields null if the resource is not a
                // SolidColorBrush.
                var scrollActiveItem = App.Current.FindResource("Fenvato.Smartpoint.Color.Scroll.Item.Active") as SolidColorBrush;
                var effect = new TextEffect { Foreground = scrollActiveItem };

                // The document is walked one context position at a time, and matching is done on
                // each text run separately. A match that would cross an element boundary, such as
                // two Runs, is never found.
                for (TextPointer pointer = flowDocument.ContentStart; pointer != null && pointer.CompareTo(flowDocument.ContentEnd) < 0; pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
                {
                    if (pointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                    {
                        string nextText = pointer.GetTextInRun(LogicalDirection.Forward);

                        // This pre-check runs the pattern once more; Matches alone would give the
                        // same result.
                        if (regex.Match(nextText).Success)
                        {
                            foreach (Match matchResult in regex.Matches(nextText))
                            {
                                // Match offsets are character offsets inside this run, so they map
                                // directly to positions from the pointer. For example, a match at
                                // index 4 with length 3 covers offsets 4 to 7.
                                var textRange = new TextRange(pointer.GetPositionAtOffset(matchResult.Index, LogicalDirection.Forward), pointer.GetPositionAtOffset(matchResult.Index + matchResult.Length, LogicalDirection.Backward));

                                TextEffectTarget[] targets = TextEffectResolver.Resolve(textRange.Start, textRange.End, effect);

                                foreach (TextEffectTarget target in targets)
                                {
                                    target.Enable();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
