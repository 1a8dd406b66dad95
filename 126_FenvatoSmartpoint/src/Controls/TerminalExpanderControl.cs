/*
 * Drives a toolbar toggle that expands or collapses the terminal. Its four state contents are
 * panels of Images. Checking or unchecking switches which Images are visible, then executes UpTE
 * or DownTE, chosen by the parent terminal control's type. It starts in the ShowFullTe state.
 */
namespace Fenvato.Smartpoint.Controls
{
    using System.Windows;

    using Fenvato.Smartpoint.Controls.Enumerators;

    /// <summary>
    /// Interaction logic for TerminalExpanderControl.xaml
    /// </summary>
    public partial class TerminalExpanderControl : SmartTerminalToolbarButton
    {
        #region Constructors and Destructors

        public TerminalExpanderControl()
        {
            // InitializeComponent runs first so that the markup has set the four ButtonContent
            // panels that ShowFullTe casts and walks.
            InitializeComponent();
            this.ShowFullTe();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Must be assigned before the first click that has a checked state, because the click
        /// handler reads its TEControlType.
        /// </summary>
        internal TEControl ParentTEControl { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The inverse of ShowFullTe: in each of the four state panels, Images whose Source string
        /// contains HideFullTeUpPath are collapsed and all others are shown. The match uses the
        /// invariant culture and ignores case. Every child must be an Image, or the foreach cast
        /// throws.
        /// </summary>
        private void HideFullTe()
        {
            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentClick).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Visible
                                       : Visibility.Collapsed;
            }

            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentDefault).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Visible
                                       : Visibility.Collapsed;
            }

            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentHover).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Visible
                                       : Visibility.Collapsed;
            }

            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentSelected).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Visible
                                       : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows only the Images whose Source string contains HideFullTeUpPath in any letter case.
        /// For a panel with one matching and one other Image, the matching one becomes Visible and
        /// the other Collapsed. The same rule runs on all four state panels, so every state content
        /// shows the same variant.
        /// </summary>
        private void ShowFullTe()
        {
            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentClick).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Collapsed
                                       : Visibility.Visible;
            }

            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentDefault).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Collapsed
                                       : Visibility.Visible;
            }

            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentHover).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Collapsed
                                       : Visibility.Visible;
            }

            foreach (System.Windows.Controls.Image image in ((System.Windows.Controls.Panel)this.ButtonContentSelected).Children)
            {
                image.Visibility = image.Source.ToString().IndexOf(HideFullTeUpPath, System.StringComparison.InvariantCultureIgnoreCase) == -1
                                       ? Visibility.Collapsed
                                       : Visibility.Visible;
            }
        }

        /// <summary>
        /// A null IsChecked does nothing. Checked hides the full-terminal variant and unchecked
        /// shows it. In both cases the command then fires, UpTE for a Top terminal control and
        /// DownTE for any other type, with a null parameter and target.
        /// </summary>
        private void SmartTerminalToolbarButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsChecked.HasValue)
            {
                if (this.IsChecked.Value)
                {
                    this.HideFullTe();
                }
                else
                {
                    this.ShowFullTe();
                }

                if (ParentTEControl.TEControlType == TEControlTypes.Top)
                    SmartpointCommands.UpTE.Execute(null, null);
                else
                    SmartpointCommands.DownTE.Execute(null, null);
            }
        }

        #endregion
    }
}
