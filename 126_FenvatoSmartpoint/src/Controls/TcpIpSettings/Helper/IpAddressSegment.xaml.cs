/*
 * Code-behind for a four-box IP address entry control. Each box accepts only digits and navigation
 * keys, selects its text on focus, and resets to 0 when left empty or non-numeric. Focus moves to
 * the next box after a dot, a Right arrow or a complete three-digit octet. The move is made by
 * injecting a synthetic Tab key press, so the next box is whatever follows in the tab order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Helper
{
    /// <summary>
    /// Interaction logic for IpAddressSegment.xaml
    /// </summary>
    public partial class IpControl : UserControl
    {
        public IpControl()
        {
            InitializeComponent();

            TextBox[] txtBoxes = 
            { 
                IpPart1,
                IpPart2,
                IpPart3,
                IpPart4
            };

            // All four boxes share the same handlers, and each handler finds its box through the
            // sender.
            foreach (TextBox txtBox in txtBoxes)
            {
                txtBox.GotFocus += IpPart_GotFocus;
                txtBox.KeyDown += IpPart_KeyDown;
                txtBox.LostFocus += IpPart_LostFocus;
                txtBox.TextChanged += IpPart_TextChanged;
            }
        }

        /// <summary>
        /// If the . was pressed, then skip to the next TextBox
        /// </summary>
        /// <param name="sender">TextBox sender.</param>
        /// <param name="e">Key event object.</param>
        void IpPart_KeyDown(object sender, KeyEventArgs e)
        {
            // A dot from either the numeric keypad or the main keyboard, or a Right arrow, is
            // consumed here and never reaches the box as text.
            if (e.Key == Key.Decimal || e.Key == Key.OemPeriod || e.Key == Key.Right)
            {
                e.Handled = true;
                var textBox = sender as TextBox;
                var selLen = textBox.SelectionLength;

                // If text was selected, clear it and stay on the same field.
                if (selLen.Equals(textBox.GetLineLength(0)))
                    textBox.Text = string.Empty;
                else
                    SendTab();
            }
            else if (e.Key != Key.D0 && e.Key != Key.D1 && e.Key != Key.D2 && e.Key != Key.D3
                    && e.Key != Key.D4 && e.Key != Key.D5 && e.Key != Key.D6 && e.Key != Key.D7
                    && e.Key != Key.D8 && e.Key != Key.D9 && e.Key != Key.NumPad0 && e.Key != Key.NumPad1
                    && e.Key != Key.NumPad2 && e.Key != Key.NumPad3 && e.Key != Key.NumPad4 && e.Key != Key.NumPad5
                    && e.Key != Key.NumPad6 && e.Key != Key.NumPad7 && e.Key != Key.NumPad8 && e.Key != Key.NumPad9
                    && e.Key != Key.Left && e.Key != Key.Right && e.Key != Key.Up && e.Key != Key.Down
                    && e.Key != Key.Tab && e.Key != Key.Subtract && e.Key != Key.Delete)
            {
                // Any other key is marked handled so it never reaches the box; digits, arrows,
                // Tab, Subtract and Delete pass through.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Select all text when the text box gets focus
        /// </summary>
        /// <param name="sender">TextBox sender.</param>
        /// <param name="e">Event object.</param>
        private void IpPart_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox txb = sender as TextBox;
            if (txb != null)
            {
                // Selecting the whole segment lets the next keystroke replace the old octet
                // instead of appending to it.
                txb.SelectAll();
            }
        }

        private void IpPart_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txb = sender as TextBox;
            if (txb != null)
            {
                int val = 0;
                // A value that parses, even one above 255, is kept as typed.
                if (string.IsNullOrEmpty(txb.Text)
                            || !int.TryParse(txb.Text, out val))
                {
                    txb.Text = "0";
                }
            }
        }

        private void IpPart_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txb = sender as TextBox;
            if (txb != null)
            {
                // Example: typing "192" makes the length 3 and the value in range, so focus jumps
                // to the next box, while "300" stays put.
                if (txb.Text.Length == 3)
                {
                    int number;
                    int.TryParse(txb.Text, out number);
                    if (number >= 0 && number <= 255)
                        SendTab();
                }
            }
        }

        /// <summary>
        /// When "dot" is pressed, send a tab to move to next field.
        /// </summary>
        private void SendTab()
        {
            // The synthetic Tab is routed as a KeyDown through the input manager, so WPF's normal
            // focus navigation picks the next control; without an active input source nothing
            // happens.
            if (Keyboard.PrimaryDevice.ActiveSource != null)
            {
                KeyEventArgs keyTab = new KeyEventArgs(Keyboard.PrimaryDevice,
                        Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab);
                keyTab.RoutedEvent = Keyboard.KeyDownEvent;
                InputManager.Current.ProcessInput(keyTab);
            }
        }
    }
}
