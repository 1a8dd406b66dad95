/*
 * Settings panel that fills three combo boxes when it loads and applies each choice directly to
 * the current terminal control's rich text document. Font family, weight and size changes are
 * followed by FormatTEControl so the control re-applies its formatting, while line height is set
 * on the document alone. Each handler reads App.UIHelper.CurrentTEControl when its event fires, so
 * it acts on whichever control is current at that moment.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint {

    /// <summary>
    /// Interaction logic for TEControlSettings.xaml
    /// </summary>
    public partial class TEControlSettings : UserControl {

        public TEControlSettings() {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TEControlSettings_Loaded);
        }

        private void TEControlSettings_Loaded(object sender, RoutedEventArgs e) {
            // Each list is cleared before it is filled, so a later Loaded event rebuilds the
            // entries instead of appending duplicates.
            FontListControl.Items.Clear();
            foreach (var font in App.UIHelper.GetWpfFonts()) {
                FontListControl.Items.Add(font);
            }

            FontSizeControl.Items.Clear();
            // Half-point steps give 131 sizes from 7 through 72. Because 0.5 is exact in binary,
            // the running sum lands on 72 exactly.
            for (var size = 7d; size <= 72; size += 0.5) {
                FontSizeControl.Items.Add(size);
            }

            LineHeightcb.Items.Clear();
            for (var height = .02; height <= 3; height += 0.01) {
                LineHeightcb.Items.Add(height);
            }
        }        
        
        void ListFontsControl_Click(object sender, RoutedEventArgs e) {
            var cmb = (ComboBox)sender;
            // The font is applied only when a terminal control is current and the box has a
            // selection.
            if ((App.UIHelper.CurrentTEControl != null) && (cmb.SelectedValue != null)) {
                var font = (System.Windows.Media.FontFamily)cmb.SelectedValue;
                App.UIHelper.CurrentTEControl.TerminalRTB.Document.FontFamily = font;
                App.UIHelper.CurrentTEControl.FormatTEControl();
            }
        }

        void FontBold_Checked(object sender, RoutedEventArgs e) {
            var cmb = sender as CheckBox;
            // The weight follows the box's current IsChecked value: Bold when true, otherwise
            // Normal.
            var isBold = (bool)cmb.GetValue(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);

            if (isBold) {
                App.UIHelper.CurrentTEControl.TerminalRTB.Document.FontWeight = System.Windows.FontWeights.Bold;
            }
            else {
                App.UIHelper.CurrentTEControl.TerminalRTB.Document.FontWeight = System.Windows.FontWeights.Normal;
            }
            App.UIHelper.CurrentTEControl.FormatTEControl();
        }

        void FontSizeControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ((((ComboBox)sender).SelectedItem != null) && (((ComboBox)sender).SelectedValue != null)) {
                // The chosen size goes to both the document and the control's own FontSize before
                // reformatting.
                App.UIHelper.CurrentTEControl.TerminalRTB.Document.FontSize =
                    (double)((ComboBox)sender).SelectedValue;
                App.UIHelper.CurrentTEControl.FontSize =
                    (double)((ComboBox)sender).SelectedValue;
                App.UIHelper.CurrentTEControl.FormatTEControl();
            }
        }

        void SaveBtn_Click(object sender, RoutedEventArgs e) {
            MessageBox.Show("Not implemented yet!");
            SmartpointCommands.AcceptDialogButton.Execute(null, this);
        }

        void CancelBtn_Click(object sender, RoutedEventArgs e) {
            // The panel hides itself before the cancel command runs.
            this.Visibility = System.Windows.Visibility.Hidden;
            SmartpointCommands.CancelDialogButton.Execute(null, this);
        }

        void LineHeightcb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (((ComboBox)sender).SelectedValue != null) {
                App.UIHelper.CurrentTEControl.TerminalRTB.Document.LineHeight = (double)((ComboBox)sender).SelectedValue;
            }
        }
    }
}
