/*
 * A text box that records whether its current selection was made on purpose: by Shift with a
 * cursor key, by Ctrl+A, or by a mouse action that leaves a non-empty selection. When there is no
 * such selection, each key down passes the key and the Ctrl and Shift state to
 * DeselectTextOnInput. SetTextHint replaces the text without raising TextChanged, and a triple
 * click selects all.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Controls.Extensions;


namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// Interaction logic for SmartSelectionTextBox.xaml
    /// </summary>
    public partial class SmartSelectionTextBox : TextBox
    {
        /// <summary>
        /// Set in preview key down and on mouse up or double click, and cleared whenever the
        /// selection collapses to length 0.
        /// </summary>
        private bool hasManualSelection;
        /// <summary>
        /// True only inside SetTextHint, where it keeps OnTextChanged from passing the change on.
        /// </summary>
        private bool suppressTextchangingEvent;

        public SmartSelectionTextBox()
        {
            InitializeComponent();
        }

        public void SetTextHint(string text)
        {
            suppressTextchangingEvent = true;
            Text = text ?? string.Empty;
            CaretIndex = Text.Length;
            this.ScrollToHorizontalOffset((double)CaretIndex);
            suppressTextchangingEvent = false;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs args)
        {
            if (args.ClickCount == 3) // Select all on triple click too
            {
                SelectAll();
            }
        }

        /// <summary>
        /// Runs before OnKeyDown, so Ctrl+A or Shift+Left already counts as manual by the time
        /// OnKeyDown decides whether to deselect.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs keyEventArgs)
        {
            if (CheckKeyboardSelection(keyEventArgs))
            {
                hasManualSelection = true;
            }
            base.OnPreviewKeyDown(keyEventArgs);
        }

        /// <summary>
        /// Any collapse, including a click that places the caret, ends the manual state, so the
        /// next key press may deselect again.
        /// </summary>
        protected override void OnSelectionChanged(System.Windows.RoutedEventArgs e)
        {
            if (SelectionLength == 0)
            {
                hasManualSelection = false;
            }
            base.OnSelectionChanged(e);
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            hasManualSelection = CheckMouseSelection();
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            hasManualSelection = CheckMouseSelection();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Modifier state is read from the keyboard device at event time, not from the pressed key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs keyEventArgs)
        {
            bool isControlPressed = IsControlPressed(keyEventArgs);
            bool isShiftPressed = IsShiftPressed(keyEventArgs);

            // Unselect all on the keyboard inputs unless the text is manualy selected
            if (!hasManualSelection)
            {
                this.DeselectTextOnInput(keyEventArgs.Key, isControlPressed, isShiftPressed, true);
            }
            base.OnKeyDown(keyEventArgs);
        }

        /// <summary>
        /// Skipping base stops the TextChanged event from being raised for the text set by
        /// SetTextHint.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!suppressTextchangingEvent)
            {
                base.OnTextChanged(e);
            }
        }

        private bool CheckMouseSelection()
        {
            return SelectionLength > 0;
        }

        private bool CheckKeyboardSelection(KeyEventArgs keyEventArgs)
        {
            var isControlAndAPressed = IsControlPressed(keyEventArgs) && keyEventArgs.Key == Key.A;
            return IsShiftPlusCursorConrolPressed(keyEventArgs) || isControlAndAPressed;
        }

        private static bool IsControlPressed(KeyEventArgs keyEventArgs)
        {
            return ((keyEventArgs.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0);
        }

        private static bool IsShiftPressed(KeyEventArgs keyEventArgs)
        {
            return ((keyEventArgs.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0);
        }

        /// <summary>
        /// Next and Prior are Page Down and Page Up, so Shift+Page keys also count as manual
        /// selection.
        /// </summary>
        private bool IsShiftPlusCursorConrolPressed(KeyEventArgs keyEventArgs)
        {
            return IsShiftPressed(keyEventArgs)
                   && (keyEventArgs.Key == Key.Left
                       || keyEventArgs.Key == Key.Right
                       || keyEventArgs.Key == Key.Up
                       || keyEventArgs.Key == Key.Down
                       || keyEventArgs.Key == Key.Next
                       || keyEventArgs.Key == Key.Prior
                       || keyEventArgs.Key == Key.Home
                       || keyEventArgs.Key == Key.End);
        }
    }
}
